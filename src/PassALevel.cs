/*
 * Level-complete page. It shows the level's money text and asks UIShowFeed for a countdown that
 * drives the upPage movement and the delayed continue button. On close it opens the red-envelope
 * page after every even-numbered level.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassALevel : UIManagerController
{
    public Text bodyText;

    public Button continueButton;

    public Transform upPage;
    public Vector2 starPos;

    private void Awake()
    {
        // Captured once in Awake, so each show passes UpPage the page's original position.
        starPos = upPage.GetComponent<RectTransform>().anchoredPosition;
        continueButton.onClick.AddListener(() =>
        {

            // While ISKSFeed returns true, the click is swallowed and the page stays open.
            if (ISKSFeed()) return;
            SingletonMonoManager<UIManagerFramework>.Instance.CloseUI(UIName.PassALevel);
        });
    }

    public override void Close()
    {
        CloseFeedShowTime();
        UICloseFeedOrBanner();

        // For example, level 4 opens CustomsClearanceRedEnvelopes and level 5 does not.
        if (SingletonMonoManager<GameDataManager>.Instance.GameData.LevelCurrentNum % 2 == 0)
        {
            SingletonMonoManager<UIManagerFramework>.Instance.ShowUI(UIName.CustomsClearanceRedEnvelopes);
        }
        gameObject.SetActive(false);
    }

    public override void Refresh()
    {
        bodyText.text = SingletonMonoManager<GameDataManager>.Instance.GetTextShowLevelGetMoney();
    }

    public override void ShowPage()
    {
        UIShowFeed
            (
                    (timeCD) =>
                    {
                        UpPage(timeCD, upPage, starPos);
                        StartCoroutine(DelayedButtonIE(timeCD));
                    }
            );
        Refresh();
    }
}
