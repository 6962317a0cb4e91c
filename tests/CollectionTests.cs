// From the program's start: illustrated encyclopedia, develop Tang Seng, reward pop-ups, settings, help.
using System.Collections.Generic;
using System.IO;
using Calratec;
using UnityEngine;
using Xunit;

public class CollectionTests
{
    /// <summary>
    /// Shorthands for the game data singleton and its Tang Seng data; Saved is a new config object
    /// each time, used through its Read methods to check what was written to the persistent folder.
    /// </summary>
    static CGameData D => CGameData.Instance();
    static CTangSengData T => D.GetCrystalData();
    static CGameDataConfig Saved => new CGameDataConfig();

    // "X:" stands for a panel's path ("O:" the dialog's).
    static string P(string c)
    {
        // Each two-character code is replaced anywhere in the text, so one multi-line command
        // string can use several codes. For example, "I:EnemyButton" becomes "UI
        // Root/prefab_ui_illustrated_panel(Clone)/EnemyButton", and a bare "G:" becomes the goods
        // panel's own path.
        foreach (string p in "W:world I:illustrated V:develop U:develop_upgrade L:login G:goods Q:goodslist B:debrislist S:setting H:help O:dialog".Split(' '))
            c = c.Replace(p[..2], Game.UI + "prefab_ui_" + p[2..] + "_panel(Clone)/");
        return c;
    }

    /// <summary>
    /// GameObject.Find gives null when nothing matches, which is how the tests check that a panel
    /// or button is gone.
    /// </summary>
    static GameObject F(string path) => GameObject.Find(P(path));

    // Waits run without the frame pause (the 1 s timer ticks by game time).
    static string Go(string c)
    {
        Engine.FrameSleepMs = 0;
        // The finally restores the 1 ms pause even when Run throws, so later Until loops still
        // leave time between frames for replies.
        try { return Game.Run(P(c)); }
        finally { Engine.FrameSleepMs = 1; }
    }

    /// <summary>
    /// Shows a window straight through the window manager, so a pop-up can be tested without a
    /// button that opens it.
    /// </summary>
    static void Open(EUIWindowID id) => ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, id);

    static void LoggedIn()
    {
        Game.Start();
        bool done = false;
        // The listener has to be added after Game.Start, because Start clears Messenger's event
        // table.
        Messenger.AddListener(() => done = true, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        Assert.True(Game.Until(() => done && F("L:EnterGameButton") != null));
    }

    [Fact]
    public void TabsFilterAndAHeroIsComposedAdvancedAndItsDebrisSold()
    {
        using var s = Game.Online();
        Game.ToWorld();
        CTowerData wukong = D.GetTowerData(1), horse = D.GetTowerData(2);
        // Only the enemies marked as seen are listed, so 204 is the one expected under the elite
        // tab and 401 the one expected under the boss tab.
        foreach (int e in new[] { 101, 204, 401 }) D.AddLookEnemy(e);
        D.AddTowerChip(2, horse.NeedChipNum_);
        // Advancing from star 1 uses 20 of these 25, so the info panel should show the remaining 5
        // against the next step's 50.
        D.AddTowerChip(1, 25);
        // The pattern allows no '>' in the output after 204's Head.
        Assert.Matches("EnemyGrid\\s+204\\s+Head[^>]*$", Go("click W:IllustratedButton\nwait 2\nclick I:EnemyButton\nclick I:EnemyType/EliteButton\ndump I:ListPanel"));
        Assert.Contains("熊罴怪，", Go("dump I:ModelShow/EnemyShow"));
        Assert.Matches("EnemyGrid\\s+401\\s+Head[^>]*$", Go("click I:EnemyType/BossButton\ndump I:ListPanel"));
        string assist = Go("click I:TowerButton\nclick I:TowerType/AssistButton\ndump I:ListPanel");
        Assert.Contains("100002", assist);
        Assert.DoesNotContain("200001", assist);
        Assert.Contains("label=\"白龙马\"", Go("click I:ListPanel/TowerGrid/100002\nwait 1\nclick I:CompoundShow\nwait 2\ndump G:"));
        Assert.Equal((true, 0), (horse.IsHave_, horse.ChipNumber_));
        Assert.Contains("label=\"5/50\"", Go("click G:\nwait 2\nclick I:ListPanel/TowerGrid/200001\nwait 1\nclick I:TowerInfo/AdvancedButton\nwait 1\ndump I:TowerInfo"));
        Assert.Equal(2, wukong.TowerStar);
        int diamonds = D.GetAllDiamond();
        Go("click I:AdvancedPanel/CloseBtn\nclick I:SellButton\nwait 1\nclick B:SelectAllButton\nclick B:SureSellButton\nclick B:prefab_ui_dialog_panel(Clone)/Button01\nwait 1");
        // Selling all 5 leftover pieces is expected to pay 10 diamonds each, +50 in all, and leave
        // none.
        Assert.Equal((diamonds + 5 * 10, 0), (D.GetAllDiamond(), wukong.ChipNumber_));
        Assert.Equal(2, Saved.ReadPlayerData().GetTowerData(1).TowerStar);
    }

    [Fact]
    public void AdvanceTakes20_50_100_150DebrisOneShortIsRefusedAsIsComposeOneShort()
    {
        using var s = Game.Online();
        Game.ToWorld();
        CTowerData wukong = D.GetTowerData(1), horse = D.GetTowerData(2);
        // One piece short of composing, so a refusal dialog with a Button02 must appear and the
        // horse must stay unowned.
        D.AddTowerChip(2, horse.NeedChipNum_ - 1);
        Go("click W:IllustratedButton\nwait 2\nclick I:ListPanel/TowerGrid/401002\nwait 1\nclick I:CompoundShow");
        Assert.NotNull(F("O:Button02"));
        Assert.False(horse.IsHave_);
        Go("click O:Button02\nclick I:ListPanel/TowerGrid/300001\nwait 1\nclick I:TowerShow");
        // Each step first gets one piece short, which must leave the star unchanged and close
        // through the dialog, then gets the last piece, which must raise the star and use up every
        // piece.
        foreach (int need in new[] { 20, 50, 100, 150 })
        {
            int star = wukong.TowerStar;
            D.AddTowerChip(1, need - 1);
            Go("click I:TowerInfo/AdvancedButton\nwait 1\nclick O:Button02");
            Assert.Equal(star, wukong.TowerStar);
            D.AddTowerChip(1, 1);
            Go("click I:TowerInfo/AdvancedButton\nwait 1\nclick I:AdvancedPanel/CloseBtn");
            Assert.Equal((star + 1, 0), (wukong.TowerStar, wukong.ChipNumber_));
        }
        // After the fourth advance, from star 1 to star 5, the advance button is no longer shown.
        Assert.Null(F("I:TowerInfo/AdvancedButton"));
    }

    [Fact]
    public void FoodIsDigestedIntoExpAndPointsAreSpentAndResetFor100DiamondsNotLess()
    {
        using var s = Game.Online();
        Game.ToWorld();
        T.AddGoods(202, 1);
        // Feeding one fruit is expected to raise satiation to 2 of 12 and use up the fruit.
        Assert.Contains("Satiation label=\"2/12\"", Go("click W:DevelopButton\nwait 2\nclick V:FeedObj/Goods2\nclick V:FeedObj/AddPowerButton\nwait 1\ndump V:"));
        Assert.Equal(0, T.GoodsList.Find(g => g.ID == 202).Number);
        // After 300 s one unit is digested: +5 experience and satiation down by 1.
        Assert.Matches("Exp label=\"5/20\"[\\s\\S]*Satiation label=\"1/12\"", Go("wait 300\ndump V:"));
        Go("click V:StrengButton\nwait 1\nclick V:StrengObj/Property2\nclick V:StrengObj/Strong/StrengAdd\nwait 1");
        // Property2 is saved at index 1 of the saved property list.
        Assert.Equal((0, 1), (T.PropertyCount, Saved.ReadCrystalData().PropertyAddList[1]));
        int diamonds = D.GetAllDiamond();
        Go("click V:StrengObj/ResetButton\nclick V:prefab_ui_dialog_panel(Clone)/Button01\nwait 1");
        // A reset costs 100 diamonds, gives back the spent point and clears the saved entry.
        Assert.Equal((1, diamonds - 100, 0), (T.PropertyCount, D.GetAllDiamond(), Saved.ReadCrystalData().PropertyAddList[1]));
        // Spends all but 99 diamonds, one short of the reset price.
        D.CoustDiamond(D.GetAllDiamond() - 99);
        Go("click V:StrengObj/Strong/StrengAdd\nwait 1\nclick V:StrengObj/ResetButton\nclick V:prefab_ui_dialog_panel(Clone)/Button01\nwait 1");
        // With 99 diamonds the reset is refused: the diamonds stay at 99 and the point stays
        // spent.
        Assert.Equal((99, 1, 0), (D.GetAllDiamond(), T.PropertyAddList[1], T.PropertyCount));
    }

    [Fact]
    public void DigestionEvery300SecondsLevelsUpShowsTheUnlockedSkillAndSaves()
    {
        using var s = Game.Online();
        Game.ToWorld();
        T.AddGoods(202, 1);
        // 15 experience plus the 5 from one digestion makes 20, the level-up threshold seen in the
        // previous test.
        T.Exp = 15;
        Go("click W:DevelopButton\nwait 2\nclick V:FeedObj/Goods2\nclick V:FeedObj/AddPowerButton\nwait 298");
        // At 298 s nothing has been digested yet; three more seconds pass the 300 s mark.
        Assert.Equal((1, 15, 2), (T.Level, T.Exp, T.Strength));
        Assert.Contains("Name label=\"金刚护体\"", Go("wait 3\ndump U:"));
        Assert.Equal((2, 0, 1, 2), (T.Level, T.Exp, T.Strength, T.PropertyCount));
        Assert.Equal((2, true), (Saved.ReadCrystalData().Level, Saved.ReadCrystalData().SkillUnlockList[0]));
        (T.Exp, T.Strength, T.RecoverTime_, T.DataTime) = (0, 3, 300, System.DateTime.Now.AddSeconds(-400).ToString());
        // 400 s have passed since the saved time: one 300 s step restores a point, 3 becomes 2,
        // and the 100 s left over leaves 300 − 100 = 200 s to the next step; the range allows for
        // clock drift.
        T.ResetStrength();
        Assert.Equal(2, T.Strength);
        Assert.InRange(T.RecoverTime_, 199, 200);
    }

    [Fact]
    public void PopUpsCreditWhatTheyShow()
    {
        using var s = Game.Online();
        Game.ToWorld();
        var g = ISingleton<CSystemGoodsInfoDataManager>.Instance();
        g.SetGoodsInfo(202, 5);
        Open(EUIWindowID.EN_UIWID_GOODS_PANEL);
        Assert.Contains("label=\"福寿果X5\"", Go("wait 2\ndump G:\nclick G:"));
        Assert.Equal(5, T.GoodsList.Find(x => x.ID == 202).Number);
        CTowerData wukong = D.GetTowerData(1);
        g.SetGoodsInfo(301, 1);
        // A lottery result naming a tower turns into 8 debris for that tower, which the panel
        // states before it is credited.
        g.LotteryTower_ = new LotteryTower { type = ShopLuckDraw.GetDebrisByModel, towerData = wukong, number = 8 };
        g.isLotteryTower_ = true;
        Open(EUIWindowID.EN_UIWID_GOODS_PANEL);
        Assert.Contains("转化为8个碎片", Go("wait 2\nclick G:\nwait 1\ndump G:\nclick G:\nwait 1"));
        Assert.Equal(8, wukong.ChipNumber_);
        Assert.Null(F("G:"));
        int diamonds = D.GetAllDiamond(), energy = D.MaxEnergyNum;
        // Expected credits: 30 diamonds for 101, 5 Wukong debris for 401 (8 + 5 = 13, listed as
        // goods_1_0), and +1 maximum energy for 103.
        g.SetGoodsList(new List<CGoodsData> { new CGoodsData { ID = 101, Number = 30 }, new CGoodsData { ID = 401, Number = 5 }, new CGoodsData { ID = 103, Number = 1 } });
        Open(EUIWindowID.EN_UIWID_GOODSLIST_PANEL);
        Assert.Matches("goods_101\\s+number label=\"X30\"[\\s\\S]*goods_1_0\\s+number label=\"X5\"[\\s\\S]*goods_103\\s+number label=\"X1\"", Go("wait 2\ndump Q:"));
        Assert.Equal((diamonds + 30, 13, energy + 1), (D.GetAllDiamond(), wukong.ChipNumber_, D.MaxEnergyNum));
        string pack = "prefab_tower_TieShan.sellelio";
        // Puts the tower's bundle in the persistent folder so the reward can load its model.
        File.Copy(Path.Combine(System.AppContext.BaseDirectory, "later", pack), Path.Combine(Application.persistentDataPath, pack));
        // The lottery flag is still set from the reward before, so it is cleared for the panel to
        // treat 317 as ordinary goods.
        g.isLotteryTower_ = false;
        g.SetGoodsInfo(317, 1);
        Open(EUIWindowID.EN_UIWID_GOODS_PANEL);
        Assert.Contains("label=\"铁扇公主\"", Go("wait 2\ndump G:"));
        Assert.NotNull(GameObject.Find("prefab_tower_TieShan_3(Clone)"));
        Assert.True(D.GetTowerData(17).IsHave_);
    }

    [Fact]
    public void SettingsShowTheStatisticsAndTheCodePanelOpensAndCloses()
    {
        LoggedIn();
        D.AddTotalBattleGold(1234);
        D.AddTotalEnemy(56);
        D.AddTotalNature(7);
        // The counters are expected in this order, followed by the player ID.
        Assert.Matches("AllGold label=\"1234\"\\s+KillEnemy label=\"56\"\\s+DestroyNature label=\"7\"\\s+UserID label=\"ID:", Go("click L:SettingButton\nwait 1\ndump S:DataPanel"));
        Assert.Null(F("S:Accounts"));
        // Each of the two close buttons must hide the code panel that the exchange button opens.
        foreach (string close in new[] { "ExitButton", "CodeCloseButton" })
        {
            Go("click S:ExchangeCode");
            Assert.NotNull(F("S:CodePanel"));
            Go("click S:CodePanel/" + close);
            Assert.Null(F("S:CodePanel"));
        }
    }

    [Fact]
    public void HelpPagesSwipeAndTheMarkFollows()
    {
        LoggedIn();
        Go("click L:HelpButton\nwait 1");
        // The first help page has no left button.
        Assert.Null(F("H:LeftButton"));
        Go("drag H:SrollObj -200 0\nwait 2");
        // A leftward drag moves one page, 800 units, and the selection mark sits 40 units from the
        // tag grid.
        Assert.Equal((-800f, 40f), (F("H:HelpPanel").transform.localPosition.x, F("H:Select").transform.localPosition.x - F("H:TagGrid").transform.localPosition.x));
        // Four more pages from page two reach the last page at −4000, where the right button
        // disappears.
        Go("click H:RightButton\nclick H:RightButton\nclick H:RightButton\nclick H:RightButton");
        Assert.Null(F("H:RightButton"));
        Go("drag H:SrollObj 200 0\nwait 2");
        // Dragging back one page from −4000 gives −3200, and the right button shows again.
        Assert.Equal((-3200f, true), (F("H:HelpPanel").transform.localPosition.x, F("H:RightButton") != null));
    }
}
