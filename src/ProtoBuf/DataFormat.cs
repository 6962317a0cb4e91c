/*
 * Chooses how protobuf-net encodes a numeric or nested member on the wire.
 */
namespace ProtoBuf
{
    public enum DataFormat
    {
        Default,
        ZigZag,
        TwosComplement,
        FixedSize,
        Group
    }
}
