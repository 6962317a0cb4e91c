/*
 * Defines a protobuf-net request with two id strings, four int counters and a c_time string,
 * numbered 1 to 7. Ints are plain varints and strings are length-prefixed. Members still at 0 or
 * "" are omitted. Fields this class does not declare are kept in the extension object while
 * reading.
 */
using System;
using ProtoBuf;

// ReSharper 禁用所有

namespace pb_message
{
	/// <summary>
	/// LevelUpReq.proto
	/// package pb_message;
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelUpReq")]
	public class LevelUpReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The counters start at 0 and are not serialized while they stay 0, so an all-zero update
		/// writes nothing for these four fields.
		/// </summary>
		private int _level_num;
		private int _point_num;
		private int _baoshi;
		private int _exp;
		private global::ProtoBuf.IExtension extensionObject;
		private string _account_id = string.Empty;
		private string _old_accountid = string.Empty;
		private string _c_time = string.Empty;
		public LevelUpReq()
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
		/// TwosComplement keeps small positive values short, but a negative level_num such as -1
		/// takes ten bytes, since no zigzag encoding is used.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level_num
		{
			get { return _level_num; }
			set { _level_num = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"point_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int point_num
		{
			get { return _point_num; }
			set { _point_num = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"baoshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int baoshi
		{
			get { return _baoshi; }
			set { _baoshi = value; }
		}
		/// <summary>
		/// exp is a 32-bit int, so it can hold values up to 2147483647; a caller with larger totals
		/// cannot represent them here.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		/// <summary>
		/// c_time travels as text in whatever format the caller supplies.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
	}
	
}
