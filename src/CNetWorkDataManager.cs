/*
 * Bridges the game's server protocol and its local data singletons. The constructor ties each
 * server reply command to a private handler. Public methods build protobuf requests and pass them
 * to CNetWorkManager.SendObject, and each reply later reaches its registered handler. Startup data
 * loads as a chain: scene info, level stars, heroes, items, achievements, level tasks, then the
 * flash sale. Each reply handler issues the next request, and each requester jumps to the
 * following step when SendObject returns false. Queued behaviour logs upload one at a time, head
 * first; every successful reply removes the head and sends the next, while order replies relay
 * payment state through CGameOrderManager.
 */
using Calratec;
using UnityEngine;
using System;
using Sellelio.Unity.Net.Client;
using System.Collections.Generic;
using pb_message;

/// <summary>
/// TaskType and FoodType carry a request's type across to its reply, because the reply handlers
/// read these fields instead of anything in the reply. If two task requests of different types
/// overlap, both replies are read with whichever type was set last. NowTime holds the server time
/// taken from the flash-sale reply, and IsSendLoginLog_ is raised whenever the log queue upload
/// starts.
/// </summary>
public class CNetWorkDataManager : ISingleton<CNetWorkDataManager>
{
    #region 全局变量
    /// <summary>
    /// 任务类型
    /// </summary>
    private int TaskType;

    /// <summary>
    /// 食物类型
    /// </summary>
    private int FoodType;

    /// <summary>
    /// 服务器的时间
    /// </summary>
    public DateTime NowTime;

    /// <summary>
    /// 日志消息队列是不是在发送
    /// </summary>
    public bool IsSendLoginLog_;

    /// <summary>
    /// 保存成就的请求Id
    /// </summary>
    private int SavechievementReqId;

    /// <summary>
    /// 错误记录的个数
    /// </summary>
    private int ErrorCount_;
    #endregion
    /// <summary>
    /// Registration happens once, when the singleton is first constructed. The instance must
    /// therefore exist before any of these requests go out, or this class has no handler in place
    /// for their replies.
    /// </summary>
    public CNetWorkDataManager()
    {
        #region 网络回调
        //日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_INSTALL, OnLogSendCompleteHandleEvent);//首次激活日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ACTIVATION, OnLogSendCompleteHandleEvent); //创建角色日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USER_LOGIN, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USER_LOGOUT, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_PREPAID_LOG, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USE_YUANBAO, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GUARD, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_FEED, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ADD_POINT, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_CARD, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GET_MAIL, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_LEVEL_UP, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_LIMIT_BUY, OnLogSendCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_DIGESTION, OnLogSendCompleteHandleEvent);
        // This is the last log command with a shared handler. The commands after it each have
        // their own handler, because each reply type updates different local data.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_EVOLUTION,OnLogSendCompleteHandleEvent);

        //获得玩家排行榜
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_RECORD, OnGetPlayerRecordHandleEvent);
        //获得玩家的场景信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_SCENE_INFO, OnGetPlayerSceneInfoHandleEvent);
        //获得关卡相关的信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_CUSTOM, OnGetPlayerCustomHandleEvent);
        //任务相关的信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_TASK, OnGetPlayerCustomTaskHandleEvent);

        //获得限时购买的物品
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM, OnGetShopLimitItemsHandleEvent);
        //购买食物物品
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_BUY_FOOD, OnBuySHopFoodHandleEvent);

        //购买限时购买物品
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM, OnBuyLimitItemHandleEvent);

        //获取所有的邮件信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_EMAIL, OnGetEmailHandleEvent);

        //领取邮件附件
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND, OnGainAppendHandleEvent);
        //获取邮件详情
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL, OnGetDetailEmailHandleEvent);

        //获取玩家成就信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_ACHIEVEMENT, OnAchievementDataHandleEvent);

        //获取玩家物品列表
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_GOODS_ITEM, OnGetGoodItemsHandleEvent);

        //获取玩家的塔的列表
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_TOWERLIST, OnGetHeroListHandleEvent);

        //获取签到数据
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_GET_INFO, OnDayCheckDataHandleEvent);
        //进行签到
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_DO_CHECK, OnDoDayCheckHandleEvent);
        //增加签到的次数
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_ADD_CHECK, OnAddDayCheckHandleEvent);


        //领取每日任务
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GAIN_TASK, OnGainTaskHandleEvent);
        //webgame订单相关
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_PAY_INIT, OnGetOrderIdHandleEvent);
        // The check reply carries a status code. OnSucceCheckOrderID turns that code into a
        // success broadcast, a duplicate notice or a bounded resend of the same order.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT, OnSucceCheckOrderID);
        //防止掉单的处理
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT, OnGetNotDeliverOrderID);
        #endregion
    }
    #region 网络的回调函数
    #region 领取邮件
    /// <summary>
    /// 获取邮件详情
    /// </summary>
    /// <param name="command"></param>
    private void OnGetDetailEmailHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获取邮件的详细信息");
        // The cast assumes the command object is an EmaiMsg. A reply of another type would throw
        // InvalidCastException before any mail is built.
        pb_message.EmaiMsg msg = (pb_message.EmaiMsg)command.Object;
        CMailData Mail = new CMailData();
        Mail.ID = msg.email_id;
        // The content encodes line breaks as the two characters backslash and n, not as a real
        // newline. The content is split on that two-character sequence and rebuilt with real
        // newline characters.
        string[] wordtoPrint = new string[] { "\\n" };
        string[] ss = msg.content.Split(wordtoPrint, StringSplitOptions.None);
        string s = string.Empty;
        for (int i = 0; i < ss.Length; i++)
        {
            // Each piece is followed by a newline, so the rebuilt text always ends with one. For
            // example, content of a, backslash-n, b becomes a, newline, b, newline, and empty
            // content becomes a single newline.
            s = s + ss[i];
            s = s + "\n";
        }
        Mail.Desc = s;
        Mail.Title = msg.titel;
        Mail.StartData = msg.create_time;
        Mail.ReceviceWelfare = new List<CGoodsData>();
        // A mail flagged with an attachment is typed as welfare, otherwise as a plain notice. The
        // welfare list is replaced by a fresh empty list before SetGoodsData receives the raw
        // append field.
        if (msg.is_append)
        {
            Mail.Type = EMailType.EN_MAIL_WELFARE;
        }
        else
        {
            Mail.Type = EMailType.EN_MAIL_NOTICE;
        }
        Debug.Log("Msg.append == " + msg.append);
        Mail.SetGoodsData(msg.append);
        // The detailed mail is not stored in the mail manager's list. Listeners receive it only
        // through this broadcast, so a window that needs it must be subscribed before
        // GetEmailDetails is called.
        Messenger.Broadcast<CMailData>(ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE, Mail);
    }

    /// <summary>
    /// 领取邮件的附件
    /// </summary>
    /// <param name="command"></param>
    private void OnGainAppendHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 领取邮件的附件");
        pb_message.GainEmaiAppendMsg msg = (pb_message.GainEmaiAppendMsg)command.Object;
        // Only status 0 counts as success. Any other status produces no broadcast, so a window
        // waiting for EN_READ_MAIL_COMPLETE gets no event at all.
        if (msg.status == 0)
        {
            Messenger.Broadcast(ESystemEventType.EN_READ_MAIL_COMPLETE);
        }
    }

    /// <summary>
    /// 获取邮件列表
    /// </summary>
    /// <param name="command"></param>
    private void OnGetEmailHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获取邮件列表");
        pb_message.SimpleEmaiMsgs msg = (pb_message.SimpleEmaiMsgs)command.Object;
        // The list is cleared before refilling, so each reply fully replaces the earlier list, and
        // an empty reply leaves it empty. Entries hold only the summary fields; body and
        // attachments come later through GetEmailDetails.
        CSystemMailDataManager.Instance().MailDataList.Clear();
        for (int i = 0; i < msg.simple_email_msg_list.Count; i++)
        {
            CMailData data = new CMailData();
            data.ID = msg.simple_email_msg_list[i].id;
            data.StartData = msg.simple_email_msg_list[i].time;
            data.Title = msg.simple_email_msg_list[i].titel;
            data.FromName = msg.simple_email_msg_list[i].addresser;
            CSystemMailDataManager.Instance().MailDataList.Add(data);
        }
        Messenger.Broadcast(ESystemEventType.EN_GET_MAILS_COMPLETE);
    }
    #endregion

    #region 购买物品
    /// <summary>
    /// 购买商品食物
    /// </summary>
    /// <param name="command"></param>
    private void OnBuySHopFoodHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 购买商品食物");
        pb_message.BuyFoodMsg msg = (pb_message.BuyFoodMsg)command.Object;
        for (int i = 0; i < msg.player_items.Count; i++)
        {
            Debug.Log(msg.player_items[i].item_id);
            // Item 202 is added to the crystal data under its id, with the count from the reply.
            if (msg.player_items[i].item_id == 202)
            {
                CGameData.Instance().GetCrystalData().AddGoods(202, msg.player_items[i].num);
            }
            else
            {
                CGoodsData goods = new CGoodsData();
                goods.ID = msg.player_items[i].item_id;
                goods.GetTemplete();
                goods.Number = msg.player_items[i].num;
            }
        }
        // FoodType was saved by BuyShopFood because this reply does not echo the purchase type.
        // The event carries that saved type and is raised whatever items came back.
        Messenger.Broadcast<int>(ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE, FoodType);
    }

    /// <summary>
    /// 购买限购物品
    /// </summary>
    /// <param name="command"></param>
    private void OnBuyLimitItemHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 购买限购物品");
        pb_message.BuyTimeItemMsg msg = (pb_message.BuyTimeItemMsg)command.Object;
        // On status 0 the bought item's remaining stock is updated in the cached flash-sale list;
        // any other status leaves the cache as it was. No event is broadcast from this handler in
        // either case.
        if (msg.status == 0)
        {
            for (int i = 0; i < CSystemShopDataManager.Instance().GetFlashSaleData().PropDataList.Count; i++)
            {
                if (msg.player_item_msg.item_id == CSystemShopDataManager.Instance().GetFlashSaleData().PropDataList[i].ID_)
                {
                    // The search stops at the first entry with a matching ID. If the sale list
                    // held the same item twice, only the first entry would change.
                    CSystemShopDataManager.Instance().GetFlashSaleData().PropDataList[i].NowNumber = msg.remain_item_num;
                    break;
                }
            }
        }
    }
    #endregion

    #region 获得限时物品
    /// <summary>
    /// 获得限时购买的物品
    /// </summary>
    /// <param name="command"></param>
    private void OnGetShopLimitItemsHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获得限时购买的物品");
        pb_message.GetTimeItemMsg msg = (pb_message.GetTimeItemMsg)command.Object;
        // The sale window and the server time are parsed from strings with DateTime.Parse, which
        // reads them with the current culture. It throws FormatException on text it cannot read,
        // and that stops the handler before anything is stored.
        FlashSaleTime time = new FlashSaleTime();
        // The server's current time is stored in NowTime through the singleton accessor, next to
        // the sale window parsed below.
        ISingleton<CNetWorkDataManager>.Instance().NowTime = DateTime.Parse(msg.time_now);
        time.StartTime = DateTime.Parse(msg.begin_time);
        time.EndTime = DateTime.Parse(msg.end_time);

        // The reply has four fixed numbered slots rather than a list. The sale list is therefore
        // always built with exactly four entries, slots 1 to 4 in order.
        PropData data0 = new PropData();
        data0.ID_ = msg.item_id_1;
        data0.Number_ = msg.item_num_1;
        data0.Diamond_ = msg.item_price_1;
        data0.NowNumber = msg.remain_item_num_1;
        time.PropDataList.Add(data0);
        PropData data1 = new PropData();
        data1.ID_ = msg.item_id_2;
        data1.Number_ = msg.item_num_2;
        data1.Diamond_ = msg.item_price_2;
        data1.NowNumber = msg.remain_item_num_2;
        time.PropDataList.Add(data1);
        PropData data2 = new PropData();
        data2.ID_ = msg.item_id_3;
        data2.Number_ = msg.item_num_3;
        data2.Diamond_ = msg.item_price_3;
        data2.NowNumber = msg.remain_item_num_3;
        time.PropDataList.Add(data2);
        PropData data3 = new PropData();
        data3.ID_ = msg.item_id_4;
        data3.Number_ = msg.item_num_4;
        data3.Diamond_ = msg.item_price_4;
        data3.NowNumber = msg.remain_item_num_4;
        time.PropDataList.Add(data3);
        // The new window replaces the cached one before listeners are told, so they read fresh
        // data. On success the startup chain ends here; GetMailData follows GetShopLimitData only
        // when the send itself fails.
        CSystemShopDataManager.Instance().SetFlashSaleData(time);
        Messenger.Broadcast(ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);
    }
    #endregion

    #region 任务数据的获取
    /// <summary>
    /// 获取客户端的任务数据
    /// </summary>
    /// <param name="command"></param>
    private void OnGetPlayerCustomTaskHandleEvent(ProtobufCommand command)
    {
        // How this reply is read depends on TaskType, set by the last GetPlayerTaskData call. A
        // value of 1 means level tasks from the startup chain, 2 means daily tasks, and any other
        // value makes the handler do nothing.
        TaskMsgs msg = (TaskMsgs)command.Object;
        if (TaskType == 1)
        {
            CPlayerSceneProgress pro = CGameData.Instance().GetSceneProgress();
            // Task slots 0, 1 and 2 of every known level are cleared first, so after this loop
            // only the tasks listed in the reply are marked done.
            for (int i = 0; i < pro.ProgressList_.Count; i++)
            {
                List<CLevelProcess> progressList = pro.ProgressList_[i].progress;
                for (int k = 0; k < progressList.Count; k++)
                {
                    // Levels are indexed flat, at 20 per scene. For example, scene index 1 and
                    // level 5 give 1 * 20 + 5 = 25.
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + k, 0, false);
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + k, 1, false);
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + k, 2, false);
                }
            }
            Debug.Log("场景任务:  Count:" + msg.task_msgs.Count);
            for (int j = 0; j < msg.task_msgs.Count; j++)
            {
                Debug.Log("任务ID:   " + msg.task_msgs[j].task_id);
                // Task ids are decoded from their last four digits. Id 10123 keeps 123, so the
                // value named sceneId is 123 / 10 = 12, and taskID is 3 - 1 = 2.
                int sceneId = msg.task_msgs[j].task_id % 10000 / 10;
                int taskID = msg.task_msgs[j].task_id % 10000 % 10 - 1;
                // sceneId is one-based within the id, so 12 becomes index 11 here. A last digit of
                // 0 would give a taskID of -1.
                CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(sceneId - 1, taskID, true);
            }
            Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            // Once level tasks are applied, the startup chain moves on to the flash-sale request.
            GetShopLimitData();
        }
        else if (TaskType == 2)
        {
            // In daily mode ResetDayTask runs first. Then each listed id that exists in the daily
            // task table gets IsGetDiamond set to false, and ids missing from the table are
            // skipped.
            Debug.Log("每日任务:  Count" + msg.task_msgs.Count);
            CGameData.Instance().ResetDayTask();
            for (int i = 0; i < msg.task_msgs.Count; i++)
            {
                Debug.Log("任务ID:   " + msg.task_msgs[i].task_id);
                if (CGameData.Instance().GetDayTaskData().ContainsKey(msg.task_msgs[i].task_id))
                {
                    CGameData.Instance().GetDayTaskData()[msg.task_msgs[i].task_id].IsGetDiamond = false;
                }
            }
            Messenger.Broadcast(ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        }
    }

    /// <summary>
    /// 领取任务
    /// </summary>
    /// <param name="command"></param>
    private void OnGainTaskHandleEvent(ProtobufCommand command)
    {
        GainTaskMsg msg = (GainTaskMsg)command.Object;
        // The event fires without looking at the reply, so listeners cannot tell success from
        // failure through it.
        Messenger.Broadcast(ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }

    #endregion

    #region 成就相关数据的获取
    /// <summary>
    /// 获取成就数据
    /// </summary>
    /// <param name="command"></param>
    private void OnAchievementDataHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获取玩家的成就信息");
        GetAchievementMsg msg = (GetAchievementMsg)command.Object;
        // Only achievements already in the local table are updated, with completion, reward-taken
        // flag and progress copied as sent. Unknown ids are ignored, and local entries missing
        // from the reply keep their earlier values because nothing is reset first.
        for (int i = 0; i < msg.achievement_msg_list.Count; i++)
        {
            AchievementMsg data = msg.achievement_msg_list[i];
            Debug.Log("成就ID == " + data.achievement_id);
            if (CGameData.Instance().GetAchievementData().ContainsKey(data.achievement_id))
            {
                CGameData.Instance().GetAchievementData()[data.achievement_id].IsComplete = data.is_complete;
                CGameData.Instance().GetAchievementData()[data.achievement_id].IsGetDiamond = data.is_get_reward;
                CGameData.Instance().GetAchievementData()[data.achievement_id].Number = data.process;
            }
        }
        // Continues the startup chain with the level task request, using the default type 1.
        GetPlayerTaskData();
    }
    #endregion

    #region 魔塔的相关数据
    /// <summary>
    /// 获得玩家的英雄列表
    /// </summary>
    /// <param name="command"></param>
    private void OnGetHeroListHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获得玩家的英雄列表");
        PlayerHerosMsg heroList = (PlayerHerosMsg)command.Object;
        // Tower data is reset first, so towers absent from the reply end up not owned. Hero ids
        // with no local tower data return null and are skipped.
        CGameData.Instance().ResetTowerData();
        for (int i = 0; i < heroList.playerHeros.Count; i++)
        {
            PlayerHeroMsg hero = heroList.playerHeros[i];
            CTowerData data = CGameData.Instance().GetTowerData(hero.hero_id);
            if (data != null)
            {
                data.IsHave_ = true;
                // The reply's stat field becomes the tower's star count.
                data.TowerStar = hero.stat;
            }
        }
        // The owned-tower list is rebuilt only after every ownership flag is set. The chain then
        // continues with the item list.
        CGameData.Instance().SetHaveTowerList();
        GetGoodListData();
    }
    #endregion

    #region 物品的相关数据
    /// <summary>
    /// 获取玩家物品列表
    /// </summary>
    /// <param name="command"></param>
    private void OnGetGoodItemsHandleEvent(ProtobufCommand command)
    {
        Debug.Log(" 获得玩家的物品信息");
        pb_message.PlayerItemList goodsList = (pb_message.PlayerItemList)command.Object;
        // Goods are reset before the reply is applied, so items that vanished on the server
        // disappear locally too.
        CGameData.Instance().GetCrystalData().ResetGoodsList();
        for (int i = 0; i < goodsList.player_item.Count; i++)
        {
            pb_message.PlayerItemMsg good = goodsList.player_item[i];
            Debug.Log("Itemid == " + good.item_id);
            // Each item id is split into a hundreds prefix and a two-digit remainder. For example,
            // 405 gives prefix 4 and id 5, added as tower chips; 203 gives prefix 2 and is stored
            // under its full id 203. Other prefixes are ignored.
            int firstId = good.item_id / 100;
            int ID = good.item_id % 100;
            if (firstId == 4)
            {
                CGameData.Instance().AddTowerChip(ID, good.num);
            }
            else if (firstId == 2)
            {
                CGameData.Instance().GetCrystalData().AddGoods(good.item_id, good.num);
            }
        }
        // The chain moves on to achievements whatever the reply held, including when it was empty.
        GetPlayerAchievementProcess();
    }
    #endregion

    #region 签到相关数据的获取
    /// <summary>
    /// 完成签到
    /// </summary>
    /// <param name="command"></param>
    private void OnDoDayCheckHandleEvent(ProtobufCommand command)
    {
        SignMsg msg = (SignMsg)command.Object;
        // A normal check-in stores the server's returned time as CheckTime_ before telling
        // listeners.
        CSystemDayCheckDataManager.Instance().CheckTime_ = msg.s_time;
        Messenger.Broadcast(ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
    }

    /// <summary>
    /// 花费钻石进行补签
    /// </summary>
    /// <param name="command"></param>
    private void OnAddDayCheckHandleEvent(ProtobufCommand command)
    {
        SignMsg msg = (SignMsg)command.Object;
        // Storage is the same as for a normal check-in; only the broadcast event differs, so the
        // UI can tell a paid make-up from a regular check-in.
        CSystemDayCheckDataManager.Instance().CheckTime_ = msg.s_time;
        Messenger.Broadcast(ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
    }

    /// <summary>
    /// 请求服务器发送玩家今日的签到数据
    /// </summary>
    /// <param name="command"></param>
    private void OnDayCheckDataHandleEvent(ProtobufCommand command)
    {
        GetSignInfoMsg msg = (GetSignInfoMsg)command.Object;
        // can_sign is inverted into IsGetToday, so a reply that still allows checking in means
        // today's reward has not been claimed.
        CSystemDayCheckDataManager.Instance().DataProgress_.IsGetToday = !msg.can_sign;
        // Normal and make-up check-ins are summed. For example, 5 sign_times plus 2
        // suppl_sign_times gives a count of 7.
        CSystemDayCheckDataManager.Instance().DataProgress_.GetCount = msg.sign_times + msg.suppl_sign_times;
        // round goes to CurIndex and sign_total_index to NowIndex_, copied without any range
        // check.
        CSystemDayCheckDataManager.Instance().DataProgress_.CurIndex = msg.round;
        CSystemDayCheckDataManager.Instance().DataProgress_.NowIndex_ = msg.sign_total_index;
        List<CGoodsData> goodList = new List<CGoodsData>();
        Debug.Log("Msg.Count == " + msg.sign_res_msg.Count);
        // The reward table is rebuilt from the reply each time. An empty list passes an empty
        // table to SetGoodsData.
        for (int i = 0; i < msg.sign_res_msg.Count; i++)
        {
            CGoodsData goods = new CGoodsData();
            goods.ID = msg.sign_res_msg[i].item_id;
            goods.Number = msg.sign_res_msg[i].item_num;
            goodList.Add(goods);
        }
        CSystemDayCheckDataManager.Instance().DataProgress_.SetGoodsData(goodList);
        Messenger.Broadcast(ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
    }
    #endregion

    #region 游戏数据和关卡数据请求
    /// <summary>
    /// 获得关卡数据完成
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private void OnGetPlayerCustomHandleEvent(ProtobufCommand command)
    {
        GetCustomsMsg msg = (GetCustomsMsg)command.Object;
        CPlayerSceneProgress pro = CGameData.Instance().GetSceneProgress();
        // Every known level is reset to zero stars, with both flags false, before the reply is
        // applied. Levels absent from the reply therefore read as unplayed.
        for (int i = 0; i < pro.ProgressList_.Count; i++)
        {
            List<CLevelProcess> progressList = pro.ProgressList_[i].progress;
            for (int j = 0; j < progressList.Count; j++)
            {
                // Uses the same flat index as the task reset, 20 slots per scene, so both resets
                // cover the same level positions.
                CGameData.Instance().GetSceneProgress().UpdateCustomStarInfo(i * 20 + j, 0, false,false);
            }
        }
        Debug.Log("已经的关卡信息有：" + msg.custom_msgs.Count);
        for (int i = 0; i < msg.custom_msgs.Count; i++)
        {
            // custom_id is one-based, so id 25 updates flat index 24. The final true here
            // separates levels named in the reply from the reset calls above, which pass false.
            CGameData.Instance().GetSceneProgress().UpdateCustomStarInfo(msg.custom_msgs[i].custom_id-1, msg.custom_msgs[i].star, msg.custom_msgs[i].is_rewards,true);
        }
        // Next step of the startup chain: the hero list.
        GetHeroListData();
    }

    /// <summary>
    /// 获取玩家的场景信息
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private void OnGetPlayerSceneInfoHandleEvent(ProtobufCommand command)
    {
        GetSceneMsg msg = (GetSceneMsg)command.Object;
        CPlayerSceneProgress pro = CGameData.Instance().GetSceneProgress();
        Debug.Log("场景信息个数：" + msg.sceneMsgs.Count);

        // Each scene is zeroed first, so scenes missing from the reply show no medals and no
        // tasks.
        for (int i = 0; i < pro.ProgressList_.Count; i++)
        {
            pro.UpdateSceneInfo(pro.ProgressList_[i].ID, 0, 0);
        }
        for (int j = 0; j < msg.sceneMsgs.Count; j++)
        {
            Debug.Log("msg.sceneMsgs[j].medal_amount"+ msg.sceneMsgs[j].medal_amount + "   msg.sceneMsgs[j].task_amount" + msg.sceneMsgs[j].task_amount);
            // Scenes are addressed by the scene_id carried in the reply, not by a list index as in
            // the level updates.
            pro.UpdateSceneInfo(msg.sceneMsgs[j].scene_id, msg.sceneMsgs[j].medal_amount, msg.sceneMsgs[j].task_amount);
        }
        // Moves the startup chain on to level star data.
        GetPlayerCustomData();
    }

    /// <summary>
    /// 获得排行榜数据完成,同时也包括天数信息
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    private void OnGetPlayerRecordHandleEvent(ProtobufCommand command)
    {
        RecordMsg record = (RecordMsg)command.Object;
        // Lifetime totals from the server overwrite the local values outright. SaveTime is then
        // called before listeners are told, and this reply does not continue the startup chain.
        CGameData.Instance().TotalBattleGold = record.total_gold;
        CGameData.Instance().TotalBoss = record.total_boss;
        CGameData.Instance().TotalDiamond = record.total_yuanbao;
        CGameData.Instance().TotalEnemyNumber = record.total_enemy_num;
        CGameData.Instance().TotalNatureNumber = record.total_nature_num;
        CGameData.Instance().SaveTime();
        Messenger.Broadcast(ESystemEventType.EN_GET_RECORD_COMPLETE);
    }
    #endregion

    /// <summary>
    /// 发送日志成功
    /// </summary>
    /// <param name="command"></param>
    private void OnLogSendCompleteHandleEvent(ProtobufCommand command)
    {
        LogMsg msg = (LogMsg)command.Object;
        Debug.Log("Msg = "+msg.status);
        // Only status 0 advances the queue. Any other status leaves the head log in place and
        // sends nothing more, so the upload pauses until SendGameLog is called again.
        if (msg.status == 0)
            ClearScenGameLog();
    }
    #region webgame订单相关
    /// <summary>
    /// 获得订单id
    /// </summary>
    /// <param name="command"></param>
    private void OnGetOrderIdHandleEvent(ProtobufCommand command)
    {
        pb_message.PayInitMsg msg = (pb_message.PayInitMsg)command.Object;
        // Status, id and message of the new order are stored on the order manager, and its Order
        // method is called right after to act on them.
        ISingleton<CGameOrderManager>.Instance().msg_order_status=msg.status;
        ISingleton<CGameOrderManager>.Instance().msg_order_id=msg.id;
        ISingleton<CGameOrderManager>.Instance().msg_order_msg=msg.msg;
        ISingleton<CGameOrderManager>.instance.Order();
    }
    /// <summary>
    /// 校验是否成功
    /// </summary>
    /// <param name="command"></param>
    private void OnSucceCheckOrderID(ProtobufCommand command){
        MapyResultMsg msg = (pb_message.MapyResultMsg)command.Object;
        int status = msg.status;
        string mesg = msg.msg;
        BrivoRix.Unity3d.NtOrderInfo ntorder = ISingleton<CGameOrderManager>.instance.CheckProduct;
        // Status 1 means paid. The order saved in CheckProduct by CheckOrderId is broadcast,
        // unless that field is null.
        if (status == 1)
        {//通知订单付款成功
            if (ntorder != null)
            {
                Messenger.Broadcast<BrivoRix.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE, ntorder);
            }

        }
        else if (status == 2)
        {//重复请求校验
            // Status 2 means the server has already seen this check, so it is only logged.
            Debug.Log("重复校验");
        }
        else if ((status == -3) || (status < 0))
        {//校验失败时重试，最多5次
            // Any negative status lands here, -3 included. The shared counter rises on each
            // failure, and the order is resent while the counter stays below 5, so a counter
            // starting at 0 allows resends at values 1 to 4. Status 0 and values above 2 are only
            // logged.
            ISingleton<CGameOrderManager>.instance.ReqCheckCount++;
            if (ISingleton<CGameOrderManager>.instance.ReqCheckCount < 5&&ntorder!=null)
            {
                // Resending goes back through CheckOrderId, which stores the same order in
                // CheckProduct again before sending.
                CheckOrderId(ntorder);
            }
        }
        Debug.Log("count:" + ISingleton<CGameOrderManager>.instance.ReqCheckCount + "\nstatus:" + status + "\nmesg:" + mesg);
    }
    /// <summary>
    /// 没有发货的订单ID
    /// </summary>
    /// <param name="command"></param>
    private void OnGetNotDeliverOrderID(ProtobufCommand command)
    {
        Debug.Log("从服务器获取没有发货的订单列表");
        GetNoGetPayMsg msg = (GetNoGetPayMsg)command.Object;
        List<NoGetPayMsg> noGetList = msg.noget_pay_list;
        // Each undelivered order from the server becomes an order info record. sn becomes the
        // order id, followed by the pay channel, product id, count and money.
        for (int i = 0; i < noGetList.Count; i++)
        {
            BrivoRix.Unity3d.NtOrderInfo ntorderinfo = new BrivoRix.Unity3d.NtOrderInfo();
            ntorderinfo.orderId = noGetList[i].sn;
            ntorderinfo.orderChannel = noGetList[i].pay_channel;
            ntorderinfo.productId = noGetList[i].goodsid;
            ntorderinfo.productCount = noGetList[i].goodscount;
            ntorderinfo.productCurrentPrice = noGetList[i].ordermoney;
            //尝试添加到队列中去
            if (!ISingleton<CGameOrderManager>.Instance().QueueInfos.Contains(ntorderinfo.productId))
            {
                // Duplicates are judged by product id, not order id. A second pending order for a
                // product already in the queue is therefore not added to the pending list.
                ISingleton<CGameOrderManager>.Instance().QueueInfos.Enqueue(ntorderinfo.productId);
                // The remembered id queue is capped at 32; adding a 33rd id removes the oldest
                // one.
                if (ISingleton<CGameOrderManager>.Instance().QueueInfos.Count>32)
                {
                    ISingleton<CGameOrderManager>.Instance().QueueInfos.Dequeue();
                }
                // Only orders that passed the duplicate check join the pending list that the order
                // manager works from.
                ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Add(ntorderinfo);
            }
        }
        // The queue is written out even when nothing new was added, so the persisted ids match
        // memory after every reply.
        ISingleton<Calratec.CGameDataConfig>.Instance().WriteLastOrderIds(ISingleton<CGameOrderManager>.Instance().QueueInfos);
    }

    #endregion

    /// <summary>
    /// 清楚缓存中的日志
    /// </summary>
    public void ClearScenGameLog()
    {
        // Runs after a log upload succeeds. It removes the sent head entry, saves the log store
        // (also on the empty path), and then sends the next entry.
        if (Calratec.CGameData.Instance().GetReadGameLogMgr().LogList.Count > 0)
        {
            Calratec.CGameData.Instance().GetReadGameLogMgr().LogList.RemoveAt(0);
            Calratec.CGameData.Instance().SaveReadGameLogData();
        }
        else
        {
            Calratec.CGameData.Instance().SaveReadGameLogData();
        }
        // This call back into SendGameLog, triggered by each reply, is what moves the queue
        // forward one entry per round trip.
        SendGameLog();
    }

    /// <summary>
    /// 发送日志
    /// </summary>
    public void SendGameLog()
    {
        // The flag is raised on every call, including the no-network exit. Nothing in this class
        // sets it back to false.
        IsSendLoginLog_ = true;
        // Without a network the completion event fires at once and the queue is left intact for a
        // later attempt.
        if (!CNetWorkManager.GetInstance().IsHaveNetWork())
        {
            Messenger.Broadcast(ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
            return;
        }
        Debug.Log("日志上传中........");
        if (Calratec.CGameData.Instance().GetReadGameLogMgr().LogList.Count > 0)
        {
            // Only the head entry is sent. Its reply triggers ClearScenGameLog, which removes it
            // and calls back here for the next entry.
            Calratec.CLogItem item = Calratec.CGameData.Instance().GetReadGameLogMgr().LogList[0];
            object logItem = item.GetLogData();
            // Dispatch is by runtime type in this order, and the first match wins. An entry of a
            // type not listed sends nothing, so no reply arrives and the queue stays stuck at that
            // entry.
            if (logItem is Calratec.CActivationLog)
            {
                SendActivationLog((Calratec.CActivationLog)logItem, item.CreateTime);//首次激活日志
            }
            else if (logItem is Calratec.CCreateAccountLog)
            {
                SendCreateAccountLog((Calratec.CCreateAccountLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CLoginRoleLog)
            {
                SendLoginRoleLog((Calratec.CLoginRoleLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CLogoutRoleLog)
            {
                SendLogoutRoleLog((Calratec.CLogoutRoleLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CPrepaidLog)
            {
                SendPrepaidLog((Calratec.CPrepaidLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CYuanbaoUseLog)
            {
                SendUseYuanBaoLog((Calratec.CYuanbaoUseLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CYuanBaoGainLog)
            {
                SendGainYuanBaoLog((Calratec.CYuanBaoGainLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CSceneGuardLog)
            {
                SendGuardLog((Calratec.CSceneGuardLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CResourceChangeLog)
            {
                SendResourceChangeLog((Calratec.CResourceChangeLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CAchievementLog)
            {
                SendAchievementCompleteLog((Calratec.CAchievementLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CDailyTaskLog)
            {
                SendDailyTaskCompletLog((Calratec.CDailyTaskLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CFeedLog)
            {
                SendAddFeedHungryCompleteLog((Calratec.CFeedLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CAddPointLog)
            {
                SendAddCrystalPointLog((Calratec.CAddPointLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CDrawCardLog)
            {
                SendDrawCardLog((Calratec.CDrawCardLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CMailDataLog)
            {
                SendGetMailLog((Calratec.CMailDataLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CAchievementDetailLog)
            {
                SendAchievementDetialLog((Calratec.CAchievementDetailLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CLevelUpLog)
            {
                SendLevelUpLog((Calratec.CLevelUpLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CLimitBuyLog)
            {
                SendLimitBuyLog((Calratec.CLimitBuyLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CDigestionLog)
            {
                SendDigestionLog((Calratec.CDigestionLog)logItem, item.CreateTime);
            }
            else if (logItem is Calratec.CEvolutionLog)
            {
                SendEvenlotionLog((Calratec.CEvolutionLog)logItem, item.CreateTime);
            }
        }
        else
        {
            // With the queue empty, the store is saved and the loop ends. The upload-complete
            // event is not raised on this path.
            Debug.Log("日志上传完成了！");
            Calratec.CGameData.Instance().SaveReadGameLogData();
        }
    }
    #endregion
    #region 发送日志
    /// <summary>
    /// 获取游客的GameID
    /// </summary>
    /// <param name="accoundid"></param>
    /// <param name="pid"></param>
    /// <returns></returns>
    public void GetServerYouKePlayerId(string accoundid, int pid)
    {
        Debug.Log("获取游客的id");
        // The third SendObject argument here is the pid passed in, not the player's UseID. The
        // request itself carries only the SDK user id.
        GetVisitorPidReq req = new GetVisitorPidReq();
        req.sdk_uid = accoundid;
        int reqId = (int)(ENetWorkCommand.EN_NW_LOG_GET_VISITOR_PID);
        CNetWorkManager.GetInstance().SendObject<GetVisitorPidReq>(req, reqId, pid);
    }

    /// <summary>
    /// 获得服务器的时间
    /// </summary>
    /// <returns></returns>
    public void GetServerLogTime()
    {
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_CHECK_LOGTIME);
        // Sends an empty body addressed by the login manager's LoginId_. Whether the send succeeds
        // does not change what happens next.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, ISingleton<CSystemLoginDataManager>.Instance().LoginId_))
        {
        }
    }
    #endregion

    #region 协议的接口
    #region 游戏服务器数据初始化
    /// <summary>
    /// //获得玩家物品数据
    /// </summary>
    public void GetGoodListData()
    {
        Debug.Log("获取玩家物品数据");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_GOODS_ITEM);
        // If the send fails the chain skips ahead to achievements, so one failed step does not
        // stall the startup sequence.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetPlayerAchievementProcess();
        }
    }

    /// <summary>
    /// 获取玩家Hero数据
    /// </summary>
    public void GetHeroListData()
    {
        Debug.Log("获取玩家英雄数据");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_TOWERLIST);
        // If the send fails the chain skips to the item list.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetGoodListData();
        }
    }

    /// <summary>
    /// 获得离线数据
    /// </summary>
    /// <returns></returns>
    public void GetMaxGameData()
    {
        Debug.Log("获取玩家巅峰数据");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_RECORD);
        // If the record cannot be sent, the completion event still fires and the totals stay at
        // their local values.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            Messenger.Broadcast(ESystemEventType.EN_GET_RECORD_COMPLETE);
        }
    }

    /// <summary>
    /// 获得玩家的场景信息
    /// </summary>
    public void GetPlayerSceneProcess()
    {
        Debug.Log("获得玩家的场景数据");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_SCENE_INFO);
        // Entry point of the main startup chain. If the send fails it skips to level star data.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetPlayerCustomData();
        }
    }

    /// <summary>
    /// 请求获得玩家成就进度
    /// </summary>
    public void GetPlayerAchievementProcess()
    {
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_ACHIEVEMENT);
        // If the send fails the chain skips to the task request.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetPlayerTaskData();
        }
    }

    /// <summary>
    /// 获得玩家某个场景的自定义进度的情况
    /// </summary>
    public void GetPlayerCustomData()
    {
        Debug.Log("获取所有关卡的信息");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_CUSTOM);
        // If the send fails the chain skips to the hero list.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetHeroListData();
        }
    }

    /// <summary>
    /// 获取玩家任务数据
    /// </summary>
    public void GetPlayerTaskData(int type = 1)
    {
        Debug.Log("获取所有关卡任务的信息");
        Debug.Log("领取任务");
        GetTaskReq req = new GetTaskReq();
        // TaskType is saved before sending because the reply handler reads it. The handler treats
        // 1 as level tasks and 2 as daily tasks.
        TaskType = type;
        req.type = TaskType;
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_TASK);
        if (!CNetWorkManager.GetInstance().SendObject<GetTaskReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            // On send failure the flow goes to the flash sale, even when this was a daily-task
            // request.
            GetShopLimitData();
        }
    }

    /// <summary>
    /// Builds the payment check request from the order info plus SDK and config values. The reply
    /// goes to OnSucceCheckOrderID.
    /// </summary>
    public void CheckOrderId(BrivoRix.Unity3d.NtOrderInfo info)
    {
        // The order is stored before sending so that OnSucceCheckOrderID can broadcast or resend
        // it when the reply comes back.
        ISingleton<CGameOrderManager>.instance.CheckProduct = info;
        pb_message.MapyResultReq req = new MapyResultReq();
        // result_type is -1 or 0, depending on the CGlobleConfig login flag.
        if (!CGlobleConfig.IsLoginNetEase)
        {
            req.result_type = -1;
        }
        else
        {
            req.result_type = 0;
        }
        req.goods_info = "zuanshi";
        req.user_ip = "192.168.4.209";
        req.login_channel = BrivoRix.Unity3d.SdkU3d.getChannel();
        req.pay_channel = ISingleton<CGameOrderManager>.Instance().order_channel_id;
        // The app channel copies the pay channel, and the SDK version is looked up by that pay
        // channel.
        req.app_channel = req.pay_channel;
        req.platform = BrivoRix.Unity3d.SdkU3d.getPlatform();
        req.sdk_version = BrivoRix.Unity3d.SdkU3d.getSDKVersion(req.pay_channel);
        req.sessionid = CGlobleConfig.strSessionid;
        req.udid = BrivoRix.Unity3d.SdkU3d.getUdid();
        req.username = Calratec.CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.deviceid = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID");
        req.goodsid = info.productId;//vipcard_30
        req.goodscount = info.productCount;
        req.ordermoney = info.productCurrentPrice;
        // Original and charged money are both the product's current price, and the amount is fixed
        // at 1.
        req.originalmoney = info.productCurrentPrice;
        req.currency = "CNY";
        req.amount = 1;
        req.devname =CGlobleConfig.strDeviceModel ;
        req.channel_gameid = BrivoRix.Unity3d.SdkU3d.getAppChannel();
        req.sn = info.orderId;
        // The receipt from the order info is sent for checking on the server. Nothing is decided
        // locally; the result arrives only through the reply.
        req.receipt_data = info.transactionReceipt;
        Debug.Log("服务器校验：  req.login_channel:   " + req.login_channel + "\nreq.pay_channel:   " + req.pay_channel
            + "\nreq.app_channel:      " + req.app_channel + "\nreq.platform:   " + req.platform + "\nreq.sdk_version:   " + req.sdk_version 
            + "\nreq.udid:   " + req.udid + "\nreq.GoodsId :   " + req.goodsid +"\nreq.receipt_data:  " +req.receipt_data
            + "\nreq.username:  " + req.username + "\nreq.deviceid:  " + req.deviceid + "\nreq.channel_gameid:" + req.channel_gameid);
        var reqId = (int)(ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT);
        CNetWorkManager.GetInstance().SendObject<MapyResultReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 获取webStore订单ID
    /// </summary>
    public void GetPayOrderId(string pid)
    {
        // pid must be numeric, because int.Parse throws FormatException otherwise, before anything
        // is sent. The config order found by that number supplies the price.
        Calratec.COrderData order = ISingleton<COrderConfig>.Instance().GetOrderByItemID(int.Parse(pid));
        Debug.Log("获取订单号");
        pb_message.PayInitReq req = new PayInitReq();
        req.cpid = null;
        req.goods_name = "zuanshi";
        req.ip = CGlobleConfig.strIP;
        req.login_channel = BrivoRix.Unity3d.SdkU3d.getChannel();
        req.pay_channel = ISingleton<CGameOrderManager>.Instance().order_channel_id;

        req.app_channel = req.pay_channel;
        req.platform = BrivoRix.Unity3d.SdkU3d.getPlatform();
        req.price = order.PPrice;
        req.sdk_version = BrivoRix.Unity3d.SdkU3d.getSDKVersion(req.pay_channel);
        req.sessionid = CGlobleConfig.strSessionid;
        req.udid = BrivoRix.Unity3d.SdkU3d.getUdid();
        req.unum = Calratec.CGameData.Instance().GetPlayerDeviceData().UseID.ToString();
        req.username = CGlobleConfig.strAccoundid;
        req.deviceid = BrivoRix.Unity3d.SdkU3d.getPropStr("DEVICE_ID"); ;
        // The product id is sent as the string passed in, with a count of 1 and the config price
        // in both money fields.
        req.goodsid = pid;//vipcard_30
        req.goodscount = 1;
        req.ordermoney = order.PPrice;
        req.originalmoney = order.PPrice;
        req.currency = "CNY";
        req.amount = 1;
        req.devname =CGlobleConfig.strDeviceModel ;
        req.channel_gameid = BrivoRix.Unity3d.SdkU3d.getAppChannel();
        Debug.Log("req.goods_name:" + req.goods_name);
        Debug.Log("req.login_channel:   " + req.login_channel + "\nreq.pay_channel:   " + req.pay_channel
            + "\nreq.platform:   " + req.platform + "\nreq.sdk_version:   " + req.sdk_version + "\nreq.udid:   " + req.udid
            + "\nreq.unum:  " + req.unum + "\nreq.username:  " + req.username + "\nreq.deviceid:  " + req.deviceid + "\nreq.channel_gameid:" + req.channel_gameid);
        var reqId = (int)(ENetWorkCommand.EN_NW_PLAYER_PAY_INIT);
        // The reply goes to OnGetOrderIdHandleEvent, which hands the result to the order manager.
        CNetWorkManager.GetInstance().SendObject<pb_message.PayInitReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// Asks the server for orders that were paid but not delivered, with no request body. The reply
    /// is handled by OnGetNotDeliverOrderID.
    /// </summary>
    public void SendGetNotDeliverOrderID()
    {
        Debug.Log("请求获取没有发货的订单");
        var reqId = (int)(ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT);
        CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }
    #endregion

    /// <summary>
    /// 请求每日挑战的数据完成
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public void SendGetDayTaskData(int id)
    {
        Debug.Log("发送每日任务:" + id);
        // Claims daily task id for the current account, sending both the current and old account
        // ids. The reply only raises EN_DAYTASK_GET_COMPLETE.
        GainTaskReq req = new GainTaskReq();
        req.task_id = id;
        req.account_id = CGameData.Instance().PlayerDeviceData_.Account_id;
        req.old_accountid = CGameData.Instance().PlayerDeviceData_.Old_Account_id;
        var reqId = (int)(ENetWorkCommand.EN_NW_GAIN_TASK);
        CNetWorkManager.GetInstance().SendObject<GainTaskReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 获取商店的限时购买的信息
    /// </summary>
    public void GetShopLimitData()
    {
        Debug.Log("获得限时售卖的物品信息");
        var reqId = (int)(ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM);
        // If the send fails the flow skips to mail; on success the reply handler ends the chain.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetMailData();
        }
    }

    /// <summary>
    /// 请求购买Item
    /// </summary>
    public void BuyShopFood(int type)
    {
        Debug.Log("购买商店的食物");
        BuyFoodReq req = new BuyFoodReq();
        req.account_id = Calratec.CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        // cost_yuanbao is sent as the string 0. FoodType keeps the requested type for the reply,
        // which identifies the purchase only through that saved value.
        req.cost_yuanbao = "0";
        req.type = type;
        FoodType = type;
        req.old_accountid = Calratec.CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.mac_addr = CGlobleConfig.strMACddr;
        // The role level comes from the live crystal data at the moment of the request.
        req.role_level = Calratec.CGameData.Instance().GetCrystalData().Level;
        var reqId = (int)(ENetWorkCommand.EN_NW_SHOP_BUY_FOOD);
        CNetWorkManager.GetInstance().SendObject<BuyFoodReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// Sends only the item id of a flash-sale purchase. A status 0 reply updates that item's
    /// remaining stock in the cached sale.
    /// </summary>
    public void buyShopLimitGoods(int itemid)
    {
        Debug.Log("购买商店的限时物品");
        BuyTimeItemReq req = new BuyTimeItemReq();
        req.item_id = itemid;
        var reqId = (int)(ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM);
        CNetWorkManager.GetInstance().SendObject<BuyTimeItemReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// //向服务器请求签到数据
    /// </summary>
    public void GetDayCheckData()
    {
        Debug.Log("获取每日签到的信息");
        var reqId = (int)(ENetWorkCommand.EN_NW_CHECK_GET_INFO);
        // The send result is not checked, so a failed send leaves no fallback step and no event.
        // This is also the last step of the startup fallback path.
        CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 完成签到
    /// </summary>
    public void SendDoDayCheck()
    {
        var reqId = (int)(ENetWorkCommand.EN_NW_CHECK_DO_CHECK);
        // The reply stores the check-in time and raises EN_DAYCHECK_DO_CHECK_COMPLETE.
        CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 补签
    /// </summary>
    public void SendAddDayCheck()
    {
        var reqId = (int)(ENetWorkCommand.EN_NW_CHECK_ADD_CHECK);
        // The reply stores the check-in time and raises EN_DAYCHEK_ADD_CHECK_COMPLETE.
        CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 请求获取邮件的信息
    /// </summary>
    public void GetMailData()
    {
        Debug.Log("获取邮件的数据");
        var reqId = (int)(ENetWorkCommand.EN_NW_GET_EMAIL);
        // If the send fails the flow falls through to check-in data.
        if (!CNetWorkManager.GetInstance().SendObject<object>(null, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID))
        {
            GetDayCheckData();
        }
    }

    /// <summary>
    /// 领取邮件中的内容
    /// </summary>
    /// <param name="emailid"></param>
    public void GainAppendEmail(int emailid)
    {
        Debug.Log("领取邮件");
        GainEmaiAppendReq req = new GainEmaiAppendReq();
        req.email_id = emailid;
        var reqId = (int)(ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND);
        // A status 0 reply is announced as EN_READ_MAIL_COMPLETE; other statuses stay silent.
        CNetWorkManager.GetInstance().SendObject<GainEmaiAppendReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 读取邮件
    /// </summary>
    /// <param name="emailid"></param>
    public void GetEmailDetails(int emailid)
    {
        Debug.Log("获取邮件的详细信息ID:" + emailid);
        GetEmailReq req = new GetEmailReq();
        req.email_id = emailid;
        var reqId = (int)(ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL);
        // The reply is turned into a CMailData and broadcast, not stored.
        CNetWorkManager.GetInstance().SendObject<GetEmailReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }
    #endregion

    #region 发送玩家行为日志
    /// <summary>
    /// 发送首次激活日志
    /// </summary>
    public void SendActivationLog(Calratec.CActivationLog obj, string CreateTime)
    {
        Debug.Log("发送首次激活日志");
       pb_message.ActivationReq req = new pb_message.ActivationReq();
        // Account ids come from the current device data at send time, and the other fields come
        // from the queued log. CreateTime is the time the log entry was made, not the time it is
        // sent.
        req.account_id = CGameData.Instance().PlayerDeviceData_.Account_id;
        req.old_accountid = CGameData.Instance().PlayerDeviceData_.Old_Account_id;
        req.app_channel = (obj.app_channel);
        req.app_ver = (obj.app_ver);
        req.device_model = (obj.device_model);
        req.ip = (obj.ip);
        req.ipv6 = (obj.ipv6);
        req.mac_addr = (obj.mac_addr);
        // The log's nation value is sent as its string form, as in the other environment logs.
        req.nation = (obj.nation.ToString());
        req.os_name = (obj.os_name);
        req.os_ver = (obj.os_ver);
        req.udid = (obj.udid);
        req.c_time = (CreateTime);
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_INSTALL);
        CNetWorkManager.GetInstance().SendObject<pb_message.ActivationReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送创建角色日志
    /// </summary>
    public void SendCreateAccountLog(Calratec.CCreateAccountLog obj, string CreateTime)
    {
        Debug.Log("发送注册日志");
        pb_message.RegisterReq req = new pb_message.RegisterReq();
        // There are two request shapes. Without the login flag, channel is the string -1 and no
        // time is set. With it, channel comes from the SDK and both time fields carry CreateTime.
        // In both shapes old_account_id repeats account_id and udid comes from CGlobleConfig.
        if (!CGlobleConfig.IsLoginNetEase)
        {
            Debug.Log("游客日志");
            req.account_id = obj.account_id;
            req.app_ver = obj.app_ver;
            req.channel = "-1";
            req.device_model = obj.device_model;
            req.ip = obj.ip;
            req.ipv6 = obj.ipv6;
            req.mac_addr = obj.mac_addr;
            req.nation = obj.nation.ToString();
            req.old_account_id = obj.account_id;
            req.os_name = obj.os_name;
            req.os_ver = obj.os_ver;
            req.udid = CGlobleConfig.strUdid;
        }
        else
        {
            req.account_id = obj.account_id;
            req.old_account_id = obj.account_id;
            req.channel = BrivoRix.Unity3d.SdkU3d.getChannel();
            req.app_ver = obj.app_ver;
            req.device_model = obj.device_model;
            req.ip = obj.ip;
            req.ipv6 = obj.ipv6;
            req.mac_addr = obj.mac_addr;
            req.nation = obj.nation.ToString();
            req.c_time = CreateTime;
            req.create_time = CreateTime;
            req.os_name = obj.os_name;
            req.os_ver = obj.os_ver;
            req.udid = CGlobleConfig.strUdid;
            Debug.Log("渠道日志");
        }
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_ACTIVATION);
        // Sent with -1 in place of the player's UseID.
        CNetWorkManager.GetInstance().SendObject<pb_message.RegisterReq>(req, reqId, (-1));
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="log"></param>
    public void SendLoginRoleLog(Calratec.CLoginRoleLog log, string CreateTime)
    {
        Debug.Log("发送登录日志");
        pb_message.LoginLogReq req = new pb_message.LoginLogReq();
        req.app_ver = log.app_ver;
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
        req.app_channel = log.app_channel;
        req.app_ver = log.app_ver;
        req.device_model = log.device_model;
        req.device_width = log.device_width.ToString();
        req.device_height = log.device_height.ToString();
        req.ip = log.ip;
        req.ipv6 = log.ipv6;
        req.isp = log.isp;
        req.mac_addr = log.mac_addr;
        req.nation = log.nation.ToString();
        req.network = log.network;
        // old_accountid was already set above; this later string form is the value that gets sent.
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.os_name = log.os_name;
        req.os_ver = log.os_ver;
        req.udid = log.udid;
        // The entry's creation time travels as c_time, so a delayed upload still reports when the
        // login happened.
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_USER_LOGIN);
        CNetWorkManager.GetInstance().SendObject<pb_message.LoginLogReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送登出日志
    /// </summary>
    /// <param name="log"></param>
    public void SendLogoutRoleLog(Calratec.CLogoutRoleLog log, string CreateTime)
    {
        Debug.Log("发送登出日志");
        pb_message.LogoutLogReq req = new pb_message.LogoutLogReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
        req.app_ver = log.app_ver;
        req.app_channel = log.app_channel;
        req.device_height = log.device_height.ToString();
        req.device_model = log.device_model;
        req.device_width = log.device_width.ToString();
        req.ip = log.ip;
        req.ipv6 = log.ipv6;
        req.isp = log.isp;
        req.mac_addr = log.mac_addr;
        req.nation = log.nation.ToString();
        req.network = log.network;
        req.os_name = log.os_name;
        req.os_ver = log.os_ver;
        // Level and screen sizes are numbers in the log and strings in the request.
        req.role_level = log.role_level.ToString();
        req.udid = log.udid;
        req.c_time = CreateTime;
        // The hero list string is passed through unchanged from the log.
        req.hero_list = log.hero_list;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_USER_LOGOUT);
        CNetWorkManager.GetInstance().SendObject<pb_message.LogoutLogReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送现金购买日志
    /// </summary>
    /// <param name="log"></param>
    /// <returns></returns>
    public void SendPrepaidLog(Calratec.CPrepaidLog log, string CreateTime)
    {
        Debug.Log("发送现金购买日志");
        pb_message.PrepaidReq req = new pb_message.PrepaidReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.app_channel = log.app_channel;
        req.c_time = CreateTime;
        // The cast to int drops any fractional part of cash.
        req.cash = (int)log.cash;
        req.yuanbao = log.yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;
        req.mac_addr = log.mac_addr;
        req.sn = log.sn;
        req.pay_channel = log.pay_channel;
        // pay_method is fixed at 1. role_level is read from the crystal data when sending, not
        // from the log.
        req.pay_method = 1;
        req.pay_state = log.pay_state;
        req.pay_time = log.pay_time.ToString();
        req.prepaid_detail = log.prepaid_detail;
        req.role_level = CGameData.Instance().GetCrystalData().Level;
        req.win_level = log.winlevel;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_PREPAID_LOG);
        CNetWorkManager.GetInstance().SendObject<pb_message.PrepaidReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送使用钻石日志
    /// </summary>
    /// <param name="log"></param>
    public void SendUseYuanBaoLog(Calratec.CYuanbaoUseLog log, string CreateTime)
    {
        Debug.Log("发送使用钻石日志");
        pb_message.UseYbReq req = new pb_message.UseYbReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.free_yuanbao = log.free_yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;
        req.reason = log.reason;
        req.yuanbao = log.yuanbao;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_USE_YUANBAO);
        CNetWorkManager.GetInstance().SendObject<pb_message.UseYbReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送增加钻石日志
    /// </summary>
    /// <param name="log"></param>
    public void SendGainYuanBaoLog(Calratec.CYuanBaoGainLog log, string CreateTime)
    {
        Debug.Log("发送增加钻石日志");
        pb_message.GainYbReq req = new pb_message.GainYbReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.details = log.details;
        req.free_yuanbao = log.free_yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;
        req.reason = log.reason;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO);
        CNetWorkManager.GetInstance().SendObject<pb_message.GainYbReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送关卡数据日志
    /// </summary>
    /// <param name="log"></param>
    public void SendGuardLog(Calratec.CSceneGuardLog log, string CreateTime)
    {
        Debug.Log("发送关卡数据的日志");
        pb_message.GuardReq req = new pb_message.GuardReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.customs_id = log.customs_id;
        req.customs_star = log.customs_star;
        req.end_state = log.end_state;
        // Extra tasks are copied one by one into the request's own list.
        for (int i = 0; i < log.extra_task.Count; i++)
        {
            req.extra_task.Add(log.extra_task[i]);
        }
        // The request's all_skill_account takes the log's hero_skill_account.
        req.all_skill_account = log.hero_skill_account;
        req.buy_pantao = log.buy_pantao;
        req.duration = log.duration;
        req.heromessage = log.heromessage;
        req.max_harm = log.max_harm;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_GUARD);
        CNetWorkManager.GetInstance().SendObject<pb_message.GuardReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送玩家资源改变日志
    /// </summary>
    /// <param name="log"></param>
    public void SendResourceChangeLog(Calratec.CResourceChangeLog log, string CreateTime)
    {
        Debug.Log("发送玩家资源改变的日志");
        pb_message.ResourceChangeReq req = new pb_message.ResourceChangeReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.reason = log.reason;
        req.details = log.details;
        req.cost_item = log.cost_item;
        req.cost_stamina = log.cost_stamina;
        req.stamina = log.stamina;
        req.get_item = log.get_item;
        req.get_hero = log.get_hero;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE);
        CNetWorkManager.GetInstance().SendObject<pb_message.ResourceChangeReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送成就完成日志
    /// </summary>
    public void SendAchievementCompleteLog(Calratec.CAchievementLog log, string CreateTime)
    {
        Debug.Log("发送成就完成日志");
        pb_message.AchievementReq req = new pb_message.AchievementReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // Achievement id and reward-taken flag are copied from the log, with the entry's creation
        // time.
        req.Achievement_id = log.Achievement_id;
        req.c_time = CreateTime;
        req.is_get = log.is_get;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT);
        CNetWorkManager.GetInstance().SendObject<pb_message.AchievementReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送每日任务完成日志
    /// </summary>
    public void SendDailyTaskCompletLog(Calratec.CDailyTaskLog log, string CreateTime)
    {
        Debug.Log("发送每日任务完成日志");
        pb_message.DailyTaskReq req = new pb_message.DailyTaskReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        req.daily_task_id = log.DailyTask_id;
        // The daily task id and its reward-taken flag come from the log.
        req.is_get = log.is_get;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG);
        CNetWorkManager.GetInstance().SendObject<pb_message.DailyTaskReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送喂食完成日志
    /// </summary>
    /// <param name="log"></param>
    public void SendAddFeedHungryCompleteLog(Calratec.CFeedLog log, string CreateTime)
    {
        Debug.Log("发送喂食完成日志");
        pb_message.FeedReq req = new pb_message.FeedReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // Only the amount added by feeding is sent, with the entry's creation time.
        req.add_baoshi = log.add_baoshi;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_FEED);
        CNetWorkManager.GetInstance().SendObject<pb_message.FeedReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送加水晶点数日志
    /// </summary>
    /// <param name="log"></param>
    public void SendAddCrystalPointLog(Calratec.CAddPointLog log, string CreateTime)
    {
        Debug.Log("发送 加点 日志");
        pb_message.PointReq req = new pb_message.PointReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.point_cost = log.Point_cost;
        req.point_dict = log.Point_dict;
        // Point cost, the point dictionary and the reset value are copied from the log as they
        // stand.
        req.re_point = log.RePoint;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_ADD_POINT);
        CNetWorkManager.GetInstance().SendObject<pb_message.PointReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送抽卡日志
    /// </summary>
    /// <param name="log"></param>
    public void SendDrawCardLog(Calratec.CDrawCardLog log, string CreateTime)
    {
        Debug.Log("发送抽卡的日志");
        pb_message.DrawCardReq req = new pb_message.DrawCardReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        // The draw type is the only detail sent besides ids and time.
        req.type = log.type;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_CARD);
        CNetWorkManager.GetInstance().SendObject<pb_message.DrawCardReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送获取邮件日志
    /// </summary>
    /// <param name="log"></param>
    public void SendGetMailLog(Calratec.CMailDataLog log, string CreateTime)
    {
        Debug.Log("发送获取邮件日志");
        pb_message.MailReq req = new pb_message.MailReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // The mail id from the log identifies which mail was fetched.
        req.email_id = log.Mail_id;
        req.c_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_GET_MAIL);
        CNetWorkManager.GetInstance().SendObject<pb_message.MailReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送唐僧升级日志
    /// </summary>
    /// <param name="log"></param>
    public void SendLevelUpLog(Calratec.CLevelUpLog log, string CreateTime)
    {
        Debug.Log("发送唐僧等级升级的日志");
        pb_message.LevelUpReq req = new pb_message.LevelUpReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        req.baoshi = log.baoshi;
        req.exp = log.exp;
        // Level and point counts use the log's capitalised fields, alongside its baoshi and exp
        // values.
        req.level_num = log.Level_num;
        req.point_num = log.Point_num;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_LEVEL_UP);
        CNetWorkManager.GetInstance().SendObject<pb_message.LevelUpReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 成就详细日志
    /// </summary>
    /// <param name="log"></param>
    public void SendAchievementDetialLog(Calratec.CAchievementDetailLog log, string CreateTime)
    {
        Debug.Log("发送成就详情日志");
        pb_message.AchievementDetailReq req = new pb_message.AchievementDetailReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.build_num = log.build_num;
        req.c_time = CreateTime;
        req.customs_star = log.customs_star;
        req.destory_num = log.destory_num;
        req.detail_style = log.Detail_style;
        req.extra_task = log.extra_task;
        req.free_yuanbao = log.free_yuanbao;
        // group_id is filled from the log's SceneId.
        req.group_id = log.SceneId;
        req.item_num = log.item_num;
        req.killboss_num = log.killboss_num;
        req.killmon_num = log.killmon_num;
        req.levelup_num = log.levelup_num;
        req.sell_num = log.sell_num;
        req.skill_num = log.skill_num;
        req.yuanbao = log.yuanbao;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL);
        CNetWorkManager.GetInstance().SendObject<pb_message.AchievementDetailReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 发送加速器日志
    /// </summary>
    public void SendCheatDataLog()
    {

    }

    /// <summary>
    /// Sends a flash-sale purchase log holding the item id and the entry's creation time.
    /// </summary>
    public void SendLimitBuyLog(Calratec.CLimitBuyLog log, string CreateTime)
    {
        Debug.Log("发送限时购买日志");
        pb_message.SnapUpReq req = new pb_message.SnapUpReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        req.item_id = log.item_id;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_LIMIT_BUY);
        CNetWorkManager.GetInstance().SendObject<pb_message.SnapUpReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// Sends a digestion log with its baoshi and exp values.
    /// </summary>
    public void SendDigestionLog(Calratec.CDigestionLog log, string CreateTime)
    {
        Debug.Log("上传消化日志");
        pb_message.DigestionReq req = new pb_message.DigestionReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.baoshi = log.baoshi;
        req.c_time = CreateTime;
        req.exp = log.exp;
        // Both c_time and log_time carry the entry's creation time.
        req.log_time = CreateTime;
        var reqId = (int)(ENetWorkCommand.EN_NW_LOG_DIGESTION);
        CNetWorkManager.GetInstance().SendObject<pb_message.DigestionReq>(req, reqId, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// Sends an evolution log. Only account ids, hero, item and star go into the request, and no
    /// time field is filled.
    /// </summary>
    public void SendEvenlotionLog(Calratec.CEvolutionLog log, string CreateTime)
    {
        pb_message.EvolutionReq req = new EvolutionReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.hero_id = log.heroid;
        req.item_id = log.itemid;
        req.star = log.star;
        int reqid = (int)ENetWorkCommand.EN_NW_LOG_EVOLUTION;
        // The reply comes to the shared log handler, like every other log upload, which advances
        // the queue on status 0.
        CNetWorkManager.GetInstance().SendObject<EvolutionReq>(req, reqid, Calratec.CGameData.Instance().GetPlayerDeviceData().UseID);
    }
    #endregion
}
