/*
 * Plays the ShowAni state on the assigned animator when the object starts.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


/// <summary>
/// 开始游戏窗口的动画
/// </summary>
public class Navigation_StartGameBG_Ani : MonoBehaviour
{
    public Animator ani;

    void Start()
    {
        ani.Play("ShowAni");
    }
}
