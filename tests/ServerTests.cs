/*
 * Checks the game's server traffic and how it uses the answers, against the GameServerStub server,
 * which records every request and keeps accounts. Each test starts the server, sometimes with
 * ServerSettings for the video limit, update versions or refused devices, and calls StartGame. It
 * then asserts on recorded requests by path, on account fields, on UI text and on lines captured
 * in log. Setting UNITY_DATA_PATH gives the game a fresh data folder, and UNITY_URL_MAP reroutes
 * its addresses onto the local server or away from it.
 */
using System;
using System.IO;
using System.Linq;
using AnyThinkAds.Api;
using GameServerStub;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's server traffic against the server stand-in: the start, game data, rewards, ad reports, the super
/// red packet, the version update, a refused account and the protocol's error paths.
/// </summary>
public class ServerTests : GameTest
{
    const string RedPacket = Nav + "/NavigationUP/showRedPage";
    const string Ingots = Nav + "/NavigationUP/Lngot";
    const string Level = Nav + "/NavigationUP/showLevel";
    const string OnlineAward = Nav + "/NavigationDown/OnLineAward";
    const string Update = "Canvas/VersionUpDating(Clone)";
    const string Abnormal = "Canvas/AbnormalAccount(Clone)";
    /// <summary>
    /// The APK address sits on the host the tests map onto the server, so the download is recorded
    /// under the path download/game.apk.
    /// </summary>
    const string Apk = "https://gameapi.example/download/game.apk";

    Account Account
    {
        // Single() fails unless exactly one account exists; all reads go through server.Lock, as
        // every access to the server's collections in these tests does.
        get { lock (server.Lock) return server.Accounts.Values.Single(); }
    }

    ReceivedRequest[] Requests(string path = null)
    {
        // A null path returns every recorded request.
        lock (server.Lock) return server.Requests.Where(r => path == null || r.Path == path).ToArray();
    }

    /// <summary>The account's reports of rewarded videos (ad type 1).</summary>
    AdEventRecord[] VideoEvents()
    {
        lock (server.Lock) return Account.AdEvents.Where(e => e.AdType == 1).ToArray();
    }

    /// <summary>
    /// Plays the scene until login, config and game data have been answered, never telling of an abnormal account.
    /// </summary>
    void StartGame()
    {
        // Clearing the log first makes Logged see only lines from this start, so a second call
        // tests the new start alone.
        log.GetStringBuilder().Clear();
        Play();
        RunUntil(() =>
        {
            // The assertion runs on every poll, so an abnormal-account message fails the test as
            // soon as it appears.
            Assert.NotEqual("账户异常!", Message);
            return HttpTool.ISUpWebData && Logged("WEB_HTTP_ConfigData");
        });
        Run(0.5f);
    }

    /// <summary>Plays the first level to its reward page, tapping for each blank the character it wants.</summary>
    void PassLevel()
    {
        Click(StartButton);
        Run(0.5f);
        // The first level has three blanks, each filled by one Answer call.
        for (int blank = 0; blank < 3; blank++) Answer();
        RunUntil(() => Shown(Award));
    }

    /// <summary>Taps the online award and waits for the reward page to show the server's answer.</summary>
    void WatchOnlineAwardVideo(string hb = "+1000")
    {
        // The reward page's red-packet text changes only once the server has answered; a refused
        // reward shows +0.
        Click(OnlineAward);
        RunUntil(() => TextOf(Award + "/hbText") == hb);
    }

    [Fact]
    public void FirstStartRegistersAndLogsInAndASecondStartKeepsTokenAndLevel()
    {
        StartServer();
        StartGame();
        string token = GameDataManager.WXData.TOKEN;
        ReceivedRequest register = Requests("user/register").Single();
        // Registration is the one request sent without a token; the token it returns is then
        // carried by login, config and game-data requests.
        Assert.Null(register.Token);
        Assert.Equal(token, Account.Token);
        Assert.All(new[] { "user/login", "game/getConf", "game/getData" }, path => Assert.Equal(token, Requests(path).Single().Token));
        Assert.All(Requests(), r => Assert.Equal("blackbox-product-standin-android-id", (string)r.Body["black_box"]));
        foreach (ReceivedRequest device in new[] { register, Requests("user/login")[0] })
        {
            Assert.Equal("standin-android-id", (string)device.Body["td_device_id"]);
            Assert.Equal("1.0.0", (string)device.Body["appver"]);
            Assert.Equal("StandIn", (string)device.Body["model"]);
        }
        // A new account holds nothing on the server, against the local 100 of each.
        Assert.Equal("0元", TextOf(RedPacket));
        Assert.Equal("0", TextOf(Ingots));

        PassLevel();
        Click(Award + "/getButton");
        // Passing the level and taking its award advances the level shown to 2.
        Assert.Equal("第2关", TextOf(Level));
        lock (server.Lock)
        {
            Account.RemainFakePacket = 12345;
            Account.RemainPacket = 678;
        }

        // A second start must not register again and keeps the token, the level and the balances
        // the server now reports.
        StartGame();
        Assert.Single(Requests("user/register"));
        Assert.Equal(token, Requests("user/login")[1].Token);
        Assert.Equal("第2关", TextOf(Level));
        // 12345 units over 10000 per yuan shows as 1.23元.
        Assert.Equal("1.23元", TextOf(RedPacket));
        Assert.Equal("678", TextOf(Ingots));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ARestartAfterTheConfigIsStoredKeepsBothTheGameDataAndTheConfig()
    {
        // Play(scene: false) loads saved data without the scene; the second call reloads what the
        // first one saved.
        Play(scene: false);
        Data.GameData.LevelCurrentNum = 4;
        Data.GameData.VitCurrentNum = 3;
        Data.GAMEData_Save();
        Data.ConfigData.DownLoadApkUrl = Apk;
        // What the config fetch does once the config has arrived.
        Data.CONFIGData_Save();
        Play(scene: false);
        Assert.Equal(4, Data.GameData.LevelCurrentNum);
        Assert.Equal(3, Data.GameData.VitCurrentNum);
        Assert.Equal(Apk, Data.ConfigData.DownLoadApkUrl);
    }

    [Fact]
    public void PassingALevelUploadsTheGameDataThatANewInstallGetsBack()
    {
        StartServer();
        StartGame();
        PassLevel();
        RunUntil(() =>
        {
            // Waits for the uploaded game-data JSON to contain the passed level before the new
            // install reads it back.
            lock (server.Lock) return Account.GameData.TryGetValue("GAMEData_JsonData", out string data) && data.Contains("\"LevelCurrentNum\":1,");
        });
        Assert.NotEmpty(Requests("game/patchData"));
        string token = GameDataManager.WXData.TOKEN;

        // A new install: an empty data folder given the same token.
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dataPath, "new-install"));
        Play(scene: false);
        // The new folder starts at level 0; giving it the old token makes the start fetch that
        // account's game data.
        Assert.Equal(0, Data.GameData.LevelCurrentNum);
        GameDataManager.WXData.TOKEN = token;
        StartGame();
        Assert.Single(Requests("user/register"));
        // The level comes back from the server, and no second registration is made.
        Assert.Equal("第2关", TextOf(Level));
    }

    [Fact]
    public void ALevelsRedPacketsAndAVideosRewardComeBackFromTheServerIntoTheBalances()
    {
        StartServer();
        StartGame();
        lock (server.Lock) Account.RemainFakePacket = 9996;

        PassLevel();
        // 9996 units plus the level's 5 from ad/fpacket make 10001, shown as 1元.
        RunUntil(() => Data.UserData.RedPageMoney == 10001);
        Assert.Equal(5, (int)Requests("ad/fpacket").Single().Body["packet"]);
        Click(Award + "/getButton");
        Assert.Equal("1元", TextOf(RedPacket));
        Click("Canvas/PassALevel(Clone)/upPage/continueButton");

        WatchOnlineAwardVideo();
        Assert.Equal("+300", TextOf(Award + "/ybText"));
        // The video's reward request carries an ecpm of 100, and its 1000 units raise the balance
        // to 11001, shown as 1.1元.
        Assert.Equal(100, (int)Requests("ad/reward").Single().Body["ecpm"]);
        Click(Award + "/getButton");
        Assert.Equal("1.1元", TextOf(RedPacket));
        Assert.Equal("300", TextOf(Ingots));
    }

    [Fact]
    public void AWatchedVideoIsReportedWithItsClickAndLoggedForAnalytics()
    {
        StartServer();
        StartGame();
        // Only the next video is clicked, so the two videos leave three events: a view and a
        // click, then a view alone.
        ATRewardedVideo.Instance.clickNextVideo = true;
        WatchOnlineAwardVideo();
        Click(Award + "/getButton");
        // A second video, not clicked, from the stamina page.
        Click(Nav + "/NavigationUP/addVitButton");
        Click("Canvas/VitAddPage(Clone)/upPage/lookVideoGetVit");
        RunUntil(() => VideoEvents().Length == 3);

        // The view and click reports go out together, so they may arrive in either order.
        AdEventRecord[][] videos = VideoEvents().GroupBy(e => e.TraceId).Select(g => g.ToArray()).OrderBy(g => -g.Length).ToArray();
        Assert.Equal(new[] { "click", "view" }, videos[0].Select(e => e.EvtType).OrderBy(t => t));
        Assert.Equal("view", videos[1].Single().EvtType);
        AdEventRecord[] events = VideoEvents();
        Assert.All(events, e => Assert.Equal(100, e.Ecpm));
        // Each analytics event must appear in the log; the event name doubles as the assertion's
        // message.
        foreach (string evt in new[] { "report_rewardad_show_new_user", "report_rewardad_complete_new_user", "report_rewardad_click" })
            Assert.True(Logged("TD: onEvent " + evt + " "), evt);
    }

    [Fact]
    public void AFeedQueuedWithAnInterstitialThatFailsToShowStillShowsAndItsClickCarriesItsViewsId()
    {
        StartServer();
        StartGame();
        // The interstitial's show fails once while the feed ad's next display is clicked.
        ATInterstitialAd.Instance.failNextShow = true;
        ATNativeAd.Instance.clickNextAd = true;
        // The super red packet's page asks for an interstitial with the feed after it.
        Click(Nav + "/superHB/superButton");
        Run(1);
        Assert.True(ATInterstitialAd.Instance.hasInterstitialAdReady("YOUR_INTERSTITIAL_PLACEMENT_ID"));
        AdEventRecord[] feed = null;
        RunUntil(() =>
        {
            lock (server.Lock) feed = Account.AdEvents.Where(e => e.AdType == 6).ToArray();
            return feed.Length == 2;
        });
        Assert.Equal(new[] { "click", "view" }, feed.Select(e => e.EvtType).OrderBy(t => t));
        // The feed's view and click share one trace id.
        Assert.Single(feed.Select(e => e.TraceId).Distinct());
    }

    [Fact]
    public void X1ReportsNameTheTypeOfTheAdShownAndClicked()
    {
        StartServer();
        StartGame();
        SingletonManager<X1Manager>.Instance.X1blocked = true;
        // The finally block clears X1blocked even when a step throws.
        try
        {
            ATRewardedVideo.Instance.clickNextVideo = true;
            WatchOnlineAwardVideo();
            Click(Award + "/getButton");
            Click(Nav + "/superHB/superButton");
            Run(1);
        }
        finally
        {
            SingletonManager<X1Manager>.Instance.X1blocked = false;
        }
        Assert.True(Logged("X1: SNCCClick standin-YOUR_REWARDED_VIDEO_PLACEMENT_ID 15 REWARD_VIDEO"));
        Assert.True(Logged("X1: SNCCTopOnShow 15 REWARD_VIDEO YOUR_REWARDED_VIDEO_PLACEMENT_ID"));
        Assert.True(Logged("X1: SNCCTopOnShow 15 INTERSTITIAL YOUR_INTERSTITIAL_PLACEMENT_ID"));
    }

    [Fact]
    public void PastTheDailyVideoLimitTheGameSaysSoAndLoadsNoMoreVideos()
    {
        StartServer(new ServerSettings { VideoLimit = 0 });
        StartGame();
        // With a limit of 0 the first video still plays but pays +0, the limit message shows, and
        // IsLoadReward turns false.
        WatchOnlineAwardVideo(hb: "+0");
        RunUntil(() => Message == "激励视频已经达到每日观看上限!");
        Assert.False(Data.GameData.IsLoadReward);
        Click(Award + "/getButton");

        Click(Nav + "/NavigationUP/addVitButton");
        Click("Canvas/VitAddPage(Clone)/upPage/lookVideoGetVit");
        Run(1);
        Assert.Equal("激励视频已经达到每日观看上限!", Message);
        // A second try only shows the message: no verify page, and no further video event is
        // reported.
        Assert.False(Shown("Canvas/VitAddPage_Verify(Clone)"));
        Assert.Single(VideoEvents());

        StartGame();
        // On the next start the log shows the limit as reached, and no video loading begins.
        Assert.Contains("是否已达每日上限 :True", log.ToString());
        Assert.DoesNotContain("开始加载激励视频", log.ToString());
    }

    [Fact]
    public void SuperRedPacketProgressShowsTodaysVideosOverTheServersCount()
    {
        StartServer();
        StartGame();
        WatchOnlineAwardVideo();
        Click(Award + "/getButton");
        Assert.Equal("1/5", TextOf(Nav + "/superHB/progre_Text"));
        // One video of the server's five fills the bar to 1/5 = 0.2.
        Assert.Equal(0.2f, Engine.Find(Nav + "/superHB/progress/progre_Image").GetComponent<UnityEngine.UI.Image>().fillAmount);

        Click(Nav + "/superHB/superButton");
        Assert.Equal("观看视频   <color=red>1</color>/5", TextOf("Canvas/SuperHBPage(Clone)/progress_Text"));
        Assert.Equal(0.2f, Engine.Find("Canvas/SuperHBPage(Clone)/progress_Image").GetComponent<UnityEngine.UI.Image>().fillAmount);
    }

    [Fact]
    public void AListedVersionOpensTheUpdateWhoseButtonDownloadsAndInstallsTheApk()
    {
        // The list holds the game's own version, 1.0.0, so the update page opens.
        StartServer(new ServerSettings { UpdateVersions = { "0.9.0", "1.0.0" }, ApkUrl = Apk });
        StartGame();
        // On a second start the stored config is in place for the login's answer.
        StartGame();
        Assert.True(Shown(Update + "/upLoadingGame"));
        Assert.False(Shown(Update + "/ProgressGame"));
        Assert.Equal(Apk, TextOf(Update + "/DownLoadUrlText"));

        Click(Update + "/upLoadingGame/upLoading");
        Assert.False(Shown(Update + "/upLoadingGame"));
        // Tapping the button hides the prompt and shows progress as a percentage.
        Assert.Matches(@"^\d+%$", TextOf(Update + "/ProgressGame/progressText"));
        RunUntil(() => Logged("Android: InstallAPK"));
        string apk = Path.Combine(dataPath, "DownLoadApk", "game.apk");
        Assert.Contains("Android: InstallAPK " + apk + Environment.NewLine, log.ToString());
        // The downloaded file lands under the data path at 300 KiB, fetched by a single request,
        // before the install is logged.
        Assert.Equal(300 * 1024, new FileInfo(apk).Length);
        Assert.Single(Requests("download/game.apk"));
    }

    [Fact]
    public void AFailedApkDownloadInstallsNothingAndTheNextStartDownloadsItAnew()
    {
        const string elsewhere = "https://downloads.example/game.apk";
        StartServer(new ServerSettings { UpdateVersions = { "1.0.0" }, ApkUrl = elsewhere });
        StartGame();
        StartGame();
        // No address maps the download onto this machine, so it fails.
        Click(Update + "/upLoadingGame/upLoading");
        Run(2);
        string apk = Path.Combine(dataPath, "DownLoadApk", "game.apk");
        // The failed download leaves no file behind and no install call.
        Assert.False(Logged("Android: InstallAPK"));
        Assert.False(File.Exists(apk));

        // The appended entry maps the download host onto the server, so the next start downloads
        // the APK anew.
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", Environment.GetEnvironmentVariable("UNITY_URL_MAP") +
            $";https://downloads.example/=http://127.0.0.1:{server.Port}/download/");
        StartGame();
        Click(Update + "/upLoadingGame/upLoading");
        RunUntil(() => Logged("Android: InstallAPK"));
        Assert.Equal(300 * 1024, new FileInfo(apk).Length);
    }

    [Fact]
    public void NoUpdateOpensForAnUnlistedVersionOrWithoutAnApkAddress()
    {
        foreach (ServerSettings settings in new[]
        {
            new ServerSettings { UpdateVersions = { "0.9.0" }, ApkUrl = Apk },
            new ServerSettings { UpdateVersions = { "1.0.0" } },
        })
        {
            // Each setting runs against a new server and its own data folder, named after its
            // first version, so nothing stored by the previous run carries over.
            server?.Dispose();
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(dataPath, settings.UpdateVersions[0]));
            StartServer(settings);
            StartGame();
            // A second start, whose login is answered with the stored config in place.
            StartGame();
            Assert.False(Shown(Update));
            // The stored address equals the setting's own, which is null for the second setting.
            Assert.Equal(settings.ApkUrl, Data.ConfigData.DownLoadApkUrl);
        }
    }

    [Fact]
    public void ARefusedAccountIsToldSoAndItsPageCloses()
    {
        StartServer(new ServerSettings { Refused = { "standin-android-id" } });
        Play();
        RunUntil(() => Shown(Abnormal));
        Assert.Equal("账户异常!", Message);
        Assert.Equal("账户异常,已被限制使用!", TextOf(Abnormal + "/messageText"));
        Run(1);
        // A refused device gets no token and sends no login; the page stays until its close button
        // is tapped.
        Assert.Equal("", GameDataManager.WXData.TOKEN);
        Assert.Empty(Requests("user/login"));

        Click(Abnormal + "/closeButton");
        Assert.False(Shown(Abnormal));
    }

    [Fact]
    public void AnotherCodeThanSuccessLeavesTheBalancesAndOnlyTheLimitStopsVideos()
    {
        StartServer();
        StartGame();
        // The server no longer knows the token.
        lock (server.Lock) server.Accounts.Clear();
        WatchOnlineAwardVideo(hb: "+0");
        RunUntil(() => Logged("奖励返回"));
        Assert.Equal("账户异常!", Message);
        Click(Award + "/getButton");
        Assert.Equal("0元", TextOf(RedPacket));
        Assert.Equal("0", TextOf(Ingots));
        // Such a code leaves both balances untouched and keeps IsLoadReward true, since only the
        // video limit turns it off, and the abnormal-account page does not open.
        Assert.True(Data.GameData.IsLoadReward);
        Assert.False(Shown(Abnormal));
    }

    [Fact]
    public void AnAnswerThatDoesNotDecryptIsDropped()
    {
        StartServer();
        // Every path lands on one the stand-in does not serve, which answers in plain text.
        Environment.SetEnvironmentVariable("UNITY_URL_MAP", $"https://gameapi.example/=http://127.0.0.1:{server.Port}/none/");
        Play();
        RunUntil(() => Logged("请求出错"));
        Run(1);
        // The request was made and recorded under the unserved path, but its plain-text answer is
        // dropped: no token, no login, the local 100 ingots, and no engine exceptions.
        Assert.Single(Requests("none/user/register"));
        Assert.Equal("", GameDataManager.WXData.TOKEN);
        Assert.DoesNotContain(Requests(), r => r.Path.EndsWith("user/login"));
        Assert.Equal("100", TextOf(Ingots));
        Assert.Empty(Engine.Exceptions);
    }
}
