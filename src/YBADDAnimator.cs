using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YBADDAnimator : UIManagerController
{
    public RectTransform target;
    public RectTransform thisRect;

    Vector2 target_Pos;
    public Vector2 star_Pos;
    public float MaxDir;

    public Text showT;
    public Image showI;

    IEnumerator MoveTarget()
    {
        while (Vector3.Distance(thisRect.position, target_Pos) > 0.1f)
        {
            thisRect.position = Vector3.Lerp(thisRect.position, target_Pos, 0.7f * Time.deltaTime);
            float alpha = Vector3.Distance(thisRect.position, target_Pos) / (MaxDir / 2);
            if (Vector3.Distance(thisRect.position, target_Pos) < 0.13f)
            {

                SingletonMonoManager<UIManagerFramework>.Instance.Refresh(UIName.Navigation);
                alpha = 0;
            }

            showT.color = new Color(1, 1, 1, alpha);
            showI.color = new Color(1, 1, 1, alpha);
            yield return null;
        }

    }

    public override void Close()
    {
    }

    public override void Refresh()
    {
        showT.text = "+ " + SingletonMonoManager<GameDataManager>.Instance.HaveToReceiveYB;
        showI.color = new Color(1, 1, 1, 1);
        target = GameObject.Find("Canvas/Navigation(Clone)/NavigationUP/Lngot").GetComponent<RectTransform>();
        target_Pos = target.position;
        thisRect.position = star_Pos;

        MaxDir = Vector3.Distance(star_Pos, target_Pos);
        StartCoroutine(MoveTarget());
    }

    public override void ShowPage()
    {
        Refresh();
    }
}
