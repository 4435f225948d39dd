/*
 * Fills a scoreboard's star row, earnings text and difficulty row, found as its first three
 * children. Each setter runs Start itself if it has not run yet, so callers can set values right
 * after the object is activated, before Unity calls Start. Stars and difficulty use the same
 * scheme: the value is spread over the row's icons in child order, skipping any child named
 * "Background".
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardScript : MonoBehaviour
{

    private Transform starHolder;
    private Transform earningsHolder;
    private Transform diffHolder;

    private bool startRan;
    // Start is called before the first frame update
    void Start()
    {
        starHolder = transform.GetChild(0);
        earningsHolder = transform.GetChild(1);
        diffHolder = transform.GetChild(2);

        startRan = true;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetStars(float score)
    {
        if (startRan == false)
        {
            Start();
        }
        foreach (Transform child in starHolder)
        {
            if (child.name != "Background")
            {


                // Each icon's second child holds the Image whose fill shows that icon's share.
                child.GetChild(1).gameObject.GetComponent<Image>().fillAmount = 0f;

            }
        }
        foreach (Transform child in starHolder)
        {
            if (child.name != "Background")
            {
                // Each icon takes up to one unit of what remains: 2.5 over five stars gives fills
                // of 1, 1, 0.5, 0 and 0; zero or negative values leave every icon empty.
                float toSet = 0;
                if (score > 0)
                {
                    if (score >= 1)
                    {
                        toSet = 1;
                    }
                    else
                    {
                        toSet = score;
                    }
                }
                score -= toSet;

                child.GetChild(1).gameObject.GetComponent<Image>().fillAmount = toSet;

            }
        }
    }

    public void SetEarnings(float earnings)
    {
        if (startRan == false)
        {
            Start();
        }
        // Earnings are shown with default float formatting, with no rounding or currency sign.
        string earningsString = earnings.ToString();
        earningsHolder.GetChild(2).GetComponent<Text>().text = earningsString;

    }

    public void SetDifficulty(float difficulty)
    {
        if (startRan == false)
        {
            Start();
        }
        Debug.Log(diffHolder.childCount);
        foreach (Transform child in diffHolder)
        {
            if (child.name != "Background")
            {
                child.GetChild(1).gameObject.GetComponent<Image>().fillAmount = 0f;
            }
        }
        foreach (Transform child in diffHolder)
        {
            if (child.name != "Background")
            {
                float toSet = 0;
                if (difficulty > 0)
                {
                    if (difficulty >= 1)
                    {
                        toSet = 1;
                    }
                    else
                    {
                        toSet = difficulty;
                    }
                }
                difficulty -= toSet;

                child.GetChild(1).gameObject.GetComponent<Image>().fillAmount = toSet;

            }
        }

    }
}
