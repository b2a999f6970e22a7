/*
 * Moves a highlight mask over the successive targets of a first-run guide and passes clicks
 * through it to whatever lies beneath. The static nextNumber is a step counter shared by every
 * instance. ShowNewUserGuide fits the mask to the target for the current step and then advances
 * the counter, and once the counter passes 1 the guide closes and the NewUserHBYBAward page opens.
 * Psss forwards a pointer event to the first object under the pointer, other than the one hit,
 * that handles it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class NewUserGuide : MonoBehaviour, IUIMethod
{
    public static int nextNumber = 0;
    public Transform mask;

    public void ShowNewUserGuide()
    {
        if (nextNumber > 1)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.NewUserGuide);
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.NewUserHBYBAward);
            return;
        }

        // Step 0 targets the start-game button, and step 1 targets the word tile whose currentWord
        // equals the selected word's resultWord. Calls with nextNumber 0 and 1 each place the
        // mask, and the third call sees 2 and closes the guide.
        RectTransform maskRectTransform = null;
        RectTransform targetRectTransform = null;
        switch (nextNumber)
        {
            case 0:
                maskRectTransform = mask.GetComponent<RectTransform>();
                targetRectTransform = GameObject.Find("Canvas/Navigation(Clone)/Navigation_StartGameBG/StartGameButton").GetComponent<RectTransform>();
                break;
            case 1:
                maskRectTransform = mask.GetComponent<RectTransform>();
                var wordGameManager = GameObject.Find("Canvas/GameBG").GetComponent<WordGameManager>();
                var selectWordBG = GameObject.Find("Canvas/GameBG/SelectWordBG").transform;

                for (int i = 0; i < selectWordBG.childCount; i++)
                {
                    var wrodPrefabs = selectWordBG.GetChild(i).GetComponent<WrodPrefabs>();
                    if (wrodPrefabs.currentWord == wordGameManager.selectedWord.resultWord)
                    {
                        targetRectTransform = wrodPrefabs.transform.GetComponent<RectTransform>();
                        break;
                    }
                }

                break;
        }
        Debug.Log("当前是第几层 新手引导 :" + nextNumber.ToString());
        maskRectTransform.sizeDelta = new Vector2(targetRectTransform.rect.width, targetRectTransform.rect.height);
        maskRectTransform.anchoredPosition = MyTool.GetUGUIUIPos(targetRectTransform.transform.position);
        nextNumber++;
    }

    bool hasPassedEvent = false;
    //点击事件传递
    public void Psss<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        // Guards against re-entry: the forwarded event can reach this handler again, and the flag
        // makes that nested call return at once.
        if (hasPassedEvent) { return; }
        hasPassedEvent = true;

        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, list);
        GameObject currentObj = data.pointerCurrentRaycast.gameObject;

        for (int i = 0; i < list.Count; i++)
        {
            Debug.Log(list[i].gameObject.name);
            if (currentObj != list[i].gameObject)
            {
                // Execute reports whether a handler ran, so only the first object that handles the
                // event receives it.
                if (ExecuteEvents.Execute(list[i].gameObject, data, function))
                {
                    break;
                }
            }
        }
        list.Clear();
        hasPassedEvent = false;
    }

    public void Show()
    {

    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public void Refresh()
    {

    }

}
