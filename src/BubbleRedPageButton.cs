using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class BubbleRedPageButton : MonoBehaviour
{
    public Button buttonBubble;

    public Action callBack;

    public Transform head;

    private void Awake()
    {
        buttonBubble.onClick.AddListener(() =>
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.BubbleRedPage);
            // Decrements before destroy so the manager can spawn a replacement.
            BubbleButtonManager.buttonCurrentNumber--;
            // Unsubscribed before destroy so the manager's event doesn't call into a destroyed
            // object; bubbles destroyed other ways stay subscribed.
            SingletonMonoManager<UIManagerFramework>.Instance.showHeadAnimator -= ShowHead;
            Destroy(gameObject);
        });
        SingletonMonoManager<UIManagerFramework>.Instance.showHeadAnimator += ShowHead;
    }

    public void ShowHead()
    {
        head.gameObject.SetActive(true);
    }
}
