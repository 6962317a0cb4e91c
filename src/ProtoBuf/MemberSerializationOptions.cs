/*
 * Bit flags for member serialization. Their power-of-two values combine, so Packed | Required is
 * 3.
 */
using System;

namespace ProtoBuf
{
    [Flags]
    public enum MemberSerializationOptions
    {
        None = 0,
        Packed = 1, 
        Required = 2,
        AsReference = 4,
        DynamicType = 8,
        OverwriteList = 16,
        AsReferenceHasValue = 32
    }
}
