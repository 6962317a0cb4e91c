// Novice gifts, mail, achievements, check-in and daily tasks from the world screen, with the game-server stand-in.
using System;
using System.Linq;
using Calratec;
using GameServer;
using UnityEngine;
using Xunit;

public class RewardTests
{
    const string W = Game.UI + "prefab_ui_world_panel(Clone)/", M = Game.UI + "prefab_ui_mail_panel(Clone)/", C = Game.UI + "prefab_ui_daycheck_panel(Clone)/",
        T = Game.UI + "prefab_ui_daytask_panel(Clone)/ScrollPanel/Grid/", A = Game.UI + "prefab_ui_achievement_panel(Clone)/";
    static CGameData D => CGameData.Instance();
    static bool Shown(string path) => GameObject.Find(path) != null;
    static int Goods(int id) => D.GetCrystalData().GoodsList.Where(g => g.ID == id).Sum(g => g.Number);

    // The world screen once the entry's log upload and mail check are over, as a player sees it.
    static void World()
    {
        Game.ToWorld();
        Game.Run("wait 2");
    }

    [Fact]
    public void NoviceGiftOpensWhenItsTimeIsUpIsCreditedAndTheNextCountsDown()
    {
        using (Game.Online())
        {
            World();
            // The first gift's countdown starts under a minute, so two seconds in, its label must
            // read 00:00:5x.
            Assert.Contains("Time label=\"00:00:5", Game.Run("wait 2\ndump " + W + "ButtonGrid"));
            // The first gift's time is already up here. The button opens the gift panel, and
            // ReceiveButton claims the gift.
            Game.Run("click " + W + "ButtonGrid/NovicesRewardButton\nwait 1\nclick " + Game.UI + "prefab_ui_novicesreward_panel(Clone)/ReceiveButton\nwait 1");
            // The player starts with 100 diamonds, so this total shows what the first claim added
            // to them.
            Assert.Equal(100, D.GetAllDiamond());
            // BeiYing closes the panel. Waiting 60 seconds lets the next countdown reach zero, and
            // the world button then gets a Receive child.
            Assert.Contains("NovicesRewardButton\n    Receive", Game.Run("click " + Game.UI + "prefab_ui_novicesreward_panel(Clone)/BeiYing\nwait 60\ndump " + W + "ButtonGrid"));
            Game.Run("click " + W + "ButtonGrid/NovicesRewardButton\nwait 1\nclick " + Game.UI + "prefab_ui_novicesreward_panel(Clone)/ReceiveButton\nwait 2");
            // The second claim takes the total from 100 to 120, so this gift is worth 20 diamonds.
            Assert.Equal(120, D.GetAllDiamond());
            // The completion for gift index 1 is held in the shop log, not only in the panel.
            Assert.True(D.GetPlayerGameShopLog().GetNovicesRewardComplete(1));
            // After the second claim the next gift counts down from about five minutes, so the
            // label reads 00:04:5x two seconds on.
            Assert.Contains("Time label=\"00:04:5", Game.Run("wait 2\ndump " + W + "ButtonGrid"));
            // Opening the panel while it still counts down and closing it with BeiYing must leave
            // no panel behind.
            Game.Run("click " + W + "ButtonGrid/NovicesRewardButton\nwait 1\nclick " + Game.UI + "prefab_ui_novicesreward_panel(Clone)/BeiYing\nwait 1");
            Assert.False(Shown(Game.UI + "prefab_ui_novicesreward_panel(Clone)"));
        }
    }

    [Fact]
    public void MailAttachmentsAreCreditedAndTheRowGoesANoticeIsMarkedRead()
    {
        using (Server s = Game.Online())
        {
            World();
            // The fruit count is taken before any claim, so the later check compares against it
            // rather than a fixed number.
            int fruit = Goods(201);
            Game.Run("click " + W + "MailButton\nwait 2");
            CNetWorkManager.GetInstance().Disconnect(); // as the debug tools' NetDisable: the row's request connects again
            Game.Run("click " + M + "ScrollPanel/Grid/01/Receive\nwait 2");
            // The first row's details panel lists a 50 count before anything is claimed.
            Assert.Contains("Count label=\"50\"", Game.Run("dump " + Game.UI + "prefab_ui_mail_details_recevice_panel(Clone)"));
            Game.Run("click " + Game.UI + "prefab_ui_mail_details_recevice_panel(Clone)/ReceviceButton\nwait 2");
            // This is 100 starting diamonds plus the 50 attachment. The 201 goods rise by two with
            // the same claim.
            Assert.Equal(150, D.GetAllDiamond());
            Assert.Equal(fruit + 2, Goods(201));
            // A claimed attachment row is removed from the grid.
            Assert.False(Shown(M + "ScrollPanel/Grid/01"));
            // This closes the reward list, then opens the second row, which uses the show panel
            // (no attachments) rather than the receive panel.
            Game.Run("click " + Game.UI + "prefab_ui_goodslist_panel(Clone)\nwait 1\nclick " + M + "ScrollPanel/Grid/02/Receive\nwait 2\nclick " + Game.UI + "prefab_ui_mail_details_show_panel(Clone)/ReceviceButton\nwait 2");
            // The notice row "1" stays listed but loses its New badge, which is how it shows as
            // read.
            Assert.True(Shown(M + "ScrollPanel/Grid/1") && !Shown(M + "ScrollPanel/Grid/1/New"));
            // Every mail the server holds for player 1000 ends up marked Got, so the reads and
            // claims reached the server.
            Assert.All(s.Players[1000].Mails, m => Assert.True(m.Got));
            // Closing and reopening rebuilds the list from fresh data: the notice title stays and
            // the claimed mail's title is gone.
            string list = Game.Run("click " + M + "CloseButton\nwait 2\nclick " + W + "MailButton\nwait 2\ndump " + M + "ScrollPanel/Grid");
            Assert.Contains("公告", list);
            Assert.DoesNotContain("欢迎", list);
        }
    }

    [Fact]
    public void BuildsCountUpToTheToastThenTheClaimIsCreditedSavedAndTabsFilter()
    {
        using (Server s = Game.Online())
        {
            World();
            // Nine build events leave the first build achievement one short of its target of ten.
            for (int i = 0; i < 9; i++) ISingleton<CGameDataManager>.Instance().AddTowerHandleEvent();
            // The progress label wraps the current count in colour tags, so this matches the exact
            // text "9/10".
            Assert.Contains("[C6FD20]9[FFFFFF]/10", Game.Run("click " + W + "AchievementButton\nwait 2\ndump " + A + "ScrollPanel/SummonerGrid"));
            // No toast may appear before the target is reached.
            Assert.DoesNotContain("初出茅庐", Game.Run("dump " + Game.UI + "prefab_ui_achievement_toast(Clone)"));
            ISingleton<CGameDataManager>.Instance().AddTowerHandleEvent();
            // The tenth event raises the toast within a second.
            Assert.Contains("初出茅庐", Game.Run("wait 1\ndump " + Game.UI + "prefab_ui_achievement_toast(Clone)"));
            // The panel is reopened so its rows are rebuilt; the reached achievement now shows a
            // StatusGet button.
            string grid = Game.Run("click " + A + "CloseButton\nwait 2\nclick " + W + "AchievementButton\nwait 2\ndump " + A + "ScrollPanel");
            Assert.Contains("StatusGet", grid);
            Game.Run("click " + A + "ScrollPanel/SummonerGrid/1011/StatusGet\nwait 2");
            // 100 starting diamonds plus 15 from achievement row 1011.
            Assert.Equal(115, D.GetAllDiamond());
            // The claim is saved in the achievement data at index 1 and, on the next line,
            // recorded by the server.
            Assert.True(ISingleton<CGameDataConfig>.Instance().ReadAchievementData()[1].IsGetDiamond);
            Assert.Contains(1, s.Players[1000].Rewarded);
            // Once the reward list is closed and the panel reopened, no row is claimable any more.
            Assert.DoesNotContain("StatusGet", Game.Run("click " + Game.UI + "prefab_ui_goodslist_panel(Clone)\nwait 1\nclick " + A + "CloseButton\nwait 2\nclick " + W + "AchievementButton\nwait 2\ndump " + A + "ScrollPanel"));
            // The Game tab lists a different set of achievements, so the build achievement's title
            // must not appear there.
            string game = Game.Run("click " + A + "GameButton\nwait 1\ndump " + A + "ScrollPanel");
            Assert.Contains("斩妖除魔", game);
            Assert.DoesNotContain("初出茅庐", game);
        }
    }

    // A player whose third day it is by the server's clock; the check-in panel opened (it signs today).
    static Server ThirdDay()
    {
        Server s = Game.Online();
        World();
        // The clock is moved only after World, so the login happened on the first day and the
        // check-in panel now opens on the third.
        s.Clock = TimeSpan.FromDays(2);
        // Clicking the goods panel dismisses the reward list from today's sign.
        Game.Run("click " + W + "GiftButton\nwait 2\nclick " + Game.UI + "prefab_ui_goods_panel(Clone)\nwait 1");
        return s;
    }

    [Fact]
    public void TodaysSignIsCreditedOnceAndAMakeUpCostsDiamondsOrGoesToAnUnpaidOrder()
    {
        using (Server s = ThirdDay())
        {
            // 100 starting diamonds plus 10 from today's sign.
            Assert.Equal(110, D.GetAllDiamond());
            int fruit = Goods(201);
            // The make-up signs a missed day for 100 diamonds (110 to 10) and gives two 201 goods.
            Game.Run("click " + C + "Retroactive/AddButton\nwait 2");
            Assert.Equal(10, D.GetAllDiamond());
            Assert.Equal(fruit + 2, Goods(201));
            // With 10 diamonds a second make-up can't be paid, so it opens the order panel
            // instead.
            Game.Run("click " + Game.UI + "prefab_ui_goods_panel(Clone)\nwait 1\nclick " + C + "Retroactive/AddButton\nwait 2");
            Assert.True(Shown(Game.UI + "prefab_ui_order_panel(Clone)"));
            Assert.Equal(4, ISingleton<CGameOrderManager>.Instance().OrderPID);
            // Confirming the order and waiting leaves it unpaid. The reopened panel still shows 10
            // diamonds, and the server counts one sign and one make-up.
            Game.Run("click " + Game.UI + "prefab_ui_order_panel(Clone)/DetermineButton\nwait 3\nclick " + C + "CloseButton\nwait 2\nclick " + W + "GiftButton\nwait 2");
            Assert.Equal(10, D.GetAllDiamond());
            Assert.Equal(new[] { 1, 1 }, new[] { s.Players[1000].Signs, s.Players[1000].Suppl });
        }
    }

    [Fact]
    public void MakeUpsBeyondTheServersLimitShowItsDialogAndCostNothing()
    {
        using (Server s = ThirdDay())
        {
            // Setting the server's make-up count to 2 makes it refuse the next one.
            s.Players[1000].Suppl = 2;
            // The refusal comes back as the over-limit dialog text found anywhere under the UI.
            Assert.Contains("补签次数超过上限", Game.Run("click " + C + "Retroactive/AddButton\nwait 2\ndump"));
            Assert.Equal(110, D.GetAllDiamond());
            // The sign count is taken while online, so the offline click below can be compared
            // against it.
            int signs = ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount;
            // With the server gone, the make-up click must change neither the sign count nor the
            // diamonds.
            s.Dispose();
            Game.Run("click " + C + "Retroactive/AddButton\nwait 2");
            Assert.Equal(signs, ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount);
            Assert.Equal(110, D.GetAllDiamond());
        }
    }

    [Fact]
    public void SpendingCompletesATaskItsClaimIsCreditedGoOpensItsScreenAndANewDayResets()
    {
        using (Server s = ThirdDay())
        {
            int fruit = Goods(202);
            // The make-up spends 100 diamonds, which completes the daily spending task; the clicks
            // after it close the reward list and the check-in panel.
            Game.Run("click " + C + "Retroactive/AddButton\nwait 2\nclick " + Game.UI + "prefab_ui_goods_panel(Clone)\nwait 1\nclick " + C + "CloseButton\nwait 2");
            string rows = Game.Run("click " + W + "TaskButton\nwait 2\ndump " + T);
            // Each task row has one Name label, so the split count minus one is the number of
            // rows: six.
            Assert.Equal(6, rows.Split("Name label").Length - 1);
            // The spending row shows 100/100 progress, a reward of two 202 goods and a claim
            // button, all in this exact order.
            Assert.Contains("[C6FD20]100[FFFFFF]/100）\"\n    Reward0 sprite=texture_goods_202\n      Count label=\"x2\"\n    StatusGet", rows);
            Game.Run("click " + T + "0/StatusGet\nwait 2");
            Assert.Equal(fruit + 2, Goods(202));
            // The server records the claimed daily task as id 5, and only that one.
            Assert.Equal(new[] { 5 }, s.Players[1000].Daily);
            Game.Run("click " + Game.UI + "prefab_ui_goodslist_panel(Clone)\nwait 1\nclick " + Game.UI + "prefab_ui_daytask_panel(Clone)/CloseButton\nwait 2");
            // A claimed task drops out of the list when the panel is reopened.
            Assert.DoesNotContain("消费", Game.Run("click " + W + "TaskButton\nwait 2\ndump " + T));
            // Both clocks are moved: the server to the fourth day, and the saved task time back a
            // day, so the client sees a new task day.
            s.Clock = TimeSpan.FromDays(3);
            D.DayTaskTime = DateTime.Now.AddDays(-1).ToString();
            rows = Game.Run("click " + Game.UI + "prefab_ui_daytask_panel(Clone)/CloseButton\nwait 2\nclick " + W + "TaskButton\nwait 2\ndump " + T);
            if (DateTime.Now.Hour >= 5) // the game's task day turns at 05:00 of the phone's clock
            {
                // After the turn of the day the spending row is listed again at 0/100, with
                // nothing claimable.
                Assert.Contains("消费\"\n    Describe label=\"消耗100钻石\"\n    Progress label=\"（[C6FD20]0[FFFFFF]/100）", rows);
                Assert.DoesNotContain("StatusGet", rows);
            }
            // This runs on either side of the hour check. Row 2's progress button leads to its
            // screen, here the scene-level panel.
            Game.Run("click " + T + "2/StatusProgress\nwait 3");
            Assert.True(Shown(Game.UI + "prefab_ui_scenelevel_panel(Clone)"));
        }
    }
}
