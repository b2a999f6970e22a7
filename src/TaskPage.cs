/*
 * Builds the task list view from GameDataManager's tasks: tasks in state 0 go first, then
 * unclaimed tasks ordered by progress, then claimed ones. Row objects are loaded from Resources
 * and created once, one per task, on the first refresh, then reused and refilled on every Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TaskPage : MonoBehaviour, IUIMethod
{
    public Button closeButton;

    /// <summary>
    /// 任务初始Tf
    /// </summary>
    public Transform ATaskParent;

    /// <summary>
    /// 任务列表
    /// </summary>
    private List<ATaskBGShow> allATask_Arr;

    void Awake()
    {
        closeButton.onClick.AddListener(delegate { SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.TaskPage); });
    }

    private List<TaskData> this_TaskData_ArrList;

    private List<TaskData> SortTaskData;

    public void RefreshInitTaskPage()
    {
        this_TaskData_ArrList = SingletonMonoManager<GameDataManager>.Instance.Task_Data_ArrList;
        if (SortTaskData == null)
        {
            SortTaskData = new List<TaskData>();
        }

        SortTaskData.Clear();
        //除去领取过的 按照完成度进行排序 
        for (int i = 0; i < this_TaskData_ArrList.Count; i++)
        {
            // Each task lands in exactly one of three groups (state 0, unclaimed with another
            // state, claimed with another state), so the sorted list ends up with the same count
            // as the task list.
            if (this_TaskData_ArrList[i].isGetAward == false&&this_TaskData_ArrList[i].TaskState != 0)
            {
                SortTaskData.Add(this_TaskData_ArrList[i]);
            }
        }

        //对状态不为0的进行排序
        SortTaskData.Sort((x, y) =>
        {
            // Float casts give fractional progress, e.g. 3 of 4 is 0.75; higher progress comes first,
            // and equal progress compares as equal.
            return ((float) y.currentNumber / y.completeTargetNumber).CompareTo((float) x.currentNumber / x.completeTargetNumber);
        });

        //状态为0 的添加第一位 状态为领取过 的添加到 最后一位
        for (int i = 0; i < this_TaskData_ArrList.Count; i++)
        {
            if (this_TaskData_ArrList[i].TaskState == 0)
            {
                // Inserting at index 0 puts state 0 tasks ahead of all others but in reverse list
                // order: tasks A then B end up as B, A.
                SortTaskData.Insert(0,this_TaskData_ArrList[i]);
            }

            if (this_TaskData_ArrList[i].isGetAward && this_TaskData_ArrList[i].TaskState != 0)
            {
                SortTaskData.Add(this_TaskData_ArrList[i]);
            }
        }

        if (allATask_Arr == null)
        {
            // Rows are created only while the list is null, so their count is the task count at
            // the first refresh.
            allATask_Arr = new List<ATaskBGShow>();

            for (int i = 0; i < this_TaskData_ArrList.Count; i++)
            {
                ATaskBGShow Atask =
                    Instantiate(Resources.Load<GameObject>("Task/ATaskBGShow"), ATaskParent).GetComponent<ATaskBGShow>();
                allATask_Arr.Add(Atask);
            }
        }

        for (int i = 0; i < allATask_Arr.Count; i++)
        {
            // Row i shows the i-th task of the sorted order, not of the source list.
            allATask_Arr[i].SetATaskData(SortTaskData[i]);
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Refresh()
    {
        RefreshInitTaskPage();
    }

    public void Show()
    {
        Refresh();
    }
}
