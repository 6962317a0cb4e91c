/*
 * Values 0 to 5 fill a field key's low three bits; field 1 as String, for example, gives key 10.
 * None and SignedVariant lie outside that range.
 */
namespace ProtoBuf
{
    /// <summary>
    /// Encoding of a field on the wire
    /// </summary>
    public enum WireType
    {
        None = -1,
        Variant = 0,
        Fixed64 = 1,
        String = 2,
        StartGroup = 3,
        EndGroup = 4,
        Fixed32 = 5,
        SignedVariant = 8
    }
}
