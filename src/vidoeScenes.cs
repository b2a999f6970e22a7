/*
 * Preloads and plays rewarded videos through the AnyThink SDK, and turns a finished play into a
 * reward record and server reports. The constructor stores the placement id and an optional
 * one-shot callback, then starts loadVideo at once. loadVideo does nothing when the daily reward
 * flag is off or a load is already running. Otherwise it makes a new trace_id, installs a fresh
 * listener and hands the SDK the trace_id and user fields as server-side extra data. The listener
 * fires the one-shot callback on the next load result, success or failure. On close it grants the
 * reward only if playback ended or a reward callback arrived, then reports the view and any click
 * and loads the next video.
 */
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;
using LitJson;
using System;
using System.Collections.Generic;
public class vidoeScenes : X1Manager
{
    /// <summary>
    /// Method name passed to GetX1Id when loadVideo re-resolves the placement id.
    /// </summary>
    public const string methodNmae = "getRewardVideoPlacementId";
    /// <summary>
    /// Static, so the static GetEcpm and the listener read the id resolved by the last loadVideo.
    /// </summary>
    public static string mPlacementId;
    /// <summary>
    /// Created in loadVideo and sent as trans_uuid. The listener reads it from the instance held by
    /// ATSDKManager.
    /// </summary>
    public string trace_id;

    /// <summary>
    /// One-shot callback that InitElseAd fires and then clears on the next load result.
    /// </summary>
    public static Action callBackLoadAd;
    public vidoeScenes(string id, Action _callBackLoad)
    {
        mPlacementId = id;
        // A null argument keeps any callback still pending from an earlier construction.
        if (_callBackLoad != null)
        {
            callBackLoadAd = _callBackLoad;
        }

        // Loading starts inside the constructor, so the checks in loadVideo apply from the very
        // first call.
        loadVideo();
    }

   
    /// <summary>
    /// 视频预加载
    /// </summary>
    public void loadVideo()
    {
        Debug.Log("是否已达每日上限 :" + (!SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward).ToString());
        // When IsLoadReward is false, the method returns before any listener, trace_id or load is
        // created. The log above prints the negation of this flag.
        if (!SingletonMonoManager<GameDataManager>.Instance.GameData.IsLoadReward)
        {
            return;
        }
        bool isLoading = SingletonMonoManager<ATSDKManager>.Instance.IsLoading(mPlacementId);
        Debug.Log(string.Format("TopOn Rewarded----------------ID :{0}是否正在加载 :{1}", mPlacementId, isLoading));
        // Skipping while a load runs leaves trace_id unchanged, so the trans_uuid sent with that
        // load matches the id used when its reward is closed.
        if (isLoading)
        {
            return;
        }

        // The id is re-resolved before trace_id is built, so the trace_id prefix is the id
        // actually loaded.
        mPlacementId = GetX1Id(methodNmae, X1Config.Call_backRewardVideoPlacementId, mPlacementId);
    
        trace_id = mPlacementId + MyTool.CreateUUID();
        // Each load gets a new listener object, so its isGetRew and onCliock flags start false.
        ATRewardedVideo.Instance.setListener(new ATCallbackListener());

        Dictionary<string, string> extra = new Dictionary<string, string>();
        extra.Add("UserId", GameDataManager.WXData.TOKEN);         //服务方userId标识广告接收的奖励 用于s2s服务端回调
        // The channel is set to the user's group before the load, alongside the group field in the
        // extra data.
        ATSDKAPI.setChannel(SingletonMonoManager<GameDataManager>.Instance.UserData.GROUP);
        LitJson.JsonData appSSVJson = new LitJson.JsonData
        {
            ["trans_uuid"] = trace_id,
            ["appver"] = UnityConfig.version,
            ["aid"] = SingletonMonoManager<GameDataManager>.Instance.UserData.AID,
            ["group"] = SingletonMonoManager<GameDataManager>.Instance.UserData.GROUP,
            ["promotion"] = SingletonMonoManager<GameDataManager>.Instance.UserData.ISPromotion,
            ["wechat_binded"] = SingletonMonoManager<GameDataManager>.Instance.UserData.WechatBinded
        };

        // The JSON is serialized to one string because the extra dictionary holds only strings.
        string s2s_uet_data = appSSVJson.ToJson();
        extra.Add("UserExtraData", s2s_uet_data);
        Debug.Log("TopOn Rewarded----------------开始加载激励视频的广告ID是 :" + mPlacementId + "USER_EXTRA_DATA :" + s2s_uet_data);
        TDAAManager.Event_Reward_LoadStartPost();
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId, extra);
       
    }

    /// <summary>
    /// 视频播放
    /// </summary>
    /// <returns></returns>
    public bool showVideo()
    {
        // GetEcpm is called here only for the log.
        Debug.Log(string.Format("TopOn Rewarded----------------ID :{0}   Ecpm :{1}", mPlacementId, GetEcpm()));

        Debug.Log("TopOn Rewarded----------------开始展示激励视频");
        // Shows without checking readiness, and returns true whether or not an ad was cached.
        ATRewardedVideo.Instance.showAd(mPlacementId);

        return true;
    
    }

    public static int GetEcpm()
    {

        var json = SingletonMonoManager<ATSDKManager>.Instance.GetAdStatus(mPlacementId);
        // Returns 0 when there is no status or no adInfo. Otherwise Convert.ToInt32 rounds the
        // price to the nearest integer with ties to even: 12.5 gives 12 and 13.5 gives 14.
        if (string.IsNullOrEmpty(json.ToJson()) || string.IsNullOrEmpty(json["adInfo"].ToJson()))
        {
            return 0;
        }
        return Convert.ToInt32(new ATCallbackInfo(json["adInfo"].ToString()).adsource_price);
    }

    public bool IsLoading()
    {
        var json = SingletonMonoManager<ATSDKManager>.Instance.GetAdStatus(mPlacementId);
        // An empty status counts as not loading. Otherwise isLoading must parse as a boolean, or
        // bool.Parse throws.
        if (string.IsNullOrEmpty(json.ToJson()))
        {
            return false;
        }
        else
        {
            return bool.Parse(json["isLoading"].ToString());
        }
     
    }

    /// <summary>
    /// 视频情况  是否准备好
    /// </summary>
    /// <returns></returns>
    public bool isReady()
    {
        bool ready = ATRewardedVideo.Instance.hasAdReady(mPlacementId);
        Debug.Log("TopOn Rewarded----------------激励视频是否准备好了 :" + ready);

        // The status is fetched only for logging; the return value is hasAdReady alone.
        string adStatus = ATRewardedVideo.Instance.checkAdStatus(mPlacementId);

        Debug.Log("TopOn Rewarded----------------激励视频是否缓存好了 :" + adStatus);

        return ready;
    }
    public class ATCallbackListener : ATRewardedVideoListener
    {
        /// <summary>
        /// Set by onReward or by the end of playback. The close callback checks it to decide
        /// whether the play earns a reward.
        /// </summary>
        private bool isGetRew;
        /// <summary>
        /// Holds a click until the close callback, which reports it after the view.
        /// </summary>
        private bool onCliock;
        public void onRewardedVideoAdLoaded(String placementId)
        {
           
            // Fires any pending one-shot callback before the rest of the load handling.
            InitElseAd();
            int Ecpm = GetEcpm();
            // FristEcpm is recorded only while it is still 0. It is uploaded only if the user
            // already holds LngotMoney or RedPageMoney.
            if (SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm == 0)
            {
                SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm = Ecpm;

                if (SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney > 0 || SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney > 0)
                {
                    SingletonMonoManager<HttpTool>.Instance.UpFristEcpm(Ecpm, null);
                }
            }



            TDAAManager.Event_Reward_LoadEndPost();
            Debug.Log("TopOn Rewarded CallBack----------------激励视频加载完成 ID是 :" + placementId);
            string adStatus = ATRewardedVideo.Instance.checkAdStatus(mPlacementId);
            Debug.Log("TopOn Rewarded CallBack----------------缓存成功ID是 :" + adStatus);
        }

        public void onRewardedVideoAdLoadFail(String placementId, String code, String message)
        {
            // A failed load also releases the pending callback, so that callback does not wait for
            // a success.
            InitElseAd();
            TDAAManager.Event_Reward_LoadErrorPost();
            Debug.Log("TopOn Rewarded CallBack----------------加载错误 ID:" + placementId + ",code" + code + ",message" + message);
        }
        public void onRewardedVideoAdPlayStart(String placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            TDAAManager.Event_Reward_ShowPost();

            // The show is reported to the X1Manager singleton at play start, separately from the
            // server view report sent on close.
            SingletonManager<X1Manager>.Instance.X1_ShowReported(callbackInfo, X1AdvertisingType.REWARD_VIDEO);
            Debug.Log(string.Format("TopOn Rewarded CallBack ----------------视频开始播放 ID:{0}  广告平台是 :{1}  ecpm : {2} 广告位ID是 :{3} ", placementId, ((placement)callbackInfo.network_firm_id).ToString(), callbackInfo.adsource_price, callbackInfo.network_placement_id));
        }
        public void onRewardedVideoAdPlayEnd(String placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            TDAAManager.Event_Reward_PlayCompletePost();



            Debug.Log("TopOn Rewarded CallBack----------------视频播放结束 :" + callbackInfo.toDictionary());

            // Reaching the end of playback counts as earned, even if onReward never arrives.
            isGetRew = true;
        }
        public void onRewardedVideoAdPlayFail(String placementId, String code, String message)
        {
            Debug.Log("TopOn Rewarded CallBack----------------视频播放错误 code:" + code + ",message" + message);
        }
          public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            // If neither flag is set, the close only shows the skip message and returns. This path
            // sends no reports, grants no reward and starts no new load.
            if (!isGetRew)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("跳过广告后无法领取奖励!");
                return;
            }

            // The SDK's isReward flag is only logged; the decision above used isGetRew.
            Debug.Log(string.Format("TopOn Rewarded CallBack----------------激励视频关闭isReward:{0} -->{1}", isReward, callbackInfo.toDictionary()));
            string platform = ((placement)callbackInfo.network_firm_id).ToString();
            string goods_Id = "def";
            // Rounds the same way as GetEcpm, and fills FristEcpm here if the load callback left
            // it at 0.
            int ecpm = Convert.ToInt32(callbackInfo.adsource_price);
            string adid = callbackInfo.network_placement_id.ToString();
            if (SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm == 0)
            {
                SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm = ecpm;
            }


            // The reward record's id joins the network placement id with the current trace_id. The
            // record and the reports below read trace_id before loadVideo at the end replaces it.
            SingletonMonoManager<GameDataManager>.Instance.award_RewardData = new RewardAward(callbackInfo.network_placement_id + SingletonMonoManager<ATSDKManager>.Instance.vidoeScenes.trace_id, platform, goods_Id, ecpm, adid);


            Debug.Log("TopOn Rewarded CallBack----------------WEB上报广告展示成功");
            // The view is reported with ad type 1. A click seen during this play follows as a
            // separate report, and then its flag is cleared.
            SingletonMonoManager<HttpTool>.Instance.AdEvent(SingletonMonoManager<ATSDKManager>.Instance.vidoeScenes.trace_id, "view", 1, platform, adid, ecpm);
            if (onCliock)
            {
                Debug.Log("TopOn Rewarded CallBack----------------WEB上报广告被点击");
                SingletonMonoManager<HttpTool>.Instance.AdEvent(SingletonMonoManager<ATSDKManager>.Instance.vidoeScenes.trace_id, "click", 1, platform, adid, ecpm);
                onCliock = false;
            }


            // Flags are cleared before the task count, UI refresh and reward handling, and the
            // next video loads last.
            isGetRew = false;
            SingletonMonoManager<GameDataManager>.Instance.Task_AddCompleteNum(0);
            SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.TaskPage);
            SingletonMonoManager<ATSDKManager>.Instance.ShowRewardIsAward();
            SingletonMonoManager<ATSDKManager>.Instance.vidoeScenes.loadVideo();
        }

  

        public void onRewardedVideoAdPlayClicked(String placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            // Only sets the flag and sends the X1Manager click report; the server click report
            // waits for the close.
            onCliock = true;
            TDAAManager.Event_Reward_OnCliockPost();
            SingletonManager<X1Manager>.Instance.X1_CliockReported(callbackInfo, X1AdvertisingType.REWARD_VIDEO);
            Debug.Log("TopOn Rewarded CallBack----------------激励视频被点击 ");
        }
        public void onReward(String placementId, AnyThinkAds.Api.ATCallbackInfo callbackInfo)
        {
            Debug.Log("TopOn Rewarded CallBack----------------成功发放奖励" );
            isGetRew = true;

        }
     
    }

    #region 组合式初始化 和 针对特殊的调用


    public static void InitElseAd()
    {
        // Runs the callback and then clears it, so each assigned callback runs at most once.
        if (callBackLoadAd != null)
        {
            callBackLoadAd();
            callBackLoadAd = null;
        }
    }


    #endregion 
}
