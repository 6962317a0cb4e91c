/*
 * Drives one limited-time sale entry in the shop: it shows an item, gates its buy button on the
 * sale state and on how many the player already bought, and completes the purchase. A click either
 * finishes the buy at once when diamonds suffice or offers a jump to the recharge page; finishing
 * can also come later through the LimitPay order message. Completion grants the item, logs it,
 * saves player data and records the buy under a key that combines sale and item IDs. InitData must
 * run before the item is enabled and clicked, since every handler reads the sale and prop data it
 * stores.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSystemShopLimitItem : MonoBehaviour
{
    public UISprite HeadSprite;
    public GameObject Flag;
    public UIButton PanicButton;
    public UISprite PanicButtonBg;
    public UILabel Name;
    public UILabel Number;
    public GameObject PriceObj;
    public UILabel Cost; 

    //外部赋值
    private FlashSaleTime flashSaleTime_;
    private Calratec.PropData propData_;
    private int Type_;
    /// <summary>
    /// Set when a buy starts and cleared when it completes, so an order message is only applied to
    /// the item that started a purchase.
    /// </summary>
    public bool ispay_ = false;

    void OnEnable()
    {
        // Subscriptions are added here and removed in OnDisable, so only enabled items react to
        // clicks and order messages.
        UIEventListener.Get(PanicButton.gameObject).onClick += OnButtonClickCallBack;
        Messenger.AddListener<int, bool>(OnOrderLimitCallBack, ESystemEventType.EN_ORDER_SUCCE_LimitPay);
    }

    void OnDisable()
    {
        UIEventListener.Get(PanicButton.gameObject).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<int, bool>(OnOrderLimitCallBack, ESystemEventType.EN_ORDER_SUCCE_LimitPay);
    }


     // 按键事件回调
    private void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == PanicButton.gameObject)
        {
            // UpdateLimitButton also refreshes the button, and it returns true only while the sale
            // is selling and stock remains.
            if (UpdateLimitButton())
            {
                ispay_ = true;
                ISingleton<CGameOrderManager>.instance.OrderPID = propData_.SMSAgent_;

                //检测是否钻石足够
                if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(propData_.Diamond_))
                {
                    // Diamonds already cover the price, so the purchase completes directly with
                    // isorder false and no diamonds are added first.
                    OnOrderLimitCallBack(propData_.SMSAgent_);
                }
                else
                {
                    // ispay_ stays true here, so a later LimitPay order message for this SMSAgent_
                    // can still complete the buy.
                    ShowDialog();
                }
            }
        }
    }

    //弹出提示框
    private void ShowDialog()
    {
        CSimpleDialog _dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        _dialog.ShowDialog("钻石不足，是否充值", "提示");
        _dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        _dialog.DestoryOnClick(true);
        // The dialog reports the clicked button index to OnDialogClickHandleEvent.
        _dialog.delegate_ = OnDialogClickHandleEvent;
    }

    /// <summary>
    /// 关于购买的回回调
    /// </summary>
    /// <param name="pid"></param>
    private void OnOrderLimitCallBack(int pid, bool isorder = false)
    {
        // Every enabled item hears the broadcast, so both the matching SMSAgent_ and a pending
        // ispay_ are required before acting.
        if (pid == propData_.SMSAgent_ && ispay_)
        {
            ispay_ = false;
            if(isorder)
            {
                // For an order that arrives from the message, Diamond_ is added before
                // OnBuyLimitItemHandleEvent charges the same amount.
                Calratec.CGameData.Instance().AddDiamond(propData_.Diamond_, true);
            }
            OnBuyLimitItemHandleEvent(propData_.ID_);
        }
        
    }

    private void OnBuyLimitItemHandleEvent(int id)
    {
        if (id == propData_.ID_)
        {
            // Type_ comes from UpdateLimitHeadName; if no template was found it stays 0 and
            // neither case grants anything, though the logs and charge below still run.
            switch (Type_)
            {
                case 1:
                    ISingleton<CSystemShopDataManager>.Instance().AddDebris(ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_).Data_, propData_.Number_);
                    break;
                case 2:
                    ISingleton<CSystemShopDataManager>.Instance().AddGoods(propData_.ID_, propData_.Number_);
                    break;
            }


            List<Calratec.CSellGoods> temp = new List<Calratec.CSellGoods>();
            Calratec.CSellGoods tempSell = new Calratec.CSellGoods();
            tempSell.item_id = propData_.ID_;
            tempSell.item_num = propData_.Number_;
            temp.Add(tempSell);
            // The sold goods are serialized as a JSON array holding one item_id and item_num entry
            // for the resource-change log.
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(13, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(temp), string.Empty);  //记录Log

            // The value returned by CoustDiamond splits Diamond_ into the two amounts passed to
            // the usage log.
            int exhaustGold = Calratec.CGameData.Instance().CoustDiamond(propData_.Diamond_);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("LimitBuy", propData_.Diamond_ - exhaustGold, exhaustGold);//记录元宝使用
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateAchievementDetailsLog(3, propData_.Number_);            //记录成就值获得
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLimitBuyLog(propData_.ID_);//记录限购商人购买道具购买记录

            // Data is written to storage before the log is sent, so the saved state already
            // includes this purchase.
            ISingleton<Calratec.CGameDataConfig>.Instance().WriteCrystalData(Calratec.CGameData.Instance().GetCrystalData());//记录元宝变更
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
            Calratec.CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog(); //发送log统计到服务器
            // Key example: sale ID 3 and item 405 give 3405, the same key CheckBuyNumber reads;
            // keys stay distinct per sale only while item IDs are below 1000.
            Calratec.CGameData.Instance().GetPlayerGameShopLog().AddShop(flashSaleTime_.ID * 1000 + propData_.ID_, propData_.Number_); //添加购买记录

            CSimpleDialog _dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            _dialog.ShowDialog("抢购成功", "提示");
            _dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
            _dialog.DestoryOnClick(true);

            // Runs after the buy record is added, so a buy that uses up the stock switches the
            // button to the sold-out sprite.
            UpdateLimitButton();
        }
    }


    //弹出提示框，跳转充值界面
    private void OnDialogClickHandleEvent(int number)
    {
        // Index 1 is treated as the confirm button of the double-button dialog.
        if (number == 1)
        {
            Messenger.Broadcast(EUIEventType.EN_UI_SHOP_SHOPPAYSHOW);
        }
    }

    public void InitData(FlashSaleTime fsTime,Calratec.PropData proData)
    {
        flashSaleTime_ = fsTime;
        propData_ = proData;

        // Head and name must be set up first because they set Type_, which the purchase switch
        // relies on.
        UpdateLimitHeadName();
        UpdateLimitButton();
    }

    //刷新头像及名称
    private void UpdateLimitHeadName()
    {
        Calratec.CGoodsTemplete templateData = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(propData_.ID_);
        if (templateData != null)
        {
            // IDs above 300 use the template's Data_ for the sprite and count as debris (Type_ 1);
            // others use the item ID itself (Type_ 2).
            if (propData_.ID_ > 300)
            {
                HeadSprite.spriteName = "texture_goods_" + templateData.Data_ + "_0";
                HeadSprite.SetDimensions(90, 90);
                Type_ = 1;
            }
            else
            {
                HeadSprite.spriteName = "texture_goods_" + propData_.ID_;
                HeadSprite.SetDimensions(70, 70);
                Type_ = 2;
            }

            //判断是否显示碎片标记
            if (propData_.ID_ < 400 + 1)
            {
                Flag.SetActive(false);
            }
            else
            {
                Flag.SetActive(true);
            }

            Name.text = templateData.StrName_ + " x" + propData_.Number_;
            Number.text = propData_.Number_.ToString();
            Cost.text = "x" + propData_.Diamond_.ToString();
        }
    }


     /// <summary>
    /// 更新按键显示(售完，可购买，未开始)
    /// </summary>
    private bool UpdateLimitButton()
    {
        if (flashSaleTime_.Type == ShopFlashSaleType.Selling)
        {
            // Example: Number_ 5 with 2 bought leaves 3, so the button is enabled; with 5 bought
            // it is 0 and shows sold out.
            int num = propData_.Number_ - CheckBuyNumber();
            if (num > 0)
            {
                PanicButton.enabled = true;
                return true;
            }
            else
            {
                PanicButton.enabled = false;
                PanicButtonBg.spriteName = "texture_shop_SoldOut";
            }
        }
        else if (flashSaleTime_.Type == ShopFlashSaleType.UnSellStart)
        {
            PanicButton.enabled = false;
            PanicButtonBg.spriteName = "texture_shop_NotStarted";
        }
        // Sale states other than Selling and UnSellStart leave the button untouched and still
        // report false.
        return false;
    }


    /// <summary>
    /// 检查物品购买次数
    /// </summary>
    /// <returns></returns>
    private int CheckBuyNumber()
    {
        // An unrecorded key returns -1 and is treated as zero purchases.
        int buyCount = Calratec.CGameData.Instance().GetPlayerGameShopLog().GetShop(flashSaleTime_.ID * 1000 + propData_.ID_);
        if(buyCount == -1)
        {
            return 0;
        }
        return buyCount;
    }
}
