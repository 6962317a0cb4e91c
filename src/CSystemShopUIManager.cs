/*
 * Drives the shop window's three tabs and the draw flow behind its fruit purchases. Start sets
 * panel depths, fills all three tabs from the shop data manager and recharge config, and picks the
 * opening tab. A buy click either starts a draw at once when diamonds suffice or hands off to an
 * order flow, whose completion events call back into InitBalance or GetDebris. GetDebris spends
 * diamonds, logs the result and spawns animated heads. The last head's tween then reveals
 * non-debris results one by one and saves and sends player data. Update refreshes the flash-sale
 * countdown once per second from the shared fsTime_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BrivoRix.Unity3d;
using Calratec;
/// <summary>
/// 富贵小镇商店 UI逻辑管理
/// </summary>
public class CSystemShopUIManager : CBaseWindow
{
    /// <summary>
    /// Panels and labels below are wired in the Unity inspector; Start lifts PromptPanel, PayPanel,
    /// OtherPanel and Balance above this window's own panel so they draw in front of it.
    /// </summary>
    public UIPanel OtherPanel;
    public GameObject FoodButton;
    public UISprite FoodSprite;
    public GameObject LimitButton;
    public UISprite LimitSprite;
    public GameObject PayButton;
    public UISprite PaySprite;
    public GameObject CloseButton;
    public GameObject FoodObj;
    public GameObject LimitObj;
    public GameObject PayObj;
    public GameObject Balance;
    public GameObject BuyOnceButton;
    public GameObject BuyTenButton;
    public UILabel OnceLabel;
    public UILabel TenLabel;
    public GameObject GoodsInfo;
    public UILabel GoodsTitle;
    public UILabel GodosDesc;
    public GameObject OnecFoodHead;
    public GameObject TenFoodHead;
    public UIGrid DebrisGrid;
    public GameObject SureButton;
    public GameObject OnceButton;
    public GameObject TenButton;
    public GameObject HeadItem;
    public UILabel BuyLabel;
    public UILabel DiamondNum;
    public Transform Origin;
    public UILabel FlashSale;
    public UILabel FlashSaleBg;
    public UILabel FlashSaleTime;
    public UILabel PromptTime;
    public UIPanel PromptPanel;
    public UIGrid PromptGrid;
    public GameObject PromptItem;
    public GameObject FlashSaleTimeBg;
    public UIPanel PayPanel;
    public GameObject PayItem;

    #region private menber
    /// <summary>
    /// Seconds gathered since the countdown label was last refreshed; Update resets it once it
    /// reaches one second.
    /// </summary>
    private float deltatime_;
    /// <summary>
    /// False while a draw is animating or its reveals are still pending; the Sure, Once and Ten
    /// buttons do nothing until OnLotteryHero sets it back to true.
    /// </summary>
    bool isTweenOver = true;
    /// <summary>
    /// Head objects spawned by the latest draw, kept so OnClearDebrisObj can destroy them before
    /// the next draw.
    /// </summary>
    List<GameObject> HeadList = new List<GameObject>();
    /// <summary>
    /// Flash-sale item rows cloned from PromptItem; InitLimitData destroys and rebuilds them on
    /// every refresh so rows never pile up.
    /// </summary>
    List<GameObject> PromptList = new List<GameObject>();
    /// <summary>
    /// Draw results that get a reveal window, filled by GetDebris with every result except
    /// GetDebris and GetNothing types.
    /// </summary>
    List<LotteryTower> LotteryList_ = new List<LotteryTower>();
    /// <summary>
    /// Flash-sale state shared by the limit tab, the startup tab choice and the per-second
    /// countdown in Update.
    /// </summary>
    FlashSaleTime fsTime_ = null;
    bool IsAtFoodSuccess_ = false;
    /// <summary>
    /// Index into LotteryList_ of the next result OnLotteryHero will reveal; GetDebris resets it to
    /// zero.
    /// </summary>
    int LotteryCount_ = 0;
    #endregion
    /// <summary>
    /// Runs after the first OnEnable, so listeners are already registered when InitData builds the
    /// tabs. Example: a window panel depth of 10 gives 11 to the prompt and pay panels, 12 to
    /// OtherPanel and 13 to Balance, so the result popup covers everything else.
    /// </summary>
    void Start()
    {
        int tempDepth = gameObject.GetComponent<UIPanel>().depth + 1;
        PromptPanel.depth = tempDepth;
        PayPanel.depth = tempDepth;
        OtherPanel.depth = tempDepth + 1;
        Balance.GetComponent<UIPanel>().depth = tempDepth + 2;
        InitData();
    }

    void Update()
    {
        // The counter is reset to zero, not reduced by one second, so any overshoot is dropped and
        // the label refreshes at most once per second.
        if (deltatime_ >= 1.0f)
        {
            deltatime_ = 0.0f;
            SetPromptShow(fsTime_);
        }
        deltatime_ += Time.deltaTime;
    }



    #region

    void OnEnable()
    {
        // Shop data is reloaded each time the window is shown, before the flash-sale state is
        // read.
        ISingleton<CSystemShopDataManager>.Instance().InitData();
        FlashSaleTime tempTime = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
        // The first time the window opens while a sale is running, IsPassSelling is set to true;
        // later openings leave it unchanged.
        if (tempTime != null
            && !ISingleton<CSystemShopDataManager>.Instance().IsPassSelling
            && tempTime.Type == ShopFlashSaleType.Selling)
        {
            ISingleton<CSystemShopDataManager>.Instance().IsPassSelling = true;
        }
        // Every handler added here has a matching removal in OnDisable; a handler added without
        // its removal would fire twice after the window is shown again.
        UIEventListener.Get(FoodButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(LimitButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(PayButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(BuyOnceButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(BuyTenButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(SureButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(OnceButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(TenButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(OnecFoodHead).onPress += OnButtonPress;
        UIEventListener.Get(TenFoodHead).onPress += OnButtonPress;
        Messenger.AddListener<FlashSaleTime>(UpdateFlashSaleTime, EUIEventType.EN_UI_SHOP_FLASHSALESHOW);
        Messenger.AddListener(OnShopPayShow, EUIEventType.EN_UI_SHOP_SHOPPAYSHOW);
        Messenger.AddListener(OnLotteryHero, EUIEventType.EN_UI_SHOP_LOTTERYHERO);
        Messenger.AddListener<int>(OnBuyShopFoodHandleEvent, ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE);
        Messenger.AddListener<bool, bool>(OnOrderFoodCallBack, ESystemEventType.EN_ORDER_SUCCE_FOOD);
        AnimationStart(true);
    }

    /// <summary>
    /// Mirrors OnEnable exactly so a hidden window no longer reacts to clicks or shop messages.
    /// </summary>
    void OnDisable()
    {
        UIEventListener.Get(FoodButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(LimitButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(PayButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(BuyOnceButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(BuyTenButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(SureButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(OnceButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(TenButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(OnecFoodHead).onPress -= OnButtonPress;
        UIEventListener.Get(TenFoodHead).onPress -= OnButtonPress;
        Messenger.RemoveListener<int>(OnBuyShopFoodHandleEvent, ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE);
        Messenger.RemoveListener<FlashSaleTime>(UpdateFlashSaleTime, EUIEventType.EN_UI_SHOP_FLASHSALESHOW);
        Messenger.RemoveListener(OnShopPayShow, EUIEventType.EN_UI_SHOP_SHOPPAYSHOW);
        Messenger.RemoveListener(OnLotteryHero, EUIEventType.EN_UI_SHOP_LOTTERYHERO);
        Messenger.RemoveListener<bool, bool>(OnOrderFoodCallBack, ESystemEventType.EN_ORDER_SUCCE_FOOD);
    }

    /// <summary>
    /// Called once the closing animation ends. The window manager then closes the shop panel, and a
    /// battle already in progress is resumed.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_SHOP_PANEL, true);
        if(CGlobleConfig.isStartGame_)
        {
            ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
        }
    }
    #endregion
    #region UIEvent
    /// <summary>
    /// Holding either fruit head shows the GoodsInfo tooltip filled from goods template 202, placed
    /// at x = -110 for the single head or x = 220 for the ten head. Releasing hides it, and so does
    /// a missing template.
    /// </summary>
    void OnButtonPress(GameObject obj, bool ispress)
    {
        if (obj == OnecFoodHead)
        {
            if (ispress)
            {
                GoodsInfo.SetActive(true);
                GoodsInfo.transform.localPosition = new Vector3(-110, 100, 0);
                CGoodsTemplete temple = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(202);
                if (temple != null)
                {
                    GoodsTitle.text = temple.StrName_;
                    GodosDesc.text = temple.StrDesc_;
                }
                else
                {
                    GoodsInfo.SetActive(false);
                }
            }
            else
            {
                GoodsInfo.SetActive(false);
            }
        }
        else if (obj == TenFoodHead)
        {
            if (ispress)
            {
                GoodsInfo.SetActive(true);
                GoodsInfo.transform.localPosition = new Vector3(220, 100, 0);
                CGoodsTemplete temple = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(202);
                if (temple != null)
                {
                    GoodsTitle.text = temple.StrName_;
                    GodosDesc.text = temple.StrDesc_;
                }
                else
                {
                    GoodsInfo.SetActive(false);
                }
            }
            else
            {
                GoodsInfo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Single click handler for every button, told apart by reference. The button sound always
    /// plays first, and an object that matches none of the buttons does nothing more.
    /// </summary>
    void OnButtonClickCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == FoodButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == LimitButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == PayButton)
        {
            SetButtonPressed(obj);
        }
        else if (obj == CloseButton)
        {
            TweenEnd();
        }
        else if (obj == BuyOnceButton)
        {
            // With enough diamonds, InitBalance opens the result popup and starts the draw at
            // once. Otherwise the order flow starts, using FirstBuyFood until the shop log records
            // a single fruit purchase.
            int diamondValue = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_;
            bool tempValue = ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(diamondValue);
            if (tempValue)
            {
                InitBalance(true);
            }
            else
            {
                if (!CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood)
                {
                    OnDialogShow(ProductOrderType.FirstBuyFood);
                }
                else
                {
                    OnDialogShow(ProductOrderType.OneFood);
                }
            }
        }
        else if (obj == BuyTenButton)
        {
            int diamondValue = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_;
            bool tempValue = ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(diamondValue);
            if (tempValue)
            {
                InitBalance(false);
            }
            else
            {
                OnDialogShow(ProductOrderType.TenFood);
            }
        }
        else if (obj == SureButton)
        {
            // The repeat and confirm buttons inside the result popup are gated on isTweenOver, so
            // a second draw or a close cannot start while heads are still growing or reveals are
            // pending.
            if (isTweenOver)
            {
                Balance.SetActive(false);
            }
        }
        else if (obj == OnceButton)
        {
            if (isTweenOver)
            {
                int diamondValue = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_;
                bool tempValue = ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(diamondValue);
                if (tempValue)
                {
                    // Repeats a draw without reopening the popup, since it is already showing. If
                    // diamonds have run out, the popup is hidden and the order flow starts.
                    StartCoroutine(GetDebris(true));
                }
                else
                {
                    OnDialogShow(ProductOrderType.OneFood);
                    Balance.SetActive(false);
                }
            }
        }
        else if (obj == TenButton)
        {
            if (isTweenOver)
            {
                int diamondValue = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_;
                bool tempValue = ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(diamondValue);
                if (tempValue)
                {
                    StartCoroutine(GetDebris(false));
                }
                else
                {
                    OnDialogShow(ProductOrderType.TenFood);
                    Balance.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化页面数据
    /// </summary>
    void InitData()
    {
        InitFoodData();
        InitLimitData();
        InitPayData();
        // ShopPanelIndex chooses the opening tab: 0 opens the limit tab only while a sale is
        // selling and the fruit tab otherwise, 1 opens limit, 2 opens pay, and any other value
        // opens fruit. It is then set to 2, so the next opening that does not set it lands on the
        // pay tab.
        if (CGlobleConfig.ShopPanelIndex == 0)
        {
            if (fsTime_.Type == ShopFlashSaleType.Selling)
            {
                SetButtonPressed(LimitButton);
            }
            else
            {
                SetButtonPressed(FoodButton);
            }
        }
        else if (CGlobleConfig.ShopPanelIndex == 1)
        {
            SetButtonPressed(LimitButton);
        }
        else if (CGlobleConfig.ShopPanelIndex == 2)
        {
            SetButtonPressed(PayButton);
        }
        else
        {
            SetButtonPressed(FoodButton);
        }
        CGlobleConfig.ShopPanelIndex = 2;

        //发送没有发货的订单号
        SendNotDeliverOrderIDMessage();

    }

    /// <summary>
    /// 发送没有发货的订单
    /// </summary>
    void SendNotDeliverOrderIDMessage()
    {
        // Each pending order is rebroadcast as a success event, then the manager's list is
        // cleared. A window opened a second time therefore does not deliver the same orders again.
        List<NtOrderInfo> tempList = ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos;
        for (int i = 0; i < tempList.Count; i++)
        {
            Messenger.Broadcast<NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE, tempList[i]);
        }
        ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Clear();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="obj"></param>
    void SetButtonPressed(GameObject obj)
    {
        // Exactly one content object is shown and its tab sprite is set to the pressed art, while
        // the other two are set to normal. MakePixelPerfect resizes each sprite to its new art.
        // Any other object changes nothing.
        if (obj == FoodButton)
        {
            FoodObj.SetActive(true);
            FoodSprite.spriteName = "texture_shop_FoodPressed";
            FoodSprite.MakePixelPerfect();
            LimitSprite.spriteName = "texture_shop_LimitedTimeSaleNormal";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(false);
            PayObj.SetActive(false);
            PaySprite.spriteName = "texture_shop_PayNormal";
            PaySprite.MakePixelPerfect();
        }
        else if (obj == LimitButton)
        {
            FoodObj.SetActive(false);
            FoodSprite.spriteName = "texture_shop_FoodNormal";
            FoodSprite.MakePixelPerfect();
            LimitSprite.spriteName = "texture_shop_LimitedTimeSalePressed";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(true);
            PayObj.SetActive(false);
            PaySprite.spriteName = "texture_shop_PayNormal";
            PaySprite.MakePixelPerfect();
        }
        else if (obj == PayButton)
        {
            FoodObj.SetActive(false);
            FoodSprite.spriteName = "texture_shop_FoodNormal";
            FoodSprite.MakePixelPerfect();
            LimitSprite.spriteName = "texture_shop_LimitedTimeSaleNormal";
            LimitSprite.MakePixelPerfect();
            LimitObj.SetActive(false);
            PayObj.SetActive(true);
            PaySprite.spriteName = "texture_shop_PayPressed";
            PaySprite.MakePixelPerfect();
        }
    }
    #endregion
    #region Food
    void InitFoodData()
    {
        // The result popup starts hidden, and the price labels show the single and ten draw costs
        // from LotteryData.
        Balance.SetActive(false);
        OnceLabel.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_.ToString();
        TenLabel.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_.ToString();
    }

    /// <summary>
    /// All the work runs in the first step of the coroutine; the final yield only lets it be
    /// started with StartCoroutine. Flags and counters are reset first, so isTweenOver stays false
    /// until the reveal chain ends.
    /// </summary>
    IEnumerator GetDebris(bool isOnce)
    {
        LotteryList_.Clear();
        LotteryCount_ = 0;
        isTweenOver = false;
        if (isOnce)
        {
            OnClearDebrisObj();
            LotteryTower lotteryData = ISingleton<CSystemShopDataManager>.Instance().GetRandomOnce();
            CGameData.Instance().GetWriteGameLogMgr().CreateDrawCardLog(1);
            List<CSellGoods> tempGoodsList = new List<CSellGoods>();
            CSellGoods tempGoods = new CSellGoods();
            tempGoods.item_id = 202;
            tempGoods.item_num = 1;
            tempGoodsList.Add(tempGoods);
            // The full draw cost is deducted. The value CoustDiamond returns is logged as the
            // second figure and the cost minus it as the first. Example: a cost of 100 with a
            // return of 30 logs 70 and 30.
            int costfree = CGameData.Instance().CoustDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_);
            CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("DrawCard", ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_ - costfree, costfree);
            // Goods ids for the log are built from the tower template id: a hero is logged as id +
            // 300 and any debris result as the template at id + 400. Example: template 5 gives 305
            // or the ID_ of template 405. Only the plain GetDebris type also adds debris directly
            // through AddDebris.
            int towerid = lotteryData.towerData.templeteID;
            if (lotteryData.type == ShopLuckDraw.GetHero)
            {
                CSellGoods heroGoods = new CSellGoods();
                heroGoods.item_id = towerid + 300;
                heroGoods.item_num = 1;
                tempGoodsList.Add(heroGoods);
            }
            else if (lotteryData.type == ShopLuckDraw.GetDebris || lotteryData.type == ShopLuckDraw.GetDebrisByModel || lotteryData.type == ShopLuckDraw.GetDebrisByUnModel)
            {
                CGoodsTemplete goodstemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(400 + lotteryData.towerData.templeteID);
                CSellGoods tempGoods1 = new CSellGoods();
                tempGoods1.item_id = goodstemplete.ID_;
                tempGoods1.item_num = 1;
                tempGoodsList.Add(tempGoods1);
                if (lotteryData.type == ShopLuckDraw.GetDebris)
                {
                    ISingleton<CSystemShopDataManager>.Instance().AddDebris(towerid, lotteryData.number);
                }
            }
            // Results other than GetDebris and GetNothing go into the reveal queue that
            // OnLotteryHero walks once the tween ends.
            if (lotteryData.type != ShopLuckDraw.GetDebris && lotteryData.type != ShopLuckDraw.None)
            {
                LotteryList_.Add(lotteryData);
            }
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(14, string.Empty,
                "[]", 0, 0, LitJson.JsonMapper.ToJson(tempGoodsList), string.Empty);
            // The head starts at zero scale under the grid, and DebrisTween grows it to full size.
            // The single draw passes true, so its tween starts the reveal and save chain.
            GameObject Tower = Instantiate(HeadItem) as GameObject;
            if (Tower != null)
            {
                DebrisGrid.transform.localPosition = new Vector3(0, 45, 0);
                Tower.transform.localPosition = Vector3.zero;
                Tower.transform.parent = DebrisGrid.transform;
                Tower.transform.localScale = Vector3.zero;
                Tower.SetActive(true);
                CSystemShopFoodItem ShopFood = Tower.GetComponent<CSystemShopFoodItem>();
                if (ShopFood != null)
                {
                    ShopFood.InitData(lotteryData, 0);
                }
                HeadList.Add(Tower);
                StartCoroutine(DebrisTween(Tower, 0, true));
            }
        }
        else
        {
            OnClearDebrisObj();
            // A null list skips the whole ten draw: no diamonds are spent, no log is written and
            // nothing is added.
            List<LotteryTower> lotteryDataList = ISingleton<CSystemShopDataManager>.Instance().GetRandomTen();
            if (lotteryDataList != null)
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateDrawCardLog(2);
                List<CSellGoods> tempGoodsList = new List<CSellGoods>();
                CSellGoods tempGoods = new CSellGoods();
                tempGoods.item_id = 202;
                tempGoods.item_num = 10;
                tempGoodsList.Add(tempGoods);
                int costfree = CGameData.Instance().CoustDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("DrawCard", ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_ - costfree, costfree);
                // The ten draw also adds ten of goods 202 through AddGoods before the results are
                // processed.
                ISingleton<CSystemShopDataManager>.Instance().AddGoods(202, 10);
                DebrisGrid.transform.localPosition = new Vector3(-271, 114, 0);
                float delayTime = 0;
                for (int i = 0; i < lotteryDataList.Count; i++)
                {
                    int towerid = lotteryDataList[i].towerData.templeteID;
                    if (lotteryDataList[i].type == ShopLuckDraw.GetHero)
                    {
                        CSellGoods heroGoods = new CSellGoods();
                        heroGoods.item_id = towerid + 300;
                        // In the ten draw, hero entries log the template's InitialStar_ as the
                        // count and debris entries log the result's number.
                        heroGoods.item_num = lotteryDataList[i].towerData.GetTemplete().InitialStar_;
                        tempGoodsList.Add(heroGoods);
                    }
                    else if (lotteryDataList[i].type == ShopLuckDraw.GetDebris
                        || lotteryDataList[i].type == ShopLuckDraw.GetDebrisByModel
                        || lotteryDataList[i].type == ShopLuckDraw.GetDebrisByUnModel)
                    {
                        CGoodsTemplete goodstemplete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(400 + lotteryDataList[i].towerData.templeteID);
                        CSellGoods tempGoods1 = new CSellGoods();
                        tempGoods1.item_id = goodstemplete.ID_;
                        tempGoods1.item_num = lotteryDataList[i].number;
                        tempGoodsList.Add(tempGoods1);
                        if (lotteryDataList[i].type == ShopLuckDraw.GetDebris)
                        {
                            ISingleton<CSystemShopDataManager>.Instance().AddDebris(towerid, lotteryDataList[i].number);
                        }
                    }
                    if (lotteryDataList[i].type != ShopLuckDraw.GetDebris
                        && lotteryDataList[i].type != ShopLuckDraw.None)
                    {
                        LotteryList_.Add(lotteryDataList[i]);
                    }
                    GameObject Tower = Instantiate(HeadItem) as GameObject;
                    if (Tower != null)
                    {
                        Tower.transform.localPosition = Vector3.zero;
                        Tower.transform.parent = DebrisGrid.transform;
                        Tower.transform.localScale = Vector3.zero;
                        Tower.SetActive(true);
                        // Heads are staggered 0.2 s apart. Example: ten results use delays 0, 0.2
                        // … 1.8, so the last 0.5 s tween ends about 2.3 s after the draw starts.
                        delayTime = i * 0.2f;
                        CSystemShopFoodItem ShopFood = Tower.GetComponent<CSystemShopFoodItem>();
                        if (ShopFood != null)
                        {
                            ShopFood.InitData(lotteryDataList[i], delayTime);
                        }
                        HeadList.Add(Tower);
                        // Only the last head gets the finish callback, so the reveal and save
                        // chain in OnTweenFinished runs once per draw, after every head has grown.
                        if (lotteryDataList.Count == i + 1)
                        {
                            StartCoroutine(DebrisTween(Tower, delayTime, true));
                        }
                        else
                        {
                            StartCoroutine(DebrisTween(Tower, delayTime, false));
                        }
                    }
                }
                // The grid is repositioned once after all heads are added, and the goods list,
                // including the ten fruit, is logged as JSON.
                DebrisGrid.repositionNow = true;
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(14, string.Empty,
                    "[]", 0, 0, LitJson.JsonMapper.ToJson(tempGoodsList), string.Empty);

            }
            else
            {
                isTweenOver = true;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Adds a 0.5 s linear scale tween from zero to one that starts after delayTime. The deal sound
    /// waits for the same delay, so it plays as each head starts to grow.
    /// </summary>
    IEnumerator DebrisTween(GameObject obj, float delayTime, bool isAddCall)
    {
        TweenScale scale = CGlobleConfig.AddToweenScale(obj, Vector3.zero, Vector3.one, 0.5f, delayTime,
            UITweener.Method.Linear, UITweener.Style.Once);
        if (isAddCall)
        {
            EventDelegate.Add(scale.onFinished, new EventDelegate.Callback(OnTweenFinished));
        }
        yield return new WaitForSeconds(delayTime);
        ISingleton<CAudioManager>.Instance().PlayAudio("deal");
    }

    /// <summary>
    /// The null check skips heads that are already destroyed, which Unity reports as null. The grid
    /// is told to lay out again.
    /// </summary>
    void OnClearDebrisObj()
    {
        for (int i = 0; i < HeadList.Count; i++)
        {
            if (HeadList[i] != null)
            {
                Destroy(HeadList[i]);
            }
        }
        HeadList.Clear();
        DebrisGrid.repositionNow = true;
    }

    /// <summary>
    /// Each call opens the goods window for the next queued result, showing item 300 + template id,
    /// and advances LotteryCount_. The first call comes from OnTweenFinished and later ones from
    /// the EN_UI_SHOP_LOTTERYHERO message. When the queue is empty the draw counts as finished.
    /// Example: two queued heroes need three calls, and the third sets isTweenOver.
    /// </summary>
    void OnLotteryHero()
    {
        if (LotteryCount_ < LotteryList_.Count)
        {
            ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(300 + LotteryList_[LotteryCount_].towerData.templeteID, 1);
            ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_ = LotteryList_[LotteryCount_];
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 99);
            LotteryCount_++;
        }
        else
        {
            isTweenOver = true;
        }
    }

    /// <summary>
    /// The reveal starts before saving. The shop log, player data and crystal data are written only
    /// after GetDebris has already deducted diamonds and added debris, and the game log is then
    /// saved and sent.
    /// </summary>
    void OnTweenFinished()
    {
        OnLotteryHero();
        ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
    }
    #endregion
    #region Limit
    void InitLimitData()
    {
        // The limit tab is always filled from the data manager's current flash-sale data. Rows are
        // rebuilt only when the sale type is not Null.
        fsTime_ = ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData();
        SetFlashSaleShow(fsTime_);
        if (fsTime_.Type != ShopFlashSaleType.None)
        {
            for (int i = 0; i < PromptList.Count; i++)
            {
                Destroy(PromptList[i]);
            }
            PromptList.Clear();
            if (fsTime_.PropDataList != null)
            {
                for (int i = 0; i < fsTime_.PropDataList.Count; i++)
                {
                    GameObject Prompt = Instantiate(PromptItem) as GameObject;
                    if (Prompt != null)
                    {
                        // Clones share the template's parent so PromptGrid lays them out, and each
                        // row gets the shared sale time along with its own prop entry.
                        Prompt.transform.parent = PromptItem.transform.parent;
                        Prompt.transform.localScale = Vector3.one;
                        Prompt.SetActive(true);
                        CSystemShopLimitItem item = Prompt.GetComponent<CSystemShopLimitItem>();
                        if (item != null)
                        {
                            item.InitData(fsTime_, fsTime_.PropDataList[i]);
                        }
                        PromptList.Add(Prompt);
                    }
                }
                PromptGrid.repositionNow = true;
            }
        }
    }

    void SetFlashSaleShow(FlashSaleTime fsTime)
    {
        // Before a sale starts, the heading shows the sale start as zero-padded month.day, such as
        // 03.05, and moves left to x = -100 to make room for the time range shown in
        // FlashSaleTime. While selling, the heading is centred and the range is hidden. A Null
        // type leaves the labels unchanged.
        if (fsTime.Type == ShopFlashSaleType.UnSellStart)
        {
            FlashSale.text = "限时特卖售价" + fsTime.StartTime.Month.ToString("D2") + "." + fsTime.StartTime.Day.ToString("D2");
            FlashSale.transform.localPosition = new Vector3(-100, 20, 0);
            FlashSaleBg.text = "限时特卖售价" + fsTime.StartTime.Month.ToString("D2") + "." + fsTime.StartTime.Day.ToString("D2");
            FlashSaleTimeBg.SetActive(true);
            FlashSaleTime.text = fsTime.StartTime.Hour.ToString("D2") + ":" + fsTime.StartTime.Minute.ToString("D2")
                            + " - " + fsTime.EndTime.Hour.ToString("D2") + ":" + fsTime.EndTime.Minute.ToString("D2");
        }
        else if (fsTime.Type == ShopFlashSaleType.Selling)
        {
            FlashSale.text = "限时特卖";
            FlashSaleBg.text = "限时特卖";
            FlashSale.transform.localPosition = new Vector3(0, 20, 0);
            FlashSaleTimeBg.SetActive(false);
        }
    }

    void SetPromptShow(FlashSaleTime fsTime)
    {
        // Called every second from Update. The label gets a prefix for before the start or before
        // the end, then the remaining time text from DateDiff.
        if (fsTime.Type != ShopFlashSaleType.None)
        {
            if (fsTime.Type == ShopFlashSaleType.UnSellStart)
            {
                PromptTime.text = "距离特卖开始还有";
            }
            else if (fsTime.Type == ShopFlashSaleType.Selling)
            {
                PromptTime.text = "距离特卖结束还有";
            }
            PromptTime.text += ISingleton<CSystemShopDataManager>.Instance().DateDiff(fsTime);
        }
        else
        {
            PromptTime.text = "距离特卖开始还有";
            PromptTime.text = "00:00:00";
        }
    }

    /// <summary>
    /// Called by the EN_UI_SHOP_FLASHSALESHOW broadcast, so the limit tab can be refreshed while
    /// the window is open.
    /// </summary>
    void UpdateFlashSaleTime(FlashSaleTime fsTime)
    {
        fsTime_ = fsTime;
        InitLimitData();
    }
    #endregion

    #region Pay
    void InitPayData()
    {
        // One PayItem clone is added per recharge entry. Each is named from Index_ as two digits,
        // for example 7 gives 07. The product order type counts up from 9 in list order, so the
        // third entry gets 11.
        List<CRechargeData> tempList = ISingleton<CRechargeConfig>.Instance().GetCRechargeList();
        if (tempList != null)
        {
            for (int i = 0; i < tempList.Count; i++)
            {
                GameObject PayButton = Instantiate(PayItem) as GameObject;
                if (PayButton != null)
                {
                    PayButton.name = tempList[i].Index_.ToString("D2");
                    PayButton.transform.parent = PayItem.transform.parent;
                    PayButton.transform.localScale = Vector3.one;
                    PayButton.SetActive(true);
                    CSystemShopPayItem payItem = PayButton.GetComponent<CSystemShopPayItem>();
                    if (payItem != null)
                    {
                        payItem.ProductOrderType = i + 9;
                        payItem.InitData(tempList[i]);
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// After a successful order, the draw's diamond cost is credited first, so the deduction inside
    /// GetDebris, started by InitBalance, uses the credited amount. When isorder is false nothing
    /// is credited and the draw runs on the existing balance.
    /// </summary>
    void OnOrderFoodCallBack(bool isone, bool isorder = false)
    {
        if (isorder)
        {
            if (isone)
            {
                CGameData.Instance().AddDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_, true);
            }
            else
            {
                CGameData.Instance().AddDiamond(ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_, true);
            }
        }
        InitBalance(isone);
    }

    /// <summary>
    /// Sets the popup's cost and message, shows only the repeat button that matches the draw size,
    /// starts the draw and then shows the popup.
    /// </summary>
    void InitBalance(bool isOnce)
    {
        if (isOnce)
        {
            DiamondNum.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.OnceDiamond_.ToString();
            BuyLabel.text = "成功购买1个福寿果，赠送：";
            OnceButton.SetActive(true);
            TenButton.SetActive(false);
        }
        else
        {
            DiamondNum.text = ISingleton<CSystemShopDataManager>.Instance().LotteryData.TenDiamond_.ToString();
            BuyLabel.text = "成功购买10个福寿果，赠送：";
            OnceButton.SetActive(false);
            TenButton.SetActive(true);
        }
        StartCoroutine(GetDebris(isOnce));
        Balance.SetActive(true);
    }

    /// <summary>
    /// Switches to the top-up tab. It is used by the EN_UI_SHOP_SHOPPAYSHOW message and by the
    /// recharge dialog's confirm button.
    /// </summary>
    void OnShopPayShow()
    {
        SetButtonPressed(PayButton);
    }

    void OnDialogShow(ProductOrderType orderType)
    {
        // The product id is stored on the order manager before either path, so the order panel or
        // a later payment knows which product was chosen.
        ISingleton<CGameOrderManager>.instance.OrderPID = (int)orderType;
       if(CGlobleConfig.IsLoginNetEase)
        {
            ShowDialog();
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL, 0);
        }
    }

    /// <summary>
    /// Shows a two-button tips dialog asking whether to top up. The dialog destroys itself on any
    /// click, and the choice goes to OnDialogClickHandleEvent.
    /// </summary>
    void ShowDialog()
    {
        CSimpleDialog dlg = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dlg.ShowDialog("钻石不足，是否充值", "提示");
        dlg.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        dlg.DestoryOnClick(true);
        dlg.delegate_ = OnDialogClickHandleEvent;
    }

    void OnDialogClickHandleEvent(int number)
    {
        // Only button 1 opens the pay tab; any other button just closes the dialog.
        if (number == 1)
        {
            OnShopPayShow();
        }
    }

    /// <summary>
    /// Type 1 means a single draw and 2 means a ten draw; other values are ignored. When
    /// IsAtFoodSuccess_ is set, the draw runs without reopening the result popup.
    /// </summary>
    void OnBuyShopFoodHandleEvent(int type)
    {
        if (type == 1)
        {
            if (IsAtFoodSuccess_)
            {
                StartCoroutine(GetDebris(true));
            }
            else
            {
                InitBalance(true);
            }
        }
        else if (type == 2)
        {
            if (IsAtFoodSuccess_)
            {
                StartCoroutine(GetDebris(false));
            }
            else
            {
                InitBalance(false);
            }
        }
    }
}
