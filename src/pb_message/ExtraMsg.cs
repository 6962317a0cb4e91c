/*
 * Messages the game sends and receives that its other message files lack: the error reply, the
 * account check, mail details and attachments, task replies, behaviour logs and level records.
 */
namespace pb_message {
    /// <summary>
    /// The ProtoContract name, the ProtoMember tag numbers and the data formats set the wire form.
    /// Renaming the C# property keeps it, but changing a tag or format breaks messages from the
    /// other side.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "ErrorMsg")]
    public class ErrorMsg : ProtoBuf.IExtensible {
        /// <summary>
        /// Strings start as string.Empty and not null, so an absent field reads as "" after
        /// deserialization.
        /// </summary>
        private int _code;
        private string _msg = string.Empty;
        private string _open_id = string.Empty;

        /// <summary>
        /// With IsRequired false, protobuf-net omits a value equal to its DefaultValue, so a code
        /// of 0 is not written.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "code", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int code {
            get { return this._code; }
            set { this._code = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "msg", DataFormat = ProtoBuf.DataFormat.Default)]
        public string msg {
            get { return this._msg; }
            set { this._msg = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "open_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string open_id {
            get { return this._open_id; }
            set { this._open_id = value; }
        }

        /// <summary>
        /// protobuf-net keeps the fields it does not know in this extension object, so they survive
        /// a read and write.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            // Extensible.GetExtensionObject creates the object only when createIfMissing is true
            // and the field is still null.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Eight string fields under tags 1 to 8, each omitted from the wire while it equals "".
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "CheckUserReq")]
    public class CheckUserReq : ProtoBuf.IExtensible {
        private string _app_channel = string.Empty;
        private string _channel = string.Empty;
        private string _channel_gameid = string.Empty;
        /// <summary>
        /// Tag 4; like every string here, it starts as "" and is not sent while it stays "".
        /// </summary>
        private string _deviceid = string.Empty;
        private string _platform = string.Empty;
        /// <summary>
        /// Tag 6. The tag numbers follow the field order in this class, so a new field should take
        /// tag 9 or higher.
        /// </summary>
        private string _sdk_uid = string.Empty;
        private string _sessionid = string.Empty;
        /// <summary>
        /// Tag 8, the last of the eight string fields.
        /// </summary>
        private string _version = string.Empty;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "app_channel", DataFormat = ProtoBuf.DataFormat.Default)]
        public string app_channel {
            get { return this._app_channel; }
            set { this._app_channel = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "channel", DataFormat = ProtoBuf.DataFormat.Default)]
        public string channel {
            get { return this._channel; }
            set { this._channel = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "channel_gameid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string channel_gameid {
            get { return this._channel_gameid; }
            set { this._channel_gameid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "deviceid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string deviceid {
            get { return this._deviceid; }
            set { this._deviceid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "platform", DataFormat = ProtoBuf.DataFormat.Default)]
        public string platform {
            get { return this._platform; }
            set { this._platform = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "sdk_uid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string sdk_uid {
            get { return this._sdk_uid; }
            set { this._sdk_uid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = "sessionid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string sessionid {
            get { return this._sessionid; }
            set { this._sessionid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = "version", DataFormat = ProtoBuf.DataFormat.Default)]
        public string version {
            get { return this._version; }
            set { this._version = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The contract name "EmaiMsg" and the property names titel and others are used exactly as
    /// written; the wire carries them by tag, not by name.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "EmaiMsg")]
    public class EmaiMsg : ProtoBuf.IExtensible {
        private int _email_id;
        /// <summary>
        /// Tag 2 holds the title under the name titel.
        /// </summary>
        private string _titel = string.Empty;
        private string _content = string.Empty;
        private string _create_time = string.Empty;
        private bool _is_append;
        /// <summary>
        /// Tag 6 is a plain string; the field itself does not show how its text is laid out.
        /// </summary>
        private string _append = string.Empty;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "email_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int email_id {
            get { return this._email_id; }
            set { this._email_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "titel", DataFormat = ProtoBuf.DataFormat.Default)]
        public string titel {
            get { return this._titel; }
            set { this._titel = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "content", DataFormat = ProtoBuf.DataFormat.Default)]
        public string content {
            get { return this._content; }
            set { this._content = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "create_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string create_time {
            get { return this._create_time; }
            set { this._create_time = value; }
        }

        /// <summary>
        /// A bool with DataFormat.Default goes as a varint 0 or 1, and false, its default, is not
        /// written.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "is_append", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool is_append {
            get { return this._is_append; }
            set { this._is_append = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "append", DataFormat = ProtoBuf.DataFormat.Default)]
        public string append {
            get { return this._append; }
            set { this._append = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries only the email_id at tag 1, so a request for mail 0 goes out as an empty message.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "GainEmaiAppendReq")]
    public class GainEmaiAppendReq : ProtoBuf.IExtensible {
        private int _email_id;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "email_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int email_id {
            get { return this._email_id; }
            set { this._email_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single status int at tag 1; since 0 is the default, a zero status arrives as an empty
    /// body.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "GainEmaiAppendMsg")]
    public class GainEmaiAppendMsg : ProtoBuf.IExtensible {
        private int _status;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int status {
            get { return this._status; }
            set { this._status = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no fields of its own, so it serializes to zero bytes; any fields received are kept in
    /// the extension object.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "GainTaskMsg")]
    public class GainTaskMsg : ProtoBuf.IExtensible {

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The three request types that follow all start with account_id and old_accountid at tags 1
    /// and 2, then add their own fields.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "DailyTaskReq")]
    public class DailyTaskReq : ProtoBuf.IExtensible {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        /// <summary>
        /// Tag 3, a varint; zero is omitted.
        /// </summary>
        private int _daily_task_id;
        /// <summary>
        /// Tag 4. It is an int and not a bool, so any int value may be sent.
        /// </summary>
        private int _is_get;
        /// <summary>
        /// Tag 5, text; the class sets no format for it.
        /// </summary>
        private string _c_time = string.Empty;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "daily_task_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int daily_task_id {
            get { return this._daily_task_id; }
            set { this._daily_task_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "is_get", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int is_get {
            get { return this._is_get; }
            set { this._is_get = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Tag 3 carries add_baoshi and tag 4 c_time, after the shared account fields.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "FeedReq")]
    public class FeedReq : ProtoBuf.IExtensible {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        /// <summary>
        /// The int is written as a varint under tag 3, and 0 is not sent.
        /// </summary>
        private int _add_baoshi;
        private string _c_time = string.Empty;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "add_baoshi", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_baoshi {
            get { return this._add_baoshi; }
            set { this._add_baoshi = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// type at tag 3 is an int; the codes it takes are not defined in this class.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "DrawCardReq")]
    public class DrawCardReq : ProtoBuf.IExtensible {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        /// <summary>
        /// Omitted while 0, so the receiver sees type 0 whenever the field is absent.
        /// </summary>
        private int _type;
        private string _c_time = string.Empty;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get { return this._type; }
            set { this._type = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries baoshi and exp at tags 3 and 4 and two time strings at tags 5 and 6, c_time and
    /// log_time.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "DigestionReq")]
    public class DigestionReq : ProtoBuf.IExtensible {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private int _baoshi;
        private int _exp;
        private string _c_time = string.Empty;
        /// <summary>
        /// Tag 6, a second time string kept apart from c_time.
        /// </summary>
        private string _log_time = string.Empty;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "baoshi", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int baoshi {
            get { return this._baoshi; }
            set { this._baoshi = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int exp {
            get { return this._exp; }
            set { this._exp = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "log_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string log_time {
            get { return this._log_time; }
            set { this._log_time = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Unlike the three before it, it has no time field: hero_id, item_id and star sit at tags 3 to
    /// 5.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "EvolutionReq")]
    public class EvolutionReq : ProtoBuf.IExtensible {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private int _hero_id;
        private int _item_id;
        /// <summary>
        /// Tag 5; a star of 0 is not written.
        /// </summary>
        private int _star;

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "hero_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int hero_id {
            get { return this._hero_id; }
            set { this._hero_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_id {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "star", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int star {
            get { return this._star; }
            set { this._star = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds custom_id, star and is_rewards at tags 1 to 3, with no account fields.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "CustomMsg")]
    public class CustomMsg : ProtoBuf.IExtensible {
        private int _custom_id;
        private int _star;
        /// <summary>
        /// A bool at tag 3 that goes as 1 only when true, since false is its default.
        /// </summary>
        private bool _is_rewards;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "custom_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int custom_id {
            get { return this._custom_id; }
            set { this._custom_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "star", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int star {
            get { return this._star; }
            set { this._star = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(false)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "is_rewards", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool is_rewards {
            get { return this._is_rewards; }
            set { this._is_rewards = value; }
        }

        /// <summary>
        /// Every message in this file has the same extension member, so unknown fields pass through
        /// each of them unchanged.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
