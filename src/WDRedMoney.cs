/*
 * Sets up one red-packet withdrawal tier, showing the finish marker when finished is true, and
 * then runs WDMoneyToggle's shared toggle setup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包提现档位
/// </summary>
public class WDRedMoney : WDMoneyToggle
{
    public GameObject finish;

    public void SetShowState(GetMoneyOrLevelData data, bool finished, ToggleGroup group, Action<int> onSelect, bool isOn = false)
    {
        finish.SetActive(finished);
        SetToggle(data.ID, data.getmoneyNumber, group, onSelect, isOn);
    }
}
