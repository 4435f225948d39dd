/*
 * Keeps player progress in an asset: money, per-level records and store items with their active
 * flags. BuildGameData fills fresh lists and then SaveGame mirrors the lists into arrays, which
 * LoadGame turns back into lists, so the arrays must be filled before LoadGame runs. Power-up
 * lookups index items by the PowerUps value, which matches list position only because
 * BuildStoreData adds items in enum order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/PlayerData", order = 1)]

public class PlayerData : ScriptableObject
{
    public float money = -1;
    public float runningTips;
    public string returnToMenu = "main";
    public bool built;
    public LevelNames levelBeingPlayed;
    public List<LevelData> levels;
    public LevelData[] saveLevels;
    public List<StoreItemData> items;
    public StoreItemData[] saveItems;
    public SceneTransitions transition;

    [Space]
    [Header("PowerUP factors")]
    public float movementSpeedIncreaseFactor = 1.5f;
    public float jumpQuantityIncrease = 1;

    [Space]
    [Header("PowerUp Ideas")]
    public bool adjustAttributeDisplay = false;
    public bool adjustMovementSpeed = false;
    public bool adjustJumpQuantity = false;
    public bool adustAttributesActive = false;
    public bool movementSpeedBuffActive = false;
    public bool jumpQuantityActive = false;

    public void TurnOffPowerUps()
    {
        foreach (StoreItemData item in items)
        {
            item.active = false;
        }
    }
    public void ActivatePowerUp(StoreItemData item)
    {
        // Flips the chosen item's flag, then clears every other item, so at most one power-up
        // stays active; calling it twice on an active item turns everything off.
        items[(int)item.name].active = !items[(int)item.name].active;
        foreach(StoreItemData i in items)
        {
            if(i.name != item.name)
            {
                i.active = false;
            }

        }
    }
    public void EraseGameData()
    {
        Debug.Log(levels);
        foreach (LevelData level in levels)
        {
            level.unlocked = false;
            level.bestReview = 0;
            level.bestTips = 0;
        }
        foreach(StoreItemData data in items)
        {
            data.unlocked = false;
        }
        // TurnOffPowerUps clears the active flags, which the loops above leave untouched.
        TurnOffPowerUps();
        money = 0;
    }
    public void BuildGameData()
    {
        BuildLevelData();
        BuildStoreData();
        built = true;
        SaveGame();
    }

    public void BuildStoreData()
    {
        items = new List<StoreItemData>();
        int numOfItems = 3;
        for(int i = 0; i < numOfItems; i++)
        {
            items.Add(new StoreItemData((PowerUps)i, 250, false));
        }
    }

    public void BuildLevelData()
    {
        levels = new List<LevelData>();
        int numOfLevels = 5;
        for(int i = 0; i < numOfLevels; i++)
        {
            // Level i is built with i*250 and i, e.g. the third level (i = 2) gets 500 and 2.
            levels.Add(new LevelData((LevelNames)i, false, i*250, i, 0, 0));
        }
        money = 0;
    }
    public LevelData GetLevel(int lvl)
    {
        return levels[lvl];
    }

    public LevelData GetThisLevel()
    {
        // The end value and any value past the list both yield null rather than an index error.
        if(levelBeingPlayed == LevelNames.end)
        {
            return null;
        }
        if((int)levelBeingPlayed >= levels.Count)
        {
            return null;
        }
        return levels[(int)levelBeingPlayed];
    }
    public void SaveGame()
    {
        Debug.Log("Saving Game");
        // An empty levels list keeps the previous saveLevels array; an empty items list returns
        // early, keeping the previous saveItems too.
        if (levels.Count != 0) {
            saveLevels = new LevelData[levels.Count];
            for (int i = 0; i < levels.Count; i++)
            {
                saveLevels[i] = levels[i];
            }
        }
        if (items.Count == 0)
        {
            return;
        }
        saveItems = new StoreItemData[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            saveItems[i] = items[i];
        }
    }

    public void LoadGame()
    {
        Debug.Log("Loading Game");
        levels = new List<LevelData>();
        // Replaces both lists wholesale with the array contents, so changes made since the last
        // SaveGame are lost.
        for(int i = 0; i < saveLevels.Length; i++)
        {
            levels.Add(saveLevels[i]);
        }
        items = new List<StoreItemData>();
        for (int i = 0; i < saveItems.Length; i++)
        {
            items.Add(saveItems[i]);
        }
    }

    public StoreItemData GetStoreItem(int item)
    {
        return items[item];
    }

    public StoreItemData GetActivePowerUp()
    {
        foreach(StoreItemData item in items)
        {
            if (item.active)
            {
                return item;
            }
        }
        // With nothing active, returns a placeholder tagged PowerUps.end rather than null.
        return new StoreItemData(PowerUps.end, 0, false);
    }

}
