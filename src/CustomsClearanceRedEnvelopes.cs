/*
 * Shows the level-clear red envelope page. The close button closes it, and the get button plays a
 * rewarded video whose callback grants an award of 1 through Award_ShwoSetDataOpenPage and closes
 * the page. Unlike the bubble page, there is no daily cap check. Both buttons are ignored while
 * ISKSFeed() returns true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 过关红包 页面
/// </summary>
public class CustomsClearanceRedEnvelopes : UIManagerController
{
    public Button closeButton;
    public Button getButton;
    public Text ShowMessageText_A;

    private void Awake()
    {
        closeButton.onClick.AddListener(() =>
        {
            if (ISKSFeed())
            {
                return;
            }
            UIManagerFramework.Instance.CloseUI(UIName.CustomsClearanceRedEnvelopes);
        });

        getButton.onClick.AddListener(() =>
        {
            if (ISKSFeed())
            {
                return;
            }

            ATSDKManager.Instance.ShowRewardVideoAd(() => {
                // UIName.NULL is passed where the bubble page passes a follow-up page name.
                GameDataManager.Instance.Award_ShwoSetDataOpenPage(1, UIName.NULL);
                UIManagerFramework.Instance.CloseUI(UIName.CustomsClearanceRedEnvelopes);
            });
        });
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// 
    public override void Close()
    {

        // Feed or banner teardown runs before the object is deactivated.
        UICloseFeedOrBanner();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {

    }

    /// <summary>
    /// 重载 显示 页面

    /// </summary>

    public override void ShowPage()
    {
        ShowMessageText();
        UIShowInterstitial(true);
    }



    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }

}
