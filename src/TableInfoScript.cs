/*
 * Drives a table's info panel: an action icon picked by name and a countdown timer, found as
 * children 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableInfoScript : MonoBehaviour
{
    TimerScript timer;
    public List<Sprite> actionSprites;
    Image actionImage;
    public Sprite blankImage;

    private void Awake()
    {

        actionImage = transform.GetChild(2).gameObject.GetComponent<Image>();
        timer = transform.GetChild(3).gameObject.GetComponent<TimerScript>();

    }

    public void SetAction(string action)
    {

        // Awake has not run if the object has never been active, so the image is fetched when
        // first needed.
        if (actionImage == null)
        {
            Awake();
        }

        if (action == "greet")
        {
            actionImage.sprite = actionSprites[0];
            return;
        }
        if (action == "serve")
        {
            actionImage.sprite = actionSprites[1];
            return;
        }
        Debug.Log(actionImage);
        // Any other action, including the empty string, clears the icon.
        actionImage.sprite = blankImage;

    }

    public void RestartAndRun(float f)
    {

        timer.StopTimer();
        timer.ResetTimer();
        timer.InitializeTimer(f);
        timer.StartTimer();

    }
}
