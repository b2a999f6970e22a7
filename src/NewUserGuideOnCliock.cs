using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class NewUserGuideOnCliock : NewUserGuide, IPointerClickHandler
{
    private void Start()
    {
        ShowNewUserGuide();
    }

    Coroutine nextStep;

    public void OnPointerClick(PointerEventData eventData)
    {
        Psss(eventData, ExecuteEvents.pointerClickHandler);
        // A tap while the step is still waiting does not advance the guide again.
        if (nextStep == null)
        {
            nextStep = StartCoroutine(ShowNewUserGuideIE());
        }
    }

    IEnumerator ShowNewUserGuideIE()
    {
        // The short wait lets the forwarded click change the scene before the next target is
        // looked up.
        yield return new WaitForSeconds(0.1f);
        nextStep = null;
        ShowNewUserGuide();
    }
}
