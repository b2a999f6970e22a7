/*
 * Loads and shows a self-rendered native feed ad through the AnyThink SDK, laid out as a
 * full-width panel at the bottom of the screen. loadNative resolves the placement id, installs a
 * callback listener and starts a load. showNative checks readiness through isAdReady, which starts
 * a new load when nothing is cached, then builds an ATNativeConfig from the screen size and
 * renders it. The placement id, closeId and the last rendered view in
 * ATManager.anyThinkNativeAdView are static state shared by every instance and by the listener;
 * cleanView and the close-button callback use them to remove the view. The impression callback
 * reports the view to the server and queues the next load at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;

/// <summary>
/// 原生自渲染
/// </summary>
public class nativeScenes : X1Manager
{
    /// <summary>
    /// Method name passed to GetX1Id when loadNative resolves the native placement id.
    /// </summary>
    public const string methodNmae = "getNativePlacementId";
    /// <summary>
    /// Static, so every instance and the listener's close callback use the id last set by the
    /// constructor or by any loadNative call.
    /// </summary>
    private static string mPlacementId_native_all;
    private static ATNativeCallbackListener callbackListener;
    public nativeScenes(string id)
    {
        mPlacementId_native_all = id;
    }
    /// <summary>
    /// Placement id that cleanView removes. loadNative and showNative write it, and the listener's
    /// video start and progress callbacks overwrite it with the id they report.
    /// </summary>
    public static string closeId = "";
    /// <summary>
    /// Each call installs a fresh listener. The trace_id they share is made at each impression, so
    /// the view and click reports of one shown ad share a single id.
    /// </summary>
    public void loadNative()
    {
        // Re-resolves the id on every load, passing the current one to GetX1Id. The result
        // replaces the static id used by all later checks and renders.
        mPlacementId_native_all = GetX1Id(methodNmae, X1Config.NativePlacementId, mPlacementId_native_all);
        closeId = mPlacementId_native_all;
        Debug.Log("TopOn Native----------------开始加载信息流:" + mPlacementId_native_all);

        // setListener is called before loadNativeAd, so the callbacks for this load reach the new
        // listener.
        ATNativeAd.Instance.setListener(new ATNativeCallbackListener());


        Dictionary<string, object> extra = new Dictionary<string, object>();
        //信息流广告自身属性，参考文档
        ATSize size = new ATSize(Screen.width, Screen.height);
        extra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, size);

        // The load-start event goes out before loadNativeAd. onAdLoaded sends the matching
        // load-end event, while a failed load sends none.
        TDAAManager.Event_Feed_LoadStartPost();

        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, extra);
        
    }
    /// <summary>
    /// 颜色转换
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public int ColorToInt(Color c)
    {
        // Packs the channels as RGBA into one int, with red in the top byte and each channel
        // rounded from 0..1 to 0..255. Opaque white gives 0xFFFFFFFF, which reads as -1. Any red
        // that rounds to 128 or more sets the sign bit.
        return 0 | Mathf.RoundToInt(c.r * 255) << 24 | Mathf.RoundToInt(c.g * 255) << 16 | Mathf.RoundToInt(c.b * 255) << 8 | Mathf.RoundToInt(c.a * 255);
    }
    /// <summary>
    /// 获取广告平台
    /// </summary>
    public double GetAdPlatform()
    {
        // Returns 0 when the status holds no ad info. Otherwise it returns the cached ad's
        // network_firm_id, widened to double.
        double AdPlatform = 0;
        
        var json = SingletonMonoManager<ATSDKManager>.Instance.GetAdStatus(mPlacementId_native_all);
        // GetAdStatus is queried for the current static id. An empty status or an empty adInfo
        // entry returns the default 0 early.
        if (string.IsNullOrEmpty(json.ToJson()) || string.IsNullOrEmpty(json["adInfo"].ToJson()))
        {         
             return AdPlatform;          
        }
        AdPlatform = new ATCallbackInfo(json["adInfo"].ToString()).network_firm_id;
        return AdPlatform; 
        
    }

     public bool feedIsLoading()
    {
        try
        {
            // checkAdStatus returns a JSON string, and every backslash is removed from it before
            // LitJson parses it.
            var status = ATNativeAd.Instance.checkAdStatus(mPlacementId_native_all);

            if (!string.IsNullOrEmpty(status))
            {
                var statusJson= LitJson.JsonMapper.ToObject(status.Replace("\\", ""));
                // isLoading must be present and read as a boolean string. Otherwise the parse
                // throws, and the exception is rethrown to the caller.
                var isLoading = bool.Parse(statusJson["isLoading"].ToString());
                Debug.Log("信息流正在加载   -----:" + isLoading.ToString());
                return isLoading;
            }
            else
            {
            
                Debug.Log("信息流正在加载   000-----:" + false.ToString());
                // An empty status means nothing is loading, so this returns false.
                return false;
            }
          
            
        }
        catch (Exception)
        {

            throw;
        }
    }
     /// <summary>
     /// 下拉广告
     /// </summary>
     /// <param name="showEnum"></param>
     /// <returns></returns>
    public bool showNative(int showEnum=0)
    {
        // The status string is fetched only for the log line below.
        string adStatus = ATNativeAd.Instance.checkAdStatus(mPlacementId_native_all);
        
        Debug.Log("TopOn Native----------------信息流是否缓存好了" + adStatus);
        
        // isAdReady starts a new load when nothing is cached, so a false return here already has a
        // reload in flight. The caller gets false and nothing is rendered.
        if (!isAdReady())
        {
            Debug.Log("TopOn Native----------------信息流没有加载完成重新加载 ....");

            return false;
        }

        //自渲染广告展示在全屏上
        Debug.Log("TopOn Native----------------信息流开始展示");

        
        // All sizes below derive from Screen.width and the panel height sizeY, so the layout
        // scales with the device.
        ATNativeConfig atNativeConfig = new ATNativeConfig();

        //parentProperty 用于设置 广告View 的 位置 大小 颜色 背景色 圆角等属性
        string widthColor = "#ffffff";
         string textColor = "#000000";
          var  posX = Screen.width;
          var posY = Screen.height;
         var sizeX = Screen.width;
         int sizeY = 0;
         int cornerRadius = 20;
         // posX equals sizeX, so marginX is 0 and the panel spans the full width from x 0.
         var marginX = posX - sizeX;
         int marginY = 0;


        // showEnum picks the panel height and its offset. On a 1080x1920 screen, 0 gives sizeY 806
        // at y 1114 (1114 + 806 = 1920). 1 gives 768 at y 1024, raised by a sixth of its height
        // (128 px). 2 gives 710 at y 1210.
        switch (showEnum)
        {
            case 0:
              
               sizeY = (int)(Screen.height * 0.42f);
               marginY = posY -sizeY;
                break;
            case 1:
              
                sizeY = (int)(Screen.height * 0.40f);
                marginY = posY - sizeY - sizeY / 6;
                break;

            case 2:
               
                sizeY = (int)(Screen.height * 0.37f);
                marginY = posY - sizeY;

                break;

            // Any other value leaves sizeY and marginY at 0, so the panel is built with zero
            // height at y 0.
            default:
                break;
        }
        atNativeConfig.parentProperty = new ATNativeItemProperty(position_x: marginX,
                                                                position_y: marginY,
                                                                 width: sizeX,
                                                                height: sizeY,
                                                                 backgroundColor: widthColor,
                                                                 textColor: textColor,
                                                                 cornerRadius: cornerRadius);
        //adLogoProperty 用于设置 Adlogo View 的 位置 大小 背景色
        marginX = 0;
        marginY = 0;
        // The ad logo is a tenth of the screen wide and a tenth of the panel high, for example
        // 108x80 for a 1080-wide screen and an 806-high panel.
        int itemWidth = Screen.width / 10;
        int itemHeight = sizeY / 10;
        cornerRadius = 20;
        atNativeConfig.adLogoProperty = new ATNativeItemProperty(position_x: marginX,
                                                                 position_y: marginY,
                                                                 width: itemWidth,
                                                                 height: itemHeight,
                                                                 backgroundColor: widthColor,
                                                                 textColor: textColor,
                                                                 cornerRadius: cornerRadius);

        //ctaButtonProperty 用于设置 CTAbutton View 的 位置 大小 颜色 背景色 图片背景色 圆角等属性
        marginX = 0;
        // The call-to-action button spans the full width and the bottom quarter of the panel. For
        // sizeY 806 it sits at y 604 with height 201.
        marginY = (int)(sizeY / 1.3333334f);
        itemWidth = sizeX;
        itemHeight = (int)(sizeY / 4f);

        cornerRadius = 20;
        atNativeConfig.ctaButtonProperty = new ATNativeItemProperty(position_x: marginX,
                                                                    position_y: marginY,
                                                                    width: itemWidth,
                                                                    height: itemHeight,
                                                                    backgroundColor: "#ff21bcab",
                                                                    textColor: "#ffffff",
                                                                    cornerRadius: cornerRadius);

        // descProperty 用于设置 desc text View 的 位置 大小 颜色 背景色 文字大小 圆角等属性
        marginX = (int)(sizeX / 5f);
        // The description sits right of the left fifth of the panel, in its lower middle. For a
        // 1080x806 panel that is x 216, y 403, 840 wide and 188 high.
        marginY = (int)(sizeY / 2f);
        itemWidth = (int)(sizeX / 1.2857143f);
        itemHeight = (int)(sizeY / 4.285714f);
        cornerRadius = 15;
        atNativeConfig.descProperty = new ATNativeItemProperty(position_x: marginX,
                                                               position_y: marginY,
                                                               width: itemWidth,
                                                               height: itemHeight,
                                                               backgroundColor: widthColor,
                                                               textColor: "#777777",
                                                               cornerRadius: cornerRadius);

        // mainImageProperty 用于设置 mainImage View 的 位置 大小 颜色 背景色 文字颜色 背景大小 圆角等属性
         marginX = (int)(sizeX / 5f); 
         marginY = 0;
         itemWidth = (int)(sizeX / 1.2857143f);
         // The main image shares the description's x and width and fills roughly the top half of
         // the panel. For sizeY 806 it is 389 high at y 0, ending just above the description at y
         // 403.
         itemHeight = (int)(sizeY / 2.0689654f);
         cornerRadius = 20;
        atNativeConfig.mainImageProperty = new ATNativeItemProperty(position_x: marginX,
                                                                    position_y: marginY,
                                                                    width: itemWidth,
                                                                    height: itemHeight,
                                                                    backgroundColor: widthColor,
                                                                    textColor: textColor,
                                                                    cornerRadius: cornerRadius);

        // appIconProperty 用于设置 icon View 的 位置 大小 颜色 背景色 文字颜色 背景大小 圆角等属性
        marginX = 0;
         // The app icon takes the left fifth of the panel starting at sizeY/6. For a 1080x806
         // panel it sits at y 134 in a 216x201 box.
         marginY = (int)(sizeY / 6f);
         itemWidth = (int)(sizeX / 5f);
         itemHeight = (int)(sizeY / 4f);
         cornerRadius = 20;

        atNativeConfig.appIconProperty = new ATNativeItemProperty(position_x: marginX,
                                                                  position_y: marginY,
                                                                  width: itemWidth,
                                                                  height: itemHeight,
                                                                  backgroundColor: widthColor,
                                                                  textColor: textColor,
                                                                  cornerRadius: cornerRadius);

        // titleProperty 用于设置 title text View 的 位置 大小 颜色 背景色 文字大小 圆角等属性
        marginX = 0;
        // The title uses the same 216x201 box as the icon, starting at sizeY/3, which is y 268 for
        // an 806-high panel.
        marginY = (int)(sizeY / 3f);
        itemWidth = (int)(sizeX / 5f);
        itemHeight = (int)(sizeY / 4f);
        // The dislike button step does not reset cornerRadius, so this 17 carries over to that
        // button too.
        cornerRadius = 17;
        atNativeConfig.titleProperty = new ATNativeItemProperty(position_x: marginX,
                                                                position_y: marginY,
                                                                width: itemWidth,
                                                                height: itemHeight,
                                                                backgroundColor: widthColor,
                                                                textColor: textColor,
                                                                cornerRadius: cornerRadius);

        // dislikeButtonProperty 用于设置 dislike button View 的 位置 大小 颜色 背景色 文字大小 圆角等属性
        marginX = Screen.width - 75;
        marginY = 0;
        itemWidth = 75;
        itemHeight = 75;
        atNativeConfig.dislikeButtonProperty = new ATNativeItemProperty(position_x: marginX,
                                                                        position_y: marginY,
                                                                        width: itemWidth,
                                                                        height: itemHeight,
                                                                        backgroundColor: "#00000000",
                                                                        textColor: textColor,
                                                                        cornerRadius: cornerRadius,
                                                                        autoDetected:true);
        
        ATNativeAdView atNativeAdView = new ATNativeAdView(atNativeConfig);
        // The view is kept in ATManager.anyThinkNativeAdView so cleanView and the close-button
        // callback can pass the same object to cleanAdView.
        ATManager.anyThinkNativeAdView = atNativeAdView;
        //渲染广告样式部分
        Dictionary<string, string> mLocalExtra = new Dictionary<string, string>();
        mLocalExtra.Add("AdaptiveHeight", "1");
        mLocalExtra.Add("Position", "Bottom");
        // closeId is refreshed to the id actually being rendered, so cleanView targets it.
        closeId = mPlacementId_native_all;
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, atNativeAdView);

        // True only means rendering was requested. The impression arrives later through
        // onAdImpressed.
        return true;  
    }
      /// <summary>
    /// 外部调用关闭函数
    /// </summary>
    public void cleanView()
    {
       
        Debug.Log("TopOn Native----------------关闭信息流");


        // Removes using closeId, which the video callbacks may have replaced with the id they
        // reported, together with the last view stored by showNative.
        ATNativeAd.Instance.cleanAdView(closeId, ATManager.anyThinkNativeAdView);  // 信息流清除广告
    }
    /// <summary>
    /// 是否已经加载好广告
    /// </summary>
    /// <returns></returns>
    public bool isAdReady()
    {
        bool ready = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Debug.Log("TopOn Native----------------信息流是否准备好了" + ready);
        // On a miss, a load starts through the nativeScenes instance held by ATSDKManager, not
        // through this one. The id it writes is static, so both instances end up on the same
        // placement.
        if (!ready)
        {
            SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.loadNative();
        }
        // Returns the readiness seen before that reload was started.
        return ready;
    }

    /// <summary>
    /// Receives the SDK callbacks for native ads. trace_id is static, so it survives the listener
    /// swap in loadNative.
    /// </summary>
    class ATNativeCallbackListener : ATNativeAdListener
    {
        private static string trace_id = "";
        public void onAdLoaded(string placementId)
        {
            // Sends the load-end event that pairs with the load-start in loadNative. Nothing else
            // happens on success; showNative later renders the cached ad.
            TDAAManager.Event_Feed_LoadEndPost();
            Debug.Log("TopOn Native----------------信息流加载成功" + placementId);




        }

        public void onAdLoadFail(string placementId, string code, string message)
        {

            // A failed load is only logged. The next attempt comes from a later isAdReady miss or
            // impression.
            Debug.Log("TopOn Native----------------信息流加载错误:" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
        {
            // Made anew at each impression and shared by every listener, so a click after the reload
            // below still carries its view's id and the server can match the two.
            trace_id = callbackInfo.network_placement_id + MyTool.CreateUUID();


            Debug.Log("dddddddddd +  :" + 1);
            // The numeric network id is cast to the placement enum, and the enum's name is
            // reported as the platform.
            string platform = ((placement)callbackInfo.network_firm_id).ToString();
            // The price is truncated to int, so 12.9 becomes 12.
            int ecpm = (int)callbackInfo.adsource_price;
            string adid = callbackInfo.network_placement_id.ToString();

            Debug.Log("dddddddddd +  :" + 2);
            // Reported as a view with ad type 6, the same type onAdClicked uses for clicks.
            SingletonMonoManager<HttpTool>.Instance.AdEvent(trace_id, "view", 6, platform, adid, ecpm);

            Debug.Log("dddddddddd +  :" + 3);
            // The day's feed count goes up by one for each impression callback.
            SingletonMonoManager<GameDataManager>.Instance.GameData.FeedTodayNumber++;
            TDAAManager.Event_Feed_ShowPost();

            Debug.Log("dddddddddd +  :" + 4);   
            Debug.Log("TopOn Native----------------信息流展示成功------:" + placementId + "->" + callbackInfo.toDictionary());
            // The next load starts while this ad is still on screen.
            SingletonMonoManager<ATSDKManager>.Instance.nativeScenes.loadNative();


            Debug.Log("dddddddddd +  :" + 5);
        }

        public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
        {

            // A click with no earlier impression gets a fresh id, so the click report never
            // carries an empty trace_id.
            if (trace_id == "")
            {
                trace_id = callbackInfo.network_placement_id + MyTool.CreateUUID();
            }
            string platform = ((placement)callbackInfo.network_firm_id).ToString();
            int ecpm = (int)callbackInfo.adsource_price;
            string adid = callbackInfo.network_placement_id.ToString();

            TDAAManager.Event_Feed_OnCliock();

            SingletonMonoManager<HttpTool>.Instance.AdEvent(trace_id, "click", 6, platform, adid, ecpm);
            Debug.Log("TopOn Native----------------信息流被点击:" + placementId + "->" + callbackInfo.toDictionary().ToString());



        }

        public void onAdVideoStart(string placementId)
        {
            Debug.Log("TopOn Native----------------信息流视频开始播放:" + placementId);
            // Video start and progress both overwrite closeId with the id the SDK reports, and
            // cleanView then removes that id.
            closeId = placementId;
        }

        public void onAdVideoEnd(string placementId)
        {
            Debug.Log("TopOn Native----------------信息流视频播放结束:" + placementId);
        }

        public void onAdVideoProgress(string placementId, int progress)
        {
            Debug.Log("TopOn Native----------------信息流视频播放进度" + progress + "ID:" + placementId);
            closeId = placementId;
        }


        public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("TopOn Native----------------信息流关闭按钮被点击" + placementId);
            Debug.Log("TopOn Native----------------信息流关闭");
            // Closes using the static placement id rather than closeId, along with the last stored
            // view.
            ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);


        }

   

    }
}
