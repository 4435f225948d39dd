/*
 * Serializable record of one store power-up: its type, cost, unlocked state and whether it is
 * active.
 */
using UnityEngine;

[System.Serializable]
public class StoreItemData
{
    public PowerUps name;
    public float cost;
    public bool unlocked;
    public bool active;
    /// <summary>
    /// active is not set here and starts false.
    /// </summary>
    public StoreItemData(PowerUps itemType, float cost, bool unlocked)
    {
        this.name = itemType;
        this.cost = cost;
        this.unlocked = unlocked;
    }
}
