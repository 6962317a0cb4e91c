// From the program's start: enter, world screen, stamina, chapter level map, chapter rewards, content packs.
using System;
using System.IO;
using Calratec;
using GameServer;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// UI object paths the tests click and dump. W, S, E and O are panel roots under Game.UI, L is
    /// the login enter button, Map needs a level index appended, and Yes is relative, so it is
    /// always appended to W to reach the dialog under the world panel.
    /// </summary>
    const string W = Game.UI + "prefab_ui_world_panel(Clone)/", S = Game.UI + "prefab_ui_scenelevel_panel(Clone)/", L = Game.UI + "prefab_ui_login_panel(Clone)/EnterGameButton",
        Yes = "prefab_ui_dialog_panel(Clone)/Button01", Map = S + "ScrollView/Map/Level", E = Game.UI + "prefab_ui_energy_panel(Clone)/", O = Game.UI + "prefab_ui_order_panel(Clone)/";
    static CGameData Data => CGameData.Instance();
    /// <summary>
    /// Appends "(Clone)" to the prefab name and asks Game.Until for that object under the UI root,
    /// so every panel check goes through one wait.
    /// </summary>
    static bool Shown(string panel) => Game.Until(Game.UI + panel + "(Clone)");

    // Chapter 1's levels cleared up to count (gold, tasks done): chapter 2 unlocks at 20; back to login and in again to show it.
    static void Cleared(int count)
    {
        // Sets each level of chapter index 0 from 0 to count-1 to a gold medal with all three
        // flags true. With count 0 the loop does nothing, and only the re-login below runs, which
        // redraws the world screen.
        for (int i = 0; i < count; i++) Data.GetSceneProgress().UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_GOLD, new[] { true, true, true }, true);
        // Script commands are separated by "\n". The return-then-enter round trip makes the world
        // panel rebuild from the progress changed above.
        Game.Run("click " + W + "ReturnButton\nwait 2\nclick " + L);
        Assert.True(Shown("prefab_ui_world_panel"));
    }

    // The content packs served over HTTP by the stand-in, the download address pointed at it.
    static Server Files()
    {
        // The port is read back from HttpPort after Start, so the address below must be built only
        // after the server has started.
        Server s = new Server(0, Game.Records + "-http", Path.Combine(AppContext.BaseDirectory, "later")).Start();
        // The download address is read from this variable, so it must be set before any pack
        // download begins.
        Environment.SetEnvironmentVariable("GAME_DOWNLOAD_URL", "http://127.0.0.1:" + s.HttpPort + "/");
        return s;
    }

    [Fact]
    public void FirstEnterStartsTheTutorialBattle()
    {
        using (Game.Online())
        {
            Game.Start();
            Assert.True(Game.Until(L));
            Game.Run("wait 1\nclick " + L);
            CGameSceneControl game = ISingleton<CGameSceneControl>.Instance();
            Assert.True(Game.Until(() => game.SceneData_ != null));
            // A first entry must load scene 0 with the single tower id 20 selected.
            Assert.Equal(0, game.SceneData_.SceneID);
            Assert.Equal(new[] { 20 }, game.SelectTowerList_);
        }
    }

    [Fact]
    public void WorldShowsChaptersDiamondsLifeSwipesAndEachHudButtonOpensItsScreen()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            string screen = Game.Run("dump " + W);
            Assert.Contains("Diamond label=\"100\"", screen);
            Assert.Contains("Label label=\"15/5\"", screen);
            Assert.Contains("sprite=texture_font_map_3", screen);
            Game.Run("drag " + W + "SrollObj -300 0\nwait 1");
            // After a 300-unit left drag, chapter 1's grid item must sit at unit scale.
            Assert.Equal(new Vector3(1, 1, 1), GameObject.Find(W + "ScrollView/Grid/1").transform.localScale);
            foreach (string b in new[] { "ReturnButton login", "AchievementButton achievement", "ShopButton shop", "MailButton mail", "GiftButton daycheck", "TaskButton daytask",
                "IllustratedButton illustrated", "DevelopButton develop", "ButtonGrid/RechargeButton recharge", "ButtonGrid/NovicesRewardButton novicesreward", "AddDemondButton shop" })
            {
                if (!b.StartsWith("Return")) Game.ToWorld();
                string[] w = b.Split(' ');
                Game.Run("wait 2\nclick " + W + w[0]);
                Assert.True(Shown("prefab_ui_" + w[1] + "_panel"), b);
            }
        }
    }

    [Fact]
    public void LifeRecoversAndTheEnergyPanelBuysLifeOrLeadsToAnUnpaidOrder()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            Data.LifeNum = 2;
            Data.LifeRecoverTime = 3;
            // Trace: 2 lives with 3 seconds left gains one life after 3 seconds, and 7 seconds
            // into the next wait the timer reads 09:53. This fits a 600-second interval, so only
            // the "09:5" prefix is checked.
            string life = Game.Run("wait 10\ndump " + W + "LifeButton\ndump " + W + "RecoverTime");
            Assert.Contains("\"3/5\"", life);
            Assert.Contains("\"09:5", life);
            // PayButton1 buys one life for 50 diamonds: 3→4 lives, 100→50 diamonds.
            Game.Run("click " + W + "AddLifeButton\nwait 2\nclick " + E + "PayButton1\nwait 1");
            Assert.Equal(4, Data.LifeNum);
            Assert.Equal(50, Data.GetAllDiamond());
            Game.Run("click " + E + "PayButton2");
            Assert.True(Shown("prefab_ui_order_panel"));
            Assert.Contains("体力x5", Game.Run("dump " + O + "Label"));
            // Confirming the unpaid order must leave both lives and diamonds unchanged.
            Game.Run("click " + O + "DetermineButton\nwait 3");
            Assert.Equal(4, Data.LifeNum);
            Assert.Equal(50, Data.GetAllDiamond());
            Data.LifeNum = 5;
            // Buying still works at 5 lives and gives 6, so the purchase is not capped at the
            // recovery limit. It spends the last 50 diamonds.
            Game.Run("click " + E + "PayButton1\nwait 1");
            Assert.Equal(6, Data.LifeNum);
            Assert.Equal(0, Data.GetAllDiamond());
        }
    }

    [Fact]
    public void TimeAwayRecoversLifeADayRefillsIt()
    {
        // Runs without Game.Online. The asserts show that each IsHaveFreeLottery call applies the
        // time since DataTime to life.
        Game.ToWorld();
        Data.LifeNum = 1;
        Data.LifeRecoverTime = 100;
        Data.DataTime = DateTime.Now.AddMinutes(-25).ToString();
        Data.IsHaveFreeLottery();
        // Trace with a 600-second interval: 1500 seconds away spends 100 on the first life, then
        // 1200 on two more, for 4 lives. The leftover 200 leaves 600-200=400.
        Assert.Equal(4, Data.LifeNum);
        Assert.Equal(400, Data.LifeRecoverTime);
        Data.LifeNum = 1;
        Data.LifeRecoverTime = 500;
        Data.DataTime = DateTime.Now.AddMinutes(-11).ToString();
        Data.IsHaveFreeLottery();
        Assert.Equal(2, Data.LifeNum);
        // 660 seconds away: 500 gives one life, and the other 160 leaves 600-160=440.
        Assert.Equal(440, Data.LifeRecoverTime);
        Data.LifeRecoverTime = 100;
        Data.DataTime = DateTime.Now.AddMinutes(-5).ToString();
        Data.IsHaveFreeLottery();
        Assert.Equal(3, Data.LifeNum);
        Assert.Equal(400, Data.LifeRecoverTime);
        Data.LifeNum = 4;
        Data.DataTime = DateTime.Now.AddMinutes(-50).ToString();
        Data.IsHaveFreeLottery();
        // 50 minutes would give more than one life, but recovery stops at 5.
        Assert.Equal(5, Data.LifeNum);
        Data.DataTime = DateTime.Now.AddDays(-1).ToString();
        Data.IsHaveFreeLottery();
        Assert.Equal(5, Data.LifeNum);
        // At the full 5, a day away leaves lives at 5 and clears the timer to 0.
        Assert.Equal(0, Data.LifeRecoverTime);
    }

    [Fact]
    public void LevelMapShowsStarsTheLevelGiftIsClaimedOnceAndALevelOpensHeroSelection()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            Cleared(9);
            Game.Run("click " + W + "ScrollView/Grid/0");
            Assert.True(Shown("prefab_ui_scenelevel_panel"));
            Assert.Contains("Star3", Game.Run("wait 1\ndump " + Map + "0"));
            Game.Run("click " + Map + "9/item/Gift");
            Assert.True(Shown("prefab_ui_goods_panel"));
            Assert.Equal(150, Data.GetAllDiamond());
            Assert.True(Data.GetSceneProgress().GetLevelProgress(0, 9).isreward);
            // Leaving and reopening the chapter redraws the map, so the gift's absence below shows
            // the claim was stored.
            Game.Run("wait 2\nclick " + S + "ReturnButton\nwait 2\nclick " + W + "ScrollView/Grid/0\nwait 2");
            Assert.Null(GameObject.Find(Map + "9/item/Gift"));
            Game.Run("click " + Map + "0/item");
            Assert.True(Shown("prefab_ui_selecttower_panel"));
        }
    }

    [Fact]
    public void ChapterRewardsPickAHeroDebrisAndCreditIt()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            Cleared(20);
            Game.Run("click " + W + "ScrollView/Grid/0\nwait 2\nclick " + S + "EveryDayRewardButton");
            Assert.True(Shown("prefab_ui_everydayreward_panel"));
            string grid = Game.UI + "prefab_ui_everydayreward_panel(Clone)/Reward/Grid/", row = grid + "Row(Clone)0/";
            Assert.Contains("Row(Clone)2", Game.Run("dump " + grid));
            int chips = Data.GetTowerData(2).ChipNumber_;
            // Clicking debris item 1 in row 0 and then Receive must add exactly one chip to tower
            // 2.
            Game.Run("click " + row + "Debris/DebrisItem(Clone)1\nclick " + row + "Receive\nwait 1");
            Assert.Equal(chips + 1, Data.GetTowerData(2).ChipNumber_);
        }
    }

    [Fact]
    public void HeroPackDownloadsFromTheStandInGivesItsGiftOnceAndItsBundlesLoad()
    {
        using (Game.Online())
        using (Files())
        {
            Game.ToWorld();
            Cleared(20);
            // The chapter is clicked twice with a wait between before the pack dialog is checked.
            Game.Run("click " + W + "ScrollView/Grid/1\nwait 1\nclick " + W + "ScrollView/Grid/1\nwait 1");
            Assert.Contains("英雄资源包", Game.Run("dump " + W + "prefab_ui_dialog_panel(Clone)"));
            // Yes is clicked twice, once for each dialog in turn, before the download starts.
            Game.Run("click " + W + Yes + "\nwait 1\nclick " + W + Yes);
            Assert.True(Game.Until(() => Data.IsDownLoadTower));
            string hero = Path.Combine(Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH"), "prefab_tower_BaiGu.sellelio");
            Assert.True(File.Exists(hero));
            Assert.Equal(1, PlayerPrefs.GetInt("DownloadTower"));
            Assert.Equal(400, Data.GetAllDiamond());
            // After the file is deleted, opening the later-download panel directly must fetch it
            // again. The diamond check after that shows the pack's gift is not given a second
            // time.
            File.Delete(hero);
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
            Assert.True(Game.Until(() => File.Exists(hero)));
            Assert.Equal(400, Data.GetAllDiamond());
            AssetBundle bundle = null;
            // The callback saves the loaded bundle, so the wait below passes only once the
            // downloaded file opens as an AssetBundle.
            CDownLoadResources.Instance().AssetBundleDownload("prefab_tower_BaiGu", (SAssetResult r, EDownLoadResult e) => bundle = r.AssetBundleObj, true);
            Assert.True(Game.Until(() => bundle != null));
            Game.Run("click " + W + "ReturnButton\nwait 2\nclick " + L);
            Assert.True(Shown("prefab_ui_world_panel"));
        }
    }

    [Fact]
    public void SceneChapterAsksForTheScenePackAndAFailedDownloadIsReported()
    {
        using (Game.Online())
        {
            // Starting and at once stopping the server leaves GAME_DOWNLOAD_URL pointing at a port
            // with nothing serving, so the pack download here fails.
            Files().Stop();
            Game.ToWorld();
            // Chapter index 2 is unlocked directly, and Cleared(0) only re-enters so the world
            // screen shows it.
            Data.GetSceneProgress().ProgressList_[2].unlock = true;
            Cleared(0);
            Game.Run("click " + W + "ScrollView/Grid/2\nwait 1\nclick " + W + "ScrollView/Grid/2\nwait 1");
            Assert.Contains("场景资源包", Game.Run("dump " + W + "prefab_ui_dialog_panel(Clone)"));
            Game.Run("click " + W + Yes + "\nwait 1\nclick " + W + Yes + "\nwait 3");
            Assert.Contains("下载出错", Game.Run("dump " + Game.UI + "prefab_ui_laterdownload_panel(Clone)"));
            Assert.False(Data.IsDownLoadLater);
            // After the failed download, the flag must stay false and the 100 diamonds from entry
            // must be unchanged.
            Assert.Equal(100, Data.GetAllDiamond());
        }
    }
}
