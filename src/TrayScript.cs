/*
 * Serves meals from a tray: a scaled-down copy sits on the tray while servings remain, and each
 * Interact with a holder takes one serving and stacks a new copy on that holder.
 */
using UnityEngine;

public class TrayScript : Interactable
{
    public GameObject attachedMeal;
    public int mealCount = 4;
    // Start is called before the first frame update
    void Start()
    {
        if(mealCount > 0) 
        { 
            // Only one display copy is made regardless of mealCount; it is the tray's child,
            // removed when the count runs out.
            GameObject meal = Instantiate(attachedMeal, new Vector3(0,0,0), Quaternion.identity);
            meal.transform.localScale = new Vector3(.5f, .5f, .5f);
            meal.GetComponent<MealScript>().spawnSpot = transform.position + new Vector3(0, .72f, 0);
            meal.transform.parent = transform;
        }
    }
   
    public GameObject PickUpMeal()
    {
        if(mealCount > 0)
        {
            mealCount--;   
            if(mealCount <= 0)
            {
                // Assumes child 0 is the display meal created in Start.
                Destroy(transform.GetChild(0).gameObject);
            }
            return attachedMeal;
        }
        return null;
    }

    public override int Interact()
    {
        return 0;
    }

    public override int Interact(GameObject mealHolder)
    {
        MealHolderScript _mealHolder = mealHolder.GetComponent<MealHolderScript>();
        GameObject attachedMeal = PickUpMeal();
        if (attachedMeal != null)
        {
            // Each held meal raises the next by 1.5 units; with two held, the new one sits 3 units
            // above the holder.
            float stackedHeight = _mealHolder.Size() * 1.5f;
            Vector3 prefabOffset = new Vector3(0, stackedHeight, 0);

            GameObject meal = Instantiate(attachedMeal, new Vector3(0, 0, 0), Quaternion.identity);
            meal.GetComponent<MealScript>().spawnSpot = mealHolder.transform.position + prefabOffset;
            meal.transform.parent = mealHolder.transform;
            // The held instance is pushed, after the offset is computed so Size counts only meals
            // already held.
            _mealHolder.Push(meal);
        }
        else { Debug.Log("no meal to grab"); }
        return 0;
    }
}
