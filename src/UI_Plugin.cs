/*
 * Drives a bottom tab bar of toggles. Each toggle shows or hides its NotSecelt child as it
 * changes, and turning one on may run a tab action; of those, only the money tab opens a page,
 * WithdrawDeposit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Plugin : MonoBehaviour
{
    public Button shortVideo;
    public Button newsButton;

    public static Action BackHome_Action;

    public Toggle home_Tog;
    public Toggle getMoney_Tog;
    public Toggle shortVideo_Tog;
    public Toggle noval_Tog;
    public Toggle nwesGroup_Tog;
    private void Start()
    {
        shortVideo.onClick.AddListener(() =>
        {
        });
        newsButton.onClick.AddListener(() => {
        });
    }
    public AndroidJavaClass ShortVideoTool_Android;

    private void Awake()
    {
        // Static so other code can switch back to the home tab; each Awake overwrites it with this
        // instance's toggle.
        BackHome_Action = () =>
        {
            home_Tog.isOn = true;
        };

        home_Tog.onValueChanged.AddListener((ison) => { Setelect(ison, home_Tog, null); });
        getMoney_Tog.onValueChanged.AddListener((ison) =>
        {
            Setelect(ison, getMoney_Tog, () =>
            {
                SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.WithdrawDeposit);
            });
        });
        shortVideo_Tog.onValueChanged.AddListener((ison) =>
        {
            Setelect(ison, shortVideo_Tog, () =>
            {
            });
        });
        noval_Tog.onValueChanged.AddListener((ison) =>
        {
            Setelect(ison, noval_Tog, () =>
            {
            });
        });
        nwesGroup_Tog.onValueChanged.AddListener((ison) =>
        {
            Setelect(ison, nwesGroup_Tog, () =>
            {
            });
        });
        // Runs after the listeners are added so that selecting home updates its overlay; if home
        // is already on, setting isOn to true raises no change event.
        BackHome_Action();
    }
    /// <summary>
    /// ison,开启状态，target目标点击按键
    /// </summary>
    public void Setelect(bool IsOn, Toggle targrt, Action callBack)
    {
        if (IsOn)
        {
            callBack?.Invoke();
            targrt.transform.Find("NotSecelt").gameObject.SetActive(false);
        }
        else
        {
            targrt.transform.Find("NotSecelt").gameObject.SetActive(true);
        }
    }
}
