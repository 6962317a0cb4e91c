/*
 * Chooses how each object's length is framed when several objects are written to one stream. None
 * has no frame, so a reader finds the end only at the end of the stream.
 */
namespace ProtoBuf
{
    /// <summary>
    /// The fixed styles differ only in byte order: a length of 1 is written 01 00 00 00 under
    /// Fixed32 and 00 00 00 01 under Fixed32BigEndian.
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// No length prefix is applied to the data; the data is terminated only be the end of the stream.
        /// </summary>
        None,
        /// <summary>
        /// Each object is preceded by a base-128 encoded integer of the data-length
        /// </summary>
        Base128,
        /// <summary>
        /// Each object is preceded by a 32-bit integer (little-endian) of the data-length
        /// </summary>
        Fixed32,
        /// <summary>
        /// Each object is preceded by a 32-bit integer (big-endian) of the data-length
        /// </summary>
        Fixed32BigEndian
    }
}
