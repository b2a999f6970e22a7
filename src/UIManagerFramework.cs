/*
 * Opens and closes pages by UIName: each page is loaded from Resources under the Canvas object on
 * first use, cached with its IUIMethod script, and shown or hidden through that script. A separate
 * set marks the pages opened by ShowUI and not yet closed by CloseUI. Each CloseUI checks that set
 * against uiShieldHome; when none of those pages is open, it schedules the bubble red envelope
 * animation and, on every second such check, an interstitial. The class also holds delayed-show,
 * slide-up and one-per-Text countdown helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManagerFramework : SingletonMonoManager<UIManagerFramework>, BaseInit
{
    /// <summary>
    /// Pages that count as off the home screen: while any of them is marked open, IsHome returns
    /// false and schedules nothing.
    /// </summary>
    public List<UIName> uiShieldHome = new List<UIName>
    {
        UIName.VersionUpDating,
        UIName.VitAddPage,
        UIName.VitAddPage_Verify,
        UIName.WithdrawDeposit,
        UIName.WithdrawRecord,
        UIName.LuckySlyderAdventures,
        UIName.TaskPage,
        UIName.GetAwardPage,
        UIName.GetAwardPage_verify,
        UIName.PassALevel,
        UIName.BubbleRedPage,
        UIName.CustomsClearanceRedEnvelopes,
        UIName.HeavenLikeAWindfall,
        UIName.NewRedEnvelopes,
        UIName.NotContinuousClickHBPage,
        UIName.HeavenWInYB,
        UIName.NewUserGuide,
        UIName.NewUserHBYBAward
    };
    /// <summary>
    /// 当前所有存在UI对象
    /// </summary>
    private Dictionary<UIName, UIGameObjectProperty> allUIPage;

    /// <summary>
    /// 当前打开的UI
    /// </summary>
    private Dictionary<UIName, int> UI_PageISShow = new Dictionary<UIName, int>();

    /// <summary>
    /// Holds the running countdown for each Text, so one Text never gets two countdowns at once.
    /// </summary>
    Dictionary<Text, Coroutine> downTime_Dir;

    public Coroutine showInCor;

    public void Init()
    {
        // Init runs only when SingletonMonoManager created this object, and ShowUI, CloseUI and
        // Refresh need allUIPage to be set.
        if (allUIPage == null)
        {
            allUIPage = new Dictionary<UIName, UIGameObjectProperty>();
        }
    }

    public bool GetUIPageIsShow(UIName name)
    {
        // True only for names passed to ShowUI and not yet to CloseUI; a page that hides itself by
        // other means stays marked.
        if (UI_PageISShow.ContainsKey(name))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 显示全局消息
    /// </summary>
    /// <param name="message"></param>
    public void ShowGlobalMessage(string message)
    {
        // Every 元宝 in the text is replaced by 红包 before the text is stored for the GlobalMessage
        // page and that page is opened.
        message = message.Replace("元宝", "红包");
        SingletonMonoManager<GameDataManager>.Instance.GlobalMessage = message;
        ShowUI(UIName.GlobalMessage);
    }

    /// <summary>
    /// 通过UI名字打开UI
    /// </summary>
    /// <param name="name"></param>
    public void ShowUI(UIName name)
    {
        if (headAni != null)
        {
            // Opening any page cancels a bubble animation still waiting from IsHome.
            StopCoroutine(headAni);
        }

        if (!UI_PageISShow.ContainsKey(name))
        {
            UI_PageISShow.Add(name, 0);
        }

        if (!allUIPage.ContainsKey(name) || allUIPage[name].ui == null)//这个地方是为了 有不存在或者被清理掉的情况程序正常生成
        {
            // A page destroyed by Unity compares equal to null, so its stale entry is dropped and
            // the prefab named after the enum value is loaded again.
            if (allUIPage.ContainsKey(name) && allUIPage[name].ui == null)
            {
                allUIPage.Remove(name);
            }
            GameObject go_ui = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name.ToString())
                , GameObject.Find("Canvas").transform);
            allUIPage.Add(name, new UIGameObjectProperty(go_ui, go_ui.GetComponent<IUIMethod>()));
            allUIPage[name].uiScript.Show();
        }
        else
        {
            allUIPage[name].ui.SetActive(true);
            allUIPage[name].uiScript.Show();
        }
    }

    public void CloseUI(UIName name)
    {
        // Names never shown are ignored, and the home check does not run for them.
        if (!allUIPage.ContainsKey(name))
        {
            return;
        }
        allUIPage[name].uiScript.Close();

        if (UI_PageISShow.ContainsKey(name))
        {
            UI_PageISShow.Remove(name);
        }

        // Closing re-checks the home state, which may start the bubble animation and the
        // interstitial.
        IsHome();
    }

    public void Refresh(UIName name)
    {
        if (!allUIPage.ContainsKey(name))
        {
            return;
        }
        allUIPage[name].uiScript.Refresh();
    }

    public IEnumerator ShowUI(UIName name, float time)
    {
        // Must be started as a coroutine; it waits time seconds and then calls the other ShowUI.
        yield return new WaitForSeconds(time);
        ShowUI(name);
    }

    public Vector2 PageTyraUp(Transform page, float timeCD, Vector2 starPos)
    {
        // A time of 0 leaves the page untouched and only returns starPos; any other time returns
        // starPos too.
        if (timeCD == 0)
        {
            return starPos;
        }

        //设置属性
        RectTransform pageRect = page.GetComponent<RectTransform>();
        pageRect.anchoredPosition = starPos;
        StartCoroutine(PageTyraUpIE(pageRect, timeCD));
        return starPos;
    }

    IEnumerator PageTyraUpIE(RectTransform pageRect, float timeCD)
    {
        yield return new WaitForSeconds(timeCD);

        // The y position becomes the page height divided by 2.5 and truncated: a height of 800
        // gives 320, and 801 also gives 320.
        pageRect.anchoredPosition = new Vector2(pageRect.anchoredPosition.x, (int)(pageRect.rect.height / 2.5f));
    }

    public static void PageSetAnchoredPosition(RectTransform rect, Vector2 postion)
    {
        rect.anchoredPosition = postion;
    }

    public static void PageSetAnchoredPosition(Transform obJ, Vector2 postion)
    {
        obJ.GetComponent<RectTransform>().anchoredPosition = postion;
    }

    #region 显示争强UI显示后等待时间

    public void ShowUIWaitTime(GameObject UI, float time = 0f)
    {
        // A time of 0 means the default wait of 2 seconds.
        if (time == 0)
        {
            StartCoroutine(DelayToShowUIIE(UI, 2f));
        }
        else
        {
            StartCoroutine(DelayToShowUIIE(UI, time));
        }
    }

    IEnumerator DelayToShowUIIE(GameObject UI, float time)
    {
        UI.SetActive(false);
        yield return new WaitForSeconds(time);
        UI.SetActive(true);
    }

    public void ShowUIDownTimeCD(int timeCD, Text showText, Action callBack = null)
    {
        if (downTime_Dir == null)
        {
            downTime_Dir = new Dictionary<Text, Coroutine>();
        }

        // One countdown per Text; a call while one is running on that text is ignored. One that
        // has already run out calls back at once and is not kept.
        if (!downTime_Dir.ContainsKey(showText))
        {
            Coroutine cor = StartCoroutine(DownTimeOnCliockButton(timeCD, showText, callBack));
            // The coroutine's first step runs inside StartCoroutine, so a countdown at 0 or below
            // has already called back and removed itself; adding it here would leave an entry that
            // blocks this Text for good.
            if (timeCD > 0)
                downTime_Dir.Add(showText, cor);
        }
    }

    IEnumerator DownTimeOnCliockButton(int timeCD, Text showText, Action callBack)
    {
        while (true)
        {
            // With timeCD 3 the text shows 2, 1 and 0 at one-second steps, then the next pass
            // calls back and frees the Text.
            if (timeCD <= 0)
            {
                if (callBack != null)
                {
                    callBack();
                }
                downTime_Dir.Remove(showText);
                yield break;
            }
            yield return new WaitForSeconds(1);
            showText.text = MyTool.Time_GetMinuSec(--timeCD);
        }
    }

    #endregion

    #region //t通过当前打开的界面  判断是否 在主界面 添加插屏刷新方法

    int count = 0;

    /// <summary>
    /// 当前是否为home界面
    /// </summary>
    /// <returns></returns>
    public bool IsHome()
    {
        for (int i = 0; i < uiShieldHome.Count; i++)
        {
            if (UI_PageISShow.ContainsKey(uiShieldHome[i]))
            {
                return false;
            }
        }
        //显示气泡红包
        // An earlier bubble animation still waiting is stopped, so ShowUI can stop the one pending.
        if (headAni != null)
        {
            StopCoroutine(headAni);
        }
        headAni = StartCoroutine(ShowQIPAOHBHead());

        // count alternates between 0 and 1, so only every second home check schedules an
        // interstitial: the first sets it to 1, and the second resets it to 0 and starts one.
        if (count < 1)
        {
            count++;
        }
        else
        {
            count = 0;
            showInCor = StartCoroutine(This_ShowInterstitialIE());
        }
        return true;
    }

    IEnumerator This_ShowInterstitialIE()
    {//避免和领奖页面冲突
        yield return new WaitForSeconds(1);
        This_ShowInterstitial();
        // Cleared after firing so CloseHomeInterstitial has nothing left to stop.
        showInCor = null;
    }

    public void This_ShowInterstitial()
    {
        Debug.Log("回到主界面了++++++++++++++++++++++++++++");
        SingletonMonoManager<ATSDKManager>.Instance.showInterstitial(false);
        
    }

    #endregion

    #region //t显示球球上面的红包

    Coroutine headAni; 

    public Action showHeadAnimator;

    IEnumerator ShowQIPAOHBHead()
    {
        // After five seconds only the first delegate in showHeadAnimator's invocation list is
        // called; later subscribers are skipped.
        yield return new WaitForSeconds(5);

        if (showHeadAnimator != null)
        {
            int count = 0;
            foreach (Action item in showHeadAnimator.GetInvocationList())
            {
                if (count > 0)
                {
                    break;
                }
                count++;
                item();
            }
        }
    }

    #endregion
}

/// <summary>
/// 管理界面上锁所对应的数据结构
/// </summary>
public class UIGameObjectProperty
{
    /// <summary>
    /// Cached page instance; Unity's null check on it tells ShowUI the page was destroyed.
    /// </summary>
    public GameObject ui;
    public IUIMethod uiScript;

    public UIGameObjectProperty(GameObject UI, IUIMethod script)
    {
        ui = UI;
        uiScript = script;
    }
}
