// Stand-in for the TopOn ad SDK (AnyThinkAds): a plain ad service. A load completes on a later frame with the
// loaded callback; a shown ad plays its callbacks over the following frames. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATInterstitialAdListener
    {
        void onInterstitialAdLoad(string placementId);
        void onInterstitialAdLoadFail(string placementId, string code, string message);
        void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToShow(string placementId);
        void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message);
    }

    public interface ATNativeAdListener
    {
        void onAdLoaded(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
        void onAdImpressed(string placementId, ATCallbackInfo callbackInfo);
        void onAdClicked(string placementId, ATCallbackInfo callbackInfo);
        void onAdVideoStart(string placementId);
        void onAdVideoEnd(string placementId);
        void onAdVideoProgress(string placementId, int progress);
        void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo);
    }

    public interface ATBannerAdListener
    {
        void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo);
        void onAdAutoRefreshFail(string placementId, string code, string message);
        void onAdClick(string placementId, ATCallbackInfo callbackInfo);
        void onAdClose(string placementId);
        void onAdImpress(string placementId, ATCallbackInfo callbackInfo);
        void onAdLoad(string placementId);
        void onAdLoadFail(string placementId, string code, string message);
        void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo);
    }

    /// <summary>What an ad callback tells of the ad shown: its network, price and ids.</summary>
    public class ATCallbackInfo
    {
        public int network_firm_id;
        public double adsource_price;
        public string network_placement_id = "";
        public string adunit_id = "";

        public ATCallbackInfo(string callbackJson)
        {
            if (string.IsNullOrEmpty(callbackJson)) return;
            JsonElement json = JsonDocument.Parse(callbackJson).RootElement;
            network_firm_id = json.GetProperty("network_firm_id").GetInt32();
            adsource_price = json.GetProperty("adsource_price").GetDouble();
            network_placement_id = json.GetProperty("network_placement_id").GetString();
            adunit_id = json.GetProperty("adunit_id").GetString();
        }

        public Dictionary<string, object> toDictionary() => new Dictionary<string, object>
        {
            ["network_firm_id"] = network_firm_id,
            ["adsource_price"] = adsource_price,
            ["network_placement_id"] = network_placement_id,
            ["adunit_id"] = adunit_id,
        };
    }

    /// <summary>The state of every placement, whatever its ad type, and the callbacks due on later frames.</summary>
    internal static class AdService
    {
        /// <summary>Every ad comes from one network (firm 15) at an eCPM of 100.</summary>
        const int firmId = 15;
        const double price = 100;

        static Dictionary<string, (bool loading, bool ready)> slots = new Dictionary<string, (bool, bool)>();
        static List<Action> due = new List<Action>();

        static string InfoJson(string id) => JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["network_firm_id"] = firmId,
            ["adsource_price"] = price,
            ["network_placement_id"] = "standin-" + id,
            ["adunit_id"] = id,
        });

        internal static void Reset()
        {
            slots.Clear();
            due.Clear();
        }

        internal static ATCallbackInfo Info(string id) => new ATCallbackInfo(InfoJson(id));

        internal static bool Ready(string id) => slots.TryGetValue(id, out var s) && s.ready;

        internal static string Status(string id)
        {
            slots.TryGetValue(id, out var s);
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["isLoading"] = s.loading,
                ["isReady"] = s.ready,
                ["adInfo"] = s.ready ? InfoJson(id) : "",
            });
        }

        /// <summary>
        /// A load in this stub always succeeds on the next frame, while the SDK loads over the
        /// network and can report a load failure instead.
        /// </summary>
        internal static void Load(string id, Action loaded)
        {
            if (Ready(id)) return;
            slots[id] = (true, false);
            Later(() =>
            {
                slots[id] = (false, true);
                loaded();
            });
        }

        /// <summary>Takes the ready ad of a placement for showing; false when there is none.</summary>
        internal static bool Take(string id)
        {
            if (!Ready(id)) return false;
            slots[id] = (false, false);
            return true;
        }

        /// <summary>Runs each step on a frame of its own, starting with the next.</summary>
        internal static void Later(params Action[] steps)
        {
            if (steps.Length == 0) return;
            due.Add(() =>
            {
                steps[0]();
                Later(steps.Skip(1).ToArray());
            });
            if (!Runtime.frameUpdates.Contains(Update)) Runtime.frameUpdates.Add(Update);
        }

        static void Update()
        {
            List<Action> now = due;
            due = new List<Action>();
            now.ForEach(step => step());
        }
    }

    public class ATRewardedVideo
    {
        private static ATRewardedVideo instance;
        public static ATRewardedVideo Instance => instance ?? (instance = new ATRewardedVideo());

        private ATRewardedVideoListener listener;

        /// <summary>For tests: the next shown video is closed before its end, without a reward.</summary>
        public bool skipNextVideo;

        /// <summary>For tests: the next shown video is clicked while it plays, before it closes.</summary>
        public bool clickNextVideo;

        public void setListener(ATRewardedVideoListener listener) => this.listener = listener;

        /// <summary>
        /// The extra dictionary is ignored in this stub.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra) =>
            AdService.Load(placementId, () => listener?.onRewardedVideoAdLoaded(placementId));

        public bool hasAdReady(string placementId) => AdService.Ready(placementId);

        public string checkAdStatus(string placementId) => AdService.Status(placementId);

        public void showAd(string placementId)
        {
            ATRewardedVideoListener l = listener;
            ATCallbackInfo info = AdService.Info(placementId);
            if (!AdService.Take(placementId))
            {
                AdService.Later(() => l?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready"));
                return;
            }
            bool watched = !skipNextVideo;
            bool clicked = clickNextVideo;
            skipNextVideo = false;
            clickNextVideo = false;
            AdService.Later(
                () => l?.onRewardedVideoAdPlayStart(placementId, info),
                () =>
                {
                    if (clicked) l?.onRewardedVideoAdPlayClicked(placementId, info);
                    if (!watched) return;
                    l?.onRewardedVideoAdPlayEnd(placementId, info);
                    l?.onReward(placementId, info);
                },
                () => l?.onRewardedVideoAdPlayClosed(placementId, watched, info));
        }
    }

    public class ATInterstitialAd
    {
        private static ATInterstitialAd instance;
        public static ATInterstitialAd Instance => instance ?? (instance = new ATInterstitialAd());

        private ATInterstitialAdListener listener;

        /// <summary>For tests: the next show fails after it was asked for, and its ad is gone.</summary>
        public bool failNextShow;

        public void setListener(ATInterstitialAdListener listener) => this.listener = listener;

        public void loadInterstitialAd(string placementId, Dictionary<string, object> extra) =>
            AdService.Load(placementId, () => listener?.onInterstitialAdLoad(placementId));

        public bool hasInterstitialAdReady(string placementId) => AdService.Ready(placementId);

        public string checkAdStatus(string placementId) => AdService.Status(placementId);

        public void showInterstitialAd(string placementId)
        {
            ATInterstitialAdListener l = listener;
            ATCallbackInfo info = AdService.Info(placementId);
            if (!AdService.Take(placementId)) return;
            if (failNextShow)
            {
                failNextShow = false;
                AdService.Later(() => l?.onInterstitialAdFailedToShow(placementId));
                return;
            }
            AdService.Later(() => l?.onInterstitialAdShow(placementId, info), () => l?.onInterstitialAdClose(placementId, info));
        }
    }

    public class ATNativeAd
    {
        private static ATNativeAd instance;
        public static ATNativeAd Instance => instance ?? (instance = new ATNativeAd());

        private ATNativeAdListener listener;

        /// <summary>For tests: the next rendered ad is clicked after its impression.</summary>
        public bool clickNextAd;

        public void setListener(ATNativeAdListener listener) => this.listener = listener;

        public void loadNativeAd(string placementId, Dictionary<string, object> extra) =>
            AdService.Load(placementId, () => listener?.onAdLoaded(placementId));

        public bool hasAdReady(string placementId) => AdService.Ready(placementId);

        public string checkAdStatus(string placementId) => AdService.Status(placementId);

        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            ATNativeAdListener l = listener;
            ATCallbackInfo info = AdService.Info(placementId);
            bool clicked = clickNextAd;
            clickNextAd = false;
            // The SDK holds one native listener: a later click goes to the listener set by then.
            if (AdService.Take(placementId))
                AdService.Later(() => l?.onAdImpressed(placementId, info), () => { if (clicked) listener?.onAdClicked(placementId, info); });
        }

        /// <summary>
        /// The body is empty here, while the SDK removes the native ad's view.
        /// </summary>
        public void cleanAdView(string placementId, ATNativeAdView view) { }
    }

    public class ATBannerAd
    {
        private static ATBannerAd instance;
        public static ATBannerAd Instance => instance ?? (instance = new ATBannerAd());

        private ATBannerAdListener listener;

        public void setListener(ATBannerAdListener listener) => this.listener = listener;

        /// <summary>
        /// The extra, where the SDK reads the banner size, is ignored in this stub.
        /// </summary>
        public void loadBannerAd(string placementId, Dictionary<string, object> extra) =>
            AdService.Load(placementId, () => listener?.onAdLoad(placementId));

        public string checkAdStatus(string placementId) => AdService.Status(placementId);

        /// <summary>
        /// The rect is ignored here, while the SDK places the banner within it.
        /// </summary>
        public void showBannerAd(string placementId, ATRect rect) => showBannerAd(placementId);

        public void showBannerAd(string placementId)
        {
            ATBannerAdListener l = listener;
            ATCallbackInfo info = AdService.Info(placementId);
            // In this stub this only sends one impression callback, and only for a loaded
            // placement.
            if (AdService.Ready(placementId)) AdService.Later(() => l?.onAdImpress(placementId, info));
        }

        /// <summary>
        /// The body is empty here, while the SDK hides the shown banner.
        /// </summary>
        public void hideBannerAd(string placementId) { }

        /// <summary>
        /// Here this only drops the placement's loaded ad, while the SDK removes the banner itself.
        /// </summary>
        public void cleanBannerAd(string placementId) => AdService.Take(placementId);
    }

    public static class ATSDKAPI
    {
        /// <summary>
        /// The body is empty here, while the SDK records the channel for its reporting.
        /// </summary>
        public static void setChannel(string channel) { }
    }

    public static class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    public static class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
    }

    public class ATSize
    {
        public int width, height;
        public bool usesPixel;

        public ATSize(int width, int height, bool usesPixel = false)
        {
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATRect
    {
        public int x, y, width, height;
        public bool usesPixel;

        public ATRect(int x, int y, int width, int height, bool usesPixel = false)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATNativeItemProperty
    {
        public int x, y, width, height, cornerRadius;
        public string backgroundColor, textColor;
        public bool autoDetected;

        public ATNativeItemProperty(int position_x, int position_y, int width, int height, string backgroundColor, string textColor, int cornerRadius, bool autoDetected = false)
        {
            x = position_x;
            y = position_y;
            this.width = width;
            this.height = height;
            this.backgroundColor = backgroundColor;
            this.textColor = textColor;
            this.cornerRadius = cornerRadius;
            this.autoDetected = autoDetected;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty, adLogoProperty, ctaButtonProperty, descProperty,
            mainImageProperty, appIconProperty, titleProperty, dislikeButtonProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeConfig config;

        public ATNativeAdView(ATNativeConfig config) { this.config = config; }
    }
}

namespace AnyThinkAds.Demo
{
    using AnyThinkAds.Api;

    public static class ATManager
    {
        public static ATNativeAdView anyThinkNativeAdView;
    }
}
