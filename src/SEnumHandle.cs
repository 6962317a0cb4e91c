/*
 * Declares the integer enums shared across the game for achievements, attributes, buffs, unit
 * events, dialogs, drops, network commands, error codes and unit states. A member with no explicit
 * value takes the previous value plus one. Members with explicit values keep their numbers
 * wherever they are declared.
 */
using System;

/// <summary>
/// Numbering starts at 1 and runs on implicitly, so EN_GONE_SCENE1 is 8, EN_TASK_SCENE1 is 14 and
/// EN_GOD is 22; inserting a member mid-list shifts every later value.
/// </summary>
public enum EAchievementKind
{
    EN_CREATE_TOWER = 1,
    EN_UPGRADE_TOWER,
    EN_DELETE_TOWER,
    EN_USE_SKILL,
    EN_KILL_ENEMY,
    EN_KILL_BOSS,
    EN_KILL_NATURE,
    EN_GONE_SCENE1,
    EN_GONE_SCENE2,
    EN_GONE_SCENE3,
    EN_GONE_SCENE4,
    EN_GONE_SCENE5,
    EN_GONE_SCENE6,
    EN_TASK_SCENE1,
    EN_TASK_SCENE2,
    EN_TASK_SCENE3,
    EN_TASK_SCENE4,
    EN_TASK_SCENE5,
    EN_TASK_SCENE6,
    EN_GET_SUIPIAN,
    EN_GET_DIAMOND,
    EN_GOD
};

public enum EAchievementType
{
    EA_SUMMONER  = 1,
    EA_GAME,
    EA_LEVEL,
    EA_TREASURE,
    EA_SPECIAL,
};

public enum EAnchorType
{
    /// <summary>
    /// Values run 0 to 8 in rows of three, so value / 3 gives the row and value % 3 the column;
    /// BottomLeft is 6, which is row 2, column 0.
    /// </summary>
    TopLeft,
    Top,
    TopRight,
    CenterLeft,
    Center,
    CenterRight,
    BottomLeft,
    Bottom,
    BottomRight,
};

public enum EAttackAttribute
{
    /// <summary>
    /// Values run 1 to 6, and the first five names match EDefenseAttribute with the same numbers,
    /// but the sixth member differs between the two enums.
    /// </summary>
    EN_ATTRIBUTE_JIN = 1,
    EN_ATTRIBUTE_MU,
    EN_ATTRIBUTE_TU,
    EN_ATTRIBUTE_SHUI,
    EN_ATTRIBUTE_HUO,
    EN_ATTRIBUTE_XIAN,
};

public enum EBossEventType
{
    EN_FORTRESS_CREATE_BLOOD = 0,
    EN_BOSS_CREATE_BLOOD = 1,
    EN_FORTRESS_DELETE_ACTION = 2,
    EN_BOSS_DELETE_ACTION = 3,
    EN_FORTRESS_HURT_EVNET = 4,
    EN_BOSS_HURT_EVNET = 5,
    /// <summary>
    /// ECrystalEventType also has EN_BOSS_ATTACK_CRYSTAL, but there it is 3, so converting this 6
    /// between the two enums by integer gives no named crystal event.
    /// </summary>
    EN_BOSS_ATTACK_CRYSTAL = 6,
    EN_BOSS_DROPOUT = 7,
    EN_RANDOMBOSS_DROPOUT = 8,
    EN_BOSS_START_EVENT = 9
};

public enum EBuffNomalKind
{
    None = 0
};

public enum EBuffRangeType
{
    Single = 0,
    Group = 1
};

/// <summary>
/// Explicit values run 0 to 29 with no gaps, so every int in that range names a member.
/// </summary>
public enum EBuffContinueKind
{
    None = 0,
    LifeInc = 1,
    LifeDec = 2,
    DamageToLife = 3,
    SpeedInc = 4,
    SpeedDec_1 = 5,
    SpeedDec_2 = 6,
    SpeedStop_1 = 7,
    SpeedStop_2 = 8,
    DamageInc = 9,
    DamageDec = 10,
    TeleportForward = 11,
    TeleportBack = 12,
    TeleportStart = 13,
    AddGold = 14,
    Undead = 15,
    Invincible = 16,
    Resurrection = 17,
    Ingulf = 18,
    DestroyTower = 19,
    //受击后退/免疫后退
    MoveBack_1 = 20,
    MoveBack_2 = 21,
    Immune_MoveBack_1 = 22,
    Shock = 23,
    Repel = 24,
    Hide = 25,
    AttackInc = 26,
    AttackDec = 27,
    ScaleInc = 28,
    ScaleDec = 29,
};

public enum EBuffType
{
    Normal = 0,
    Continue = 1
};

public enum ECrystalEventType
{
    EN_CRYSTAL_CREATE_BLOOD = 0,
    EN_CRYSTAL_DELETE_ACTION = 1,
    EN_ENEMY_ATTACK_CRYSTAL = 2,
    EN_BOSS_ATTACK_CRYSTAL = 3,
    EN_CRYSTAL_RECOVER_BLOOD = 4
};

public enum EDayTaskType
{
    EN_LEVEL = 1,
    EN_NOHURT_LEVEL = 2,
    EN_NATURE_DESTROY = 3,
    EN_TANGSENG_BAOSHI = 4,
    EN_COUST_DAMOND = 5,
    EN_FRIEND_GIFT = 6
};

public enum EDefenseAttribute
{
    EN_ATTRIBUTE_JIN = 1,
    EN_ATTRIBUTE_MU,
    EN_ATTRIBUTE_TU,
    EN_ATTRIBUTE_SHUI,
    EN_ATTRIBUTE_HUO,
    EN_ATTRIBUTE_YAO,
};

public enum EDialogFrom
{
    EN_DIALOG_FROM_JEWEL = 0,
    EN_DIALOG_FROM_MOENY,
};

public enum EDialogStyle
{
    EN_DIALOG_TYPE_NO_BUTTON = 0,
    EN_DIALOG_TYPE_SINGLE_BUTTON,
    EN_DIALOG_TYPE_DOUBLE_BUTTON,
    /// <summary>
    /// Each value equals the number of buttons its name gives, from 0 for NO_BUTTON to 3 for
    /// THREE_BUTTON.
    /// </summary>
    EN_DIALOG_TYPE_THREE_BUTTON,
};

public enum EDialogType
{
    EN_DIALOG_TYPE_ERROR = 0,
    EN_DIALOG_TYPE_TIPS,
};

public enum EDownLoadResult
{
    EN_DOWNLOAD_SUCESS = 0,
    EN_DOWNLOAD_FAILED,
    EN_DOWNLOAD_TIMEOUT,
    EN_DOWNLOAD_ERROR404,
    EN_DOWNLOAD_CANCELLED,
    EN_DOWNLOAD_NOTFOUND,
    /// <summary>
    /// EN_DOWNLOAD_UNKNOWN is -1 though declared last; the others run implicitly from 0 to 5.
    /// </summary>
    EN_DOWNLOAD_UNKNOWN = -1,
};

public enum EDropOutKind
{
    /// <summary>
    /// Values are grouped by hundreds: gold and diamond in the 100s, foods 201 to 204, energy 301.
    /// EN_DROPOUT_TIME is 1 though declared last, so Enum.GetValues, which orders by value, returns
    /// it right after EN_DROPOUT_NULLVALUE.
    /// </summary>
    EN_DROPOUT_NULLVALUE = 0,
    EN_DROPOUT_GOLD = 100,
    EN_DROPOUT_DIAMOND = 101,
    //三种食物需要记一下id，特殊处理，否则id不连续会对GetDropKindById/GetDropKindByCount方法产生误判
    EN_DROPOUT_FOOD1 = 201,
    EN_DROPOUT_FOOD2 = 202,
    EN_DROPOUT_FOOD3 = 203,
    EN_DROPOUT_FOOD4 = 204,
    EN_DROPOUT_ENERGY = 301,
    EN_DROPOUT_TIME = 1,
};

public enum EDropOutType
{
    EN_DROPOUT_BOSS = 1,
    EN_DROPOUT_RANDOMBOSS,
    EN_DROPOUT_NATURE,
    EN_DROPOUT_ENEMY,
};

public enum EEnemyEventType
{
    EN_ENEMY_CREATE_BLOOD = 0,
    EN_ENEMY_DELETE_ACTION_TO_TOWER = 1,
    EN_ENEMY_DELETE_ACTION = 2,
    EN_ENEMY_DELETE_HALOSKILL = 3,
    EN_ENEMY_ATTACK_CRYSTAL = 4,
    EN_ENEMY_DROPOUT = 5,
    EN_ENEMY_DROPOUT_ENERGY = 6,
    EN_ENEMY_SKILL_BUFF = 7,
    EN_ENEMY_SKILL_TO_TOWER_BUFF = 8,
    EN_ENEMY_SKILL_TO_UI = 9,
    EN_ENEMY_COME_START = 10,
    EN_ENEMY_COME_END = 11
};

public enum EEnemySkillType
{
    None = 0,
    Teleport = 1,
    Metamorphosis = 2,
    /// <summary>
    /// From Treasure (3) to HighArmor (22), each basic skill has an odd value and its High form the
    /// next even one, so the basic value is the High value minus 1; Bully (23) to WarDrum (31) have
    /// no pairs.
    /// </summary>
    Treasure = 3,
    HighTreasure = 4,
    Nirvana = 5,
    HighNirvana = 6,
    Resurgence = 7,
    HighResurgence = 8,
    Rebirth = 9,
    HighRebirth = 10,
    Cure = 11,
    HighCure = 12,
    Dodge = 13,
    HighDodge = 14,
    Enrage = 15,
    HighEnrage = 16,
    Defense = 17,
    HighDefense = 18,
    Shield = 19,
    HighShield = 20,
    Armor = 21,
    HighArmor = 22,
    Bully = 23,
    AttributeImmune = 24,
    Kaiten = 25,
    ScorpionVenom = 26,
    Submerge = 27,
    Unyielding = 28,
    GreatLordFate = 29,
    Blessing = 30,
    WarDrum = 31
};

public enum EGameChoseType
{
    NONE = 0,
    CREATE_TOWER = 1,
    UPGRADE_TOWER = 2,
    NO_CAN_CLICK = 3,
    CLICK_THING = 4,
    CHOSE_SKILL = 5
};

public enum EGoodsType
{
    EN_GOODS_NULL = 0,
    EN_GOODS_CONSUME = 1,
    EN_GOODS_FOOD = 2,
    EN_GOODS_TOWER = 3,
    EN_GOODS_TOWERCHIP = 4,
};

public enum EMailType
{
    EN_MAIL_NOTICE = 0,
    EN_MAIL_WELFARE = 1,
};

public enum EMedalType
{
    EN_MEDAL_NONE = 0,
    EN_MEDAL_NORMAL = 1,
    EN_MEDAL_SILVER = 2,
    EN_MEDAL_GOLD = 3
};

public enum ENetErrorCode
{
    /// <summary>
    /// Zero is success and the listed negative codes leave gaps (-6, -7, -11, -12, -14 are
    /// unnamed); the last four are positive codes from 121018 to 121033.
    /// </summary>
    EN_NET_ERROR_SUCCESS = 0,
    EN_NET_ERROR_SYSTEM = -1,
    EN_NET_ERROR_TIMEOUT = -2,
    EN_NET_ERROR_REFUSE_REQUEST = -3,
    EN_NET_ERROR_NO_INTERFACE = -4,
    EN_NET_ERROR_ARGS = -5,
    EN_NET_ERROR_DATA_EXCEPTION = -8,
    EN_NET_ERROR_CLIENT_NOT_CHECK = -9,
    EN_NET_ERROR_NOT_LOGIN = -10,
    EN_NET_ERROR_NOT_SAME_SERVER = -13,
    EN_NET_ERROR_NOT_UNABLE_RESOLVE = -15,
    EN_NET_ERROR_NOT_SERVER_CLOSED = -100,
    EN_NET_ERROR_NOT_SERVER_NO_RETURN = -1000,
    EN_NET_ERROR_CANNOT_GET_PLATFORM = 121018,
    EN_NET_ERROR_NOT_ENOUGH_MONENY = 121031,
    EN_NET_EROOR_ACCOUNT_FROZEN = 121032,
    EN_NET_ERROR_TRANSACTION_EXCEPTION = 121033
};

public enum ENatureEventType
{
    EN_NATURE_CREATE_BLOOD = 0,
    EN_NATURE_DELETE_ACTION = 1,
    EN_NATURE_DROPOUT = 2,
    EN_TIME_DROPOUT = 3,
    EN_TOWER_DROPOUT = 4,
    EN_BUY_SKILL_DROPOUT = 5
};

public enum ENetWorkCommand
{
    /// <summary>
    /// Codes fall into ranges: 10, 101 to 123 for most EN_NW_LOG_ names, then blocks of a thousand
    /// from 1001 up to 6004; 1024 and 1025 carry LOG names inside the 1000 block. Declaration order
    /// differs from value order because every value is explicit, and 106, 108, 1020 and 6003 are
    /// unused.
    /// </summary>
    EN_NW_ERROR = 10,
    EN_NW_LOG_INSTALL = 101,
    EN_NW_LOG_ACTIVATION = 102,
    EN_NW_LOG_USE_YUANBAO = 103,
    EN_NW_LOG_GAIN_YUANBAO = 104,
    EN_NW_LOG_GUARD = 105,
    EN_NW_LOG_RESOURCE_CHANGE = 107,
    EN_NW_LOG_USER_LOGIN = 109,
    EN_NW_LOG_USER_LOGOUT = 110,
    EN_NW_LOG_LEVEL_UP = 111,
    EN_NW_LOG_ADD_POINT = 112,
    EN_NW_LOG_GET_MAIL = 113,
    EN_NW_LOG_GET_ACHIEVEMENT_DETAIL = 114,
    EN_NW_LOG_FEED = 115,
    EN_NW_LOG_CARD = 116,
    EN_NW_LOG_ACHIEVEMENT = 117,
    EN_NW_LOG_DAILY_TASK_LOG = 118,
    EN_NW_LOG_PREPAID_LOG = 119,
    EN_NW_LOG_LIMIT_BUY = 120,
    EN_NW_LOG_DIGESTION = 121,
    EN_NW_LOG_CHEAT = 122,
    EN_NW_LOG_EVOLUTION = 123,
    EN_NW_LOG_CHECK_LOGTIME = 1024,
    EN_NW_LOG_GET_VISITOR_PID = 1025,
    EN_NW_LOGIN = 1001,
    EN_NW_REGISTER = 1006,
    EN_NW_GET_RECORD = 1010,
    EN_NW_SAVE_RECORD = 1011,
    EN_NW_CHECK_USER = 1012,
    EN_NW_GET_SCENE_INFO = 1013,
    EN_NW_CHANGE_SCENE = 1014,
    EN_NW_SAVE_ACHIEVEMENT = 1015,
    EN_NW_GAIN_ACHIEVEMENT = 1016,
    EN_NW_GET_ACHIEVEMENT = 1022,
    EN_NW_CHANGE_TASK = 1017,
    EN_NW_UNLOCK_CUSTOM = 1018,
    EN_NW_GAIN_TASK = 1019,
    EN_NW_GET_TASK = 1021,
    EN_NW_GET_CUSTOM = 1023,
    EN_NW_PLAYER_PAY_INIT = 1026,
    EN_NW_PLAYER_CHECK_ORDERID_INIT = 1027,
    EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT = 1028,
    EN_NW_GET_GOODS_ITEM = 2001,
    EN_NW_BUY_GOODS_ITEM = 2002,
    EN_NW_CREAT_TOWER = 3001,
    EN_NW_GET_TOWERLIST = 3002,
    EN_NW_SHOP_BUY_FOOD = 4001,
    EN_NW_SHOP_GET_LIMIT_ITEM = 4002,
    EN_NW_SHOP_BUY_LIMIT_ITEM = 4003,
    EN_NW_CHECK_GET_INFO = 5001,
    EN_NW_CHECK_DO_CHECK = 5002,
    EN_NW_CHECK_ADD_CHECK = 5003,
    EN_NW_GET_EMAIL = 6001,
    EN_NW_EMAIL_GAIN_APPEND = 6002,
    EN_NW_EMAIL_GET_DETAIL_MAIL = 6004
};

public enum ESceneType
{
    EN_SCENE_NORMAL = 1,
    EN_SCENE_FORTMODE,
    EN_SCENE_LIMITTIME
};

public enum ESocketEventType
{
    EN_SOCKET_REGISTER = 0,
    EN_SOCKET_LOGIN = 1
};

public enum EStatusType
{
    /// <summary>
    /// Explicit values run 0 to 15, and None (0) is also what an unassigned field of this type
    /// holds.
    /// </summary>
    None = 0,
    Idle = 1,
    Run = 2,
    Attack = 3,
    Attack2 = 4,
    Attack_strike = 5,
    SkillXuLi = 6,
    Skill1 = 7,
    Skill2 = 8,
    Skill3 = 9,
    Skill4 = 10,
    Hurt = 11,
    Dead = 12,
    Win= 13,
    Vertigo = 14,
    Boom = 15
};

/// <summary>
/// For these one-member enums default(T) is 0, which names a member only for SHOPPANELTYPE and
/// EveryDayRewardType; the others must be set to their listed value explicitly.
/// </summary>
public enum DIALOGCLICK { DIALOGCLICK_YESBUTTON = 1 }

public enum EDialogResult { EN_DIALOG_RESULT_YES = 1 }

public enum SHOPPANELTYPE { SHOP_PANNEL_TYPE_NULL = 0, SHOP_PANNEL_TYPE_ROLE = 2 }

public enum NetWorkType { NetWork_VerificationPass = 1, NetWork_OtherNetWork = 2 }

/// <summary>
/// ONE is 0 and MAX is 3, leaving 1 and 2 without names, though casting either int still gives a
/// value of this type.
/// </summary>
public enum EveryDayRewardType { EN_EVERY_DAY_REWARD_TYPE_ONE = 0, EN_EVERY_DAY_REWARD_TYPE_MAX = 3 }

public enum ENewbieTriggerType { TASK = 12 }

public enum ChoseMapType { MapType_HeroView = 1, MapType_ShopView = 2 }

public enum RESOUCETYPE { DEF_CHANGETYPE_ADDVIT = 1 }

public enum DEALRESOURCETYPE { DEF_TYPE_CURENCY = 1 }

public enum EnumPlayerTaskType { EN_DayTask = 2 }
