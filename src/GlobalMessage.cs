/*
 * Shows the current GameDataManager.GlobalMessage and hides the page two seconds later. Show
 * restarts the timer, so a message shown while another is up gets its own full two seconds instead
 * of being hidden by the earlier timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局消息, 显示一会后自己消失
/// </summary>
public class GlobalMessage : MonoBehaviour, IUIMethod
{
    public Text messageText;

    private Coroutine hideCor;

    public void Show()
    {
        Refresh();
        if (hideCor != null)
        {
            StopCoroutine(hideCor);
        }
        hideCor = StartCoroutine(HideIE());
    }

    IEnumerator HideIE()
    {
        yield return new WaitForSeconds(2f);
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        messageText.text = SingletonMonoManager<GameDataManager>.Instance.GlobalMessage;
    }
}
