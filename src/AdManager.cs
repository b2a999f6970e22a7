/*
 * Routes the game's requests for rewarded, interstitial, native feed, banner and full-screen ads
 * to the ATSDKManager singleton, and adds timing around them with coroutines. Counters are read
 * from and written to PlayerPrefs. When the rewarded-play counter is set to five or more, a loop
 * starts that shows a full-screen ad after the screen centre has passed a UI check for two seconds
 * in a row. Closing an interstitial can show a feed ad and then starts or resumes a once-a-second
 * countdown that shows a full-screen ad at zero; SuspendPlayFullScene pauses that countdown. A
 * prefab overlay can cover a panel for a set time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdManager : SingletonMonoManager<AdManager>
{
    public Action RewardAction;
    public int OnClickDownLoadTask = 0;
    public int adFeedNum = 10;
    #region 广告遮罩
    private List<int> adList;
    public int adIndex;
    public Coroutine shelterFromImage;
    #endregion

    /// <summary>
    /// 广告时间延时
    /// </summary>
    public Coroutine showInDownCor;

    public Action closeFullscene_Action;

    /// <summary>
    /// Seconds after each ShowFeedAd call before buttonIsNotCliock_Boll is set back to false.
    /// </summary>
    public const float ksTimer = 3f;

    /// <summary>
    /// 激励广告
    /// </summary>
    public void ShowRewardedVideo(Action callBack)
    {
        // callBack is passed unchanged to ATSDKManager; when it runs is decided there.
        SingletonMonoManager<ATSDKManager>.Instance.ShowRewardVideoAd(callBack);
    }




    #region 广告遮罩

    /// <summary>
    /// 获取广告技能遮罩
    /// </summary>
    /// <param name="parent">获取技能状态的界面</param>
    /// <param name="timeLenght">时长</param>
    public void ShowShelterFromImage(Transform parent, float timeLenght)
    {
        GameObject obj = null;
        // An existing child named ShelterFromImage is reused so repeated calls do not stack
        // overlays; a new instance is renamed because Instantiate adds "(Clone)" to the name, and
        // Find would then miss it on the next call.
        if (parent.Find("ShelterFromImage") != null)
        {
            obj = parent.Find("ShelterFromImage").gameObject;
            obj.SetActive(true);
        }
        else
        {
            obj = Instantiate(Resources.Load("ShelterFromImage"), parent) as GameObject;
            obj.name = "ShelterFromImage";
        }
        // Only the latest coroutine handle is kept; a second call before the first ends stops the
        // earlier timer, so the overlay stays for the latest duration.
        if (shelterFromImage != null) StopCoroutine(shelterFromImage);
        shelterFromImage = StartCoroutine(CloseShelterFromImage(obj, timeLenght));
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseShelterFromImage(GameObject obj, float timeLenght)
    {
        yield return new WaitForSeconds(timeLenght);
        obj.SetActive(false);
        StopCoroutine(shelterFromImage);
    }

    #endregion


    #region 天气广告系统
    /// <summary>
    /// 是否展示天气界面
    /// </summary>
    public static bool isFeed = true;
    /// <summary>
    /// 获取广告最大次数
    /// </summary>
    public int GetShowFeedMaxNumber(string num)
    {
        // Always returns 0; num is not read.
        return 0;
    }
    public int todayShowFeedNumber
    {
        // Stored under a fixed PlayerPrefs key with default 0; nothing here resets or increments
        // it.
        get { return PlayerPrefs.GetInt("AdvFeed_todayShowFeedNumber", 0); }
        set { PlayerPrefs.SetInt("AdvFeed_todayShowFeedNumber", value); }
    }

    public int feedMaxNumber = 50;
    public static int num = 0;

    //feid流延时
    public static float time = 0;
    /// <summary>
    /// True for ksTimer seconds after ShowFeedAd; overlapping calls each start their own timer, so
    /// the first timer to finish clears the flag.
    /// </summary>
    public static bool buttonIsNotCliock_Boll = false;
    bool weatherBannerIsShow;
    public bool ButtonIsNotCliock()
    {
        Debug.Log("但是但是多所多所多 : " + buttonIsNotCliock_Boll);
        return buttonIsNotCliock_Boll;
    }
    IEnumerator OpenFeedButton()
    {
        yield return new WaitForSeconds(ksTimer);
        buttonIsNotCliock_Boll = false;
    }
    /// <summary>
    /// 展示天气框
    /// </summary>
    /// <param name="adup">传入 1 时立即返回，不展示信息流</param>
    public float ShowFeedAd(int adup = 0, bool isNotAaUp = true, Action tila = null)
    {
        // Resets the shared statics; ShowFeedIE receives copies, so later changes do not affect a
        // pending call.
        num = 0;
        time = 0;
        StartCoroutine(OpenFeedButton());
        buttonIsNotCliock_Boll = true;
        // With adup 1, time is 0, so the else branch runs: the flag is cleared and 0 is returned
        // without showing a feed. Any other value starts ShowFeedIE with delay 0 and num 0.
        if (adup == 1)
        {
            time = 0.0f;
            if (time != 0)
            {
                num = 1;
            }
            else
            {
                buttonIsNotCliock_Boll = false;
                return time;
            }
        }
        StartCoroutine(ShowFeedIE(time, num));
        return time;
    }
    /// <summary>
    /// 展示全屏
    /// </summary>
    public void ShowFullScreen()
    {
        SingletonMonoManager<ATSDKManager>.Instance.fullScene.showFullSceneAd();
    }



    /// <summary>
    /// A zero wait still defers showNative until a later frame.
    /// </summary>
    IEnumerator ShowFeedIE(float time, int num)
    {
        Debug.Log("延时展示信息流 time :" + time + "开启提拉展示  :" + num);
        yield return new WaitForSeconds(time);
        SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.showNative(num);
    }
    public void DisFeedAd()
    {
        // The banner is removed only if ShowBanner set the flag, and the flag is cleared, so a
        // second call does nothing.
        if (weatherBannerIsShow)
        {
            SingletonMonoManager<ATSDKManager>.Instance.bannerScenes.removeBannerAd();
            weatherBannerIsShow = false;
        }
    }


    #endregion
    #region 插屏广告
    /// <summary>
    /// 获取广告最大次数
    /// </summary>
    /// <param name="num">当前展示次序</param>
    /// <returns></returns>
    public int GetShowInterstMaxNumber(string num)
    {
        // Always returns 0; num is not read.
        return 0;
    }
    public int todayShowInterstNumber
    {
        get { return PlayerPrefs.GetInt("AdvFeed_todayShowInterstNumber", 0); }
        set { PlayerPrefs.SetInt("AdvFeed_todayShowInterstNumber", value); }
    }
    public int interstitialMaxNumber = 50;
    #endregion

    #region 展示插屏

    /// <summary>
    /// timeLenght is 0, so the overlay stays for 0.8 seconds and the interstitial check runs after
    /// a zero wait. The argument is stored in the static weatherShowFeedAd, which ShowInters and
    /// CloseInterstitial read.
    /// </summary>
    public void showInterstitial(bool _weatherShowFeedAd, Transform page = null)
    {
        float timeLenght = 0;
        Debug.Log("HTTPDATE_ ------------------ 插屏延时的时长是 : " + timeLenght);
        weatherShowFeedAd = _weatherShowFeedAd;
        if (page != null)
        {
            ShowShelterFromImage(page, timeLenght + 0.8f);
        }
        showInDownCor = StartCoroutine(ShowInters(timeLenght));
    }

    IEnumerator ShowInters(float timeLenght)
    {

        yield return new WaitForSeconds(timeLenght);
        // Once the stored count reaches interstitialMaxNumber (50 by default), the interstitial is
        // replaced by a feed ad when one was requested. This code never increments the count.
        if (todayShowInterstNumber >= interstitialMaxNumber)
        {
            if (weatherShowFeedAd)
            {
                ShowFeedAd(0, true, null);
            }
        }
        else
        {
            SingletonMonoManager<ATSDKManager>.Instance.interstitial.showInterstitialAd();
        }


    }
    public void CloseInterstitial()
    {
        // The feed is shown at most once per request because the flag is cleared. The full-screen
        // countdown then starts or resumes.
        if (weatherShowFeedAd)
        {
            ShowFeedAd(0, true, null);
            weatherShowFeedAd = false;
        }
        OpenPlayFullScene();
    }

    #endregion


    #region Bannar
    public void ShowBanner(int number)
    {
        Debug.Log("zhanshiiiiiiiiiiiiiiiiiiiiiiiii   :" + number);
        weatherBannerIsShow = true;

        SingletonMonoManager<ATSDKManager>.Instance.bannerScenes.showBannerAd(number);
    }
    #endregion

    #region 开启全屏

    public static bool weatherShowFeedAd = false;
    /// <summary>
    /// Gates the countdown in PlayFullSceneAD; it is cleared by SuspendPlayFullScene and set again
    /// by OpenPlayFullScene.
    /// </summary>
    private bool weatherOpenFull = true;

    public int playRewaedAdNumToPlayFullScene
    {
        get
        {
            return PlayerPrefs.GetInt("playRewaedAdNumToPlayFullScene_AdManager", 0);
        }
        set
        {
            // Starting the coroutine by name lets PlayFullScene stop it by name. Each set to 5 or
            // more starts another instance, while setting it to 0 only stores the value.
            if (value >= 5)
            {
                StartCoroutine(nameof(PlayFullScene));


            }
            PlayerPrefs.SetInt("playRewaedAdNumToPlayFullScene_AdManager", value);
        }
    }
    /// <summary>
    /// Casts at the screen centre and returns true when nothing is hit or the first hit is tagged
    /// HOME; otherwise it returns false.
    /// </summary>
    public bool IsPointerOverGameObject()
    {
        //创建一个点击的事件
        PointerEventData eventData = new PointerEventData(EventSystem.current);

        //设置点击的位置
        eventData.position = new Vector2(Screen.width / 2, Screen.height / 2);

        //创建一个对象来接受UGUI的射线检测
        List<RaycastResult> results = new List<RaycastResult>();

        //发射射线
        EventSystem.current.RaycastAll(eventData, results);
        //如果射线没有检测到任何对象，就表示没有点击到UGUI，所以直接返回
        if (results.Count <= 0)
        {
            return true;
        }

        if (results[0].gameObject.transform.tag != "HOME")
        {
            return false;
        }

        return true;

    }

    /// <summary>
    /// Counts consecutive seconds in which the check passes, and a failing second resets the count.
    /// For example, pass, fail, pass, pass shows the ad after the fourth second, resets the stored
    /// counter to 0 and stops.
    /// </summary>
    IEnumerator PlayFullScene()
    {
        int time = 0;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (IsPointerOverGameObject())
            {
                time++;
                if (time > 1)
                {
                    SingletonMonoManager<ATSDKManager>.Instance.fullScene.showFullSceneAd();
                    playRewaedAdNumToPlayFullScene = 0;
                    StopCoroutine(nameof(PlayFullScene));
                }
            }
            else
            {
                time = 0;
            }
        }
    }
    #region 左右下按钮全惆怅

    public Coroutine corFull = null;
    /// <summary>
    /// Shared countdown in seconds; it is set back to 60 after each ad, or to a value passed to
    /// SuspendPlayFullScene.
    /// </summary>
    public static int playFullSceneTimeCD = 60;
    /// <summary>
    /// 开启全屏展示
    /// </summary>
    public void OpenPlayFullScene()
    {
        // Only one loop is started, since corFull is never cleared here; later calls only resume
        // it.
        if (corFull == null)
        {
            corFull = StartCoroutine(PlayFullSceneAD());
        }
        else
        {
            weatherOpenFull = true;
        }

    }
    /// <summary>
    /// 暂停全屏展示，可重新设置倒计时
    /// </summary>
    public void SuspendPlayFullScene(int timer = 0)
    {
        // Passing 0 keeps the current countdown value. Pausing leaves the coroutine running and
        // only skips the decrement.
        if (timer != 0)
        {
            playFullSceneTimeCD = timer;
        }
        weatherOpenFull = false;
    }


    IEnumerator PlayFullSceneAD()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (weatherOpenFull)
            {//每60秒展示一次
                // For example, suspending with timer 10 and then resuming shows the ad 10 ticks
                // later, after which it resets to 60.
                playFullSceneTimeCD--;
                if (playFullSceneTimeCD <= 0)
                {
                    SingletonMonoManager<ATSDKManager>.Instance.fullScene.showFullSceneAd();
                    playFullSceneTimeCD = 60;
                }
            }
        }
    }


    #endregion
    #endregion
    #region 全屏
    /// <summary>
    /// 30秒内不能打开全屏
    /// </summary>
    public static float fullSceneTime = 30;
    /// <summary>
    /// Cleared fullSceneTime seconds after OpenDaoJIshiTime; nothing here sets it to true.
    /// </summary>
    public static bool Isthreemsc = false;
    public void GetMoneyFullSceneOver()
    {
        Debug.Log("开始提现!");
        StartCoroutine(GetMoneyFullSceneOverIE());
    }


    IEnumerator GetMoneyFullSceneOverIE()
    {
        yield return new WaitForSeconds(0.5f);
        // The action runs once after 0.5 seconds and is then cleared, so it does not fire again.
        if (closeFullscene_Action != null)
        {
            closeFullscene_Action.Invoke();
            closeFullscene_Action = null;
        }
    }

    public void OpenDaoJIshiTime()
    {
        StartCoroutine(GetMoneyYanshi());
    }
    IEnumerator GetMoneyYanshi()
    {
        yield return new WaitForSeconds(fullSceneTime);
        Debug.Log("可以展示全屏了");
        Isthreemsc = false;
    }
    #endregion

}
