/*
 * Shows the offer to gain vit by watching a video. Awake stores the panel's start position and
 * wires both buttons, which ignore clicks while ISKSFeed() returns true. Watching leads to
 * VitAddPage_Verify, either at once when openHYKS is set or after UIShowReward's callback runs.
 * ShowPage gets a wait time from the feed, then uses it for the close button and the panel's rise.
 */
using DG.Tweening;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.UI;

public class VitAddPage : UIManagerController
{
    public Text showVitNumber;  
    public Text showGetMoneyBody;  
    public Button lookVideoGetVit;
    public Button closeButton;
    public Transform upPage;
    Vector2 starPos;


    void Awake()
    {
        // Read once in Awake, before ShowPage animates the panel, and reused on every UpPage call.
        starPos = upPage.GetComponent<RectTransform>().anchoredPosition;

        closeButton.onClick.AddListener(delegate {
            if (ISKSFeed()) return;            
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.VitAddPage);
        });

        lookVideoGetVit.onClick.AddListener(delegate
        {
            if (ISKSFeed()) return;

            if (UnityConfig.openHYKS)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.VitAddPage_Verify);
                // The verify page opens first, then this page closes; the reward path does the
                // same inside its callback.
                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.VitAddPage);
            }
            else {
                UIShowReward(() => {
                    SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.VitAddPage_Verify);
                    SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.VitAddPage);
                });
            }
        });
    }

    public override void Close()
    {
        UICloseFeedOrBanner();
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        // Hidden only, never re-enabled here; the text below is still set.
        if (UnityConfig.openHYKS)
            showGetMoneyBody.enabled = false;

        showVitNumber.text = string.Format("+{0}", SingletonMonoManager<GameDataManager>.Instance.ConfigData.Vit_LookVideoAddNum);
        showGetMoneyBody.text = SingletonMonoManager<GameDataManager>.Instance.GetTextShowLevelGetMoney();
    }

    public override void ShowPage()
    {
        UIShowFeed(timeCD => {
            // The same timeCD drives both the close button's wait and the panel's rise.
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUIWaitTime(closeButton.gameObject, timeCD);
            UpPage(timeCD, upPage, starPos);
        });
    }

}
