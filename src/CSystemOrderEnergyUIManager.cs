/*
 * Window for buying energy with diamonds in one of three packs, each showing its diamond price and
 * energy count. A pack click records its price, count and an order product id (6, 7 or 8). If
 * CheckDiamond passes, energy is added and diamonds deducted at once; otherwise the player is sent
 * to recharge, through a dialog when logged in to NetEase or else by opening the order panel.
 * While enabled, it also handles EN_ORDER_SUCCE_POWER, which adds the selected pack's energy
 * without deducting diamonds.
 */
using UnityEngine;
using Calratec;

/// <summary>
/// 购买体力
/// </summary>
public class CSystemOrderEnergyUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public GameObject PayButton1;
    public GameObject PayButton2;
    public GameObject PayButton3;

    public UILabel EnergyPrice1;
    public UILabel EnergyPrice2;
    public UILabel EnergyPrice3;
    public UILabel EnergyNum1;
    public UILabel EnergyNum2;
    public UILabel EnergyNum3;

    /// <summary>
    /// Static initializers run before instance fields, so these start as pack 1's values, 50 and 1.
    /// </summary>
    private int pay_price = energy_price1;
    private int pay_num = energy_num1;

    static int energy_price1 = 50;
    static int energy_price2 = 250;
    static int energy_price3 = 800;

    static int energy_num1 = 1;
    static int energy_num2 = 5;
    static int energy_num3 = 20;

    void OnEnable()
    {
        UIEventListener.Get(CloseButton).onClick += OnClickButtonEvent;
        UIEventListener.Get(PayButton1).onClick += OnClickButtonEvent;
        UIEventListener.Get(PayButton2).onClick += OnClickButtonEvent;
        UIEventListener.Get(PayButton3).onClick += OnClickButtonEvent;
        // The callback receives true and grants pay_num, the pack last clicked in this window, or
        // pack 1 after Start.
        Messenger.AddListener<bool>(OnPayEnergyCallBack,ESystemEventType.EN_ORDER_SUCCE_POWER);
        AnimationStart(true);
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_ENERGY_PANEL);
    }

    void OnDisable()
    {
        UIEventListener.Get(CloseButton).onClick -= OnClickButtonEvent;
        UIEventListener.Get(PayButton1).onClick -= OnClickButtonEvent;
        UIEventListener.Get(PayButton2).onClick -= OnClickButtonEvent;
        UIEventListener.Get(PayButton3).onClick -= OnClickButtonEvent;
        Messenger.RemoveListener<bool>(OnPayEnergyCallBack, ESystemEventType.EN_ORDER_SUCCE_POWER);
    }

    void Start()
    {
        EnergyPrice1.text = energy_price1.ToString();
        EnergyPrice2.text = energy_price2.ToString();
        EnergyPrice3.text = energy_price3.ToString();
        EnergyNum1.text = "体力x" + energy_num1;
        EnergyNum2.text = "体力x" + energy_num2;
        EnergyNum3.text = "体力x" + energy_num3;
        pay_price = energy_price1;
        pay_num = energy_num1;
    }

    void OnClickButtonEvent(GameObject obj)
    {
        if (obj == CloseButton)
        {
            TweenEnd();
        }
        else
        {
            if (obj == PayButton1)
            {
                pay_price = energy_price1;
                pay_num = energy_num1;
                // OrderPID picks the product that the order panel shows and sends if diamonds are
                // short.
                ISingleton<CGameOrderManager>.instance.OrderPID = 6;
            }
            else if (obj == PayButton2)
            {
                pay_price = energy_price2;
                pay_num = energy_num2;
                ISingleton<CGameOrderManager>.instance.OrderPID = 7;
            }
            else if (obj == PayButton3)
            {
                pay_price = energy_price3;
                pay_num = energy_num3;
                ISingleton<CGameOrderManager>.instance.OrderPID = 8;
            }

            // For pack 2, this checks that the player can afford 250 diamonds.
            if (CSystemShopDataManager.Instance().CheckDiamond(pay_price))
            {
                // isorder defaults to false, so this path also deducts diamonds.
                OnPayEnergyCallBack();
            }
            else
            {
                if (CGlobleConfig.IsLoginNetEase)
                {
                    ShowDialog();
                }
                else
                {
                    CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
                }
            }
        }
    }

    /// <summary>
    /// 跳转获取钻石界面
    /// </summary>
    void ShowDialog()
    {
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dialog.ShowDialog("钻石不足，是否充值", "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
        dialog.DestoryOnClick(true);
        // Button 1 opens the shop's payment view; any other button only closes the dialog.
        dialog.delegate_ = OnDialogClickHandleEvent;
    }

    void OnDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            Messenger.Broadcast(EUIEventType.EN_UI_SHOP_SHOPPAYSHOW);
        }
    }

    /// <summary>
    /// 成功购买体力
    /// </summary>
    void OnPayEnergyCallBack(bool isorder = false)
    {
        // For pack 3 bought with diamonds: 20 energy added and 800 diamonds deducted; a completed
        // order adds only the energy.
        CGameData.Instance().AddLife(pay_num);
        if (!isorder)
        {
            CGameData.Instance().CoustDiamond(pay_price);
        }
    }
}
