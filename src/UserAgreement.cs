/*
 * Agreement page whose two buttons both close it through UIManagerFramework; Close hides the
 * object, while Show and Refresh do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserAgreement : MonoBehaviour, IUIMethod
{
    public Button Closebutton;
    public Button CloseButton1;
    void Awake()
    {
        Closebutton.onClick.AddListener(delegate
        {
            // Closing through UIManagerFramework rather than calling Close directly also clears
            // the page's open mark and re-runs the home check.
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.UserAgreement);
        });

        CloseButton1.onClick.AddListener(delegate
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.UserAgreement);
        });
    }


    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        
    }

    public void Show()
    {
       
    }
}
