/*
 * Contracts for protobuf-net serializers: Write and Read move one ExpectedType value.
 * RequiresOldValue and ReturnsValue tell callers whether Read needs the current value and returns
 * a replacement. IProtoTypeSerializer adds instance creation and lifecycle callbacks.
 */
using System;

namespace ProtoBuf.Serializers
{
    internal interface IProtoSerializer
    {
        Type ExpectedType {get;}
        void Write(object value, ProtoWriter dest);
        object Read(object value, ProtoReader source);
        bool RequiresOldValue { get; }
        bool ReturnsValue { get; }
    }      

    internal interface IProtoTypeSerializer : IProtoSerializer
    {
        bool HasCallbacks(ProtoBuf.Meta.TypeModel.CallbackType callbackType);
        bool CanCreateInstance();
        object CreateInstance(ProtoReader source);
        void Callback(object value, ProtoBuf.Meta.TypeModel.CallbackType callbackType, SerializationContext context);

    }
}
