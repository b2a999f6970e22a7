/*
 * Plays the level-complete effect. Show activates the object, and a coroutine hides it again one
 * second later. Start runs on the first activation and plays the same clip on both animators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡完成的动画
/// </summary>
public class PlayLevelOverEffect : MonoBehaviour, IUIMethod
{
    public Animator ani1;
    public Animator ani2;

    public void Close()
    {
       
    }

    public void Refresh()
    {

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        StartCoroutine(CloseEffect());
    }

    IEnumerator CloseEffect()
    {
        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        ani1.Play("New Animation");
        ani2.Play("New Animation");
    }


}
