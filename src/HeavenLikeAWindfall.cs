/*
 * Shows the award page opened by the bubble red packet reward path. Its close and get buttons both
 * just close the page, unless ISKSFeed() returns true. ShowPage only fills the message text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 天上有个大馅饼 页面
/// </summary>
public class HeavenLikeAWindfall : UIManagerController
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
            UIManagerFramework.Instance.CloseUI(UIName.HeavenLikeAWindfall);
        });

        getButton.onClick.AddListener(() =>
        {
            if (ISKSFeed())
            {
                return;
            }
            // The get button grants nothing here and acts the same as the close button.
            UIManagerFramework.Instance.CloseUI(UIName.HeavenLikeAWindfall);
        });
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// 
    public override void Close()
    {

        // Unlike the two red packet pages, Close does not call UICloseFeedOrBanner.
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
    }



    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }

}
