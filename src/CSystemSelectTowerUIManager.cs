/*
 * Drives the stage-preparation window. On enable it loads the stage data from the select-tower
 * data manager and downloads the small map texture. When the map arrives, it fills in the level
 * label, the task rows, the owned-hero list and the slot row. Picks travel through Messenger
 * events: this window animates each pick into a slot and redraws the slots from the data manager's
 * MustTowerList and SelectTowerList. IsComplete blocks input while the map or a hero model is
 * loading, and IsScroll_ blocks clicks once the stamina animation starts. Starting a battle runs
 * download, stamina and hero-count checks, then a scroll animation whose end closes the window and
 * hands the chosen heroes to the game scene control.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
public class CSystemSelectTowerUIManager : CBaseWindow {

    #region 场景信息
    //关于场景信息数据
    public GameObject InfoObj;
    public UILabel LevelNumber;
    public UISprite SceneType;

    /// <summary>
    /// Texture loaded from the map bundle in CompleteCallBack and shown through SmallMapTexture in
    /// SetSceneLevelShow.
    /// </summary>
    private Texture2D SmallMap;
    public UITexture SmallMapTexture;
    //关于防御塔信息数据

    public UIToggle TowerBtn;
    public UIToggle TaskBtn;
    public CTowerInfoManager TowerInfo;
    public GameObject TaskInfo;
    
    /// <summary>
    /// One clone of TowerItem per owned hero, built in SetTowerShow; OnDisable destroys and clears
    /// them so reopening the window builds a fresh list instead of adding to the old one.
    /// </summary>
    private List<GameObject> TowerObjList = new List<GameObject>();

    /// <summary>
    /// Preview model of the highlighted hero; its name is set to the template's PrefabName_ so
    /// InitTowerInfo can tell whether the shown model already matches the selection and skip a
    /// reload.
    /// </summary>
    private GameObject ModelObj;
    /// <summary>
    /// Prefab loaded from the hero bundle, kept so ReleaseAssets can destroy it as an asset and let
    /// Resources.UnloadUnusedAssets reclaim it.
    /// </summary>
    private Object ModelPrefab;

    /// <summary>
    /// Template of the highlighted owned hero, set by SetSelectTowerInfo and read by InitTowerInfo
    /// and OnModelInit.
    /// </summary>
    private CTowerTemplete SelectTower;

    /// <summary>
    /// True while the hero-info tab is showing; SetSelectTowerInfo refreshes the info panel only in
    /// that state.
    /// </summary>
    private bool isTowerInfo;
    /// <summary>
    /// False while a hero model download is in flight; input handlers and InitTowerInfo return
    /// early until OnModelInit sets it back to true, which it does on success and failure alike.
    /// </summary>
    private bool IsComplete;
    

    /// <summary>
    /// Indexed in step with SceneData_.TaskList_ and LevelProcess.Task, so all three must cover the
    /// same task positions.
    /// </summary>
    public CTaskItemManager[] TaskItem;

    /// <summary>
    /// True only when every LevelProcess.Task flag is set; computed in SetTaskInfoShow and read in
    /// CompleteCallBack.
    /// </summary>
    private bool isTaskComplete;
    #endregion

    //关于防御塔选择部分数据
    public GameObject TowerPanel;
    public GameObject TowerItem;
    /// <summary>
    /// Slot row: the first MaxTower slots are open and the rest locked; required heroes fill the
    /// front, chosen heroes follow.
    /// </summary>
    public CSelectTowerItemManager[] SelectTowerItem;
    /// <summary>
    /// Shown only on random-hero stages; it gets press handling for its tooltip and no click
    /// action.
    /// </summary>
    public GameObject LevelModel;

    public GameObject StartBattleButton;
    public GameObject RecommendtButton;
    /// <summary>
    /// Mirrors the start button's dark or white state; only SetStartButton writes it, and while it
    /// is true, presses and clicks on the start button do nothing.
    /// </summary>
    private bool isStartDisable_;
    public GameObject LifeObj_;

    public GameObject CloseButton;

    public UIGrid TowerGrid;
    /// <summary>
    /// A single tooltip object that OnPressHandleEvent re-parents under whichever slot or
    /// LevelModel is pressed.
    /// </summary>
    public GameObject Tips;
    public UIPanel LifePanel;
    //当前选择关卡标志信息
    public GameObject SelectedFlag;
    /// <summary>
    /// One instance of SelectedFlag per enable, moved under the currently highlighted hero item.
    /// </summary>
    private GameObject SelectedFlag_;
    
    /// <summary>
    /// Blocks a second recommend click until OnPositionFinished sets it back to true after a pick
    /// animation; a click that starts no pick leaves it true.
    /// </summary>
    private bool IsRecommendt = true;

    private CSceneData SceneData_;

    /// <summary>
    /// Its target is reset to zero on every enable so the hero list springs back to its start
    /// position.
    /// </summary>
    private SpringPanel SpringPanelTop;

    /// <summary>
    /// Per-task completion flags and the completed state of this level, fetched in SetTaskInfoShow.
    /// </summary>
    private CLevelProcess LevelProcess;

    /// <summary>
    /// Last clicked button, kept so OnTweenEndCallBack knows whether the closing tween came from
    /// the start button or the close button.
    /// </summary>
    private GameObject SelectButton_;

    /// <summary>
    /// Runs once after the first OnEnable. The depths stack the hero grid, the stamina panel and
    /// the tooltip above the window: with a window depth of 10 they become 11, 12 and 13, so the
    /// tooltip draws over everything else.
    /// </summary>
    void Start()
    {
        //设置面板层级
        TowerGrid.transform.parent.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        LifePanel.depth = gameObject.GetComponent<UIPanel>().depth + 2;
        Tips.GetComponent<UIPanel>().depth = LifePanel.depth + 1;

        // Auto-selects any already-built hero item whose ID is in OldTowerList.
        if (SceneData_ != null)
        {
            //默认选择英雄
            SetSelectTower();
            
        }

    }

    /// <summary>
    /// Order matters here: InitData must run before GetSceneData, and SelectedFlag_ must exist
    /// before SetTowerShow calls SetSelectTowerInfo.
    /// </summary>
    void OnEnable()
    {
        IsComplete = true;
        //载入场景数据
        ISingleton<CSystemSelectTowerDataManager>.Instance().InitData();
        SceneData_ = ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData();
        SelectedFlag_ = Instantiate(SelectedFlag) as GameObject;

        SpringPanelTop = TowerPanel.GetComponent<SpringPanel>();
        if (SpringPanelTop == null)
        {
            SpringPanelTop = TowerPanel.AddComponent<SpringPanel>();
        }
        SpringPanelTop.target = Vector3.zero;
        SpringPanelTop.enabled = true;

        // All three branches use the bundle name built from the scene and level numbers; with
        // scene number 2 and level number 3 it ends in "_2_3". Only stages with SceneID 1 and
        // Level up to 10 pass false as the third argument; for example, level 11 of scene 1 takes
        // the two-argument call.
        if (SceneData_.SceneID > 1)
        {
            CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneNumber() + "_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelNumber(), CompleteCallBack);
        }
        else
        {
            if (SceneData_.Level <= 10)
            {
                CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneNumber() + "_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelNumber(), CompleteCallBack, false);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneNumber() + "_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelNumber(), CompleteCallBack);
            }
        }
        //接收新手引导点击回调
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        // These Messenger hooks, together with the newbie-guide click hook above, must be removed
        // in OnDisable with the same signatures and event types, or handlers pile up on every
        // reopen.
        Messenger.AddListener(UpdateSelectedTower, EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);
        Messenger.AddListener<GameObject>(ReceiveSelectedTower, EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED);
        Messenger.AddListener<int, GameObject>(SetSelectTowerInfo, EUIEventType.EN_UI_SELECTTOWER_TOWERINFO);

        

        // Press handlers give button feedback and show tooltips, and click handlers perform the
        // actions. LevelModel and the slots get only press handlers, and the two tabs get only
        // click handlers.
        UIEventListener.Get(StartBattleButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(RecommendtButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(CloseButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(LevelModel).onPress += OnPressHandleEvent;
        for (int i = 0; i < SelectTowerItem.Length; i++)
        {
            UIEventListener.Get(SelectTowerItem[i].gameObject).onPress += OnPressHandleEvent;
        }

        UIEventListener.Get(TowerBtn.gameObject).onClick += OnButtonClickCallBack;
        UIEventListener.Get(TaskBtn.gameObject).onClick += OnButtonClickCallBack;
        UIEventListener.Get(StartBattleButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RecommendtButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

        AnimationStart(false);

    }

    /// <summary>
    /// Tears down what OnEnable set up. It also clears the shared selection lists in the data
    /// manager, so the next opening starts with no picks.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < TowerObjList.Count; i++)
        {
            Destroy(TowerObjList[i]);
        }

        TowerObjList.Clear();
        ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList.Clear();
        ISingleton<CSystemSelectTowerDataManager>.Instance().MustTowerList.Clear();
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener(UpdateSelectedTower, EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);
        Messenger.RemoveListener<GameObject>(ReceiveSelectedTower, EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED);
        Messenger.RemoveListener<int, GameObject>(SetSelectTowerInfo, EUIEventType.EN_UI_SELECTTOWER_TOWERINFO);

        UIEventListener.Get(StartBattleButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(RecommendtButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(CloseButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(LevelModel).onPress -= OnPressHandleEvent;

        for (int i = 0; i < SelectTowerItem.Length; i++)
        {
            UIEventListener.Get(SelectTowerItem[i].gameObject).onPress -= OnPressHandleEvent;
        }

        UIEventListener.Get(TowerBtn.gameObject).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TaskBtn.gameObject).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(StartBattleButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RecommendtButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;


        ReleaseAssets();
    }

    /// <summary>
    /// Builds the whole screen once the map bundle arrives; on a failed download nothing is built.
    /// SetTaskInfoShow must run first because it fetches LevelProcess and sets isTaskComplete,
    /// which the final check needs. The start button starts disabled until SetSelectedShow, via
    /// UpdateSelectedTower, decides its state.
    /// </summary>
    void CompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj !=null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
           SmallMap= obj.AssetBundleObj.Load("Texture_SceneMap_Small_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneNumber() + "_" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelNumber(), typeof(Texture2D)) as Texture2D;
            // Unload(false) frees the bundle but keeps the texture already loaded from it.
            obj.AssetBundleObj.Unload(false);
            if (SceneData_ != null)
            {
                //关卡信息设置
                SetSceneLevelShow();
                //任务信息设置
                SetTaskInfoShow();

                SetPanelShow();
                //按钮设置
                SetStartButton(-1);
                //防御塔信息设置
                SetTowerShow();

                SetSelectedShow();

                if (LevelProcess != null)
                {
                    // Equivalent to !isCpl || isTaskComplete: a completed level with any
                    // outstanding task stays on the task tab, and every other case opens the hero
                    // tab.
                    if (!LevelProcess.isCpl || (LevelProcess.isCpl && isTaskComplete))
                    {
                        SetTowerInfoShow();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Registers the window's guide targets under fixed keys, then starts the select-tower guide,
    /// but only while the newbie guide is unfinished.
    /// </summary>
    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();
        //新手引导部分

        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("selecttower_Task", InfoObj);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("selecttower_SceneType", SceneType.gameObject);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("selecttower_TowerAndTaskBtn", TaskBtn.gameObject);
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("selecttower_StartButton", StartBattleButton);

            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SelectTower_Choice);
        }
    }

    /// <summary>
    /// For each built item listed in OldTowerList, this sets isCanSelectTower to true before a
    /// simulated click so the item's own handler accepts the pick, and marks the item as an old
    /// tower.
    /// </summary>
    void SetSelectTower()
    {


        for (int i = 0; i < TowerObjList.Count; i++)
        {
            CTowerItemManager itemManager = TowerObjList[i].GetComponent<CTowerItemManager>();


            //默认分配一个旧的训练
            if (ISingleton<CSystemSelectTowerDataManager>.Instance().OldTowerList.Contains(itemManager.TowerID))
            {
                ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower = true;
                itemManager.IsOldTower = true;
                itemManager.OnButtonClickCallBack(itemManager.gameObject);
            }

        }
    }

    /// <summary>
    /// 设置关卡信息
    /// </summary>
    void SetSceneLevelShow()
    {
        //关卡编号
        LevelNumber.text = ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneNumber() + "-" + ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelNumber();

        //地图背景
        SmallMapTexture.mainTexture = SmallMap;
        
        //关卡类型
        if (SceneData_.SceneType == ESceneType.EN_SCENE_NORMAL)
        {
            // MakePixelPerfect resizes the sprite to its native size; a scene type outside these
            // three leaves the previous sprite in place.
            SceneType.spriteName = "texture_selecttower_Normal";
            SceneType.MakePixelPerfect();
        }
        else if (SceneData_.SceneType == ESceneType.EN_SCENE_FORTMODE)
        {
            SceneType.spriteName = "texture_selecttower_Fortmode";
            SceneType.MakePixelPerfect();
        }
        else if (SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
        {
            SceneType.spriteName = "texture_selecttower_Limittime";
            SceneType.MakePixelPerfect();
        }
       
    }

  

    /// <summary>
    /// Switches to the task tab and hides the model, then fills each task row and counts finished
    /// tasks. For example, flags {true, false, true} give 2 of 3, so isTaskComplete is false. A
    /// null TaskItem entry is skipped and not counted, which also leaves isTaskComplete false.
    /// </summary>
    void SetTaskInfoShow()
    {
        TowerBtn.value = false;
        TaskBtn.value = true;

        isTowerInfo = false;

        TaskInfo.SetActive(true);
        TowerInfo.gameObject.SetActive(false);

        if (ModelObj != null)
        {
            ModelObj.SetActive(false);
        }
        LevelProcess = ISingleton<CSystemSelectTowerDataManager>.Instance().GetLevelProcess();
        if (LevelProcess != null)
        {
            int index = 0;
            for (int i = 0; i < SceneData_.TaskList_.Count; i++)
            {
                if (TaskItem[i] != null)
                {
                    TaskItem[i].SetTaskInfo(SceneData_.TaskList_[i].Desc, SceneData_.TaskList_[i].Type, SceneData_.TaskList_[i].GetDiamond_, SceneData_.TaskList_[i].TaskData1_, LevelProcess.Task[i]);
                    if (LevelProcess.Task[i])
                    {
                        index++;
                    }
                }
            }
            if (index == LevelProcess.Task.Length)
            {
                isTaskComplete = true;
            }
            else
            {
                isTaskComplete = false;
            }
        }
    }

    /// <summary>
    /// Switches to the hero tab and reloads the info panel and model for SelectTower.
    /// </summary>
    void SetTowerInfoShow()
    {
        TowerBtn.value = true;
        TaskBtn.value = false;

        isTowerInfo = true;

        TaskInfo.SetActive(false);
        TowerInfo.gameObject.SetActive(true);

        if (ModelObj != null)
        {
            ModelObj.SetActive(true);
        }

        InitTowerInfo();
    }


    /// <summary>
    /// 设置跟面板信息
    /// </summary>
    void SetPanelShow()
    {

        if (SceneData_.isRandomTower)
        {
            LevelModel.SetActive(true);
        }
        else
        {
            LevelModel.SetActive(false);
        }
    }
    /// <summary>
    /// -1 darkens the button and its Name child and disables it, and 1 restores white and enables
    /// it; any other value changes nothing.
    /// </summary>
    void SetStartButton(int type)
    {
        if (type == -1)//Disable
        {

            StartBattleButton.GetComponent<UISprite>().color = Color.black;
            StartBattleButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
            isStartDisable_ = true;
        }
        else if (type == 1)//Enable
        {
            StartBattleButton.GetComponent<UISprite>().color = Color.white;
            StartBattleButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
            isStartDisable_ = false;
        }
    }

    /// <summary>
    /// Builds one item per owned hero ID, named as the ID padded to two digits (3 becomes "03", 12
    /// stays "12"). Hero 1 gets the highlight flag and loads its template. A required list whose
    /// first entry is 0 counts as having no required heroes.
    /// </summary>
    void SetTowerShow()
    {
        List<int> list = CGameData.Instance().GetHaveTowerList();
        if (list != null)
        {
            Transform parent = TowerItem.transform.parent;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject clone = Instantiate(TowerItem) as GameObject;
                clone.name = list[i].ToString().PadLeft(2, '0');
                clone.SetActive(true);
                clone.transform.parent = parent;
                clone.transform.localScale = Vector3.one;
				if(!TowerObjList.Contains(clone))
				{
					TowerObjList.Add(clone);
				}
                if (list[i]== 1)
                {
                    SetSelectTowerInfo(list[i], clone);
                }

                CTowerItemManager itemManager = clone.GetComponent<CTowerItemManager>();
                if (itemManager != null)
                {
                    if (SceneData_.MustTowerList_.Count > 0 && SceneData_.MustTowerList_[0] != 0)
                    {
                        // The last SetTowerInfo call wins: with required heroes {5, 9}, ID 9 gets
                        // false and then true, and ID 7 gets false twice.
                        for (int j = 0; j < SceneData_.MustTowerList_.Count; j++)
                        {
                            if (SceneData_.MustTowerList_[j] == list[i])
                            {
                                itemManager.SetTowerInfo(list[i], true);
                                break;
                            }
                            else
                            {
                                itemManager.SetTowerInfo(list[i],false);
                            }
                        }
                        
                       
                    }
                    else
                    {
                        itemManager.SetTowerInfo(list[i], false);
                    }
                }

                //为新手引导协助员提供回调信息
                if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && i == 0)
                {
                    ISingleton<CUIWindowManager>.Instance().AddGuideObj("selecttower_1", clone);
                }
            }

            // Runs once after all clones are parented so the grid lays them out in one pass.
            TowerGrid.Reposition();
        }
    }

    /// <summary>
    /// Opens the slots below MaxTower and locks the rest; with MaxTower 3 and five slots, slots 0–2
    /// are open and 3–4 locked. Then it copies the required heroes into the data manager while
    /// isSelectedOver reports false, and redraws the slots.
    /// </summary>
    void SetSelectedShow()
    {

        for (int i = 0; i < SelectTowerItem.Length; i++)
        {
            if (i < SceneData_.MaxTower)
            {
                SelectTowerItem[i].SetSelectInfo(false);
            }
            else
            {
                SelectTowerItem[i].SetSelectInfo(true);
            }
        }

        //方便给当前必须选择的英雄赋值
        if (SceneData_.MustTowerList_.Count > 0 && SceneData_.MustTowerList_[0] != 0)
        {
            for (int i = 0; i < SceneData_.MustTowerList_.Count; i++)
            {
                if (!ISingleton<CSystemSelectTowerDataManager>.Instance().isSelectedOver())
                {
                    ISingleton<CSystemSelectTowerDataManager>.Instance().MustTowerList.Add(SceneData_.MustTowerList_[i]);
                }
            }
            
        }

        UpdateSelectedTower();
    }

  


    /// <summary>
    /// 获取当前选择的英雄
    /// </summary>
    /// <param name="obj"></param>
    void ReceiveSelectedTower(GameObject obj)
    {
        if (obj != null)
        {
            // Slot of the newest pick, so the data manager must already count it: with 3 heroes
            // selected, the copy flies to slot 2.
            int pos = ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerNum() - 1;

            Vector3 vec=Vector3.zero;

           
            // Creates the flying copy. Setting transform.parent keeps the world position, so
            // placing the copy at the item and then re-parenting it under the root Panel gives its
            // start point in Panel space.
            GameObject target = Instantiate(obj) as GameObject;

            target.transform.parent = obj.transform;
            target.transform.localPosition = obj.transform.localPosition;

            target.transform.parent = ISingleton<CUIWindowManager>.Instance().uiRoot_.transform.FindChild("Panel").transform;
            target.transform.localScale = Vector3.one;
            target.GetComponent<UISprite>().color = Color.white;

            // A throwaway copy of the slot's Tower, moved the same way, gives the destination in
            // the same Panel space; it is destroyed as soon as the position is read.
            GameObject clone = Instantiate(SelectTowerItem[pos].Tower.gameObject) as GameObject;

            clone.transform.parent = SelectTowerItem[pos].Tower.transform.parent;
            clone.transform.localPosition = SelectTowerItem[pos].Tower.transform.localPosition;
            
            

            clone.transform.parent = ISingleton<CUIWindowManager>.Instance().uiRoot_.transform.FindChild("Panel").transform;
            clone.transform.localScale = Vector3.one;
            vec = clone.transform.localPosition;
            Destroy(clone);

            // A 0.4 s ease-out tween from the item to the slot; OnPositionFinished runs when it
            // ends.
            TweenPosition tp = target.AddComponent<TweenPosition>();

            if (tp != null)
            {
                tp.from = target.transform.localPosition;

                tp.to = vec;

                tp.method = UITweener.Method.EaseOut;
                tp.style = UITweener.Style.Once;

                tp.duration = 0.4f;
                tp.delay = 0;

                tp.enabled = true;

                EventDelegate.Add(tp.onFinished, OnPositionFinished);
            }
        }

    }

    /// <summary>
    /// UITweener.current is the tween that just finished, so this destroys the flying copy. It then
    /// allows picks again, redraws the slots and re-enables the recommend button.
    /// </summary>
    void OnPositionFinished()
    {
        ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower = true;
        Destroy(UITweener.current.gameObject);
        UpdateSelectedTower();

        IsRecommendt = true;
    }

    /// <summary>
    /// The total is required plus chosen heroes. Random stages need exactly MaxTower, and other
    /// stages need at least one: with MaxTower 4, one required and two chosen, a random stage stays
    /// disabled (3 ≠ 4) while a normal stage is enabled.
    /// </summary>
    void UpdateSelectedTower()
    {
        int mustTowerNum = ISingleton<CSystemSelectTowerDataManager>.Instance().MustTowerList.Count;
        int selectTowerNum = ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList.Count;
        int towerNum = mustTowerNum + selectTowerNum;
        if (towerNum > 0)
        {
            //判断是否满足开始条件
            if (SceneData_.isRandomTower)
            {
                if (towerNum == SceneData_.MaxTower)
                {
                    SetStartButton(1);
                }
                else
                {
                    SetStartButton(-1);
                }
            }
            else
            {
                SetStartButton(1);
            }
            
        }
        else
        {
            SetStartButton(-1);
        }

        // Required heroes are drawn at the front, flagged true, but only when there are some and
        // fewer than MaxTower.
        if (mustTowerNum > 0 && mustTowerNum < SceneData_.MaxTower)
        {
            for (int i = 0; i < mustTowerNum; i++)
            {
                SelectTowerItem[i].SetTowerInfo(ISingleton<CSystemSelectTowerDataManager>.Instance().MustTowerList[i],true);
            }
        }
        for (int i = 0; i < selectTowerNum; i++)
        {
            SelectTowerItem[i + mustTowerNum].SetTowerInfo(ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList[i],false);
        }

        // Clears the open slots past the last filled one: with MaxTower 4 and a total of 2, slots
        // 2 and 3 are cleared. Slots past MaxTower stay locked from SetSelectedShow.
        for (int i = towerNum; i < SceneData_.MaxTower; i++)
        {
            SelectTowerItem[i].SetSelectInfo(false);       
        }
    }

    /// <summary>
    /// Moves the single highlight flag under the given item and resets its local transform so it
    /// sits centred at the item's scale. It then looks up the template by ID and refreshes the info
    /// panel only while the hero tab is showing.
    /// </summary>
    void SetSelectTowerInfo(int id,GameObject obj)
    {
        //设置选择框
       
            SelectedFlag_.transform.parent = obj.transform;
            SelectedFlag_.transform.localPosition = Vector3.zero;
            SelectedFlag_.transform.localScale = Vector3.one;
            SelectedFlag_.gameObject.SetActive(true);

            SelectTower = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(id);
        

        if (isTowerInfo)
        {
            InitTowerInfo();
        }

    }

  

    /// <summary>
    /// Does nothing while a model is loading. It fills the info panel, then releases and reloads
    /// the model only when none exists or its name differs from the template's PrefabName_.
    /// IsComplete is cleared before the download so input waits for OnModelInit.
    /// </summary>
    void InitTowerInfo()
    {
        if (!IsComplete)
        {
            return;
        }
        TowerInfo.IntiInfo(SelectTower);

        //模型信息

        if (ModelObj == null || ((ModelObj != null) && (ModelObj.name != SelectTower.PrefabName_)))
        {
            ReleaseAssets();
            IsComplete = false;
            // The same ID test as in OnModelInit and the start-button download check; the heroes
            // it picks load from the downloaded hero pack.
            if (SelectTower.ID_ > 4 && SelectTower.ID_ != 6 && SelectTower.ID_ != 8 && SelectTower.ID_ != 19 && SelectTower.ID_ != 20 && SelectTower.ID_ != 14 && SelectTower.ID_ != 16)
            {
                CDownLoadResources.Instance().AssetBundleDownload(SelectTower.PrefabName_, OnModelInit, true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(SelectTower.PrefabName_, OnModelInit, false);
            }
        }
    }

    /// <summary>
    /// Yes on the too-few-heroes dialog spends one stamina and runs the stamina animation, which
    /// ends by closing the window and starting the battle.
    /// </summary>
    void OnDialogClickHandleEvent(int index)
    {
        if (index == (int)EDialogResult.EN_DIALOG_RESULT_YES)
        {
            CGameData.Instance().UserLife(1);
            ScrollLifeObj();
        }
    }

    void OnDialogGoldClickHandleEvent(int index)
    {
        if (index == (int)EDialogResult.EN_DIALOG_RESULT_YES)
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
            Debug.Log("进入商城界面");
        }
    }

    /// <summary>
    /// Needs at least 20 diamonds: 19 offers the shop instead. With 20, it spends 20, adds one
    /// stamina and uses one, so stamina ends where it started, and then the battle starts.
    /// </summary>
    void OnBuyLifeClickHandleEvent(int index)
    {
        if (index == (int)EDialogResult.EN_DIALOG_RESULT_YES)
        {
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
                CGameData.Instance().CoustDiamond(20);
                CGameData.Instance().AddLife(1);
                CGameData.Instance().UserLife(1);
                ISingleton<CAudioManager>.Instance().PlayBackgroundAudio(string.Empty);
                ScrollLifeObj();
            }
        }
    }

    /// <summary>
    /// Runs when the closing tween ends and acts on the button that started it. On random stages
    /// the scene control gets a one-entry list {0} as SelectTowerList_ and the picked heroes as
    /// RandomTowerList_; otherwise it gets the picked heroes directly. The active window closes
    /// before StartGame runs.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        if (SelectButton_ == StartBattleButton)
        {
            if (SceneData_.isRandomTower)
            {
                List<int> list = new List<int>();
                list.Add(0);
                ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = list;
                 ISingleton<CGameSceneControl>.Instance().RandomTowerList_ =  ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerList();
            }
            else
            {
                ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerList();
            }
           
            //设置当前战斗关卡信息
            if (SceneData_ != null)
            {
                ISingleton<CGameSceneControl>.Instance().SceneData_ = SceneData_;
                ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
                ISingleton<CGameSceneControl>.Instance().StartGame();
                
				
            }
           
        }
        else if (SelectButton_ == CloseButton)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true);
        }
    }

    /// <summary>
    /// Ignores presses while loading. A disabled start button gets no press feedback, and the early
    /// return also skips the tooltip code below.
    /// </summary>
    void OnPressHandleEvent(GameObject obj, bool press)
    {
        if (!IsComplete)
        {
            return;
        }

        if (obj == StartBattleButton)
        {
            if (isStartDisable_)
            {
                return;
            }
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
        else
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }

        #region Tips
        for (int i = 0; i < SelectTowerItem.Length; i++)
        {
            if (obj == SelectTowerItem[i].gameObject)
            {
                if (press)
                {
                    // Open slots show no tooltip; only locked slots do.
                    if (i < SceneData_.MaxTower)
                    {
                        return;
                    }
                    Tips.SetActive(true);

                    Tips.transform.parent = SelectTowerItem[i].transform;
                    Tips.transform.localPosition = new Vector3(-55, 80f, 0);
                    Tips.transform.localScale = Vector3.one;
                    Tips.transform.FindChild("title").gameObject.SetActive(false);
                    Tips.transform.FindChild("desc1").gameObject.SetActive(false);
                    Tips.transform.FindChild("desc2").gameObject.SetActive(true);
                    // The unlock level shown is i + 2^(i−1): slot 3 gives 3 + 4 = 7, slot 4 gives
                    // 4 + 8 = 12, and slot 1 gives 1 + 1 = 2.
                    Tips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[97f096]关卡" + (i + System.Math.Pow(2, (double)(i - 1))) + "[-] 开启";
                    Tips.transform.FindChild("Bg").GetComponent<UISprite>().width = 165;
                }
                else
                {
                    Tips.SetActive(false);
                }
            }
        }

        // The LevelModel tooltip shows title and desc1 instead of desc2, on a wider background.
        if (obj == LevelModel)
        {
            if (press)
            {
                Tips.SetActive(true);

                Tips.transform.parent = LevelModel.transform;
                Tips.transform.localPosition = new Vector3(-95, 80f, 0);
                Tips.transform.localScale = Vector3.one;
                Tips.transform.FindChild("title").gameObject.SetActive(true);
                Tips.transform.FindChild("desc1").gameObject.SetActive(true);
                Tips.transform.FindChild("desc2").gameObject.SetActive(false);
                Tips.transform.FindChild("Bg").GetComponent<UISprite>().width = 245;
            }
            else
            {
                Tips.SetActive(false);
            }
        }

        #endregion

    }

    /// <summary>
    /// Compares the dialog result with the literal 1 rather than EDialogResult, and opens the
    /// later-download panel on a match.
    /// </summary>
    void OnChoseDownloadHandleEvent(int index)
    {
        if (index == 1)
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL,0);
        }
    }

    /// <summary>
    /// Yes opens the download panel directly when NetWorkType is 1; 0 first shows the mobile-data
    /// warning, and any other value shows the needs-network message. Both of those dialogs route to
    /// OnChoseDownloadHandleEvent.
    /// </summary>
    void OnDialogDownloadResourceHandleEvent(int index)
    {
        if (index == (int)EDialogResult.EN_DIALOG_RESULT_YES)
        {
            if (CGlobleConfig.NetWorkType == 1)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL,0);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要连接网络才可以更新!", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }

    /// <summary>
    /// Ignored while loading or once the stamina scroll has begun. For the start button, the checks
    /// run in order: disabled button, hero pack, scene pack, stamina, hero count. The first check
    /// that fails shows a dialog and stops the start.
    /// </summary>
    void OnButtonClickCallBack(GameObject obj)
    {
        if (!IsComplete || IsScroll_)
        {
            return;
        }

        SelectButton_ = obj;
       
        if (SelectButton_ == StartBattleButton)
        {
            if (isStartDisable_)
            {
                return;
            }

            if (CGameData.Instance().IsDownLoadTower == false)
            {
                // The first chosen ID outside the set shared with InitTowerInfo asks for the hero
                // pack; isDownloadOnePackage is true here and false for the scene pack.
                for (int i = 0; i < ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList.Count; i++)
                {
                    int id = ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList[i];
                    if (id > 4 && id != 6 && id != 8 && id != 19 && id != 20 && id != 14 && id != 16)
                    {
                        CGlobleConfig.isDownloadOnePackage = true;
                        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                        return;
                    }
                }
                
               
            }
            // Only stages with SceneID above 2 ask for the scene pack.
            if (CGameData.Instance().IsDownLoadLater == false && SceneData_.SceneID>2)
            {
                CGlobleConfig.isDownloadOnePackage = false;
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要下载[FF0000]场景资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                return;
            }

            // With stamina left, a short team asks for confirmation first; a full team spends one
            // stamina, plays the start sound and begins the scroll. With no stamina left, it
            // offers to buy some.
            if (CGameData.Instance().LifeNum > 0)
            {
                if (ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerNum() < SceneData_.MaxTower)
                {//防御塔个数不足，出发提示信息
                    CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                    dialog.ShowDialog("出战英雄个数不足" + SceneData_.MaxTower + "个,是否继续?", "提示");
                    dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                    dialog.delegate_ = OnDialogClickHandleEvent;
                }
                else
                {
                    CGameData.Instance().UserLife(1);
                    ISingleton<CAudioManager>.Instance().PlayAudio("start");
                    ISingleton<CAudioManager>.Instance().PlayBackgroundAudio(string.Empty);
                    ScrollLifeObj();

                }
            }
            else
            {//发出提示信息
                CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(this.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("体力不足，要花费20钻石购买1格体力吗？", "提示");
                dialog.delegate_ = OnBuyLifeClickHandleEvent;
            }
        }
        else if (SelectButton_ == CloseButton)
        {
            // Releases the model, then runs the closing tween, whose end calls OnTweenEndCallBack
            // to close this window.
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            ReleaseAssets();
            TweenEnd();
        }
        else if (SelectButton_ == TaskBtn.gameObject)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            if (isTowerInfo)
            {
                SetTaskInfoShow();
            }
        }
        else if (SelectButton_ == TowerBtn.gameObject)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            if (!isTowerInfo)
            {
                SetTowerInfoShow();
            }
        }
        else if (SelectButton_ == RecommendtButton)
        {
            // Runs the recommendation at most once per pick animation; OnPositionFinished
            // re-enables it, and it is enabled again at once when no pick started (no recommended
            // hero owned beside the required ones, or the team already full).
            if (!IsRecommendt)
            {
                return;
            }
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            IsRecommendt = false;
            SetRecommendtTower();
            if (ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower)
            {
                IsRecommendt = true;
            }
        }
    }

    /// <summary>
    /// Called by name through eventReceiver and callWhenFinished when the stamina tween ends. It
    /// releases the model and runs the closing tween, which reaches the start branch of
    /// OnTweenEndCallBack, then pauses the background audio.
    /// </summary>
    void OnScrollLifeHandleEvent()
    {
        ReleaseAssets();
        TweenEnd();
        ISingleton<CAudioManager>.Instance().SetBackgroundPause();
        LifeObj_.SetActive(false);
    }

    /// <summary>
    /// Set at the first scroll; from then on it stops further scrolls and every click in
    /// OnButtonClickCallBack.
    /// </summary>
    bool IsScroll_;
    void ScrollLifeObj()
    {
        if (!IsScroll_)
        {
            IsScroll_ = true;
        }
        else
        {
            return;
        }       
        LifeObj_.SetActive(true);
        // Moves the stamina icon from (−145, 41) to (−240, −500) over one second; from is set
        // explicitly so the tween always starts at the same point.
        TweenPosition tp = TweenPosition.Begin(LifeObj_, 1.0f, new Vector3(-240f, -500f, 0));
        tp.from = new Vector3(-145f, 41f, 0f);

        tp.to = new Vector3(-240f, -500, 0);

        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "OnScrollLifeHandleEvent";
        tp.PlayForward();

    }

    /// <summary>
    /// Loads the SkinName_3_ prefab, names the instance after PrefabName_ for the match test in
    /// InitTowerInfo, and places it under TowerInfo at scale 250. It loops idle when the clip
    /// exists and moves the children to layer_look. A missing prefab retries the download only when
    /// IsDownLoadTower is true; every other failure re-enables input without a model.
    /// </summary>
    void OnModelInit(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {

            ModelPrefab = obj.AssetBundleObj.Load(SelectTower.SkinName_3_, typeof(GameObject));
            obj.AssetBundleObj.Unload(false);
            if (ModelPrefab != null)
            {
                ModelObj = Instantiate(ModelPrefab) as GameObject;
                ModelObj.name = SelectTower.PrefabName_;
                ModelObj.transform.parent = TowerInfo.transform;
                ModelObj.transform.localPosition = new Vector3(-1500, -900, 0);
                ModelObj.transform.localScale = Vector3.one * 250;
                ///播放动画
                Animation ani = ModelObj.transform.FindChild("Model").GetComponent<Animation>();
                if (ani != null && ani["idle"] != null)
                {
                    ani["idle"].wrapMode = WrapMode.Loop;
                    ani.CrossFade("idle");
                }
                IsComplete = true;

                //设置特效播放层级
                SetObjSkillLayer(ModelObj.transform, LayerMask.NameToLayer("layer_look"));
            }
            else
            {
                if (CGameData.Instance().IsDownLoadTower == true)
                {
                    IsComplete = false;

                    if (SelectTower.ID_ > 4 && SelectTower.ID_ != 6 && SelectTower.ID_ != 8 && SelectTower.ID_ != 19 && SelectTower.ID_ != 20 && SelectTower.ID_ != 14 && SelectTower.ID_ != 16)
                    {
                        CDownLoadResources.Instance().AssetBundleDownload(SelectTower.PrefabName_, OnModelInit, true);
                    }
                    else
                    {
                        CDownLoadResources.Instance().AssetBundleDownload(SelectTower.PrefabName_, OnModelInit, false);
                    }
                }
                else
                {
                    IsComplete = true;
                }
            }
        }
        else
        {
            IsComplete = true;
        }
    }

    //层级切换
    void SetObjSkillLayer(Transform parent, int layer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = parent.GetChild(i);
            t.gameObject.layer = layer;
            SetObjSkillLayer(t, layer);
        }
    }

    /// <summary>
    /// Called on close, on disable and before loading a new model. DestroyImmediate with true is
    /// needed to destroy a loaded asset, and UnloadUnusedAssets then frees what is no longer
    /// referenced.
    /// </summary>
    void ReleaseAssets()
    {
        if (ModelObj != null)
        {
            DestroyObject(ModelObj);
        }

        if (ModelPrefab != null)
        {
            DestroyImmediate(ModelPrefab, true);
        }
        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// Works from a copy so the loop runs over a snapshot even if the UPDATETOWER broadcasts change
    /// SelectTowerList. It then draws from up to four recommendation lists, one per slot within
    /// MaxTower (MaxTower 2 uses lists 1 and 2), and finally writes the selection back to the data
    /// manager.
    /// </summary>
    void SetRecommendtTower()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList.Count; i++)
        {
            list.Add(ISingleton<CSystemSelectTowerDataManager>.Instance().SelectTowerList[i]);
        }

        for (int i = 0; i < list.Count; i++)
        {
            Messenger.Broadcast<int>(EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER, list[i]);
        }

        if (ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().MaxTower > 0)
        {
            GetRecommendTower(ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().RecommendTower_1_);
        }
        if (ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().MaxTower > 1)
        {
            GetRecommendTower(ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().RecommendTower_2_);
        }
        if (ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().MaxTower > 2)
        {
            GetRecommendTower(ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().RecommendTower_3_);
        }
        if (ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().MaxTower > 3)
        {
            GetRecommendTower(ISingleton<CSystemSelectTowerDataManager>.Instance().GetSceneData().RecommendTower_4_);
        }
        ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerList());
    }

    /// <summary>
    /// Collects every recommended ID the player owns that is not a required hero, then broadcasts
    /// one at random while the team has a free place. Random.Range with ints excludes the upper
    /// bound, so the index is 0 to Count−1. A pair repeated across both lists is added more than
    /// once and is more likely to be picked, and an empty match broadcasts nothing.
    /// </summary>
    void GetRecommendTower(List<int> RecommendTower)
    {
        List<int> haveTower = CGameData.Instance().GetHaveTowerList();

        List<int> find = new List<int>();

        for (int i = 0; i < RecommendTower.Count; i++)
        {
            for (int j = 0; j < haveTower.Count; j++)
            {
                if (RecommendTower[i] == haveTower[j] && !ISingleton<CSystemSelectTowerDataManager>.Instance().MustTowerList.Contains(RecommendTower[i]))
                {
                    find.Add(RecommendTower[i]);
                }
            }
        }

        if (find.Count > 0 && !ISingleton<CSystemSelectTowerDataManager>.Instance().isSelectedOver())
        {
            int index = UnityEngine.Random.Range(0, find.Count);
            Messenger.Broadcast<int>(EUIEventType.EN_UI_SELECTTOWER_SET, find[index]);
        }
    }
}
