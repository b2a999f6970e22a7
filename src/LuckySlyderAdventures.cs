/*
 * Runs a daily prize wheel. The start button checks the remaining daily count and whether a spin
 * is already running, then hands RotatiomGetAward to UIShowReward as the action to run. A spin
 * takes an angle offset from GetAwardNumber and tweens rotationUI through three full turns plus
 * that offset. Only when the tween completes does it decrement the count, refresh the label and
 * grant the task and award. isRunLucky is the shared flag that blocks a second spin and blocks
 * Close while a spin is in progress.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LuckySlyderAdventures : UIManagerController
{
    public Button closeButton;

    public Button startPlay;

    public Transform rotationUI;

    public GameObject selectedUI;

    public Text playnumber;
    public bool isRunLucky = false;
    public Animator ani;
    public Text ShowMessageText_A;
    public void RotatiomGetAward()
    {
        closeButton.gameObject.SetActive(true);
        isRunLucky = true;
        selectedUI.SetActive(false);
        int number = GetAwardNumber();
        // 1080 is three full turns, so an offset of 120 ends the wheel at z = 1200, which is 120
        // degrees past the start; FastBeyond360 makes DOTween travel the whole amount instead of
        // the shortest path.
        rotationUI.DORotate(new Vector3(0, 0, 1080 + number), 3f, RotateMode.FastBeyond360).OnComplete(() =>
        {
            selectedUI.SetActive(true);
            // The daily count drops only here, after the wheel stops, so closing or failing before
            // completion leaves it unchanged.
            SingletonMonoManager<GameDataManager>.Instance.GameData.LuckyTodayUsageCounter--;
            Refresh();
            isRunLucky = false;
            SingletonMonoManager<GameDataManager>.Instance.Task_AddCompleteNum(2);
            SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(2, UIName.NULL, 0, 0, true);
        });
    }

    /// <summary>
    /// Picks one of six offsets spaced 60 degrees apart. luckyOrNotNumber (0–999) is tested against
    /// the first two LuckyBigOrSamlleData thresholds in order, and randomNumber (0–99) then picks
    /// one of that band's two slots; in the last band, data[2] sets the split instead of 50. With
    /// thresholds 300 and 700 and rolls 450 and 70, the second band applies and 70 &gt; 50 gives
    /// 120.
    /// </summary>
    private int GetAwardNumber()
    {
        int randomNumber = Random.Range(0, 100);
        int luckyOrNotNumber = Random.Range(0, 1000);

        if (luckyOrNotNumber < SingletonMonoManager<GameDataManager>.Instance.LuckyBigOrSamlleData[0])
        {
            if (randomNumber > 50) return 0;
            else return 180;
        }
        else if (luckyOrNotNumber < SingletonMonoManager<GameDataManager>.Instance.LuckyBigOrSamlleData[1])
        {
            if (randomNumber > 50) return 120;
            else return 300;
        }
        else
        {
            if (randomNumber > SingletonMonoManager<GameDataManager>.Instance.LuckyBigOrSamlleData[2]) return 60;
            else return 240;
        }
    }
    private void Awake()
    {
        closeButton.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.LuckySlyderAdventures);
        });
        startPlay.onClick.AddListener(() =>
        {
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.LuckyTodayUsageCounter <= 0)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("今日大转盘次数已达上限!请明日再来!");
                return;
            }
            if (isRunLucky)
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("请等待奖励发放后关闭幸运转盘!");
                return;
            }
            UIShowReward(RotatiomGetAward);
        });
    }

    public override void ShowPage()
    {
        ShowMessageText();
        CloseHomeInterstitial();
        // Restarts the clip on layer 0 from normalized time 0, so it replays from the beginning
        // every time the page is shown.
        ani.Play("LuckySlyderAdventures", 0, 0);
        UIShowInterstitial(false);
    }

    public override void Close()
    {
        if (isRunLucky)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("请等待奖励发放后关闭幸运转盘,或再次开启!");
            return;
        }
        // Hidden again on close, so the button stays off at the next open until a spin or
        // AnimationKeys shows it.
        closeButton.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        playnumber.text = $"今日剩余 :    {SingletonMonoManager<GameDataManager>.Instance.GameData.LuckyTodayUsageCounter}";
    }

    public void AnimationKeys()
    {
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUIWaitTime(closeButton.gameObject);
    }

    public void ShowMessageText()
    {
        ShowSuperMessage(ShowMessageText_A);
    }
}
