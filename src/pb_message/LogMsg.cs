/*
 * Carries one int, status, as protobuf field 1 using TwosComplement. Status 0 is the default and
 * is omitted, and a negative status such as -1 is written as a ten-byte varint.
 */
using System;
using ProtoBuf;

// ReSharper 禁用所有

namespace pb_message
{
	/// <summary>
	/// LogMsg.proto
	/// package pb_message;
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogMsg")]
	public class LogMsg : global::ProtoBuf.IExtensible
	{
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;
		public LogMsg()
		{
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
	}
	
}
