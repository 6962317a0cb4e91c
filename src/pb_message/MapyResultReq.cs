/*
 * Protobuf-net contract with twenty-two members at tags 1 to 22 in declaration order, plus an
 * extension buffer for unrecognized fields. The members are seventeen strings, three 32-bit
 * integers and two single-precision floats. Strings start empty and numbers at zero, and
 * protobuf-net writes only members that differ from these defaults. The class does no validation
 * or arithmetic: it does not enforce any relation between the count, the two money values and the
 * amount, which is left to whoever fills or reads the object.
 */
using System;

namespace pb_message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapyResultReq")]
    public class MapyResultReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Strings start as string.Empty, so the getters return empty rather than null for members
        /// missing from a payload.
        /// </summary>
        private string _pay_channel = string.Empty;
        private string _platform = string.Empty;
        private string _username = string.Empty;
        private string _user_ip = string.Empty;
        private string _sn = string.Empty;
        private string _devname = string.Empty;
        private string _goodsid = string.Empty;
        private string _goods_info = string.Empty;
        /// <summary>
        /// Plain int with no lower bound enforced: 0 is the default and is not written, and a
        /// negative count still serializes, as ten varint bytes.
        /// </summary>
        private int _goodscount;
        /// <summary>
        /// A single-precision float holds about seven significant digits, so 16777217 reads back as
        /// 16777216, and 0.1 is held as the nearest float rather than exactly.
        /// </summary>
        private float _originalmoney;
        private float _ordermoney;
        private int _amount;
        private string _currency = string.Empty;
        private string _app_channel = string.Empty;
        private string _udid = string.Empty;
        private string _login_channel = string.Empty;
        private string _sessionid = string.Empty;
        private string _deviceid = string.Empty;
        private string _channel_gameid = string.Empty;
        private string _sdk_version = string.Empty;
        private string _receipt_data = string.Empty;
        private int _result_type;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pay_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string pay_channel
        {
          get { return _pay_channel; }
          set { _pay_channel = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string platform
        {
          get { return _platform; }
          set { _platform = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string username
        {
          get { return _username; }
          set { _username = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"user_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string user_ip
        {
          get { return _user_ip; }
          set { _user_ip = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sn", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string sn
        {
          get { return _sn; }
          set { _sn = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"devname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string devname
        {
          get { return _devname; }
          set { _devname = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string goodsid
        {
          get { return _goodsid; }
          set { _goodsid = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goods_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string goods_info
        {
          get { return _goods_info; }
          set { _goods_info = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"goodscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int goodscount
        {
          get { return _goodscount; }
          set { _goodscount = value; }
        }
        /// <summary>
        /// FixedSize sends the value as a 4-byte fixed32 regardless of magnitude, while a value
        /// equal to the 0 default is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"originalmoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValueAttribute(default(float))]
        public float originalmoney
        {
          get { return _originalmoney; }
          set { _originalmoney = value; }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ordermoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValueAttribute(default(float))]
        public float ordermoney
        {
          get { return _ordermoney; }
          set { _ordermoney = value; }
        }
        /// <summary>
        /// An integer kept apart from the two float values; this class derives neither from the
        /// other, so the caller must set each one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int amount
        {
          get { return _amount; }
          set { _amount = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string currency
        {
          get { return _currency; }
          set { _currency = value; }
        }
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string app_channel
        {
          get { return _app_channel; }
          set { _app_channel = value; }
        }
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string udid
        {
          get { return _udid; }
          set { _udid = value; }
        }
        /// <summary>
        /// Keys need two bytes from this tag onward: tag 16 with wire type 2 gives 130, more than
        /// the 127 that fits in one varint byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"login_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string login_channel
        {
          get { return _login_channel; }
          set { _login_channel = value; }
        }
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"sessionid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string sessionid
        {
          get { return _sessionid; }
          set { _sessionid = value; }
        }
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string deviceid
        {
          get { return _deviceid; }
          set { _deviceid = value; }
        }
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"channel_gameid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string channel_gameid
        {
          get { return _channel_gameid; }
          set { _channel_gameid = value; }
        }
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"sdk_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string sdk_version
        {
          get { return _sdk_version; }
          set { _sdk_version = value; }
        }
        /// <summary>
        /// Carried as a single string of any length. On the wire it costs its UTF-8 byte count plus
        /// a varint length prefix and key, so a 300-byte value adds a two-byte prefix and a
        /// two-byte key, (21 &lt;&lt; 3) | 2 = 170.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"receipt_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string receipt_data
        {
          get { return _receipt_data; }
          set { _receipt_data = value; }
        }
        /// <summary>
        /// Integer code with no range check here; 0 equals the default and is omitted, so a reader
        /// cannot tell 0 from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"result_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int result_type
        {
          get { return _result_type; }
          set { _result_type = value; }
        }

        #region IExtensible Member
        /// <summary>
        /// Explicit IExtensible method that protobuf-net calls to read or create the buffer; if no
        /// unknown fields have been seen and createIfMissing is false, it returns null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
  
}
