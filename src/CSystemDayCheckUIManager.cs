/*
 * Drives the daily check-in window. On enable it loads check-in data, draws one cell per day along
 * with the make-up count and price, and, if today is not yet checked in, tries an automatic
 * check-in request. A paid make-up check-in costs 100 diamonds. Without enough diamonds the player
 * is sent to a purchase flow, and a completed order credits 100 diamonds and retries the make-up
 * request. Server replies arrive as messenger events, and their handlers grant the day's reward,
 * write logs and player data, save, and refresh the view. IsSendRequest_ allows only one request
 * in flight between sending and the matching completion event.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CSystemDayCheckUIManager : CBaseWindow
{
    //按钮
    public GameObject CloseButton_ = null;
    //grid子物体
    public CSystemDayCheckItem[] QianDaoItem_ = null;
    public GameObject AddQianDaoButton_ = null;
    //底部按钮
    public GameObject Retroactive_ = null;
    public GameObject DescInfo_ = null;
    //UILabel
    public UILabel AddQiandaoLable_ = null;
    public UILabel AddQianPriceLabel_ = null;

    /// <summary>
    /// Set just before SendDoDayCheck or SendAddDayCheck and cleared only in the two completion
    /// handlers, so clicks or order callbacks that arrive in between send nothing.
    /// </summary>
    bool IsSendRequest_ = false;
    private void OnEnable()
    {
        // 初始化数据
        ISingleton<CSystemDayCheckDataManager>.Instance().InitData();

        // OnDisable undoes each of these subscriptions one for one, so every enable/disable cycle
        // leaves a single handler per event and reopening the window does not stack them.
        UIEventListener.Get(CloseButton_).onClick += OnButtonCallBack;
        UIEventListener.Get(AddQianDaoButton_).onClick += OnButtonCallBack;
        Messenger.AddListener(OnDoDayCheckHandleEvent, ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
        Messenger.AddListener(OnAddDayCheckHandleEvent, ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
        Messenger.AddListener(OnOrderSignSucceCallBack, ESystemEventType.EN_ORDER_SUCCE_SIGN);
        this.AnimationStart(true);
        ShowButton();
        ShowWeekInfo();
        ShowQianDao();
        //初始化签到
        if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
        {
            // The automatic check-in needs no pending request and a network connection. Because of
            // short-circuit evaluation, AddQianDao is called only when both earlier checks pass,
            // and its result decides whether the request is sent.
            bool IsAddQianDaoSucce = !IsSendRequest_ && CNetWorkManager.GetInstance().IsHaveNetWork() && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao();
            if (IsAddQianDaoSucce)
            {
                IsSendRequest_ = true;
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    ISingleton<CNetWorkDataManager>.Instance().SendDoDayCheck();
                }
            }
            // The cells and label are drawn again from the progress as it stands after the
            // attempt.
            ShowWeekInfo();
            ShowQianDao();
        }
    }
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // Closes this window by its own windowID_ once the base tween-end handling has run.
        ISingleton<CUIWindowManager>.Instance().CloseWindow(this.windowID_, true);
    }
    private void OnDisable()
    {
        UIEventListener.Get(CloseButton_).onClick -= OnButtonCallBack;
        UIEventListener.Get(AddQianDaoButton_).onClick -= OnButtonCallBack;
        Messenger.RemoveListener(OnDoDayCheckHandleEvent, ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
        Messenger.RemoveListener(OnAddDayCheckHandleEvent, ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
        Messenger.RemoveListener(OnOrderSignSucceCallBack, ESystemEventType.EN_ORDER_SUCCE_SIGN);
    }
    //这是补签按钮
    private void ShowButton()
    {
        // With no make-up available, the description is shown and the make-up button hidden.
        // Otherwise only the make-up button is switched on.
        if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.CanAddQianDao())
        {
            DescInfo_.SetActive(true);
            Retroactive_.SetActive(false);
        }
        else
        {
            Retroactive_.SetActive(true);
        }
    }
    //显示周信息
    private void ShowWeekInfo()
    {
        for (int i = 0; i < QianDaoItem_.Length; i++)
        {
            CSystemDayCheckItem QianDaoItem_element = QianDaoItem_[i];
            // Cell i is flagged as checked when i < GetCount and as reached when i < NowDate_. For
            // example, GetCount 3 and NowDate_ 5 mark cells 0-2 checked and reached, cells 3-4
            // reached only, and later cells neither. GoodsdataList_ must hold at least as many
            // entries as QianDaoItem_.
            QianDaoItem_element.SetInfo(i <= (ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1), i <= (ISingleton<CSystemDayCheckDataManager>.Instance().NowDate_ - 1), i, ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[i]);
        }
    }
    //钻石不足，去购买按钮
    private void OnDialogGoldClickHandleEvent(int index)
    {
        // Callback of the two-button dialog built in ShowDialog. Only index 1 opens the shop, on
        // page 2. Any other index does nothing here.
        if (index == 1)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
    }
    private void OnButtonCallBack(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (CloseButton_ == Obj)
        {
            // Progress is saved before the closing tween starts.
            ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
            TweenEnd();
        }
        else if (AddQianDaoButton_ == Obj)
        {
            //该函数中判断是否可补签，因为补签只对穿过天而无补签的玩家开启
            if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
            {
                // A make-up check-in is refused while today's own check-in is missing. The error
                // dialog has no buttons and is destroyed on click.
                CSimpleDialog normalDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                normalDialog.ShowDialog("今天还没签到，请签到!", "提示");
                normalDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                normalDialog.DestoryOnClick(true);
                return;
            }
            // 100 is the make-up price shown by ShowQianDao and deducted by
            // OnAddDayCheckHandleEvent. The request below uses the same pending, network and
            // AddQianDao guards as the automatic check-in.
            if (CGameData.Instance().GetAllDiamond() >= 100)
            {
                if (!IsSendRequest_ && CNetWorkManager.GetInstance().IsHaveNetWork() && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao())
                {
                    IsSendRequest_ = true;
                    ISingleton<CNetWorkDataManager>.Instance().SendAddDayCheck();
                }
            }
            else
            {
                // Without 100 diamonds, OrderPID is set to 4, and then a CGlobleConfig login flag
                // chooses between a confirm dialog and the order panel. OnOrderSignSucceCallBack,
                // subscribed to EN_ORDER_SUCCE_SIGN, adds 100 diamonds and retries the request.
                ISingleton<CGameOrderManager>.instance.OrderPID = 4;
                if (CGlobleConfig.IsLoginNetEase == true)
                {
                    ShowDialog();
                }
                else
                {
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
                }
            }
            // The view is redrawn right after the click, before any server reply arrives.
            ShowWeekInfo();
            ShowQianDao();
        }
    }
    private void ShowDialog()
    {
        CSimpleDialog normalDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        normalDialog.ShowDialog("钻石不足,是否购买？", "提示");
        normalDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        normalDialog.delegate_ = OnDialogGoldClickHandleEvent;
        normalDialog.DestoryOnClick(true);
    }
    //这是补签界面相关
    private void ShowQianDao()
    {
        // GetLeaveCount is called before LeaveCount_ is read. Its return value is not used here.
        ISingleton<CSystemDayCheckDataManager>.Instance().GetLeaveCount();
        AddQiandaoLable_.text = "当前可补签" + ISingleton<CSystemDayCheckDataManager>.Instance().LeaveCount_ + "次";
        // Fixed price text, matching the 100-diamond check and deduction elsewhere in this class.
        AddQianPriceLabel_.text = 100.ToString();
    }
    private void OnDoDayCheckHandleEvent()
    {
        // Clearing the flag first lets a later make-up request go out once this reply has been
        // handled.
        IsSendRequest_ = false;
        // GetCount - 1 picks the reward of the last counted day, so GetCount 4 gives
        // GoodsdataList_[3]. GetCount must be at least 1 here.
        CGoodsData goodsdata = ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1];
        List<CSellGoods> NewGetGoodsList = new List<CSellGoods>();
        // Goods ID 101 is recorded only through a yuanbao gain log tagged WeekLogin with the day
        // count. Every other ID goes into NewGetGoodsList for the resource log.
        if (goodsdata.ID == 101)
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("WeekLogin", ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount.ToString(), goodsdata.Number);
        }
        else
        {
            CSellGoods newGoods = new CSellGoods()
            {
                item_id = goodsdata.ID,
                item_num = goodsdata.Number
            };
            NewGetGoodsList.Add(newGoods);
        }
        // Resource change type 3 logs an empty spent list and the gained list as JSON, keyed by
        // CheckTime_. The make-up handler writes type 4 instead.
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(3, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, JsonMapper.ToJson(new List<CSellGoods>()), 0, 0, JsonMapper.ToJson(NewGetGoodsList), string.Empty);
        // 写入游戏数据
        CGameDataConfig gameDataConfig = ISingleton<CGameDataConfig>.Instance();  // 获取游戏配置数据
        gameDataConfig.WritePlayerData(CGameData.Instance());  // 写入用户数据
        CGameData.Instance().SaveWriteGameLogData();  // 保存游戏日志数据
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        // Today is marked as collected only after the logs and player data are written. The goods
        // manager is then filled and its two tower flags cleared before the goods panel opens.
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.SetTodayIsGet();
        ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(goodsdata.ID, goodsdata.Number);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
        ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
        ShowWeekInfo();
        ShowQianDao();
    }
    //钻石补签得第一个界面
    private void OnAddDayCheckHandleEvent()
    {
        // Completion of a make-up request. The 100 diamonds are charged only here, when the reply
        // arrives, and TodayAddNumber_ counts today's make-ups.
        IsSendRequest_ = false;
        //消耗钻石，保存数据
        int cost_diamond = CGameData.Instance().CoustDiamond(100);
        //保存补签次数
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.TodayAddNumber_++;

        CGoodsData goodsdata = ISingleton<CSystemDayCheckDataManager>.Instance().GoodsdataList_[ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount - 1];
        List<CSellGoods> NewGetGoodsList = new List<CSellGoods>();
        if (goodsdata.ID == 101)
        {
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("BuWeekLogin", ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount.ToString(), goodsdata.Number);
        }
        else
        {
            CSellGoods newGoods = new CSellGoods()
            {
                item_id = goodsdata.ID,
                item_num = goodsdata.Number
            };
            NewGetGoodsList.Add(newGoods);
        }
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(4, ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_, JsonMapper.ToJson(new List<CSellGoods>()), 0, 0, JsonMapper.ToJson(NewGetGoodsList), string.Empty);
        // The use log receives 100 - cost_diamond and cost_diamond, splitting the price by the
        // value CoustDiamond returned. A return of 100 logs 0 and 100.
        CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuWeekLogin", 100 - cost_diamond, cost_diamond);
        // 写入游戏数据
        CGameDataConfig gameDataConfig = ISingleton<CGameDataConfig>.Instance();  // 获取游戏配置数据
        gameDataConfig.WritePlayerData(CGameData.Instance());  // 写入用户数据
        CGameData.Instance().SaveWriteGameLogData();  // 保存游戏日志数据
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

        ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(goodsdata.ID, goodsdata.Number);
        ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
        ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
        ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
        // Only the button state is refreshed, so the make-up button hides once CanAddQianDao
        // returns false.
        ShowButton();
    }
    private void OnOrderSignSucceCallBack()
    {
        // The order's 100 diamonds are credited whether or not the request below is sent. When it
        // is sent, OnAddDayCheckHandleEvent deducts 100 on the reply.
        CGameData.Instance().AddDiamond(100, true);
        if (!IsSendRequest_ && CNetWorkManager.GetInstance().IsHaveNetWork() && ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.AddQianDao())
        {
            IsSendRequest_ = true;
            ISingleton<CNetWorkDataManager>.Instance().SendAddDayCheck();
        }
    }
}
