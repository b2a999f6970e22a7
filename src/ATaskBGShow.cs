/*
 * Shows one task row and pays out its reward. SetATaskData stores the task and fills the texts,
 * and the button listener added in Awake reads that stored task when clicked. A click does nothing
 * until the task is complete and unclaimed; it then marks the task claimed and opens the award
 * page with a random ingot amount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务列表中的一条任务: 内容, 进度, 领取按钮
/// </summary>
public class ATaskBGShow : MonoBehaviour
{
    public Text taskMessage;
    public Text taskProgress;
    public Button getAward;
    public Text getAwardText;

    private TaskData taskData;

    private void Awake()
    {
        getAward.onClick.AddListener(() =>
        {
            if (taskData.isGetAward || taskData.currentNumber < taskData.completeTargetNumber)
            {
                return;
            }
            SingletonMonoManager<GameDataManager>.Instance.Task_SetIsGetAward(taskData.ID);
            // 奖励的元宝在 "最小_最大" 之间
            string[] range = SingletonMonoManager<GameDataManager>.Instance.ConfigData.Task_CommontoReceive.Split('_');
            // The int overload of Random.Range excludes its max, hence the +1: "10_20" gives 10 to
            // 20 inclusive.
            int yb = Random.Range(int.Parse(range[0]), int.Parse(range[1]) + 1);
            SingletonMonoManager<GameDataManager>.Instance.Award_ShwoSetDataOpenPage(0, UIName.NULL, 0, yb, true);
        });
    }

    public void SetATaskData(TaskData data)
    {
        taskData = data;
        taskMessage.text = data.taskMessage;
        taskProgress.text = string.Format("{0}/{1}", data.currentNumber, data.completeTargetNumber);
        if (data.isGetAward)
        {
            getAwardText.text = "已领取";
        }
        else
        {
            getAwardText.text = data.currentNumber < data.completeTargetNumber ? "未完成" : "领取";
        }
    }
}
