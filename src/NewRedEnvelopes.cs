/*
 * A popup page that offers two buttons, both of which only ask UIManagerFramework to close it;
 * Close hides the object, while Show and Refresh do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRedEnvelopes : MonoBehaviour,IUIMethod
{
    public Button closeButton;

    public Button getButton;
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

    void Awake()
    {
        // Closing through UIManagerFramework rather than calling Close directly also clears the
        // page's open mark and re-runs the home check.
        closeButton.onClick.AddListener(delegate { SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NewRedEnvelopes); });

        getButton.onClick.AddListener(delegate
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NewRedEnvelopes);
        });
    }
}
