/*
 * Builds the level-selection screen for the current chapter. It picks one of six item prefabs by
 * chapter, clones it under each LevelList_ anchor, joins neighbouring anchors with scaled and
 * rotated line sprites, and fills each item from the chapter progress and the map config. The
 * first unfinished level gets the ChoseAtIndex_ marker, and the SpringPanel scrolls to it. Diamond
 * and life labels follow broadcast events, and Update refreshes the life timer and the
 * daily-reward badge every thirty frames. One click handler routes the return, life, diamond and
 * daily-reward buttons.
 */
using UnityEngine;

public class CSystemSceneUiManager : CBaseWindow
{
    public GameObject ReturnButton_;
    public GameObject EveryDayRewardButton_;
    public GameObject ItemPrefab_1_;
    public GameObject ItemPrefab_2_;
    public GameObject ItemPrefab_3_;
    public GameObject ItemPrefab_4_;
    public GameObject ItemPrefab_5_;
    public GameObject ItemPrefab_6_;
    public GameObject[] LevelList_;
    public GameObject LifePressButton_;
    public GameObject RecoverTime_;
    public GameObject AddDemondButton_;
    public GameObject AddLifeButton_;
    public GameObject LineItemPrefab_;
    public UILabel DiamondLabel_;
    public UILabel LifeLabel_;
    public UILabel LifeRecoverTimeLabel_;
    public GameObject ChoseAtIndex_;

    /// <summary>
    /// This holds the time of the last life refresh; Update refreshes again only after more than
    /// one second has passed.
    /// </summary>
    private float fCurTime_ = 0;
    private SpringPanel SprintPanel_;
    private UIPanel ScrollView_;
    private GameObject ItemPrefab_;
    private GameObject EveryDayRewardTips_; //每日奖励小红点提示

    void OnEnable()
    {
        //初始化章节数据
        ISingleton<CSystemChoseSceneDataManager>.Instance().InitData();

        ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitData();
        ISingleton<CSystemEveryDayRewardDataManager>.Instance().InitSceneData();

        // SceneId_ is used plus one, so a value of 0 selects ItemPrefab_1_.
        ItemPrefab_ = GetSceneScelectItem(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1);
        // The prefab's grandparent carries the scrolling UIPanel; ShowInfo and Start both depend
        // on it being found here.
        ScrollView_ = ItemPrefab_.transform.parent.parent.gameObject.GetComponent<UIPanel>();
        SprintPanel_ = ScrollView_.gameObject.GetComponent<SpringPanel>();

        // A SpringPanel is added when missing, because ShowInfo sets its target to scroll to the
        // current level.
        if (SprintPanel_ == null)
        {
            SprintPanel_ = ScrollView_.gameObject.AddComponent<SpringPanel>();
        }

        // 展示数据
        ShowInfo();
        ShowDiamond();
        ShowLife();

        //每次进入场景时，开启新手引导
        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
        {
            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Select);
        }

        // 监听事件
        Messenger.AddListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
        Messenger.AddListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
        UIEventListener.Get(ReturnButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(EveryDayRewardButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(AddLifeButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(AddDemondButton_).onClick += OnButtonClickHandleEvent;
        UIEventListener.Get(LifePressButton_).onPress += OnLifePressHandleEvent;

        // The badge is looked up here because Update calls CanOpreationSystem, which shows or
        // hides it.
        EveryDayRewardTips_ = EveryDayRewardButton_.transform.FindChild("Tips").gameObject;
    }

    void OnDisable()
    {
        // 移除监听事件
        Messenger.RemoveListener(OnDiamondChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
        Messenger.RemoveListener(OnLifeChangeHandleEvent, ESystemEventType.EN_LIFE_NUM_CHANGE);
        UIEventListener.Get(ReturnButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(EveryDayRewardButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(AddLifeButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(AddDemondButton_).onClick -= OnButtonClickHandleEvent;
        UIEventListener.Get(LifePressButton_).onPress -= OnLifePressHandleEvent;
    }

    void Start()
    {
        // Start runs after the first OnEnable has set ScrollView_; this keeps the scrolling panel
        // one depth above this window's panel.
        ScrollView_.depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
    }

    // 钻石数量改变
    public void OnDiamondChangeHandleEvent()
    {
        // GetDiamond is called before ShowDiamond, which reads Diamond_ from the same manager.
        ISingleton<CSystemMainSceneDataManger>.Instance().GetDiamond();
        ShowDiamond();
    }

    // 体力数量改变
    private void OnLifeChangeHandleEvent()
    {
        ShowLife();
    }

    /// <summary>
    /// Lays out one item per LevelList_ anchor. SceneProgress_.progress and the map's LevelList_
    /// are indexed by the same i, so both need at least LevelList_.Length entries.
    /// CourrentItemIndex stays -1 until the first level without isCpl is met.
    /// </summary>
    private void ShowInfo()
    {
        int CourrentItemIndex = -1;
        for (int i = 0; i < LevelList_.Length; i++)
        {
            GameObject iItem = Instantiate(ItemPrefab_) as GameObject;
            iItem.SetActive(true);
            iItem.transform.parent = LevelList_[i].transform;
            // The anchor is placed at the configured point for this chapter and level, shifted by
            // (-512, -307); for example, a point at (600, 400) lands at (88, 93).
            LevelList_[i].transform.localPosition = ISingleton<CSystemChoseSceneDataManager>.Instance().SceneListPosition_[ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_][i] + new Vector3(-512, -307, 0);
            iItem.transform.localPosition = new Vector3(0, 0, -1);
            iItem.name = "item";
            iItem.transform.localScale = Vector3.one;

            // Lines join level i-1 to level i, so n anchors give n-1 lines and the first level has
            // none.
            if (i > 0)
            {
                GameObject ikeepGo = Instantiate(LineItemPrefab_) as GameObject;
                ikeepGo.SetActive(true);
                Vector2 theVectorA = LevelList_[i - 1].transform.localPosition;
                Vector2 theVectorB = LevelList_[i].transform.localPosition;
                ikeepGo.transform.parent = LineItemPrefab_.transform.parent;

                //根据进度显示详细
                if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.winlv >= i)
                {
                    ikeepGo.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "texture_Scenelevel_line_cu";
                }
                else
                {
                    ikeepGo.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "texture_Scenelevel_line_xi";
                }

                // This is the angle of the segment from A to B; the line sits at A and is turned
                // toward B. Example: A at (0,0) and B at (330,330) give 45 degrees.
                float angle = Mathf.Atan2((theVectorB.y - theVectorA.y), (theVectorB.x - theVectorA.x)) * Mathf.Rad2Deg;

                ikeepGo.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                ikeepGo.transform.localPosition = theVectorA;
                float distance = Vector2.Distance(theVectorB, theVectorA);
                // A length of 330 maps to scale 1, so the 45-degree example, with a distance of
                // about 466.7, gets an x scale of about 1.414; y keeps the prefab's scale.
                ikeepGo.transform.localScale = new Vector3(distance / 330, LineItemPrefab_.transform.localScale.y, 1);

            }
            //获取item组件
            CLevelItemUiManager item_ = iItem.GetComponent<CLevelItemUiManager>();

            //获取关卡进度表
            Calratec.CLevelProcess sceneProcess = ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.progress[i];
            Calratec.CSceneData theReward = ISingleton<CMapConfig>.Instance().GetMapByItemID(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1).LevelList_[i];
            // The three SetInfo calls differ only in the seventh argument, which is true just for
            // the first unfinished level.
            if (sceneProcess.isCpl)
            {
                item_.SetInfo(
                            sceneProcess.isCpl,
                            sceneProcess.isreward,
                            theReward.SceneType,
                            theReward.SceneMap_.Road.RoadDic.Count,
                            ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1,
                            i,
                            false,
                            sceneProcess.Task,
                            sceneProcess.isGM,
                            theReward.RewardList_);
            }
            else if (CourrentItemIndex == -1)
            {
                CourrentItemIndex = i;
                // The marker is reparented to that item, so it moves with the scrolled content.
                ChoseAtIndex_.transform.parent = item_.transform;
                ChoseAtIndex_.transform.localPosition = Vector3.zero;
                item_.SetInfo(
                            sceneProcess.isCpl,
                            sceneProcess.isreward,
                            theReward.SceneType,
                            theReward.SceneMap_.Road.RoadDic.Count,
                            ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1,
                            i,
                            true,
                            sceneProcess.Task,
                            sceneProcess.isGM,
                            theReward.RewardList_);
            }
            else
            {
                item_.SetInfo(
                            sceneProcess.isCpl,
                            sceneProcess.isreward,
                            theReward.SceneType,
                            theReward.SceneMap_.Road.RoadDic.Count,
                            ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_ + 1,
                            i,
                            false,
                            sceneProcess.Task,
                            sceneProcess.isGM,
                            theReward.RewardList_);
            }

            //新手引导选关,点出关卡信息
            if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
            {
                // While the guide is unfinished, only the first level of chosen scene 0 is
                // registered as the guide target.
                if (Calratec.CGameData.Instance().GetChoseSceneId() == 0 && i == 0)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("scenelevel_1_1", iItem);
                }
            }
        }

        // A value of -1 means every level is complete; the marker is then parked at the first
        // anchor and hidden, and no scroll is set.
        if (CourrentItemIndex == -1)
        {
            ChoseAtIndex_.transform.localPosition = LevelList_[0].transform.localPosition;
            ChoseAtIndex_.transform.gameObject.SetActive(false);
        }
        else
        {
            // This scrolls the current level to x 0; for example, a level at x 600 gives target
            // (-600, 0, 0) and strength 600.
            SprintPanel_.target = new Vector3(-LevelList_[CourrentItemIndex].transform.localPosition.x, 0, 0);
            SprintPanel_.strength = Mathf.Abs(LevelList_[CourrentItemIndex].transform.localPosition.x);
            SprintPanel_.enabled = true;
        }

        // The timer is hidden at start; Update shows it again while life is below maxLifeNum, and
        // the life press handler toggles it.
        RecoverTime_.SetActive(false);

        ISingleton<CSystemMainSceneDataManger>.Instance().InitData();
    }

    void Update()
    {
        // The checks run every thirty frames, and the extra time test limits life refreshes to at
        // most one per second of game time.
        if (Time.frameCount % 30 == 0)
        {
            if (Time.time > fCurTime_ + 1.0f)
            {
                fCurTime_ = Time.time;
                ISingleton<CSystemMainSceneDataManger>.Instance().UpdateTime();
                ShowLife();
            }

            // While life is full, a press that shows the timer is undone at the next thirty-frame
            // check.
            RecoverTime_.SetActive(Calratec.CGameData.Instance().LifeNum < CGlobleConfig.maxLifeNum);

            CanOpreationSystem();
        }
    }

    /// <summary>
    /// 可操作的系统显示提示
    /// </summary>
    public void CanOpreationSystem()
    {
        int count = Calratec.CGameData.Instance().GetEveryDayRewardCanDevelop();
        // A positive count shows the badge with the count as its label; zero or less hides it.
        if (count > 0)
        {
            EveryDayRewardTips_.SetActive(true);
            EveryDayRewardTips_.transform.FindChild("Label").GetComponent<UILabel>().text = count.ToString();
        }
        else
        {
            EveryDayRewardTips_.SetActive(false);
        }
    }

    private void ShowDiamond()
    {
        DiamondLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().Diamond_.ToString();
    }

    private void ShowLife()
    {
        // GetLife is called before LifeNum_ and LifeRecoverTime_ are read from the same manager.
        ISingleton<CSystemMainSceneDataManger>.Instance().GetLife();
        LifeLabel_.text = ISingleton<CSystemMainSceneDataManger>.Instance().LifeNum_.ToString() + "/" + 5;
        // The recovery time is shown as two-digit minutes and seconds; for example, 125 seconds
        // gives "02:05".
        LifeRecoverTimeLabel_.text = ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ / 60.0f)).ToString("D2") + ":" + ((int)(ISingleton<CSystemMainSceneDataManger>.Instance().LifeRecoverTime_ % 60.0f)).ToString("D2");
    }

    private void OnLifePressHandleEvent(GameObject obj, bool press)
    {
        // Only the life button reacts here; pressing shows the recovery timer and releasing hides
        // it.
        if (obj == LifePressButton_)
        {
            if (press == true)
            {
                RecoverTime_.SetActive(true);
            }
            else
            {
                RecoverTime_.SetActive(false);
            }
        }
    }

    private void OnDialogGoldClickHandleEvent(int index)
    {
        // Index 1 opens the shop with argument 2, the same call the diamond button makes.
        if (index == 1)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    /// <param name="index"></param>
    private void OnBuyLifeClickHandleEvent(int index)
    {
        // Buying one life costs 20 diamonds; with fewer than 20, a two-button dialog offers the
        // shop instead.
        if (index == 1)
        {
            // 钻石不足
            if (Calratec.CGameData.Instance().GetAllDiamond() < 20)
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog("钻石不足,是否购买？", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.delegate_ = OnDialogGoldClickHandleEvent;
                dialog.DestoryOnClick(true);
            }
            else
            {
                // Diamonds are spent and the life is added first, so the player data written below
                // already holds both; the log data is then saved and sent.
                int nDiamond = Calratec.CGameData.Instance().CoustDiamond(20);
                Calratec.CGameData.Instance().AddLife(1);
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, string.Empty, "[]", 0, 1, "[]", string.Empty);
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", 20 - nDiamond, nDiamond);

                ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
                Calratec.CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
        }
    }

    // 按钮点击事件
    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        // The click sound plays for every routed button, before the match below.
        ISingleton<CAudioManager>.Instance().PlayAudio("button");

        if (ReturnButton_ == Obj)
        {
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            //选择完章节后返回到大世界
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, true, false);
        }
        else if (AddLifeButton_ == Obj)
        {
            // With full life, only a no-button tip that closes on click appears; otherwise the
            // flag on the main-scene manager is set before the energy panel opens.
            if (Calratec.CGameData.Instance().LifeNum >= CGlobleConfig.maxLifeNum)
            {
                //体力满，不允许购买
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_TIPS);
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
        else if (AddDemondButton_ == Obj)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
        else if (EveryDayRewardButton_ == Obj)
        {
            // Daily rewards open only with a network connection; otherwise an error tip is
            // parented to the UI root.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, 0);
            }
            else
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.ShowDialog("当前没有网络登录,不能领取奖励!", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
                dialog.DestoryOnClick(true);
            }
        }
    }

    private GameObject GetSceneScelectItem(int id)
    {
        // Ids 1 to 6 map to the six prefabs; any other id returns null.
        switch (id)
        {
            case 1: return ItemPrefab_1_;
            case 2: return ItemPrefab_2_;
            case 3: return ItemPrefab_3_;
            case 4: return ItemPrefab_4_;
            case 5: return ItemPrefab_5_;
            case 6: return ItemPrefab_6_;
        }
        return null;
    }
}
