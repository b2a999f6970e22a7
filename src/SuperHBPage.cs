/*
 * Super red envelope page: it shows today's rewarded-video progress and, once enough videos are
 * watched and today's envelope is unclaimed, plays one more rewarded video whose callback closes
 * the page and hands the award to GameDataManager. ShowPage shows an interstitial and refreshes,
 * and Close removes the feed ad before hiding the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperHBPage : UIManagerController
{
    public Button closeButton;
    public Button getawardButton;
    public Text progress_Text;
    public Image progress_Image;

    void Awake()
    {
        closeButton.onClick.AddListener((delegate {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.SuperHBPage);
        }));

        getawardButton.onClick.AddListener((delegate  {
            // A flag value of 1 means today's envelope was already claimed; any other value lets
            // the claim go on.
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.TodayIsGetSuperHB == 1)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("今日超级红包已经领取,请明日再来!");
                return;
            }

            if (SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount <
                SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber)
            {
                SingletonMonoManager<UIManagerFramework>
                    .Instance.ShowGlobalMessage("观看激励视频次数不够,请完成激励视频的观看!");
                return;
            }

            // Closing the page and granting the award happen only when ShowRewardVideoAd invokes
            // this callback.
            UIShowReward((delegate
            {
                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.SuperHBPage);
                SingletonMonoManager<GameDataManager>.Instance.
                    Award_ShwoSetDataOpenPage(3, UIName.NULL, 0, 0, false);
            }));
        }));
    }

    public override void Close()
    {
        UICloseFeedOrBanner();
        this.gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        int watchedVideos = SingletonMonoManager<GameDataManager>.Instance.UserData.RewardTodayCount;
        float lookAD = SingletonMonoManager<GameDataManager>.Instance.ConfigData.SuperHBMaxLookVideoNumber;
        // The count shown is capped at the target, so 5 watched of a target of 3 reads 3/3.
        progress_Text.text = string.Format("观看视频   <color=red>{0}</color>/{1}",
            watchedVideos > lookAD ? lookAD : watchedVideos, lookAD);

        progress_Image.fillAmount = watchedVideos > lookAD ? lookAD : watchedVideos / lookAD;
    }

    public override void ShowPage()
    {
        UIShowInterstitial(true);
        Refresh();
    }
}
