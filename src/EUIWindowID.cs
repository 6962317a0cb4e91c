/// <summary>
/// Identifies each UI window, from login and resource download through the world map and level
/// selection to the in-battle panels and resource screens. EN_UIWID_NULL comes first, so it holds
/// 0, the value of an unset field. Every other ID follows from declaration order, so inserting a
/// window shifts every later ID, and any stored integer would then name a different window.
/// </summary>
public enum EUIWindowID
{
    EN_UIWID_NULL,
    //start 
    EN_UIWID_LOGIN_PANEL,//登录面板
    EN_UIWID_SETTING_PANEL,//设置面板
    EN_UIWID_HELP_PANEL,//帮助界面

    EN_UIWID_DOWNLOAD_PANEL,//下载资源面板
    EN_UIWID_UPDATE_PANEL,//更新面板

    //world view
    EN_UIWID_WORLD_PANEL,//主界面

    EN_UIWID_ACHIEVEMENT_PANEL,//成就面板

    EN_UIWID_MAIL_PANEL,//邮件面板
    EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL,//邮件详细信息收取面板
    EN_UIWID_MAIL_DETAILS_SHOW_PANEL,//邮件详细信息展示面板
    EN_UIWID_ILLUSTRATED_PANEL, //图鉴界面
     EN_UIWID_DEBRISLIST_PANEL,//碎片列表展示界面

    EN_UIWID_DAYCHECK_PANEL,//每日签到
    EN_UIWID_DAYTASK_PANEL,//每日任务

    EN_UIWID_DEVELOP_PANEL,//发展界面
    EN_UIWID_DEVELOP_UPGRADE_PANEL,//发展升级界面
    
    EN_UIWID_RECHARGE_PANEL,//充值面板

    EN_UIWID_NOVICESREWARD_PANEL,//新手奖励


    //world view复合界面
    EN_UIWID_SCENE_PANEL,//场景面板

    EN_UIWID_SELECTTOWER_PANEL,//选择防御塔面板

    EN_UIWID_EVERYDAYREWARD_PANEL,//每日奖励

    //hive view
    EN_UIWID_GAME_PANEL,//游戏界面。没有赢或输。
    EN_UIWID_WINSETTLE_PANEL,//赢的结算界面

    EN_UIWID_FAILSETTLE_PANEL,//输的结算界面

    EN_UIWID_TASK_PANEL,//任务

    EN_UIWID_BOSSCOME_PANEL,//boss来袭界面

    EN_UIWID_BATTLESETTING_PANEL,//游戏设置

    EN_UIWID_NEWMONSTER_PANEL,//新怪物来袭
    EN_UIWID_DIALOG_PANEL,//对话
    EN_UIWID_GOODS_PANEL,//道具信息
    EN_UIWID_GOODSLIST_PANEL,//道具列表
    //RESOURCES
    EN_UIWID_LATERDOWNLOAD_PANEL,   //后期下载

    EN_UIWID_NEWBIEGUIDE_PANEL, //新手引导

    EN_UIWID_WAITING_PANEL,      //联网等待

    EN_UIWID_SHOP_PANEL,          //商城

    EN_UIWID_ORDER_PANEL,       //订单

    EN_UIWID_ENERGY_PANEL,      //能量

    EN_UIWID_LOADING_PANEL, //进入游戏主场景时候的LOADING

    EN_UIWID_PHONEBIND_PANEL,//手机绑定提示
}
