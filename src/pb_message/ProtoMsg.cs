/*
 * Plain data contracts for protobuf-net: each class maps its properties to numbered protobuf
 * fields, and the library, not this code, does all reading and writing. The classes hold no logic
 * beyond field storage: several request classes carry account, device and time strings next to
 * integer counters, and the reply classes carry status values, balances and nested messages.
 * BuyFoodMsg, BuyTimeItemMsg and CheckUserMsg embed PlayerItemMsg or Player values as
 * length-delimited sub-messages. Every class implements IExtensible, so a field whose tag the
 * class does not declare is kept in a per-instance extension object rather than dropped when an
 * instance is read and then written again.
 */
namespace pb_message {
    //协议 AchievementDetailReq
    [ProtoBuf.ProtoContract(Name = @"AchievementDetailReq")]
    [global::System.Serializable]
    public class AchievementDetailReq : global::ProtoBuf.IExtensible {
        /// <summary>
        /// The fourteen counters from _detail_style to _yuanbao start at 0, which equals each
        /// property's DefaultValue. Because their fields are optional, protobuf-net leaves a field
        /// off the wire while it holds 0, so a fresh instance encodes none of these counters until
        /// they are given non-zero values.
        /// </summary>
        private int _detail_style;
        private int _build_num;
        private int _levelup_num;
        private int _sell_num;
        private int _skill_num;
        private int _killmon_num;
        private int _killboss_num;
        private int _destory_num;
        private int _group_id;
        private int _customs_star;
        private int _extra_task;
        private int _free_yuanbao;
        private int _item_num;
        private int _yuanbao;
        /// <summary>
        /// Holds fields that arrive with tags this contract does not declare. It stays null until
        /// Extensible.GetExtensionObject is asked to create it, so instances that never meet an
        /// unknown tag carry no extension storage.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Strings start as string.Empty, not null, so an untouched value equals DefaultValue("")
        /// and is not written. Getters on a fresh instance also return "" rather than null.
        /// </summary>
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _c_time = string.Empty;
        /// <summary>
        /// protobuf-net can create instances through this parameterless constructor before it
        /// assigns the decoded fields.
        /// </summary>
        public AchievementDetailReq() { }

        /// <summary>
        /// Explicit interface implementation, so it is reached only through an IExtensible
        /// reference and does not appear on the public surface of the class.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // The field is passed by ref so the shared helper can store a newly created extension
            // object back into this instance when createIfMissing is true. With false and nothing
            // stored, the field stays null.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id {
            // Tag 1 with a string is length-delimited, so its key byte is (1 << 3) | 2 = 0x0A. For
            // example, "abc" is written as 0A 03 61 62 63: key, length 3, then the UTF-8 bytes.
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid {
            // On the wire only the tag number identifies a field. The Name in the attribute
            // matters for schema text, so renaming the property is harmless, but changing tag 2
            // stops old and new peers from understanding each other.
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time {
            get { return _c_time; }
            set { _c_time = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"detail_style", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int detail_style {
            // TwosComplement writes the int as a plain varint under key (4 << 3) | 0 = 0x20. A
            // value of 300 becomes 20 AC 02, and any negative value takes ten bytes because it is
            // sign-extended to 64 bits first.
            get { return _detail_style; }
            set { _detail_style = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"build_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int build_num {
            get { return _build_num; }
            set { _build_num = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"levelup_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int levelup_num {
            get { return _levelup_num; }
            set { _levelup_num = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"sell_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sell_num {
            get { return _sell_num; }
            set { _sell_num = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"skill_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skill_num {
            get { return _skill_num; }
            set { _skill_num = value; }
        }

        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"killmon_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killmon_num {
            // Like every int member here, a value above int.MaxValue arriving from a peer would
            // not fit, because the field is declared as a 32-bit int.
            get { return _killmon_num; }
            set { _killmon_num = value; }
        }

        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"killboss_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killboss_num {
            get { return _killboss_num; }
            set { _killboss_num = value; }
        }

        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"destory_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int destory_num {
            get { return _destory_num; }
            set { _destory_num = value; }
        }

        [ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int group_id {
            // group_id has tag 12 in this class, but the same name has no meaning in other
            // classes: tag numbers are scoped to each message.
            get { return _group_id; }
            set { _group_id = value; }
        }

        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"customs_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int customs_star {
            get { return _customs_star; }
            set { _customs_star = value; }
        }

        [ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"extra_task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int extra_task {
            get { return _extra_task; }
            set { _extra_task = value; }
        }

        [ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int free_yuanbao {
            get { return _free_yuanbao; }
            set { _free_yuanbao = value; }
        }

        [ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_num {
            get { return _item_num; }
            set { _item_num = value; }
        }

        [ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yuanbao {
            // Tag 17 makes the key (17 << 3) | 0 = 136, which is 128 or more, so even the key
            // needs two varint bytes: 88 01.
            get { return _yuanbao; }
            set { _yuanbao = value; }
        }
    }

    //协议 AchievementMsg
    [ProtoBuf.ProtoContract(Name = @"AchievementMsg")]
    [global::System.Serializable]
    public class AchievementMsg : global::ProtoBuf.IExtensible {
        /// <summary>
        /// _achievement_id and _process are ints that default to 0, and the two flags default to
        /// false. In every case an unset value and an explicit default look the same to a reader,
        /// because neither is written.
        /// </summary>
        private int _achievement_id;
        private int _process;
        private bool _is_get_reward;
        private bool _is_complete;
        private global::ProtoBuf.IExtension extensionObject;
        public AchievementMsg() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // Unknown tags are kept per instance in extensionObject, the same way as in every
            // class here.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int achievement_id {
            // Written under key 0x08. A reader that gets no tag 1 sees 0, so 0 cannot be told
            // apart from an absent id.
            get { return _achievement_id; }
            set { _achievement_id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int process {
            // process shares the varint rules of the other ints. For example, 5 is encoded as 10
            // 05 under tag 2.
            get { return _process; }
            set { _process = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_get_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_get_reward {
            // Bools use DataFormat.Default, which writes a varint 0 or 1. Only true is ever
            // emitted, as 18 01 under tag 3, because false equals the DefaultValue and is skipped.
            get { return _is_get_reward; }
            set { _is_get_reward = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"is_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_complete {
            // Tag 4 with true encodes as 20 01. Both flags are independent fields, and nothing
            // here keeps them consistent with process.
            get { return _is_complete; }
            set { _is_complete = value; }
        }
    }

    //协议 AchievementReq
    [ProtoBuf.ProtoContract(Name = @"AchievementReq")]
    [global::System.Serializable]
    public class AchievementReq : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Both ints default to 0. The account strings reuse tags 1 to 3, in the same order as
        /// AchievementDetailReq.
        /// </summary>
        private int _is_get;
        /// <summary>
        /// The field and property keep a capital A, and the wire Name matches it. Only tag 5 is
        /// used in binary encoding, so the casing does not affect the bytes.
        /// </summary>
        private int _Achievement_id;
        private global::ProtoBuf.IExtension extensionObject;
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _c_time = string.Empty;
        public AchievementReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id {
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time {
            get { return _c_time; }
            set { _c_time = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"is_get", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int is_get {
            get { return _is_get; }
            // is_get is an int on the wire, not a bool. Any integer value can be carried, and 0 is
            // omitted like the other defaults.
            set { _is_get = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Achievement_id {
            get { return _Achievement_id; }
            // Tag 5 varint. For example, 12 is written as 28 0C.
            set { _Achievement_id = value; }
        }
    }

    //协议 ActivationReq
    [ProtoBuf.ProtoContract(Name = @"ActivationReq")]
    [global::System.Serializable]
    public class ActivationReq : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Every member of ActivationReq is a string, so each field present on the wire is
        /// length-delimited. An empty string is not written at all, because it equals
        /// DefaultValue("").
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// _ip and _ipv6 are separate optional fields. Either, both or neither may be filled, and
        /// the class does not check their format.
        /// </summary>
        private string _ip = string.Empty;
        private string _ipv6 = string.Empty;
        private string _device_model = string.Empty;
        private string _os_name = string.Empty;
        private string _os_ver = string.Empty;
        private string _mac_addr = string.Empty;
        private string _udid = string.Empty;
        private string _nation = string.Empty;
        private string _app_channel = string.Empty;
        private string _app_ver = string.Empty;
        /// <summary>
        /// _c_time and _active_time are plain strings. No parsing or time handling happens in this
        /// class, so their format is whatever the sender puts in.
        /// </summary>
        private string _c_time = string.Empty;
        private string _active_time = string.Empty;
        /// <summary>
        /// account_id is tag 13 here but tag 1 in the Achievement classes, so code that copies
        /// bytes between message types cannot assume shared tag numbers.
        /// </summary>
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        public ActivationReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ip {
            get { return _ip; }
            set { _ip = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ipv6", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ipv6 {
            get { return _ipv6; }
            set { _ipv6 = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string device_model {
            get { return _device_model; }
            set { _device_model = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string os_name {
            get { return _os_name; }
            // os_name, like every string member, is written as UTF-8. A multi-byte character
            // counts as several bytes in the length prefix.
            set { _os_name = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string os_ver {
            get { return _os_ver; }
            set { _os_ver = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mac_addr {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string udid {
            get { return _udid; }
            // The udid field is stored and returned unchanged, and nothing here checks its value.
            set { _udid = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string nation {
            get { return _nation; }
            set { _nation = value; }
        }

        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_channel {
            get { return _app_channel; }
            set { _app_channel = value; }
        }

        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_ver {
            get { return _app_ver; }
            set { _app_ver = value; }
        }

        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time {
            get { return _c_time; }
            set { _c_time = value; }
        }

        [ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"active_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string active_time {
            get { return _active_time; }
            set { _active_time = value; }
        }

        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id {
            get { return _account_id; }
            // With tags up to 14, every key in ActivationReq fits in one byte. For example, tag 14
            // as a string gives (14 << 3) | 2 = 0x72.
            set { _account_id = value; }
        }

        [ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
    }

    //协议 BuyFoodMsg
    [ProtoBuf.ProtoContract(Name = @"BuyFoodMsg")]
    [global::System.Serializable]
    public class BuyFoodMsg : global::ProtoBuf.IExtensible {
        /// <summary>
        /// _yuan_bao defaults to 0 and is omitted when 0. A reader therefore cannot tell a zero
        /// balance from an absent field.
        /// </summary>
        private int _yuan_bao;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is readonly and created with the instance, so the property never returns null.
        /// Decoding adds each element to this list instead of replacing it, which means merging
        /// into an instance that already holds items keeps the earlier items.
        /// </summary>
        private readonly global::System.Collections.Generic.List<pb_message.PlayerItemMsg> _player_items = new global::System.Collections.Generic.List<pb_message.PlayerItemMsg>();
        private string _hero_message = string.Empty;
        public BuyFoodMsg() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // Unknown fields of BuyFoodMsg are kept here and written back if the instance is
            // encoded again.
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"yuan_bao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yuan_bao {
            get { return _yuan_bao; }
            set { _yuan_bao = value; }
        }

        [ProtoBuf.ProtoMember(2, Name = @"player_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<pb_message.PlayerItemMsg> player_items {
            // The property has no setter, so callers change contents through Add or Clear. Each
            // element is written as its own tag-2 length-delimited record, key 0x12. An empty list
            // writes nothing, and order is kept on the wire.
            get { return _player_items; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"hero_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string hero_message {
            get { return _hero_message; }
            // hero_message is tag 3. When it is empty it is skipped, just like an absent list.
            set { _hero_message = value; }
        }
    }

    //协议 BuyFoodReq
    [ProtoBuf.ProtoContract(Name = @"BuyFoodReq")]
    [global::System.Serializable]
    public class BuyFoodReq : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Five ints that default to 0. food_id and food_num are sent only when non-zero.
        /// </summary>
        private int _type;
        private int _role_level;
        private int _food_id;
        private int _food_num;
        private int _left_yuanbao;
        private global::ProtoBuf.IExtension extensionObject;
        private string _time = string.Empty;
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _mac_addr = string.Empty;
        private string _udid = string.Empty;
        private string _reason = string.Empty;
        /// <summary>
        /// cost_yuanbao is a string field, so its tag 9 is length-delimited, while left_yuanbao is
        /// a varint int. Changing either C# type would change the wire type and break decoding
        /// against peers that keep the current schema.
        /// </summary>
        private string _cost_yuanbao = string.Empty;
        private string _c_time = string.Empty;
        public BuyFoodReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type {
            get { return _type; }
            // type is tag 1, key 0x08. Which values are meaningful is not defined in this class.
            set { _type = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string time {
            get { return _time; }
            // time (tag 2) and c_time (tag 14) are both separate free-form strings, and neither is
            // filled from the other.
            set { _time = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id {
            get { return _account_id; }
            set { _account_id = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mac_addr {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string udid {
            get { return _udid; }
            set { _udid = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_level {
            get { return _role_level; }
            // role_level sits at tag 7, between string fields, and the order of tags on the wire
            // follows tag number rather than the kind of field.
            set { _role_level = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string reason {
            get { return _reason; }
            // reason is an optional string. Leaving it "" omits tag 8 entirely.
            set { _reason = value; }
        }

        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"cost_yuanbao", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cost_yuanbao {
            get { return _cost_yuanbao; }
            set { _cost_yuanbao = value; }
        }

        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"food_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int food_id {
            get { return _food_id; }
            set { _food_id = value; }
        }

        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"food_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int food_num {
            get { return _food_num; }
            // food_num is tag 11, key 0x58. For example, 3 encodes as 58 03.
            set { _food_num = value; }
        }

        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"left_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int left_yuanbao {
            get { return _left_yuanbao; }
            // No member of BuyFoodReq uses tag 12; the numbering runs from 11 straight to 13. A
            // decoder keeps any tag-12 data it meets in the extension object, not in a property.
            set { _left_yuanbao = value; }
        }

        [ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time {
            get { return _c_time; }
            // c_time at tag 14 has key (14 << 3) | 2 = 0x72.
            set { _c_time = value; }
        }
    }

    //协议 BuyTimeItemMsg
    [ProtoBuf.ProtoContract(Name = @"BuyTimeItemMsg")]
    [global::System.Serializable]
    public class BuyTimeItemMsg : global::ProtoBuf.IExtensible {
        private int _status;
        /// <summary>
        /// The nested PlayerItemMsg starts as null, matching DefaultValue(null), and a null value
        /// is not written. After decoding a message without tag 2 it is still null, so readers must
        /// check it before use.
        /// </summary>
        private pb_message.PlayerItemMsg _player_item_msg;
        private int _remain_item_num;
        private int _yuan_bao;
        private global::ProtoBuf.IExtension extensionObject;
        public BuyTimeItemMsg() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status {
            get { return _status; }
            // status is an int here and in ChangeSceneMsg, but a string in CheckUserMsg, so the
            // same name does not mean the same wire type across messages.
            set { _status = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"player_item_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pb_message.PlayerItemMsg player_item_msg {
            get { return _player_item_msg; }
            // When it is set, the sub-message is written under key 0x12 with its encoded length in
            // front of it. Assigning a new instance replaces the old one outright.
            set { _player_item_msg = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"remain_item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remain_item_num {
            get { return _remain_item_num; }
            // remain_item_num is a separate varint from the item's own data, and nothing here
            // keeps the two in step.
            set { _remain_item_num = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"yuan_bao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yuan_bao {
            get { return _yuan_bao; }
            // yuan_bao is tag 4 here but tag 1 in BuyFoodMsg; each class numbers its own fields.
            set { _yuan_bao = value; }
        }
    }

    //协议 BuyTimeItemReq
    [ProtoBuf.ProtoContract(Name = @"BuyTimeItemReq")]
    [global::System.Serializable]
    public class BuyTimeItemReq : global::ProtoBuf.IExtensible {
        /// <summary>
        /// The only data field. A fresh BuyTimeItemReq encodes as zero bytes, because item_id 0 is
        /// skipped.
        /// </summary>
        private int _item_id;
        private global::ProtoBuf.IExtension extensionObject;
        public BuyTimeItemReq() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_id {
            get { return _item_id; }
            // A decoded empty payload gives item_id 0, the same result as an explicit 0.
            set { _item_id = value; }
        }
    }

    //协议 ChangeSceneMsg
    [ProtoBuf.ProtoContract(Name = @"ChangeSceneMsg")]
    [global::System.Serializable]
    public class ChangeSceneMsg : global::ProtoBuf.IExtensible {
        /// <summary>
        /// A single int field, so any non-zero status fits in a few bytes. For example, 1 encodes
        /// as 08 01.
        /// </summary>
        private int _status;
        private global::ProtoBuf.IExtension extensionObject;
        public ChangeSceneMsg() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status {
            get { return _status; }
            // Sent only when non-zero. A peer that receives an empty ChangeSceneMsg reads status
            // as 0.
            set { _status = value; }
        }
    }

    //协议 CheckUserMsg
    [ProtoBuf.ProtoContract(Name = @"CheckUserMsg")]
    [global::System.Serializable]
    public class CheckUserMsg : global::ProtoBuf.IExtensible {
        /// <summary>
        /// _player is null until it is set or decoded from tag 5. _type defaults to 0.
        /// </summary>
        private pb_message.Player _player;
        private int _type;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// code, subcode, status and player_id are all strings that start as "" and are omitted
        /// while empty. They are independent of the nested player object.
        /// </summary>
        private string _code = string.Empty;
        private string _subcode = string.Empty;
        private string _status = string.Empty;
        private string _player_id = string.Empty;
        public CheckUserMsg() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string code {
            get { return _code; }
            // code and subcode travel as text under tags 1 and 2. No numeric conversion happens in
            // this class.
            set { _code = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"subcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string subcode {
            get { return _subcode; }
            set { _subcode = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string status {
            get { return _status; }
            // The string status here uses key 0x1A (tag 3, length-delimited), unlike the int
            // status in other messages.
            set { _status = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_id {
            get { return _player_id; }
            // player_id is stored separately from player, so the two can differ or one can be
            // empty while the other is set.
            set { _player_id = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public pb_message.Player player {
            get { return _player; }
            // Only a non-null Player is written, as a tag-5 length-delimited sub-message with key
            // 0x2A. A reader sees null when the field is absent.
            set { _player = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type {
            get { return _type; }
            // type is tag 6, key 0x30. For example, 2 encodes as 30 02, and 0 is omitted.
            set { _type = value; }
        }
    }
}
