using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

/// <summary>
/// Full-screen ads use the interstitial API with their own placement id, which is kept in a static
/// field.
/// </summary>
public class fullScene : X1Manager
{
    private static string mPlacementId_fullScene_all = "YOUR_FULLSCREEN_PLACEMENT_ID";
    /// <summary>
    /// Same Java method name as interstitialScenes uses, so both look up their ids the same way.
    /// </summary>
    public const string modthodName = "getInterstitialPlacementId";
    /// <summary>
    /// Tracks view and click for one show, reports them on close, and then reloads the ad.
    /// </summary>
    class FullSceneCallback : ATInterstitialAdListener
    {
        bool onCliock;
        bool isShow;

        /// <summary>
        /// 点击回调
        /// Called when an ad is clicked
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //广告被点击的回调
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            onCliock = true;
            // Sends the click straight to the Android activity, whether or not X1blocked is set.
            UnityToAndroidTool.GetActivity().Call("SNCCClick", callbackInfo.network_placement_id, callbackInfo.network_firm_id, "INTERSTITIAL");
            Debug.Log("发送了 新的平台的点击消息" + callbackInfo.network_placement_id);
        }
        /// <summary>
        /// 关闭回调
        /// Called when an ad is closed
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        //User closed interstitial ad callback
        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            // One UUID-suffixed id is shared by this close's view and click events.
            string additionalid = callbackInfo.network_placement_id + MyTool.CreateUUID();
            string platform = ((placement)callbackInfo.network_firm_id).ToString();
            int ecpm = (int)callbackInfo.adsource_price;
            string adid = callbackInfo.network_placement_id.ToString();
            if (isShow)
            {
                SingletonMonoManager<HttpTool>.Instance.AdEvent(additionalid, "view", (int)AdSource.ILIVE, platform, adid, ecpm);
                isShow = false;
            }

            if (onCliock)
            {
                SingletonMonoManager<HttpTool>.Instance.AdEvent(additionalid, "click", (int)AdSource.ILIVE, platform, adid, ecpm);
                onCliock = false;
            }
            // Reloads on every close so the next show can find an ad ready.
            SingletonMonoManager<ATSDKManager>.Instance.fullScene.loadFullSceneAd();
        }
        /// <summary>
        /// 播放结束回调
        /// Called when the video finished playing
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
        }

        /// <summary>
        /// 视频播放失败回调
        /// Called when the video failed to play
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="code"></param>
        /// <param name="message"></param>
        //广告视频播放失败的回调
        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
        }
        /// <summary>
        /// 加载成功回调
        /// Called when the ad source has been successfully loaded an ad，only for debugger
        /// </summary>
        /// <param name="placementId"></param>
        public void onInterstitialAdLoad(string placementId)
        {
            Debug.Log("Developer callback onFullSceneAdLoad :" + placementId);
        }

        /// <summary>
        /// 加载失败回调
        /// Called when the ad source failed to load the ad，only for debugger
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="code"></param>
        /// <param name="message"></param>
        //广告加载失败的回调
        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onFullSceneAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }
        /// <summary>
        /// 展示回调
        /// Called when the ad is showed
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            isShow = true;
        }

        /// <summary>
        /// 开始播放回调
        /// Called when the video started playing
        /// </summary>
        /// <param name="placementId"></param>
        /// <param name="callbackInfo"></param>
        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
        }


        /// <summary>
        /// 全屏广告展示失败的回调
        /// </summary>
        /// <param name="placementId"></param>
        public void onInterstitialAdFailedToShow(string placementId)
        {
            Debug.Log("Developer callback onFullSceneAdFailedToShow :" + placementId);
        }
    }

    public void loadFullSceneAd()
    {
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // "0" keeps this load as a plain interstitial rather than a rewarded video.
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");//Avoid background pause
        mPlacementId_fullScene_all = GetX1Id(modthodName, X1Config.FullScreenPlacementId,
      mPlacementId_fullScene_all);
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_fullScene_all, localExtra);
    }

    public bool isReady()
    {
        bool result = ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_fullScene_all);
        Debug.Log("Developer isReady fullScene...." + result.ToString());
        return result;
    }

    // 全屏广告需调用方在指定的时机触发展示
    public bool showFullSceneAd()
    {
        if (isReady())
        {
            ATInterstitialAd.Instance.setListener(new FullSceneCallback());
            // A new listener per show resets the view and click flags.
            ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_fullScene_all);
            return true;
        }
        else
        {
            // When nothing is ready, starts a load and returns false, so the caller has to try
            // again later.
            loadFullSceneAd();
            Debug.Log("Developer 全屏没有加载完成 ....");
            return false;
        }
    }
}
