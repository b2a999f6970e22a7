/*
 * Sets up one ingot withdrawal tier by passing its ID and amount to WDMoneyToggle's shared toggle
 * setup.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// 元宝提现档位
/// </summary>
public class WDIngotMoney : WDMoneyToggle
{
    public void SetShowState(LnfiniteGetMoneyData data, ToggleGroup group, Action<int> onSelect, bool isOn = false)
    {
        SetToggle(data.ID, data.moneyNum, group, onSelect, isOn);
    }
}
