/*
 * Base for a withdrawal tier shown as one toggle of a ToggleGroup. SetToggle stores the tier ID
 * and callback, and the listener added in Awake reports that ID each time the toggle turns on, so
 * switching within the group reports the new tier. Turning off reports nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提现档位: ToggleGroup中的一个Toggle, 选中时报告档位ID
/// </summary>
public abstract class WDMoneyToggle : MonoBehaviour
{
    public Toggle toggle;
    public Text moneyText;

    private int id;
    private Action<int> onSelect;

    private void Awake()
    {
        toggle.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                onSelect?.Invoke(id);
            }
        });
    }

    protected void SetToggle(int _id, string money, ToggleGroup group, Action<int> _onSelect, bool isOn)
    {
        id = _id;
        onSelect = _onSelect;
        moneyText.text = money + "元";
        toggle.group = group;
        if (isOn)
        {
            // 已经选中时不会再触发onValueChanged
            if (toggle.isOn)
                onSelect(id);
            else
                toggle.isOn = true;
        }
    }
}
