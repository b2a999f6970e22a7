/*
 * Wraps one TopOn banner placement. loadBannerAd skips the request while the placement is already
 * loading, may replace the stored id through GetX1Id, and asks for a banner the full screen width
 * and a tenth of its height. showBannerAd places the banner at a chosen vertical position and
 * installs a fresh BannerCallback on each show. removeBannerAd clears the banner and reloads it.
 * BannerCallback records impression and click flags and sends them as view and click events when
 * the close button is tapped.
 */
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;

public class BannerScenes : X1Manager
{
    //广告变量
    public string mPlacementId_banner_all;

    /// <summary>
    /// Method name used for the SNADS lookup in GetX1Id when X1blocked is set.
    /// </summary>
    public const string modethodName = "getBannerPlacementId";
    public BannerScenes(string ID)
    {
        mPlacementId_banner_all = ID;
    }

    private BannerCallback bannerCallback;
    public void loadBannerAd()
    {
        if (SingletonMonoManager<ATSDKManager>.Instance.IsLoading(mPlacementId_banner_all))
        {
            return;
        }
        TDAAManager.Event_Bannerad_LoadStartPost();
        // The possibly replaced id is stored, so later show, hide and remove calls use the same
        // placement that was loaded. When X1blocked is false, the id stays unchanged.
        mPlacementId_banner_all = GetX1Id(modethodName, X1Config.BannerPlacementId, mPlacementId_banner_all);
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // The height uses integer division: on a 1920-pixel-high screen it is 192.
        ATSize bannerSize = new ATSize(Screen.width, Screen.height / 10, true);
        localExtra.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, bannerSize);
        ATBannerAd.Instance.loadBannerAd(mPlacementId_banner_all, localExtra);

    }

    public void showBannerAd(int showenum = 0)
    {
        // By default the banner sits at the bottom: for a height of 1920, _height is 192 and _y is
        // 1728.
        int _height = Screen.height / 10;
        int _y = (Screen.height - _height);

        switch (showenum)
        {
            case 0:
                _y = 0;
                break;
            // Position 1 uses height/1.1 truncated: for 1920 this gives 1745, a little below the
            // default bottom position.
            case 1:
                _y = (int)(Screen.height / 1.1f);
                break;
            default:
                break;
        }



        ATRect showRect//展示的位置
        = new ATRect(0, _y, Screen.width, Screen.height / 10, true);
        // A new listener per show means the click and impression flags start false for each shown
        // banner.
        ATBannerAd.Instance.setListener(new BannerCallback());
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all, showRect);
    }

    public void removeBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_banner_all);
        loadBannerAd();
    }

    public void hideBannerAd()
    {
        ATBannerAd.Instance.hideBannerAd(mPlacementId_banner_all);
    }

    public void reshowBannerAd()
    {
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all);
    }

    public bool adReady()
    {
        // Reads the isReady field from the SDK's JSON status and parses its JSON text as a
        // boolean.
        bool adReady = bool.Parse(LitJson.JsonMapper.ToObject(ATBannerAd.Instance.checkAdStatus(mPlacementId_banner_all))["isReady"].ToJson());
        Debug.Log("Developer NativeBannerScene::adReady:" + (adReady ? "yes" : "no"));
        return adReady;
    }

}
class BannerCallback : ATBannerAdListener
{
    bool onCliock;
    bool isShow;
    public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("TopOn Banner----------------广告自动刷新成功" + placementId);
    }

    public void onAdAutoRefreshFail(string placementId, string code, string message)
    {
        Debug.Log("TopOn Banner----------------广告自动刷新失败 :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        onCliock = true;
        TDAAManager.Event_Bannerad_OnCliock();
        Debug.Log("TopOn Banner----------------广告被点击" + placementId);
    }

    public void onAdClose(string placementId)
    {
        Debug.Log("TopOn Banner----------------广告关闭按钮被点击" + placementId);
    }

    public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
    {
        isShow = true;
        TDAAManager.Event_Bannerad_ShowPost();
        Debug.Log("TopOn Banner----------------广告展示成功 :" + placementId);
    }

    public void onAdLoad(string placementId)
    {
        TDAAManager.Event_Bannerad_LoadEndPost();
        Debug.Log("TopOn Banner----------------广告加载成功 :" + placementId);
    }

    public void onAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("TopOn Banner----------------广告加载失败 : " + placementId + "--code:" + code + "--msg:" + message);
    }


    public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
    {
        // One generated id tags both the view and click events of a close. The price is truncated
        // to an int (12.7 becomes 12), and the platform is the name of the placement enum value
        // for the network firm id.
        string additionalid = callbackInfo.network_placement_id + MyTool.CreateUUID();
        string platform = ((placement)callbackInfo.network_firm_id).ToString();
        int ecpm = (int)callbackInfo.adsource_price;
        string adid = callbackInfo.network_placement_id.ToString();
        // Each flag is reset after sending, so a single impression or click is reported once, and
        // only on a close-button tap.
        if (isShow)
        {
            SingletonMonoManager<HttpTool>.Instance.AdEvent(additionalid, "view", (int)AdSource.BANNER, platform, adid, ecpm);
            isShow = false;
        }
        if (onCliock)
        {
            SingletonMonoManager<HttpTool>.Instance.AdEvent(additionalid, "click", (int)AdSource.BANNER, platform, adid, ecpm);
            onCliock = false;
        }
        Debug.Log("TopOn Banner----------------广告关闭按钮被点击:" + placementId);
    }
}
