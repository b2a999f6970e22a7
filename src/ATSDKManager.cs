/*
 * Central entry point for showing ads through the TopOn (AnyThink) SDK. Init creates the
 * interstitial, native, banner and rewarded-video wrappers, and gives the video wrapper a callback
 * that loads the other three. Callers show ads through this singleton. A rewarded show stores the
 * caller's action, and ShowRewardIsAward later runs it once and clears it. An interstitial can
 * chain a native feed ad through the static interstitialCloseCallBack, which the interstitial
 * listener fires via CloseInterstitial on close or on a failed show. ShowFeedAd falls back to a
 * banner position when no native ad is ready.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using AnyThinkAds.Api;
using LitJson;
using UnityEngine;

public class ATSDKManager : SingletonMonoManager<ATSDKManager>
{

    public interstitialScenes interstitial;
    public nativeScenes nativeScenes;
    public vidoeScenes vidoeScenes;
    public BannerScenes bannerScenes;
    public fullScene fullScene;


    /// <summary>
    /// 是否初始化成功
    /// </summary>
    public bool IsInitOK;

    public System.Action rewardPlayEndCallBack;

    public static System.Action interstitialCloseCallBack;

    /// <summary>
    /// TopOn广告位优化开关, 开启后由SNADS获取广告位ID
    /// </summary>
    public bool TopOnOptimize_SW = false;
    
    /// <summary>
    /// 判断广告是否在加载中
    /// </summary>
    /// <param name="mPlacementId"></param>
    /// <exception cref="Exception"></exception>
    public bool IsLoading(string mPlacementId)
    {
        try
        {
            JsonData jsonData = SingletonMonoManager<ATSDKManager>.Instance.GetAdStatus(mPlacementId);
            // A status that serializes to an empty string counts as not loading. Otherwise the
            // isLoading field is parsed, and any lookup or parse error propagates to the caller.
            if (string.IsNullOrEmpty(jsonData.ToJson()))
            {
                return false;
            }
            return bool.Parse(jsonData["isLoading"].ToString());
        }
        catch (System.Exception)
        {
            throw;
        }
    }


    /// <summary>
    /// 得到广告状态
    /// </summary>
    /// <param name="mPlacementId"></param>
    /// <returns></returns>
    public LitJson.JsonData GetAdStatus(string mPlacementId)
    {
        // Status is always read through ATRewardedVideo.checkAdStatus, including for the banner
        // and interstitial ids passed in by their load methods.
        return JsonMapper.ToObject(ATRewardedVideo.Instance.checkAdStatus(mPlacementId));
    }

    public const float ksTimer = 3f;
    /// <summary>
    /// The start action runs at once, then the end action runs after timeCD seconds of scaled game
    /// time.
    /// </summary>
    private IEnumerator DelayedDisplay(float timeCD, System.Action delayedActionTimeCDEnd, System.Action delayedActionTimeCDStart = null)
    {
        delayedActionTimeCDStart?.Invoke();
        yield return new WaitForSeconds(timeCD);
        delayedActionTimeCDEnd?.Invoke();
    }

    /// <summary>
    /// 初始化TopOn SDK
    /// </summary>
    public void Init()
    {
        // The flag is set before the wrappers are built, so a second call returns immediately; it
        // records that Init ran, not that any SDK call succeeded.
        if (IsInitOK)
            return;

        IsInitOK = true;

        interstitial = new interstitialScenes("YOUR_INTERSTITIAL_PLACEMENT_ID");

        nativeScenes = new nativeScenes("YOUR_NATIVE_PLACEMENT_ID");

        bannerScenes = new BannerScenes("YOUR_BANNER_PLACEMENT_ID");

        // The interstitial, native and banner loads happen only when the video wrapper invokes
        // this callback.
        vidoeScenes = new vidoeScenes("YOUR_REWARDED_VIDEO_PLACEMENT_ID", () =>
        {
            interstitial.loadInterstitialAd();
            nativeScenes.loadNative();
            bannerScenes.loadBannerAd();
        });
    }

    public static bool buttonIsNotCliock_Boll = false;

    public static Coroutine feedShow;
    /// <summary>
    /// The stored reward action runs 0.2 s later and is then cleared, so a repeated call does
    /// nothing until ShowRewardVideoAd stores a new action.
    /// </summary>
    public void ShowRewardIsAward()
    {
        StartCoroutine(DelayedDisplay(0.2f, () =>
        {
            rewardPlayEndCallBack?.Invoke();
            rewardPlayEndCallBack = null;
        }));
    }

    #region 展示激励视频

    /// <summary>
    /// 展示激励视频
    /// </summary>
    /// <param name="act">播放完成后的回调</param>
    public bool ShowRewardVideoAd(System.Action act)
    {
        // At the daily limit only a message is shown; no load is started and false is returned.
        if (!GameDataManager.Instance.GameData.IsLoadReward)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("激励视频已经达到每日观看上限!");
            return false;
        }

        if (vidoeScenes.isReady())
        {
            // The action is stored before showing so ShowRewardIsAward can find it. When no ad is
            // ready, a load is started and false is returned, so the user must tap again.
            rewardPlayEndCallBack = act;
            vidoeScenes.showVideo();
            return true;
        }
        else
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("广告正在加载，请重新点击!");
            vidoeScenes.loadVideo();
            return false;
        }
    }

    /// <summary>
    /// A return of 0 means no video was ready; in that case a load has been started.
    /// </summary>
    public double GetEcpm()
    {
        if (vidoeScenes.isReady())
        {
            return vidoeScenes.GetEcpm();
        }
        else
        {
            vidoeScenes.loadVideo();
        }
        return 0;
    }
    #endregion

    #region 展示插屏

    /// <summary>
    /// 显示插屏类型
    /// </summary>
    /// <param name="_weatherShowFeedAd"></param>
    /// <returns></returns>
    public System.Action showInterstitial(bool _weatherShowFeedAd)
    {
        // The delay is always 0, so the show is deferred through a coroutine rather than run
        // inline. When _weatherShowFeedAd is false, any close callback stored by an earlier call
        // is left in place.
        float _waitTime = 0;
        if (_weatherShowFeedAd)
        {
            interstitialCloseCallBack = () => ShowFeedAd(0);
        }

        StartCoroutine(DelayedDisplay(_waitTime, () => SingletonMonoManager<ATSDKManager>.Instance.interstitial.showInterstitialAd()));
        if (_weatherShowFeedAd)
        {
            // The caller keeps this action to remove the feed ad and banner afterwards; it is null
            // when no feed was requested.
            return () => DisFeedAd();
        }
        return null;
    }

    public void CloseInterstitial()
    {
        interstitialCloseCallBack?.Invoke();
        interstitialCloseCallBack = null;
    }

    /// <summary>
    /// The flag is true for ksTimer seconds (3 s); ShowFeedAd starts this only when the native
    /// platform is KS.
    /// </summary>
    private IEnumerator OpenFeedButton()
    {
        buttonIsNotCliock_Boll = true;
        yield return new WaitForSeconds(ksTimer);
        buttonIsNotCliock_Boll = false;
    }

    /// <summary>
    /// 展示信息流 First展示信息流的界面， 继续游戏展示信息流
    /// </summary>
    /// <param name="showPos"> 0 悬在中下方， 1 悬其他方位 </param>
    public float ShowFeedAd(int showPos = 0)
    {
        if (SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.GetAdPlatform() == (int)placement.KS)
        {
            StartCoroutine(OpenFeedButton());
        }

        float _waitTime = 0;
        // Position 1 waits for the configured feed delay. If that delay is 0, nothing is shown and
        // 0 is returned. For example, a delay of 2 shows the feed 2 s later and returns 2.
        if (showPos == 1)
        {
            _waitTime = GameDataManager.Instance.Feed_DelayedTime();
            if (_waitTime == 0)
            {
                showPos = 0;
                return 0;
            }
        }

        // The coroutine is kept in feedShow. When the delay ends, a ready native ad is shown at
        // showPos with a banner at position 0; otherwise only a banner at position 1 is shown.
        feedShow = StartCoroutine(DelayedDisplay(_waitTime, () =>
        {
            if (SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.isAdReady())
            {
                SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.showNative(showPos);
                ShowBanner(0);
            }
            else
            {
                ShowBanner(1);
            }
        }));
        return _waitTime;
    }

    /// <summary>
    /// 移除信息流
    /// </summary>
    public void DisFeedAd()
    {
        // removeBannerAd also starts a new banner load, so the next ShowBanner has an ad to show.
        SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.cleanView();
        SingletonMonoManager<ATSDKManager>.Instance.bannerScenes.removeBannerAd();
    }

    /// <summary>
    /// 展示Banner
    /// </summary>
    /// <param name="number">banner 展示的数值</param>
    public void ShowBanner(int number)
    {
        SingletonMonoManager<ATSDKManager>.Instance.bannerScenes.showBannerAd(number);
    }

    #endregion
}
