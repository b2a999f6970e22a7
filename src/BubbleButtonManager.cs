using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleButtonManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the count is shared across instances and scene loads; each bubble decrements it
    /// when it is destroyed, and a destroyed manager gives back the spawns still waiting.
    /// </summary>
    public static int buttonCurrentNumber;

    public int buttonMaxNumber = 3;

    public Transform parent;
    
    public static System.Action CreatBubbleButton_Action;

    int count;

    /// <summary>
    /// 已计数 还在等待生成的气泡
    /// </summary>
    int pending;

    public void Awake()
    {
        // Lets other code request refills through the static action, bound to the most recently
        // awoken manager.
        CreatBubbleButton_Action = CreatBubbleButtonFunction;
    }

    void Start()
    {
        CreatBubbleButtonFunction();
    }

    public void CreatBubbleButtonFunction()
    {
        // Count is raised before the delayed spawn, so repeated calls never schedule more than
        // buttonMaxNumber.
        while (buttonCurrentNumber < buttonMaxNumber)
        {
            buttonCurrentNumber++;
            float timeCD = 0;
            if (count == 0)
            {
                // Initial fill spawns with no delay; once the third is scheduled, later spawns use
                // the cooldown table.
                if (buttonCurrentNumber == 3)
                {
                    count = 1;
                }
            }
            else
            {
                timeCD = GetimeCD();
            }
            pending++;
            StartCoroutine(CreatBubbleButton(timeCD));
        }
    }

    private void OnDestroy()
    {
        // The waiting spawns end with this manager, so their places in the count are given back.
        buttonCurrentNumber -= pending;
    }

    public float GetimeCD()/*获取冷却时间*/
    {
        // Returns the cooldown of the first tier whose maxNumber exceeds the stored bubble count;
        // 0 if none matches.
        for(int i=0;i< SingletonMonoManager<GameDataManager>.Instance.BubbleButton_CreatTime_Arr.Count; i++)
        {
            if (SingletonMonoManager<GameDataManager>.Instance.GameData.BubbleButton_CurrentNumber< SingletonMonoManager<GameDataManager>.Instance.BubbleButton_CreatTime_Arr[i].maxNumber)
            {
                return SingletonMonoManager<GameDataManager>.Instance.BubbleButton_CreatTime_Arr[i].timeCD;
            }
        }
        return 0;
    }

    IEnumerator CreatBubbleButton(float time)
    {
        yield return new WaitForSeconds(time);
        pending--;
        Instantiate(Resources.Load<GameObject>("BubbleRedPageButton_/BubbleRedPageButton"), parent);
    }
}
