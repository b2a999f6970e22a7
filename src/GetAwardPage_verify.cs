/*
 * Shows a reward whose amounts and type are held in GameDataManager. ShowPage branches on
 * award_countType. For type 0 it posts each positive amount to the server only when IsAddWEBAward
 * is set. Types 1 and 2 ask the server for the ad reward and type 3 for the super red packet, and
 * SetAward stores the returned amounts and redraws. Close clears the award data, refreshes
 * Navigation and opens the page saved in award_ClosePage_OpenName unless that is NULL.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领奖页面, 由GameDataManager.Award_ShwoSetDataOpenPage打开
/// 0-直接给传入的数量(IsAddWEBAward时加到服务器) 1,2-看完激励视频后向服务器领取 3-超级红包
/// </summary>
public class GetAwardPage_verify : UIManagerController
{
    public Text hbText;
    public Text ybText;
    public Button getButton;

    private GameDataManager Data => SingletonMonoManager<GameDataManager>.Instance;

    private void Awake()
    {
        getButton.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.GetAwardPage_verify);
        });
    }

    public override void ShowPage()
    {
        switch (Data.award_countType)
        {
            case 0:
                if (Data.IsAddWEBAward)
                {
                    if (Data.award_hbGen > 0)
                        SingletonMonoManager<HttpTool>.Instance.AddRedhb(Data.award_hbGen);
                    if (Data.award_ybGen > 0)
                        SingletonMonoManager<HttpTool>.Instance.AddIngot(Data.award_ybGen);
                }
                break;
            case 1:
            case 2:
                SingletonMonoManager<HttpTool>.Instance.AdReward(Data.award_RewardData, SetAward);
                break;
            case 3:
                SingletonMonoManager<HttpTool>.Instance.ARewardSuper(Data.ConfigData.SuperHBMaxLookVideoNumber, Data.award_RewardData, SetAward);
                break;
        }
    }

    /// <summary>
    /// 服务器返回的奖励
    /// </summary>
    private void SetAward(int hb, int yb)
    {
        Data.award_hbGen = hb;
        Data.award_ybGen = yb;
        Refresh();
    }

    public override void Refresh()
    {
        hbText.text = "+" + Data.award_hbGen;
        ybText.text = "+" + Data.award_ybGen;
    }

    public override void Close()
    {
        // This is saved before Award_ClosePageData runs, so the page opened is the one chosen when
        // the award was set up.
        UIName openName = Data.award_ClosePage_OpenName;
        Data.Award_ClosePageData();
        SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
        gameObject.SetActive(false);
        if (openName != UIName.NULL)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(openName);
        }
    }
}
