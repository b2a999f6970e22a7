/*
 * Base class for pages that UIManagerFramework opens: Show runs Refresh and then the page's own
 * ShowPage. The helpers forward ad requests to the ATSDKManager singleton, or stop coroutines that
 * it or UIManagerFramework keep in shared fields so that a closed page leaves none running. The
 * buttonIsOk flag is set only by DelayedButtonIE and read by DelayedButtonOnCliock.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIManagerController : MonoBehaviour, IUIMethod
{
    private bool buttonIsOk;

    public void UpPage(float time, Transform uppage, Vector2 starPos)
    {
        // Forwards to PageTyraUp, where a time of 0 leaves the page where it is.
        SingletonMonoManager<UIManagerFramework>.Instance.PageTyraUp(uppage, time, starPos);
    }

    #region 广告控制

    /// <summary>
    /// 防止操作过快，每次操作SDK方法须限制时间
    /// </summary>
    /// <returns></returns>
    public bool DelayedButtonOnCliock()
    {
        // True from the start of a DelayedButtonIE run until the end of its wait.
        return buttonIsOk;
    }

    /// <summary>
    /// 按钮延迟时间cd秒 再次显示广告 防止判断过快后 广告按钮还没有显示
    /// </summary>
    /// <param name="cd"></param>
    /// <returns></returns>
    public IEnumerator DelayedButtonIE(float cd)
    {
        // Must be run through StartCoroutine; calling it alone only builds the iterator and
        // changes nothing.
        buttonIsOk = true;
        yield return new WaitForSeconds(cd);
        buttonIsOk = false;
    }

    /// <summary>
    /// 信息流 刷新不过来操作
    /// </summary>
    /// <returns></returns>
    public bool ISKSFeed()
    {
        // Returns true, after warning the user, when ATSDKManager's static flag reports a click
        // too fast to handle.
        bool tooFast = ATSDKManager.buttonIsNotCliock_Boll;
        if (tooFast)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("神手速！当前操作没有反应过来，请从新点击!");
        }

        return tooFast;
    }

    /// <summary>
    /// 关闭页面关闭定时器
    /// </summary>
    public void CloseFeedShowTime()
    {
        if (ATSDKManager.feedShow != null)
        {
            // Stopped on ATSDKManager, which started it.
            SingletonMonoManager<ATSDKManager>.Instance.StopCoroutine(ATSDKManager.feedShow);
            // Clearing the field lets the next check see that no feed timer is running.
            ATSDKManager.feedShow = null;
        }
    }

    /// <summary>
    /// 关闭UI的时候销毁页面上的广告
    /// </summary>
    public void UICloseFeedOrBanner()
    {
        SingletonMonoManager<ATSDKManager>.Instance.DisFeedAd();
    }

    /// <summary>
    /// 展示插屏
    /// isShowFeedOrBanner=true 表示展示Banner信息流 isShowFeedOrBanner=flase  表示横幅
    /// isShowFeedOrBanner 仅对Home界面插屏起作用
    /// </summary>
    /// <param name="isShowFeedOrBanner"></param>
    public void UIShowInterstitial(bool isShowFeedOrBanner)
    {
        SingletonMonoManager<ATSDKManager>.Instance.showInterstitial(isShowFeedOrBanner);
    }

    /// <summary>
    /// 播放v激励视频 参数为回调方法
    /// </summary>
    /// <param name="showVideoCallBack"></param>
    public void UIShowReward(System.Action showVideoCallBack)
    {
        SingletonMonoManager<ATSDKManager>.Instance.ShowRewardVideoAd(showVideoCallBack);
    }

    /// <summary>
    /// 展示信息流
    /// </summary>
    /// <param name="callBackUpPage"></param>
    public void UIShowFeed(System.Action<float> callBackUpPage)
    {
        // A height of 0 means no feed was shown, so the callback is skipped; otherwise the
        // callback gets the height.
        float feedHMax = SingletonMonoManager<ATSDKManager>.Instance.ShowFeedAd(1);
        if (feedHMax != 0)
            callBackUpPage(feedHMax);
    }

    public void CloseHomeInterstitial()
    {
        // Cancels the delayed home interstitial that UIManagerFramework.IsHome schedules, if it
        // has not fired yet.
        if (SingletonMonoManager<UIManagerFramework>.Instance.showInCor != null)
        {
            // Stopped on UIManagerFramework, which started it.
            SingletonMonoManager<UIManagerFramework>.Instance.StopCoroutine(SingletonMonoManager<UIManagerFramework>.Instance.showInCor);
            SingletonMonoManager<UIManagerFramework>.Instance.showInCor = null;
        }
    }
    #endregion

    #region 在部分奖鱼界面进行超级红包文本的显示

    /// <summary>
    /// 显示超级红包文本
    /// </summary>
    public void ShowSuperMessage(Text show_text)
    {
        show_text.text = GameDataManager.GetSuperTextShow();
    }

    #endregion

    public void Show()
    {
        Refresh();
        ShowPage();
    }
    
    public abstract void ShowPage();
    public abstract void Close();
    public abstract void Refresh();
}
