/*
 * Runs the main hub window: a horizontally paged carousel of map scene items, a top bar with
 * diamonds, life and a life-recovery timer, and a row of feature buttons with badge counts.
 * OnEnable loads the main-scene data manager, binds one scene item per map, and subscribes the UI
 * and Messenger handlers; OnDisable removes those handlers, destroys the items and saves. Paging
 * works by drag and release: the last drag delta is stored, and on release its sign moves
 * SceneIndex_ by one, which ScrollPanel turns into a SpringPanel target. The daily check, daily
 * task and mail buttons don't open panels directly; they tag ReadyToPanel_ on the data manager and
 * upload the game log, the upload-complete event fetches data for that tag, and the fetch-complete
 * event opens the panel. IsOpenChildPanel_ on the same manager blocks every button click while it
 * is true.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

/// <summary>
/// Each scene item receives this window through SetInfo as its IChoseSceneItemInterface, and this
/// class implements OnChoseSceneItem below.
/// </summary>
public class CSystemMainSceneUIManager : CBaseWindow, IChoseSceneItemInterface
{
    public GameObject ReturnButton_;
    public GameObject AchievementButton_;
	public GameObject ShopButton_;
	public GameObject MailButton_;
	public GameObject GiftButton_;
    public GameObject RechargeButton_;
    public GameObject NovicesRewardButton_;
    public GameObject TaskButton_;
    public GameObject IllustratedButton_;
	public GameObject DevelopButton_;
    /// <summary>
    /// Shown instead of NovicesRewardTime_ once the novice reward is received;
    /// ShowNovicesRewardTime toggles the pair.
    /// </summary>
    public GameObject NovicesRewardReceive_;
    public UILabel NovicesRewardTime_;
	
	/// <summary>
	/// Holding this button shows RecoverTime_ and releasing hides it, but Update also resets
	/// RecoverTime_ every 30 frames from the current life count.
	/// </summary>
	public GameObject LifePressButton_;
	public GameObject RecoverTime_;
	public GameObject AddDemondButton_;
	public GameObject AddLifeButton_;
	public UILabel DiamondLabel_;
	public UILabel LifeLabel_;
	public UILabel LifeRecoverTimeLabel_;

    public GameObject SrollObj_;
	/// <summary>
	/// Must hold at least as many objects as the data manager's MapList_ has entries, because
	/// OnEnable indexes it up to that count.
	/// </summary>
	public GameObject[] SceneItem_;

    /// <summary>
    /// Filled in page order in OnEnable, so entry i is page i and shows map item ID i + 1;
    /// OnDisable empties it.
    /// </summary>
    private List<CSceneItemManager> SceneList_ = new List<CSceneItemManager>();

	public UIPanel ScrollView_;
	public UIGrid Grid_;
	public UIGrid ButtonGrid_;
	/// <summary>
	/// Found or added on ScrollView_ in OnEnable; ScrollPanel points its target at the selected
	/// page.
	/// </summary>
	private SpringPanel Springpanel_;
	/// <summary>
	/// Width of one page, copied from the grid's cellWidth and used as the step for the spring
	/// target.
	/// </summary>
	private float GuidWidth_; 	

	/// <summary>
	/// Collects frame time so the novice reward countdown is redrawn about once per second.
	/// </summary>
	private float deltatime_;
	/// <summary>
	/// Latest drag delta; Vector2.zero means no drag has happened since the last release.
	/// </summary>
	private Vector2 CurDragPos_ = Vector2.zero;

	/// <summary>
	/// Index of the selected page, kept between 0 and MaxSceneNum_ - 1 by ScrollLeft and
	/// ScrollRight. OnChoseSceneItem sets it straight from an item's index. OnEnable does not reset
	/// it.
	/// </summary>
	private int SceneIndex_;
	private int MaxSceneNum_;
	
    /// <summary>
    /// Time.time of the last life refresh in Update.
    /// </summary>
    private float fCurTime_;

    private bool IsGetDayCheck_ = true;
    private bool IsGetDayTask_ = true;
    private bool IsGetEmail_ = true;

    private GameObject AchievementTips_;
    private GameObject DayCheckTips_;
    private GameObject DayTaskTips_;
    private GameObject TangSengTips_;
    private GameObject IllustratedTips_;
    private GameObject MailTips_;
    private GameObject ShopTips_;
    private GameObject RechargeTips_;

    private string ReadyToPanel = string.Empty;

    /// <summary>
    /// Registers buttons as newbie-guide targets only while the guide is unfinished. Unity calls
    /// Start once, after the first OnEnable.
    /// </summary>
    void Start()
    {
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_TangSengButton", DevelopButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_TaskButton", TaskButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_IllustratedButton", IllustratedButton_);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_AchievementButton", AchievementButton_);
            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.MainScene_TSLevel);
        }
    }

    void OnEnable()
    {
        ShowNovicesRewardTime();
        fCurTime_ = Time.time;

        // Read here because ScrollPanel, called later in this method, needs the page width.
        GuidWidth_ = Grid_.cellWidth;
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        // Keeps the scroll view's panel one depth above this window's own panel.
        ScrollView_.depth = panel.depth + 1;
        
        // Reuses an existing SpringPanel so that enabling the window again does not add a second
        // one.
        Springpanel_ = ScrollView_.gameObject.GetComponent<SpringPanel>();
        if (Springpanel_ == null)
        {
            Springpanel_ = ScrollView_.gameObject.AddComponent<SpringPanel>();
        }		

        RecoverTime_.SetActive(false);
		// InitData must run before MapList_ and processlist_ are read below.
		ISingleton<CSystemMainSceneDataManger>.Instance().InitData();

		// The number of maps sets the number of pages; processlist_ must also have at least this
		// many entries.
		MaxSceneNum_ = ISingleton<CSystemMainSceneDataManger>.Instance().MapList_.Count;
		for (int i = 0; i < MaxSceneNum_; i++)
        {
            GameObject Scene = SceneItem_[i];
            // Each item is named after its page index, such as "0" or "1"; OnPressHandleEvent logs
            // this name.
            Scene.name = i.ToString();
            Scene.SetActive(true);			
            Vector3 vv = Scene.transform.localScale;
            Scene.transform.localScale = vv;			
			
            CSceneItemManager item = Scene.GetComponent<CSceneItemManager>();
            CSceneMedal medal = ISingleton<CSystemMainSceneDataManger>.Instance().processlist_[i];
            // Config map IDs are looked up from 1, so page 0 shows map item ID 1.
            CMapData mapData = ISingleton<CMapConfig>.Instance().GetMapByItemID(i + 1);
            item.SetInfo(this, mapData.ID, mapData.strName, medal.unlock, medal);
            SceneList_.Add(item);
			// Scene items share the drag and press handlers with SrollObj_, so a swipe that starts
			// on an item also pages the carousel.
			UIEventListener.Get(Scene).onDrag += OnDragHandleEvent;
			UIEventListener.Get(Scene).onPress += OnPressHandleEvent;
            if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && i == 0)
            {
                // Only the first page is registered as the guide target "world_0".
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("world_0", Scene);
            }
        }
		// ScrollPanel runs after the loop because it indexes SceneList_ for every page and for
		// SceneIndex_.
		Grid_.Reposition();
		ScrollPanel();

		UIEventListener.Get (SrollObj_).onDrag += OnDragHandleEvent;
		UIEventListener.Get (SrollObj_).onPress += OnPressHandleEvent;
		// Every button routes to the same handler, which decides what to do by comparing the
		// sender with each button field.
		UIEventListener.Get (ReturnButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (AddLifeButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (AddDemondButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (AchievementButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (DevelopButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (TaskButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (IllustratedButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (GiftButton_).onClick += OnButtonClickCallBack;
		UIEventListener.Get (ShopButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(MailButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RechargeButton_).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NovicesRewardButton_).onClick += OnButtonClickCallBack;
        
        UIEventListener.Get (LifePressButton_).onPress += OnLifePressHandleEvent;
	
        Messenger.AddListener(OnRechargeChange, EUIEventType.EN_UI_SHOP_LOTTERYHERO);
        // Guided taps from the newbie guide arrive as a GameObject and go through the same button
        // dispatch as real clicks.
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.AddListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE); 
		Messenger.AddListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);

        // These four completion events drive the tag chain: log upload complete, then data fetch,
        // then panel open.
        Messenger.AddListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
        Messenger.AddListener(OnGetDayCheckDataHandleEvent, ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
        Messenger.AddListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        Messenger.AddListener(OnGetMailDataHandleEvent, ESystemEventType.EN_GET_MAILS_COMPLETE);
        ShowLife();
			ShowDiamond();

        // During the guide, SystemOpenCheck sets each button's visibility by WinLevel. After the
        // guide, only the recharge and novice reward buttons are toggled here.
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            SystemOpenCheck();
        }
        else
        {
            RechargeButton_.SetActive(!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge);
            NovicesRewardButton_.SetActive(!CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward);
            ButtonGrid_.repositionNow = true;
        }
        // Each button needs a child named "Tips", and CanOpreationSystem further expects a "Label"
        // child under each Tips.
        AchievementTips_ = AchievementButton_.transform.FindChild("Tips").gameObject;
        DayCheckTips_ = GiftButton_.transform.FindChild("Tips").gameObject;
        DayTaskTips_ = TaskButton_.transform.FindChild("Tips").gameObject;
        TangSengTips_ = DevelopButton_.transform.FindChild("Tips").gameObject;
        IllustratedTips_ = IllustratedButton_.transform.FindChild("Tips").gameObject;
        MailTips_ = MailButton_.transform.FindChild("Tips").gameObject;
        ShopTips_ = ShopButton_.transform.FindChild("Tips").gameObject;
        RechargeTips_ = RechargeButton_.transform.FindChild("Tips").gameObject;

        // With a network connection, the "GameLog" tag makes OnLogUploadCompleteHandleEvent clear
        // the tag and request mail data. OnGetMailDataHandleEvent then sees an empty tag and
        // returns, so mail data is refreshed without opening the mail panel.
        if (CNetWorkManager.GetInstance().IsHaveNetWork())
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "GameLog";
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
    }

    //开启时判定是否有系统
    private void SystemOpenCheck()
    {
        //唐僧队
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 0)
        {
            // Buttons unlock by WinLevel: develop at 0, task at 4, achievement at 5, illustrated
            // at 6, mail at 7. For example, WinLevel 5 shows develop, task and achievement and
            // hides illustrated and mail.
            DevelopButton_.SetActive(true);
        }
        else
        {
            DevelopButton_.SetActive(false);
        }
        //任务
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 4)
        {
            TaskButton_.SetActive(true);
        }
        else
        {
            TaskButton_.SetActive(false);
        }
        //成就
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 5)
        {
            AchievementButton_.SetActive(true);
        }
        else
        {
            AchievementButton_.SetActive(false);
        }
        //图鉴
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 6)
        {
            IllustratedButton_.SetActive(true);
        }
        else
        {
            IllustratedButton_.SetActive(false);
        }
        //邮箱
        if (CGameData.Instance().GetSceneProgress().WinLevel >= 7)
        {
            MailButton_.SetActive(true);
        }
        else
        {
            MailButton_.SetActive(false);
        }
        //充值
        if (CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
        {
            RechargeButton_.SetActive(false);
            // The grid is repositioned on both branches so that the button row closes the gap left
            // by a hidden button or makes room for a shown one.
            ButtonGrid_.repositionNow = true;
        }
        else
        {
            RechargeButton_.SetActive(true);
            ButtonGrid_.repositionNow = true;
        }
        //新手奖励
        if (CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward)
        {
            NovicesRewardButton_.SetActive(false);
            ButtonGrid_.repositionNow = true;
        }
        else
        {
            NovicesRewardButton_.SetActive(true);
            ButtonGrid_.repositionNow = true;
        }

    }

	void OnApplicationFocus(){
		// Reloads the data manager's state whenever Unity reports a focus change.
		ISingleton<CSystemMainSceneDataManger>.Instance().InitData ();
	}
    
	void OnDisable()
    {
        // Unhooks and destroys each bound scene item, then clears the list so the next OnEnable
        // can rebuild it.
        for (int i = 0; i < SceneList_.Count; i++)
        {
            UIEventListener.Get(SceneList_[i].gameObject).onDrag -= OnDragHandleEvent;
            UIEventListener.Get(SceneList_[i].gameObject).onPress -= OnPressHandleEvent;
            GameObject.Destroy(SceneList_[i].gameObject);
        }
        SceneList_.Clear();

        UIEventListener.Get(SrollObj_).onDrag -= OnDragHandleEvent;
        UIEventListener.Get(SrollObj_).onPress -= OnPressHandleEvent;
        UIEventListener.Get(ReturnButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(AddLifeButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(AddDemondButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(DevelopButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(AchievementButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(TaskButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(IllustratedButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(GiftButton_).onClick -= OnButtonClickCallBack;
		UIEventListener.Get(ShopButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(MailButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RechargeButton_).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NovicesRewardButton_).onClick -= OnButtonClickCallBack;

        UIEventListener.Get (LifePressButton_).onPress -= OnLifePressHandleEvent;

        // Removes every Messenger subscription made in OnEnable, so that enabling the window again
        // does not register the handlers twice.
        Messenger.RemoveListener(OnRechargeChange, EUIEventType.EN_UI_SHOP_LOTTERYHERO);
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK); 
		Messenger.RemoveListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE); 
		Messenger.RemoveListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
        Messenger.RemoveListener(OnLogUploadCompleteHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
        Messenger.RemoveListener(OnGetDayCheckDataHandleEvent, ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
        Messenger.RemoveListener(OnGetDayTaskDataHandleEvent, ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        Messenger.RemoveListener(OnGetMailDataHandleEvent, ESystemEventType.EN_GET_MAILS_COMPLETE);
        // Saves the data manager's state each time the window is disabled.
        ISingleton<CSystemMainSceneDataManger>.Instance().SaveFile();
	}

    //充值成功
    private void OnRechargeChange()
    {
        // Acts only when a recharge has happened and its reward is not yet marked as received. It
        // then marks the reward, writes the shop log and hides the recharge button, so later
        // events of this type do nothing.
        if (!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge && CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
        {
            CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge = true;
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
            RechargeButton_.SetActive(false);
            ButtonGrid_.repositionNow = true;
        }
    }

    void OnDragHandleEvent(GameObject obj, Vector2 pos) 
	{
		// Keeps only the newest delta; only its x sign matters when the press is released.
		CurDragPos_ = pos;
	}

	void OnLifePressHandleEvent(GameObject obj, bool press)
	{
		if (obj == LifePressButton_)
		{
			if (press) 
			{
				RecoverTime_.SetActive(true);
			} 
			else 
			{
				RecoverTime_.SetActive(false);
			}
		} 
	}

	void OnPressHandleEvent(GameObject obj, bool press)
	{
		Logger.i(obj.name+"===="+press);
		// Only the release matters. A press with no drag since the last release returns early, so
		// taps are not treated as swipes.
		if (!press)
		{
			if (CurDragPos_ == Vector2.zero)
			{
				return;
			}
			
			Logger.i(CurDragPos_);
			// A negative x delta moves to the next page and a positive one to the previous page.
			// For example, a last delta of (-12, 3) on page 2 moves to page 3.
			if (CurDragPos_.x < 0)
			{
				ScrollRight();
			}
			else if (CurDragPos_.x > 0)
			{
				ScrollLeft();
			}
			// Cleared so that the next plain tap is not read as a swipe.
			CurDragPos_ = Vector2.zero;
		}
	}
    
    void OnDialogGoldClickHandleEvent(int index)
	{
        // The "yes" choice opens the shop on its role page.
        if (index == (int)DIALOGCLICK.DIALOGCLICK_YESBUTTON)
        {
			ISingleton<CSystemShopDataManager>.Instance().EnterShop((int)SHOPPANELTYPE.SHOP_PANNEL_TYPE_ROLE);
			Debug.Log("进入商城界面");
		}
	}

    void OnBuyLifeClickHandleEvent(int index)
    {
        if (index == (int)DIALOGCLICK.DIALOGCLICK_YESBUTTON)
        {
            // One life costs 20 diamonds. With fewer than 20, a two-button dialog offers the shop
            // through OnDialogGoldClickHandleEvent.
            if (CGameData.Instance().GetAllDiamond() < 20)
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog("钻石不足,是否购买？", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.delegate_ = OnDialogGoldClickHandleEvent;
                dialog.DestoryOnClick(true);
            }
            else
            {
                // The value returned by CoustDiamond and 20 minus that value are both passed to
                // the diamond-usage log below.
                int CostGold = CGameData.Instance().CoustDiamond(20);
                CGameData.Instance().AddLife(1);
                // 日志 体力购买 消耗钻石
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog((int)DEALRESOURCETYPE.DEF_TYPE_CURENCY, string.Empty, "[]", 0, (int)RESOUCETYPE.DEF_CHANGETYPE_ADDVIT, "[]", string.Empty);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", 20 - CostGold, CostGold);
                // Player data is written and the log is saved before the log is sent.
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
        }
    }

    void OnButtonClickCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
		// The button sound plays first. While a child panel is flagged open, every click stops
		// here. This method sets the flag but never clears it.
		if (ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_)
        {
			return;
		}
		if (AddDemondButton_ == (obj)) 
		{
			ISingleton<CSystemShopDataManager>.Instance().EnterShop((int)SHOPPANELTYPE.SHOP_PANNEL_TYPE_ROLE);
		} 
		else if (AddLifeButton_ == (obj))
        {
            // When life is already at CGlobleConfig.maxLifeNum, only a notice is shown and the
            // energy panel and flag are left untouched.
            if (CGameData.Instance().LifeNum >= CGlobleConfig.maxLifeNum)
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog("体力已满.", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog.DestoryOnClick(true);
            }
            else
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ENERGY_PANEL, 0);
            }
        }
		else if (AchievementButton_ == (obj))
		{
			ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow (EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, 0);
		}
		else if (DevelopButton_ == (obj))
		{
			ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow (EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_PANEL, 0);
		}
		else if (TaskButton_ == (obj))
		{
            // Opens nothing yet: the "DayTask" tag plus the log upload lead to the task fetch and
            // then to the panel. Without a network connection, an error dialog is shown instead.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "DayTask";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog Sdialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                Sdialog.ShowDialog("当前没有网络登录,不能进入每日任务!", "提示");
                Sdialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                Sdialog.DestoryOnClick(true);
            }
        }
		else if (IllustratedButton_ == (obj))
		{
			ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
			ISingleton<CUIWindowManager>.Instance().AddShowWindow (EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_ILLUSTRATED_PANEL, 0);
		}
		else if (GiftButton_ == (obj))
		{
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "DayCheck";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog Sdialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                Sdialog.ShowDialog("当前没有网络,不能进行签到!", "提示");
                Sdialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                Sdialog.DestoryOnClick(true);
            }
        }
		else if (ShopButton_ == (obj))
		{
            // Opens the role page when undelivered orders are pending, otherwise the shop's
            // default page.
            if (ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Count > 0)
            {
                ISingleton<CSystemShopDataManager>.Instance().EnterShop((int)SHOPPANELTYPE.SHOP_PANNEL_TYPE_ROLE);
            }
            else
            {
                ISingleton<CSystemShopDataManager>.Instance().EnterShop((int)SHOPPANELTYPE.SHOP_PANNEL_TYPE_NULL);
            }
			
		}
		else if (ReturnButton_ == (obj))
		{
			// Broadcasts the novice-reward end-time event before loading the login window.
			Messenger.Broadcast(EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
			ISingleton<CUIWindowManager>.Instance().DownLoadResources (1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource (EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_LOGIN_PANEL, true, false);
		}
        else if (MailButton_ == obj)
        {
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = "Mail";
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog Sdialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                Sdialog.ShowDialog("当前没有网络登录,不能进入邮件!", "提示");
                Sdialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                Sdialog.DestoryOnClick(true);
            }
        }
        else if (RechargeButton_ == obj)
        {
            // The recharge and novice reward panels open only while their reward is not yet
            // received.
            if (!CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_RECHARGE_PANEL, 0);
            }
        }
        else if (NovicesRewardButton_ == obj)
        {
            if (!CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward)
            {
                ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, 0);
            }
        }
	}
    
	private void ScrollLeft()
	{
		// The sound plays even when the index is already at its limit and nothing moves.
		ISingleton<CAudioManager>.Instance().PlayAudio("smooth");
		if (SceneIndex_ > 0)
		{
			SceneIndex_--;
			ScrollPanel();
		}
	}

	private void ScrollRight()
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("smooth");
		// Stops at the last page, MaxSceneNum_ - 1.
		if (SceneIndex_ < MaxSceneNum_ - 1)
        {
			SceneIndex_++;
			ScrollPanel();
		}
	}

	private void ScrollPanel()
	{
		// The content is offset by whole pages: with SceneIndex_ 2 and a cell width of 400, the
		// target x is -800.
		Springpanel_.target = new Vector3(-SceneIndex_ * GuidWidth_, 0, 0);
		Springpanel_.enabled = true;
		for (int i = 0; i < MaxSceneNum_; i++)
		{
            // All pages shrink to 0.7 and stop animating, then the selected page goes back to full
            // scale and animates.
            SceneList_[i].gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1);
			SceneList_[i].StopAnimation();
		}
        SceneList_[SceneIndex_].gameObject.transform.localScale = new Vector3(1, 1, 1);
        SceneList_[SceneIndex_].StartAnimation();
	}

    void OnChoseDownloadHandleEvent(int index)
    {
        if (index == (int)DIALOGCLICK.DIALOGCLICK_YESBUTTON)
        {
            // The "yes" choice in either download prompt opens the later-download panel.
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
        }
    }

    void OnDialogDownloadResourceHandleEvent(int index)
    {
        if (index == (int)DIALOGCLICK.DIALOGCLICK_YESBUTTON)
        {
            // On a verified network, the download panel opens at once. On other network types, the
            // player is asked to confirm. With no network, a notice is shown, but its "yes" still
            // leads to the download panel.
            if (CGlobleConfig.NetWorkType == (int)NetWorkType.NetWork_VerificationPass)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
            }
            else if (CGlobleConfig.NetWorkType == (int)NetWorkType.NetWork_OtherNetWork)//手机流量
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
                Debug.Log("进入下载");
            }
            else//无网络
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要连接网络才可以更新!", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
                Debug.Log("进入下载");
            }
        }
    }
	
    public void OnChoseSceneItem(int index)
    {
        // A tap on an item that is not selected only pages to it; a second tap on the selected
        // item tries to enter its map.
        if (SceneIndex_ != index)
        {
            SceneIndex_ = index;
			ScrollPanel();
        }
        else
        {
            //场景资源包
            if (index >= (int)ChoseMapType.MapType_ShopView && !CGameData.Instance().IsDownLoadLater) 
            {
                CGlobleConfig.isDownloadOnePackage = false;
                Debug.Log("false");
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要下载[FF0000]场景资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
            }
            //英雄
            else if (index == (int)ChoseMapType.MapType_HeroView && !CGameData.Instance().IsDownLoadTower)
            {
                CGlobleConfig.isDownloadOnePackage = true;
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
            }
            else
            {
                // With the needed packs present, the chosen map ID is stored before the scene
                // window is loaded.
                ISingleton<CSystemChoseSceneDataManager>.Instance().SetChoseSceneId(index);
                ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, true, false);
            }
        }
    }
	
	public void OnDiamondChangeHandleEvent()
	{
		// Refreshes the manager's Diamond_ before the label reads it.
		ISingleton<CSystemMainSceneDataManger>.Instance().GetDiamond();
		ShowDiamond();
	}
	
	private void OnLifeChangeHandleEvent()
	{
		ShowLife();
	}
	
	void Update()
	{
            // Runs every 30 frames, and life is refreshed only when more than one second has
            // passed since fCurTime_. At 60 fps the check runs every 0.5 s, so the life refresh
            // happens about every 1.5 s.
            if (Time.frameCount % 30 == 0)
            {
				if (Time.time > fCurTime_ + 1)
				{
					fCurTime_ = Time.time;
					ISingleton<CSystemMainSceneDataManger>.Instance().UpdateTime();
					ShowLife();
				}
                // Badge counts and the recovery timer's visibility follow the same 30-frame
                // cadence.
                CanOpreationSystem();
				RecoverTime_.SetActive(CGameData.Instance().LifeNum < CGlobleConfig.maxLifeNum);
            }

            // Resetting to 0 discards any overshoot, so the countdown redraws a little less often
            // than once per second.
            if (deltatime_ >= 1)
            {
                deltatime_ = 0;
                ShowNovicesRewardTime();
            }
            deltatime_ += Time.deltaTime;
    }

    void ShowNovicesRewardTime()
    {
        // A received reward shows the received marker; otherwise the countdown text comes from the
        // novice reward manager.
        if (ISingleton<CSystemNovicesRewardDataManager>.Instance().IsReceive)
        {
            NovicesRewardReceive_.SetActive(true);
            NovicesRewardTime_.gameObject.SetActive(false);
        }
        else
        {
            NovicesRewardReceive_.SetActive(false);
            NovicesRewardTime_.gameObject.SetActive(true);

            NovicesRewardTime_.text = ISingleton<CSystemNovicesRewardDataManager>.Instance().TimeShow;
        }
    }

	void ShowDiamond()
	{	
		DiamondLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().Diamond_.ToString();
	}

	void ShowLife()
	{
		// GetLife refreshes LifeNum_ and LifeRecoverTime_ before they are read.
		ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
		// The shown maximum is the literal 5, not CGlobleConfig.maxLifeNum.
		LifeLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_ + "/" + 5;
		// Seconds are formatted as mm:ss; for example, 125 seconds gives 2 minutes and 5 seconds,
		// "02:05".
		LifeRecoverTimeLabel_.text = string.Format("{0:D2}:{1:D2}", 
		  (int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ / 60),
		    (int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ % 60));
    }

    //可开发
    public void CanOpreationSystem()
    {
        //成就
        int Count = CGameData.Instance().GetAchievementCanDevelop();
        // Each badge follows the same rule: a count above zero shows Tips with the number in its
        // Label child, and zero or below hides it.
        if (Count > 0)
        {
            AchievementTips_.SetActive(true);
            AchievementTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            AchievementTips_.SetActive(false);
        }
        //签到
        Count = CGameData.Instance().GetDayCheckCanDevelop();
        if (Count > 0)
        {
            DayCheckTips_.SetActive(true);
            DayCheckTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            DayCheckTips_.SetActive(false);
        }
        //图鉴
        Count = CGameData.Instance().GetTowerListCanDevelop(true);
        if (Count > 0)
        {
            IllustratedTips_.SetActive(true);
            IllustratedTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            IllustratedTips_.SetActive(false);
        }
        //唐僧队
        Count = CGameData.Instance().GetTangSengDevelop();
        if (Count > 0)
        {
            TangSengTips_.SetActive(true);
            TangSengTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            TangSengTips_.SetActive(false);
        }
        //每日任务
        Count = CGameData.Instance().GetDayTaskCanDevelop();
        if (Count > 0)
        {
            DayTaskTips_.SetActive(true);
            DayTaskTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            DayTaskTips_.SetActive(false);
        }
        //邮箱
        Count = CGameData.Instance().GetMailCountCanDevelop();
        if (Count > 0)
        {
            MailTips_.SetActive(true);
            MailTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            MailTips_.SetActive(false);
        }
        //商城
        Count = CGameData.Instance().GetShopCanDevelop();
        if(Count > 0)
        {
            ShopTips_.SetActive(true);
            ShopTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            ShopTips_.SetActive(false);
        }
        //充值
        Count = CGameData.Instance().GetRechargeCanDevelop();
        if(Count > 0)
        {
            RechargeTips_.SetActive(true);
            RechargeTips_.transform.FindChild("Label").GetComponent<UILabel>().text = Count.ToString();
        }
        else
        {
            RechargeTips_.SetActive(false);
        }
    }

    //检查每日签到
    private void OnGetDayCheckDataHandleEvent()
    {
        // The daily check panel opens whenever the fetch completes, whatever the tag was, and the
        // tag is cleared.
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DAYCHECK_PANEL, 0);
    }
    //检查每日任务
    private void OnGetDayTaskDataHandleEvent()
    {
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DAYTASK_PANEL, 0);
    }
    //检查邮箱
    private void OnGetMailDataHandleEvent()
    {
        // Unlike the other fetch handlers, the mail panel opens only when a tag is still set. This
        // is how the "GameLog" path refreshes mail data without opening the panel.
        if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == string.Empty)
        {
            return;
        }
        ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_PANEL, 0);
    }

    //上传日志完成            
    public void OnLogUploadCompleteHandleEvent()
    {
        // Chooses the fetch by the tag set before the log upload. An empty or unknown tag does
        // nothing, and only the "GameLog" branch clears the tag here.
        if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "DayCheck")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetDayCheckData();
        }
        else if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "Mail")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetMailData();
        }
        else if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "DayTask")
        {
            ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData((int)EnumPlayerTaskType.EN_DayTask);
        }
        else if (ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ == "GameLog")
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().ReadyToPanel_ = string.Empty;
            ISingleton<CNetWorkDataManager>.Instance().GetMailData();
        }
    }
}
