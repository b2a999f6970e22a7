/*
 * Runs a tap-to-fill bar: each button release advances a slider, and the ninth release in a round
 * ends it. That release pays a random coin amount unless a midway event already paid, and raises
 * today's claimed count. On the first tap of a round GetAward draws an outcome and an amount for
 * today's count. From the third tap on, MidwayRandEvent may fire that outcome once per round. Two
 * once-a-second coroutines run alongside: one drains the bar after two idle seconds, the other
 * blinks a hint hand on a 30/60-tick cycle while claims remain and the player is at level 3 or
 * above.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ContinuousClickHB : MonoBehaviour
{
    /// <summary>
    /// Points at whichever instance ran Awake last.
    /// </summary>
    static public ContinuousClickHB ins;
    public class ContinuousClickHBConfig
    {
        /// <summary>
        /// Slider maximum; a round ends on the tap after this many, so the ninth.
        /// </summary>
        public static int MaxClickNum = 8; //按钮最大点击值
        public static int MidwayRandEventStartIndex = 3; //中间事件从第几次点击开始
        public static float InterstitialAdDelayedTime = 0.4f;//插屏广告延迟展示事件
        /// <summary>
        /// Read from config data on each access, so the daily cap follows the current config.
        /// </summary>
        public static int EveryDayMaxAwardNum
        {
            get
            {
                return SingletonMonoManager<GameDataManager>.Instance.ConfigData.ContinuousClickHB_MaxCount;
            }
        }
    }

    #region 过程事件
    /// <summary>
    /// Toggles the parent object, not this one, and only when its state differs.
    /// </summary>
    public void SetActive(bool active)
    {
        if (this.gameObject.transform.parent.gameObject.activeSelf != active)
        {
            this.gameObject.transform.parent.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// ID 1 makes NotContinueClickPage show its limit-reached text; ShowDontKeepClickingPlane sets
    /// 0 for the frequent-click text.
    /// </summary>
    void ShowHBUpperLimitPlane(int hbnun = 0)
    {
        Debug.Log("可获得的红包币以达到上限！");
        SingletonMonoManager<GameDataManager>.Instance.ContinuousClickHBID = 1;
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.NotContinuousClickHBPage);
    }
    void ShowDontKeepClickingPlane(int hbnum)
    {
        Debug.Log("请勿连续点击");
        SingletonMonoManager<GameDataManager>.Instance.ContinuousClickHBID = 0;
        SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.NotContinuousClickHBPage);
    }
    void ShowAwardHBNumPanle(int hbnum)
    {
        Debug.Log("打开奖励红包页面奖励--红包币" + hbnum);
        SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(0, UIName.NULL, 0, hbnum, true);

    }
    /// <summary>
    /// On zero nothing is shown or credited, so midway events handed 0 stay silent. Otherwise "+n"
    /// appears at the local origin, rises 450 units over 1.5 s and then hides, while n is added to
    /// the coins at once.
    /// </summary>
    void NotPlane(int hbnum)
    {
        Debug.Log("不打开页面直接给奖励--红包币" + hbnum);
        if (hbnum == 0) return;
        addhbNum_text.text = "+" + hbnum;
        addhbNum_text.gameObject.SetActive(true);
        addhbNum_text.transform.localPosition = new Vector3(0, 0, 0);
        addhbNum_text.color = Color.red;
        DOTween.Sequence().Append(addhbNum_text.transform.DOLocalMoveY(450, 1.5f)).OnComplete(() =>
        {
            addhbNum_text.gameObject.SetActive(false);
        });
        SingletonMonoManager<GameDataManager>.Instance.UserData.LngotMoney += hbnum;
    }
    /// <summary>
    /// Only waits the configured 0.4 s and logs; no ad call is made here.
    /// </summary>
    static internal IEnumerator ShowInterstitialAfterDelay()
    {
        yield return new WaitForSeconds(ContinuousClickHBConfig.InterstitialAdDelayedTime);
        Debug.Log("展示插屏");
    }
    void NotPlaneShowInterstitialAd(int hbnum)
    {
        StartCoroutine(ShowInterstitialAfterDelay());
    }

    /// <summary>
    /// 实例化事件列表
    /// </summary>
    void EventConfig()
    {
        //midwayRandEventList
        MidwayRandEventList = new List<System.Action<int>>
        {
            ShowDontKeepClickingPlane,
            ShowAwardHBNumPanle,
            NotPlaneShowInterstitialAd
        };
        //AwardRandEventList
        AwardRandEventList = new List<System.Action<int>>
        {
            ShowDontKeepClickingPlane,
            ShowAwardHBNumPanle,
            NotPlane,
            NotPlaneShowInterstitialAd
        };
        //AwardConfigEvent
        AwardNumEventProbabilityAwardConfig = new Dictionary<int, List<int>>()
        {
            /*id   出封禁界面  出页面  直接给红包币  插屏*/
            {1,new List<int>(){0,  0, 100, 0 }},
            {2,new List<int>(){0,  50, 50, 0 }},
            {3,new List<int>(){0,  100,  0, 0 }},
            {4,new List<int>(){0,  0, 100, 0 }},
            {5,new List<int>(){100, 0,  0,0 }},
            {6,new List<int>(){0,  100, 0, 0 }},
            {7,new List<int>(){0,  100, 0, 0 }},
            {8,new List<int>(){0,  0, 0, 100}},
            {9,new List<int>(){0,  100, 0, 0 }},
            {10,new List<int>(){100, 0, 0, 0 }},
        };
        //AwardConfig
        AwardConfig = new Dictionary<int, ArticleScope>()
        {
            {1,new ArticleScope(30)},
            {2,new ArticleScope(30)},
            {3,new ArticleScope(30)},
            {4,new ArticleScope(20)},
            {5,new ArticleScope(20)},
            {6,new ArticleScope(20)},
            {7,new ArticleScope(20)},
            {8,new ArticleScope(20)},
            {9,new ArticleScope(20)},
            {10,new ArticleScope(20)}
        };

        // randHb is the end-of-round amount. Range gives a float from 20 to 30 and the int cast
        // truncates it, so the result is 20 to 29, and 30 only when the upper bound itself is
        // drawn. The single-value AwardConfig scopes above make Range return exactly that value.
        // The columns of the probability rows line up with AwardRandEventList indices 0 to 3.
        randHb = new ArticleScope(20, 30);
    }
    #endregion
    /// <summary>
    /// ///本日已获取次数
    /// </summary>
    public static int CurrDayMaxAwardNum
    {
        get
        {
            return SingletonMonoManager<GameDataManager>.Instance.GameData.ContinuousClickHB_TodayGetNum;
        }
        set
        {
            // Values above the daily cap are dropped, so the stored count stops at the cap.
            if (value > ContinuousClickHBConfig.EveryDayMaxAwardNum) return;
            SingletonMonoManager<GameDataManager>.Instance.GameData.ContinuousClickHB_TodayGetNum = value;
        }
    }
    #region 打开球恢复结束
    #region 数据
    UnityEngine.UI.Slider _slider;
    Transform _button;
    new ParticleSystem _effects;
    GameObject xShou;//点击手势//
    /// <summary>
    /// Taps in the current round, from 0 up to MaxClickNum + 1, before the round resets.
    /// </summary>
    int currClickNum;
    /// <summary>
    /// Set once a midway event fires, which limits it to one per round.
    /// </summary>
    bool iThisMidwayRandEvent;
    /// <summary>
    /// True when outcome 1 paid the drawn amount this round, which skips the end-of-round payout.
    /// </summary>
    bool iAwardHb;
    List<System.Action<int>> MidwayRandEventList;
    List<System.Action<int>> AwardRandEventList;
    Dictionary<int, List<int>> AwardNumEventProbabilityAwardConfig;
    Dictionary<int, ArticleScope> AwardConfig;
    ArticleScope randHb;

    Text addhbNum_text;

    #endregion
    private void Awake()
    {
        ins = this;
    }
    bool isCanShow = true;
    public bool IsCanShow
    {
        set
        {
            // Turning this off hides the hand at once; turning it on only lets ShouUpdate show it
            // on a later tick.
            if (value == false)
            {
                xShou.SetActive(false);
            }
            isCanShow = value;
        }
        get
        {
            return isCanShow;
        }
    }
    // Use this for initialization
    Coroutine guan, kai;
    public bool IsStop;
    void Start()
    {
        // The drain coroutine waits a second before it first touches _slider, so starting it
        // before _slider is found below works.
        StartCoroutine("CliockSliderBack");
        xShou = transform.Find("xShou").gameObject;
        xShou.SetActive(false);
        _effects = transform.Find("喷红包币特效").GetComponent<ParticleSystem>();
        _slider = transform.Find("Slider").GetComponent<Slider>();
        _button = transform.Find("ContinuousClickHBBut");
        addhbNum_text = transform.Find("Text").GetComponent<Text>();
        addhbNum_text.color = Color.clear;
        addhbNum_text.gameObject.SetActive(false);
        // PointerDown and PointerUp both reset the two-second idle counter; only the release
        // counts as a tap.
        var eventTrigger = _button.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entryclick = new EventTrigger.Entry();
        EventTrigger.Entry entrydown = new EventTrigger.Entry();
        entryclick.eventID = EventTriggerType.PointerDown;
        entrydown.eventID = EventTriggerType.PointerUp;
        entryclick.callback.AddListener((e) =>
        {
            iSBackSlider = 2;
            _button.DOScale(new Vector3(0.8f, 0.8f, 1), 0.1f);
        });
        entrydown.callback.AddListener((e) =>
        {
            iSBackSlider = 2;
            _button.DOScale(new Vector3(1.3f, 1.3f, 1), 0.1f);
            ClickEvent();
        });
        eventTrigger.triggers.Add(entryclick);
        eventTrigger.triggers.Add(entrydown);
        _slider.maxValue = ContinuousClickHBConfig.MaxClickNum;
        EventConfig();
        // At the daily cap the hint hand never starts, but taps still work.
        if (CurrDayMaxAwardNum >= ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            xShou.SetActive(false);
            return;
        }
        StartCoroutine(ShouUpdate());
    }
    /// <summary>
    /// Each tap calls this, restarting a full 60-tick hidden phase; Guan hides the hand itself on
    /// the next tick.
    /// </summary>
    public void HideXshou()
    {
        isGuan = true;
        isKai = false;
        currGuanTime = currKaiTime = 0;
    }
    bool isKai = true;
    /// <summary>
    /// Ticks once a second until today's count reaches the cap, then ends for good. Kai runs before
    /// Guan, so on the tick where Kai's 30th count switches phases, Guan also runs. The hand
    /// therefore shows for 29 ticks and then stays hidden for 60.
    /// </summary>
    IEnumerator ShouUpdate()
    {
        while (CurrDayMaxAwardNum < ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum >= 3)
            {
                if (IsCanShow)
                {
                    if (isKai)
                    {
                        Kai();
                    }
                    if (isGuan)
                    {
                        Guan();
                    }
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
    void Kai()
    {
        if (isKai)
        {
            currKaiTime++;
            xShou.SetActive(true);
            if (currKaiTime >= 30)
            {
                isKai = false;
                isGuan = true;
                currGuanTime = currKaiTime = 0;
            }
        }
    }
    int currKaiTime;
    int currGuanTime;
    bool isGuan;
    void Guan()
    {
        if (isGuan)
        {
            currGuanTime++;
            xShou.SetActive(false);
            if (currGuanTime >= 60)
            {
                isKai = true;
                isGuan = false;
                currGuanTime = currKaiTime = 0;
            }
        }
    }
    int award = -1;
    System.Action<int> awardAction;
    void ClickEvent()
    {
        
        // Any tap on this button destroys an open task page.
        GameObject taskPageCanvas = GameObject.Find("TaskPageCanvas(Clone)");
        if (taskPageCanvas != null)
        {
            Destroy(taskPageCanvas);
        }

        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("今日元宝以领取上限!");
            return;
        }
        Debug.Log("今日已领取次数" + CurrDayMaxAwardNum);
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            StopCoroutine(ShouUpdate());
            xShou.SetActive(false);
        }
        _effects.Play();//初始化一下异化特效//
        // The outcome and the amount are drawn once per round, on its first tap.
        if (currClickNum == 0)
        {
            awardIndex = GetAward(CurrDayMaxAwardNum, out awardAction, out award);
            iAwardHb = false;
        }
        currClickNum++;
        _slider.value = currClickNum;
        // With MaxClickNum 8 this is the ninth tap; the slider, capped at 8, is then set back to
        // 0.
        if (currClickNum > ContinuousClickHBConfig.MaxClickNum)
        {
            // Pays randHb unless a midway event both fired and paid outcome 1. For example,
            // outcome 2 returns early in MidwayRandEvent, so rounds with that outcome end here
            // with 20 to 29 coins.
            if (!iThisMidwayRandEvent || !iAwardHb)
            {
                if (CurrDayMaxAwardNum < ContinuousClickHBConfig.EveryDayMaxAwardNum)
                {
                    NotPlane((int)randHb.Range());
                }

            }
            iThisMidwayRandEvent = false;
            currClickNum = 0;
            CurrDayMaxAwardNum++;
            _slider.value = currClickNum;

        }
        else
        {
            MidwayRandEvent(currClickNum);
        }
        HideXshou();
    }
    int awardIndex = -1;
    int index = 1;
    int GetAward(int todayCount, out System.Action<int> action, out int hbAward)
    {
        action = null;
        hbAward = 0;
        Debug.Log("近日已经领取的次数 :" + CurrDayMaxAwardNum);
        if (CurrDayMaxAwardNum >= ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowGlobalMessage("今日元宝以领取上限!");
            return -1;
        }
        // AwardConfig has keys 1 to 10, so todayCount must be 0 to 9 here; for example, a count of
        // 3 reads key 4 and gives exactly 20.
        hbAward = (int)AwardConfig[todayCount + 1].Range();
        // The outcome table is keyed by the count itself, so a count of 0 finds no row and the
        // round gets -1 with a null action. A count of 1 uses row {0,0,100,0} and always draws
        // outcome 2.
        if (AwardNumEventProbabilityAwardConfig.TryGetValue(todayCount, out List<int> list))
        {
            // Sequential draw: each entry i wins if Random(0, num) < weight, then num shrinks by
            // that weight; e.g. {0,50,50,0} gives entry 1 a 50/100 chance, else entry 2 a 50/50
            // chance, and a zero weight never wins.
            int num = 100;
            for (int i = 0; i < list.Count; i++)
            {
                if (UnityEngine.Random.Range(0, num) < list[i])
                {
                    action = AwardRandEventList[i];
                    return i;
                }
                num -= list[i];
            }
        }
        return -1;
    }

    void MidwayRandEvent(int clickNum)
    {
        int _index = UnityEngine.Random.Range(0, 3);
        if (awardIndex == 2) return;
        // && binds before ||. From tap 3 on, an event that has not fired this round passes with 1
        // chance in 3 (_index 2), except on tap 7 (MaxClickNum - 1), where it always passes.
        if (clickNum < ContinuousClickHBConfig.MidwayRandEventStartIndex
            || iThisMidwayRandEvent
            || (_index == 0 || _index == 1) && clickNum != ContinuousClickHBConfig.MaxClickNum - 1
            )
        {
            return;
        }
        // At the cap GetAward returned no outcome. index cycles 1, 2, 3, so two frequent-click
        // pages are followed by one limit page, then index goes to 0 and back to 1.
        if (CurrDayMaxAwardNum >= ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            if (index > 2)
            {
                ShowHBUpperLimitPlane();
                index = 0;
            }
            else
            {
                ShowDontKeepClickingPlane(0);
            }
            index++;
            iThisMidwayRandEvent = true;
            return;
        }
        // Only outcome 1 (reward page) receives an amount, the one GetAward drew for today's count;
        // marking iAwardHb prevents a second payout when the bar fills.
        awardAction?.Invoke(awardIndex == 1 ? award : 0);
        if (awardIndex == 1)
        {
            iAwardHb = true;
        }
        iThisMidwayRandEvent = true;
    }
    int iSBackSlider = 2;
    /// <summary>
    /// Each press or release sets iSBackSlider to 2, so the bar holds for two seconds and then
    /// loses one tap per second while no pointer event comes; the counter keeps falling below zero
    /// while idle.
    /// </summary>
    IEnumerator CliockSliderBack()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            iSBackSlider--;
            if (iSBackSlider <= 0)
            {

                if (currClickNum > 0)
                {
                    currClickNum--;
                    _slider.value = currClickNum;
                }
            }
        }
    }
    #endregion
}
