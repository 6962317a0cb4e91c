/*
 * Defines protobuf-net data contracts: plain classes whose public properties map to numbered
 * protocol buffer fields, so ProtoBuf serialization can write them to and read them from the wire
 * format. Each class keeps private backing fields behind get/set properties. The ProtoMember tag
 * number, not the property's position, decides which field a value occupies on the wire. Every
 * property is optional and declares a DefaultValue equal to its backing field's initial value, so
 * a fresh instance writes no fields and any value equal to its default is left out. Each class
 * also implements IExtensible, keeping unrecognised fields in a lazily created extension object so
 * they survive a read-then-write round trip.
 */
namespace pb_message
{
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary>
    /// System.Serializable lets .NET runtime serializers handle the class by its fields, separately
    /// from the protobuf mapping. The ProtoContract name is the message name protobuf-net uses for
    /// this contract, and the content is two ints at tags 1 and 2.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "PlayerItemMsg")]
    public class PlayerItemMsg : IExtensible
    {
        /// <summary>
        /// The int backing fields start at 0, the same value DefaultValue declares on their
        /// properties, so a value left untouched counts as default and is not written.
        /// </summary>
        int _item_id;
        int _num;
        /// <summary>
        /// Holds unknown fields read from the wire. It stays null until the extension helper is
        /// called with createIfMissing true, so a message without unknown fields carries no
        /// extension storage.
        /// </summary>
        IExtension extensionObject;

        /// <summary>
        /// This is an explicit interface implementation, so callers reach it only through
        /// IExtensible. Passing the field by ref lets the library helper allocate the extension
        /// object and store it in place the first time one is needed.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 with TwosComplement is a plain varint. An item_id of 300 is written as key byte
        /// 0x08 (1 &lt;&lt; 3 | wire type 0) followed by 0xAC 0x02. A negative value takes ten
        /// bytes because its sign-extended 64-bit form is encoded.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        /// <summary>
        /// Because num defaults to 0 and zero is skipped when writing, a receiver cannot tell an
        /// explicit 0 from an absent field; both read back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
    }

    [System.Serializable]
    [ProtoContract(Name = "PlayerItemReq")]
    public class PlayerItemReq : IExtensible
    {
        /// <summary>
        /// page_id at tag 1 is the message's only field. Since 0 is both its initial value and its
        /// declared default, a PlayerItemReq for page 0 serializes to an empty payload.
        /// </summary>
        int _page_id;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "page_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int page_id
        {
            get { return _page_id; }
            set { _page_id = value; }
        }
    }

    /// <summary>
    /// Mixes string and int fields with tags 1 to 6 in property order. The backing fields are
    /// grouped by type, but their declaration order has no effect on the wire.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "PointReq")]
    public class PointReq : IExtensible
    {
        int _re_point;
        int _point_cost;
        IExtension extensionObject;
        /// <summary>
        /// String backing fields start as string.Empty to match DefaultValue(""). Reading a
        /// property on a fresh instance therefore yields an empty string rather than null, and an
        /// empty string is not written.
        /// </summary>
        string _account_id = string.Empty;
        string _old_accountid = string.Empty;
        string _point_dict = string.Empty;
        string _c_time = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Strings use DataFormat.Default, which is length-delimited UTF-8: key byte 0x0A (1
        /// &lt;&lt; 3 | wire type 2), then the byte length, then the bytes. An account_id of "abc"
        /// costs five bytes in total.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "re_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int re_point
        {
            get { return _re_point; }
            set { _re_point = value; }
        }

        /// <summary>
        /// point_dict travels as an opaque string; this class neither parses nor checks any
        /// structure inside it.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "point_dict", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string point_dict
        {
            get { return _point_dict; }
            set { _point_dict = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = "point_cost", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int point_cost
        {
            get { return _point_cost; }
            set { _point_cost = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = "c_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
    }

    /// <summary>
    /// Carries only a status int at tag 1, the same shape as ResourceChangeMsg and
    /// SaveAchievementMsg. A status of 0 cannot be told apart from a missing one on the receiving
    /// side.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "PrepaidMsg")]
    public class PrepaidMsg : IExtensible
    {
        int _status;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    /// <summary>
    /// Tags 1 to 18 are assigned without gaps, and strings and ints interleave in tag order rather
    /// than grouping by type. That tag order is also the order protobuf-net writes the fields in.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "PrepaidReq")]
    public class PrepaidReq : IExtensible
    {
        int _role_level;
        int _yuanbao;
        int _cash;
        int _left_yuanbao;
        int _left_free_yuanbao;
        int _pay_method;
        int _pay_state;
        int _win_level;
        IExtension extensionObject;
        string _account_id = string.Empty;
        string _old_accountid = string.Empty;
        string _c_time = string.Empty;
        string _app_channel = string.Empty;
        string _mac_addr = string.Empty;
        string _udid = string.Empty;
        string _pay_channel = string.Empty;
        string _pay_time = string.Empty;
        string _sn = string.Empty;
        string _prepaid_detail = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "c_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = "app_channel", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string app_channel
        {
            get { return _app_channel; }
            set { _app_channel = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = "mac_addr", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mac_addr
        {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = "udid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = "role_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int role_level
        {
            get { return _role_level; }
            set { _role_level = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = "pay_channel", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string pay_channel
        {
            get { return _pay_channel; }
            set { _pay_channel = value; }
        }

        /// <summary>
        /// The amounts at tags 9 to 12 are 32-bit signed ints, so larger values cannot be held.
        /// Negative values are accepted and serialized as ten-byte varints rather than rejected.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = "yuanbao", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int yuanbao
        {
            get { return _yuanbao; }
            set { _yuanbao = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = "cash", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int cash
        {
            get { return _cash; }
            set { _cash = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = "left_yuanbao", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int left_yuanbao
        {
            get { return _left_yuanbao; }
            set { _left_yuanbao = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = "left_free_yuanbao", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int left_free_yuanbao
        {
            get { return _left_free_yuanbao; }
            set { _left_free_yuanbao = value; }
        }

        /// <summary>
        /// Times such as pay_time and c_time are strings, so their format is whatever the sender
        /// supplies; nothing here parses or validates them.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = "pay_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string pay_time
        {
            get { return _pay_time; }
            set { _pay_time = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = "pay_method", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int pay_method
        {
            get { return _pay_method; }
            set { _pay_method = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = "sn", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string sn
        {
            get { return _sn; }
            set { _sn = value; }
        }

        [ProtoMember(16, IsRequired = false, Name = "prepaid_detail", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string prepaid_detail
        {
            get { return _prepaid_detail; }
            set { _prepaid_detail = value; }
        }

        /// <summary>
        /// Readers built against a contract with fewer fields keep working when a field like this
        /// is added under an unused tag, because tags they do not know are kept in the extension
        /// object instead of raising an error.
        /// </summary>
        [ProtoMember(17, IsRequired = false, Name = "pay_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int pay_state
        {
            get { return _pay_state; }
            set { _pay_state = value; }
        }

        [ProtoMember(18, IsRequired = false, Name = "win_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int win_level
        {
            get { return _win_level; }
            set { _win_level = value; }
        }
    }

    /// <summary>
    /// Holds six int totals at tags 1 to 6 and nothing else. Each is an int32 varint, so a count
    /// under 128 costs two bytes with its key and a count of 0 costs none.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "RecordMsg")]
    public class RecordMsg : IExtensible
    {
        int _total_yuanbao;
        int _total_boss;
        int _total_gold;
        int _total_enemy_num;
        int _total_nature_num;
        int _all_meet_enemy;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "total_yuanbao", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int total_yuanbao
        {
            get { return _total_yuanbao; }
            set { _total_yuanbao = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = "total_boss", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int total_boss
        {
            get { return _total_boss; }
            set { _total_boss = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "total_gold", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int total_gold
        {
            get { return _total_gold; }
            set { _total_gold = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = "total_enemy_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int total_enemy_num
        {
            get { return _total_enemy_num; }
            set { _total_enemy_num = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = "total_nature_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int total_nature_num
        {
            get { return _total_nature_num; }
            set { _total_nature_num = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = "all_meet_enemy", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int all_meet_enemy
        {
            get { return _all_meet_enemy; }
            set { _all_meet_enemy = value; }
        }
    }

    /// <summary>
    /// Pairs a status int at tag 1 with an embedded Player message at tag 2, the only nested
    /// message type in these contracts.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "RegisterMsg")]
    public class RegisterMsg : IExtensible
    {
        int _status;
        /// <summary>
        /// _player starts as null, which matches DefaultValue((string)null) on the property, so no
        /// player field is written until one is assigned.
        /// </summary>
        Player _player;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// An embedded message uses wire type 2: key byte 0x12 (2 &lt;&lt; 3 | 2), a length prefix,
        /// then the Player value's own encoded fields. The content of this field is therefore laid
        /// out by the Player type's contract, not by this class.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "player", DataFormat = DataFormat.Default)]
        [DefaultValue((string)null)]
        public Player player
        {
            get { return _player; }
            set { _player = value; }
        }
    }

    /// <summary>
    /// Property order here does not match tag order: channel is tag 1, account_id tag 2, id tag 6
    /// and old_account_id tag 24, and numbers 16 and 17 are not assigned. A peer matches fields by
    /// tag number alone, so renaming or reordering properties is harmless, while changing a tag
    /// breaks compatibility.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "RegisterReq")]
    public class RegisterReq : IExtensible
    {
        int _sex;
        int _id;
        IExtension extensionObject;
        string _account_id = string.Empty;
        string _old_account_id = string.Empty;
        string _name = string.Empty;
        string _pwd = string.Empty;
        string _ip = string.Empty;
        string _ipv6 = string.Empty;
        string _os_name = string.Empty;
        string _os_ver = string.Empty;
        string _mac_addr = string.Empty;
        string _udid = string.Empty;
        string _nation = string.Empty;
        string _channel = string.Empty;
        string _app_ver = string.Empty;
        string _server = string.Empty;
        string _role_id = string.Empty;
        string _role_name = string.Empty;
        string _device_model = string.Empty;
        string _create_time = string.Empty;
        string _c_time = string.Empty;
        string _sessionid = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(2, IsRequired = false, Name = "account_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        /// <summary>
        /// Tag 24 is above 15, so its key no longer fits in one byte. (24 &lt;&lt; 3) | 2 = 194
        /// encodes as the two varint bytes 0xC2 0x01, which costs one extra byte each time
        /// old_account_id is sent.
        /// </summary>
        [ProtoMember(24, IsRequired = false, Name = "old_account_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_account_id
        {
            get { return _old_account_id; }
            set { _old_account_id = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = "pwd", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = "sex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = "ip", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = "ipv6", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ipv6
        {
            get { return _ipv6; }
            set { _ipv6 = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = "os_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string os_name
        {
            get { return _os_name; }
            set { _os_name = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = "os_ver", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string os_ver
        {
            get { return _os_ver; }
            set { _os_ver = value; }
        }

        [ProtoMember(11, IsRequired = false, Name = "mac_addr", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string mac_addr
        {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }

        [ProtoMember(12, IsRequired = false, Name = "udid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }

        [ProtoMember(13, IsRequired = false, Name = "nation", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string nation
        {
            get { return _nation; }
            set { _nation = value; }
        }

        /// <summary>
        /// channel holds tag 1 even though it is declared late. protobuf-net writes fields in
        /// ascending tag order, so a non-empty channel is the first field on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = "channel", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        [ProtoMember(14, IsRequired = false, Name = "app_ver", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string app_ver
        {
            get { return _app_ver; }
            set { _app_ver = value; }
        }

        [ProtoMember(15, IsRequired = false, Name = "server", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// id is an int at tag 6, sitting between string fields. A default-constructed RegisterReq
        /// has id 0 and sex 0, and neither of them is written.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(18, IsRequired = false, Name = "role_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        [ProtoMember(19, IsRequired = false, Name = "role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }

        [ProtoMember(20, IsRequired = false, Name = "device_model", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string device_model
        {
            get { return _device_model; }
            set { _device_model = value; }
        }

        [ProtoMember(21, IsRequired = false, Name = "create_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }

        [ProtoMember(22, IsRequired = false, Name = "c_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }

        /// <summary>
        /// Like every tag from 16 up, tag 23 needs a two-byte key: (23 &lt;&lt; 3) | 2 = 186, which
        /// is above 127.
        /// </summary>
        [ProtoMember(23, IsRequired = false, Name = "sessionid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string sessionid
        {
            get { return _sessionid; }
            set { _sessionid = value; }
        }
    }

    /// <summary>
    /// Has the same single-status shape as PrepaidMsg. As a separate contract type, it can take
    /// more fields without affecting the other status messages.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "ResourceChangeMsg")]
    public class ResourceChangeMsg : IExtensible
    {
        int _status;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    /// <summary>
    /// Carries item and hero changes as strings (cost_item, get_item, get_hero) alongside two int
    /// stamina values. The strings are opaque here, so sender and receiver must agree on any list
    /// or encoding inside them.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "ResourceChangeReq")]
    public class ResourceChangeReq : IExtensible
    {
        int _cost_stamina;
        int _stamina;
        IExtension extensionObject;
        string _account_id = string.Empty;
        string _old_accountid = string.Empty;
        string _reason = string.Empty;
        string _details = string.Empty;
        string _cost_item = string.Empty;
        string _get_item = string.Empty;
        string _get_hero = string.Empty;
        string _c_time = string.Empty;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = "reason", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = "details", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string details
        {
            get { return _details; }
            set { _details = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = "cost_item", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string cost_item
        {
            get { return _cost_item; }
            set { _cost_item = value; }
        }

        /// <summary>
        /// cost_stamina and stamina are independent ints; nothing here relates one to the other or
        /// checks that the cost fits the stamina value.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "cost_stamina", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int cost_stamina
        {
            get { return _cost_stamina; }
            set { _cost_stamina = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = "stamina", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int stamina
        {
            get { return _stamina; }
            set { _stamina = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = "get_item", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string get_item
        {
            get { return _get_item; }
            set { _get_item = value; }
        }

        [ProtoMember(9, IsRequired = false, Name = "get_hero", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string get_hero
        {
            get { return _get_hero; }
            set { _get_hero = value; }
        }

        [ProtoMember(10, IsRequired = false, Name = "c_time", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
    }

    /// <summary>
    /// A single status int at tag 1. A default instance encodes to zero bytes, just like the other
    /// status-only messages.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "SaveAchievementMsg")]
    public class SaveAchievementMsg : IExtensible
    {
        int _status;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    /// <summary>
    /// Two ints and two bools. The bools use DataFormat.Default, which writes them as a varint 0 or
    /// 1.
    /// </summary>
    [System.Serializable]
    [ProtoContract(Name = "SaveAchievementReq")]
    public class SaveAchievementReq : IExtensible
    {
        int _achievement_id;
        int _process;
        /// <summary>
        /// The bool backing fields start false, matching DefaultValue(false), so only true values
        /// reach the wire.
        /// </summary>
        bool _is_get_reward;
        bool _is_complete;
        IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired = false, Name = "achievement_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int achievement_id
        {
            get { return _achievement_id; }
            set { _achievement_id = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = "process", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int process
        {
            get { return _process; }
            set { _process = value; }
        }

        /// <summary>
        /// Setting is_get_reward to true costs two bytes: key 0x18 (3 &lt;&lt; 3 | 0) and value
        /// 0x01.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "is_get_reward", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_get_reward
        {
            get { return _is_get_reward; }
            set { _is_get_reward = value; }
        }

        /// <summary>
        /// is_complete and is_get_reward are stored separately, and nothing in this class keeps
        /// them consistent with each other or with process.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = "is_complete", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_complete
        {
            get { return _is_complete; }
            set { _is_complete = value; }
        }
    }
}
