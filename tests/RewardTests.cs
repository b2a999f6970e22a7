/*
 * Drives the home screen's reward features end to end through GameTest's helpers. Each test plays
 * the scene, clicks UI paths, moves engine time with Run or RunUntil, and then asserts on the
 * shown text, on the client's Data fields and, under server.Lock, on the one account the server
 * holds. Tests that begin with StartOnline go through registration and login first, so the
 * balances and counts come from the server's answers. The later tests call Play alone and set Data
 * fields directly to reach one branch at a time. TakeAward is the shared last step of every flow
 * that pays through the reward page.
 */
using System.Linq;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The home screen's reward features, tasks, withdrawal and the new-user guide's award, against the server stand-in.</summary>
public class RewardTests : GameTest
{
    const string Bubbles = "Canvas/BubbleButtonManager/Bubbles";
    const string Wheel = "Canvas/LuckySlyderAdventures(Clone)";
    const string TapHB = "Canvas/ContinuousClickHBBG/ContinuousClickHB";
    const string Tasks = "Canvas/TaskPage(Clone)/ATaskParent/ATaskBGShow(Clone)";
    const string WD = "Canvas/WithdrawDeposit(Clone)";

    /// <summary>
    /// The UI manager singleton, used to open pages directly instead of through the buttons that
    /// normally lead to them.
    /// </summary>
    UIManagerFramework UI => SingletonMonoManager<UIManagerFramework>.Instance;

    /// <summary>
    /// The number of bubbles now on screen; tests read it after a tap to see a bubble used up (2)
    /// and after a claim or cooldown to see it replaced (3).
    /// </summary>
    static int BubbleCount => Engine.Find(Bubbles).transform.childCount;

    /// <summary>
    /// Each tap adds 1 to this bar's value, and the value returns to 0 both when a fill pays and
    /// when the bar drains while left alone.
    /// </summary>
    static Slider Bar => Engine.Find(TapHB + "/Slider").GetComponent<Slider>();

    Account Account
    {
        // Single() fails the test unless exactly one account exists, so only tests that registered
        // one user may read this property.
        get { lock (server.Lock) return server.Accounts.Values.Single(); }
    }

    /// <summary>A new user's home screen, registered and logged in on the server stand-in.</summary>
    void StartOnline()
    {
        // The server must be running before Play so that the game's first requests reach it.
        StartServer();
        Play();
        // HttpTool.ISUpWebData turning true is what these tests take as the server's data having
        // arrived.
        RunUntil(() => HttpTool.ISUpWebData);
    }

    /// <summary>Waits for the reward page's amounts, checks them and takes them.</summary>
    void TakeAward(string hb, string yb)
    {
        // Only the ingot text is waited for; once it matches, the red-packet text is expected to
        // be final as well, so it is asserted without waiting.
        RunUntil(() => TextOf(Award + "/ybText") == yb);
        Assert.Equal(hb, TextOf(Award + "/hbText"));
        Click(Award + "/getButton");
    }

    /// <summary>Taps the tap red packet until its bar has filled once.</summary>
    void FillTapHB()
    {
        // Nine taps fill the bar once: five taps leave its value at 5, and after nine it is back
        // at 0 with the payout made.
        for (int i = 0; i < 9; i++) Click(TapHB + "/ContinuousClickHBBut");
    }

    [Fact]
    public void OnlineAwardPaysAVideoRewardThenStaysDisabledUntilItsCountdownEnds()
    {
        StartOnline();
        Click(Nav + "/NavigationDown/OnLineAward");
        TakeAward("+1000", "+300");
        // 1000 red-packet units show as 0.1元, so 10000 units make one yuan; the ingot total equals
        // the 300 just paid.
        Assert.Equal("0.1元", TextOf(Nav + "/NavigationUP/showRedPage"));
        Assert.Equal("300", TextOf(Nav + "/NavigationUP/Lngot"));
        Button online = Engine.Find(Nav + "/NavigationDown/OnLineAward").GetComponent<Button>();
        Assert.False(online.enabled);
        Assert.True(Shown(Nav + "/NavigationDown/OnLineAward/onlineDownGame/onLine_ShowTime"));
        // This is the countdown's remaining seconds after the award flow; it must lie between 50
        // and 59.
        int left = Data.onlineAwardTime;
        Assert.InRange(left, 50, 59);
        // Worked case: with 57 seconds left, Run(56) keeps the button disabled, and Run(2) then
        // takes the clock past the end, which re-enables it and hides the countdown.
        Run(left - 1);
        Assert.False(online.enabled);
        Run(2);
        Assert.True(online.enabled);
        Assert.False(Shown(Nav + "/NavigationDown/OnLineAward/onlineDownGame"));
    }

    [Fact]
    public void BubblePageVideoPaysThenTheWindfallFollowsAndANewBubbleComes()
    {
        StartOnline();
        Click(Bubbles + "/BubbleRedPageButton(Clone)[0]");
        // The tapped bubble is gone at once, leaving two on screen.
        Assert.Equal(2, BubbleCount);
        Click("Canvas/BubbleRedPage(Clone)/getButton");
        TakeAward("+1000", "+300");
        Assert.False(Shown("Canvas/BubbleRedPage(Clone)"));
        Assert.True(Shown("Canvas/HeavenLikeAWindfall(Clone)"));
        // Taking the bubble's award counts one bubble claimed today and adds a new bubble,
        // bringing the count to three.
        Assert.Equal(1, Data.GameData.BubbleButton_CurrentNumber);
        Assert.Equal(3, BubbleCount);
    }

    [Fact]
    public void LuckyWheelSpinsAfterAVideoCountsTheSpinAndItsTasksThenPays()
    {
        StartOnline();
        Click(Nav + "/NavigationDown/LuckyTurntable");
        // The wheel starts a day with 20 spins; one spin lowers the count to 19 before the reward
        // page appears.
        Assert.Equal("今日剩余 :    20", TextOf(Wheel + "/playnumber"));
        Click(Wheel + "/startPlay");
        RunUntil(() => Shown(Award));
        Assert.Equal("今日剩余 :    19", TextOf(Wheel + "/playnumber"));
        // A spin also advances two tasks whose TaskState is 2, each to a current number of 1.
        Assert.Equal(new[] { 1, 1 }, Data.Task_Data_ArrList.Where(t => t.TaskState == 2).Select(t => t.currentNumber));
        TakeAward("+1000", "+300");
        Click(Wheel + "/closeButton");
        Assert.False(Shown(Wheel));

        // LuckyTodayUsageCounter holds the spins left, so setting it to 0 makes the next spin hit
        // the daily limit, show its message and open no reward page.
        Data.GameData.LuckyTodayUsageCounter = 0;
        Click(Nav + "/NavigationDown/LuckyTurntable");
        Click(Wheel + "/startPlay");
        Assert.Equal("今日大转盘次数已达上限!请明日再来!", Message);
        Assert.False(Shown(Award));
    }

    [Fact]
    public void SuperRedPacketPaysOnceTodaysVideosReachTheServersCount()
    {
        StartOnline();
        // Three videos watched earlier today; the fourth also brings the server's count (5).
        lock (server.Lock) Account.RewardTodayCount = 3;
        Click(Nav + "/NavigationDown/OnLineAward");
        TakeAward("+1000", "+300");
        Click(Nav + "/superHB/superButton");
        // The colour tags around the count are stripped so the test compares only the 4/5
        // progress.
        Assert.Equal("观看视频   4/5", TextOf("Canvas/SuperHBPage(Clone)/progress_Text").Replace("<color=red>", "").Replace("</color>", ""));
        Click("Canvas/SuperHBPage(Clone)/getawardButton");
        // With 4 of the 5 videos watched, the claim is refused with a message, and the page stays
        // open until it is closed.
        Assert.Equal("观看激励视频次数不够,请完成激励视频的观看!", Message);
        Click("Canvas/SuperHBPage(Clone)/closeButton");

        // Run(60) covers the online award's countdown, which is at most 59 seconds after the last
        // video.
        Run(60); // the online award's countdown
        Click(Nav + "/NavigationDown/OnLineAward");
        TakeAward("+1000", "+300");
        Click(Nav + "/superHB/superButton");
        Click("Canvas/SuperHBPage(Clone)/getawardButton");
        // The fifth video lets the claim pay 8000 red-packet units and 2500 ingots through the
        // reward page.
        TakeAward("+8000", "+2500");
        Assert.False(Shown("Canvas/SuperHBPage(Clone)"));
        RunUntil(() => !Shown(Nav + "/superHB"));
        // 300 ingots from each of the two videos plus 2500 from the super red packet make 3100.
        Assert.Equal(300 + 300 + 2500, Data.UserData.LngotMoney);

        // Reopened after the claim, the page refuses a second claim for today.
        UI.ShowUI(UIName.SuperHBPage);
        Click("Canvas/SuperHBPage(Clone)/getawardButton");
        Assert.Equal("今日超级红包已经领取,请明日再来!", Message);
    }

    [Fact]
    public void EachButtonOfHeavenLikeAWindfallAndNewRedEnvelopesClosesThem()
    {
        Play();
        Run(0.5f);
        foreach (UIName page in new[] { UIName.HeavenLikeAWindfall, UIName.NewRedEnvelopes })
            foreach (string button in new[] { "getButton", "closeButton" })
            {
                UI.ShowUI(page);
                Click($"Canvas/{page}(Clone)/{button}");
                Assert.False(Shown($"Canvas/{page}(Clone)"));
                // Both the object and the manager's own record must report the page closed, so
                // hiding the object alone would fail the check.
                Assert.False(UI.GetUIPageIsShow(page));
            }
    }

    [Fact]
    public void TapRedPacketFillsItsBarPaysIngotsAtTheTopAndDrainsWhenLeftAlone()
    {
        StartOnline();
        int ingots = Data.UserData.LngotMoney;
        for (int i = 0; i < 5; i++) Click(TapHB + "/ContinuousClickHBBut");
        // Five taps leave the bar at 5, and no draining happens within 0.6 seconds of the last
        // tap.
        Assert.Equal(5, Bar.value);
        Run(0.6f);
        Assert.Equal(5, Bar.value);
        Run(7);
        // After seven more idle seconds the bar has drained to 0 without paying.
        Assert.Equal(0, Bar.value);

        FillTapHB();
        Assert.Equal(0, Bar.value);
        // One fill pays between 20 and 30 ingots, shows the same amount with a plus sign, and
        // counts one payout today.
        Assert.InRange(Data.UserData.LngotMoney - ingots, 20, 30);
        Assert.Equal("+" + (Data.UserData.LngotMoney - ingots), TextOf(TapHB + "/Text"));
        Assert.Equal(1, Data.GameData.ContinuousClickHB_TodayGetNum);
    }

    [Fact]
    public void TaskPageListsTasksAndACompletedOneIsClaimedOnceWithTheBadgeFollowing()
    {
        StartOnline();
        // The task badge is hidden on a new account and appears after one video completes a task.
        Assert.False(Shown(Nav + "/NavigationDown/Task/TaskTnhao"));
        Click(Nav + "/NavigationDown/OnLineAward");
        TakeAward("+1000", "+300");
        Assert.True(Shown(Nav + "/NavigationDown/Task/TaskTnhao"));

        Click(Nav + "/NavigationDown/Task");
        // Row 0 is the overview that counts videos toward 10; row 1 is the one-video task,
        // complete at 1/1 and ready to claim.
        Assert.Equal("看视频今日可以领取10次奖励", TextOf(Tasks + "[0]/taskMessage"));
        Assert.Equal("1/10", TextOf(Tasks + "[0]/taskProgress"));
        Assert.Equal("今日累计看视频1次可领取奖励", TextOf(Tasks + "[1]/taskMessage"));
        Assert.Equal("1/1", TextOf(Tasks + "[1]/taskProgress"));
        Assert.Equal("领取", TextOf(Tasks + "[1]/getAward/getAwardText"));
        Click(Tasks + "[1]/getAward");
        // The award amount in award_ybGen is read only after the game has sent its ad/packet
        // request.
        RunUntil(() => { lock (server.Lock) return server.Requests.Exists(r => r.Path == "ad/packet"); });
        int yb = Data.award_ybGen;
        Assert.InRange(yb, 10, 20);
        TakeAward("+0", "+" + yb);
        // The server adds the task's ingots to the 300 from the video, so its balance is 300 plus
        // the award.
        Assert.Equal(300 + yb, Account.RemainPacket);
        // The claimed task moves to the last row, its button reads as claimed, and the badge hides
        // because no task is left to claim.
        Assert.Equal("今日累计看视频1次可领取奖励", TextOf(Tasks + "[8]/taskMessage"));
        Assert.Equal("已领取", TextOf(Tasks + "[8]/getAward/getAwardText"));
        Assert.False(Shown(Nav + "/NavigationDown/Task/TaskTnhao"));

        Click(Tasks + "[8]/getAward");
        // Clicking an already claimed row opens no reward page.
        Assert.False(Shown(Award));
    }

    [Fact]
    public void WithdrawalPaysTheRedPacketTierOnceItsLevelIsReachedThenAnIngotTierAndListsThem()
    {
        StartOnline();
        UI.ShowUI(UIName.NewUserHBYBAward);
        Click("Canvas/NewUserHBYBAward(Clone)/getAward");
        // The new-user award brings 3000 red-packet units, shown on the withdrawal page as about
        // 0.3元.
        TakeAward("+3000", "+1000");
        Click(Nav + "/NavigationUP/RedPageButton");
        Assert.Equal("3000≈ 0.3元", TextOf(WD + "/RedPageNumberShwo").Replace("<size=40>", "").Replace("</size>", ""));
        Click(WD + "/WithdrawRecordButton");
        // A new account's withdrawal record shows the empty-list element.
        RunUntil(() => Shown("Canvas/WithdrawRecord(Clone)/NotRecord"));
        Click("Canvas/WithdrawRecord(Clone)/close");

        Click(WD + "/getRedPageButton");
        // The first tier needs three passed levels, so at level 0 the message asks for three more.
        Assert.Equal("再完成3关后可以提现,继续努力!", Message);
        // Setting three passed levels directly lets the same withdrawal go through.
        Data.GameData.LevelCurrentNum = 3;
        Click(WD + "/getRedPageButton");
        RunUntil(() => Message == "提现成功!");
        // After success the first tier is marked finished and the toggle moves to the next tier.
        Assert.True(Shown(WD + "/redtoggleParent/RedMoney(Clone)[0]/finish"));
        Assert.True(Engine.Find(WD + "/redtoggleParent/RedMoney(Clone)[1]").GetComponent<Toggle>().isOn);
        Assert.Equal("3 / 18", TextOf(WD + "/progressGameObject/progressMessage"));
        // The next tier needs 18 levels, so with 3 passed both the progress and the bubble text
        // show the 15 still to go.
        Assert.Equal("再过<color=red>15关</color>可以提现<color=red>0.3元</color>", TextOf("Canvas/BubbleButtonManager/LevelHBText"));
        // The whole 3000 units were withdrawn, leaving no red-packet money.
        Assert.Equal(0, Data.UserData.RedPageMoney);

        Click(WD + "/getLngotButton");
        Assert.Equal("红包数量不足!", Message); // GlobalMessage writes 元宝 as 红包
        // An account holding 0.3 yuan of ingots, with the 1 yuan red-packet tier selected.
        lock (server.Lock) Account.RemainPacket = 3000;
        // Client and server must both hold the 3000 ingots, so the local checks pass and so does
        // the server's balance check.
        Data.UserData.LngotMoney = 3000;
        Click(WD + "/redtoggleParent/RedMoney(Clone)[10]");
        Click(WD + "/getLngotButton");
        RunUntil(() => Message == "提现成功!" && Data.UserData.LngotMoney == 0);
        // The server records the ingot withdrawal with item id 1.
        lock (server.Lock) Assert.Equal(1, Account.Withdrawals.Last().ItemId);

        Click(WD + "/WithdrawRecordButton");
        RunUntil(() => Shown("Canvas/WithdrawRecord(Clone)/ARecordParent/AWithdrawRecord(Clone)[1]"));
        Assert.False(Shown("Canvas/WithdrawRecord(Clone)/NotRecord"));
        string row = "Canvas/WithdrawRecord(Clone)/ARecordParent/AWithdrawRecord(Clone)";
        // Row 0 is the red-packet withdrawal, already paid.
        Assert.Equal(new[] { "0.3元", "已到账", "提现成功" }, new[] { "amountText", "statusText", "descText" }.Select(t => TextOf(row + "[0]/" + t)));
        // Row 1 is the ingot withdrawal, still under review, with a time stamp in year/month/day
        // hour:minute:second form.
        Assert.Equal(new[] { "0.3元", "审核中" }, new[] { "amountText", "statusText" }.Select(t => TextOf(row + "[1]/" + t)));
        Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", TextOf(row + "[1]/timeText"));
    }

    [Fact]
    public void WithdrawalTheServerRefusesShowsItsMessageUntilClosed()
    {
        StartOnline();
        Data.UserData.LngotMoney = 3000; // more than the server's 0
        Click(Nav + "/NavigationUP/LngotButton");
        Click(WD + "/getLngotButton");
        RunUntil(() => Shown("Canvas/GetMoneyMessageBG(Clone)"));
        Assert.Equal("元宝余额不足", TextOf("Canvas/GetMoneyMessageBG(Clone)/messageText"));
        Assert.Equal(GameServer.CodeLowBalance.ToString(), GetMoneyMessageBG.code);
        Click("Canvas/GetMoneyMessageBG(Clone)/closeButton");
        Assert.False(Shown("Canvas/GetMoneyMessageBG(Clone)"));
    }

    [Fact]
    public void NewUserGuideLeadsThroughTheFirstLevelThenGivesTheNewUserAwardOnce()
    {
        StartOnline();
        // The guide starts at step 1 and moves to step 2 once the start button and its mask have
        // been tapped.
        Assert.Equal(1, NewUserGuide.nextNumber);
        Click(StartButton);
        Click("Canvas/NewUserGuide(Clone)/mask");
        Assert.Equal(2, NewUserGuide.nextNumber);
        Answer();
        Click("Canvas/NewUserGuide(Clone)/mask");
        Assert.False(Shown("Canvas/NewUserGuide(Clone)"));

        Click("Canvas/NewUserHBYBAward(Clone)/getAward");
        TakeAward("+3000", "+1000");
        Assert.False(Shown("Canvas/NewUserHBYBAward(Clone)"));
        Assert.Equal("0.3元", TextOf(Nav + "/NavigationUP/showRedPage"));
        // GuideIndex 1 is what keeps the guide from opening when the game is played again below.
        Assert.Equal(1, Data.GameData.GuideIndex);

        Play();
        RunUntil(() => HttpTool.ISUpWebData);
        Run(0.5f);
        Assert.False(Shown("Canvas/NewUserGuide(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    // The rules the jobs rest on.

    [Fact]
    public void WithdrawalChecksRunInOrderForRedPacketAndIngotTiers()
    {
        // The Play-only tests below run without a server and set Data fields directly, so each
        // case reaches its branch from local state.
        Play();
        Run(0.5f);
        Data.UserData.FristEcpm = 100;
        Click(Nav + "/NavigationUP/RedPageButton");
        // Each pair is a tier index and the message expected for it, in the order the checks run:
        // balance first, then withdrawal order, then levels passed.
        string[] checks =
        {
            "[14]", "红包余额不足!",
            "[1]", "请按顺序依次提现!",
            "[0]", "再完成3关后可以提现,继续努力!",
        };
        for (int i = 0; i < checks.Length; i += 2)
        {
            Click(WD + "/redtoggleParent/RedMoney(Clone)" + checks[i]);
            Click(WD + "/getRedPageButton");
            Assert.Equal(checks[i + 1], Message);
        }
        Data.GameData.LevelCurrentNum = 3;
        Data.UserData.RedPageMoney = 2999;
        Click(WD + "/getRedPageButton");
        // 2999 units fall one short of the 3000 the first tier needs, so the balance check fails
        // even with the levels met.
        Assert.Equal("红包余额不足!", Message);

        // HaveFinishedID 12 makes the reopened page select tier 12, and every local check is then
        // met.
        Data.GameData.HaveFinishedID = 12;
        Data.GameData.LevelCurrentNum = 100000;
        Data.UserData.RedPageMoney = 100000;
        UI.ShowUI(UIName.WithdrawDeposit);
        Assert.True(Engine.Find(WD + "/redtoggleParent/RedMoney(Clone)[12]").GetComponent<Toggle>().isOn);
        Click(WD + "/getRedPageButton");
        // The claim ends with the busy message and leaves HaveFinishedID unchanged at 12.
        Assert.Equal("系统繁忙,请稍后再试!", Message);
        Assert.Equal(12, Data.GameData.HaveFinishedID);

        Data.UserData.LngotMoney = 10000;
        Click(WD + "/LngottoggleParent/IngotMoney(Clone)[2]");
        Click(WD + "/getLngotButton");
        // Tier 2 needs more than 10000 ingots, while tier 1 passes the local checks and ends with
        // the busy message.
        Assert.Equal("红包数量不足!", Message);
        Click(WD + "/LngottoggleParent/IngotMoney(Clone)[1]");
        Click(WD + "/getLngotButton");
        Assert.Equal("系统繁忙,请稍后再试!", Message);
    }

    [Fact]
    public void TaskRowsSortByProgressWithTheOverviewFirstAndClaimedLastAndOnlyCompleteOnesClaim()
    {
        Play();
        Run(0.5f);
        // The current count given to each of the nine tasks, by index, before the page is opened;
        // task 1 is then marked claimed.
        int[] progress = { 0, 1, 1, 0, 4, 0, 0, 5, 0 };
        for (int i = 0; i < progress.Length; i++) Data.Task_SetMaxGetNumOrCurrentNum(i, progress[i]);
        Data.Task_SetIsGetAward(1);
        Click(Nav + "/NavigationDown/Task");
        string[] order = Enumerable.Range(0, 9).Select(i => TextOf($"{Tasks}[{i}]/taskMessage")).ToArray();
        Assert.Equal(9, order.Distinct().Count());
        // The page lists the overview row first, then tasks 4, 7 and 2; the distinct check above
        // proves all nine rows are different tasks.
        Assert.Equal(new[] { 0, 4, 7, 2 }.Select(i => Data.Task_Data_ArrList[i].taskMessage), order.Take(4));
        // The claimed task 1 goes to the last row.
        Assert.Equal(Data.Task_Data_ArrList[1].taskMessage, order[8]);

        Click(Tasks + "[1]/getAward");
        Click(Tasks + "[8]/getAward");
        // Clicking an incomplete row or the claimed one opens no reward page.
        Assert.False(Shown(Award));
    }

    [Fact]
    public void TapRedPacketOddsRowDecidesTheMidwayEventAndTheDailyCapStopsPaying()
    {
        StartOnline();
        // A fixed seed makes the random draws of each fill repeatable from run to run.
        Random.InitState(6);
        // Row 3 of the odds table: the reward page midway, nothing at the top.
        Data.GameData.ContinuousClickHB_TodayGetNum = 3;
        int ingots = Data.UserData.LngotMoney;
        FillTapHB();
        RunUntil(() => { lock (server.Lock) return server.Requests.Exists(r => r.Path == "ad/packet"); });
        int yb = Data.award_ybGen;
        Assert.InRange(yb, 20, 30);
        TakeAward("+0", "+" + yb);
        // The client's ingots rise by the award only after the server's answer, which is why this
        // waits rather than asserting.
        RunUntil(() => Data.UserData.LngotMoney == ingots + yb);
        // A paid fill raises today's payout count from 3 to 4.
        Assert.Equal(4, Data.GameData.ContinuousClickHB_TodayGetNum);

        // Row 5: the "do not tap" page.
        Data.GameData.ContinuousClickHB_TodayGetNum = 5;
        FillTapHB();
        Assert.Equal("请勿频繁点击!", TextOf("Canvas/NotContinuousClickHBPage(Clone)/shwoBody"));
        Click("Canvas/NotContinuousClickHBPage(Clone)/close_Button");
        Assert.False(Shown("Canvas/NotContinuousClickHBPage(Clone)"));

        // At the daily cap nothing pays; every third fill shows the cap page.
        Data.GameData.ContinuousClickHB_TodayGetNum = 10;
        ingots = Data.UserData.LngotMoney;
        // At the cap the first fill shows the do-not-tap page and the third the cap page; ingots
        // and the day's count stay the same.
        FillTapHB();
        Assert.Equal("请勿频繁点击!", TextOf("Canvas/NotContinuousClickHBPage(Clone)/shwoBody"));
        FillTapHB();
        FillTapHB();
        Assert.Equal("元宝已达上限!", TextOf("Canvas/NotContinuousClickHBPage(Clone)/shwoBody"));
        Assert.Equal(ingots, Data.UserData.LngotMoney);
        Assert.Equal(10, Data.GameData.ContinuousClickHB_TodayGetNum);
    }

    [Fact]
    public void BubbleComesBackAfterTheCooldownOfTodaysCountAndStopsPayingAtTheDailyCap()
    {
        Play();
        Run(0.5f);
        // Each pair is today's bubble count and the cooldown expected before a new bubble comes:
        // none at 4, ten seconds at 5.
        foreach ((int count, float cooldown) in new[] { (4, 0f), (5, 10f) })
        {
            Data.GameData.BubbleButton_CurrentNumber = count;
            Click(Bubbles + "/BubbleRedPageButton(Clone)[0]");
            Run(1.2f);
            Click("Canvas/BubbleRedPage(Clone)/closeButton");
            if (cooldown > 0)
            {
                // With a 10 second cooldown, the count is still 2 at 9.5 seconds and back to 3 at
                // 10.5.
                Run(cooldown - 0.5f);
                Assert.Equal(2, BubbleCount);
                Run(1);
            }
            Assert.Equal(3, BubbleCount);
        }

        // At 50 claimed bubbles the claim is refused with the daily-cap message, and the bubble
        // page stays open.
        Data.GameData.BubbleButton_CurrentNumber = 50;
        Click(Bubbles + "/BubbleRedPageButton(Clone)[0]");
        Click("Canvas/BubbleRedPage(Clone)/getButton");
        Assert.Equal("今日气泡红包已领取上限,请明天再来!", Message);
        Assert.True(Shown("Canvas/BubbleRedPage(Clone)"));
    }

    [Fact]
    public void WheelStopsAtTheAnglesOfTheBandLuckyBigOrSamlleDataGives()
    {
        Play();
        Run(0.5f);
        // Four spins left allows exactly the four bands below, after which the counter reaches 0.
        Data.GameData.LuckyTodayUsageCounter = 4;
        Click(Nav + "/NavigationDown/LuckyTurntable");
        Transform wheel = Engine.Find(Wheel + "/rotationUI").transform;
        (int[] data, int[] angles)[] bands =
        {
            (new[] { 1000, 1000, 0 }, new[] { 0, 180 }),
            (new[] { 0, 1000, 0 }, new[] { 120, 300 }),
            (new[] { 0, 0, 99 }, new[] { 240 }),
            (new[] { 0, 0, -1 }, new[] { 60 }),
        };
        foreach ((int[] data, int[] angles) in bands)
        {
            Data.LuckyBigOrSamlleData = data.ToList();
            Click(Wheel + "/startPlay");
            // Three and a half seconds is enough time for a spin to come to rest.
            Run(3.5f);
            // Worked case: a resting angle of 1260 degrees gives 1260 % 360 = 180, which must be
            // one of the band's angles, and 1260 / 360 * 360 = 1080, three full turns.
            Assert.Contains((int)System.Math.Round(wheel.eulerAngles.z) % 360, angles);
            Assert.Equal(1080, (int)System.Math.Round(wheel.eulerAngles.z) / 360 * 360);
        }
        Assert.Equal(0, Data.GameData.LuckyTodayUsageCounter);
    }
}
