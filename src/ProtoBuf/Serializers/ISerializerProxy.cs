/*
 * Exposes the IProtoSerializer that an object passes its serialization to.
 */
namespace ProtoBuf.Serializers
{
    internal interface ISerializerProxy
    {
        IProtoSerializer Serializer { get; }
    }
}
