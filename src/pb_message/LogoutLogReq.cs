/*
 * Protobuf-net contract of twenty optional strings, numbered 1 to 20 in declaration order, plus an
 * extension buffer. Every string starts as empty, and protobuf-net writes a member only when it
 * differs from that empty default, so a freshly built object serializes to zero bytes. During
 * deserialization, fields this class does not recognize are kept in the extension buffer and
 * written back out on the next serialization. The class has no logic of its own: callers fill the
 * properties and pass the object to a protobuf-net serializer.
 */
using System;

namespace pb_message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutLogReq")]
    public class LogoutLogReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Strings start as string.Empty rather than null, so the getters return empty for any
        /// field absent from a payload unless a caller assigns null.
        /// </summary>
        private string _ip = string.Empty;
        private string _ipv6 = string.Empty;
        private string _device_model = string.Empty;
        private string _device_height = string.Empty;
        private string _device_width = string.Empty;
        private string _os_name = string.Empty;
        private string _os_ver = string.Empty;
        private string _mac_addr = string.Empty;
        private string _udid = string.Empty;
        private string _nation = string.Empty;
        private string _isp = string.Empty;
        private string _network = string.Empty;
        private string _app_channel = string.Empty;
        private string _app_ver = string.Empty;
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _logout_time = string.Empty;
        private string _c_time = string.Empty;
        private string _role_level = string.Empty;
        private string _hero_list = string.Empty;
        /// <summary>
        /// Created lazily through the accessor at the end of the class; it holds the raw bytes of
        /// unrecognized fields and stays null until one arrives or a caller asks with
        /// createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// The tag number, not the property name or position, identifies a field on the wire, so
        /// changing any number here breaks compatibility with data already encoded. For strings,
        /// DataFormat.Default means length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ip
        {
          get { return _ip; }
          // Assigning null is not rejected; protobuf-net skips a null string on write, just as it
          // skips one equal to the empty default.
          set { _ip = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ipv6", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ipv6
        {
          get { return _ipv6; }
          set { _ipv6 = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string device_model
        {
          get { return _device_model; }
          set { _device_model = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"device_height", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string device_height
        {
          get { return _device_height; }
          set { _device_height = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"device_width", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string device_width
        {
          get { return _device_width; }
          set { _device_width = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string os_name
        {
          get { return _os_name; }
          set { _os_name = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string os_ver
        {
          get { return _os_ver; }
          set { _os_ver = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string mac_addr
        {
          get { return _mac_addr; }
          set { _mac_addr = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string udid
        {
          get { return _udid; }
          set { _udid = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string nation
        {
          get { return _nation; }
          set { _nation = value; }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"isp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string isp
        {
          get { return _isp; }
          set { _isp = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"network", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string network
        {
          get { return _network; }
          set { _network = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string app_channel
        {
          get { return _app_channel; }
          set { _app_channel = value; }
        }
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string app_ver
        {
          get { return _app_ver; }
          set { _app_ver = value; }
        }
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string account_id
        {
          get { return _account_id; }
          set { _account_id = value; }
        }
        /// <summary>
        /// From tag 16 upward each key costs two bytes: field 16 with the length-delimited wire
        /// type encodes as (16 &lt;&lt; 3) | 2 = 130, which needs a two-byte varint, while field 15
        /// gives 122 and fits in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string old_accountid
        {
          get { return _old_accountid; }
          set { _old_accountid = value; }
        }
        /// <summary>
        /// The time is carried as text; this class neither parses nor checks its format, so any
        /// string is accepted and an empty one is simply not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"logout_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string logout_time
        {
          get { return _logout_time; }
          set { _logout_time = value; }
        }
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string c_time
        {
          get { return _c_time; }
          set { _c_time = value; }
        }
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string role_level
        {
          get { return _role_level; }
          set { _role_level = value; }
        }
        /// <summary>
        /// Also a single plain string: any list structure inside it is up to whoever builds and
        /// reads the text, since the contract sees only one string field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string hero_list
        {
          get { return _hero_list; }
          set { _hero_list = value; }
        }

        #region IExtensible Member
        /// <summary>
        /// Explicit IExtensible implementation used by protobuf-net. With createIfMissing false it
        /// returns the existing buffer or null; with true it first allocates one into
        /// extensionObject through the ref argument, so the object carries no buffer until unknown
        /// fields appear.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
  
}
