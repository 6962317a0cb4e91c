/*
 * Payment confirmation panel. On Start it looks up the product config for
 * CGameOrderManager.OrderPID and shows its icon, label and pay tips. The confirm button sends an
 * order request for that id. The close button plays the exit tween, whose end callback closes the
 * panel and, during a game, resumes it. Opening the panel during a game sets the time scale to 0.
 */
using UnityEngine;
using Calratec;

/// <summary>
/// 支付弹框界面管理
/// </summary>
public class CSystemOrderUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public GameObject DetermineButton;

    public UISprite PIcon;
    public UISprite PIconBg;
    public UILabel PLabel;
    public UILabel PpayTips;

    COrderData orderData;
    void OnEnable()
    {
        UIEventListener.Get(CloseButton).onClick += OnClickButtonEvent;
        UIEventListener.Get(DetermineButton).onClick += OnClickButtonEvent;

        if (CGlobleConfig.isStartGame_)
        {
            // Freezes gameplay while the panel is open; OnTweenEndCallBack resumes the game when
            // the panel closes.
            Time.timeScale = 0;
        }

        AnimationStart(false);
    }

    void SetUIInfo(COrderData data)
    {
        // Both food packs share one sprite; a type not listed keeps the sprite already set.
        switch(data.PType)
        {
            case ProductType.Diamond:
                PIcon.spriteName = "texture_goods_duandai1"; break;

            case ProductType.Food_1:
                PIcon.spriteName = "texture_goods_202"; break;
            case ProductType.Food_10:
                PIcon.spriteName = "texture_goods_202"; break;

            case ProductType.Power:
                PIcon.spriteName = "texture_goods_duandai3"; break;

            case ProductType.Sign:
                PIcon.spriteName = "texture_goods_duandai2"; break;

            case ProductType.XianTao:
                PIcon.spriteName = "texture_goods_103"; break;
        }
        PLabel.text = data.PLabel;
        PpayTips.text = data.PayTips;
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_ORDER_PANEL, true);

        if (CGlobleConfig.isStartGame_)
        {
            ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();

        }
    }

    void OnDisable()
    {
        UIEventListener.Get(CloseButton).onClick -= OnClickButtonEvent;
        UIEventListener.Get(DetermineButton).onClick -= OnClickButtonEvent;
    }

    void Start()
    {
        // OrderPID is read once here; the confirm button re-reads it when clicked.
        orderData = ISingleton<COrderConfig>.Instance().GetOrderByItemID(ISingleton<CGameOrderManager>.instance.OrderPID);
        if (orderData != null)
        {
            SetUIInfo(orderData);
        }
    }

    void OnClickButtonEvent(GameObject obj)
    {
        if (obj == CloseButton)
        {
            TweenEnd();
        }
        else if (obj == DetermineButton)
        {
            // Confirm does not close the panel; it stays open until closed by the close button or
            // by the order-success handler.
            ISingleton<CGameOrderManager>.Instance().SendOrderReq(ISingleton<CGameOrderManager>.instance.OrderPID.ToString());
        }
    }

    public override void OnAnimationStartCallBack()
    {
        base.OnTweenStartCallBack();
    }
}
