/*
 * Declares data-only classes that protobuf-net maps to Protocol Buffers messages, with no logic
 * beyond storing values. Each public property carries a ProtoMember tag that fixes its identity on
 * the wire. PlayerHerosMsg and PlayerItemList each wrap one repeated list of element messages.
 * Every class keeps an extension object, so fields that arrive under tags it does not declare are
 * kept through a read and rewrite. A caller fills an instance and hands it to protobuf-net's
 * Serializer, or gets a populated instance back from Deserialize; no member depends on another
 * being set first.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace pb_message {
/// <summary>
/// Members use tags 1–3, 5–12, 14 and 15. A peer matches on these tag numbers, not on property
/// names or declaration order. Renaming a property leaves the wire format unchanged, but changing a
/// number breaks compatibility with data already written.
/// </summary>
[Serializable, ProtoContract(Name = @"NoGetPayMsg")]
  public class NoGetPayMsg : IExtensible
  {
    /// <summary>
    /// protobuf-net needs this parameterless constructor to create an instance before it fills
    /// members during deserialization. The field initializers run here, so a fresh instance starts
    /// with empty strings and zero numbers.
    /// </summary>
    public NoGetPayMsg() {}
    
    /// <summary>
    /// Starts as string.Empty, so the getter yields "" rather than null when this field was never
    /// set or never arrived. The setter has no guard, so assigning null stores null.
    /// </summary>
    private string _pay_channel = string.Empty;
    /// <summary>
    /// IsRequired is false and the DefaultValue is "", so protobuf-net skips this member when it
    /// equals "" and a reader gets "" back. Worked example: "abc" encodes as key 0x0A (tag 1 × 8 +
    /// wire type 2), length byte 3, then three UTF-8 bytes, five bytes in all.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name = @"pay_channel", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string pay_channel
    {
      get { return _pay_channel; }
      set { _pay_channel = value; }
    }
    /// <summary>
    /// The same empty-string default applies: an unset platform costs no bytes, and a null platform
    /// is also not written, so a peer reads either one back as "".
    /// </summary>
    private string _platform = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"platform", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string platform
    {
      get { return _platform; }
      set { _platform = value; }
    }
    private string _username = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"username", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }
    private string _sn = string.Empty;
    [ProtoMember(5, IsRequired = false, Name = @"sn", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string sn
    {
      get { return _sn; }
      set { _sn = value; }
    }
    private string _devname = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(6, IsRequired = false, Name = @"devname", DataFormat = DataFormat.Default)]
    public string devname
    {
      get { return _devname; }
      set { _devname = value; }
    }
    private string _goodsid = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(7, IsRequired = false, Name = @"goodsid", DataFormat = DataFormat.Default)]
    public string goodsid
    {
      get { return _goodsid; }
      set { _goodsid = value; }
    }
    private string _goods_info = string.Empty;
    [ProtoMember(8, IsRequired = false, Name = @"goods_info", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string goods_info
    {
      get { return _goods_info; }
      set { _goods_info = value; }
    }
    /// <summary>
    /// TwosComplement writes a plain varint. A goodscount of 3 under tag 9 becomes key 72 (9 × 8 +
    /// 0) plus one value byte. A negative value such as -1 is sign-extended to 64 bits and takes
    /// ten value bytes. Zero equals the DefaultValue and is not written.
    /// </summary>
    private int _goodscount;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(9, IsRequired = false, Name = @"goodscount", DataFormat = DataFormat.TwosComplement)]
    public int goodscount
    {
      get { return _goodscount; }
      set { _goodscount = value; }
    }
    /// <summary>
    /// FixedSize stores the float as four little-endian bytes under wire type 5. Tag 10 gives key
    /// 85 (10 × 8 + 5), so every non-zero value costs five bytes whatever its size; 0 is omitted.
    /// </summary>
    private float _originalmoney;
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    [ProtoMember(10, IsRequired = false, Name = @"originalmoney", DataFormat = DataFormat.FixedSize)]
    public float originalmoney
    {
      get { return _originalmoney; }
      set { _originalmoney = value; }
    }
    /// <summary>
    /// Held as a single-precision float like originalmoney, so both keep about seven significant
    /// decimal digits. A value such as 0.1f reads back as the nearest float, not exactly 0.1.
    /// </summary>
    private float _ordermoney;
    [ProtoMember(11, IsRequired = false, Name = @"ordermoney", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float ordermoney
    {
      get { return _ordermoney; }
      set { _ordermoney = value; }
    }
    /// <summary>
    /// Int32 varint under tag 12. Nothing here ties amount, goodscount and the two money members
    /// together, so any combination of values round-trips exactly as it was set.
    /// </summary>
    private int _amount;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(12, IsRequired = false, Name = @"amount", DataFormat = DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }
    /// <summary>
    /// Tag 14 still gets a one-byte key (14 × 8 + 2 = 114), because keys stay below 128 up to tag
    /// 15.
    /// </summary>
    private string _app_channel = string.Empty;
    [ProtoMember(14, IsRequired = false, Name = @"app_channel", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string app_channel
    {
      get { return _app_channel; }
      set { _app_channel = value; }
    }
    /// <summary>
    /// Tag 15 is the highest tag whose string key fits in one byte: 15 × 8 + 2 = 122.
    /// </summary>
    private string _udid = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(15, IsRequired = false, Name = @"udid", DataFormat = DataFormat.Default)]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    /// <summary>
    /// Holds data for any field that arrives under a tag this class does not declare. It stays null
    /// until protobuf-net asks for it with createIfMissing true. Its contents are written back on
    /// serialization, so such fields survive a read-then-write cycle.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it can be reached only through an IExtensible
    /// reference. Extensible.GetExtensionObject creates the store in the field by ref when asked
    /// to; otherwise it returns what is already there, which may be null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Four-member contract: an int status and three strings. Zero and empty values are not written,
  /// so a reader cannot tell a status of 0 or an empty string from one that was never set.
  /// </summary>
  [Serializable, ProtoContract(Name = @"PayInitMsg")]
  public class PayInitMsg : IExtensible
  {
    public PayInitMsg() {}
    
    /// <summary>
    /// Varint under tag 1 with key 8; a status of 1 encodes as the two bytes 08 01.
    /// </summary>
    private int _status;
    [ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// A string here, while PlayerHeroMsg carries int ids, so moving a value between the two needs
    /// a conversion by the caller.
    /// </summary>
    private string _id = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Carried as an ordinary string; protobuf-net applies no format check, so any text round-trips
    /// unchanged.
    /// </summary>
    private string _pay_url = string.Empty;
    [ProtoMember(3, IsRequired = false, Name = @"pay_url", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string pay_url
    {
      get { return _pay_url; }
      set { _pay_url = value; }
    }
    /// <summary>
    /// Tag 4 string; it is omitted when empty, like the other string members.
    /// </summary>
    private string _msg = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(4, IsRequired = false, Name = @"msg", DataFormat = DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    /// <summary>
    /// Each instance owns its own unknown-field store; nothing is shared between messages.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses tags 1–9, 11–14 and 16–24. Members from tag 16 upward get two-byte keys. Moving a
  /// frequently sent member to a lower tag would shrink messages, but it would also break peers
  /// built on the current numbers.
  /// </summary>
  [Serializable, ProtoContract(Name = @"PayInitReq")]
  public class PayInitReq : IExtensible
  {
    /// <summary>
    /// protobuf-net creates instances through this constructor, so every string member below starts
    /// as "" and every number as zero.
    /// </summary>
    public PayInitReq() {}
    
    private string _pay_channel = string.Empty;
    [ProtoMember(1, IsRequired = false, Name = @"pay_channel", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string pay_channel
    {
      get { return _pay_channel; }
      set { _pay_channel = value; }
    }
    private string _goods_name = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(2, IsRequired = false, Name = @"goods_name", DataFormat = DataFormat.Default)]
    public string goods_name
    {
      get { return _goods_name; }
      set { _goods_name = value; }
    }
    /// <summary>
    /// The only double-typed member in this file. Its default of 0.0 matches the DefaultValue, so a
    /// zero price is not written and reads back as 0.
    /// </summary>
    private double _price;
    [ProtoMember(3, IsRequired = false, Name = @"price", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(double))]
    public double price
    {
      get { return _price; }
      set { _price = value; }
    }
    private string _app_channel = string.Empty;
    [ProtoMember(4, IsRequired = false, Name = @"app_channel", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string app_channel
    {
      get { return _app_channel; }
      set { _app_channel = value; }
    }
    private string _platform = string.Empty;
    [ProtoMember(5, IsRequired = false, Name = @"platform", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string platform
    {
      get { return _platform; }
      set { _platform = value; }
    }
    private string _unum = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(6, IsRequired = false, Name = @"unum", DataFormat = DataFormat.Default)]
    public string unum
    {
      get { return _unum; }
      set { _unum = value; }
    }
    private string _udid = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(7, IsRequired = false, Name = @"udid", DataFormat = DataFormat.Default)]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    /// <summary>
    /// Same name and role as NoGetPayMsg.username but under tag 8 instead of 3. Copying between the
    /// two classes must go property by property, not by tag.
    /// </summary>
    private string _username = string.Empty;
    [ProtoMember(8, IsRequired = false, Name = @"username", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }
    private string _login_channel = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(9, IsRequired = false, Name = @"login_channel", DataFormat = DataFormat.Default)]
    public string login_channel
    {
      get { return _login_channel; }
      set { _login_channel = value; }
    }
    private string _ip = string.Empty;
    [ProtoMember(11, IsRequired = false, Name = @"ip", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; }
    }
    private string _sessionid = string.Empty;
    [ProtoMember(12, IsRequired = false, Name = @"sessionid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string sessionid
    {
      get { return _sessionid; }
      set { _sessionid = value; }
    }
    private string _sdk_version = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(13, IsRequired = false, Name = @"sdk_version", DataFormat = DataFormat.Default)]
    public string sdk_version
    {
      get { return _sdk_version; }
      set { _sdk_version = value; }
    }
    private string _cpid = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(14, IsRequired = false, Name = @"cpid", DataFormat = DataFormat.Default)]
    public string cpid
    {
      get { return _cpid; }
      set { _cpid = value; }
    }
    /// <summary>
    /// The first member here with a tag above 15. Its key, 16 × 8 + 2 = 130, needs two varint
    /// bytes, 0x82 0x01.
    /// </summary>
    private string _deviceid = string.Empty;
    [ProtoMember(16, IsRequired = false, Name = @"deviceid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string deviceid
    {
      get { return _deviceid; }
      set { _deviceid = value; }
    }
    private string _channel_gameid = string.Empty;
    [ProtoMember(17, IsRequired = false, Name = @"channel_gameid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string channel_gameid
    {
      get { return _channel_gameid; }
      set { _channel_gameid = value; }
    }
    private string _devname = string.Empty;
    [ProtoMember(18, IsRequired = false, Name = @"devname", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string devname
    {
      get { return _devname; }
      set { _devname = value; }
    }
    private string _goodsid = string.Empty;
    [ProtoMember(19, IsRequired = false, Name = @"goodsid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string goodsid
    {
      get { return _goodsid; }
      set { _goodsid = value; }
    }
    /// <summary>
    /// These four members repeat NoGetPayMsg's goodscount, originalmoney, ordermoney and amount
    /// with the same types and formats, but under tags 20–23 instead of 9–12.
    /// </summary>
    private int _goodscount;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(20, IsRequired = false, Name = @"goodscount", DataFormat = DataFormat.TwosComplement)]
    public int goodscount
    {
      get { return _goodscount; }
      set { _goodscount = value; }
    }
    private float _originalmoney;
    [ProtoMember(21, IsRequired = false, Name = @"originalmoney", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float originalmoney
    {
      get { return _originalmoney; }
      set { _originalmoney = value; }
    }
    private float _ordermoney;
    [ProtoMember(22, IsRequired = false, Name = @"ordermoney", DataFormat = DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float ordermoney
    {
      get { return _ordermoney; }
      set { _ordermoney = value; }
    }
    private int _amount;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(23, IsRequired = false, Name = @"amount", DataFormat = DataFormat.TwosComplement)]
    public int amount
    {
      get { return _amount; }
      set { _amount = value; }
    }
    /// <summary>
    /// Tag 24 string, the highest tag in this class; its key, 24 × 8 + 2 = 194, still fits in two
    /// bytes.
    /// </summary>
    private string _currency = string.Empty;
    [ProtoMember(24, IsRequired = false, Name = @"currency", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string currency
    {
      get { return _currency; }
      set { _currency = value; }
    }
    /// <summary>
    /// Lets fields under tags this class does not declare, such as 10 or 15, pass through a read
    /// and rewrite.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Declaration order does not follow tag order here: free_yuanbao (11) comes after yuanbao (13),
  /// and max_energy_num (52) comes before access_time (42). protobuf-net writes members in
  /// ascending tag order, and a reader accepts fields in any order, so reordering declarations
  /// changes nothing on the wire.
  /// </summary>
  [Serializable, ProtoContract(Name = @"Player")]
  public class Player : IExtensible
  {
    /// <summary>
    /// Required by protobuf-net to build a Player before reading fields into it; with every member
    /// at its default, a fresh Player serializes to zero bytes.
    /// </summary>
    public Player() {}
    
    private string _id = string.Empty;
    [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _sid = string.Empty;
    [ProtoMember(2, IsRequired = false, Name = @"sid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string sid
    {
      get { return _sid; }
      set { _sid = value; }
    }
    /// <summary>
    /// Like every int counter in Player, zero is skipped on write, so a value of 0 and an absent
    /// field read back the same way.
    /// </summary>
    private int _level;
    [ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _power;
    [ProtoMember(5, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _exp;
    [ProtoMember(7, IsRequired = false, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private string _useId = string.Empty;
    [ProtoMember(12, IsRequired = false, Name = @"useId", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string useId
    {
      get { return _useId; }
      set { _useId = value; }
    }
    /// <summary>
    /// Tag 13 varint; negative values are accepted and encoded in ten bytes, as nothing here
    /// restricts the range.
    /// </summary>
    private int _yuanbao;
    [ProtoMember(13, IsRequired = false, Name = @"yuanbao", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int yuanbao
    {
      get { return _yuanbao; }
      set { _yuanbao = value; }
    }
    private int _free_yuanbao;
    [ProtoMember(11, IsRequired = false, Name = @"free_yuanbao", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int free_yuanbao
    {
      get { return _free_yuanbao; }
      set { _free_yuanbao = value; }
    }
    private int _unlock_custom;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(15, IsRequired = false, Name = @"unlock_custom", DataFormat = DataFormat.TwosComplement)]
    public int unlock_custom
    {
      get { return _unlock_custom; }
      set { _unlock_custom = value; }
    }
    /// <summary>
    /// The time members in this class are plain strings, so serialization does no date parsing or
    /// time-zone handling. The exact text that is set is what the peer receives.
    /// </summary>
    private string _last_login_time = string.Empty;
    [ProtoMember(16, IsRequired = false, Name = @"last_login_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string last_login_time
    {
      get { return _last_login_time; }
      set { _last_login_time = value; }
    }
    private int _metals;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(17, IsRequired = false, Name = @"metals", DataFormat = DataFormat.TwosComplement)]
    public int metals
    {
      get { return _metals; }
      set { _metals = value; }
    }
    private int _wood;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(18, IsRequired = false, Name = @"wood", DataFormat = DataFormat.TwosComplement)]
    public int wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    private int _water;
    [ProtoMember(19, IsRequired = false, Name = @"water", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int water
    {
      get { return _water; }
      set { _water = value; }
    }
    private int _fire;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(20, IsRequired = false, Name = @"fire", DataFormat = DataFormat.TwosComplement)]
    public int fire
    {
      get { return _fire; }
      set { _fire = value; }
    }
    private int _soil;
    [ProtoMember(21, IsRequired = false, Name = @"soil", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int soil
    {
      get { return _soil; }
      set { _soil = value; }
    }
    private int _immortal;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(22, IsRequired = false, Name = @"immortal", DataFormat = DataFormat.TwosComplement)]
    public int immortal
    {
      get { return _immortal; }
      set { _immortal = value; }
    }
    private int _hungry;
    [ProtoMember(23, IsRequired = false, Name = @"hungry", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int hungry
    {
      get { return _hungry; }
      set { _hungry = value; }
    }
    private string _feed_time = string.Empty;
    [ProtoMember(25, IsRequired = false, Name = @"feed_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string feed_time
    {
      get { return _feed_time; }
      set { _feed_time = value; }
    }
    private int _feed_times;
    [ProtoMember(26, IsRequired = false, Name = @"feed_times", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int feed_times
    {
      get { return _feed_times; }
      set { _feed_times = value; }
    }
    /// <summary>
    /// Tag 52 gives key 416 (52 × 8 + 0), encoded as the two bytes 0xA0 0x03.
    /// </summary>
    private int _max_energy_num;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(52, IsRequired = false, Name = @"max_energy_num", DataFormat = DataFormat.TwosComplement)]
    public int max_energy_num
    {
      get { return _max_energy_num; }
      set { _max_energy_num = value; }
    }
    private string _access_time = string.Empty;
    [ProtoMember(42, IsRequired = false, Name = @"access_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string access_time
    {
      get { return _access_time; }
      set { _access_time = value; }
    }
    private string _create_time = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(29, IsRequired = false, Name = @"create_time", DataFormat = DataFormat.Default)]
    public string create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }
    private string _login_time = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(30, IsRequired = false, Name = @"login_time", DataFormat = DataFormat.Default)]
    public string login_time
    {
      get { return _login_time; }
      set { _login_time = value; }
    }
    private string _logout_time = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(31, IsRequired = false, Name = @"logout_time", DataFormat = DataFormat.Default)]
    public string logout_time
    {
      get { return _logout_time; }
      set { _logout_time = value; }
    }
    /// <summary>
    /// Another string time member under tag 51; it is omitted when empty, so a peer cannot tell an
    /// empty value from an absent one.
    /// </summary>
    private string _ban_account_time = string.Empty;
    [ProtoMember(51, IsRequired = false, Name = @"ban_account_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string ban_account_time
    {
      get { return _ban_account_time; }
      set { _ban_account_time = value; }
    }
    private string _sign_time = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(53, IsRequired = false, Name = @"sign_time", DataFormat = DataFormat.Default)]
    public string sign_time
    {
      get { return _sign_time; }
      set { _sign_time = value; }
    }
    private int _sign_times;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(54, IsRequired = false, Name = @"sign_times", DataFormat = DataFormat.TwosComplement)]
    public int sign_times
    {
      get { return _sign_times; }
      set { _sign_times = value; }
    }
    private int _suppl_sign_times;
    [ProtoMember(55, IsRequired = false, Name = @"suppl_sign_times", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int suppl_sign_times
    {
      get { return _suppl_sign_times; }
      set { _suppl_sign_times = value; }
    }
    private int _round;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(56, IsRequired = false, Name = @"round", DataFormat = DataFormat.TwosComplement)]
    public int round
    {
      get { return _round; }
      set { _round = value; }
    }
    private string _c_time = string.Empty;
    [ProtoMember(57, IsRequired = false, Name = @"c_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _off_line_time = string.Empty;
    [ProtoMember(58, IsRequired = false, Name = @"off_line_time", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string off_line_time
    {
      get { return _off_line_time; }
      set { _off_line_time = value; }
    }
    private string _account_id = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(59, IsRequired = false, Name = @"account_id", DataFormat = DataFormat.Default)]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = string.Empty;
    [ProtoMember(60, IsRequired = false, Name = @"old_accountid", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    /// <summary>
    /// Shares its name with PayInitMsg.status but sits under tag 61 in a different message; the two
    /// are unrelated on the wire.
    /// </summary>
    private int _status;
    [ProtoMember(61, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private string _channel = string.Empty;
    [global::System.ComponentModel.DefaultValueAttribute("")]
    [ProtoMember(62, IsRequired = false, Name = @"channel", DataFormat = DataFormat.Default)]
    public string channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    /// <summary>
    /// Tag 63 is the highest in this file. Its key, 63 × 8 = 504, fits in two bytes, as do all tags
    /// up to 2047.
    /// </summary>
    private int _down_load_step;
    [ProtoMember(63, IsRequired = false, Name = @"down_load_step", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int down_load_step
    {
      get { return _down_load_step; }
      set { _down_load_step = value; }
    }
    /// <summary>
    /// Same unknown-field store as the other classes; with Player's widely spaced tags, any field a
    /// peer adds under an undeclared number ends up here rather than being dropped.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Three int members, all omitted when zero. player_id is an int here while Player.id is a
  /// string, so linking the two means converting values.
  /// </summary>
  [Serializable, ProtoContract(Name = @"PlayerHeroMsg")]
  public class PlayerHeroMsg : IExtensible
  {
    public PlayerHeroMsg() {}
    
    /// <summary>
    /// A player_id of 0 is not written, so a reader cannot tell it from a message that never set
    /// it.
    /// </summary>
    private int _player_id;
    [ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private int _hero_id;
    [ProtoMember(2, IsRequired = false, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int hero_id
    {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private int _stat;
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    [ProtoMember(3, IsRequired = false, Name = @"stat", DataFormat = DataFormat.TwosComplement)]
    public int stat
    {
      get { return _stat; }
      set { _stat = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated list of PlayerHeroMsg under tag 1. It has no other members, so an empty list
  /// serializes to nothing at all.
  /// </summary>
  [Serializable, ProtoContract(Name = @"PlayerHerosMsg")]
  public class PlayerHerosMsg : IExtensible
  {
    public PlayerHerosMsg() {}
    
    /// <summary>
    /// Readonly and created with the instance, so the list is never null. protobuf-net fills it
    /// through the getter during deserialization and adds items instead of replacing the list, so
    /// merging into an instance that already holds items appends to them.
    /// </summary>
    private readonly List<PlayerHeroMsg> _playerHeros = new List<PlayerHeroMsg>();
    /// <summary>
    /// Each element is written as its own tag 1 entry holding a length-delimited PlayerHeroMsg, in
    /// list order, and a reader rebuilds the list in that same order. Two entries with equal values
    /// stay two entries; nothing removes duplicates.
    /// </summary>
    [ProtoMember(1, Name = @"playerHeros", DataFormat = DataFormat.Default)]
    public List<PlayerHeroMsg> playerHeros
    {
      get { return _playerHeros; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Follows the same pattern as PlayerHerosMsg, with PlayerItemMsg elements under tag 1.
  /// </summary>
  [Serializable, ProtoContract(Name = @"PlayerItemList")]
  public class PlayerItemList : IExtensible
  {
    public PlayerItemList() {}
    
    /// <summary>
    /// Has no setter, so callers change the contents through Add, Clear and the other list methods
    /// rather than by assigning a new list. protobuf-net also appends through this same instance
    /// when reading.
    /// </summary>
    private readonly List<PlayerItemMsg> _player_item = new List<PlayerItemMsg>();
    [ProtoMember(1, Name = @"player_item", DataFormat = DataFormat.Default)]
    public List<PlayerItemMsg> player_item
    {
      get { return _player_item; }
    }
  
    /// <summary>
    /// Keeps unknown fields for this wrapper only; the elements in player_item carry their own
    /// extension handling through their own type.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
