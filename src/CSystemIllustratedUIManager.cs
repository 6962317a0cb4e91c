/*
 * Runs a collection screen: heroes (towers) and enemies are listed on the left, and the right side
 * shows the selected entry's model, stats and its unlock, compose or upgrade controls. OnEnable
 * builds the tower item grid from CSystemIllustratedDataManager, routes every button through
 * OnButtonClickCallBack and Messenger events, and shows the tower grid's first child; OnDisable
 * unhooks the same handlers. Selecting an entry goes through OnShowTowerInfo or OnShowEnemyInfo,
 * which fill the right-hand widgets and request an asset bundle whose callback, OnModelInit,
 * builds the 3D model. IsComplete is shared by these paths: it is cleared while a model request is
 * pending, and clicks and selections are ignored until it is set again. The current kind and
 * filter are stored on the data manager singleton, not here, so Update, OnModelInit and OnPlay
 * read them again on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Calratec;

/// <summary>
/// 图鉴数据界面
/// </summary>
public class CSystemIllustratedUIManager : CBaseWindow
{


    /// <summary>
    /// 右边界面
    /// </summary>
    public GameObject ModelShow;                                //图鉴信息

    /// <summary>
    /// Detail page that replaces ModelShow for owned towers; when it is active, a newly loaded
    /// model is hidden so it doesn't draw over the page.
    /// </summary>
    public GameObject TowerInfo;                                //塔信息

    public UISprite ModelName;                                  //模型名称

    public UISprite ModelFE;                                    //模型属性

    public UISprite TowerModel;

    public GameObject TowerShow;                                //解锁合成信息

    public GameObject TowerGuang;                               //解锁界面中发光

    public GameObject CompoundShow;                             //合成界面信息

    public UISprite CompoundProgress;                           //合成进度条

    public UILabel ChipNumber;                                  //碎片个数

    public GameObject CompoundGuang;                            //合成界面中发光

    public UILabel UnlockedShow;                                //未解锁说明

    public UILabel EnemyShow;                                   //敌人说明

    public UILabel TowerName;

    /// <summary>
    /// OnShowTowerInfo shows the first TowerStar entries and hides the rest.
    /// </summary>
    public List<GameObject> StarList;                           //英雄星星列表

    public UILabel ElementLabel;

    public UILabel AttackLabel;

    public UILabel TowerSkill;

    public GameObject AdvancedButton;                           //升级按钮

    /// <summary>
    /// Filled to the ratio of chips to GetHeroDebrisMax for the tower's current star level.
    /// </summary>
    public UISprite DebrisAmount;                               //碎片数量

    public GameObject UnNext;

    public UILabel HeroDebrisValue;

    public UIPanel AdvancedPanel;

    public GameObject AdvancedGuang;                            //升级光圈

    public GameObject ShowTowerBtn;

    /// <summary>
    /// 左边界面
    /// </summary>
    public GameObject TowerButton;                              //塔按钮

    public GameObject EnemyButton;                              //敌人按钮

    public GameObject AllButton;                                //按钮

    public GameObject TowerTypeObj;                             //英雄属性类型

    public GameObject SingleButton;                             //单体按钮

    public GameObject RangeButton;                              //群体按钮

    public GameObject AssistButton;                             //辅助按钮

    public GameObject EnemyTypeObj;                             //敌人属性列表

    public GameObject NormalButton;                             //普通按钮

    public GameObject EliteButton;                              //精英按钮

    public GameObject BossButton;                               //BOSS按钮

    public GameObject ListPanel;                                //边

    public UIGrid TowerGrid;                                    //元素列表

    public GameObject TowerItem;                                //英雄元素条目

    public UIGrid EnemyGrid;                                    //敌人列表

    public GameObject EnemyItem;                                //敌人元素条目

    public GameObject CloseButton;                              //关闭按钮

    public GameObject SellButton;                               //碎片出售按钮

    /// <summary>
    /// Reparented under whichever grid item is selected, so it follows that item when the grid
    /// scrolls or repositions.
    /// </summary>
    public GameObject SelectedFlag;                             //当前选中图鉴

    /// <summary>
    /// Reparented under the active filter button by SetTypeButton.
    /// </summary>
    public GameObject SelectedType;                             //当前选中类型类型 



    /// <summary>
    /// Keyed by templeteID and recreated empty on every OnEnable. With duplicate IDs every item is
    /// still instantiated, but only the first is stored, so the grid filters only show and hide
    /// that one.
    /// </summary>
    private Dictionary<int, GameObject> TowerObjList;           //英雄元素列表

    /// <summary>
    /// Keyed by enemy ID_ and filled only the first time the enemy tab is opened. Entries with ID_
    /// 100 never get an item.
    /// </summary>
    private Dictionary<int, GameObject> EnemyObjList;           //敌人元素列表

    /// <summary>
    /// The last tower shown in OnShowTowerInfo. SetCompound and SetAdvanced change it, and
    /// OnModelInit reads its skin name.
    /// </summary>
    private CTowerData SelectTower;                             //选中英雄

    /// <summary>
    /// The last enemy shown. OnModelInit reads its skin name and model scale.
    /// </summary>
    private CEnemyTemplete SelectEnemy;                         //选中敌人

    /// <summary>
    /// Grid item of the current selection. SetCompound and SetAdvanced rename it and scroll the
    /// list to it.
    /// </summary>
    private GameObject SelectObj;                               //选中元素条目

    /// <summary>
    /// Asset loaded from the bundle in OnModelInit. ReleaseAssets destroys it together with its
    /// instance.
    /// </summary>
    private UnityEngine.Object ModelPrefab;

    private GameObject ModelObj;                                //模型

    /// <summary>
    /// Busy flag. It is false from the start of a model request until OnModelInit (or a
    /// download-dialog answer) sets it back. While it is false, clicks and new selections return at
    /// once.
    /// </summary>
    private bool IsComplete;
    /// <summary>
    /// Spring on ListPanel. Its target is set to scroll the list to the top or to the selected
    /// item.
    /// </summary>
    private SpringPanel SpringPanelTop;

    /// <summary>
    /// Animation of the loaded model's "Model" child. It stays null until a model loads.
    /// </summary>
    private Animation Animation_;


    /// <summary>
    /// Set to 0 by OnPlay whenever a looping clip starts.
    /// </summary>
    private int CurStatusType_ = 0;   // 当前的态
    private int LastStatusType_ = 0;  // 上一个状态


    public CSystemIllustratedUIManager()
    {
    }

    void Start()
    {
        // Puts the scrolling list one depth above this window's panel and the advance panel two
        // above, so the advance panel draws over both.
        ListPanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        AdvancedPanel.depth = gameObject.GetComponent<UIPanel>().depth + 2;

    }

    void Update()
    {
        // For towers, requests idle every frame unless skill1 is playing. A clicked skill1
        // therefore plays once, then the model returns to idle.
        if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower && Animation_ != null&&!Animation_.IsPlaying("skill1"))
        {
            OnPlay("idle");
        }
    }

    void OnEnable()
    {
        // Rebuilt on each enable, so items from an earlier opening are not in the maps.
        TowerObjList = new Dictionary<int, GameObject>();
        EnemyObjList = new Dictionary<int, GameObject>();

        // Adds a SpringPanel if the list has none, because the grid updates set its target
        // directly.
        SpringPanelTop = ListPanel.GetComponent<SpringPanel>();
        if (SpringPanelTop == null)
        {
            SpringPanelTop = ListPanel.AddComponent<SpringPanel>();
        }
        // Must run before InitData, which reads TowerList from the data manager.
        ISingleton<CSystemIllustratedDataManager>.Instance().InitData();
        // Set before InitData because InitData ends in OnShowTowerInfo, which returns early while
        // this flag is false.
        IsComplete = true;
        //图鉴界面
        ModelShow.SetActive(true);
        TowerInfo.SetActive(false);

        Messenger.AddListener(OnUpdateCompleteTower, EUIEventType.EN_UI_ILLUSTRATED_COMPLETE);
        Messenger.AddListener<CEnemyTemplete, GameObject>(OnShowEnemyInfo, EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO);
        Messenger.AddListener<CTowerData, IllustratedTowerState, GameObject>(OnUpdateTowerInfo, EUIEventType.EN_UI_ILLUSTRATED_TOWERINFO);
        // The newbie guide sends a GameObject through this event, which goes into the same
        // dispatcher as a real click on that object.
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        // All buttons share one handler, which tells them apart by comparing the clicked object
        // against each field.
        UIEventListener.Get(CompoundShow).onClick += OnButtonClickCallBack;
        UIEventListener.Get(TowerShow).onClick += OnButtonClickCallBack;
        UIEventListener.Get(ShowTowerBtn).onClick += OnButtonClickCallBack;
        UIEventListener.Get(TowerButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(EnemyButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AllButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(SingleButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(RangeButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AssistButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NormalButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(EliteButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(BossButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(AdvancedButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(SellButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(ModelShow).onClick += OnButtonClickCallBack;
        // Dragging on ModelShow turns the model; OnButtonDragCallBack reads only the horizontal
        // part of the drag.
        UIEventListener.Get(ModelShow).onDrag += OnButtonDragCallBack;

        // Builds the tower items, selects the tower tab with the All filter, and shows the first
        // tower.
        InitData();

        AnimationStart(false);


    }

    void OnDisable()
    {
        // Removes exactly the listeners added in OnEnable so a later enable does not register them
        // twice.
        Messenger.RemoveListener(OnUpdateCompleteTower, EUIEventType.EN_UI_ILLUSTRATED_COMPLETE);
        Messenger.RemoveListener<CEnemyTemplete, GameObject>(OnShowEnemyInfo, EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO);
        Messenger.RemoveListener<CTowerData, IllustratedTowerState, GameObject>(OnUpdateTowerInfo, EUIEventType.EN_UI_ILLUSTRATED_TOWERINFO);
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(CompoundShow).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TowerShow).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(ShowTowerBtn).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TowerButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(EnemyButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AllButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(SingleButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(RangeButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AssistButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NormalButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(EliteButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(BossButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(AdvancedButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(SellButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(ModelShow).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(ModelShow).onDrag -= OnButtonDragCallBack;

        // Destroys the shown model and its prefab when the window is hidden.
        ReleaseAssets();
    }


    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();
        // Only while the newbie guide is unfinished and at least one tower can be developed does
        // it register guide targets.
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && CGameData.Instance().GetTowerListCanDevelop(false) > 0)
        {
            // The tower grid's first child becomes the guide's tower target; no guide target is
            // registered for it if the grid has no child.
            Transform targetTrans = TowerGrid.GetChild(0);
            if (targetTrans != null)
            {
                ISingleton<CUIWindowManager>.Instance().AddGuideObj("illustrated_Tower", targetTrans.gameObject);
            }
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("illustrated_CompoundButton", CompoundShow);
        }
    }
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // Closes the window and destroys the data manager singleton together with it.
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ILLUSTRATED_PANEL, true);

        ISingleton<CSystemIllustratedDataManager>.Destroy();
    }

    //点击回调
    private void OnButtonClickCallBack(GameObject obj)
    {
        // A click that arrives while a model is loading is dropped, sound included.
        if (!IsComplete)
        {
            return;
        }
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        // Each branch compares against one button and mostly returns. ModelShow, TowerShow and
        // ShowTowerBtn fall through, which is harmless because a click has exactly one source
        // object.
        if (obj == TowerButton)
        {//英雄按钮
            // Switching tabs resets the filter to All and shows the first tower. Clicking the tab
            // that is already active does nothing.
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind != IllustratedKind.Tower)
            {
                SetKindButton(IllustratedKind.Tower);
                SetTypeButton(IllustratedType.All);
                UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().TowerList);
                OnShowDefaultTowerInfo();
            }
            return;
        }
        if (obj == EnemyButton)
        {//敌人按钮
            // The enemy items are built only on the first visit. Each later visit reuses the items
            // already in EnemyObjList.
            if (EnemyObjList.Count == 0)
            {
                InitEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().EnemyList);
            }
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind != IllustratedKind.Enemy)
            {
                SetKindButton(IllustratedKind.Enemy);
                SetTypeButton(IllustratedType.All);
                // UpdateEnemyGrid also selects and shows the first enemy of the list.
                UpdateEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().EnemyList);
            }
            return;
        }
        if (obj == AllButton)
        {
            // All works for both kinds. The other filter buttons only act when their kind is
            // active and their filter is not already selected.
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.All)
            {
                SetTypeButton(IllustratedType.All);
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
                {
                    UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().TowerList);
                    OnShowDefaultTowerInfo();
                }
                else if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
                {
                    UpdateEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().EnemyList);
                }
            }
            return;
        }
        if (obj == SingleButton)
        {//单体
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Single)
                {
                    SetTypeButton(IllustratedType.Single);
                    UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetTowerType(TowerType.Single));
                    OnShowDefaultTowerInfo();
                }
            }
            return;
        }
        if (obj == RangeButton)
        {//群体
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Range)
                {
                    SetTypeButton(IllustratedType.Range);
                    UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetTowerType(TowerType.Range));
                    OnShowDefaultTowerInfo();
                }
            }
            return;
        }
        if (obj == AssistButton)
        {//辅助
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Assist)
                {
                    SetTypeButton(IllustratedType.Assist);
                    UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetTowerType(TowerType.Assist));
                    OnShowDefaultTowerInfo();
                }
            }
            return;
        }
        // Enemy filters map Normal to Normal_Creeps and Elite to Strong_Creeps; Boss uses
        // GetBossType instead of a single EnemyType.
        if (obj == NormalButton)
        {//普通
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Normal)
                {
                    SetTypeButton(IllustratedType.Normal);
                    UpdateEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetEnemyType(EnemyType.Normal_Creeps));
                }
            }
            return;
        }
        if (obj == EliteButton)
        {//精英
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Elite)
                {
                    SetTypeButton(IllustratedType.Elite);
                    UpdateEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetEnemyType(EnemyType.Strong_Creeps));
                }
            }
            return;
        }
        if (obj == BossButton)
        {//Boss
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                if (ISingleton<CSystemIllustratedDataManager>.Instance().Type != IllustratedType.Boss)
                {
                    SetTypeButton(IllustratedType.Boss);
                    UpdateEnemyGrid(ISingleton<CSystemIllustratedDataManager>.Instance().GetBossType());
                }
            }
            return;
        }
        if (obj == CompoundShow)
        {//合成按钮
            // The bar was filled in OnShowTowerInfo with chips divided by needed chips, so only a
            // full bar reaches SetCompound. Any other value offers the shop instead.
            if (CompoundProgress.fillAmount == 1)
            {
                if (!CGameData.Instance().IsDownLoadTower)
                {
                    // When IsDownLoadTower is false, a template ID above 4 that is not 6, 8, 14,
                    // 16, 19 or 20 gets a download prompt instead of the action. The same ID test
                    // gates the model download in OnShowTowerInfo.
                    if (SelectTower.GetTemplete().ID_ > 4 && SelectTower.GetTemplete().ID_ != 6 && SelectTower.GetTemplete().ID_ != 8 && SelectTower.GetTemplete().ID_ != 19 && SelectTower.GetTemplete().ID_ != 20 && SelectTower.GetTemplete().ID_ != 14 && SelectTower.GetTemplete().ID_ != 16)
                    {
                        CSimpleDialog Dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        Dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        Dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        Dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                    }
                    else
                    {
                        SetCompound();
                    }
                }
                else
                {
                    SetCompound();
                }
            }
            else
            {
                // The shortage dialog is attached to the UI root, not this window, and is
                // destroyed when clicked.
                CSimpleDialog tips = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                tips.ShowDialog("碎片不足，要前往购买吗？", "提示");
                tips.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tips.DestoryOnClick(true);
                tips.delegate_ = OnDialogClickHandleEvent;
            }

            return;
        }
        if (obj == AdvancedButton)
        {//升级按钮
            // Advancing needs at least GetHeroDebrisMax of the current star level in chips. This
            // is the same test GetTowerState uses for the Advanced state.
            if (SelectTower.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(SelectTower.TowerStar))
            {
                if (!CGameData.Instance().IsDownLoadTower)
                {
                    if (SelectTower.GetTemplete().ID_ > 4 && SelectTower.GetTemplete().ID_ != 6 && SelectTower.GetTemplete().ID_ != 8 && SelectTower.GetTemplete().ID_ != 19 && SelectTower.GetTemplete().ID_ != 20 && SelectTower.GetTemplete().ID_ != 14 && SelectTower.GetTemplete().ID_ != 16)
                    {
                        CSimpleDialog Dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        Dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        Dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        Dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                    }
                    else
                    {
                        SetAdvanced();
                    }
                }
                else
                {
                    SetAdvanced();
                }
            }
            else
            {
                CSimpleDialog tips = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                tips.ShowDialog("碎片不足，要前往购买吗？", "提示");
                tips.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tips.DestoryOnClick(true);
                tips.delegate_ = OnDialogClickHandleEvent;
            }
            return;
        }
        if (obj == CloseButton)
        {//关闭按钮
            // Destroys the model before the closing tween runs.
            ReleaseAssets();
            TweenEnd();
            return;
        }
        if (obj == SellButton)
        {//碎片出售按钮
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEBRISLIST_PANEL);
            return;
        }
        if (obj == ModelShow)
        {//模型触发技能
            // A tower model plays skill1 when clicked. Enemy models are not affected.
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower && ModelObj != null && Animation_ != null)
            {

                OnPlay("skill1");
            }
        }
        // These two buttons flip between the model view and the TowerInfo page, hiding or showing
        // the 3D model with the view so it doesn't draw over the page.
        if (obj == TowerShow)
        {
            ModelShow.SetActive(false);
            TowerInfo.SetActive(true);
            if (ModelObj != null)
            {
                ModelObj.SetActive(false);
            }
        }
        if (obj == ShowTowerBtn)
        {
            ModelShow.SetActive(true);
            TowerInfo.SetActive(false);
            if (ModelObj != null)
            {
                ModelObj.SetActive(true);
            }
        }
    }

    //拖动时回调
    private void OnButtonDragCallBack(GameObject obj, Vector2 delta)
    {
        if (obj == ModelShow && ModelObj != null)
        {
            // Pre-multiplying rotates around the parent's Y axis. For example, a drag of 20 pixels
            // to the right gives -10 degrees.
            ModelObj.transform.localRotation = Quaternion.Euler(0, -0.5f * delta.x * 1, 0) * ModelObj.transform.localRotation;
        }
    }
    /// <summary>
    /// 选择处理
    /// </summary>
    /// <param name="number"></param>
    void OnDialogClickHandleEvent(int number)
    {
        if (number == 1)//点击的确定
        {
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(3);
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ILLUSTRATED_PANEL, true);
        }
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    private void InitData()
    {
        // Order matters: the items must exist before SetKindButton toggles the grids,
        // UpdateTowerGrid needs TowerObjList filled, and the default selection needs the
        // repositioned grid.
        InitTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().TowerList);
        SetKindButton(IllustratedKind.Tower);
        SetTypeButton(IllustratedType.All);
        UpdateTowerGrid(ISingleton<CSystemIllustratedDataManager>.Instance().TowerList);
        OnShowDefaultTowerInfo();
    }

    /// <summary>
    /// 选择按钮类型
    /// </summary>
    private void SetKindButton(IllustratedKind Kind)
    {
        // Sets the kind on the data manager and styles one tab as pressed and the other as normal.
        // Any other kind changes nothing.
        if (Kind == IllustratedKind.Tower)
        {//英雄
            ISingleton<CSystemIllustratedDataManager>.Instance().Kind = IllustratedKind.Tower;
            KindButtonNormal(EnemyButton, EnemyGrid.gameObject, EnemyTypeObj, "enemy");
            KindButtonPressed(TowerButton, TowerGrid.gameObject, TowerTypeObj, "tower");
        }
        else if (Kind == IllustratedKind.Enemy)
        {//敌人
            ISingleton<CSystemIllustratedDataManager>.Instance().Kind = IllustratedKind.Enemy;
            KindButtonNormal(TowerButton, TowerGrid.gameObject, TowerTypeObj, "tower");
            KindButtonPressed(EnemyButton, EnemyGrid.gameObject, EnemyTypeObj, "enemy");
        }
    }

    private void KindButtonNormal(GameObject obj, GameObject grid, GameObject Type, string name)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        // Each tab button needs a child named "Name"; without it GetComponent is called on a null
        // transform and throws.
        UISprite name_spr = obj.transform.FindChild("Name").GetComponent<UISprite>();
        if (sprite != null && name_spr != null)
        {
            sprite.spriteName = "texture_common_label_1";
            name_spr.spriteName = "texture_font_" + name;
            // The unpressed label sits 5 units lower than the pressed one, which is centred at
            // zero.
            name_spr.transform.localPosition = new Vector3(0, -5, 0);
            name_spr.MakePixelPerfect();
        }
        // The tab's grid and filter row are hidden with it.
        grid.SetActive(false);
        Type.SetActive(false);

    }
    private void KindButtonPressed(GameObject obj, GameObject grid, GameObject Type, string name)
    {
        UISprite sprite = obj.GetComponent<UISprite>();
        UISprite name_spr = obj.transform.FindChild("Name").GetComponent<UISprite>();
        if (sprite != null && name_spr != null)
        {
            sprite.spriteName = "texture_common_label_2";
            name_spr.spriteName = "texture_font_" + name + "_pressed";
            name_spr.transform.localPosition = Vector3.zero;
            name_spr.MakePixelPerfect();
        }
        grid.SetActive(true);
        Type.SetActive(true);
    }

    private void SetTypeButton(IllustratedType type)
    {
        // The switch only picks where the marker goes. An unlisted type moves the marker to
        // AllButton but is still stored as the current type.
        GameObject button = null;
        switch (type)
        {
            case IllustratedType.All:
                button = AllButton;
                break;
            case IllustratedType.Single:
                button = SingleButton;
                break;
            case IllustratedType.Range:
                button = RangeButton;
                break;
            case IllustratedType.Assist:
                button = AssistButton;
                break;
            case IllustratedType.Normal:
                button = NormalButton;
                break;
            case IllustratedType.Elite:
                button = EliteButton;
                break;
            case IllustratedType.Boss:
                button = BossButton;
                break;
            default:
                button = AllButton;
                break;
        }
        ISingleton<CSystemIllustratedDataManager>.Instance().Type = type;
        // Moving the marker under the button with zero position and unit scale centres it on that
        // button.
        SelectedType.transform.parent = button.transform;
        SelectedType.transform.localPosition = Vector3.zero;
        SelectedType.transform.localScale = Vector3.one;
        SelectedType.SetActive(true);
    }

    private void InitTowerGrid(List<CTowerData> towerList)
    {
        if (towerList != null)
        {
            // Clones go under the template's parent; the template itself is left as it is.
            Transform parTransform = TowerItem.transform.parent;
            for (int i = 0; i < towerList.Count; i++)
            {
                GameObject temp = Instantiate(TowerItem) as GameObject;

                IllustratedTowerState state = GetTowerState(towerList[i]);

                // Count stays 0 for every state except Collect.
                int Count = 0;
                if (state == IllustratedTowerState.Collect)
                {
                    // Percent of needed chips held, capped at 100. For example, 3 of 10 chips
                    // gives v = 30 and Count = 70, so a lower Count means closer to composing.
                    float v = towerList[i].ChipNumber_ * 1f / towerList[i].NeedChipNum_ * 100;
                    if (v > 100)
                    {
                        v = 100;
                    }
                    Count = 100 - (int)v;
                }

                // The name is the state's integer value, then Count padded to three digits, then
                // the ID padded to two. For example, Collect with Count 70 and ID 7 gives the
                // state digit followed by 07007.
                temp.name = ((int)state).ToString() + (Count).ToString().PadLeft(3, '0') + towerList[i].templeteID.ToString().PadLeft(2, '0');
                
                temp.SetActive(true);
                temp.transform.parent = parTransform;
                temp.transform.localScale = Vector3.one;

                // A repeated templeteID keeps only its first item in the map.
                if (!TowerObjList.ContainsKey(towerList[i].templeteID))
                {
                    TowerObjList.Add(towerList[i].templeteID, temp);
                }
                CSystemIllustratedTowerItem item = temp.GetComponent<CSystemIllustratedTowerItem>();
                if (item != null)
                {
                    item.SetTowerInfo(towerList[i], state);
                }
            }
        }
    }

    private void InitEnemyGrid(List<CEnemyTemplete> enemyList)
    {
        if (enemyList != null)
        {
            Transform parTransform = EnemyItem.transform.parent;
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (enemyList[i].ID_ == 100)// 非图鉴中的敌人
                {
                    continue;
                }
                GameObject temp = Instantiate(EnemyItem) as GameObject;
                // IDs below 10 get a leading zero; longer IDs keep all their digits.
                temp.name = enemyList[i].ID_.ToString().PadLeft(2, '0');
                temp.SetActive(true);
                temp.transform.parent = parTransform;
                temp.transform.localScale = Vector3.one;

                if (!EnemyObjList.ContainsKey(enemyList[i].ID_))
                {
                    EnemyObjList.Add(enemyList[i].ID_, temp);
                }
                CSystemIllustratedEnemyItem item = temp.GetComponent<CSystemIllustratedEnemyItem>();
                if (item != null)
                {
                    item.SetEnemyInfo(enemyList[i]);
                }
            }
        }
    }

    private void OnUpdateTowerInfo(CTowerData towerData, IllustratedTowerState towerState, GameObject Obj)
    {
        // Messenger entry point for items that report a click; it just forwards its arguments.
        OnShowTowerInfo(towerData, towerState, Obj);
    }

    void OnShowTowerInfo(CTowerData towerData, IllustratedTowerState towerState, GameObject Obj)
    {
        // While a model is loading, selecting another tower is ignored.
        if (!IsComplete)
        {
            return;
        }
        // Drops the previous model before the widgets change, so a model from another entry never
        // shows with this tower's data.
        ReleaseAssets();
        SelectTower = towerData;
        SelectObj = Obj;

        SelectedFlag.transform.parent = Obj.transform;
        SelectedFlag.transform.localPosition = new Vector3(0, -3, 0);
        SelectedFlag.transform.localScale = Vector3.one;
        SelectedFlag.SetActive(true);

        ModelShow.SetActive(true);
        EnemyShow.gameObject.SetActive(false);

        ModelName.gameObject.SetActive(true);
        ModelFE.gameObject.SetActive(true);
        // Sprite names are built from the template ID and the attribute's integer value.
        ModelName.spriteName = "texture_font_tower_" + towerData.GetTemplete().ID_;
        ModelFE.spriteName = "texture_common_FE_" + ((int)towerData.GetTemplete().Attribute_);
        ModelName.MakePixelPerfect();
        ModelName.transform.localPosition = new Vector3(12, 10, 0);

        if (towerState == IllustratedTowerState.Possess
            || towerState == IllustratedTowerState.Advanced)
        {//拥有解锁后的界面
            // A tower that can be advanced always opens the TowerInfo page. A merely owned tower
            // keeps whichever view was already open.
            if (towerState == IllustratedTowerState.Advanced)
            {
                TowerInfo.SetActive(true);
                ModelShow.SetActive(false);
            }
            else
            {
				if (TowerInfo.activeSelf)
				{
					ModelShow.SetActive(false);
				}
				else
				{
					ModelShow.SetActive(true);
				}
            }
            TowerShow.SetActive(true);
            CompoundShow.SetActive(false);

            UnlockedShow.gameObject.SetActive(false);

            TowerModel.gameObject.SetActive(false);

            // For example, with five stars and TowerStar 3, indices 0 to 2 are shown and 3 and 4
            // are hidden.
            for (int i = 0; i < StarList.Count; i++)
            {
                if (i < towerData.TowerStar)
                {
                    StarList[i].SetActive(true);
                }
                else
                {
                    StarList[i].SetActive(false);
                }
            }

            TowerName.text = towerData.GetTemplete().StrName_;

            AttackLabel.text = towerData.GetTemplete().TowerAttackData_.DetailDesc_;
            // Reads the first skill, so every owned tower template needs at least one entry in
            // SkillList_.
            TowerSkill.text = "[fff157]" + towerData.GetTemplete().SkillList_[0].strName_ + "：[-]" + towerData.GetTemplete().SkillList_[0].strDesc_;
            // Each attribute reads its own slot of PropertyAddList, from 0 to 5 in the order of
            // these branches. Any other attribute shows a plain label without a bonus.
            if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_JIN)
            {
                ElementLabel.text = "金（+" + CGameData.Instance().GetCrystalData().PropertyAddList[0] + "%）";
            }
            else if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_MU)
            {
                ElementLabel.text = "木（+" + CGameData.Instance().GetCrystalData().PropertyAddList[1] + "%）";
            }
            else if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_TU)
            {
                ElementLabel.text = "土（+" + CGameData.Instance().GetCrystalData().PropertyAddList[2] + "%）";
            }
            else if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_SHUI)
            {
                ElementLabel.text = "水（+" + CGameData.Instance().GetCrystalData().PropertyAddList[3] + "%）";

            }
            else if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_HUO)
            {
                ElementLabel.text = "火（+" + CGameData.Instance().GetCrystalData().PropertyAddList[4] + "%）";
            }
            else if (towerData.GetTemplete().Attribute_ == EAttackAttribute.EN_ATTRIBUTE_XIAN)
            {
                ElementLabel.text = "仙（+" + CGameData.Instance().GetCrystalData().PropertyAddList[5] + "%）";
            }
            else
            {
                ElementLabel.text = "无";
            }
            // Star 5 is treated as the top: the advance button is hidden and UnNext is shown
            // instead.
            if (towerData.TowerStar < 5)
            {
                AdvancedButton.SetActive(true);
                UnNext.SetActive(false);
                // For example, 12 chips against a maximum of 20 shows 12/20 and fills the bar to
                // 0.6. The glows only turn on at 20 or more.
                HeroDebrisValue.text = towerData.ChipNumber_ + "/" + CGlobleConfig.GetHeroDebrisMax(towerData.TowerStar);
                DebrisAmount.fillAmount = towerData.ChipNumber_ * 1f / CGlobleConfig.GetHeroDebrisMax(towerData.TowerStar);
                if (towerData.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(towerData.TowerStar))
                {
                    TowerGuang.SetActive(true);
                    AdvancedGuang.SetActive(true);
                }
                else
                {
                    TowerGuang.SetActive(false);
                    AdvancedGuang.SetActive(false);
                }
            }
            else
            {
                AdvancedButton.SetActive(false);
                UnNext.SetActive(true);

                TowerGuang.SetActive(false);
            }

            // Cleared before the download request. Only OnModelInit sets it again, so input stays
            // locked until the model arrives or fails.
            IsComplete = false;

            ReleaseAssets();
            // The ID test only chooses the final flag passed to AssetBundleDownload; OnModelInit
            // is the callback in both branches.
            if (towerData.GetTemplete().ID_ > 4 && towerData.GetTemplete().ID_ != 6 && towerData.GetTemplete().ID_ != 8 && towerData.GetTemplete().ID_ != 19 && towerData.GetTemplete().ID_ != 20 && towerData.GetTemplete().ID_ != 14 && towerData.GetTemplete().ID_ != 16)
            {
                CDownLoadResources.Instance().AssetBundleDownload(towerData.GetTemplete().PrefabName_, OnModelInit, true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(towerData.GetTemplete().PrefabName_, OnModelInit, false);
            }
        }
        else if (towerState == IllustratedTowerState.Compose
            || towerState == IllustratedTowerState.Collect)
        {//合成界面
            // Not-yet-owned towers with chips show the compose panel with a 2D picture instead of
            // a 3D model, and no download is made.
            TowerInfo.SetActive(false);
            TowerShow.SetActive(false);
            CompoundShow.SetActive(true);

            UnlockedShow.gameObject.SetActive(false);
            TowerModel.gameObject.SetActive(true);

            // For example, 4 of 10 chips fills the bar to 0.4 and shows 4/10. The glow appears
            // only once chips reach the needed count.
            CompoundProgress.fillAmount = towerData.ChipNumber_ * 1f / towerData.NeedChipNum_;
            ChipNumber.text = towerData.ChipNumber_ + "/" + towerData.NeedChipNum_;

            TowerModel.spriteName = "texture_illustrated_tower_" + towerData.GetTemplete().ID_;
            if (towerData.ChipNumber_ < towerData.NeedChipNum_)
            {
                CompoundGuang.SetActive(false);
            }
            else
            {
                CompoundGuang.SetActive(true);
            }
        }
        else if (towerState == IllustratedTowerState.UnKnown)
        {//未解锁
            // A tower with no chips shows its 2D picture, an unknown name sprite, and the
            // description text, with no attribute icon.
            TowerInfo.SetActive(false);
            TowerShow.SetActive(false);
            CompoundShow.SetActive(false);

            UnlockedShow.gameObject.SetActive(true);
            TowerModel.gameObject.SetActive(true);

            ModelFE.gameObject.SetActive(false);
            ModelName.spriteName = "texture_font_unknown";
            ModelName.MakePixelPerfect();
            ModelName.transform.localPosition = new Vector3(0, 10, 0);

            TowerModel.spriteName = "texture_illustrated_tower_" + towerData.GetTemplete().ID_;
            UnlockedShow.text = towerData.GetTemplete().StrGetDesc_;

        }
    }

    void OnShowDefaultTowerInfo()
    {
        // Shows whatever item is the tower grid's first child by finding its key in TowerObjList.
        Transform child = TowerGrid.GetChild(0);
        int id = 0;
        // Reverse lookup by object. If no item matches, id stays 0 and GetTowerData is asked for
        // ID 0.
        foreach (var item in TowerObjList)
        {
            if (item.Value == child.gameObject)
            {
                id = item.Key;
                break;
            }
        }
        CTowerData data = ISingleton<CSystemIllustratedDataManager>.Instance().GetTowerData(id);
        OnShowTowerInfo(data, this.GetTowerState(data), child.gameObject);
    }
    /// <summary>
    /// 展示敌人图鉴数据
    /// </summary>
    /// <param name="enemyTemplete"></param>
    void OnShowEnemyInfo(CEnemyTemplete enemyTemplete, GameObject Obj)
    {
        // As for towers, the previous model is released and input is locked until the new model's
        // callback runs.
        if (!IsComplete)
        {
            return;
        }
        ReleaseAssets();
        SelectObj = Obj;
        SelectEnemy = enemyTemplete;

        SelectedFlag.transform.parent = Obj.transform;
        SelectedFlag.transform.localPosition = new Vector3(0, -3, 0);
        SelectedFlag.transform.localScale = Vector3.one;
        SelectedFlag.SetActive(true);

        ModelShow.SetActive(true);
        TowerInfo.SetActive(false);
        EnemyShow.gameObject.SetActive(true);
        TowerShow.SetActive(false);
        CompoundShow.SetActive(false);
        UnlockedShow.gameObject.SetActive(false);
        TowerModel.gameObject.SetActive(false);
        ModelName.gameObject.SetActive(true);
        ModelFE.gameObject.SetActive(true);
        ModelName.spriteName = "texture_font_enemy_" + enemyTemplete.ID_;
        ModelName.MakePixelPerfect();
        // The defense attribute YAO uses the icon one index above its own integer value; every
        // other attribute uses its value as is.
        if (enemyTemplete.Attribute_ == EDefenseAttribute.EN_ATTRIBUTE_YAO)
        {
            ModelFE.spriteName = "texture_common_FE_" + ((int)enemyTemplete.Attribute_ + 1);
        }
        else
        {
            ModelFE.spriteName = "texture_common_FE_" + ((int)enemyTemplete.Attribute_);
        }
        EnemyShow.text = "[fff157]" + enemyTemplete.SkillName_ + "：[-]" + enemyTemplete.StrDesc_;

        // From here until OnModelInit returns, clicks and selections are ignored.
        IsComplete = false;

        ReleaseAssets();

        // IsDownLoad decides the flag: branches that request the model themselves pass false, and
        // branches that clear IsDownLoad end in the single request below with true.
        bool IsDownLoad = true;
        if (enemyTemplete.EnemyType_ == EnemyType.Normal_Creeps || enemyTemplete.EnemyType_ == EnemyType.Strong_Creeps)
        {
            // For example, ID 207 gives 7, which is below 8, so the request passes false; ID 209
            // gives 9 and falls to the request with true.
            if (enemyTemplete.ID_ % 100 < 8)
            {
                CDownLoadResources.Instance().AssetBundleDownload(enemyTemplete.PrefabName_, OnModelInit, false);
            }
            else
            {
                IsDownLoad = false;
            }
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.RandomBoss)
        {
            CDownLoadResources.Instance().AssetBundleDownload(enemyTemplete.PrefabName_, OnModelInit, false);
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.TowerBoss)
        {
            // Tower bosses are judged by the ID of their tower with the same ID test used for
            // towers.
            if (enemyTemplete.TowerID_ > 4 && enemyTemplete.TowerID_ != 6 && enemyTemplete.TowerID_ != 8 && enemyTemplete.TowerID_ != 19 && enemyTemplete.TowerID_ != 20 && enemyTemplete.TowerID_ != 16 && enemyTemplete.TowerID_ != 14
                )
            {
                IsDownLoad = false;
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(enemyTemplete.PrefabName_, OnModelInit, false);
            }
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.EnemyBoss)
        {//Boss
            // Only enemy bosses 401 and 406 use the false flag; other enemy bosses fall to the
            // request with true.
            if (enemyTemplete.ID_ == 401 || enemyTemplete.ID_ == 406)
            {
                CDownLoadResources.Instance().AssetBundleDownload(enemyTemplete.PrefabName_, OnModelInit, false);
            }
            else
            {
                IsDownLoad = false;
            }

        }

        // An enemy type that matches none of the four branches leaves IsDownLoad true, so no
        // request is made here and OnModelInit is not called for it.
        if (!IsDownLoad)
        {
            CDownLoadResources.Instance().AssetBundleDownload(enemyTemplete.PrefabName_, OnModelInit, true);
        }
    }

    /// <summary>
    /// 选择资源下载
    /// </summary> 
    void OnChoseDownloadHandleEvent(int index)
    {
        // Only choosing 1 starts the package download; IsComplete is set back only on that path.
        if (index == 1)
        {
            IsComplete = true;
            CGlobleConfig.isDownloadOnePackage = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
        }
    }
    /// <summary>
    /// 选择资源下载
    /// </summary>
    void OnDialogDownloadResourceHandleEvent(int index)
    {
        // Unlocks input whatever the answer, because the earlier action stopped at this prompt
        // without loading anything.
        IsComplete = true;
        if (index == 1)
        {
            if (CGlobleConfig.NetWorkType == 1)
            {//WIFI
                CGlobleConfig.isDownloadOnePackage = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {//流量
                CSimpleDialog tips1 = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform,
                  EDialogType.EN_DIALOG_TYPE_ERROR);
                tips1.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tips1.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                tips1.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {//无网络
                CSimpleDialog tips1 = ISingleton<CDialogManager>.Instance().CreateNormalDialog(transform,
                   EDialogType.EN_DIALOG_TYPE_ERROR);
                tips1.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tips1.ShowDialog("需要连接网络才可以更新!", "提示");
                tips1.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }

    /// <summary>
    /// 切换英雄类型刷新grid列表
    /// </summary>
    /// <param name="towerList"></param>
    private void UpdateTowerGrid(List<CTowerData> towerList)
    {
        // Hides every item, then shows only those whose templeteID is in the list. List entries
        // without an item are skipped.
        if (towerList != null && TowerObjList != null)
        {
            ShowTowerGridAll(false);
            for (int i = 0; i < towerList.Count; i++)
            {
                if (TowerObjList.ContainsKey(towerList[i].templeteID))
                {
                    TowerObjList[towerList[i].templeteID].SetActive(true);
                }
            }
            // After repositioning, the spring target of zero scrolls the list back to the top.
            TowerGrid.Reposition();
            SpringPanelTop.target = Vector3.zero;
            SpringPanelTop.enabled = true;
        }
    }

    /// <summary>
    /// 切换类型刷新Grid列表
    /// </summary>
    /// <param name="enemyList"></param>
    private void UpdateEnemyGrid(List<CEnemyTemplete> enemyList)
    {
        if (enemyList != null && EnemyObjList != null)
        {
            ShowEnemyGridAll(false);
            for (int i = 0; i < enemyList.Count; i++)
            {
                if (EnemyObjList.ContainsKey(enemyList[i].ID_))
                {
                    EnemyObjList[enemyList[i].ID_].SetActive(true);
                }
            }
            EnemyGrid.Reposition();
            SpringPanelTop.target = Vector3.zero;
            SpringPanelTop.enabled = true;

            // An empty list leaves the grid empty and keeps the previous right-hand view.
            if (enemyList.Count == 0)
            {
                return;
            }
            // Shows the first enemy of the list, which must have a grid item; an ID_ 100 entry has
            // none and the lookup would throw.
            OnShowEnemyInfo(enemyList[0], EnemyObjList[enemyList[0].ID_]);
            return;
        }
    }

    /// <summary>
    /// Also used with false as the first step of every filter change.
    /// </summary>
    private void ShowTowerGridAll(bool isActive)
    {
        if (TowerObjList != null)
        {
            foreach (var item in TowerObjList)
            {
                item.Value.SetActive(isActive);
            }
        }
    }
    private void ShowEnemyGridAll(bool isActive)
    {
        if (EnemyObjList != null)
        {
            foreach (var item in EnemyObjList)
            {
                item.Value.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// 获取英雄状态
    /// </summary>
    /// <param name="towerData"></param>
    /// <returns></returns>
    private IllustratedTowerState GetTowerState(CTowerData towerData)
    {
        // Owned towers are Advanced or Possess; unowned ones are Compose, Collect or UnKnown.
        // Every path sets a value, so None is never returned.
        IllustratedTowerState state = IllustratedTowerState.None;
        if (towerData.IsHave_)
        {
            // For example, an owned 3-star tower with 25 chips against a maximum of 20 is
            // Advanced; an owned 5-star tower is Possess whatever its chips.
            if (towerData.TowerStar < 5 && towerData.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(towerData.TowerStar))
            {
                state = IllustratedTowerState.Advanced;
            }
            else
            {
                state = IllustratedTowerState.Possess;
            }
        }
        else
        {
            // An unowned tower with 0 chips is UnKnown even when NeedChipNum_ is 0. For example, 5
            // of 10 chips is Collect, and 10 of 10 is Compose.
            if (towerData.ChipNumber_ > 0 && towerData.ChipNumber_ >= towerData.NeedChipNum_)
            {
                state = IllustratedTowerState.Compose;
            }
            else if (towerData.ChipNumber_ > 0 && towerData.ChipNumber_ < towerData.NeedChipNum_)
            {
                state = IllustratedTowerState.Collect;
            }
            else
            {
                state = IllustratedTowerState.UnKnown;
            }
        }
        return state;
    }
    /// <summary>
    /// 设置合成
    /// </summary>
    private void SetCompound()
    {
        // Needs both the selected tower and its grid item, which OnShowTowerInfo sets before the
        // compose button can be clicked.
        if (SelectTower != null && SelectObj != null)
        {
            int cid = SelectTower.templeteID;

            // Spends exactly the needed chips, so extra chips carry over to the owned tower.
            if (SelectTower.ChipNumber_ >= SelectTower.NeedChipNum_)
            {
                SelectTower.ChipNumber_ -= SelectTower.NeedChipNum_;
                SelectTower.IsHave_ = true;
            }
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(10, string.Empty, "[]", 0, 0, "[]", SelectTower.templeteID.ToString() + "_" + SelectTower.TowerStar);

            // The player data is written first, then the log is saved and sent.
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

            // The new state is computed after ownership changes; it is normally Possess or
            // Advanced.
            IllustratedTowerState state = GetTowerState(SelectTower);
            // This name uses a different format from InitTowerGrid: the state's value times 1000,
            // then the ID padded to two digits. For example, a state value of 3 and ID 7 give
            // 300007.
            SelectObj.name = ((int)state * 1000).ToString() + cid.ToString().PadLeft(2, '0');

            CSystemIllustratedTowerItem item = SelectObj.GetComponent<CSystemIllustratedTowerItem>();
            if (item != null)
            {
                item.SetTowerInfo(SelectTower, state);
            }
            // The reward panel is told to show goods ID 300 plus the template ID, count 1, marked
            // as a composed tower and not a lottery one.
            ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(300 + SelectTower.templeteID, 1);
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = true;
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = false;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);

            // Resets the filter to All and shows every tower item. The tab kind is not changed.
            SetTypeButton(IllustratedType.All);
            List<CTowerData> towerList = ISingleton<CSystemIllustratedDataManager>.Instance().TowerList;
            if (towerList != null && TowerObjList != null)
            {
                ShowTowerGridAll(false);
                for (int i = 0; i < towerList.Count; i++)
                {
                    if (TowerObjList.ContainsKey(towerList[i].templeteID))
                    {
                        TowerObjList[towerList[i].templeteID].SetActive(true);
                    }
                }
                TowerGrid.Reposition();
                // repositionNow asks the grid for another layout pass on top of the immediate
                // Reposition call.
                TowerGrid.repositionNow = true;
                // Scrolls so the composed item is in view. For example, an item at local y -240
                // gives a target of (0, 240, 0).
                SpringPanelTop.target = new Vector3(0, Math.Abs(SelectObj.transform.localPosition.y), 0); ;
                SpringPanelTop.enabled = true;
            }
        }
    }
    /// <summary>
    /// 设置升级
    /// </summary>
    private void SetAdvanced()
    {

        if (SelectTower != null && SelectObj != null)
        {
            // Spends the chips for the current star before the star goes up.
            if (SelectTower.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(SelectTower.TowerStar))
            {
                SelectTower.ChipNumber_ -= CGlobleConfig.GetHeroDebrisMax(SelectTower.TowerStar);
            }
            AdvancedPanel.gameObject.SetActive(true);
            // The advance panel gets the tower before AddStarLevel runs, so it sees the tower at
            // its old star level.
            AdvancedPanel.gameObject.GetComponent<CSystemIllustratedAdvancedManager>().SetAdvancedInfo(SelectTower);
            SelectTower.AddStarLevel(1);
            CGameData.Instance().GetWriteGameLogMgr().CreateEvolutionLog(SelectTower.templeteID, 400 + SelectTower.templeteID, SelectTower.TowerStar);

            List<CSellGoods> selllist = new List<CSellGoods>();
            CSellGoods sell = new CSellGoods();
            sell.item_id = 400 + SelectTower.templeteID;
            // Uses TowerStar minus 1 after the increase, which is the old level's maximum. For
            // example, going from star 2 to 3 logs GetHeroDebrisMax(2), the amount just spent.
            sell.item_num = CGlobleConfig.GetHeroDebrisMax(SelectTower.TowerStar - 1);
            selllist.Add(sell);

            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(16, SelectTower.templeteID.ToString(), JsonMapper.ToJson(selllist), 0, 0, "[]", string.Empty);

            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

            // The state after the upgrade picks the item's new name and the view OnShowTowerInfo
            // opens.
            IllustratedTowerState state = GetTowerState(SelectTower);
            SelectObj.name = ((int)state * 1000).ToString() + SelectTower.templeteID.ToString().PadLeft(2, '0');

            CSystemIllustratedTowerItem item = SelectObj.GetComponent<CSystemIllustratedTowerItem>();
            if (item != null)
            {
                item.SetTowerInfo(SelectTower, state);
            }
            TowerGrid.Reposition();
            TowerGrid.repositionNow = true;
            SpringPanelTop.target = new Vector3(0, Math.Abs(SelectObj.transform.localPosition.y), 0);
            SpringPanelTop.enabled = true;
            // Redraws the detail side with the new star and starts loading the model again.
            OnShowTowerInfo(SelectTower, state, SelectObj);
        }
    }
    /// <summary>
    /// 更新完成刷新界面信息
    /// </summary>
    private void OnUpdateCompleteTower()
    {
        // Redraws the current tower as owned, whatever its chip count, when the complete event
        // arrives.
        OnShowTowerInfo(SelectTower, IllustratedTowerState.Possess, SelectObj);
    }

    /// <summary>
    /// 模型回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="result"></param>
    private void OnModelInit(SAssetResult obj, EDownLoadResult result)
    {
        // On a failed download or a missing bundle, no model is built, but IsComplete is still set
        // at the end so input unlocks.
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // Uses the kind current when the callback arrives, not when the request was made.
            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
            {
                // Towers use SkinName_3_ and enemies SkinName_ as the asset name inside the
                // bundle.
                ModelPrefab = obj.AssetBundleObj.Load(SelectTower.GetTemplete().SkinName_3_, typeof(GameObject));
            }
            else if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                ModelPrefab = obj.AssetBundleObj.Load(SelectEnemy.SkinName_, typeof(GameObject));
            }
            // Unload(false) frees the bundle but keeps the prefab already loaded from it.
            obj.AssetBundleObj.Unload(false);

            ModelObj = Instantiate(ModelPrefab) as GameObject;
            ModelObj.transform.parent = ModelShow.transform;
            // Fixed offset and a scale of 500 fit the model into the UI; enemy models are also
            // scaled by IllustratedModelScale_.
            ModelObj.transform.localPosition = new Vector3(-1230, -770, 0);

            if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
            {
                ModelObj.transform.localScale = Vector3.one * 500f;
            }
            else if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                ModelObj.transform.localScale = Vector3.one * 500f * SelectEnemy.IllustratedModelScale_;
            }

            // Each model prefab needs a child named "Model"; otherwise GetComponent runs on a null
            // transform and throws.
            Animation_ = ModelObj.transform.FindChild("Model").GetComponent<Animation>();
            if (Animation_ != null)
            {
				// Towers start on idle and enemies on run, each only if the clip exists.
				if (ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Tower)
				{
                    if (Animation_["idle"] != null)
					{
						OnPlay("idle");
					}

				}
				else if(ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
				{
                    if (Animation_["run"] != null)
					{
						OnPlay("run");
					}
				}
			}
			ModelObj.AddComponent<SpinWithMouse>();

            // Capsule of radius 0.5 and height 1.8 along the Y axis (direction 1), so the model
            // can receive clicks and drags.
            CapsuleCollider ecol = ModelObj.AddComponent<CapsuleCollider>();
            ecol.radius = 0.5f;
            ecol.height = 1.8f;
            ecol.direction = 1;
			// Only descendants are moved to layer_look; the root keeps its own layer.
			SetObjSkillLayer(ModelObj.transform, LayerMask.NameToLayer("layer_look"));

            // If the TowerInfo page opened while the model was loading, the new model starts
            // hidden.
            if (TowerInfo.activeSelf && ModelObj != null)
            {
                ModelObj.SetActive(false);
            }
        }
        // Reached on success and failure alike, so a failed load never leaves the window locked.
        IsComplete = true;
    }

	/// <summary>
	/// 设置特的层 
	/// </summary>
	/// <param name="parent">Parent.</param>
	private void SetObjSkillLayer(Transform parent, int layer)
	{
		// Walks the hierarchy depth-first and sets each child's layer before that child's own
		// children.
		for ( int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild (i);
			child.gameObject.layer = layer;
			SetObjSkillLayer (child, layer);
		}
	}

    /// <summary>
    /// 销毁资源
    /// </summary>
    private void ReleaseAssets()
    {
        if (ModelObj != null)
        {
            // DestroyObject removes the instance at the end of the frame. The field keeps its
            // reference, which Unity's null check reports as null once the object is gone.
            DestroyObject(ModelObj);
        }
        if (ModelPrefab != null)
        {
            // The second argument allows destroying an asset, which is needed for an object loaded
            // from a bundle.
            DestroyImmediate(ModelPrefab, true);
        }
        // Frees assets that no longer have references after the model and prefab are gone.
        Resources.UnloadUnusedAssets();
    }

    private GameObject GetCompoundTowerObj(int id)
    {
        // Linear search by key over TowerObjList; returns null when the ID has no item.
        foreach (var item in TowerObjList)
        {
            if (id == item.Key)
            {
                return item.Value;
            }
        }
        return null;
    }

    void OnPlay(string name)
    {
        // A missing clip or a missing model makes this do nothing.
        if (Animation_ != null && Animation_[name] != null)
        {
            // Idle and every enemy clip loop. Other tower clips such as skill1 play once, which
            // lets Update switch back to idle when they end.
            if (name == "idle" || ISingleton<CSystemIllustratedDataManager>.Instance().Kind == IllustratedKind.Enemy)
            {
                Animation_[name].wrapMode = WrapMode.Loop;
                CurStatusType_ = 0;
            }
            else
            {
                Animation_[name].wrapMode = WrapMode.Once;
            }            
            // Blends from the current clip into the requested one instead of cutting to it.
            Animation_.CrossFade(name);
        }
    }

}
