/*
 * Shows the privacy policy page. It implements IUIMethod directly instead of deriving from
 * UIManagerController, and both its buttons close it through UIManagerFramework. Show and Refresh
 * do nothing, and Close only deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 隐私协议
/// </summary>
public class PrivacyPolicy : MonoBehaviour, IUIMethod
{
    public Button Closebutton;
    public Button CloseButton1;

    private void Awake()
    {
        Closebutton.onClick.AddListener(() =>
        {
            UIManagerFramework.Instance.CloseUI(UIName.PrivacyPolicy);
        });

        CloseButton1.onClick.AddListener(() =>
        {
            UIManagerFramework.Instance.CloseUI(UIName.PrivacyPolicy);
        });
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {

    }

    public void Show()
    {

    }
}
