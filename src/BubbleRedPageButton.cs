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
            // Unsubscribed before destroy so the manager's event doesn't call into a destroyed
            // object.
            SingletonMonoManager<UIManagerFramework>.Instance.showHeadAnimator -= ShowHead;
            Destroy(gameObject);
        });
        SingletonMonoManager<UIManagerFramework>.Instance.showHeadAnimator += ShowHead;
    }

    private void OnDestroy()
    {
        // However the bubble goes (its click, the scene or its manager), it frees its place so the
        // manager can spawn a replacement, and it leaves the head event.
        BubbleButtonManager.buttonCurrentNumber--;
        SingletonMonoManager<UIManagerFramework>.Instance.showHeadAnimator -= ShowHead;
    }

    public void ShowHead()
    {
        head.gameObject.SetActive(true);
    }
}
