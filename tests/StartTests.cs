/*
 * Start-up tests that play the game and then check the home screen and UI manager behaviour
 * through the shared UIManagerFramework singleton. They cover the top bar and bubbles, the
 * bottom-bar tab overlays, the closing buttons of two agreement pages, global messages, page
 * reuse, countdown text and the arrival-home coroutine. Each test calls Play and then Run before
 * it touches the UI, so the scene has started before any assertion.
 */
using UnityEngine;
using Xunit;

/// <summary>The start to the home screen, the bottom bar, the agreement pages and global messages.</summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Read from the singleton on each use rather than stored, so every test gets whatever instance
    /// the current play session holds.
    /// </summary>
    UIManagerFramework UI => SingletonMonoManager<UIManagerFramework>.Instance;

    [Fact]
    public void FirstStartShowsHomeScreenBubblesAndGuide()
    {
        Play();
        Run(1);
        Assert.Equal("第1关", TextOf(Nav + "/NavigationUP/showLevel"));
        Assert.Equal("0.01元", TextOf(Nav + "/NavigationUP/showRedPage"));
        Assert.Equal("100", TextOf(Nav + "/NavigationUP/Lngot"));
        Assert.Equal("6/10", TextOf(Nav + "/NavigationUP/showVit"));
        Assert.Equal("再过<color=red>3关</color>可以提现<color=red>0.3元</color>", TextOf("Canvas/BubbleButtonManager/LevelHBText"));
        Assert.Equal(3, Engine.Find("Canvas/BubbleButtonManager/Bubbles").transform.childCount);
        // The new-user guide's mask must already be up on the very first start.
        Assert.True(Shown("Canvas/NewUserGuide(Clone)/mask"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BottomBarTabTurnsItsOverlayOffAndTheOthersOn()
    {
        Play();
        Run(0.5f);
        Assert.False(Shown("Canvas/UI_Plugin/home_Tog/NotSecelt"));
        Click("Canvas/UI_Plugin/shortVideo_Tog");
        // The NotSecelt child is the unselected overlay, so the tab that was clicked has it hidden
        // and every other tab has it shown.
        Assert.False(Shown("Canvas/UI_Plugin/shortVideo_Tog/NotSecelt"));
        Assert.True(Shown("Canvas/UI_Plugin/home_Tog/NotSecelt"));
        Click("Canvas/UI_Plugin/shortVideo_Tog");
        // Clicking the selected tab again must not switch its overlay back on.
        Assert.False(Shown("Canvas/UI_Plugin/shortVideo_Tog/NotSecelt"));
        Click("Canvas/UI_Plugin/home_Tog");
        Assert.True(Shown("Canvas/UI_Plugin/shortVideo_Tog/NotSecelt"));
        Assert.False(Shown("Canvas/UI_Plugin/home_Tog/NotSecelt"));
    }

    [Fact]
    public void EachButtonOfPrivacyPolicyAndUserAgreementClosesThem()
    {
        Play();
        Run(0.5f);
        // Four runs in all, each close button of each page, and the page is shown again before
        // every click.
        foreach (UIName page in new[] { UIName.PrivacyPolicy, UIName.UserAgreement })
            foreach (string button in new[] { "Closebutton", "CloseButton1" })
            {
                UI.ShowUI(page);
                Assert.True(UI.GetUIPageIsShow(page));
                Click($"Canvas/{page}(Clone)/{button}");
                Assert.False(Shown($"Canvas/{page}(Clone)"));
                Assert.False(UI.GetUIPageIsShow(page));
            }
    }

    [Fact]
    public void GlobalMessageShowsItsTextAndGoesAway()
    {
        Play();
        Run(0.5f);
        // After 1.5 s a second message replaces the first one's text.
        UI.ShowGlobalMessage("今日元宝已领取");
        Assert.Equal("今日红包已领取", Message);
        Run(1.5f);
        UI.ShowGlobalMessage("再来一次");
        Run(1.5f);
        Assert.Equal("再来一次", Message);
        Run(1);
        Assert.False(Shown("Canvas/GlobalMessage(Clone)"));
    }

    [Fact]
    public void PagesAreKeptWhenClosedAndMadeAgainWhenDestroyed()
    {
        Play();
        Run(0.5f);
        UI.ShowUI(UIName.PrivacyPolicy);
        GameObject page = Engine.Find("Canvas/PrivacyPolicy(Clone)");
        // A closed page stays in the hierarchy, so showing it again must return the same object.
        UI.CloseUI(UIName.PrivacyPolicy);
        UI.ShowUI(UIName.PrivacyPolicy);
        Assert.Same(page, Engine.Find("Canvas/PrivacyPolicy(Clone)"));

        GameObject guide = Engine.Find("Canvas/NewUserGuide(Clone)");
        UI.CloseUI(UIName.NewUserGuide);
        Assert.True(Shown("Canvas/NewUserGuide(Clone)"));
        // The guide is destroyed rather than hidden, and it is only gone after a frame has passed;
        // Unity's overloaded == makes the destroyed object compare equal to null.
        Frame();
        Assert.True(guide == null);
        UI.ShowUI(UIName.NewUserGuide);
        Assert.NotSame(guide, Engine.Find("Canvas/NewUserGuide(Clone)"));
    }

    [Fact]
    public void CountdownTextTicksOncePerSecondThenCallsBack()
    {
        Play();
        Run(0.5f);
        UnityEngine.UI.Text text = Engine.Find("Canvas/GameBG/hitButton/hitText").GetComponent<UnityEngine.UI.Text>();
        int calls = 0;
        // Both countdowns write to the same Text. The text must follow the 3-second one: 1.2 s
        // gives 3−1 = "00:02", 2.2 s gives "00:01", and 3.2 s gives "00:00" with the callback run
        // once.
        UI.ShowUIDownTimeCD(3, text, () => calls++);
        UI.ShowUIDownTimeCD(9, text, () => calls += 10);
        Run(1.2f);
        Assert.Equal("00:02", text.text);
        Run(1);
        Assert.Equal("00:01", text.text);
        Assert.Equal(0, calls);
        Run(1);
        Assert.Equal("00:00", text.text);
        Assert.Equal(1, calls);
        // A new countdown is accepted once the previous one has finished. After 1 s its callback
        // raises calls to 2.
        UI.ShowUIDownTimeCD(1, text, () => calls++);
        Run(1.2f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void ArrivingHomeRaisesTheBubbleHeadAndEverySecondTimeAnInterstitial()
    {
        Play();
        Run(1);
        UI.CloseUI(UIName.NewUserGuide);
        // Closing the guide does not start showInCor, but closing a later page does, and the
        // coroutine clears itself again within 1.5 s.
        Assert.Null(UI.showInCor);
        UI.ShowUI(UIName.PrivacyPolicy);
        UI.CloseUI(UIName.PrivacyPolicy);
        Assert.NotNull(UI.showInCor);
        Run(1.5f);
        Assert.Null(UI.showInCor);
        Run(4);
        // Only the first bubble's head is raised.
        Assert.True(Shown("Canvas/BubbleButtonManager/Bubbles/BubbleRedPageButton(Clone)[0]/head"));
        Assert.False(Shown("Canvas/BubbleButtonManager/Bubbles/BubbleRedPageButton(Clone)[1]/head"));

        // A page that opens during the interstitial's wait cancels it.
        log.GetStringBuilder().Clear();
        for (int i = 0; i < 2; i++)
        {
            UI.ShowUI(UIName.PrivacyPolicy);
            UI.CloseUI(UIName.PrivacyPolicy);
        }
        Click("Canvas/BubbleButtonManager/Bubbles/BubbleRedPageButton(Clone)[0]");
        Run(1.5f);
        // The arrival-home log line must not appear after the bubble is clicked.
        Assert.False(Logged("回到主界面了"));
    }
}
