/*
 * Shows a one-line notice whose text follows GameDataManager.ContinuousClickHBID, which
 * ContinuousClickHB sets just before opening it: 0 gives the frequent-click message, 1 the limit
 * message, and any other value leaves the text unchanged. ShowPage refreshes the text before
 * asking for an interstitial. The close button closes the page through the UI manager unless
 * ISKSFeed returns true.
 */
using UnityEngine;
using UnityEngine.UI;
public class NotContinueClickPage : UIManagerController
{
    public Button close_Button;//关闭按钮
    public Text shwoBody;
    public override void Close()
    {
        UICloseFeedOrBanner();
        gameObject.SetActive(false);
    }
    public void InitNotContinueClickPage()
    {
        if (SingletonMonoManager<GameDataManager>.Instance.ContinuousClickHBID == 0)
        {
            shwoBody.text = "请勿频繁点击!";
            return;
        }
        if (SingletonMonoManager<GameDataManager>.Instance.ContinuousClickHBID == 1)
        {
            shwoBody.text = "元宝已达上限!";
        }
    }
    public override void Refresh()
    {
        InitNotContinueClickPage();
    }
    public override void ShowPage()
    {
        Refresh();
        UIShowInterstitial(true);
    }
    void Start()
    {
        close_Button.onClick.AddListener(() =>
        {
            if (ISKSFeed())
            {
                return;
            }
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NotContinuousClickHBPage);
        });
    }
}
