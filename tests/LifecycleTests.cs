// From the program's start (offline guest): local save, audio, pause and quit keys, debug tools.
using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

public class LifecycleTests
{
    const string Login = "UI Root/prefab_ui_login_panel(Clone)/", Setting = "UI Root/prefab_ui_setting_panel(Clone)/";
    static string Saved => Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
    /// <summary>
    /// Kept lies outside the folder that Game.Start deletes, so saves can outlive a restart.
    /// </summary>
    static readonly string Kept = Path.Combine(Path.GetTempPath(), "game-kept-" + Environment.ProcessId);

    // A start (keeping the last one's saves if asked) run until the guest is logged in.
    static void LoggedIn(bool keep = false, string debugTools = null)
    {
        // Copies the saves out before Start wipes them and back afterwards, so the next start
        // reads the last one's files.
        if (keep) Copy(Saved, Kept);
        // Set before Start so the start sees it; null removes the variable.
        Environment.SetEnvironmentVariable("GAME_DEBUG_TOOLS", debugTools);
        Game.Start();
        if (keep) Copy(Kept, Saved);
        bool done = false;
        Messenger.AddListener(() => done = true, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        Assert.True(Engine.RunUntil(() => done && GameObject.Find(Login + "EnterGameButton") != null, 3000));
    }

    static void Copy(string from, string to)
    {
        if (Directory.Exists(to)) Directory.Delete(to, true);
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
    }

    static CGameDataConfig Files => ISingleton<CGameDataConfig>.Instance();
    /// <summary>
    /// Types of the game logs written so far, used to look for the logout log.
    /// </summary>
    static string[] Logs() => CGameData.Instance().GetWriteGameLogMgr().LogList.Select(l => l.LogType).ToArray();

    [Fact]
    public void SavesAreEncryptedAndReadBackOnTheNextStartWithThePrefs()
    {
        LoggedIn();
        Game.Run("pause\nresume\nkey Escape");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("currentActivity.OnExitGame", AndroidJavaObject.Calls);
        foreach (string f in new[] { "Player", "Achievement", "SceneProgress", "DayTask", "PlayerLog.tower0", "GameShopLog", "PlayerLogDate", "NewbieGuide", "CrystalData", "OrderID" })
        {
            // Names with a dot get "_Y" appended and the rest ".tower_Y", e.g. "Player.tower_Y"
            // and "PlayerLog.tower0_Y".
            byte[] b = File.ReadAllBytes(Path.Combine(Saved, f.Contains('.') ? f + "_Y" : f + ".tower_Y"));
            // A first byte other than '{' means the file is not plain JSON, yet decrypting it must
            // give JSON.
            Assert.NotEqual((byte)'{', b[0]);
            Assert.StartsWith("{", new CEnData().DeData(b));
        }
        // The restart keeps the saves, so the logout log from the Escape quit must be read back.
        LoggedIn(true);
        Assert.Contains("CLogoutRoleLog", Logs());
        Assert.NotEmpty(PlayerPrefs.GetString("S_GameTime"));
    }

    [Fact]
    public void SaveRoundTripIsEncryptedAndADamagedFileIsRecreatedWithDefaults()
    {
        LoggedIn();
        string path = Path.Combine(Saved, "LoginData.tower");
        Files.WriteLastLoginData(new CLastLoginData { UserID = 1042, IsLoginNetEase = true });
        Assert.DoesNotContain("1042", File.ReadAllText(path));
        Assert.Equal(1042, Files.ReadLastLoginData().UserID);
        Assert.True(Files.ReadLastLoginData().IsLoginNetEase);
        // Sixteen arbitrary bytes stand for a damaged save.
        File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
        Assert.Equal(new CLastLoginData().UserID, Files.ReadLastLoginData().UserID);
        // Reading the damaged file rewrites it: the file now decrypts to the same default data.
        Assert.Equal(Files.ReadLastLoginData().UserID, LitJson.JsonMapper.ToObject<CLastLoginData>(new CEnData().DeData(File.ReadAllBytes(path))).UserID);
    }

    [Fact]
    public void ClipsPlayByNameAndTheSettingSwitchesAreObeyedAndKept()
    {
        LoggedIn();
        AudioSource music = GameObject.Find("AudioRoot_").GetComponent<AudioSource>();
        Assert.Contains("logo_bg", AudioSource.Played);
        Assert.True(music.isPlaying);
        Assert.Equal(0.4f * ISingleton<CLotteryConfig>.Instance().BackgrondMusic(), music.volume);
        // Clicking both bars turns off sound effects and music.
        Game.Run("click " + Login + "SettingButton\nwait 1\nclick " + Setting + "SoundBar\nclick " + Setting + "MusicBar");
        Assert.False(music.isPlaying);
        // Cleared so the next check sees only clips played after this point; with effects off,
        // closing the panel must not play the button clip.
        AudioSource.Played.Clear();
        Game.Run("click " + Setting + "CloseButton");
        Assert.DoesNotContain("button", AudioSource.Played);
        LoggedIn(true);
        // Both preferences default to 1 when missing, so a sum of 0 means both were stored as off.
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1) + PlayerPrefs.GetInt("Effie", 1));
        Assert.DoesNotContain("logo_bg", AudioSource.Played);
        Assert.False(GameObject.Find("AudioRoot_").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HomeLogsOutOfTheSdkAndQuits()
    {
        LoggedIn();
        Game.Run("key Home");
        Assert.True(Engine.QuitRequested);
        Assert.False(BrivoRix.Unity3d.SdkU3d.hasLogin());
    }

    [Fact]
    public void PauseOverThreeHundredSecondsWritesALogoutLog()
    {
        LoggedIn();
        foreach (int away in new[] { 299, 301 })
        {
            Game.Run("pause");
            PlayerPrefs.SetString("S_GameTime", DateTime.Now.AddSeconds(-away).ToString());
            Game.Run("resume");
            // The 299 s pause must not write a logout log and the 301 s pause must, so the cut-off
            // is over 300 s.
            Assert.Equal(away > 300, Logs().Contains("CLogoutRoleLog"));
        }
    }

    [Fact]
    public void DebugToolsRunWhenTheSettingAddsThemAndTheirButtonsTakeATouch()
    {
        using (Game.Online())
        {
            LoggedIn(false, "1");
            // Cleared straight away so that later starts come up without the tools.
            Environment.SetEnvironmentVariable("GAME_DEBUG_TOOLS", null);
            Logger.setLogger("scene data error");
            Debug.LogError("tool check");
            Game.Run("wait 2");
            string screen = Game.Run("dump UI Root/DebugTools");
            Assert.Contains("label=\"scene data error\"", screen);
            Assert.Contains("label=\"NetConnet   True\"", screen);
            // The error is also written to a log file named with today's date.
            Assert.Contains("tool check", File.ReadAllText(Path.Combine(Saved, "OutLog_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt")));
            Assert.False(PlayerPrefs.HasKey("Music"));
            // The touch at y 420 must drop the network client and the one at y 570 must connect it
            // again.
            Game.Run("touch 150 420");
            Assert.Null(CNetWorkManager.GetInstance().Client);
            Game.Run("touch 150 570");
            Assert.True(CNetWorkManager.GetInstance().Client.isConnected);
        }
    }
}
