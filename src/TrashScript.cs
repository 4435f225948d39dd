using UnityEngine;

/// <summary>
/// Throws away the last held meal, taking it off the holder's stack, and counts it so its cost
/// can be charged.
/// </summary>
public class TrashScript : Interactable
{
    public int maxVolume = 10;

    public float costPerMeal = 1.5f;

    int mealsTrashed;
    public override int Interact()
    {
        return 0;
    }

    public override int Interact(GameObject mealHolder)
    {
        if (mealHolder.transform.childCount > 0)
        {
            TrashMeal(mealHolder.GetComponent<MealHolderScript>().Pop());
        }
        else
        {
            Debug.Log("Nothing to do");
        }
        return 0;
    }

    public void TrashMeal(GameObject meal)
    {
        Destroy(meal);
        mealsTrashed++;
    }

    /// <summary>
    /// Each trashed meal costs costPerMeal; four meals at 1.5 cost 6.
    /// </summary>
    public float GetTrashedFoodCost()
    {
        return mealsTrashed * costPerMeal;
    }
}
