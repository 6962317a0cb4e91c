/*
 * Result codes, declared as a protobuf contract so that each member travels as its Value number.
 * The codes are grouped by hundreds: single digits for system-wide failures, then 101 activity,
 * 201 player, 301 item, 401 statistics, 501 item amount, 601 hero, 701 achievement, 801 task and
 * store, 901 sign-in and 1001 email. SUCC is 0, which is also the value of an unset field.
 */
using ProtoBuf;

namespace pb_message
{
    /// <summary>
    /// Only the Value number is sent, so changing a Value changes what goes over the wire. Renaming
    /// a C# member does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ErrorCode")]
    public enum ErrorCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SUCC", Value = 0)]
        SUCC = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_MAIN", Value = 1)]
        SYS_MAIN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_MAX_ONLINE", Value = 2)]
        SYS_MAX_ONLINE = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_NO_PLAYER", Value = 4)]
        SYS_NO_PLAYER = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_SESSION_EXPIRY", Value = 5)]
        SYS_SESSION_EXPIRY = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_NO_MONEY", Value = 6)]
        SYS_NO_MONEY = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_BAN_ACCOUNT", Value = 7)]
        SYS_BAN_ACCOUNT = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_ERR_LOG", Value = 8)]
        SYS_ERR_LOG = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"SYS_YUANBAO_LIMIT", Value = 9)]
        SYS_YUANBAO_LIMIT = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"ACTIVITY_TREE_TIMES_LIMIT", Value = 101)]
        ACTIVITY_TREE_TIMES_LIMIT = 101,
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_REGISTER_REPEAT", Value = 201)]
        PLAYER_REGISTER_REPEAT = 201,
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_NAME_REPEAT", Value = 202)]
        PLAYER_NAME_REPEAT = 202,
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_UN_EXIST", Value = 203)]
        PLAYER_UN_EXIST = 203,
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_CID_TO_LONG", Value = 204)]
        PLAYER_CID_TO_LONG = 204,
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_NO_ITEM", Value = 301)]
        ITEM_NO_ITEM = 301,
        /// <summary>
        /// The same limit name appears twice: as 9 in the system group and as 302 here. A handler
        /// that checks one of them will not catch the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ITEM_YUANBAO_LIMIT", Value = 302)]
        ITEM_YUANBAO_LIMIT = 302,
        [global::ProtoBuf.ProtoEnum(Name = @"STATISTIC_INSTALL_ERR", Value = 401)]
        STATISTIC_INSTALL_ERR = 401,
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_ITEM_AMOUNT", Value = 501)]
        ERR_ITEM_AMOUNT = 501,
        /// <summary>
        /// Likewise, this 502 differs from ITEM_NO_ITEM at 301, so each must be handled on its own.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ERR_NO_ITEM", Value = 502)]
        ERR_NO_ITEM = 502,
        [global::ProtoBuf.ProtoEnum(Name = @"HERO_EXISTS_LIMIT", Value = 601)]
        HERO_EXISTS_LIMIT = 601,
        [global::ProtoBuf.ProtoEnum(Name = @"ACHIEVEMENT_EXISTS_LIMIT", Value = 701)]
        ACHIEVEMENT_EXISTS_LIMIT = 701,
        [global::ProtoBuf.ProtoEnum(Name = @"ACHIEVEMENT_GAIN_LIMIT", Value = 702)]
        ACHIEVEMENT_GAIN_LIMIT = 702,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_NO_RECEIVE", Value = 801)]
        TASK_NO_RECEIVE = 801,
        [global::ProtoBuf.ProtoEnum(Name = @"CUNSTOM_REPEAT_ADD", Value = 802)]
        CUNSTOM_REPEAT_ADD = 802,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_EXISTS_LIMIT", Value = 803)]
        TASK_EXISTS_LIMIT = 803,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_GAIN_LIMIT", Value = 804)]
        TASK_GAIN_LIMIT = 804,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_GET_REPEAT", Value = 805)]
        TASK_GET_REPEAT = 805,
        /// <summary>
        /// The 800 block mixes two areas: task codes run 801 to 805, store codes 806 to 810, and
        /// task codes resume at 811 and 812.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"STORE_NO_TIME_ITEM", Value = 806)]
        STORE_NO_TIME_ITEM = 806,
        [global::ProtoBuf.ProtoEnum(Name = @"STORE_ACTIVITY_LIMIT", Value = 807)]
        STORE_ACTIVITY_LIMIT = 807,
        [global::ProtoBuf.ProtoEnum(Name = @"STORE_ITEMID_ERR", Value = 808)]
        STORE_ITEMID_ERR = 808,
        [global::ProtoBuf.ProtoEnum(Name = @"STORE_TIME_LIMIT", Value = 809)]
        STORE_TIME_LIMIT = 809,
        [global::ProtoBuf.ProtoEnum(Name = @"STORE_ITEM_NUM_LIMIT", Value = 810)]
        STORE_ITEM_NUM_LIMIT = 810,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_GAIN_REPEAT", Value = 811)]
        TASK_GAIN_REPEAT = 811,
        [global::ProtoBuf.ProtoEnum(Name = @"TASK_NO_COMPLETE", Value = 812)]
        TASK_NO_COMPLETE = 812,
        [global::ProtoBuf.ProtoEnum(Name = @"SIGN_REPEAT", Value = 901)]
        SIGN_REPEAT = 901,
        [global::ProtoBuf.ProtoEnum(Name = @"SIGN_SUPPLY_TIMES_LIMIT", Value = 902)]
        SIGN_SUPPLY_TIMES_LIMIT = 902,
        [global::ProtoBuf.ProtoEnum(Name = @"EMAIL_NO_APPEND", Value = 1001)]
        EMAIL_NO_APPEND = 1001,
        /// <summary>
        /// One number carries both conditions in its name, so the code alone cannot tell them
        /// apart.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EMAIL_EXITS_LIMIT_OR_GAINED", Value = 1002)]
        EMAIL_EXITS_LIMIT_OR_GAINED = 1002,
    }
}
