using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

/// <summary>
/// The placement id is static, so every instance shares it and the last constructor call wins.
/// </summary>
public class interstitialScenes : X1Manager
{
    //广告变量
    private static string mPlacementId_interstitial_all;
    public const string methodNmae = "getInterstitialPlacementId";
    
    public interstitialScenes(string id)
    {
        mPlacementId_interstitial_all = id;
    }

    /// <summary>
    /// Reports load, show, click and close to analytics; on close or a failed show it hands control
    /// back to ATSDKManager and reloads.
    /// </summary>
    class InterstitalCallback : ATInterstitialAdListener
    {
        bool onCliock;
        bool isShow;
        /// <summary>
        /// 加载成功回调
        /// Called when the ad source has been successfully loaded an ad
        /// </summary>
        /// <param name="placementId"></param>
        public void onInterstitialAdLoad(string placementId)
        {
            TDAAManager.Event_Interstitial_LoadEndPost();
            Debug.Log("TopOn interstitial----------------插屏成功加载 :" + placementId);
        }
        /// <summary>
        /// 加载失败回调
        /// Called when the ad source failed to load the ad
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="code"></param>
        /// <param name="message"></param>
        //广告加载失败的回调
        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("TopOn interstitial----------------插屏加载错误 :" + placementId + "--code:" + code + "--msg:" + message);
        }
        /// <summary>
        /// 展示回调
        /// Called interstitial ad is showed
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            TDAAManager.Event_Interstitial_ShowPost();
            isShow = true;
            Debug.Log("TopOn interstitial----------------展示成功 " + placementId + "->" + callbackInfo.toDictionary().ToString());
            // The X1 show report is a no-op unless X1blocked is set.
            SingletonManager<X1Manager>.Instance.X1_ShowReported(callbackInfo, X1AdvertisingType.INTERSTITIAL);

        }

        /// <summary>
        /// 展示失败回调
        /// </summary>
        /// <param name="placementId"></param>
        //广告展示失败的回调
        public void onInterstitialAdFailedToShow(string placementId)
        {
            Debug.Log("TopOn interstitial----------------插屏展示错误:" + placementId);
            SingletonMonoManager<ATSDKManager>.Instance.CloseInterstitial();
            SingletonMonoManager<ATSDKManager>.Instance.interstitial.loadInterstitialAd();
        }

        /// <summary>
        /// 关闭回调
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //广告播放完成关闭的回调
        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            TDAAManager.Event_Interstitial_ClosePost();
            string additionalid = callbackInfo.network_placement_id + MyTool.CreateUUID();
            string platform = ((placement)callbackInfo.network_firm_id).ToString();
            int ecpm = (int)callbackInfo.adsource_price;
            string adid = callbackInfo.network_placement_id.ToString();
            if (isShow)
            {
                SingletonMonoManager<HttpTool>.Instance.AdEvent(
                    additionalid, "view", (int)AdSource.INTERSTITIAL, platform, adid, ecpm);
                isShow = false;
            }

            if (onCliock)
            {
                SingletonMonoManager<HttpTool>.Instance.AdEvent(
                    additionalid, "click", (int)AdSource.INTERSTITIAL, platform, adid, ecpm);
                onCliock = false;
            }
            // Runs the pending feed callback before the reload, so the feed appears as soon as the
            // interstitial closes.
            SingletonMonoManager<ATSDKManager>.Instance.CloseInterstitial();

            Debug.Log("TopOn interstitial----------------插屏关闭 :" + placementId + ":" + callbackInfo.ToString());
            // Reloads after each close; loadInterstitialAd returns early if a load is already in
            // flight.
            SingletonMonoManager<ATSDKManager>.Instance.interstitial.loadInterstitialAd();
        }

        /// <summary>
        /// 点击回调
        /// Called when an ad is clicked
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //广告被点击的回调
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            TDAAManager.Event_Interstitial_OnCliockPost();
            onCliock = true;
            SingletonManager<X1Manager>.Instance.X1_CliockReported(callbackInfo, X1AdvertisingType.INTERSTITIAL);
            Debug.Log("TopOn interstitial----------------插屏被点击! ID: " + placementId + ":" + callbackInfo.ToString());
        }

        /// <summary>
        /// 播放开始回调
        /// Called when the video started playing
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //可忽略
        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("TopOn interstitial----------------插屏视频开始播放 :" + placementId + "->" + callbackInfo.toDictionary().ToString());
        }

        /// <summary>
        /// 播放结束回调
        /// Called when the video finished playing
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //可忽略
        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("TopOn interstitial----------------插屏视频播放结束 :" + placementId + "->" + callbackInfo.ToString());

        }

        /// <summary>
        /// 视频播放失败回调
        /// Called when the video failed to play
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="code"></param>
        /// <param name="message"></param>
        //可忽略
        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Debug.Log("TopOn interstitial----------------插屏视频播放错误 :" + placementId + "--code:" + code + "--msg:" + message);

        }
    }

    public void loadInterstitialAd()
    {
        // Avoids stacking a second load while one is pending.
        if (SingletonMonoManager<ATSDKManager>.Instance.IsLoading(mPlacementId_interstitial_all))
        {
            return;
        }
        TDAAManager.Event_Interstitial_LoadStartPost();
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // "0" keeps this load as a plain interstitial rather than a rewarded video.
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");
        // The id may be replaced here, and the new value persists for isReady and later shows.
        mPlacementId_interstitial_all = GetX1Id(methodNmae, X1Config.InterstitialPlacementId,
            mPlacementId_interstitial_all);
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all, localExtra);
        Debug.Log("TopOn interstitial----------------开始加载插屏ID :" + mPlacementId_interstitial_all);
    }


    /// <summary>
    /// 插屏是否准备好了
    /// </summary>
    /// <returns></returns>
    public bool isReady()
    {
        bool result = ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_interstitial_all);
        Debug.Log("TopOn interstitial----------------插屏是否准备好了 :" + result.ToString());
        // The status JSON is only logged; the readiness result comes from hasInterstitialAdReady.
        string jsonstr = ATInterstitialAd.Instance.checkAdStatus(mPlacementId_interstitial_all);
        Debug.Log("TopOn interstitial----------------插屏是否缓存好了 :" + jsonstr.ToString());
        return result;
    }

    /// <summary>
    /// 展示插屏
    /// </summary>

    public bool showInterstitialAd()
    {
        if (isReady())
        {
            // A new listener for each show resets its view and click flags.
            ATInterstitialAd.Instance.setListener(new InterstitalCallback());
            ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_all);
            Debug.Log("TopOn interstitial----------------插屏准备好了开始展示!");
            return true;
        }
        else
        {
            loadInterstitialAd();
            Debug.Log("TopOn interstitial----------------插屏没有准备好重新开始加载");
            // Still runs the close callback when nothing is ready, so a feed queued with the
            // interstitial shows anyway.
            SingletonMonoManager<ATSDKManager>.Instance.CloseInterstitial();
            return false;
        }
    }
}
