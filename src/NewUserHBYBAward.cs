/*
 * Shows the new-user reward page. Its button reads the current eCPM, stores it as FristEcpm and
 * asks HttpTool.InitAward for the ingot and red-packet amounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUserHBYBAward : MonoBehaviour, IUIMethod
{
    public Button getAward;

    public void Close()
    {
        Destroy(gameObject);
    }

    public void Refresh()
    {

    }

    public void Show()
    {
        getAward.onClick.AddListener(() =>
        {
            // The cast to int drops any fractional part of the eCPM.
            SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm = (int)SingletonMonoManager<ATSDKManager>.Instance.GetEcpm();
            Debug.Log("首次ecpm :" + SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm.ToString());
            SingletonMonoManager<HttpTool>.Instance.InitAward(SingletonMonoManager<GameDataManager>.Instance.UserData.FristEcpm, (yb, hb) =>
            {
                // When both amounts are zero, the page closes without granting anything or setting
                // GuideIndex.
                if (yb == 0 && hb == 0)
                {
                    SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NewUserHBYBAward);
                    return;
                }

                // The returned amounts replace the stored balances rather than being added to
                // them.
                SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney = yb;
                SingletonMonoManager<GameDataManager>.Instance.UserData.RedPageMoney = hb;
                SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
                SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(0, UIName.NULL, hb, yb, false);
                //注销新手引导
                SingletonMonoManager<GameDataManager>.Instance.GameData.GuideIndex = 1;
                SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NewUserHBYBAward);
            });
        });
    }
}
