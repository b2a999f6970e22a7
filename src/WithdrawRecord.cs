/*
 * Shows withdraw records fetched through HttpTool.WXQuery by filling a pool of row components that
 * grows when needed. Show and Refresh both lead to RefreshWithdrawRecord, which updates the rows
 * once the query calls back. It shows the NotRecord object when the data is null and hides
 * leftover rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WithdrawRecord : MonoBehaviour, IUIMethod
{

    /// <summary>
    /// Rows are matched to records by index and are only ever added, never destroyed, so the pool
    /// keeps its largest size across refreshes.
    /// </summary>
    private List<AWithdrawRecord> AWithdrawRecordAll_ArrList = new List<AWithdrawRecord>();

    public Transform ARecordParent;
    public GameObject NotRecord;
    public Button close;
    private void Awake()
    {
        // The button closes the panel through the UI manager rather than by calling Close
        // directly.
        close.onClick.AddListener(() => { SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.WithdrawRecord); });
    }
    public void RefreshWithdrawRecord()
    {
        SingletonMonoManager<HttpTool>.Instance.WXQuery((List<WithdrawRecordData> data) =>
        {
            if (data != null)
            {
                NotRecord.SetActive(false);
                for (int i = 0; i < data.Count; i++)
                {
                    // Example: with 3 pooled rows and 5 records, rows 0 to 2 are reused and two
                    // new rows are instantiated under ARecordParent.
                    if (i < AWithdrawRecordAll_ArrList.Count)
                    {
                        AWithdrawRecordAll_ArrList[i].SetShowBody(data[i]);
                    }
                    else
                    {
                        AWithdrawRecord record = GameObject.Instantiate(Resources.Load<GameObject>("WithdrawRecord/AWithdrawRecord"), ARecordParent).GetComponent<AWithdrawRecord>();
                        record.SetShowBody(data[i]);
                        AWithdrawRecordAll_ArrList.Add(record);
                    }
                }
            }
            else
            {
                NotRecord.SetActive(true);
            }
            // Rows past this refresh's records are hidden, all of them when there are none.
            for (int i = 0; i < AWithdrawRecordAll_ArrList.Count; i++)
            {
                AWithdrawRecordAll_ArrList[i].gameObject.SetActive(data != null && i < data.Count);
            }
        });
    }

    public void Close()
    {
        // Pooled rows stay in place, so the next Show reuses them.
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        RefreshWithdrawRecord();
    }
    public void Show()
    {
        Refresh();
    }
}
