/*
 * Names UI events passed between panels: loading progress, mailbox selection, tower selection, the
 * illustrated catalogue, shop views, the newbie guide, settings, the novice-reward timer and the
 * daily-reward state. All values are implicit, starting at 0 with
 * EN_UI_LOADING_DOWNLOAD_RESOURCES, so declaration order fixes each number.
 */
using UnityEngine;

/////////////////////////////////////
// UI	///////////////////////////////
/////////////////////////////////////
public enum EUIEventType
{
    EN_UI_LOADING_DOWNLOAD_RESOURCES,       // start Loading - LoadingSceneUI
    EN_UI_LOADING_RESCOURSE_COMPLETE,       // LoadingSceneNotice.cs

    EN_UI_MAIL_SELECTMAIL,  //邮箱

    EN_UI_SELECTTOWER_UPDATESELECTED,
    EN_UI_UNSELECTTOWER_UPDATESELECTED,
    //防御塔
    EN_UI_SELECTTOWER_UPDATETOWER,
    EN_UI_SELECTTOWER_SET,
    EN_UI_SELECTTOWER_TOWERINFO,

    //图鉴
    EN_UI_ILLUSTRATED_ENEMYINFO,
    EN_UI_ILLUSTRATED_TOWERINFO,
    EN_UI_ILLUSTRATED_SELECTALL,
    EN_UI_ILLUSTRATED_COMPLETE,
    //商店
    EN_UI_SHOP_FLASHSALESHOW,
    EN_UI_SHOP_SHOPPAYSHOW,
    EN_UI_SHOP_LOTTERYHERO,

    //新手指引
    EN_UI_NEWBIEGUIDE_INIT,
    EN_UI_NEWBIEGUIDE_CALLBACK,

    //设置
    EN_UI_SETTING_ACCOUNTS,

    EN_UI_NOVICESREWARD_STARTTIME,
    EN_UI_NOVICESREWARD_ENDTIME,

    //每日奖励
    EN_UI_EVERYDAYREWARD_UPDATESTATE,

}
