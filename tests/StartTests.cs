/*
 * Tests of the start-up sequence. Config tables load one after another, each firing
 * EN_CONFIG_COMPLETE with itself as the argument, and the UI window manager comes after the last
 * one. Game.Start can be handed replacement text for a table, which the parsing tests use. The
 * other tests follow the screens from the logo through loading to login, plus the update window
 * that opens when a listener is on the port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class StartTests
{
    static List<string> Tables()
    {
        var done = new List<string>();
        // The listener is added after Game.Start and records each completed table's type name in
        // the order the tables finish.
        Messenger.AddListener<object>(c => done.Add(c.GetType().Name), ESystemEventType.EN_CONFIG_COMPLETE);
        return done;
    }

    [Fact]
    public void TablesLoadInChainThenWindowManager()
    {
        Game.Start();
        List<string> done = Tables();
        Game.Run("wait 3");
        // Thirty-two distinct tables complete, starting with the remote and buff tables and ending
        // with the iOS order table.
        Assert.Equal(32, done.Distinct().Count());
        Assert.Equal(new[] { "CRemoteConfig", "CBuffExistConfig" }, done.Take(2));
        Assert.Equal("COrderIosConfig", done.Last());
        Assert.True(Game.Created<CUIWindowManager>());
        Assert.Same(GameObject.Find("UI Root"), CUIWindowManager.Instance().uiRoot_);
    }

    [Fact]
    public void GoodsParserSkipsHeaderAndBlankLinesAndReadsEmptyCellsAsZero()
    {
        // The header row and the blank line are skipped. Row 101's empty data cell reads as 0, and
        // id 0 has no entry.
        Game.Start("Goods_Config", "id\tname\tdesc\tdata\n101\tDiamond\t\t\n\n201\tPeach\tfood\t7\n");
        List<string> done = Tables();
        Game.Run("wait 3");
        Assert.Equal("COrderIosConfig", done.Last());
        CGoodsTempleteConfig goods = ISingleton<CGoodsTempleteConfig>.Instance();
        Assert.Equal(0, goods.GetGoodsTempleteByItemID(101).Data_);
        Assert.Equal(7, goods.GetGoodsTempleteByItemID(201).Data_);
        Assert.Null(goods.GetGoodsTempleteByItemID(0));
    }

    [Fact]
    public void MalformedRowStopsTheChainAtItsTable()
    {
        // The id "x" can't be parsed, so the goods table never completes. The last completion is
        // CAttributeValueConfig, and no window manager is created.
        Game.Start("Goods_Config", "id\tname\tdesc\tdata\nx\tDiamond\t\t0\n");
        List<string> done = Tables();
        Game.Run("wait 3");
        Assert.Equal("CAttributeValueConfig", done.Last());
        Assert.False(Game.Created<CUIWindowManager>());
    }
}

public class LogoAndLoadingTests
{
    const string Loading = "UI Root/prefab_ui_loading_panel(Clone)", Login = "UI Root/prefab_ui_login_panel(Clone)";

    [Fact]
    public void LogoPlaysThenLoadingScreenThenLoginPanel()
    {
        Game.Start();
        // The logo screen shows text containing "health" and plays the "logo" sound.
        Assert.Contains("health", Game.Run("wait 3\ndump UI Root/Logo"));
        Assert.Contains("logo", AudioSource.Played);
        Assert.True(Game.Until(Loading));
        Assert.Null(GameObject.Find("UI Root/Logo"));
        Assert.True(Game.Until(Login));
        string screen = Game.Run("dump UI Root");
        Assert.DoesNotContain("loading", screen);
        Assert.Contains("EnterGameButton", screen);
        Assert.Contains("SettingButton", screen);
    }

    [Fact]
    public void LoadingBarFillsWithATipThenNextWindow()
    {
        Game.Start("Tips_config", "ID\tText\n1\tUpgrade heroes before the boss comes\n");
        Assert.True(Game.Until(Loading));
        UISprite bar = GameObject.Find(Loading + "/LoadingSp").GetComponent<UISprite>();
        Assert.Contains("label=\"Upgrade heroes before the boss comes\"", Game.Run("dump " + Loading));
        var fills = new List<float>();
        // The bar's fill is sampled once per engine step for as long as the loading screen exists.
        while (GameObject.Find(Loading) != null) { fills.Add(bar.fillAmount); Engine.Step(); }
        // The fill never goes down, passes through partial values and ends at exactly 1.
        Assert.Equal(fills.OrderBy(f => f), fills);
        Assert.Contains(fills, f => f > 0 && f < 1);
        Assert.Equal(1f, fills.Last());
        Assert.NotNull(GameObject.Find(Login));
    }

    [Fact]
    public void LoadingScreenClosesAfterMoreCompletionsThanItWasTold()
    {
        Game.Start();
        Assert.True(Game.Until(Login));
        CUIWindowManager windows = CUIWindowManager.Instance();
        // After the loading screen is told to expect 2 downloads, the first completion alone
        // neither closes it nor builds the help panel.
        windows.DownLoadResources(2);
        windows.DownloadUIResource(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_HELP_PANEL);
        Game.Run("wait 1");
        Assert.NotNull(GameObject.Find(Loading));
        Assert.Null(GameObject.Find("UI Root/prefab_ui_help_panel(Clone)"));
        // The next completion closes the loading screen and opens the help panel.
        windows.DownloadUIResource(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NULL, false);
        Game.Run("wait 1");
        Assert.Null(GameObject.Find(Loading));
        Assert.NotNull(GameObject.Find("UI Root/prefab_ui_help_panel(Clone)"));
    }

    [Fact]
    public void UpdateWindowOpensOnlineAndClosesWithNoNewVersion()
    {
        // A bare listener on the port makes the start go online, which opens the update window;
        // with no new version it closes within 0.1 seconds and leaves the login panel.
        var server = new TcpListener(IPAddress.Loopback, Game.Port);
        server.Start();
        try
        {
            Game.Start();
            Assert.True(Game.Until("UI Root/prefab_ui_update_panel(Clone)"));
            Assert.NotNull(GameObject.Find(Login));
            Game.Run("wait 0.1");
            Assert.Null(GameObject.Find("UI Root/prefab_ui_update_panel(Clone)"));
            Assert.NotNull(GameObject.Find(Login));
        }
        finally
        {
            server.Stop();
        }
    }
}
