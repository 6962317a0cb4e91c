/// <summary>
/// Names every event sent through the message system, grouped by area: login, resource and patch
/// loading, touch input, selection, towers, skills, in-level data changes, UI refreshes, network
/// replies and payment results. Most members take implicit values, so each group counts on from the
/// explicit anchor above it (2, 1000, 1500). A member's number therefore depends on its position.
/// MessengerMode states whether an event must have at least one listener.
/// </summary>
public enum ESystemEventType
{
    EN_SET_MODULENAME_EVENTNAME,            //module,event

    /// <summary>
    /// The explicit 2 leaves 1 unused and moves the members below it up by one:
    /// EN_SYSTEM_EVENT_TYPE_CHECKOPENID is 3, EN_USER_LOGIN_DONE is 5, and EN_DESTROY_EVENT_LEVEL
    /// ends the block at 12.
    /// </summary>
    EN_DRAG_PANEL_MOVE_WHOLE_CALL_BACK=2,   // 整个回调,xxx

    EN_SYSTEM_EVENT_TYPE_CHECKOPENID,       // openid
    EN_SYSTEM_EVENT_TYPE_CHECKNICKNAME,     // nickname

    EN_USER_LOGIN_DONE,                     // login
    EN_USER_LOGOUT_DONE,                    // logout
    EN_USER_CHECK_DONE,                     // check session
    EN_USER_YOUKE_TO_LOGIN,                 // youke to login
    

    EN_SYSTEM_RESCOURSE_COMPLETE,                 // System Rescourse Complete
    EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE,   // allconfig 资源加载完成
    EN_SYSTEM_PATCH_COMPLETE,                     //lpk 补丁包完成

    /////////////////////////更新UI start////////////////
    EN_DESTROY_EVENT_LEVEL,

    /////////////////////////触屏事件    ///////////////////////////
    EN_TOUCH_EVENT_BEGIN = 1000,
    /// <summary>
    /// EN_TOUCH_EVENT_BEGIN is 1000, so the touch events run from 1000 to 1004. C# accepts
    /// duplicate enum values without error, so if this block grew past 1499 it would collide with
    /// the selection block without any warning.
    /// </summary>
    EN_TOUCH_EVENT_MOVE,
    EN_TOUCH_EVENT_END,
    EN_TOUCH_EVENT_STAY,
    EN_TOUCH_EVENT_PINCH,

    /////////////////////////选中事件    ///////////////////////////
    EN_SELECTED_EVENT_ENEMY = 1500,
    /// <summary>
    /// This is 1501, and every tower, skill, level, UI and network member below keeps counting up
    /// from it with no further anchor. EN_CREATE_EVENT_TOWER is 1502, so inserting one member
    /// anywhere below shifts the value of every later one.
    /// </summary>
    EN_SELECTED_EVENT_NATURE,

    /////////////////////////防御塔事件    ///////////////////////////
    EN_CREATE_EVENT_TOWER,
    EN_CREATE_EVENT_TOWER_UI,
    EN_CREATE_EVENT_BUTTLE,
    EN_UPGRADE_DESTROY_TOWER,
    EN_DESTROY_TOWER,
    EN_UPGRADE_DESTROY_TOWER_UI,

    /////////////////////////技能事件    ///////////////////////////
    EN_EVENT_USER_SKILL,
    EN_EVENT_SKILL_POSITION,

    /////////////////////////关卡特殊事件    ///////////////////////////
    EN_CHOSE_BIG_SKILL,
    EN_CHOSE_THING_EVENT_UI,
    EN_CANT_CHOSE_THING_EVENT_UI,
    EN_CAN_UPGRADE_EVENT_UI,

    /////////////////////////////关卡数据变化/////////////////////////////
    EN_HERO_NUMBER_CHANGE,//Hero num change
    EN_COIN_NUMBER_CHANGE,//coin num change
    EN_WAVE_NUMBER_CHANGE,//WAVE num change
    EN_TOWER_SKILL_NUMBER_CHANGE,//Skill num change
    EN_TASK_COMPLETE_CHANGE,//Task complete state
    EN_SINGLE_TASK_NUM_CHANGE,//single Task num

    EN_RECOVER_CRYSTAL_BLOOD,// recover crystal blood

    EN_RAISE_TOWER_ATTACK,//raise tower att

    EN_WIN_WAIT_SCENE,//win wait

    EN_WIN_SCENE,//win

    EN_LAST_WAVE_EVENT,//last wave arrive

    EN_DIAMOND_NUMBER_CHANGE,//diamond change

    EN_TOWER_NUM_MAX,//tower num to max

    EN_SKILL_NUM_ADD,//skill num add

    EN_LIFE_NUM_CHANGE,//crystal blood num chang

    EN_GET_SKILL,// get skill

    EN_SHOW_SKILL,// show skill

    EN_NATURE_DESTROY_ALL,//自然死亡自然怪物

    EN_ADDTASK_COMPLETE_ALL,//刷新当前关卡任务


    ////////////////////////////////UI更新事件/////////////////////////////

    EN_DAYTASK_GRID_ITEM,//更新每日任务的grid item

    EN_MAIL_GRID_ITEM,//更新邮件的grid item

    EN_MAIL_UPDATA_ISCHECK,//更新邮件是否检查过

    EN_UPDATA_CHIVEVMENT_GRIDITEM,//更新成就的grid item

    EN_CONFIG_COMPLETE,//配置表资源加载完成

    EN_OVER_BATTLE,

    EN_HONGHAIER_SKILL_BULLET,

    EN_CLICK_ENEMY,//点中怪物

    EN_SKILL_NUM_CHANGE,

    ////////////UI时间///////////////
    EN_TANGSENG_STRENGTH_CHANGE,//体力值变化
    EN_TANGSENG_EXP_CHANGE,     //经验值变化
    EN_TANGSENG_LEVEL_CHANGE,   //等级变化
    EN_TANGSENG_PROPERTY_CHANGE,//属性变化
    EN_TANGSENG_SKILL_CHANGE,   //技能变化
    EN_TANGSENG_SUIPIAN_CHANGE, //碎片变化
    EN_TANGSENG_GOODS_CHANGE,   //道具变化
    EN_TANGSENG_SELECT_PROPERTY,//选中属性变化

    EN_NEW_ENEMY_COMMING,//新怪物来袭

    EN_GOTO_START_GAME,

    EN_ACHIEVEMENT_COMPLETE,
    EN_DAYTASK_COMPLETE,

    ///////////网络事件//////////
    EN_UI_DOWNLOAD,//网络加载完成

    EN_GET_RECORD_COMPLETE,

    ///战役查询(new)/////
    EN_GET_SCENE_INFO_COMPLETE,     //战役
    EN_GET_CUSTOM_INFO_COMPLET,     //自定义
    EN_GET_TASK_INFO_COMPLETE,      //任务
    EN_GET_ACHIEVEMENT_COMPLETE, //成就
    EN_GET_SHOP_LIMIT_ITEM_COMPLETE,    //限时出售
    EN_GET_DAYCHECK_INFO_COMPLETE,  //签到
    EN_UPLOAD_LOG_INFO_COMPLETE,//记录信息完成（phoneEvent里的记录信息是用于UI上逻辑的，这个是指的网络上的）
    ////商店/////
    EN_BUY_SHOP_LIMIT_ITEM_COMPLETE,//限时出售
    EN_BUY_SHOP_FOOD_ITEM_COMPLETE, //食物商店

    /////邮件/////
    EN_READ_MAIL_COMPLETE,  //邮件已读
    EN_GET_MAILS_COMPLETE,  //全部附件领取
    EN_GET_SINGLE_MAIL_COMPLETE,

    EN_NETWORK_ERROR,

    ////签到/////
    EN_DAYCHECK_DO_CHECK_COMPLETE,  //签到
    EN_DAYCHEK_ADD_CHECK_COMPLETE,  //补签

    /////任务/////
    EN_DAYTASK_GET_COMPLETE,

    EM_DAYTASK_GET_LIST_COMPLETE,

    EN_ORDER_SUCCE,

    EN_ORDER_FAIL,

    EN_ORDER_SUCCE_POWER,

    EN_ORDER_SUCCE_XIANTAO,

    EN_ORDER_SUCCE_FOOD,
    EN_ORDER_SUCCE_SIGN,
    EN_ORDER_SUCCE_LimitPay,
    /// <summary>
    /// As the last member this holds the highest value, so adding a new event after it leaves every
    /// existing number unchanged.
    /// </summary>
    EN_ORDER_SUCCE_Diamond
}

/// <summary>
/// 是否要求事件必须有监听者
/// </summary>
public enum MessengerMode
{
    /// <summary>
    /// Being first, this is 0 and so is the default for an unset MessengerMode.
    /// </summary>
    DONT_REQUIRE_LISTENER,
    REQUIRE_LISTENER,
}
