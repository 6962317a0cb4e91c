/*
 * Runs the recharge reward popup. On enable it wires one handler to the close, receive and
 * recharge buttons, starts the opening animation and darkens the receive button when the player
 * has not recharged. Receive can succeed only once, after a recharge. It grants a fixed tower,
 * shown as the whole tower or as chips if already owned, plus crystal goods and diamonds, and
 * opens the goods panel. It then logs the grant, persists player data and sends the game log.
 * Close plays the closing tween and shuts the window in OnTweenEndCallBack, while Recharge closes
 * at once and opens the shop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSystemRechargeUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public UISprite ReceiveButton;
    public UISprite ReceiveLabel;
    public UISprite RechargeButton;

    void OnEnable()
    {
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
        UIEventListener.Get(ReceiveButton.gameObject).onClick += OnCloseButtonClick;
        UIEventListener.Get(RechargeButton.gameObject).onClick += OnCloseButtonClick;
        AnimationStart(true);
        InitData();
    }

    void OnDisable()
    {
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
        UIEventListener.Get(ReceiveButton.gameObject).onClick -= OnCloseButtonClick;
        UIEventListener.Get(RechargeButton.gameObject).onClick -= OnCloseButtonClick;
    }

    void InitData()
    {
        // The black tint only signals that receiving is unavailable; the click handler checks the
        // same flag again before granting anything.
        if (!Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
        {
            ReceiveButton.color = Color.black;
            ReceiveLabel.color = Color.black;
        }
        else
        {
            ReceiveButton.color = Color.white;
            ReceiveLabel.color = Color.white;
        }
    }

    void OnCloseButtonClick(GameObject obj)
    {
        if(obj == CloseButton)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            TweenEnd();
        }
        else if(obj == ReceiveButton.gameObject)
        {
            // Both guards return before the button sound, so an already-claimed reward or a
            // missing recharge makes the click do nothing at all.
            if (Calratec.CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge)
                return;
            if (!Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge)
                return;
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            Calratec.CTowerData td = Calratec.CGameData.Instance().GetTowerData(19);
            LotteryTower lt;
            lt = new LotteryTower();
            // An owned tower is rewarded as NeedChipNum_ chips; otherwise the tower itself is
            // given with a count of 1.
            if(td.IsHave_)
            {
                lt.type = ShopLuckDraw.GetDebrisByModel;
                lt.towerData = td;
                lt.number = td.NeedChipNum_;
            }
            else
            {
                lt.type = ShopLuckDraw.GetHero;
                lt.towerData = td;
                lt.number = 1;
            }
            // The goods panel state is filled in before AddShowWindow so the panel has it when it
            // opens.
            ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsInfo(319, 1);
            ISingleton<CSystemGoodsInfoDataManager>.Instance().LotteryTower_ = lt;
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isCompleteTower_ = false;
            ISingleton<CSystemGoodsInfoDataManager>.Instance().isLotteryTower_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
            Calratec.CGameData.Instance().GetCrystalData().AddGoods(201, 10);
            Calratec.CGameData.Instance().GetCrystalData().AddGoods(202, 5);
            Calratec.CGameData.Instance().AddDiamond(200, false);
            Calratec.CGameData.Instance().AddTotalDiamond(200);
            // Builds the item list recorded as JSON in the resource change log; the 319 entry uses
            // the tower's InitialStar_ as its count, and the other two repeat the AddGoods amounts
            // above.
            List<Calratec.CSellGoods> slist = new List<Calratec.CSellGoods>();
            Calratec.CSellGoods s = new Calratec.CSellGoods();
            s.item_id = 319;
            s.item_num = (int)lt.towerData.GetTemplete().InitialStar_;
            slist.Add(s);
            Calratec.CSellGoods j = new Calratec.CSellGoods();
            j.item_id = 201;
            j.item_num = 10;
            slist.Add(j);
            Calratec.CSellGoods ys = new Calratec.CSellGoods();
            ys.item_id = 202;
            ys.item_num = 5;
            slist.Add(ys);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(7, "", "[]", 0, 0,
                                                    LitJson.JsonMapper.ToJson(slist));
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("Gife", "", 200);
            // Set before the writes below so the saved shop log records the claim, making the
            // first guard reject any later receive click.
            Calratec.CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge = true;
            // Player, crystal and shop-log data are each written separately, then the game log is
            // saved locally and sent.
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
            ISingleton<Calratec.CGameDataConfig>.Instance().WriteCrystalData(Calratec.CGameData.Instance().GetCrystalData());
            ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerGameShopLog(Calratec.CGameData.Instance().GetPlayerGameShopLog());
            Calratec.CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            TweenEnd();
        }
        else if (obj == RechargeButton.gameObject)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            // Closes without the closing tween, then enters the shop with argument 2.
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_RECHARGE_PANEL);
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
        }
    }

    /// <summary>
    /// Runs once the closing tween started by TweenEnd finishes, so the window stays open until its
    /// animation has played out.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_RECHARGE_PANEL);
    }
}
