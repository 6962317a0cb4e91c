/*
 * Describes a protobuf-net request with eleven singular string and int fields and one repeated int
 * list, extra_task, numbered 1 to 12. Ints use TwosComplement, so they are sent as ordinary
 * varints. Strings are sent length-prefixed. Any member still at its default of 0 or "" is left
 * out of the output. Unknown field numbers met while reading go to the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

// ReSharper 禁用所有

namespace pb_message
{
	/// <summary>
	/// GuardReq.proto
	/// package pb_message;
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GuardReq")]
	public class GuardReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Int fields start at 0, and because 0 is the DefaultValue a zero count adds no bytes to
		/// the message.
		/// </summary>
		private int _customs_id;
		private int _customs_star;
		private int _end_state;
		private int _duration;
		private int _buy_pantao;
		private int _max_harm;
		private global::ProtoBuf.IExtension extensionObject;
		private string _account_id = string.Empty;
		private string _old_accountid = string.Empty;
		
		/// <summary>
		/// Readonly with no setter, so the serializer and callers fill this one list in place
		/// instead of assigning a new one.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _extra_task = new global::System.Collections.Generic.List<int>();
		private string _heromessage = string.Empty;
		private string _all_skill_account = string.Empty;
		
		private string _c_time = string.Empty;
		public GuardReq()
		{
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		/// <summary>
		/// Field 3 with varint wire type gives the tag byte (3&lt;&lt;3)|0 = 0x18, so customs_id 5
		/// is written as 0x18 0x05.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"customs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int customs_id
		{
			get { return _customs_id; }
			set { _customs_id = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"customs_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int customs_star
		{
			get { return _customs_star; }
			set { _customs_star = value; }
		}
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"end_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int end_state
		{
			get { return _end_state; }
			set { _end_state = value; }
		}
		/// <summary>
		/// No IsPacked is set, so each element gets its own tag: items 5 and 7 are written as 0x30
		/// 0x05 0x30 0x07. An empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, Name=@"extra_task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> extra_task
		{
			get { return _extra_task; }
		}
		
		/// <summary>
		/// This string and all_skill_account go out as text exactly as set; nothing here parses or
		/// checks their contents.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heromessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string heromessage
		{
			get { return _heromessage; }
			set { _heromessage = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"all_skill_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string all_skill_account
		{
			get { return _all_skill_account; }
			set { _all_skill_account = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int duration
		{
			get { return _duration; }
			set { _duration = value; }
		}
		/// <summary>
		/// c_time is a string, so the caller picks the time format and it passes through unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"buy_pantao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buy_pantao
		{
			get { return _buy_pantao; }
			set { _buy_pantao = value; }
		}
		/// <summary>
		/// Field 12 has the tag byte 0x60. A max_harm of 300 needs a two-byte varint and is written
		/// as 0x60 0xAC 0x02.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"max_harm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int max_harm
		{
			get { return _max_harm; }
			set { _max_harm = value; }
		}
	}
	
}
