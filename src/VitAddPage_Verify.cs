/*
 * Grants the vit reward after the video page. The button adds Vit_LookVideoAddNum to the current
 * vit, capped at Vit_MaxNum, then refreshes Navigation and closes. ShowPage shows an interstitial.
 */
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.UI;

public class VitAddPage_Verify : UIManagerController
{
    public Text showVitNumAward;

    public Button getAwardVit;
    public Transform upPage;
    Vector3 starPos;


    void Awake()
    {
        starPos = upPage.GetComponent<RectTransform>().anchoredPosition;

        getAwardVit.onClick.AddListener(() => {
            if (ISKSFeed()) return;                        
            //增加体力
            int allNum = SingletonMonoManager<GameDataManager>.Instance.ConfigData.Vit_LookVideoAddNum+ SingletonMonoManager<GameDataManager>.Instance.GameData.VitCurrentNum;
            int limitNum = SingletonMonoManager<GameDataManager>.Instance.ConfigData.Vit_MaxNum;
            //体力小于上线时会增加体力
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.VitCurrentNum < limitNum)
            {
                //当增加体力超过上限时就设置上限
                SingletonMonoManager<GameDataManager>.Instance.GameData.VitCurrentNum = allNum > limitNum ? limitNum : allNum;
            }

            // Done after the write so Navigation reads the new vit.
            SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.VitAddPage_Verify);
        });
    }

    public override void Close()
    {
        UICloseFeedOrBanner();
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        showVitNumAward.text = string.Format("+{0}", SingletonMonoManager<GameDataManager>.Instance.ConfigData.Vit_LookVideoAddNum);
    }

    public override void ShowPage()
    {
        UIShowInterstitial(true);
    }
}
