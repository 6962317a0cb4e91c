/*
 * Defines protobuf-net contracts: each class is a property bag whose ProtoMember tags fix the wire
 * layout, so ProtoBuf.Serializer writes each non-default field as a tag key plus value and reads
 * values back into properties by tag. Scalar fields equal to their DefaultValue (0, "" or false)
 * are left off the wire, and on reading an absent field keeps the matching initializer, so a
 * receiver cannot tell an explicit zero or empty string from an unset one. Repeated fields are
 * getter-only lists that the serializer appends into. Each class implements IExtensible, so tags
 * it does not declare are held in a lazily created extension object instead of being dropped.
 */
namespace pb_message
{
  /// <summary>
  /// The ProtoContract Name is the schema-level message name; the bytes carry only tag numbers, so
  /// renaming the C# class or its properties leaves the wire format unchanged as long as tags and
  /// field types stay the same.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GainTaskReq")]
  public class GainTaskReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor to create the instance before filling
    /// fields by tag, so it has to stay accessible and argument-free for deserialization to work.
    /// </summary>
    public GainTaskReq() {}
    
    /// <summary>
    /// The initializer "" matches the DefaultValue below, which keeps round trips stable: an empty
    /// account_id is not written, and on reading, the missing field leaves the initializer in
    /// place, giving "" back. If the two differed, an emptied value would come back as the
    /// initializer's text.
    /// </summary>
    private string _account_id = "";
    /// <summary>
    /// Tag 1 with a string gives wire type 2 (length-delimited): key (1 &lt;&lt; 3) | 2 = 0x0A,
    /// then the UTF-8 byte count as a varint, then the bytes. The tag identifies the field, so it
    /// must not be given to a different field later.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    /// <summary>
    /// Like account_id, old_accountid is free text with no format or length check here; any string,
    /// including empty, passes through unchanged.
    /// </summary>
    private string _old_accountid = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    private int _task_id;
    /// <summary>
    /// TwosComplement writes the int as a plain varint: task_id = 5 becomes key (3 &lt;&lt; 3) | 0
    /// = 0x18 followed by 0x05, two bytes, while task_id = 0 equals the default and is skipped. A
    /// negative value is sign-extended to 64 bits and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int task_id
    {
      get { return _task_id; }
      set { _task_id = value; }
    }
    private int _is_get;
    /// <summary>
    /// is_get is an int rather than a bool, so any value travels; only 0 is omitted, and a reader
    /// sees an unset field and an explicit 0 the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_get", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int is_get
    {
      get { return _is_get; }
      set { _is_get = value; }
    }
    private string _c_time = "";
    /// <summary>
    /// c_time is kept as a string; no date parsing or validation happens in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare; it stays null until
    /// GetExtensionObject is asked to create it, so a message with only known fields carries no
    /// extra object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference. The
    /// field is passed by ref so Extensible.GetExtensionObject can create the store in place when
    /// createIfMissing is true and hand back that same instance on later calls; with false it
    /// returns the current value, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only an int status at tag 1. Because status 0 is not written, an instance holding 0
  /// and no unknown fields serializes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GainYbMsg")]
  public class GainYbMsg : global::ProtoBuf.IExtensible
  {
    public GainYbMsg() {}
    
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Tags here run 10, 3, 11, 6, 5, 7, 12, 13, 14 in declaration order and skip 1, 2, 4, 8 and 9.
  /// The tag, not the position in the class, decides where each value goes, and a peer sending one
  /// of the skipped tags has that data kept in the extension object rather than mapped to a
  /// property.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GainYbReq")]
  public class GainYbReq : global::ProtoBuf.IExtensible
  {
    public GainYbReq() {}
    
    private string _role_level = "";
    /// <summary>
    /// role_level is a string in this message but an int at tag 4 in GamePalyReq, so code copying a
    /// level between the two has to convert. Tag 10 still fits a one-byte key: (10 &lt;&lt; 3) | 2
    /// = 82.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private string _reason = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    private string _details = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"details", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string details
    {
      get { return _details; }
      set { _details = value; }
    }
    private int _free_yuanbao;
    /// <summary>
    /// The three yuanbao counts are separate ints; nothing here ties left_yuanbao to free_yuanbao
    /// or left_free_yuanbao, so any consistency between them depends on the code that fills them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int free_yuanbao
    {
      get { return _free_yuanbao; }
      set { _free_yuanbao = value; }
    }
    private int _left_yuanbao;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"left_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int left_yuanbao
    {
      get { return _left_yuanbao; }
      set { _left_yuanbao = value; }
    }
    private int _left_free_yuanbao;
    /// <summary>
    /// left_free_yuanbao at tag 7 follows the same rule as the other counts: 0 is omitted and reads
    /// back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"left_free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int left_free_yuanbao
    {
      get { return _left_free_yuanbao; }
      set { _left_free_yuanbao = value; }
    }
    private string _c_time = "";
    /// <summary>
    /// c_time uses tag 12 here, against tag 5 in GainTaskReq and tag 9 in GamePalyReq; tags are
    /// scoped to each message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _account_id = "";
    /// <summary>
    /// account_id and old_accountid take tags 13 and 14 here instead of 1 and 2 as in GainTaskReq.
    /// Tag 13 still gives a one-byte key, (13 &lt;&lt; 3) | 2 = 106.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same shape as GainYbMsg: a single int status at tag 1 that is omitted when 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePalyMsg")]
  public class GamePalyMsg : global::ProtoBuf.IExtensible
  {
    public GamePalyMsg() {}
    
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Tags 1 to 11 follow declaration order in this message; mixing string and int fields only
  /// changes the wire type in each key, not the numbering.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GamePalyReq")]
  public class GamePalyReq : global::ProtoBuf.IExtensible
  {
    public GamePalyReq() {}
    
    private string _time = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string time
    {
      get { return _time; }
      set { _time = value; }
    }
    private string _mac_addr = "";
    /// <summary>
    /// mac_addr and udid are plain strings; no format is enforced, so empty or malformed values
    /// serialize as given.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string mac_addr
    {
      get { return _mac_addr; }
      set { _mac_addr = value; }
    }
    private string _udid = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private int _role_level;
    /// <summary>
    /// Here role_level is an int encoded as a varint, unlike the string field of the same name in
    /// GainYbReq.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private string _gameplay_name = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"gameplay_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string gameplay_name
    {
      get { return _gameplay_name; }
      set { _gameplay_name = value; }
    }
    private string _details = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"details", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string details
    {
      get { return _details; }
      set { _details = value; }
    }
    private int _cost_yuanbao;
    /// <summary>
    /// cost_yuanbao is an int while cost_food at tag 8 is a string, so a food cost travels as text
    /// and is neither parsed nor range-checked here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cost_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int cost_yuanbao
    {
      get { return _cost_yuanbao; }
      set { _cost_yuanbao = value; }
    }
    private string _cost_food = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"cost_food", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string cost_food
    {
      get { return _cost_food; }
      set { _cost_food = value; }
    }
    private string _c_time = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _account_id = "";
    /// <summary>
    /// account_id sits at tag 10 in this message and old_accountid at 11; matching them to
    /// GainYbReq by name requires no tag alignment.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Pairs an int status at tag 1 with a repeated AchievementMsg list at tag 2; either can be
  /// absent on the wire independently.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAchievementMsg")]
  public class GetAchievementMsg : global::ProtoBuf.IExtensible
  {
    public GetAchievementMsg() {}
    
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// The list is created once per instance and is readonly with no setter: callers add to it, and
    /// protobuf-net appends each decoded element to this same list. Deserializing into an already
    /// populated instance therefore adds to the existing entries rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pb_message.AchievementMsg> _achievement_msg_list = new global::System.Collections.Generic.List<pb_message.AchievementMsg>();
    /// <summary>
    /// A repeated message field has no IsRequired or DefaultValue: each element is written as its
    /// own length-delimited entry with key (2 &lt;&lt; 3) | 2 = 0x12, in list order. An empty list
    /// writes nothing, so empty and absent read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"achievement_msg_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb_message.AchievementMsg> achievement_msg_list
    {
      get { return _achievement_msg_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetAchievementReq")]
  public class GetAchievementReq : global::ProtoBuf.IExtensible
  {
    public GetAchievementReq() {}
    
    private int _page_id;
    /// <summary>
    /// page_id 0 is not sent, so a reader cannot distinguish page 0 from a request that never set
    /// the page.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int page_id
    {
      get { return _page_id; }
      set { _page_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCTimeMsg")]
  public class GetCTimeMsg : global::ProtoBuf.IExtensible
  {
    public GetCTimeMsg() {}
    
    private string _c_time = "";
    /// <summary>
    /// The sole field is a string at tag 1; an empty c_time with no unknown fields yields a
    /// zero-byte message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// With no scalar fields, an instance whose list is empty serializes to zero bytes, and reading
  /// zero bytes yields an empty list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetCustomsMsg")]
  public class GetCustomsMsg : global::ProtoBuf.IExtensible
  {
    public GetCustomsMsg() {}
    
    private readonly global::System.Collections.Generic.List<pb_message.CustomMsg> _custom_msgs = new global::System.Collections.Generic.List<pb_message.CustomMsg>();
    /// <summary>
    /// custom_msgs uses key (1 &lt;&lt; 3) | 2 = 0x0A for each CustomMsg entry; duplicates are
    /// kept, since the list is appended to as read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"custom_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb_message.CustomMsg> custom_msgs
    {
      get { return _custom_msgs; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetEmailReq")]
  public class GetEmailReq : global::ProtoBuf.IExtensible
  {
    public GetEmailReq() {}
    
    private int _email_id;
    /// <summary>
    /// email_id 0 is omitted on the wire and reads back as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int email_id
    {
      get { return _email_id; }
      set { _email_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetHerosReq")]
  public class GetHerosReq : global::ProtoBuf.IExtensible
  {
    public GetHerosReq() {}
    
    private int _player_id;
    /// <summary>
    /// player_id is an int here but a string in GetVisitorPidMsg, so the two cannot be copied
    /// across without conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetNoGetPayMsg")]
  public class GetNoGetPayMsg : global::ProtoBuf.IExtensible
  {
    public GetNoGetPayMsg() {}
    
    private readonly global::System.Collections.Generic.List<pb_message.NoGetPayMsg> _noget_pay_list = new global::System.Collections.Generic.List<pb_message.NoGetPayMsg>();
    /// <summary>
    /// noget_pay_list follows the list rules above: getter only, appended to on read, nothing
    /// written when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"noget_pay_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb_message.NoGetPayMsg> noget_pay_list
    {
      get { return _noget_pay_list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSceneMsg")]
  public class GetSceneMsg : global::ProtoBuf.IExtensible
  {
    public GetSceneMsg() {}
    
    private readonly global::System.Collections.Generic.List<pb_message.SceneMsg> _sceneMsgs = new global::System.Collections.Generic.List<pb_message.SceneMsg>();
    /// <summary>
    /// The Name sceneMsgs matches the property's own spelling; only tag 1 matters on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"sceneMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb_message.SceneMsg> sceneMsgs
    {
      get { return _sceneMsgs; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetSignInfoMsg")]
  public class GetSignInfoMsg : global::ProtoBuf.IExtensible
  {
    public GetSignInfoMsg() {}
    
    private readonly global::System.Collections.Generic.List<pb_message.SignResMsg> _sign_res_msg = new global::System.Collections.Generic.List<pb_message.SignResMsg>();
    /// <summary>
    /// The repeated sign_res_msg at tag 1 shares the message with five scalar fields; each
    /// SignResMsg is written as a separate tag-1 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"sign_res_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pb_message.SignResMsg> sign_res_msg
    {
      get { return _sign_res_msg; }
    }
  
    private bool _can_sign = default(bool);
    /// <summary>
    /// DataFormat.Default encodes a bool as a varint 0 or 1. false equals the default and is not
    /// written, so only true produces bytes: key (2 &lt;&lt; 3) | 0 = 0x10 followed by 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"can_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool can_sign
    {
      get { return _can_sign; }
      set { _can_sign = value; }
    }
    private int _sign_times;
    /// <summary>
    /// sign_times, suppl_sign_times, round and sign_total_index are independent ints; no relation
    /// or range between them is checked here, and each is omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int sign_times
    {
      get { return _sign_times; }
      set { _sign_times = value; }
    }
    private int _suppl_sign_times;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"suppl_sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int suppl_sign_times
    {
      get { return _suppl_sign_times; }
      set { _suppl_sign_times = value; }
    }
    private int _round;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int round
    {
      get { return _round; }
      set { _round = value; }
    }
    private int _sign_total_index;
    /// <summary>
    /// sign_total_index at tag 6 ends this message's fields; a tag above 6 from a peer lands in the
    /// extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"sign_total_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int sign_total_index
    {
      get { return _sign_total_index; }
      set { _sign_total_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTaskMsg")]
  public class GetTaskMsg : global::ProtoBuf.IExtensible
  {
    public GetTaskMsg() {}
    
    private int _status;
    /// <summary>
    /// Another single-status message: status 0 produces no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTaskReq")]
  public class GetTaskReq : global::ProtoBuf.IExtensible
  {
    public GetTaskReq() {}
    
    private int _type;
    /// <summary>
    /// type 0 is indistinguishable from an unset type on the receiving side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds four fixed item slots plus three time strings, laid out with numbered properties instead
  /// of a repeated field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTimeItemMsg")]
  public class GetTimeItemMsg : global::ProtoBuf.IExtensible
  {
    public GetTimeItemMsg() {}
    
    private int _item_id_1;
    /// <summary>
    /// Slot k uses tags 3k − 2, 3k − 1 and 3k for id, price and count, so slot 3 is tags 7, 8 and
    /// 9; its remaining count lives apart at tag 14 + k, 17 for slot 3. An unused slot left at 0
    /// costs no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item_id_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_id_1
    {
      get { return _item_id_1; }
      set { _item_id_1 = value; }
    }
    private int _item_price_1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_price_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_price_1
    {
      get { return _item_price_1; }
      set { _item_price_1 = value; }
    }
    private int _item_num_1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_num_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_num_1
    {
      get { return _item_num_1; }
      set { _item_num_1 = value; }
    }
    private int _item_id_2;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_id_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_id_2
    {
      get { return _item_id_2; }
      set { _item_id_2 = value; }
    }
    private int _item_price_2;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"item_price_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_price_2
    {
      get { return _item_price_2; }
      set { _item_price_2 = value; }
    }
    private int _item_num_2;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"item_num_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_num_2
    {
      get { return _item_num_2; }
      set { _item_num_2 = value; }
    }
    private int _item_id_3;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"item_id_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_id_3
    {
      get { return _item_id_3; }
      set { _item_id_3 = value; }
    }
    private int _item_price_3;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"item_price_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_price_3
    {
      get { return _item_price_3; }
      set { _item_price_3 = value; }
    }
    private int _item_num_3;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"item_num_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_num_3
    {
      get { return _item_num_3; }
      set { _item_num_3 = value; }
    }
    private int _item_id_4;
    /// <summary>
    /// Slot 4 begins at tag 10; the id, price and count are unrelated ints here, so nothing checks
    /// that a price or count belongs to a non-zero id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"item_id_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_id_4
    {
      get { return _item_id_4; }
      set { _item_id_4 = value; }
    }
    private int _item_price_4;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"item_price_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_price_4
    {
      get { return _item_price_4; }
      set { _item_price_4 = value; }
    }
    private int _item_num_4;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"item_num_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int item_num_4
    {
      get { return _item_num_4; }
      set { _item_num_4 = value; }
    }
    private string _time_now = "";
    /// <summary>
    /// time_now and end_time at tags 13 and 14 are strings; no parsing or ordering between them and
    /// begin_time is enforced.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"time_now", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string time_now
    {
      get { return _time_now; }
      set { _time_now = value; }
    }
    private string _end_time = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }
    private int _remain_item_num_1;
    /// <summary>
    /// remain_item_num_1 at tag 15 still fits a one-byte key, (15 &lt;&lt; 3) | 0 = 0x78; from tag
    /// 16 on the key needs two bytes, e.g. 128 as varint 0x80 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"remain_item_num_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int remain_item_num_1
    {
      get { return _remain_item_num_1; }
      set { _remain_item_num_1 = value; }
    }
    private int _remain_item_num_2;
    /// <summary>
    /// remain_item_num_2 at tag 16 is the first field here with a two-byte key, so a non-zero value
    /// costs at least three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"remain_item_num_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int remain_item_num_2
    {
      get { return _remain_item_num_2; }
      set { _remain_item_num_2 = value; }
    }
    private int _remain_item_num_3;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"remain_item_num_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int remain_item_num_3
    {
      get { return _remain_item_num_3; }
      set { _remain_item_num_3 = value; }
    }
    private int _remain_item_num_4;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"remain_item_num_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int remain_item_num_4
    {
      get { return _remain_item_num_4; }
      set { _remain_item_num_4 = value; }
    }
    private string _begin_time = "";
    /// <summary>
    /// begin_time takes tag 19, after the remaining counts, though it belongs with time_now and
    /// end_time; its key (19 &lt;&lt; 3) | 2 = 154 also takes two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVisitorPidMsg")]
  public class GetVisitorPidMsg : global::ProtoBuf.IExtensible
  {
    public GetVisitorPidMsg() {}
    
    /// <summary>
    /// player_id is a string here; an empty id is not written and reads back as "".
    /// </summary>
    private string _player_id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    /// <summary>
    /// As in the other classes, this store is created only on demand and keeps unknown tags so they
    /// are written back out if the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
