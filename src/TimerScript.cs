/*
 * Counts a duration down each frame and shows progress as a clock sprite chosen from the fraction
 * elapsed, with an optional time label, on either a UI Image or a SpriteRenderer. InitializeTimer
 * must set the duration before StartTimer will run. StopTimer pauses the countdown, which also
 * stops itself once runTime reaches zero. ResetTimer restores the full time and first sprite
 * without changing whether the timer runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
///  Timer for A trash object in game that keeps track of whether over time an  object has been in a state.
/// </summary>
public class TimerScript : MonoBehaviour
{
    /// <summary>
    /// UI mode needs an Image on this object and a Text on the first child; otherwise a
    /// SpriteRenderer is used.
    /// </summary>
    public bool isUiElement;
    public bool usingTextTime;
    /// <summary>
    /// Ordered from full to empty; the index is clamped to 16, so at least 17 sprites are used.
    /// </summary>
    public List<Sprite> clockSprites;

    SpriteRenderer spriteRenderer;
    Image image;
    Text timeText;
    /// <summary>
    /// -1 marks a timer with no duration yet.
    /// </summary>
    float startRunTime = -1f;
    bool startTimer = false;
    public float runTime;
    int lastSpriteNum;
    void Awake()
    {
        if (isUiElement)
        {
            image = GetComponent<Image>();
            timeText = transform.GetChild(0).gameObject.GetComponent<Text>();
        }
        else
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }
    }


    public void InitializeTimer(float startRunTime)
    {
        this.startRunTime = startRunTime;
    }
    public bool StartTimer()
    {
        // Returns false without starting when no duration is set; a successful start always begins
        // from the full duration.
        if (startRunTime != -1)
        {
            runTime = startRunTime;
            startTimer = true;
            return true;
        }
        else
        {
            return false;
        }

    }
    public void StopTimer()
    {
        startTimer = false;
    }
    public float GetPercentRemaining()
    {
        // Gives 1 at start and 0 at the end; the final frame can leave runTime just below zero, so
        // the result can dip slightly under 0.
        return runTime / startRunTime;
    }
    void Update()
    {
        if (startTimer)
        {
            // The frame that crosses zero still subtracts and animates; the next frame stops the
            // timer.
            if (runTime <= 0)
            {
                StopTimer();
            }
            else
            {
                runTime -= Time.deltaTime;

                AnimateTimer();
            }

        }

    }

    void AnimateTimer()
    {
        // The time label exists only in UI mode, since timeText is assigned only there.
        if (usingTextTime)
        {
            SetTimeText();
        }
        int numSprites = clockSprites.Count;
        // Maps elapsed fraction to a sprite: with 17 sprites and 30 of 60 seconds left, (1 - 0.5)
        // * 17 = 8.5 floors to 8.
        int spriteNum = Mathf.FloorToInt((1 - (runTime / startRunTime)) * numSprites);
        if (isUiElement)
        {
            // animate in UI
            if (spriteNum != lastSpriteNum)
            {
                if (spriteNum >= 16)
                {
                    spriteNum = 16;
                }
                else if (spriteNum < 0)
                {
                    spriteNum = 0;
                }

                image.sprite = clockSprites[spriteNum];
                lastSpriteNum = spriteNum;
            }
        }
        else
        {
            if (spriteNum != lastSpriteNum)
            {
                if (spriteNum >= 16)
                {
                    spriteNum = 16;
                }
                else if (spriteNum < 0)
                {
                    spriteNum = 0;
                }
                spriteRenderer.sprite = clockSprites[spriteNum];
                lastSpriteNum = spriteNum;
            }
        }

    }

    void SetTimeText()
    {
        int min = 0;
        int sec = 0;
        // From one minute up the label is minutes and zero-padded seconds: 75.4 gives 1:15 and
        // 65.2 gives 1:05.
        if (runTime >= 60)
        {
            min = Mathf.FloorToInt(runTime / 60);
            sec = Mathf.FloorToInt(runTime - (60 * min));
            string sortaSec = "";
            if (sec < 10)
            {
                sortaSec += "0";
            }
            sortaSec += sec.ToString();
            timeText.text = min.ToString() + ":" + sortaSec;
            return;
        }
        else if (runTime <= 0)
        {
            timeText.text = "0:00";
            return;
        }
        else
        {
            // Below a minute the label shows whole seconds and hundredths: 5.5 gives 5:50.
            min = Mathf.FloorToInt(runTime);
            sec = Mathf.FloorToInt(100 * (runTime - min));
            timeText.text = min.ToString() + ":" + sec.ToString("00");
            return;
        }
    }

    // used to reset the run timer to full if need be
    public void ResetTimer()
    {
        // startTimer and lastSpriteNum are left as they are, so a running timer keeps counting
        // down from full.
        runTime = startRunTime;
        if (isUiElement)
        {
            image.sprite = clockSprites[0];
        }
        else
        {
            spriteRenderer.sprite = clockSprites[0];
        }
    }
}
