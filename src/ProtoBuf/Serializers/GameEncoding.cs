/*
 * Provides protobuf-net serializers for unsigned integers and Uri values. The integer serializers
 * read and write their type straight through ProtoReader and ProtoWriter, and report that they
 * return a value and need no old value. UriDecorator wraps a tail serializer and converts in both
 * directions: it writes the absolute URI string through the tail and rebuilds a Uri from the
 * string the tail reads. Every constructor here accepts a TypeModel without keeping it.
 */
using System;
using ProtoBuf;
using ProtoBuf.Serializers;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
internal class UInt16Serializer : IProtoSerializer
{ 
	public UInt16Serializer(TypeModel model) {}
	private static readonly Type expectedType = typeof(UInt16);
	bool IProtoSerializer.RequiresOldValue{get{ return false; }}
	bool IProtoSerializer.ReturnsValue{get{ return true; }}
	virtual public Type ExpectedType{get{ return expectedType; }}
	virtual public object Read(object value, ProtoReader source)
	{
		return source.ReadUInt16();
	}
	virtual public void Write(object value, ProtoWriter dest)
	{
		ProtoWriter.WriteUInt16((UInt16)value, dest);
	}
}

internal sealed class UInt32Serializer : IProtoSerializer
{ 
	public UInt32Serializer(TypeModel model) {}
	private static readonly Type expectedType = typeof(UInt32);
	bool IProtoSerializer.RequiresOldValue{get{ return false; }}
	bool IProtoSerializer.ReturnsValue{get{ return true; }}
	public Type ExpectedType{get{ return expectedType; }}
	public object Read(object value, ProtoReader source)
	{
		return source.ReadUInt32();
	}
	public void Write(object value, ProtoWriter dest)
	{
		ProtoWriter.WriteUInt32((UInt32)value, dest);
	}
}

internal sealed class UInt64Serializer : IProtoSerializer
{ 
	public UInt64Serializer(TypeModel model) {}
	private static readonly Type expectedType = typeof(UInt64);
	bool IProtoSerializer.RequiresOldValue{get{ return false; }}
	bool IProtoSerializer.ReturnsValue{get{ return true; }}
	public Type ExpectedType{get{ return expectedType; }}
	public object Read(object value, ProtoReader source)
	{
		return source.ReadUInt64();
	}
	public void Write(object value, ProtoWriter dest)
	{
		ProtoWriter.WriteUInt64((UInt64)value, dest);
	}
}

internal sealed class UriDecorator : ProtoDecoratorBase
{ 
	public UriDecorator(TypeModel model, IProtoSerializer tail) : base(tail) {}
	private static readonly Type expectedType = typeof(Uri);
	public override Type ExpectedType { get { return expectedType; } }
	public override bool RequiresOldValue { get { return false; } }
	public override bool ReturnsValue { get { return true; } }
	public override void Write(object value, ProtoWriter dest)
	{
		// Only AbsoluteUri is written, so a relative Uri throws InvalidOperationException here.
		Tail.Write(((Uri)value).AbsoluteUri, dest); 
	}

	public override object Read(object value, ProtoReader source)
	{
		string s = (String)Tail.Read(null, source);
		// An empty string reads back as null; any other string must be an absolute URI or the Uri
		// constructor throws.
		return s.Length == 0 ? null : new Uri(s);
	}
}
}
