/*
 * Base for one-message pages: a subclass supplies PageName and Message, and Show and Refresh write
 * Message into the text. The close button asks UIManagerFramework to close PageName.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示页面: 显示一条消息, 按钮关闭
/// </summary>
public abstract class MessagePage : MonoBehaviour, IUIMethod
{
    public Text messageText;
    public Button closeButton;

    protected abstract UIName PageName { get; }

    protected abstract string Message { get; }

    private void Awake()
    {
        closeButton.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(PageName);
        });
    }

    public void Show()
    {
        Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        messageText.text = Message;
    }
}
