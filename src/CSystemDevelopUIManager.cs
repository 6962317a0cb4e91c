/*
 * Drives a two-tab window for raising the TangSeng character: a feed tab that spends food to
 * restore satiation, and a strengthen tab that spends property points on six attributes or resets
 * them for 100 diamonds. OnEnable wires every button and Messenger event, starts the window
 * animation and requests the "prefab_Crystal" bundle, and OnDisable unwires the same set. Start
 * then fills every panel from CSystemTangSengDataManager.Instance().TangSengData_, and later
 * Messenger events re-run the matching Show* method so the UI follows data changes made elsewhere.
 * When the bundle arrives, OnCrystalComplete builds two 3D models and shows one based on strength.
 * IsComplete_ links the close button and the download callback, so a window closed before the
 * download ends never builds the models.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using LitJson;

/// <summary>
/// Window controller built on CBaseWindow; the public fields are scene references, and the private
/// fields hold the downloaded models and the enabled state of each action button.
/// </summary>
public class CSystemDevelopUIManager : CBaseWindow
{
    public GameObject FeedButton;
    public GameObject StrengButton;
    public GameObject CloseButton;
    public GameObject StrengthTips;
    public GameObject FeedObj;
    public GameObject StrengObj;
    public UILabel LevelLabel;
    public UILabel ExpLabel;
    public UISprite ExpLoadSp;
    public UILabel SatiationLabel;
    public UISprite SatiationLoadSp;
    public Transform HeroStatusObj;
    public UILabel TimeLabel;
    public GameObject TimeDesc2;
    public GameObject[] GoodsList;
    public UILabel GoodsName;
    public UILabel SatiationNumber;
    public UILabel GoodsNumber;
    public GameObject AddPowerButton;
    public GameObject[] SkillList;
    public GameObject SkillInfoTips;
    public GameObject GoodsInfoTips;
    public CTangSengPropertyItem[] PropertyList;
    public GameObject ResetButton;
    public UISprite CurrIcon;
    public UILabel CurrNumber;
    public GameObject NextObj;
    public GameObject UnNextObj;
    public UILabel CurrValue;
    public UILabel NextValue;
    public GameObject[] TowerList;
    public UILabel TipsName;
    public UILabel TipsLabel1;
    public UILabel TipsLabel2;
    public GameObject StrongObj;
    public UILabel PropertyNumber;
    public GameObject StrengAdd;
    public GameObject UnStrongObj;
    public UILabel StrongLevel;
    public GameObject SelectGoods;
    public GameObject SelectElement;

    /// <summary>
    /// The model on show now; it points at either TangSengObj_ or TangSengObj2_, never at a
    /// separate instance.
    /// </summary>
    private GameObject CurTangSengObj = null;
    private GameObject TangSengObj_ = null;
    private GameObject TangSengObj2_ = null;
    /// <summary>
    /// Assets loaded from the bundle; they are freed with DestroyImmediate(..., true), because
    /// Unity needs that flag to destroy assets rather than scene objects.
    /// </summary>
    private Object TangSengPrefab_ = null;
    private Object TangSengPrefab2_ = null;
    private CAction TangSengAction_ = null;
    /// <summary>
    /// Time.time of the last countdown refresh; Update compares it against the current time so the
    /// label is redrawn at most about once per second.
    /// </summary>
    private float fCurTime_;
    /// <summary>
    /// Seconds left until satiation is fully restored, as computed by ShowStrengthTime.
    /// </summary>
    private float CoverTime_;
    /// <summary>
    /// Becomes true when the bundle callback finishes or on the first close click;
    /// OnCrystalComplete reads it to skip building models for a window that is already closing.
    /// </summary>
    private bool IsComplete_;
    /// <summary>
    /// True while the feed tab is selected; the tab handlers use it so only a real tab change plays
    /// a sound and swaps the panels.
    /// </summary>
    private bool isFeedButton_;
    private bool isCanAddPower_; //not enough ,not can press
    /// <summary>
    /// Set by ShowSelectProperty and ShowPropertyAdd; checked both on press, so a disabled button
    /// shows no press feedback, and on click.
    /// </summary>
    private bool isCanAddProperty_;
    private bool isCanResetProperty_;
    /// <summary>
    /// Index into GoodsList and TangSengData_.GoodsList; ShowGoodsInfo positions its selection
    /// marker with this value, so it must be set before that call.
    /// </summary>
    private int ChoseGoodsIndex_;
    /// <summary>
    /// Zero-based attribute index; the data and the logs use index + 1 as the attribute id.
    /// </summary>
    private int ChosePropertyIndex_;

    private void OnEnable()
    {
        // Starts the one-second countdown throttle from the moment the window is enabled.
        fCurTime_ = Time.time;
        IsComplete_ = false;
        isFeedButton_ = true;
        // Feeding stays disabled until ShowGoodsInfo finds the selected food in stock.
        isCanAddPower_ = false;
        ChoseGoodsIndex_ = 0;

        // Skill icons get only press handlers: holding one shows its tooltip and releasing hides
        // it.
        for (int i = 0; i < SkillList.Length; i++)
        {
            UIEventListener.Get(SkillList[i]).onPress += this.OnButtonPress;
        }
       
        UIEventListener.Get(FeedButton).onPress += this.OnButtonPress;
        UIEventListener.Get(StrengButton).onPress += this.OnButtonPress;
        UIEventListener.Get(CloseButton).onPress += this.OnButtonPress;
        UIEventListener.Get(AddPowerButton).onPress += this.OnButtonPress;
        UIEventListener.Get(StrengAdd).onPress += this.OnButtonPress;
        UIEventListener.Get(ResetButton).onPress += this.OnButtonPress;

        // Food slots get only click handlers, which choose the food to feed.
        for (int i = 0; i < GoodsList.Length; i++)
        {
            UIEventListener.Get(GoodsList[i]).onClick += this.OnButtonCallBack;
        }
        UIEventListener.Get(FeedButton).onClick += this.OnButtonCallBack;
        UIEventListener.Get(StrengButton).onClick += this.OnButtonCallBack;
        UIEventListener.Get(CloseButton).onClick += this.OnButtonCallBack;
        UIEventListener.Get(AddPowerButton).onClick += this.OnButtonCallBack;
        UIEventListener.Get(StrengAdd).onClick += this.OnButtonCallBack;
        UIEventListener.Get(ResetButton).onClick += this.OnButtonCallBack;

        // Strength and exp changes both redraw the same level, exp and satiation bars.
        Messenger.AddListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
        Messenger.AddListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_EXP_CHANGE);
        Messenger.AddListener(ShowGoodsListInfo, ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
        Messenger.AddListener(ShowSkill, ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
        Messenger.AddListener(ShowPropertyLevel, ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
        Messenger.AddListener<int>(ShowSelectProperty, ESystemEventType.EN_TANGSENG_SELECT_PROPERTY);
        Messenger.AddListener(OnLevelHandleEvent, ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
        // The newbie guide can trigger a button click directly; the guide callback is routed into
        // the same handler used for real clicks.
        Messenger.AddListener<GameObject>(this.OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

		AnimationStart (false);
        // Requests the character models asynchronously; the window works without them, and
        // OnCrystalComplete fills them in if the download succeeds.
        CDownLoadResources.Instance().AssetBundleDownload("prefab_Crystal", OnCrystalComplete, false);
    }

    /// <summary>
    /// Undoes every subscription made in OnEnable, so handlers do not pile up when the window is
    /// enabled again.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < SkillList.Length; i++)
        {
            UIEventListener.Get(SkillList[i]).onPress -= this.OnButtonPress;
        }

        UIEventListener.Get(FeedButton).onPress -= this.OnButtonPress;
        UIEventListener.Get(StrengButton).onPress -= this.OnButtonPress;
        UIEventListener.Get(CloseButton).onPress -= this.OnButtonPress;
        UIEventListener.Get(AddPowerButton).onPress -= this.OnButtonPress;
        UIEventListener.Get(StrengAdd).onPress -= this.OnButtonPress;
        UIEventListener.Get(ResetButton).onPress -= this.OnButtonPress;

        for (int i = 0; i < GoodsList.Length; i++)
        {
            UIEventListener.Get(GoodsList[i]).onClick -= this.OnButtonCallBack;
        }
        UIEventListener.Get(FeedButton).onClick -= this.OnButtonCallBack;
        UIEventListener.Get(StrengButton).onClick -= this.OnButtonCallBack;
        UIEventListener.Get(CloseButton).onClick -= this.OnButtonCallBack;
        UIEventListener.Get(AddPowerButton).onClick -= this.OnButtonCallBack;
        UIEventListener.Get(StrengAdd).onClick -= this.OnButtonCallBack;
        UIEventListener.Get(ResetButton).onClick -= this.OnButtonCallBack;

        Messenger.RemoveListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
        Messenger.RemoveListener(ShowTangSengInfo, ESystemEventType.EN_TANGSENG_EXP_CHANGE);
        Messenger.RemoveListener(ShowGoodsListInfo, ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
        Messenger.RemoveListener(ShowSkill, ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
        Messenger.RemoveListener(ShowPropertyLevel, ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
        Messenger.RemoveListener<int>(ShowSelectProperty, ESystemEventType.EN_TANGSENG_SELECT_PROPERTY);
        Messenger.RemoveListener(OnLevelHandleEvent, ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
        Messenger.RemoveListener<GameObject>(this.OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

    }

	public override void OnAnimationStartCallBack ()
	{
		base.OnAnimationStartCallBack ();
		// Guide targets are registered only while the newbie guide is unfinished; PropertyList[4]
		// means at least five property items must be assigned.
		if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
		{
			CUIWindowManager.Instance().AddGuideObj("develop_Button",AddPowerButton);
			CUIWindowManager.Instance().AddGuideObj("develop_StrengButton",StrengButton);
			CUIWindowManager.Instance().AddGuideObj("develop_Item5",PropertyList[4].gameObject);
			CUIWindowManager.Instance().AddGuideObj("develop_Streng_Button",StrengAdd);
			CUIWindowManager.Instance().AddGuideObj("develop_CloseButton",CloseButton);
		}
	}

	public override void OnTweenEndCallBack ()
	{
		base.OnTweenEndCallBack ();
		// Once the closing tween ends, the window removes itself through the window manager using
		// its own id.
		CUIWindowManager.Instance().CloseWindow(windowID_,true);
	}


    void Start()
    {
       
        // Data must be initialised before any Show* call below reads TangSengData_.
        CSystemTangSengDataManager.Instance().InitData();

        // Opens on the feed tab: the strengthen button is drawn unselected and its panel hidden.
        KindButtonNormal(StrengButton, StrengObj, "intensify");
        KindButtonPressed(FeedButton, FeedObj, "feed");

        ShowTangSengInfo();
        ShowStrengthTime();
        ShowGoodsListInfo();
        ShowSkill();
        ShowPropertyAdd();
        ShowSelectProperty(0);

        // A level gained while the window was closed is noticed here, because the data keeps the
        // last level the player was shown.
        if (CSystemTangSengDataManager.Instance().TangSengData_.GetLastLevel() != CSystemTangSengDataManager.Instance().TangSengData_.Level)
        {
            OnLevelHandleEvent();
        }
         
    }

    void Update()
    {
        // Every 10th frame, the strengthen-tab hint is kept in step with the unspent point count.
        if (Time.frameCount % 10 == 0)
        {
            CanOpreateSystem();
        }

        // With zero strength the countdown is not refreshed periodically, so the label keeps
        // whatever ShowStrengthTime last wrote.
        if (CSystemTangSengDataManager.Instance().TangSengData_.Strength == 0)
            return;

        // Needs both the 10-frame tick and more than one second since the last refresh.
        if (Time.frameCount % 10 == 0 && Time.time > fCurTime_ + 1)
        {
            fCurTime_ = Time.time;
            ShowStrengthTime();
        }
    }

    void OnButtonPress(GameObject Obj, bool ispress)
    {
        // Disabled action buttons return before CGlobleConfig.OnPressHandleEvent, so they show no
        // press animation.
        if (Obj == AddPowerButton && !isCanAddPower_)
        {
            return;
        }
        else if (Obj == StrengAdd && !isCanAddProperty_)
        {
            return;
        }
        else if (Obj == ResetButton && !isCanResetProperty_)
        {
            return;
        }

        CGlobleConfig.OnPressHandleEvent(Obj, ispress);

        for (int i = 0; i < SkillList.Length; i++)
        {
            if (Obj == SkillList[i])
            {
                if (ispress)
                {
                    // A locked skill's tooltip shows the level that unlocks it; an unlocked one
                    // shows its first description instead. The effect line appears in both.
                    if (!CSystemTangSengDataManager.Instance().TangSengData_.SkillUnlockList[i])
                    {
                        SkillInfoTips.SetActive(true);
                        // Places the tooltip above and slightly left of the pressed skill icon, in
                        // the skill icon's local space.
                        SkillInfoTips.transform.localPosition = SkillList[i].transform.localPosition + new Vector3(-25, 99, 0);
                        SkillInfoTips.transform.FindChild("title").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].strName + "(未开启)";
                        SkillInfoTips.transform.FindChild("desc1").GetComponent<UILabel>().text = "[FFC000]开启条件:[FFFFFF]唐僧等级达到[FF0000]" + CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "[FFFFFF]级";
                        SkillInfoTips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[FFC000]技能效果:[FFFFFF]" + CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].strDesc2;
                    }
                    else
                    {
                        SkillInfoTips.SetActive(true);
                        SkillInfoTips.transform.localPosition = SkillList[i].transform.localPosition + new Vector3(-25, 99, 0);
                        SkillInfoTips.transform.FindChild("title").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].strName;
                        SkillInfoTips.transform.FindChild("desc1").GetComponent<UILabel>().text = "[9FE18E]" + CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].strDesc1;
                        SkillInfoTips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[FFC000]技能效果：[FFFFFF]" + CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].strDesc2;
                    }
                }
                else
                {
                    // Releasing any skill icon hides both tooltips.
                    GoodsInfoTips.SetActive(false);
                    SkillInfoTips.SetActive(false);
                }
            }
        }
    }

    void OnButtonCallBack(GameObject Obj)
    {
        if (Obj == CloseButton)
        {
            CAudioManager.Instance().PlayAudio("button");

            // A second close click, or the first one after the models exist, frees the models and
            // prefabs as well as starting the closing tween.
            if (IsComplete_)
            {
                TweenEnd();
                if (TangSengPrefab_ != null)
                {
                    DestroyImmediate(TangSengPrefab_, true);
                    
                }
                if (TangSengObj_ != null)
                {
                    Destroy(TangSengObj_);
                    
                }
                if (TangSengPrefab2_ != null)
                {
                    DestroyImmediate(TangSengPrefab2_, true);
                    
                }
                if (TangSengObj2_ != null)
                {
                    Destroy(TangSengObj2_);
                    
                }
                if (CurTangSengObj != null)
                {
                    Destroy(CurTangSengObj);
                }
            }
            else
            {
                // First close click before the download finished: the flag makes OnCrystalComplete
                // unload the bundle without building models.
                IsComplete_ = true;
                TweenEnd();
            }
        }
        else if (Obj == FeedButton)
        {
            if (!isFeedButton_)
            {
                CAudioManager.Instance().PlayAudio("button");

                // The model is visible only on the feed tab.
                if (CurTangSengObj != null)
                {
                    CurTangSengObj.SetActive(true);
                    
                }
                KindButtonNormal(StrengButton, StrengObj, "intensify");
                KindButtonPressed(FeedButton, FeedObj, "feed");

                isFeedButton_ = true;
            }

        }
        else if (Obj == StrengButton)
        {
            if (isFeedButton_)
            {
                CAudioManager.Instance().PlayAudio("button");

                if (CurTangSengObj != null)
                {
                    CurTangSengObj.SetActive(false);
                    
                    
                }
                KindButtonNormal(FeedButton, FeedObj, "feed");
                KindButtonPressed(StrengButton, StrengObj, "intensify");

                isFeedButton_ = false;
            }
        }
        else if (Obj == AddPowerButton)
        {
            // Repeats the press-time check, because the newbie guide can send clicks without a
            // press.
            if (!isCanAddPower_)
                return;

            CAudioManager.Instance().PlayAudio("eatting");

            int StrengthOld = CSystemTangSengDataManager.Instance().TangSengData_.Strength;
            // UseGoods returns -1 when satiation is already full, in which case a no-button tip
            // shows and nothing is saved; any value of 1 or more means food was eaten.
            int nStrengthAdd = CSystemTangSengDataManager.Instance().TangSengData_.UseGoods(ChoseGoodsIndex_);
            if (nStrengthAdd == -1)
            {
                CSimpleDialog rSimpleDialogPtr = CDialogManager.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                rSimpleDialogPtr.ShowDialog("饱食度已满.", "提示");
                rSimpleDialogPtr.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                rSimpleDialogPtr.DestoryOnClick(true);
                return;
            }

            if (nStrengthAdd >= 1)
            {
                CSystemTangSengDataManager.Instance().SaveData();
                // If strength was 0 before eating, the dizzy model is swapped for TangSengObj_,
                // which is the one OnCrystalComplete uses when strength is above 0, and its idle
                // animation starts.
                if (StrengthOld == 0 && CurTangSengObj != null && TangSengObj_ != null)
                {
                    CurTangSengObj.SetActive(false);
                    CurTangSengObj = TangSengObj_;
                    CurTangSengObj.SetActive(true);
                    TangSengAction_ = CurTangSengObj.GetComponent<CAction>();
                    ShowTangSengStatus();
                }
            }

        }
        else if (Obj == StrengAdd)
        {
            if (!isCanAddProperty_)
                return;

            CAudioManager.Instance().PlayAudio("button");

            // The log gets a one-entry list with id = selected index + 1 and count 1; for example,
            // adding to the third attribute logs Point_id 3.
            List<CAddPoint> AddPointList = new List<CAddPoint>();
            CAddPoint rAddPoint = new CAddPoint();
            rAddPoint.Point_id = ChosePropertyIndex_ + 1;
            rAddPoint.Point_num = 1;
            AddPointList.Add(rAddPoint);

            CGameData.Instance().GetWriteGameLogMgr().CreateAddPointCompletLog(JsonMapper.ToJson(AddPointList), 1, 0);

            CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[ChosePropertyIndex_] += 1;
            // 15 is passed to SetInfo as the per-attribute cap, the same value ShowPropertyAdd and
            // ShowSelectProperty use.
            PropertyList[ChosePropertyIndex_].SetInfo(ChosePropertyIndex_, CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[ChosePropertyIndex_], 15);
            // Spends the one unspent point that was just assigned.
            CSystemTangSengDataManager.Instance().TangSengData_.DeleteProperty(1);

            // Redraws the items, the reset button state and the selected attribute panel, which
            // also re-checks whether another point can be added.
            ShowPropertyLevel();

            // Persists the changed data, then saves the log and sends it to the server.
            CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());

            CGameData.Instance().SaveWriteGameLogData();
            CNetWorkDataManager.Instance().SendGameLog();

        }
        else if (Obj == ResetButton)
        {
            if (!isCanResetProperty_)
                return;

            CAudioManager.Instance().PlayAudio("button");

            // Resetting only asks for confirmation here; the work happens in
            // OnDialogPropertyClickHandleEvent when the player accepts.
            CSimpleDialog rSimpleDialogPtr = CDialogManager.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            rSimpleDialogPtr.ShowDialog("花费100钻石重置所有属性点", "提示");
            rSimpleDialogPtr.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
            rSimpleDialogPtr.delegate_ = OnDialogPropertyClickHandleEvent;
            rSimpleDialogPtr.DestoryOnClick(true);
        }
        else
        {
            for (int i = 0; i < GoodsList.Length; i++)
            {
                if (Obj == GoodsList[i])
                {
                    CAudioManager.Instance().PlayAudio("button");
                    // Only slot 1 offers a shop trip when empty. Even then control falls through,
                    // so that slot is also selected and its details shown.
                    if (i == 1 && CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].Number == 0)
                    {
                        CSimpleDialog rSimpleDialogPtr = CDialogManager.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                        rSimpleDialogPtr.ShowDialog("食物不足,是否前往商城购买？", "提示");
                        rSimpleDialogPtr.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        rSimpleDialogPtr.delegate_ = OnDialogGoldClickHandleEvent;
                        rSimpleDialogPtr.DestoryOnClick(true);
                    }
                    else if (ChoseGoodsIndex_ == i)
                    {
                        return;
                    }
                    ChoseGoodsIndex_ = i;

                    ShowGoodsInfo(CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i]);
                }
            }
        }
    }

    void OnDialogGoldClickHandleEvent(int index)
    {
        // Index 1 is the accepting button of the double-button dialog; any other index does
        // nothing.
        if (index == 1)
        {
            // Frees the models and prefabs before closing, because this path leaves through the
            // shop and not through the close button.
            if (TangSengPrefab_ != null)
            {
                DestroyImmediate(TangSengPrefab_, true);

            }
            if (TangSengObj_ != null)
            {
                Destroy(TangSengObj_);

            }
            if (TangSengPrefab2_ != null)
            {
                DestroyImmediate(TangSengPrefab2_, true);

            }
            if (TangSengObj2_ != null)
            {
                Destroy(TangSengObj2_);

            }
            if (CurTangSengObj != null)
            {
                Destroy(CurTangSengObj);
            }
            CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEVELOP_PANEL, true);
            // Opens the shop on page 0 for food; OnDialogShopClickHandleEvent below does the same
            // but opens page 2.
            CSystemShopDataManager.Instance().EnterShop(0);
        }
    }

    void OnDialogShopClickHandleEvent(int index)
    {
        if (index == 1)
        {
            if (TangSengPrefab_ != null)
            {
                DestroyImmediate(TangSengPrefab_, true);

            }
            if (TangSengObj_ != null)
            {
                Destroy(TangSengObj_);

            }
            if (TangSengPrefab2_ != null)
            {
                DestroyImmediate(TangSengPrefab2_, true);

            }
            if (TangSengObj2_ != null)
            {
                Destroy(TangSengObj2_);

            }
            if (CurTangSengObj != null)
            {
                Destroy(CurTangSengObj);
            }
            CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_DEVELOP_PANEL, true);
            CSystemShopDataManager.Instance().EnterShop(2);
        }
    }

    void OnDialogPropertyClickHandleEvent(int index)
    {
        if (index == 1)
        {
            // Points are refunded only when the player has at least 100 diamonds; otherwise a
            // dialog offers the shop.
            if (CGameData.Instance().GetAllDiamond() >= 100)
            {
                // Each attribute is logged with its negated count and then zeroed, and sum gathers
                // the total. For example, counts {2, 0, 3, 0, 0, 0} log -2, 0, -3, 0, 0, 0, and
                // AddProperty(5) gives 5 points back.
                int sum = 0;
                List<CAddPoint> AddPointList = new List<CAddPoint>();
                for (int i = 0; i < CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList.Length; i++)
                {
                    CAddPoint rAddPoint = new CAddPoint();
                    rAddPoint.Point_id = i + 1;
                    rAddPoint.Point_num = -CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[i];
                    AddPointList.Add(rAddPoint);

                    sum += CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[i];
                    CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[i] = 0;
                }
                CSystemTangSengDataManager.Instance().TangSengData_.AddProperty(sum);

                // CoustDiamond reports how much of the 100 it booked as RealCoustNum; the usage
                // log records 100 - RealCoustNum next to RealCoustNum.
                int RealCoustNum = CGameData.Instance().CoustDiamond(100);

                CGameData.Instance().GetWriteGameLogMgr().CreateAddPointCompletLog(JsonMapper.ToJson(AddPointList), sum, 1);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("RePoint", 100 - RealCoustNum, RealCoustNum);

                // Both crystal data and player data are written because points and diamonds both
                // changed. No UI refresh happens here, so the redraw relies on the change events.
                CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                CGameDataConfig.Instance().WritePlayerData(CGameData.Instance());

                CGameData.Instance().SaveWriteGameLogData();
                CNetWorkDataManager.Instance().SendGameLog();
            }
            else
            {
                CSimpleDialog rSimpleDialogPtr = CDialogManager.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                rSimpleDialogPtr.ShowDialog("钻石不足,是否前往商城购买？", "提示");
                rSimpleDialogPtr.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                rSimpleDialogPtr.delegate_ = OnDialogShopClickHandleEvent;
                rSimpleDialogPtr.DestoryOnClick(true);
            }
        }
    }

    /// <summary>
    /// Draws a tab button as unselected and hides its panel; name picks the font sprite, so "feed"
    /// gives "texture_font_feed_pressed".
    /// </summary>
    void KindButtonNormal(GameObject obj, GameObject Type, string name)
    {
        UISprite sp = obj.GetComponent<UISprite>();
        UISprite font = obj.transform.FindChild("Name").GetComponent<UISprite>();
        if (sp != null && font != null)
        {
            sp.spriteName = "texture_develop_buttonBG2";
            font.spriteName = "texture_font_" + name + "_pressed";
        }
        Type.SetActive(false);
    }


    /// <summary>
    /// Draws a tab button as selected and shows its panel; the sprites are swapped only when both
    /// the background and the "Name" child sprite exist.
    /// </summary>
    void KindButtonPressed(GameObject obj, GameObject Type, string name)
    {
        UISprite sp = obj.GetComponent<UISprite>();
        UISprite font = obj.transform.FindChild("Name").GetComponent<UISprite>();
        if (sp != null && font != null)
        {
            sp.spriteName = "texture_develop_buttonBG1";
            font.spriteName = "texture_font_" + name;
        }
        Type.SetActive(true);
    }

    void OnCrystalComplete(SAssetResult BundleNode, EDownLoadResult Result)
    {
        // The window is already closing: only release the bundle and build nothing.
        if (IsComplete_)
        {
            if (BundleNode.AssetBundleObj != null && Result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
            {
                BundleNode.AssetBundleObj.Unload(false);
            }
            return;
        }
        if (BundleNode.AssetBundleObj != null && Result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The bundle holds two prefabs named after the bundle with suffixes "_1" and "_2";
            // Unload(false) frees the bundle but keeps the loaded assets.
            TangSengPrefab_ = BundleNode.AssetBundleObj.Load(BundleNode.strName + "_1", typeof(GameObject));
            TangSengPrefab2_ = BundleNode.AssetBundleObj.Load(BundleNode.strName + "_2", typeof(GameObject));
            BundleNode.AssetBundleObj.Unload(false);

            // Both models start hidden under HeroStatusObj at the same local position and a scale
            // of 500, each with a CAction for animation.
            TangSengObj_ = Instantiate(TangSengPrefab_) as GameObject;
            TangSengObj_.SetActive(false);
            TangSengObj_.transform.parent = HeroStatusObj.transform;
            TangSengObj_.transform.localPosition = new Vector3(-520, -725, 0);
            TangSengObj_.transform.localScale = Vector3.one * 500;
            TangSengObj_.AddComponent<CAction>();
            // Puts every descendant on "layer_look"; SetObjSkillLayer changes only children, not
            // the root object.
            SetObjSkillLayer(TangSengObj_.transform, LayerMask.NameToLayer("layer_look"));

            TangSengObj2_ = Instantiate(TangSengPrefab2_) as GameObject;
            TangSengObj2_.SetActive(false);
            TangSengObj2_.transform.parent = HeroStatusObj.transform;
            TangSengObj2_.transform.localPosition = new Vector3(-520, -725, 0);
            TangSengObj2_.transform.localScale = Vector3.one * 500;
            TangSengObj2_.AddComponent<CAction>();
            SetObjSkillLayer(TangSengObj2_.transform, LayerMask.NameToLayer("layer_look"));

            // Chooses the model from the crystal data strength: "_1" when it is above 0, "_2"
            // otherwise.
            if (CGameData.Instance().GetCrystalData().Strength > 0)
            {
                CurTangSengObj = TangSengObj_;
            }
            else
            {
                CurTangSengObj = TangSengObj2_;
            }

            CurTangSengObj.SetActive(true);
            TangSengAction_ = CurTangSengObj.GetComponent<CAction>();
            ShowTangSengStatus();
        }
        // Set even on a failed download, so a later close click takes the full cleanup path.
        IsComplete_ = true;
    }

    void ShowTangSengStatus()
    {
        // Nothing to animate until a model exists and is visible, for example while the strengthen
        // tab hides it.
        if (CurTangSengObj == null || !CurTangSengObj.activeSelf)
        {
            return;
        }

        // Both branches loop; strength above 0 plays idle, zero plays the vertigo animation.
        if (CSystemTangSengDataManager.Instance().TangSengData_.Strength > 0)
        {
            if (TangSengAction_ != null)
            {
                TangSengAction_.Animation_.wrapMode = WrapMode.Loop;
                TangSengAction_.OnIdle(1f);
            }
        }
        else
        {
            if (TangSengAction_ != null)
            {
                TangSengAction_.Animation_.wrapMode = WrapMode.Loop;
                TangSengAction_.OnVertigo(1f);
            }
        }
    }

    /// <summary>
    /// Recursive walk that sets the layer on all descendants of parent, depth first.
    /// </summary>
    void SetObjSkillLayer(Transform parent, int layer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            child.gameObject.layer = layer;
            SetObjSkillLayer(child, layer);
        }
    }

    /// <summary>
    /// 显示恢复饱食倒计时
    /// </summary>
    public void ShowStrengthTime()
    {
        // Adds 300 seconds for each strength unit beyond the first to the data's RecoverTime_. For
        // example, RecoverTime_ 120 and Strength 3 give 120 + 600 = 720, shown as "00:12:00".
        CoverTime_ = CSystemTangSengDataManager.Instance().TangSengData_.RecoverTime_ + 300 * (CSystemTangSengDataManager.Instance().TangSengData_.Strength - 1);
        // At exactly zero the timer is hidden and the other description shows instead.
        if (CoverTime_ == 0)
        {
            TimeLabel.gameObject.SetActive(false);
            TimeDesc2.SetActive(true);
        }
        else
        {
            TimeDesc2.SetActive(false);
            TimeLabel.gameObject.SetActive(true);
            // Splits the seconds into hh:mm:ss; 3725 gives 01, 02 and 05.
            TimeLabel.text = ((int)CoverTime_ / 3600).ToString("00") + ":" + ((int)CoverTime_ / 60 % 60).ToString("00") + ":" + (CoverTime_ % 60).ToString("00");
        }
    }

    /// <summary>
    /// 显示唐僧信息
    /// </summary>
    public void ShowTangSengInfo()
    {
        LevelLabel.text = CSystemTangSengDataManager.Instance().TangSengData_.Level.ToString();
        ExpLabel.text = CSystemTangSengDataManager.Instance().TangSengData_.Exp.ToString() + "/" + CSystemTangSengDataManager.Instance().TangSengData_.GetTemplete().Exp.ToString();
        // Bar fill is current exp over the level template's exp; 30 of 120 gives 0.25.
        ExpLoadSp.fillAmount = (float)CSystemTangSengDataManager.Instance().TangSengData_.Exp / (float)CSystemTangSengDataManager.Instance().TangSengData_.GetTemplete().Exp;

        SatiationLabel.text = CSystemTangSengDataManager.Instance().TangSengData_.Strength.ToString() + "/" + CSystemTangSengDataManager.Instance().TangSengData_.GetTemplete().MaxStrength.ToString();
        // Same ratio for satiation against the template's MaxStrength; 5 of 20 gives 0.25.
        SatiationLoadSp.fillAmount = (float)CSystemTangSengDataManager.Instance().TangSengData_.Strength / (float)CSystemTangSengDataManager.Instance().TangSengData_.GetTemplete().MaxStrength;

    }

    /// <summary>
    /// 显示食物列表数量
    /// </summary>
    public void ShowGoodsListInfo()
    {
        for (int i = 0; i < GoodsList.Length; i++)
        {
            // A slot with stock gets the normal icon, a white count and green satiation text. An
            // empty slot gets the "_0" icon, a red count and grey text.
            if (i < CSystemTangSengDataManager.Instance().TangSengData_.GoodsList.Count && CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].Number > 0)
            {
                GoodsList[i].transform.FindChild("Have/Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].ID;
                GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].Number.ToString();
                GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().color = Color.white;

                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().color = Color.green;
                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().effectColor = new Color32(4, 80, 6, 255);
                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().text = "饱食+" + CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].GetTemplete().Data_;

                GoodsList[i].transform.FindChild("Have").gameObject.SetActive(true);
                GoodsList[i].transform.FindChild("Add").gameObject.SetActive(false);
            }
            else
            {
                GoodsList[i].transform.FindChild("Have/Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].ID + "_0";
                GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].Number.ToString();

                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().color = Color.gray;
                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().effectColor = new Color32(43, 43, 43, 255);
                GoodsList[i].transform.FindChild("SatiationNumber").GetComponent<UILabel>().text = "饱食+" + CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[i].GetTemplete().Data_;

                GoodsList[i].transform.FindChild("Have/Label").GetComponent<UILabel>().color = Color.red;

                GoodsList[i].transform.FindChild("Have").gameObject.SetActive(true);
                // Only slot 1 shows the "Add" marker when empty, matching the shop prompt in
                // OnButtonCallBack.
                GoodsList[i].transform.FindChild("Add").gameObject.SetActive(i == 1);
            }
        }
        if (CSystemTangSengDataManager.Instance().TangSengData_.GoodsList.Count > 0)
        {
            // Keeps the selection in range if the food list shrank, falling back to the first
            // slot.
            if (ChoseGoodsIndex_ >= CSystemTangSengDataManager.Instance().TangSengData_.GoodsList.Count)
                ChoseGoodsIndex_ = 0;

            // Re-running ShowGoodsInfo here updates the feed button's enabled state after every
            // stock change.
            ShowGoodsInfo(CSystemTangSengDataManager.Instance().TangSengData_.GoodsList[ChoseGoodsIndex_]);
        }
    }

    /// <summary>
    /// 显示食物信息
    /// </summary>
    public void ShowGoodsInfo(CGoodsData goodsData)
    {
        // Null input leaves the detail labels, the feed button and the marker as they were.
        if (goodsData != null)
        {
            GoodsName.text = goodsData.GetTemplete().StrName_;
            SatiationNumber.text = "+" + goodsData.GetTemplete().Data_;
            GoodsNumber.text = goodsData.Number.ToString();

            UISprite sp = AddPowerButton.GetComponent<UISprite>();
            UISprite font = AddPowerButton.transform.FindChild("Name").GetComponent<UISprite>();
            if (sp != null && font != null)
            {
                // An empty food greys the feed button to black and blocks both press and click
                // through isCanAddPower_.
                if (goodsData.Number <= 0)
                {
                    isCanAddPower_ = false;
                    sp.color = Color.black;
                    font.color = Color.black;
                }
                else
                {
                    isCanAddPower_ = true;
                    sp.color = Color.white;
                    font.color = Color.white;
                }
            }

            SelectGoods.SetActive(true);
            // Moves the single selection marker under the slot at ChoseGoodsIndex_, not the slot
            // for goodsData, so callers set the index first.
            SelectGoods.transform.parent = GoodsList[ChoseGoodsIndex_].transform;
            SelectGoods.transform.localPosition = Vector3.zero;
            SelectGoods.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 显示技能
    /// </summary>
    void ShowSkill()
    {
        for (int i = 0; i < SkillList.Length; i++)
        {
            // Unlocked skills show their icon and hide the lock; locked ones do the reverse. The
            // icon name is built from the slot, so slot 0 gives "texture_goods_301".
            if (CSystemTangSengDataManager.Instance().TangSengData_.SkillUnlockList[i])
            {
                SkillList[i].transform.FindChild("skill").gameObject.SetActive(true);
                SkillList[i].transform.FindChild("skill/Sprite").GetComponent<UISprite>().spriteName = "texture_goods_30" + (i + 1);

                SkillList[i].transform.FindChild("lock").gameObject.SetActive(false);
                SkillList[i].transform.FindChild("lock/Label").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "级解锁";
            }
            else
            {
                SkillList[i].transform.FindChild("skill").gameObject.SetActive(false);
                SkillList[i].transform.FindChild("skill/Sprite").GetComponent<UISprite>().spriteName = "texture_goods_30" + (i + 1);

                SkillList[i].transform.FindChild("lock").gameObject.SetActive(true);
                SkillList[i].transform.FindChild("lock/Label").GetComponent<UILabel>().text = CSystemTangSengDataManager.Instance().TangSengData_.GetSkillList()[i].NeedLevel + "级解锁";
            }
        }
    }

    public void OnLevelHandleEvent()
    {
        // Saves, redraws the attribute panels, then records the level as seen so Start will not
        // fire this again for the same level, and queues the upgrade popup window.
        CSystemTangSengDataManager.Instance().SaveData();
        ShowPropertyLevel();
        CSystemTangSengDataManager.Instance().TangSengData_.SetLastLevel();
        CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_UPGRADE_PANEL, 0);

    }

    /// <summary>
    /// 显示属性升级信息
    /// </summary>
    public void ShowPropertyLevel()
    {
        // Redraws the level number, the per-attribute counts and the panel for the attribute that
        // is still selected.
        LevelLabel.text = CSystemTangSengDataManager.Instance().TangSengData_.Level.ToString();
        ShowPropertyAdd();
        ShowSelectProperty(ChosePropertyIndex_);
    }

    void ShowPropertyAdd()
    {

        // Each item gets its index, current count and the cap of 15.
        for (int i = 0; i < PropertyList.Length; i++)
        {
            int[] PropertyAddList = CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList;
            PropertyList[i].SetInfo(i, PropertyAddList[i], 15);
        }

        int sum = 0;
        for (int i = 0; i < CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList.Length; i++)
        {
            sum += CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[i];
        }
        // A total of zero means nothing to refund, so the reset button is greyed out and disabled.
        if (sum == 0)
        {
            isCanResetProperty_ = false;
            ResetButton.GetComponent<UISprite>().color = Color.black;
            ResetButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
        }
        else
        {
            isCanResetProperty_ = true;
            ResetButton.GetComponent<UISprite>().color = Color.white;
            ResetButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
        }
    }

    /// <summary>
    /// Selects attribute index and rebuilds the detail panel; also reached through the
    /// EN_TANGSENG_SELECT_PROPERTY event, so index is expected to be within PropertyList.
    /// </summary>
    void ShowSelectProperty(int index)
    {
        ChosePropertyIndex_ = index;

        SelectElement.SetActive(true);
        SelectElement.transform.parent = PropertyList[ChosePropertyIndex_].transform;
        SelectElement.transform.localPosition = new Vector3(0, 1.5f, 0);
        SelectElement.transform.localScale = Vector3.one;

        UILabel Unnext = UnNextObj.GetComponent<UILabel>();

        // The zero-based index is compared with EAttackAttribute values by adding 1, so index 0
        // matches EN_ATTRIBUTE_JIN when that value is 1; if no branch matches, the icon and texts
        // keep their previous values.
        if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_JIN)
        {
            CurrIcon.spriteName = "texture_develop_jin";
            TipsName.text = "金属性英雄";
            TipsLabel1.text = "对木属性妖怪能造成额外伤害";
            TipsLabel2.text = "对水属性妖怪的伤害减少";
            Unnext.text = "金属性已强化至顶级！";
        }

        else if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_MU)
        {
            CurrIcon.spriteName = "texture_develop_mu";
            TipsName.text = "木属性英雄";
            TipsLabel1.text = "对土属性妖怪能造成额外伤害";
            TipsLabel2.text = "对火属性妖怪的伤害减少";
            Unnext.text = "木属性已强化至顶级！";
        }
        else if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_TU)
        {
            CurrIcon.spriteName = "texture_develop_tu";
            TipsName.text = "土属性英雄";
            TipsLabel1.text = "对水属性妖怪能造成额外伤害";
            TipsLabel2.text = "对金属性妖怪的伤害减少";
            Unnext.text = "土属性已强化至顶级！";
        }
        else if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_SHUI)
        {
            CurrIcon.spriteName = "texture_develop_shui";
            TipsName.text = "水属性英雄";
            TipsLabel1.text = "对火属性妖怪能造成额外伤害";
            TipsLabel2.text = "对木属性妖怪的伤害减少";
            Unnext.text = "水属性已强化至顶级！";
        }
        else if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_HUO)
        {
            CurrIcon.spriteName = "texture_develop_huo";
            TipsName.text = "火属性英雄";
            TipsLabel1.text = "对金属性妖怪能造成额外伤害";
            TipsLabel2.text = "对土属性妖怪的伤害减少";
            Unnext.text = "火属性已强化至顶级！";
        }
        else if (index + 1 == (int)EAttackAttribute.EN_ATTRIBUTE_XIAN)
        {
            CurrIcon.spriteName = "texture_develop_xian";
            TipsName.text = "仙属性英雄";
            TipsLabel1.text = "对任何属性妖怪都不会造成额外伤害";
            TipsLabel2.text = "对任何属性妖怪也都不会减少伤害";
            Unnext.text = "仙属性已强化至顶级！";
        }

        int currNum = CSystemTangSengDataManager.Instance().TangSengData_.PropertyAddList[index];
        int MaxNum = CSystemTangSengDataManager.Instance().TangSengData_.GetTemplete().MaxProperty;

        CurrNumber.text = currNum + "/" + MaxNum;

        // Below 15 the current and next bonuses are shown, for example 3 gives "+3%" and "+4%"; at
        // 15 or more only the current value and the maxed-out text appear.
        if (currNum < 15)
        {
            NextObj.SetActive(true);
            UnNextObj.SetActive(false);
            CurrValue.text = "+" + currNum + "%";
            NextValue.text = "+" + (currNum + 1) + "%";
        }
        else
        {
            NextObj.SetActive(false);
            UnNextObj.SetActive(true);
            CurrValue.text = "+" + currNum + "%";
        }
        // The config gives the character level needed to strengthen this attribute at its current
        // count.
        int level = CTangSengTempleteConfig.Instance().GetTangSengLevelByProperty(currNum);

        // Level reached: show the unspent point count, and enable adding only while points remain
        // and the count is under the template's MaxProperty.
        if (level <= CSystemTangSengDataManager.Instance().TangSengData_.Level)
        {//enough
            StrongObj.SetActive(true);
            UnStrongObj.SetActive(false);

            PropertyNumber.text = CSystemTangSengDataManager.Instance().TangSengData_.PropertyCount.ToString();
            if (CSystemTangSengDataManager.Instance().TangSengData_.PropertyCount > 0 && currNum < MaxNum)
            {
                isCanAddProperty_ = true;
                StrengAdd.GetComponent<UISprite>().color = Color.white;
                StrengAdd.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                isCanAddProperty_ = false;
                StrengAdd.GetComponent<UISprite>().color = Color.black;
                StrengAdd.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
            }
        }
        else
        {
            // Level not reached: the add panel is swapped for the required level, and
            // isCanAddProperty_ keeps its previous value.
            StrongObj.SetActive(false);
            UnStrongObj.SetActive(true);
            StrongLevel.text = level.ToString();
        }

        // Towers for this attribute fill the slots in order; slots past the list's end show a
        // lock.
        List<CTowerData> towerList = CSystemTangSengDataManager.Instance().GetTowerList((EAttackAttribute)index + 1);
        for (int i = 0; i < TowerList.Length; i++)
        {
            if (i < towerList.Count)
            {
                TowerList[i].transform.FindChild("lock").gameObject.SetActive(false);
                TowerList[i].transform.FindChild("Icon/Icon").gameObject.SetActive(true);
                TowerList[i].transform.FindChild("Icon/Icon").GetComponent<UISprite>().spriteName = "texture_goods_" + towerList[i].templeteID + "_0";
            }
            else
            {
                TowerList[i].transform.FindChild("lock").gameObject.SetActive(true);
                TowerList[i].transform.FindChild("Icon/Icon").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 是否可以操作唐僧系统
    /// </summary>
    void CanOpreateSystem()
    {
        // The strengthen hint shows whenever the crystal data reports unspent points, whichever
        // tab is open.
        if ( CGameData.Instance().GetCrystalData().PropertyCount != 0)
        {
            StrengthTips.SetActive(true);
        }
        else
        {
            StrengthTips.SetActive(false);
        }
    }
}
