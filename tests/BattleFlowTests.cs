// From the program's start (offline guest): hero skills, level tasks, speed/pause/menu, victory, defeat, newbie guide.
using System;
using System.IO;
using System.Reflection;
using Calratec;
using UnityEngine;
using Xunit;

public class BattleFlowTests
{
    /// <summary>
    /// Path prefixes for GameObject.Find and script commands. P is the battle's game panel, G the
    /// newbie guide panel and W the victory panel, each ending in a slash so that child names
    /// append directly.
    /// </summary>
    const string UI = Game.UI, Enter = UI + "prefab_ui_login_panel(Clone)/EnterGameButton", P = UI + "prefab_ui_game_panel(Clone)/", S = Game.Select, G = UI + "prefab_ui_newbieguide_panel(Clone)/", W = UI + "prefab_ui_winsettle_panel(Clone)/";
    static CGameSceneControl Battle => ISingleton<CGameSceneControl>.Instance();
    static int Diamonds => CGameData.Instance().GetAllDiamond();
    static bool Shown(string window) => GameObject.Find(UI + window + "(Clone)") != null;
    /// <summary>
    /// True once Game.Until sees the victory panel appear.
    /// </summary>
    static bool Won() => Game.Until(() => Shown("prefab_ui_winsettle_panel"));

    static void Level()
    {
        Game.ToWorld();
        Play();
    }

    // Level 1-1 from the world screen, Nezha built on slot 28.
    static void Play()
    {
        Game.ToFirstLevel();
        // Taps box 28, picks the first hero of the ring and waits; the assert checks that this
        // first build started the battle.
        Game.Run("tap GameRoot/TowerBoxRoot/28\nclick " + P + "TowerRoot/TowerList/0\nwait 1");
        Assert.True(CGlobleConfig.isStartGame_);
    }

    static void Click(string path, float wait = 1) => Game.Run("click " + path + "\nwait " + wait);

    [Fact]
    public void SkillBoughtWithDiamondsFiresIsRefusedInItsCooldownEnergyBoughtWithoutDiamondsStaysUnpaid()
    {
        Level();
        Game.Run("tap GameRoot/TowerBoxRoot/28");
        // The big skill costs 50 of the 100 starting diamonds (the energy test below keeps 100
        // when nothing is bought) and puts the skill in cooldown.
        Click(P + "UpgradeRoot/BigSkill", 3);
        Assert.Equal(50, Diamonds);
        Assert.Equal(0, (int)Battle.EnergyNumber_);
        Assert.True(Battle.TowerSkillTimeList[20] > 0);
        Game.Run("tap GameRoot/TowerBoxRoot/28");
        // The cooldown sprite between half and nearly full shows that the cooldown is running but
        // has not ended.
        Assert.InRange(GameObject.Find(P + "Battle/ChoseSkill/Hero/Button/Cool").GetComponent<UISprite>().fillAmount, 0.5f, 0.99f);
        // A second use during the cooldown must take no diamonds and open no order panel.
        Click(P + "UpgradeRoot/BigSkill");
        Assert.Equal(50, Diamonds);
        Assert.False(Shown("prefab_ui_order_panel"));
        Click(P + "AddSkillNum");
        // One energy costs the last 50 diamonds: diamonds go 50 → 0 and energy 0 → 1.
        Click(P + "BuySkill");
        Assert.Equal(0, Diamonds);
        Assert.Equal(1, (int)Battle.EnergyNumber_);
        Click(P + "BuySkill");
        // With no diamonds left, buying again opens order 5 instead of buying.
        Assert.Equal(5, ISingleton<CGameOrderManager>.Instance().OrderPID);
        Click(UI + "prefab_ui_order_panel(Clone)/DetermineButton", 2);
        // Confirming the order must leave diamonds plus energy at the 0 + 1 from before, so the
        // unpaid energy is never granted.
        Assert.Equal(1, Diamonds + Battle.EnergyNumber_);
    }

    [Fact]
    public void TaskPanelPausesAndShowsTheTasksCompletedOnesPayOnAWinAndAreSaved()
    {
        Level();
        Click(P + "Battle/Tasks/TaskButton");
        string panel = Game.Run("dump " + UI + "prefab_ui_task_panel(Clone)");
        Assert.Contains("Task3", panel);
        Assert.Contains("孙悟空击杀10只妖怪", panel);
        // The open task panel stops time, and closing it restores a scale of 1.
        Assert.Equal(0, Time.timeScale);
        Click(UI + "prefab_ui_task_panel(Clone)/CloseButton");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Won());
        // The battle's free yuanbao is subtracted so that only the rest of the diamonds is
        // checked. The kill-task test below gets 115, with the third task also completed.
        Assert.Equal(110, Diamonds - Battle.BattleData.get_free_yuanbao);
        Click(W + "HomeButton", 3);
        Assert.True(Shown("prefab_ui_world_panel"));
        // Tasks of chapter 0, level 0 as saved: the first two completed, the third not.
        Assert.Equal(new[] { true, true, false }, ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData().GetLevelProgress(0, 0).Task);
    }

    [Fact]
    public void SpeedPauseAndTheMenuWhichAlsoOpensOnApplicationPause()
    {
        Level();
        Click(P + "Battle/Speed");
        // The speed button sets a time scale of 1.6.
        Assert.Equal(1.6f, Time.timeScale);
        Click(P + "Battle/Pause");
        Assert.Equal(0, Time.timeScale);
        // A second press on Pause resumes before the menu is opened.
        Click(P + "Battle/Pause");
        Click(P + "Battle/Option");
        Assert.Equal(0, Time.timeScale);
        Click(UI + "prefab_ui_battlesetting_panel(Clone)/ContinueButton");
        Assert.False(Shown("prefab_ui_battlesetting_panel"));
        // Continue returns to the sped-up 1.6, not to 1.
        Assert.Equal(1.6f, Time.timeScale);
        // An application pause and resume alone must bring the battle menu up.
        Game.Run("pause\nresume\nwait 1");
        Assert.True(Shown("prefab_ui_battlesetting_panel"));
        Click(UI + "prefab_ui_battlesetting_panel(Clone)/HomeButton", 3);
        Assert.True(Shown("prefab_ui_world_panel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void VictoryShowsStarsTasksGoodsSavesProgressAndContinues()
    {
        Level();
        Assert.True(Won());
        // Lets the victory panel fill in before it is dumped.
        Engine.Run(60);
        string panel = Game.Run("dump " + W);
        Assert.Contains("Star2", panel);
        // Two stars and no third, matching the silver medal saved below.
        Assert.DoesNotContain("Star3", panel);
        Assert.Contains("Icon sprite=texture_goods_", panel);
        Click(W + "ContinueButton", 3);
        CLevelProcess saved = ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData().GetLevelProgress(0, 0);
        Assert.True(saved.isCpl);
        Assert.Equal(EMedalType.EN_MEDAL_SILVER, saved.isGM);
        Assert.True(Shown("prefab_ui_scenelevel_panel"));
    }

    [Fact]
    public void DefeatShowsATipAndRetryKeepsTheHeroes()
    {
        Level();
        Game.Run("tap GameRoot/TowerBoxRoot/28\nclick " + P + "UpgradeRoot/Destroy");
        // With the only hero sold, the battle must end in the fail panel.
        Assert.True(Game.Until(() => Shown("prefab_ui_failsettle_panel")));
        Engine.Run(30);
        Assert.NotEmpty(GameObject.Find(UI + "prefab_ui_failsettle_panel(Clone)/Tips").GetComponent<UILabel>().text);
        Click(UI + "prefab_ui_failsettle_panel(Clone)/ReBackButton", 3);
        Click(UI + "prefab_ui_scenelevel_panel(Clone)/ScrollView/Map/Level0/item", 2);
        // After a retry, the selection slots still hold hero 20.
        Assert.Contains("Tower sprite=texture_goods_20_0", Game.Run("dump " + S + "Slots"));
    }

    [Fact]
    public void FirstPlayRunsTheTutorialGuidesAndTheyAreNotReplayed()
    {
        Game.Start();
        // Waits for both the login button and the game data before entering.
        Assert.True(Game.Until(() => GameObject.Find(Enter) != null && CGameData.Instance() != null));
        Engine.Run(60);
        Click(Enter, 10);
        Assert.Contains("妖怪要来抢唐僧了", Game.Run("dump " + G + "DialogLeft"));
        Click(G + "AllCollider");
        // The guide's control points at box 33; the two clicks below build there, which the
        // non-null action at index 33 confirms.
        Assert.Contains("TowerBox_33", Game.Run("dump " + G + "Control"));
        Click(G + "Control");
        Click(G + "Control");
        Assert.NotNull(CObjectDataManager.Instance().GetActionByIndex(33));
        var guides = CGameData.Instance().GetNewbieGuideProgress();
        foreach (int id in new[] { 2, 3, 4 })
        {
            Assert.True(Game.Until(() => GameObject.Find(G + "AllCollider") != null));
            Engine.Run(5);
            // Each guide starts only after the one before it is completed. Guides 2 and 3 stop
            // time, and guide 4 does not.
            Assert.True(guides.GetNewbieGuideComplete(id - 1) && !guides.GetNewbieGuideComplete(id));
            Assert.Equal(id < 4 ? 0 : 1, Time.timeScale);
            if (id == 2) Assert.True(Battle.EnergyNumber_ > 0);
            while (GameObject.Find(G + "AllCollider") != null) Click(G + "AllCollider");
        }
        Assert.True(Game.Until(() => Shown("prefab_ui_world_panel")));
        Assert.Contains("world_0", Game.Run("dump " + G + "Control"));
        Assert.True(ISingleton<CGameDataConfig>.Instance().ReadNewbieGuideProgress().GetNewbieGuideComplete(4));
        // For example, "/tmp/a/save/" is trimmed to "/tmp/a/save", whose parent gives
        // "/tmp/a-kept".
        string saved = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH"), kept = Path.GetDirectoryName(saved.TrimEnd('/')) + "-kept";
        Copy(saved, kept);
        Game.Start();
        // The saved files are copied back after Game.Start, so the restart keeps the first run's
        // progress.
        Copy(kept, saved);
        Assert.True(Game.Until(() => GameObject.Find(Enter) != null));
        Engine.Run(60);
        Click(Enter, 5);
        Assert.True(Shown("prefab_ui_world_panel"));
        // A second login goes straight to the world screen with no tutorial battle.
        Assert.False(Shown("prefab_ui_game_panel"));
    }

    /// <summary>
    /// Copies only the top-level files of a folder, overwriting files of the same name; subfolders
    /// are not copied.
    /// </summary>
    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
    }

    [Fact]
    public void MedalByTangSengHp_FullIsGoldHalfIsSilverLessIsBronze()
    {
        Level();
        CCrystalAction crystal = CSceneDataManager.Instance().CrystalAction_;
        // WinBattle is private, so it is called by reflection on the same battle once per HP
        // value.
        var win = typeof(CGameSceneControl).GetMethod("WinBattle", BindingFlags.NonPublic | BindingFlags.Instance);
        // With a full HP of 10, 10 gives gold, 5 (half) gives silver and 4 gives the normal medal.
        foreach (var (hp, medal) in new[] { (10, EMedalType.EN_MEDAL_GOLD), (5, EMedalType.EN_MEDAL_SILVER), (4, EMedalType.EN_MEDAL_NORMAL) })
        {
            crystal.CurHp_ = hp;
            win.Invoke(Battle, null);
            Assert.Equal(medal, Battle.BattleWinType_);
        }
    }

    [Fact]
    public void KillTaskCompletesAtItsCountAndTaskDiamondsArePaidOnlyTheFirstTime()
    {
        Level();
        var tasks = ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_;
        for (int i = 0; i < 9; i++) Battle.AddTowerKillNumber(1);
        // Nine kills leave the ten-kill task short of state 2.
        Assert.NotEqual(2, tasks[2].isComplete_);
        Battle.AddTowerKillNumber(1);
        Assert.Equal(2, tasks[2].isComplete_);
        Assert.True(Won());
        int paid = Diamonds - Battle.BattleData.get_free_yuanbao;
        Assert.Equal(115, paid);
        Click(W + "HomeButton", 3);
        // The Home button has already reached the world screen, so Play, not Level, replays 1-1.
        Play();
        Assert.True(Won());
        // The second win must pay no task diamonds again, so the difference is unchanged.
        Assert.Equal(paid, Diamonds - Battle.BattleData.get_free_yuanbao);
    }

    [Fact]
    public void EnergyIsCappedAtTheMaximumAndAFullBarBuysNothing()
    {
        Level();
        Battle.AddEnergyNum(5);
        // Adding 5 energy stops at the maximum of 3.
        Assert.Equal(3, (int)Battle.EnergyNumber_);
        Click(P + "AddSkillNum");
        Click(P + "BuySkill");
        // With a full bar, buying takes nothing from the 100 starting diamonds.
        Assert.Equal(100, Diamonds);
    }
}
