/*
 * Fills one withdrawal-record row: the amount in yuan, status 0 as under review, 1 as received and
 * any other value as not approved, and the time as MyTool formats it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提现记录中的一条
/// </summary>
public class AWithdrawRecord : MonoBehaviour
{
    public Text amountText;
    public Text statusText;
    public Text descText;
    public Text timeText;

    public void SetShowBody(WithdrawRecordData data)
    {
        amountText.text = data.amount + "元";
        statusText.text = data.status == 0 ? "审核中" : data.status == 1 ? "已到账" : "未通过";
        descText.text = data.desc;
        timeText.text = MyTool.Time_SecondsToDate(data.time);
    }
}
