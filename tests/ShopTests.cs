/*
 * Tests of draws, orders, flash sales, recharge and the first-recharge gift in the shop. Each test
 * drives the screens through Game.Run clicks and dumps. It then checks the in-memory data, the
 * saved copies read back through CGameDataConfig, and the message ids the test server received.
 * Reply calls a non-public CNetWorkDataManager handler directly with a wrapped message, so a test
 * can supply the server's answer itself. Reveal clicks through the reward panels that draws and
 * gifts open, until none is left.
 */
using System.Collections.Generic;
using System.Linq;
using BrivoRix.Unity3d;
using Calratec;
using Sellelio.Unity.Net.Client;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// G has no trailing slash because the reward panel itself is the click target.
    /// </summary>
    const string S = Game.UI + "prefab_ui_shop_panel(Clone)/", G = Game.UI + "prefab_ui_goods_panel(Clone)", O = Game.UI + "prefab_ui_order_panel(Clone)/";
    static CGameData Data => CGameData.Instance();
    static CGameDataConfig Saved => ISingleton<CGameDataConfig>.Instance();
    static int Food(CTangSengData c) => c.GoodsList.Where(g => g.ID == 202).Sum(g => g.Number);
    /// <summary>
    /// Each tower counts its chips plus one if owned, so both chip and whole-hero draws raise the
    /// total.
    /// </summary>
    static int Chips(CGameData d) => d.TowerList_.Sum(t => t.ChipNumber_ + (t.IsHave_ ? 1 : 0));

    // A server reply handed to its handler (test-side only).
    static void Reply(string handler, object msg) => typeof(CNetWorkDataManager).GetMethod(handler, (System.Reflection.BindingFlags)36)
        .Invoke(ISingleton<CNetWorkDataManager>.Instance(), new object[] { new ProtobufCommand("", msg) });

    static void Reveal()
    {
        // Each round clicks the reward panel twice. The loop stops as soon as the panel is gone,
        // or after 12 rounds, and the assert then requires it gone.
        for (int i = 0; i < 12 && GameObject.Find(G) != null; i++) Game.Run("wait 2\nclick " + G + "\nwait 1\nclick " + G + "\nwait 1");
        Assert.Null(GameObject.Find(G));
    }

    [Fact]
    public void SingleAndTenDrawsSpendDiamondsAndTheRevealsCreditWhatTheSavesHold()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            // The extra 1000 diamonds make both the single and the ten draw affordable.
            Data.AddDiamond(1000, false);
            int d = Data.GetAllDiamond(), owned = Data.TowerList_.Count(t => t.IsHave_);
            Assert.Contains("你获得了一个新英雄", Game.Run("click " + Game.UI + "prefab_ui_world_panel(Clone)/ShopButton\nwait 2\nclick " + S + "FoodButton\nclick " + S + "FoodObj/BuyOnceButton\nwait 3\ndump " + G));
            Reveal();
            // A single draw costs 30 diamonds.
            Assert.Equal(d - 30, Data.GetAllDiamond());
            Assert.Equal(owned + 1, Saved.ReadPlayerData().TowerList_.Count(t => t.IsHave_));
            int chips = Chips(Data);
            Game.Run("click " + S + "Balance/SureButton\nclick " + S + "FoodObj/BuyTenButton\nwait 3");
            Assert.Equal(10, GameObject.Find(S + "Balance/DebrisGrid").transform.childCount);
            Reveal();
            // 310 is 30 for the single draw plus 280 for the ten draw, checked on the saved
            // profile.
            Assert.Equal(d - 310, Saved.ReadPlayerData().GetAllDiamond());
            Assert.Equal(10, Food(Saved.ReadCrystalData()));
            // Ten draws add at least ten to the chip total; it can be more if a whole hero is
            // among them.
            Assert.True(Chips(Saved.ReadPlayerData()) >= chips + 10);
        }
    }

    [Fact]
    public void NotEnoughDiamondsLeadsToTheOrderPanelWhichStaysUnpaid()
    {
        using (var s = Game.Online())
        {
            Game.ToWorld();
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(3);
            // The player has 100 diamonds, less than the 280 a ten draw costs, so the order panel
            // opens.
            Game.Run("wait 2\nclick " + S + "FoodObj/BuyTenButton\nwait 2");
            Assert.Contains("福寿果x10", Game.Run("dump " + O));
            // Confirming leaves the order unpaid: no diamonds, food or results are given, and no
            // 1027 is sent.
            Game.Run("click " + O + "DetermineButton\nwait 2");
            Assert.Equal(100, Data.GetAllDiamond());
            Assert.Equal(0, Food(Data.GetCrystalData()));
            Assert.Null(GameObject.Find(S + "Balance"));
            Assert.DoesNotContain(1027, s.Received);
        }
    }

    [Fact]
    public void FlashSaleRowsCountDownAndABuyIsCreditedOnceWithinItsLimit()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(0);
            string shop = Game.Run("wait 2\ndump " + S + "LimitObj");
            Assert.Equal(4, shop.Split("Item(Clone)").Length - 1);
            Assert.Contains("距离特卖结束还有", shop);
            string item = S + "LimitObj/PromptPanel/Grid/Item(Clone)/PanicButton";
            Game.Run("click " + item + "\nwait 1");
            // The first flash-sale item costs 50 diamonds (100 to 50) and adds five chips to tower
            // 1 in the save.
            Assert.Equal(50, Data.GetAllDiamond());
            Assert.Equal(5, Saved.ReadPlayerData().GetTowerData(1).ChipNumber_);
            Assert.Contains("抢购成功", Game.Run("dump UI Root"));
            // A second click shows the sold-out sprite and charges nothing. The shop log keeps 5
            // for entry 1401.
            Assert.Contains("sprite=texture_shop_SoldOut", Game.Run("click " + item + "\nwait 1\ndump " + item));
            Assert.Equal(50, Data.GetAllDiamond());
            Assert.Equal(5, Data.GetPlayerGameShopLog().GetShop(1401));
        }
    }

    [Fact]
    public void PayTabRowsGoToTheOrderPathAndComeBackUnpaid()
    {
        using (var s = Game.Online())
        {
            Game.ToWorld();
            // Asking for undelivered orders first lets the test check the list is empty
            // afterwards.
            ISingleton<CNetWorkDataManager>.Instance().SendGetNotDeliverOrderID();
            Game.Run("click " + Game.UI + "prefab_ui_world_panel(Clone)/AddDemondButton\nwait 2");
            Assert.Equal(6, Game.Run("dump " + S + "PayObj").Split("sprite=texture_goods_diamond_").Length - 1);
            Assert.Contains("钻石x200", Game.Run("click " + S + "PayObj/PayPanel/Grid/01\nwait 2\ndump " + O));
            Game.Run("click " + O + "DetermineButton\nwait 2");
            // Confirming a pay row registers product "9" with the order path and sends 1028, but
            // credits nothing.
            Assert.NotNull(NtOrderInfo.getProduct("9"));
            Assert.Contains(1028, s.Received);
            Assert.Empty(ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos);
            Assert.Equal(100, Data.GetAllDiamond());
            Assert.False(Saved.ReadGameShopLog().IsRecharge);
            Assert.Contains("钻石x300", Game.Run("click " + O + "CloseButton\nwait 2\nclick " + S + "PayObj/PayPanel/Grid/02\nwait 2\ndump " + O));
        }
    }

    [Fact]
    public void FirstRechargeGiftIsLockedUntilARecharge()
    {
        Game.ToWorld();
        string w = Game.UI + "prefab_ui_world_panel(Clone)/ButtonGrid/RechargeButton";
        Game.Run("click " + w + "\nwait 2\nclick " + Game.UI + "prefab_ui_recharge_panel(Clone)/ReceiveButton\nwait 2");
        // A black receive button marks the gift as locked; the click gives nothing and the world
        // button stays.
        Assert.Equal(Color.black, GameObject.Find(Game.UI + "prefab_ui_recharge_panel(Clone)/ReceiveButton").GetComponent<UISprite>().color);
        Assert.Equal(100, Data.GetAllDiamond());
        Assert.False(Data.GetPlayerGameShopLog().IsReceiveRecharge);
        Assert.NotNull(GameObject.Find(w));
    }

    // The test plays the paying SDK and server.
    [Fact]
    public void PaidOrderSetByTheTestCreditsDiamondsAndTheFirstRechargeGift()
    {
        using (var s = Game.Online())
        {
            Game.ToWorld();
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
            Game.Run("wait 2\nclick " + S + "PayObj/PayPanel/Grid/01\nwait 2\nclick " + O + "DetermineButton\nwait 1");
            // The test reports a successful SDK check for product 9 to the RObj object, as the SDK
            // would.
            GameObject.Find("RObj").SendMessage("OnOrderCheck", LitJson.JsonMapper.ToJson(new NtOrderInfo { productId = "9", orderId = "t1", orderChannel = "mm_10086", orderStatus = OrderStatus.OS_SDK_CHECK_OK }));
            Assert.True(Game.Until(() => s.Received.Contains(1027)));
            Game.Run("wait 1");
            // Nothing is credited until the server's answer arrives.
            Assert.Equal(100, Data.GetAllDiamond());
            // A status-1 answer credits 400 diamonds (100 to 500) and marks the recharge in the
            // save.
            Reply("OnSucceCheckOrderID", new pb_message.MapyResultMsg { status = 1 });
            Assert.Equal(500, Saved.ReadPlayerData().GetAllDiamond());
            Assert.True(Saved.ReadGameShopLog().IsRecharge);
            Assert.Contains("成功充值400钻石", Game.Run("dump UI Root"));
            Game.Run("click " + S + "OtherPanel/CloseButton\nwait 2\nclick " + Game.UI + "prefab_ui_world_panel(Clone)/ButtonGrid/RechargeButton\nwait 2\nclick " + Game.UI + "prefab_ui_recharge_panel(Clone)/ReceiveButton\nwait 2");
            Reveal();
            // The first-recharge gift adds 200 more diamonds (500 to 700) and hero 19.
            Assert.Equal(700, Data.GetAllDiamond());
            Assert.True(Data.GetTowerData(19).IsHave_);
            Assert.True(Saved.ReadGameShopLog().IsReceiveRecharge);
        }
    }

    [Fact]
    public void FirstSingleDrawIsAHeroAndHeroesComeByTheirWeights()
    {
        Game.ToWorld();
        var shop = ISingleton<CSystemShopDataManager>.Instance();
        shop.InitData();
        var n = new Dictionary<int, int>();
        for (int i = 0; i < 3000; i++)
        {
            // Clearing the flag before every draw makes each one a first single draw, which must
            // never give chips.
            Data.GetPlayerGameShopLog().IsBuyOneFood = false;
            LotteryTower t = shop.GetRandomOnce();
            Assert.NotEqual(ShopLuckDraw.GetDebris, t.type);
            n[t.towerData.templeteID] = n.GetValueOrDefault(t.towerData.templeteID) + 1;
        }
        // Each hero's weight is 240 divided by its chip need. The expected count is 3000 times its
        // share, give or take five standard deviations plus 2. For a share of 0.1 that is 300 ±
        // 88.6.
        double all = Data.TowerList_.Sum(t => 240 / t.NeedChipNum_);
        foreach (CTowerData t in Data.TowerList_)
        {
            double p = 240 / t.NeedChipNum_ / all;
            Assert.InRange(n.GetValueOrDefault(t.templeteID), 3000 * p - 5 * System.Math.Sqrt(3000 * p) - 2, 3000 * p + 5 * System.Math.Sqrt(3000 * p) + 2);
        }
    }

    [Fact]
    public void TenDrawGivesTenDifferentHeroes()
    {
        Game.ToWorld();
        ISingleton<CSystemShopDataManager>.Instance().InitData();
        for (int i = 0; i < 50; i++)
            Assert.Equal(10, ISingleton<CSystemShopDataManager>.Instance().GetRandomTen().Select(t => t.towerData.templeteID).Distinct().Count());
    }

    [Fact]
    public void SaleWindowOpensAndClosesByTheServerTime()
    {
        Game.ToWorld();
        // Removing entry 1 from the flash-sale table leaves the window set by the answer below.
        ISingleton<CFlashSaleConfig>.Instance().GetFlashSaleTable().Remove(1);
        // The server's time is eight seconds before the sale ends.
        Reply("OnGetShopLimitItemsHandleEvent", new pb_message.GetTimeItemMsg { time_now = "2015-04-02 00:59:52", begin_time = "2015-04-02 00:00:00", end_time = "2015-04-02 01:00:00" });
        ISingleton<CSystemShopDataManager>.Instance().EnterShop(1);
        Assert.Contains("距离特卖结束还有00:00:", Game.Run("wait 2\ndump " + S + "LimitObj/PromptTime"));
        // Ten seconds have passed in all, so the sale has ended: the tab counts down to the next
        // start and shows the not-started sprite.
        string tab = Game.Run("wait 8\ndump " + S + "LimitObj");
        Assert.Contains("距离特卖开始还有", tab);
        Assert.Contains("sprite=texture_shop_NotStarted", tab);
    }
}
