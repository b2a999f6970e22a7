/*
 * Base class of the ad wrappers, and also usable as a singleton through SingletonManager. When
 * X1blocked is true, GetX1Id asks the Java class com.sntech.ads.SNADS for a placement id, and the
 * show and click reports call into a Java helper object. When X1blocked is false, ids pass through
 * unchanged and the reports do nothing. X1blocked is an instance field, so each wrapper's own
 * value controls its id lookup, while the interstitial listener reports through the singleton's
 * value.
 */
using AnyThinkAds.Api;
using LitJson;
using UnityEngine;


public class X1Manager : SingletonManager< X1Manager>
{
    AndroidJavaObject x1_Android;
    /// <summary>
    /// The Java object is created on first use and reused for later calls on the same instance.
    /// </summary>
    public AndroidJavaObject X1Android { get { if (x1_Android == null) { x1_Android = new AndroidJavaObject("com.Unity.Tool.X1Manager"); return x1_Android; } else { return x1_Android; }} }

    public bool X1blocked = false;


    /// <summary>
    /// 获取广告Id
    /// </summary>
    public string GetX1Id(string methodNmae, int x1ID, string toponID)
    {
        string _id = toponID;

        if (X1blocked)
        {
            AndroidJavaObject androidJavaObject = new AndroidJavaObject("com.sntech.ads.SNADS");
            // The returned string replaces the TopOn id as-is, with no check for null or empty.
            _id = androidJavaObject.CallStatic<string>(methodNmae, new object[] { x1ID });
            Debug.Log("SNMediation" + methodNmae + "获取id" + _id);
        }


        return _id;
    }

    /// <summary>
    /// x1上报展示
    /// </summary>
    /// <param name="callbackInfo"></param>
    /// <param name="type"></param>
    public void X1_ShowReported(ATCallbackInfo callbackInfo, X1AdvertisingType type)
    {
        if (X1blocked)
        {
            Debug.Log("X1展示成功上报   : 广告ID是 :" + callbackInfo.network_placement_id);
            // Two reports per show: a typed SNCCShow, then SNCCTopOnShow carrying the network, type,
            // unit, placement and price.
            X1Android.Call("SNCCShow", callbackInfo.network_placement_id, callbackInfo.network_firm_id, type.ToString());
            //TopOn的广告ID，渠道ID，广告代码位ID，TopOn的广告位ID，展示价格
            X1Android.Call("SNCCTopOnShow", callbackInfo.network_firm_id, type.ToString(), callbackInfo.adunit_id, callbackInfo.network_placement_id, callbackInfo.adsource_price);
            Debug.Log(string.Format("X1展示成功上报   : 广告类型是:{0}  广告ID是 :", type) + callbackInfo.network_placement_id);
        }
    }

    /// <summary>
    /// X1上报激励视频点击
    /// </summary>
    /// <param name="callbackInfo"></param>
    /// <param name="type"></param>
    public void X1_CliockReported(ATCallbackInfo callbackInfo, X1AdvertisingType type)
    {
        if (X1blocked)
        {
            // Only one report is sent per click, unlike the two sent per show.
            X1Android.Call("SNCCClick", callbackInfo.network_placement_id, callbackInfo.network_firm_id, type.ToString());
            Debug.Log(string.Format("X1点击广告成功上报   :  广告类型是:{0}    广告ID是 :", type) + callbackInfo.network_placement_id);
        }
    }
}
