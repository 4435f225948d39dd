using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUiController : MonoBehaviour
{
    // Class that controls the ui data,
    // the top bar with the game timer information
    // and the order bubbles with the timers above them

    private TimerScript gameTime;
    private Text gameTimeText;

    public List<TableInfoScript> tableInfos;
    public GameObject scoreBoard;



    /// <summary>
    /// Relies on child layout: child 0 holds the top bar with the timer at its child 1, the last
    /// child is excluded, and every child between is a table info display.
    /// </summary>
    private void Awake()
    {
        gameTime = transform.GetChild(0).GetChild(1).gameObject.GetComponent<TimerScript>();

        // Collect the table info displays
        int childCount = transform.childCount;
        // tableInfos is appended to, so any entries assigned in the Inspector stay in front and
        // shift the table ids.
        for(int i = 1; i < childCount-1; i++)
        {
            tableInfos.Add(transform.GetChild(i).gameObject.GetComponent<TableInfoScript>());
        }

        // Initialize them to show nothing 
        for(int i = 0; i < tableInfos.Count; i++)
        {
            // Table ids passed in from tables index this list directly, so its order must match
            // the table order.
            ToggleTimerVisible(i, false);
            SetAction(i, "");
            
        }

        scoreBoard.SetActive(false);

    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetGameTime(float t)
    {
        gameTime.InitializeTimer(t);
        gameTime.StartTimer();
        
    }

    public void SetAction(int tableId, string action)
    {
        tableInfos[tableId].SetAction(action);
    }

    public void RestartTime(int tableId, float runTime)
    {
        tableInfos[tableId].RestartAndRun(runTime);
    }

    public void ToggleTimerVisible(int tableId, bool alive)
    {
        tableInfos[tableId].gameObject.SetActive(alive);
    }


    public void ShowEndInfo(float review, float earnings)
    {
        scoreBoard.SetActive(true);

        // The scoreboard object must carry a ScoreboardScript; it is activated first so the
        // script's object is live when values are set.
        ScoreboardScript script = scoreBoard.GetComponent<ScoreboardScript>();
        script.SetStars(review);
        script.SetEarnings(earnings);

    }

}
