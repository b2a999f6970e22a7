/*
 * Runs the main screen's bottom navigation bar, showing level, red packet money, coins and
 * stamina, and opening the matching pages from its buttons. Two coroutines run alongside it: the
 * online-award countdown, tracked by onLine, and stamina regeneration, tracked by the static
 * timeAddVit that every Navigation shares. Awake wires all the buttons once, and the start button
 * spends one stamina, plays the closing animations and asks WordGameManager for a new level.
 * ShowPage restarts the loops and plays the opening animations, while Close deactivates the page
 * and clears both handles so the loops can restart.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//主导航 下面
public class Navigation : UIManagerController
{
    /// <summary>
    /// Both animators are found in Awake: this object's own Animator, and the Animator on the
    /// scene's UI_Plugin.
    /// </summary>
    [HideInInspector]
    public Animator NavigationdownAni;
    [HideInInspector]
    public Animator pluginAni;
    [Space(5)]
    [Header("关卡")]
    public Text showLevel;
    [Space(5)]
    [Header("红包")]
    public Text showRedPage;
    public Button RedPageButton;
    [Space(5)]
    [Header("金币")]
    public Text showLngot;
    public Button LngotButton;

    //转盘
    [Space(5)]
    [Header("幸运大转盘  任务  在线领奖")]
    public Button LuckyTurntable;
    public Button Task;
    public Button OnLineAward;

    [Space(5)]
    [Header("在线领奖 倒计时GameObject")]
    public GameObject LuckyTurntableTnhao;
    public GameObject TaskTnhao;
    public GameObject OnLineAwardTnhao;
    public GameObject onlineDownGame;

    [Space(5)]
    //在线领奖
    public Image onLine_showProgress;
    public Text onLine_ShowTime;
    /// <summary>
    /// A null value means no online countdown runs, and OpneLineDownTime relies on this to avoid
    /// starting a second one.
    /// </summary>
    public Coroutine onLine;

    [Space(5)]
    [Header("刷新文字")] 
    public Text shortVideoNumber;
    public Text newsNumber;

    #region

    [Space(5)]
    [Header("开始游戏")]
    public GameObject startGame_Obj;
    public Button startGameButton;
    #endregion
    [Space(5)]
    [Header("体力")]
    //体力
    public Text showVit;
    public Button addVitButton;
    public Text showAddVitTime;
    /// <summary>
    /// Seconds left before the next stamina point. It starts at 0, so the first tick below the cap
    /// only loads Vit_AddTimeLong and adds nothing.
    /// </summary>
    private int timeCD;
    /// <summary>
    /// Set only while a countdown is ticking, so a point is added only after a real countdown, not
    /// on the first tick that finds timeCD at 0.
    /// </summary>
    public bool addVit=false;
    

    //刷新
    public void RefreshDown()
    {
        // Red-dot indicators show when the wheel has uses left today and when a task is complete,
        // and the super red packet entry is refreshed after them.
        if (GameDataManager.Instance.GameData.LuckyTodayUsageCounter > 0)
        {
            LuckyTurntableTnhao.SetActive(true);
        }
        else
        {
            LuckyTurntableTnhao.SetActive(false);
        }

        if (GameDataManager.Instance.Task_IsComplete)
        {
            TaskTnhao.SetActive(true);
        }
        else
        {
            TaskTnhao.SetActive(false);
        }
        Refsh_superButton();
    }

    #region 初始化 下面的按钮
    //初始化 下面的按钮
    public void InitDownButton()
    {
        // Listeners are added each time this runs, so it must run only once, which Awake does.
        LuckyTurntable.onClick.AddListener(()=> {
            UIManagerFramework.Instance.ShowUI(UIName.LuckySlyderAdventures);
        });

        Task.onClick.AddListener(()=> { 
            UIManagerFramework.Instance.ShowUI(UIName.TaskPage);
        });

        //在线领奖
        if (GameDataManager.Instance.onlineAwardTime > 0)
        {
            // Resumes a countdown when remaining online-award time is still above zero.
            OpneLineDownTime();
        }

        OnLineAward.onClick.AddListener(() =>
        {
            ATSDKManager.Instance.ShowRewardVideoAd(() => {
                // After the video, the countdown is reset to the full OnLineButton_MaxTimeCD and
                // started, then the award is granted and today's count is raised.
                GameDataManager.Instance.onlineAwardTime = GameDataManager.Instance.ConfigData.OnLineButton_MaxTimeCD;
                OpneLineDownTime();
                GameDataManager.Instance.Award_ShwoSetDataOpenPage(1,UIName.NULL);
                GameDataManager.Instance.GameData.OnLineButton_TodayNum += 1;
            });
        });
    }
    #endregion

    /// <summary>
    /// 打开在线奖励 倒计时
    /// </summary>
    /// 
    public void OpneLineDownTime()
    {
        // Disabling the Button component blocks clicks until the countdown re-enables it.
        OnLineAward.enabled = false;
        onlineDownGame.SetActive(true);
        if (onLine==null)
        {
            onLine = StartCoroutine(OnLineAward_DownTime());
        }
    }

    /// <summary>
    /// 在线奖励 加载
    /// </summary>
    /// <returns></returns>
    IEnumerator OnLineAward_DownTime()
    {
        while (true)
        {
            // The time drops before the first wait, so starting from 60 shows 59 at once.
            GameDataManager.Instance.onlineAwardTime--;
            onLine_ShowTime.text = MyTool.Time_GetMinuSec(GameDataManager.Instance.onlineAwardTime);
            // Multiplying by 1f forces float division, so with a max of 60 and 30 left the fill is
            // 0.5 rather than the 0 that integer division would give.
            onLine_showProgress.fillAmount = 1f*GameDataManager.Instance.onlineAwardTime/GameDataManager.Instance.ConfigData.OnLineButton_MaxTimeCD;
            if (GameDataManager.Instance.onlineAwardTime <= 0)
            {
                // At zero the button comes back, the countdown object hides, and the coroutine
                // stops and clears onLine so a later reward can start a new one.
                OnLineAward.enabled = true;
                onlineDownGame.SetActive(false);
                if (onLine != null)
                {
                    StopCoroutine(onLine);
                    onLine = null;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    #region 初始化 开始按钮
    //开始游戏
    private void Awake()
    {
        NavigationdownAni = GetComponent<Animator>();
        // Needs a UI_Plugin in the scene for its Animator.
        pluginAni = FindObjectOfType<UI_Plugin>().GetComponent<Animator>();
        Init_superButton();
        InitDownButton();
        // The red packet and coin buttons both open the withdrawal page.
        RedPageButton.onClick.AddListener(() =>
        { 
            UIManagerFramework.Instance.ShowUI(UIName.WithdrawDeposit);
            Debug.Log("打开提现页面 !");
        });

        LngotButton.onClick.AddListener(() =>
        {
            UIManagerFramework.Instance.ShowUI(UIName.WithdrawDeposit);
            Debug.Log("打开提现页面 !");
        });

        startGameButton.onClick.AddListener(() =>
        {
            // The stamina check is skipped when closeGameOvePage is true, and the decrement below
            // still runs.
            if (UnityConfig.closeGameOvePage == false)
            {
                if (GameDataManager.Instance.GameData.VitCurrentNum <= 0)
                {
                    UIManagerFramework.Instance.ShowUI(UIName.VitAddPage);
                    return;
                }
            }

            NavigationdownAni.Play("NavigationDownClose", 0, 0f);
            pluginAni.Play("DownAni_PluginClose", 0, 0f);
            startGame_Obj.SetActive(false);
            GameDataManager.Instance.GameData.VitCurrentNum -= 1;
            // Regeneration stops at the cap and clears its handle, so it is restarted here after a
            // point is spent.
            OpenAddVit();
            // The level text shows LevelCurrentNum + 1, so level 0 reads 第1关.
            ShowUIData();
            WordGameManager.CreatNewLevel_Action();

        });

        addVitButton.onClick.AddListener(() => {
            UIManagerFramework.Instance.ShowUI(UIName.VitAddPage);
        });

        OpenAddVit();
        Debug.Log("新手引导 有没有完成 :" + GameDataManager.Instance.GameData.GuideIndex);
        // A GuideIndex of 0 opens the new-user guide.
        if (GameDataManager.Instance.GameData.GuideIndex==0)
        {
            UIManagerFramework.Instance.ShowUI(UIName.NewUserGuide);
        }

    }
    #endregion


    #region 显示UIshuju

    //显示UI数据
    public void ShowUIData()
    {
        //文字
        showLevel.text = string.Format("第{0}关", GameDataManager.Instance.GameData.LevelCurrentNum + 1);

        //红包
        showRedPage.text = $"{GameDataManager.Instance.GetHBMoney()}元";

        //金币
        showLngot.text = string.Format("{0}", GameDataManager.Instance.UserData.LngotMoney);

        //体力
        showVit.text = string.Format("{0}/{1}", GameDataManager.Instance.GameData.VitCurrentNum, GameDataManager.Instance.ConfigData.Vit_MaxNum);
    }

    #endregion

    /// <summary>
    /// 关闭
    /// </summary>
    public override void Close()
    {
        // Deactivating ends the stamina and online countdowns, so their handles are cleared and
        // ShowPage starts them again.
        timeAddVit = null;
        onLine = null;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // The stamina loop ends with this page, so the next Navigation starts its own.
        timeAddVit = null;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public override void Refresh()
    {
        // Texts are updated first, then the indicators and super red packet entry.
        ShowUIData();
        RefreshDown();
    }

#region 添加体力
    //体力恢复 协程
    public static Coroutine timeAddVit;

    /// <summary>
    /// Ticks once per second. With Vit_AddTimeLong of 300, the first tick loads 300, the next 300
    /// ticks count down to 0, and the following tick adds a point and reloads, so each point takes
    /// 301 ticks.
    /// </summary>
    IEnumerator DownTimeAddVit()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (GameDataManager.Instance.GameData.VitCurrentNum < GameDataManager.Instance.ConfigData.Vit_MaxNum)
            {
                if (timeCD==0)
                {
                    if (addVit==true)
                    {
                        GameDataManager.Instance.GameData.VitCurrentNum++;
                        // Refresh redraws the stamina text along with the other bar data.
                        Refresh();
                        addVit = false;
                    }
                    timeCD = GameDataManager.Instance.ConfigData.Vit_AddTimeLong;
                }
                else
                {
                    addVit = true;
                    timeCD -= 1;
                    // The timer text shows the remaining countdown as minutes and seconds.
                    showAddVitTime.text = MyTool.Time_GetMinuSec(timeCD);
                }
            }
            else
            {
                // At the cap, the countdown is reloaded, the timer text is cleared and the loop
                // stops. timeAddVit is static, so clearing it lets any Navigation restart the
                // loop; Close and OnDestroy clear it too, as the loop ends with the page.
                timeCD = GameDataManager.Instance.ConfigData.Vit_AddTimeLong;
                if (string.IsNullOrWhiteSpace(showAddVitTime.text) == false)
                {
                    showAddVitTime.text = null;
                }
                StopCoroutine(timeAddVit);
                timeAddVit = null;
            }
        }
    }

    //打开添加体力
    public void OpenAddVit()
    {
        //如果还没打开
        if (timeAddVit==null)
        {
            // Because the handle is static, only one regeneration loop runs across all Navigation
            // instances, though it runs on the instance that started it.
            timeAddVit=StartCoroutine(DownTimeAddVit());
        }
    }

#endregion

    /// <summary>
    /// 显示
    /// </summary>
    public override void ShowPage()
    {
        // Reopening restarts stamina regeneration and any unfinished online countdown that Close
        // cut off.
        OpenAddVit();
        if (GameDataManager.Instance.onlineAwardTime > 0)
        {
            OpneLineDownTime();
        }
        startGame_Obj.SetActive(true);
        NavigationdownAni.Play("Open", 0, 0f);
        pluginAni.Play("DownAni_PluginOpen", 0, 0f);

    }

    #region 初始化超级红包按钮
    /// <summary>
    /// These fields drive the super red packet entry, whose progress counts today's rewarded videos
    /// against SuperHBMaxLookVideoNumber.
    /// </summary>
    public Button superButton;
    public Text progre_Text;
    public Image progre_Image;
    public GameObject progress;
    public GameObject superHB;

    //初始化按钮
    public void Init_superButton()
    {
        //获得参数
        HttpTool.Instance.GetSuperHBData();
        // The super red packet data request is made before the button is wired, and the button
        // only opens SuperHBPage.
        superButton.onClick.AddListener(() =>
        {
            UIManagerFramework.Instance.ShowUI(UIName.SuperHBPage);
        });
    }

    //刷新按钮数据
    public void Refsh_superButton()
    {
        Debug.Log("刷新 超级红包 :" + GameDataManager.Instance.GameData.TodayIsGetSuperHB);
        //判断游戏是否今天领取完了
        if (GameDataManager.Instance.GameData.TodayIsGetSuperHB==1)
        {
            // A value of 1 means today's super red packet has been claimed, and the whole entry is
            // hidden.
            superHB.SetActive(false);
        }
        else
        {
            int currentView = GameDataManager.Instance.UserData.RewardTodayCount;
            // maxView is a float, so currentView / maxView is float division: 3 of 5 views gives a
            // fill of 0.6 and the text "3/5".
            float maxView = GameDataManager.Instance.ConfigData.SuperHBMaxLookVideoNumber;
            if (currentView < maxView)
            {
                progress.SetActive(true);
                progre_Image.fillAmount = currentView > maxView ? maxView : currentView / maxView;
                progre_Text.text = string.Format("{0}/{1}", currentView > maxView ? maxView : currentView, maxView);
            }
            else
            {
                // At or past the required number of views, the bar hides and the text asks the
                // player to claim the reward.
                progress.SetActive(false);
                progre_Text.text = "请领取奖励";
            }
        }



    }

    #endregion

}
