/*
 * Defines a protobuf-net contract for a request carrying four optional strings, gm_id, account_id,
 * old_accountid and udid, under field numbers 1 to 4. When a message is read, any field numbers
 * this class does not declare are kept in the extension object, so a read followed by a write
 * passes them through.
 */
using System;
using ProtoBuf;

// ReSharper 禁用所有

namespace pb_message
{
	/// <summary>
	/// GMReq.proto
	/// package pb_message;
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GMReq")]
	public class GMReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Starts null; the Extensible helper creates it on first use when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Strings start empty, so a field missing from the input reads back as "" rather than
		/// null.
		/// </summary>
		private string _gm_id = string.Empty;
		private string _account_id = string.Empty;
		private string _old_accountid = string.Empty;
		private string _udid = string.Empty;
		public GMReq()
		{
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// Because of the "" DefaultValue, protobuf-net leaves this member off the wire while it is
		/// empty, so a receiver cannot tell empty from unset.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gm_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gm_id
		{
			get { return _gm_id; }
			set { _gm_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
	}
	
}
