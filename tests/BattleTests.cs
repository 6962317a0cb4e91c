// Hero selection, battlefield, heroes built/upgraded/sold, waves, attacks, Tang Seng, obstacles.
using System;
using System.Collections.Generic;
using System.IO;
using Calratec;
using UnityEngine;
using Xunit;

public class BattleTests
{
    const string S = Game.Select, H = Game.UI + "prefab_ui_game_panel(Clone)/";
    static int Gold => ISingleton<CGameSceneControl>.Instance().iGold;
    static string Label(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

    // Tang Seng's HP on the HUD (the Blood panel also holds an inactive "Crystal").
    static string Crystal()
    {
        GameObject b = GameObject.Find(H + "Blood");
        if (b != null) foreach (UILabel l in b.GetComponentsInChildren<UILabel>()) if (l.transform.parent.name == "Crystal") return l.text;
        return null;
    }

    // A new player from the world screen (unless chosen is given): level 1-1 with the recommended heroes, Tang Seng shown.
    static string ToBattle(Action chosen = null)
    {
        if (chosen == null) Game.ToWorld();
        string s = Game.ToFirstLevel(true, chosen);
        Assert.True(Game.Until(() => Crystal() == "10"));
        return s;
    }

    // Level 1-1 with the first hero of the ring built on box 36.
    static CTowerAction HeroOn36()
    {
        ToBattle();
        Build(36, 0);
        return ISingleton<CObjectDataManager>.Instance().GetActionByIndex(36);
    }

    static void Build(int box, int ring)
    {
        Game.Run("tap GameRoot/TowerBoxRoot/" + box + "\nclick " + H + "TowerRoot/TowerList/" + ring);
    }

    [Fact]
    public void PlayerSelectsBuildsAndFights()
    {
        using (Game.Online())
        {
            string slots = ToBattle();
            Assert.Contains("Tower sprite=texture_goods_20_0", slots);
            Assert.Contains("Tower sprite=texture_goods_1_0", slots);
            Assert.Equal(14, CGameData.Instance().LifeNum);
            Assert.Equal("420", Label(H + "Battle/Gold"));
            Assert.Equal("00/03", Label(H + "Battle/Wave"));
            Assert.Equal("10", Crystal());
            foreach (string o in new[] { "SceneRoot/prefab_scene_101(Clone)", "SceneRoot/Effects_chuansongzhen(Clone)", "CrystalRoot/Crystal", "TowerBoxRoot/28/center", "NatureRoot/16" })
                Assert.NotNull(GameObject.Find("GameRoot/" + o));
            string ring = Game.Run("tap GameRoot/TowerBoxRoot/28\ndump " + H + "TowerRoot");
            Assert.Contains("Item sprite=texture_goods_1_0", ring);
            Assert.Contains("Gold label=\"105\"", ring);
            Game.Run("click " + H + "TowerRoot/TowerList/0");
            Assert.Equal(315, Gold);
            Assert.NotNull(GameObject.Find("GameRoot/TowerRoot/prefab_tower_WuKong_1(Clone)"));
            Build(32, 1);
            Assert.Equal(215, Gold);
            Game.Run("tap GameRoot/NatureRoot/16");
            Assert.Same(GameObject.Find("GameRoot/NatureRoot/16"), ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_);
            Assert.True(Game.Until(() => GameObject.Find("GameRoot/NatureRoot/16") == null && Crystal() != "10" && !Label(H + "Battle/Tasks/Task2/Num").StartsWith("0/")));
            Assert.True(Gold > 215);
        }
    }

    // Build 105, upgrades 150 and 200, sold at level 3 for half of 455 (credited as a drop).
    [Fact]
    public void GoldForBuildUpgradeAndSell()
    {
        using (Game.Online())
        {
            ToBattle();
            ISingleton<CGameSceneControl>.Instance().AddGold(1000);
            Build(36, 0);
            Assert.Equal(1315, Gold);
            for (int i = 0; i < 2; i++) Game.Run("tap GameRoot/TowerBoxRoot/36\nclick " + H + "UpgradeRoot/Upgrade");
            Assert.Equal(965, Gold);
            Assert.Equal(3, ISingleton<CObjectDataManager>.Instance().GetActionByIndex(36).Level_);
            Game.Run("tap GameRoot/TowerBoxRoot/36");
            Assert.Equal("227", Label(H + "UpgradeRoot/Destroy/Gold"));
            Game.Run("click " + H + "UpgradeRoot/Destroy");
            Assert.Null(ISingleton<CObjectDataManager>.Instance().GetActionByIndex(36));
            Assert.True(Game.Until(() => Gold >= 965 + 227));
        }
    }

    // A hit from a metal hero (attack 1) on a wood demon (101, defence 2) counts double (Attribute_config); Tang Seng's
    // metal points raise the hero's attack from its first level.
    [Fact]
    public void DamageByAttribute()
    {
        using (Game.Online())
        {
            ToBattle();
            CGameData.Instance().GetCrystalData().PropertyAddList[0] = 50;
            Build(36, 0);
            CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(36);
            Game.Run("wait 1");
            Assert.Equal((int)(tower.GetAttackValue() * 1.5f), tower.AttackValue);
            Assert.True(Game.Until(() => GameObject.Find("GameRoot/EnemyRoot/0") != null));
            var enemy = (CEnemyAction)ISingleton<CObjectDataManager>.Instance().GetActionByObj(GameObject.Find("GameRoot/EnemyRoot/0"));
            Assert.Equal(101, enemy.StartData_.templete_.ID_);
            int hp = enemy.HP;
            var hit = new SBattleDamage { FromAction = tower, ToAction = enemy, Buff = new CBuffData { Type_ = EBuffType.Normal, BCKind_ = EBuffContinueKind.LifeDec, BuffValue_ = 5, ContinueTime_ = -1, RangeType_ = EBuffRangeType.Single } };
            Messenger.Broadcast(ETowerEventType.EN_TOWER_SKILL_BUFF, hit);
            Assert.Equal(hp - 10, enemy.HP);
        }
    }

    // Every hero kind of the tables (15 from the downloaded packs) builds on one box, has its action and hits a demon
    // (Tang Seng kept alive, the waves made long); a pack hero's model shows in the selection's hero info.
    [Fact]
    public void EveryHeroKindFights()
    {
        var errors = new List<string>();
        Application.LogCallback log = (c, t, type) => { if (type == LogType.Exception) errors.Add(c + t); };
        using (Game.Online())
        {
            Game.ToWorld();
            foreach (string f in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "later"), "*.sellelio")) File.Copy(f, Path.Combine(Application.persistentDataPath, Path.GetFileName(f)));
            PlayerPrefs.SetInt("DownloadTower", 1);
            PlayerPrefs.SetInt("DownloadLater", 1);
            CGameData.Instance().IsDownLoadTower = true;
            for (int id = 1; id <= 25; id++) CGameData.Instance().AddTower(id);
            ToBattle(() =>
            {
                Game.Run("click " + S + "TowerPanel/Grid/05\nwait 2");
                Assert.NotNull(GameObject.Find(S + "TowerInfo/" + ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(5).PrefabName_));
                for (int id = 1; id <= 25; id++) ISingleton<CSystemSelectTowerDataManager>.Instance().AddSelectTower(id);
            });
            CGameSceneControl game = ISingleton<CGameSceneControl>.Instance();
            Assert.Equal(25, game.SelectTowerList_.Count);
            foreach (ClevelEnemyData w in game.SceneData_.EnemyList_) foreach (CEnemyData e in w.EnemyList) e.Amount_ = 1000;
            game.AddGold(100000);
            Application.logMessageReceived += log;
            var objects = ISingleton<CObjectDataManager>.Instance();
            CTowerAction tower = null;
            bool hit = false;
            Messenger.AddListener<SBattleDamage>(d => hit |= d.FromAction == tower && d.ToAction is CEnemyAction, ETowerEventType.EN_TOWER_SKILL_BUFF);
            var kinds = new HashSet<Type>();
            for (int id = 1; id <= 25; id++)
            {
                var data = new CTowerData { templeteID = id };
                data.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(id));
                game.CreateNewTower(data, 36);
                tower = objects.GetActionByIndex(36);
                Assert.True(Game.Until(() => Alive() && tower.Obj != null && tower.Obj.GetComponent<CAction>() != null), "hero " + id);
                kinds.Add(tower.GetType());
                hit = false;
                Assert.True(Game.Until(() => Alive() && hit), "hero " + id);
                game.OnUpgradeOrDestroyHandleEvent(true, 36);
                Assert.True(Game.Until(() => Alive() && objects.GetActionByIndex(36) == null));
            }
            Assert.Equal(25, kinds.Count);
        }
        Application.logMessageReceived -= log;
        Assert.True(errors.Count == 0, string.Join("\n", errors));
    }
    // Hits through the game's own path until Tang Seng falls: the fail panel shows.
    [Fact]
    public void DefeatAtZeroHp()
    {
        using (Game.Online())
        {
            ToBattle();
            Build(36, 0);
            for (int i = 0; i < 3; i++) Messenger.Broadcast(EEnemyEventType.EN_ENEMY_ATTACK_CRYSTAL, 4);
            Assert.Equal(0, (int)ISingleton<CSceneDataManager>.Instance().CrystalAction_.CurHp_);
            Assert.True(Game.Until(() => GameObject.Find(Game.UI + "prefab_ui_failsettle_panel(Clone)") != null));
        }
    }

    // No life left: Start offers to buy one instead of starting. Recommend (heroes of all three lists owned) fills
    // no more than level 1-1's three places, the required hero one of them.
    [Fact]
    public void NoLifeAsksToBuy()
    {
        using (Game.Online())
        {
            Game.ToWorld();
            foreach (int id in new[] { 2, 3 }) CGameData.Instance().AddTower(id);
            CGameData.Instance().UserLife(CGameData.Instance().LifeNum);
            Game.Run("click " + Game.UI + "prefab_ui_world_panel(Clone)/ScrollView/Grid/0\nwait 3\nclick " + Game.UI + "prefab_ui_scenelevel_panel(Clone)/ScrollView/Map/Level0/item\nwait 3\nclick " + S + "Recommend\nclick " + S + "Start\nwait 1");
            Assert.Contains("体力不足", Game.Run("dump " + S + "prefab_ui_dialog_panel(Clone)"));
            Assert.False(CGlobleConfig.IsCreateTower_);
            Assert.Equal(3, ISingleton<CSystemSelectTowerDataManager>.Instance().GetSelectTowerNum());
        }
    }
    static bool Alive() => (ISingleton<CSceneDataManager>.Instance().CrystalAction_.CurHp_ = 10) > 0;

    // The battle of chapter 1's level id (the selection panel pointed at it), a hero built on its first box.
    static void ToLevel(int id)
    {
        Game.ToWorld();
        ToBattle(() => typeof(CSystemSelectTowerUIManager).GetField("SceneData_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(GameObject.Find(S.TrimEnd('/')).GetComponent<CSystemSelectTowerUIManager>(), ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(id)));
        Assert.Equal(id, ISingleton<CGameSceneControl>.Instance().SceneData_.ID);
        Build(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneMap_.Tower[0], 0);
    }

    // Level 1-6 (180 s): its roads lead to Tang Seng and back to their start, past the heroes on boxes 3, 81 and 83,
    // who kill every demon in time: the battle is won.
    [Fact]
    public void TimeLimitLevelWonInTime()
    {
        using (Game.Online())
        {
            ToLevel(6);
            Build(81, 0);
            Build(83, 0);
            Assert.Equal(ESceneType.EN_SCENE_LIMITTIME, ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType);
            Assert.True(Engine.RunUntil(() => GameObject.Find(Game.UI + "prefab_ui_winsettle_panel(Clone)") != null, 180 * 30));
        }
    }

    // Level 10 of chapter 1: its last wave brings boss 401, whose notice shows when it comes (Tang Seng kept alive).
    [Fact]
    public void BossNotice()
    {
        using (Game.Online())
        {
            ToLevel(10);
            Assert.True(Game.Until(() => Alive() && GameObject.Find(Game.UI + "prefab_ui_bosscome_panel(Clone)") != null));
        }
    }

    // Tang Seng's level raised by exp through his own level-up. Level 1: no skill (two hits of 4 take 8) before a demon
    // reaches him. Level 8: the 4th skill takes 1 off a hit (not the next, in its cooldown), others fire on near demons.
    // A hero built and sold starts the battle and lets the demons through.
    [Theory]
    [InlineData(0, 1, 2)]
    [InlineData(560, 8, 3)]
    public void TangSengSkillsByLevel(int exp, int level, int hp)
    {
        using (Game.Online())
        {
            Game.ToWorld();
            CTangSengData t = CGameData.Instance().GetCrystalData();
            t.Exp = exp;
            t.Upgrade();
            Assert.Equal(level, t.Level);
            ToBattle(() => { });
            Build(36, 0);
            Game.Run("tap GameRoot/TowerBoxRoot/36\nclick " + H + "UpgradeRoot/Destroy");
            CCrystalAction c = ISingleton<CSceneDataManager>.Instance().CrystalAction_;
            for (int i = 0; i < 2; i++) Messenger.Broadcast(EEnemyEventType.EN_ENEMY_ATTACK_CRYSTAL, 4);
            Assert.Equal(hp, (int)c.CurHp_);
            bool skill = false;
            Messenger.AddListener<SBattleDamage>(d => skill |= d.FromAction == c, ETowerEventType.EN_TOWER_SKILL_BUFF);
            ISingleton<CGameSceneControl>.Instance().StartEnemyCome();
            Assert.True(Game.Until(() => skill || c.CurHp_ < hp));
            Assert.Equal(level > 1, skill);
        }
    }

    // Level 7: demon 206, never seen before, comes in wave 2: the HUD's notice shows; tapped, the new-monster panel opens.
    [Fact]
    public void NewMonsterNotice()
    {
        using (Game.Online())
        {
            ToLevel(7);
            Assert.True(Game.Until(() => Alive() && GameObject.Find(H + "Battle/BossCome") != null));
            Assert.Equal(206, ISingleton<CSystemEnemyComeDataManager>.Instance().GetEnemyID().ID_);
            Game.Run("click " + H + "Battle/BossCome");
            Assert.NotNull(GameObject.Find(Game.UI + "prefab_ui_newmonster_panel(Clone)"));
        }
    }

    // A hero's list of targets holds only demons inside its range (the trigger sized by the table's AtkRange, axis along z,
    // a demon's own size allowed); it aims at one of them.
    [Fact]
    public void TargetsInRange()
    {
        using (Game.Online())
        {
            CTowerAction tower = HeroOn36();
            var cap = GameObject.Find("GameRoot/TowerRoot/TowerBoxcollder").GetComponent<CapsuleCollider>();
            Assert.Equal(1.9f * tower.GetAttackRange(), cap.radius);
            Func<GameObject, bool> near = e =>
            {
                Vector3 d = e.transform.position - cap.transform.position;
                float l = cap.height / 2 - cap.radius;
                return new Vector2(d.x, d.z - Mathf.Clamp(d.z, -l, l)).magnitude <= cap.radius + 1;
            };
            bool ok = true;
            Assert.True(Game.Until(() =>
            {
                foreach (GameObject e in tower.AttackList.GetAttackObjList()) ok &= near(e);
                ok &= tower.AimTarget == null || tower.AttackList.IsExistsAttackObj(tower.AimTarget);
                return tower.AimTarget != null && tower.AttackList.AttackListCount() > 1;
            }));
            Assert.True(ok);
        }
    }

    // A tapped demon in the hero's range becomes its target; tapped again it is let go.
    [Fact]
    public void TappedDemonBecomesTheTarget()
    {
        using (Game.Online())
        {
            CTowerAction tower = HeroOn36();
            Assert.True(Game.Until(() => Alive() && tower.AimTarget != null && tower.AttackList.AttackListCount() > 1));
            GameObject other = Array.Find(tower.AttackList.GetAttackObjList(), e => e != tower.AimTarget);
            Game.Run("tap GameRoot/EnemyRoot/" + other.name);
            Assert.Same(other, ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_);
            Assert.True(Game.Until(() => tower.AimTarget == other));
            Game.Run("tap GameRoot/EnemyRoot/" + other.name);
            Assert.Null(ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_);
        }
    }

    // Level 1-1 (LevelEnemy_config 1010, then 1020 and 1021): the first demon 3 s after the first build, the others of
    // its entry 2 s apart; the next wave 1 s after the last demon is gone, its second entry (204) 4 s after its first.
    [Fact]
    public void WaveTiming()
    {
        using (Game.Online())
        {
            ToBattle();
            Build(36, 0);
            CGameSceneControl game = ISingleton<CGameSceneControl>.Instance();
            var objects = ISingleton<CObjectDataManager>.Instance();
            var come = new Dictionary<CEnemyAction, float>();
            float gone = -1;
            Assert.True(Game.Until(() =>
            {
                foreach (CEnemyAction e in objects.GetEnemyAcitonList()) if (!come.ContainsKey(e)) come[e] = Time.time - game.fStartTime_;
                if (gone < 0 && come.Count == 3 && objects.GetEnemyCount() == 0) gone = Time.time - game.fStartTime_;
                return Alive() && come.Count == 7;
            }));
            var t = new List<float>(come.Values);
            var id = new List<int>(); foreach (CEnemyAction e in come.Keys) id.Add(e.Data_.templete_.ID_);
            for (int i = 0; i < 3; i++) Assert.InRange(t[i], 3 + 2 * i, 3.2f + 2 * i);
            Assert.InRange(t[3], gone + 1, gone + 1.2f);
            Assert.Equal(102, id[3]);
            Assert.InRange(t[id.IndexOf(204)] - t[3], 3.9f, 4.1f);
        }
    }

    // Continue buffs last their time: a slow (half, 2 s) ends 2 s after it came, a second one replaces the first
    // (BuffExist_Config: 2) and ends 2 s after the second; poison (1 every 0.5 s for 2 s) takes 4 HP.
    [Fact]
    public void BuffsLastTheirTime()
    {
        using (Game.Online())
        {
            ToBattle();
            Build(36, 0);
            Game.Run("tap GameRoot/TowerBoxRoot/36\nclick " + H + "UpgradeRoot/Destroy");
            Assert.True(Game.Until(() => Alive() && GameObject.Find("GameRoot/EnemyRoot/0") != null));
            var enemy = (CEnemyAction)ISingleton<CObjectDataManager>.Instance().GetActionByObj(GameObject.Find("GameRoot/EnemyRoot/0"));
            float speed = enemy.StartSpeed;
            int hp = enemy.HP;
            Action<EBuffContinueKind> hit = kind => Messenger.Broadcast(ETowerEventType.EN_TOWER_SKILL_BUFF, new SBattleDamage { ToAction = enemy, Buff = new CBuffData
                { Type_ = EBuffType.Continue, BCKind_ = kind, IsRate_ = kind != EBuffContinueKind.LifeDec, Rate_ = 0.5f, BuffValue_ = 1, ContinueTime_ = 2, IntervalTime_ = 0.5f, RangeType_ = EBuffRangeType.Single } });
            hit(EBuffContinueKind.SpeedDec_1);
            hit(EBuffContinueKind.LifeDec);
            Assert.Equal(speed / 2, enemy.Speed_);
            Engine.Run(30);
            hit(EBuffContinueKind.SpeedDec_1);
            Engine.Run(40);
            Assert.Equal(speed / 2, enemy.Speed_);
            Assert.Equal(hp - 4, enemy.HP);
            Engine.Run(25);
            Assert.Equal(speed, enemy.Speed_);
        }
    }

    static void Break(int nature) => Messenger.Broadcast(ETowerEventType.EN_TOWER_SKILL_BUFF, new SBattleDamage
    {
        ToAction = ISingleton<CObjectDataManager>.Instance().GetActionByObj(GameObject.Find("GameRoot/NatureRoot/" + nature)),
        Buff = new CBuffData { Type_ = EBuffType.Normal, BCKind_ = EBuffContinueKind.LifeDec, BuffValue_ = 100000, RangeType_ = EBuffRangeType.Single }
    });

    // Level 1-3 hides hero 4 under obstacle 29: it stands there once the obstacle breaks.
    [Fact]
    public void BrokenObstacleRevealsItsHiddenHero()
    {
        using (Game.Online())
        {
            ToLevel(3);
            Assert.Null(ISingleton<CObjectDataManager>.Instance().GetActionByIndex(29));
            Break(29);
            Assert.True(Game.Until(() => Alive() && ISingleton<CObjectDataManager>.Instance().GetActionByIndex(29)?.Obj != null));
            Assert.Equal(4, ISingleton<CObjectDataManager>.Instance().GetActionByIndex(29).Data.templeteID);
        }
    }

    // Level 1-1 hides a bomb under obstacle 20: it shows and 2 s later blows up the obstacles within 3 * 2.13 of it
    // (obstacle 16 moved to 6 away, 69 left far).
    [Fact]
    public void BrokenObstacleRevealsABombThatBlowsUpObstaclesInRange()
    {
        using (Game.Online())
        {
            ToBattle();
            Build(36, 0);
            Break(20);
            Assert.True(Game.Until("prefab_goods_ZhaDan(Clone)"));
            GameObject.Find("GameRoot/NatureRoot/16").transform.position = GameObject.Find("prefab_goods_ZhaDan(Clone)").transform.position + new Vector3(6, 0, 0);
            Assert.True(Game.Until(() => Alive() && GameObject.Find("prefab_goods_ZhaDan(Clone)") == null));
            Engine.Run(2);
            Assert.Null(GameObject.Find("GameRoot/NatureRoot/16"));
            Assert.NotNull(GameObject.Find("GameRoot/NatureRoot/69"));
        }
    }
}
