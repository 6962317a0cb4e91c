/*
 * Carries one optional string, sdk_uid, as protobuf field 1. An empty value is not written, so a
 * request with no sdk_uid serializes to zero bytes.
 */
using System;
using ProtoBuf;

// ReSharper 禁用所有

namespace pb_message
{
	/// <summary>
	/// GetVisitorPidReq.proto
	/// package pb_message;
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVisitorPidReq")]
	public class GetVisitorPidReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		private string _sdk_uid = string.Empty;
		public GetVisitorPidReq()
		{
		}
		/// <summary>
		/// Gives protobuf-net a store for undeclared fields, created on first use.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sdk_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sdk_uid
		{
			get { return _sdk_uid; }
			set { _sdk_uid = value; }
		}
	}
	
}
