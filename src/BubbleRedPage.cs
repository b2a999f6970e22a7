/*
 * Shows the bubble red packet popup. The close button closes it, and the get button first checks
 * today's bubble count against the configured cap. Under the cap, the get button plays a rewarded
 * video, and the video's callback refreshes the bubble button, adds one to the count, opens the
 * HeavenLikeAWindfall award page and closes this page. Both buttons do nothing while ISKSFeed()
 * returns true.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 气泡红包
/// </summary>
public class BubbleRedPage : UIManagerController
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
            UIManagerFramework.Instance.CloseUI(UIName.BubbleRedPage);
        });

        getButton.onClick.AddListener(() =>
        {
            if (ISKSFeed())
            {
                return;
            }
            //如果超过了 最大 冒泡红包 次数
            if (GameDataManager.Instance.GameData.BubbleButton_CurrentNumber >= GameDataManager.Instance.ConfigData.BubbleHBButton_MaxCount)
            {
                UIManagerFramework.Instance.ShowGlobalMessage("今日气泡红包已领取上限,请明天再来!");
                return;
            }

            ATSDKManager.Instance.ShowRewardVideoAd(() => {

                //刷新按钮
                BubbleButtonManager.CreatBubbleButton_Action();
                //把次数加 1
                GameDataManager.Instance.GameData.BubbleButton_CurrentNumber += 1;

                //打开看视频 页面
                GameDataManager.Instance.Award_ShwoSetDataOpenPage(1, UIName.HeavenLikeAWindfall);

                UIManagerFramework.Instance.CloseUI(UIName.BubbleRedPage);
            });
        });
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void ShowPage()
    {
        ShowMessageText();
        CloseHomeInterstitial();
        UIShowInterstitial(true);

        UIManagerFramework.Instance.ShowUIWaitTime(closeButton.gameObject, 1.2f);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// 
    public override void Close()
    {

        UICloseFeedOrBanner();
        // Close also calls CreatBubbleButton_Action, as the reward callback does, so closing the
        // page either way asks for the bubble button to be rebuilt.
        BubbleButtonManager.CreatBubbleButton_Action();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {

    }

    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }


}
