/*
 * Defines the protobuf-net message contracts for the pb_message namespace: plain data holders that
 * the ProtoBuf serializer reads and writes by the numeric tags in their ProtoMember attributes.
 * None of these classes holds logic or validation. Each property simply wraps a private backing
 * field, and each class keeps an extension slot for fields it does not declare. Two classes,
 * SimpleEmaiMsgs and TaskMsgs, wrap a repeated list of another message type defined here. The
 * other classes hold only scalar ints and strings.
 */
namespace pb_message {
    /// <summary>
    /// Single-field message carrying status as tag 1. With status 0, the value equals its declared
    /// default, so the encoded message is zero bytes long. With status 1, it encodes as two bytes:
    /// key 0x08 (tag 1, varint) followed by 0x01.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SaveRecordMsg")]
    public class SaveRecordMsg : ProtoBuf.IExtensible {
        private int _status;

        /// <summary>
        /// The DefaultValue must match the field's initial value (0 here). A value equal to the
        /// default is not written, and a reader that finds the tag absent keeps the initializer, so
        /// 0 survives a round trip either way.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int status {
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Holds tags this class does not declare, captured while deserializing, so they can be
        /// written back out unchanged. It stays null until the serializer asks for it with
        /// createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference, mainly by the serializer. Passing false returns whatever is stored (possibly
        /// null). Passing true allocates storage into extensionObject through the ref argument.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three independent int tags 1 to 3. Each is omitted on the wire when it is 0, so a message
    /// with only scene_id set carries just that one field.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SceneMsg")]
    public class SceneMsg : ProtoBuf.IExtensible {
        private int _scene_id;
        private int _medal_amount;
        private int _task_amount;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "scene_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int scene_id {
            get { return this._scene_id; }
            set { this._scene_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "medal_amount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int medal_amount {
            get { return this._medal_amount; }
            set { this._medal_amount = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "task_amount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int task_amount {
            get { return this._task_amount; }
            set { this._task_amount = value; }
        }

        /// <summary>
        /// Same extension pattern as in SaveRecordMsg. Each message class keeps its own slot.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Mixes int tags 1, 2 and 4 with a string at tag 3. Wire order follows the tag numbers, not
    /// the order of the fields.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SignMsg")]
    public class SignMsg : ProtoBuf.IExtensible {
        private int _item_id;
        private int _item_num;
        /// <summary>
        /// Initialised to string.Empty rather than null, so a fresh instance returns "" and matches
        /// the DefaultValue below, which keeps the unset string off the wire.
        /// </summary>
        private string _s_time = string.Empty;
        private int _status;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_id {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "item_num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_num {
            get { return this._item_num; }
            set { this._item_num = value; }
        }

        /// <summary>
        /// The default is the empty string, not null. A setter call with null stores null as is,
        /// which is a different state from "" for any code that reads the property.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "s_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string s_time {
            get { return this._s_time; }
            set { this._s_time = value; }
        }

        /// <summary>
        /// Tag 4 as a varint gives a key byte of (4&lt;&lt;3)|0 = 0x20. TwosComplement means a
        /// negative status such as -1 encodes as a 10-byte varint.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "status", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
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
    /// Three int tags 1 to 3, all varint-encoded and omitted when 0. day_index 0 therefore cannot
    /// be told apart from an unset day_index after a round trip.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SignResMsg")]
    public class SignResMsg : ProtoBuf.IExtensible {
        private int _item_id;
        private int _item_num;
        private int _day_index;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_id {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "item_num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_num {
            get { return this._item_num; }
            set { this._item_num = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "day_index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int day_index {
            get { return this._day_index; }
            set { this._day_index = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One int at tag 1 and three strings at tags 2 to 4. The strings are length-delimited, so tag
    /// 2 has the key byte (2&lt;&lt;3)|2 = 0x12.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SimpleEmaiMsg")]
    public class SimpleEmaiMsg : ProtoBuf.IExtensible {
        private int _id;
        private string _titel = string.Empty;
        private string _time = string.Empty;
        private string _addresser = string.Empty;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int id {
            get { return this._id; }
            set { this._id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "titel", DataFormat = ProtoBuf.DataFormat.Default)]
        public string titel {
            get { return this._titel; }
            set { this._titel = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string time {
            get { return this._time; }
            set { this._time = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "addresser", DataFormat = ProtoBuf.DataFormat.Default)]
        public string addresser {
            get { return this._addresser; }
            set { this._addresser = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wrapper whose only content is a repeated SimpleEmaiMsg at tag 1.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SimpleEmaiMsgs")]
    public class SimpleEmaiMsgs : ProtoBuf.IExtensible {
        /// <summary>
        /// Readonly and created once, so the property has no setter. Deserialization adds items
        /// into this existing list. Merging data into an instance that already holds items appends
        /// to them and does not replace them.
        /// </summary>
        private readonly System.Collections.Generic.List<pb_message.SimpleEmaiMsg> _simple_email_msg_list = new System.Collections.Generic.List<pb_message.SimpleEmaiMsg>();

        /// <summary>
        /// Each element is written as its own tag-1 entry containing a nested message. An empty
        /// list writes nothing, and it comes back as an empty list, never null.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = "simple_email_msg_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<pb_message.SimpleEmaiMsg> simple_email_msg_list {
            get { return this._simple_email_msg_list; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The declaration order of the fields differs from the tag order. item_id is declared first
    /// but carries tag 4, and the strings take tags 1 to 3. Only the tag numbers decide
    /// compatibility with other readers.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "SnapUpReq")]
    public class SnapUpReq : ProtoBuf.IExtensible {
        private int _item_id;
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _c_time = string.Empty;

        /// <summary>
        /// All three strings start as "" and match their "" defaults, so an instance with only
        /// item_id set encodes just tag 4.
        /// </summary>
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

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        /// <summary>
        /// An int tag 4 following three string tags, encoded as a varint with key byte 0x20.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "item_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int item_id {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single int tag 1. It serves as the element type of TaskMsgs below.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "TaskMsg")]
    public class TaskMsg : ProtoBuf.IExtensible {
        private int _task_id;

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "task_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int task_id {
            get { return this._task_id; }
            set { this._task_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same repeated-wrapper pattern as SimpleEmaiMsgs, here over TaskMsg at tag 1.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "TaskMsgs")]
    public class TaskMsgs : ProtoBuf.IExtensible {
        /// <summary>
        /// Getter-only and readonly, so callers fill it with Add rather than assigning a new list.
        /// Deserialization appends into it the same way.
        /// </summary>
        private readonly System.Collections.Generic.List<pb_message.TaskMsg> _task_msgs = new System.Collections.Generic.List<pb_message.TaskMsg>();

        [ProtoBuf.ProtoMember(1, Name = "task_msgs", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<pb_message.TaskMsg> task_msgs {
            get { return this._task_msgs; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same single-int shape as SaveRecordMsg. status 0 gives an empty encoding, and status 1 gives
    /// the bytes 0x08 0x01.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "UseYbMsg")]
    public class UseYbMsg : ProtoBuf.IExtensible {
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
    /// Tags run 3 to 7 and then 10 to 13. The number of each field is fixed by its attribute, and
    /// its position in the class has no effect on the wire.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = "UseYbReq")]
    public class UseYbReq : ProtoBuf.IExtensible {
        /// <summary>
        /// The four int amounts are independent fields. Nothing in this class computes left_yuanbao
        /// from yuanbao or checks that the values agree, so callers must fill each one.
        /// </summary>
        private int _yuanbao;
        private int _left_yuanbao;
        private int _free_yuanbao;
        private int _left_free_yuanbao;
        private string _reason = string.Empty;
        private string _role_level = string.Empty;
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private string _c_time = string.Empty;

        /// <summary>
        /// reason carries the lowest tag, 3, so it is written first even though the int backing
        /// fields are declared above it.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "reason", DataFormat = ProtoBuf.DataFormat.Default)]
        public string reason {
            get { return this._reason; }
            set { this._reason = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "yuanbao", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int yuanbao {
            get { return this._yuanbao; }
            set { this._yuanbao = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "left_yuanbao", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int left_yuanbao {
            get { return this._left_yuanbao; }
            set { this._left_yuanbao = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "free_yuanbao", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int free_yuanbao {
            get { return this._free_yuanbao; }
            set { this._free_yuanbao = value; }
        }

        [System.ComponentModel.DefaultValueAttribute(0)]
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = "left_free_yuanbao", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int left_free_yuanbao {
            get { return this._left_free_yuanbao; }
            set { this._left_free_yuanbao = value; }
        }

        /// <summary>
        /// role_level is carried as a string, not an int. A reader must parse it, and the default
        /// "" means the tag is absent.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(10, IsRequired = false, Name = "role_level", DataFormat = ProtoBuf.DataFormat.Default)]
        public string role_level {
            get { return this._role_level; }
            set { this._role_level = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(11, IsRequired = false, Name = "account_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string account_id {
            get { return this._account_id; }
            set { this._account_id = value; }
        }

        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(12, IsRequired = false, Name = "old_accountid", DataFormat = ProtoBuf.DataFormat.Default)]
        public string old_accountid {
            get { return this._old_accountid; }
            set { this._old_accountid = value; }
        }

        /// <summary>
        /// Tag 13 as a string gives the key (13&lt;&lt;3)|2 = 106, which still fits in one varint
        /// byte. Tags up to 15 need only one key byte.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute("")]
        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = "c_time", DataFormat = ProtoBuf.DataFormat.Default)]
        public string c_time {
            get { return this._c_time; }
            set { this._c_time = value; }
        }

        /// <summary>
        /// Extension slot for UseYbReq. Tags outside the declared set that arrive on the wire are
        /// kept here and re-emitted on serialization.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
