// From the program's start, with the game-server stand-in in-process on the tests' loopback port.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Calratec;
using GameServer;
using UnityEngine;
using Xunit;

public class ServerTests
{
    /// <summary>
    /// The login panel's path prefix; LoggedIn waits for its EnterGameButton.
    /// </summary>
    const string Login = "UI Root/prefab_ui_login_panel(Clone)/";
    /// <summary>
    /// Set by the scene-info completion event registered in Start; tests reset it before any second
    /// login.
    /// </summary>
    bool done;

    // A fresh start (keeping the saved profile if asked); done once the login has finished.
    void Start(bool keep = false)
    {
        // The saved copy lives next to the records folder. The persistent folder is whatever the
        // environment variable names.
        string saved = Path.Combine(Game.Records + "-save"), persistent = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
        // The profile is copied out before Game.Start and back after it, so the files that were
        // there before the start return to the persistent folder, overwriting any with the same
        // names.
        if (keep) Copy(persistent, saved);
        Game.Start();
        if (keep) Copy(saved, persistent);
        done = false;
        // done is cleared first and the listener added after the start, so only a completion from
        // this start counts.
        Messenger.AddListener(() => done = true, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
    }

    /// <summary>
    /// Only top-level files are copied, with overwrite on; subfolders are not copied and files
    /// already in the target are not deleted.
    /// </summary>
    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
    }

    /// <summary>
    /// Both waits must succeed; with &amp;&amp; a failed first wait skips the second.
    /// </summary>
    bool LoggedIn() => Game.Until(() => done) && Game.Until(() => GameObject.Find(Login + "EnterGameButton") != null);
    static int Id => CGameData.Instance().GetPlayerDeviceData().UseID;

    [Fact]
    public void GuestRegistersAndASecondStartLogsInWithTheSameId()
    {
        using (Server server = Game.Online())
        {
            Start();
            Assert.True(LoggedIn());
            // The first three messages a new guest sends, in order: 102, then 101, then 109.
            Assert.Equal(new[] { 102, 101, 109 }, server.Received.Take(3));
            Assert.Equal(1000, Id);
        }
        using (Server server = Game.Online(false))
        {
            Start(true);
            Assert.True(LoggedIn());
            // A second start with the kept profile sends no 102 and creates no new player, and the
            // id 1000 carries over.
            Assert.DoesNotContain(102, server.Received);
            Assert.Single(server.Players);
            Assert.Equal(1000, Id);
            Assert.Equal(1000, ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().UserID);
        }
    }

    [Fact]
    public void GuestLoginCompletesOfflineWithNoServer()
    {
        Start();
        Assert.True(LoggedIn());
        // With no server, the guest logs in with id -1, and the start still writes a game log.
        Assert.Equal(-1, Id);
        Assert.True(ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0);
    }

    [Fact]
    public void ServerKnowsTheGuestUnderAnotherIdSoTheClientLogsInAndLoadsItsData()
    {
        const string V = Game.UI + "prefab_ui_develop_panel(Clone)/";
        using (Server server = Game.Online())
        {
            Game.ToWorld();
            // Experience of 20 followed by Upgrade brings the crystal to level 2, which later
            // shows as Level 2 after the server's data is loaded.
            CGameData.Instance().GetCrystalData().Exp = 20;
            CGameData.Instance().GetCrystalData().Upgrade();
            Game.Run("click " + Game.UI + "prefab_ui_world_panel(Clone)/DevelopButton\nwait 2\nclick " + V + "StrengButton\nwait 1\nclick " + V + "StrengObj/Property2\nclick " + V + "StrengObj/Strong/StrengAdd");
            // The strengthen click must reach the server as one point in slot 1.
            Assert.True(Game.Until(() => server.Players[1000].Points[1] == 1));
        }
        // This start has no server, so the kept profile logs in offline before the server's record
        // is changed.
        Start(true);
        Assert.True(LoggedIn());
        using (Server server = Game.Online(false))
        {
            Rec r = server.Players[1000];
            // The record is moved to key 1007 and changed, so the next login must take the
            // server's id and data rather than the local profile.
            server.Players.Remove(1000);
            (r.Id, r.Stars[2], r.Unlock) = (1007, 3, 3);
            server.Players[1007] = r;
            Start(true);
            Assert.True(LoggedIn());
            // The exact first eight messages of a login that loads data from the server.
            Assert.Equal(new[] { 1025, 1001, 1013, 1023, 3002, 2001, 1022, 1021 }, server.Received.Take(8));
            Assert.Equal(1007, Id);
            Assert.Equal(2, CGameData.Instance().GetSceneProgress().WinLevel);
            CTangSengData t = CGameData.Instance().GetCrystalData();
            Assert.Equal((2, 1, 1, true), (t.Level, t.PropertyCount, t.PropertyAddList[1], CGameData.Instance().GetTowerData(1).IsHave_));
            // Raising the record's Unlock and starting again must unlock progress entry 1.
            r.Unlock = 21;
            Start(true);
            Assert.True(LoggedIn());
            Assert.True(Game.Until(() => CGameData.Instance().GetSceneProgress().ProgressList_[1].unlock));
        }
    }

    [Fact]
    public void AccountSignsInThroughTheSdkIsCheckedAndLogsOutToTheTwoChoices()
    {
        using (Server server = Game.Online())
        {
            Start();
            Assert.True(LoggedIn());
            Game.Run("sdk logout");
            Assert.True(Game.Until(() => GameObject.Find(Login + "EnterYiXinGameButton") != null));
            Assert.NotNull(GameObject.Find(Login + "EnterYouKeGameButton"));
            // LoggedIn waits on done again, so the flag is cleared before the second login.
            done = false;
            Game.Run("click " + Login + "EnterYiXinGameButton");
            Assert.True(LoggedIn());
            Assert.Contains(1012, server.Received);
            Assert.True(CGlobleConfig.IsLoginNetEase);
            // The server record for the new id holds the account the SDK signed in with.
            Assert.Equal("player1@android.netease.win.163.com", server.Players[Id].Account);
            // Checking an order for product 1 with the SDK must not send message 1027 to the
            // server.
            BrivoRix.Unity3d.SdkU3d.ntCheckOrder(new BrivoRix.Unity3d.NtOrderInfo { productId = "1", productCurrentPrice = 6 });
            Game.Run("wait 1");
            Assert.DoesNotContain(1027, server.Received);
        }
    }

    [Fact]
    public void LogsGoOneAtATimeEachAfterItsAcknowledgement()
    {
        // A bare listener takes the server's place, so nothing is acknowledged until the test
        // writes a reply.
        var listener = new TcpListener(IPAddress.Loopback, Game.Port);
        listener.Start();
        try
        {
            Start();
            var frames = new List<byte>();
            Assert.True(Game.Until(() => listener.Pending()));
            using (TcpClient c = listener.AcceptTcpClient())
            {
                NetworkStream s = c.GetStream();
                Assert.True(Game.Until(() => c.Available >= 36));
                // The extra two seconds give any further frame time to arrive. n then equals the
                // first frame's own length only if the client sent just one frame before the
                // reply.
                Game.Run("wait 2");
                byte[] b = new byte[4096];
                int n = s.Read(b, 0, b.Length);
                // In each frame, bytes 10–11 hold the message id and bytes 6–7 the total length,
                // both high byte first.
                Assert.Equal(102, b[11] | b[10] << 8);
                Assert.Equal(n, b[7] | b[6] << 8);
                // Each frame ends with the same four bytes.
                Assert.Equal(new byte[] { 0x17, 0xBA, 0x87, 0x1D }, b.Skip(n - 4).Take(4));
                // Only after this 1006 reply does the client send its next frame, 101.
                s.Write(Server.Frame(1006, 1000, new pb_message.Player { id = "1000" }));
                Assert.True(Game.Until(() => c.Available >= 36));
                n = s.Read(b, 0, b.Length);
                Assert.Equal(101, b[11]);
                Assert.Equal(n, b[7] | b[6] << 8);
            }
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void ReconnectsEvery100SecondsAndHandlesErrors806And902()
    {
        using (Server server = Game.Online())
        {
            Start();
            Assert.True(LoggedIn());
            // The connection count is taken after login, so the 100-second wait must add a new
            // connection.
            int connections = server.Connections;
            Game.Run("wait 100");
            Assert.True(Game.Until(() => server.Connections > connections));
            bool sale = false;
            Messenger.AddListener(() => sale = true, ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);
            // Buying limit item 999 still ends in the shop-limit completion event.
            ISingleton<CNetWorkDataManager>.Instance().buyShopLimitGoods(999);
            Assert.True(Game.Until(() => sale));
            ISingleton<CNetWorkDataManager>.Instance().SendAddDayCheck();
            // A day-check request the server refuses shows the over-limit dialog.
            Assert.True(Game.Until(() => Game.Run("dump UI Root").Contains("补签次数超过上限")));
        }
    }

    [Fact]
    public void ClockTakesTheServerTimeWhenTheLoginLoadsTheServersDataAndTicksOn()
    {
        // The first start registers online, and the second logs in offline with the kept profile
        // before the server gets the 1007 record.
        using (Game.Online()) { Start(); Assert.True(LoggedIn()); }
        Start(true);
        Assert.True(LoggedIn());
        using (Server server = Game.Online())
        {
            // The record's account is the client's device id, so the next start logs in as 1007
            // and loads the server's data.
            server.Players[1007] = new Rec { Id = 1007, Account = CGlobleConfig.strUdid, Created = "2020-01-01" };
            Start(true);
            Assert.True(LoggedIn());
            Assert.True(Game.Until(() => server.Received.Contains(4002)));
            Game.Run("wait 1");
            DateTime taken = ISingleton<CNetWorkDataManager>.Instance().NowTime;
            // Once 4002 has been answered, the client's NowTime is within three seconds of the
            // local clock.
            Assert.InRange((taken - DateTime.Now).TotalSeconds, -3, 3);
            Game.Run("wait 3");
            // Three seconds later NowTime has moved by two to four seconds, so it keeps ticking.
            Assert.InRange((ISingleton<CNetWorkDataManager>.Instance().NowTime - taken).TotalSeconds, 2, 4);
        }
    }

    [Fact]
    public void ServerTakesEitherEndOrderAnswersFramesInOneReadAndRejectsABadEnd()
    {
        using (Server server = Game.Online())
        using (var c = new TcpClient("127.0.0.1", Game.Port))
        {
            byte[] le = Server.Frame(109, 5, null), be = Server.Frame(110, 5, null), bad = Server.Frame(111, 5, null);
            // The first frame has its four-byte end reversed, and the third has its last byte
            // zeroed.
            Array.Reverse(le, le.Length - 4, 4);
            bad[bad.Length - 1] = 0;
            // All three frames go out in one write, so the server must split them out of a single
            // read.
            c.GetStream().Write(le.Concat(be).Concat(bad).ToArray());
            byte[] b = new byte[108];
            // Read can return fewer bytes than asked for, so the loop collects exactly 108 bytes:
            // three replies whose ids sit 36 bytes apart.
            for (int n = 0; n < b.Length; ) n += c.GetStream().Read(b, n, b.Length - n);
            // Offsets 11, 47 and 83 are the low id byte of each reply: 109 and 110 answer in kind,
            // and the bad frame is answered with 10.
            Assert.Equal(new[] { 109, 110, 10 }, new[] { b[11], b[47], b[83] }.Select(x => (int)x));
        }
    }
}
