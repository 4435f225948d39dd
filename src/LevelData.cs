/*
 * Serializable record of one level's unlock state, unlock price, difficulty, best review and best
 * tips; the menu reads it to build level cards and to charge for unlocking.
 */
using UnityEngine;


[System.Serializable]
public class LevelData
{
    public LevelNames name { get; set; }
    public bool unlocked { get; set; }
    public float costToUnlock { get; set; }
    public float difficulty { get; set; }
    public float bestReview { get; set; }
    public float bestTips { get; set; }


    public LevelData(LevelNames name, bool unlocked, float costToUnlock, float difficulty, float bestReview
    , float bestTips)
    {
        this.name = name;
        this.unlocked = unlocked;
        this.bestReview = bestReview;
        this.costToUnlock = costToUnlock;
        this.difficulty = difficulty;
        this.bestTips = bestTips;
    }

}
