/*
 * Draws a bottle's fill level and, on each use while not empty, spends one unit to switch on this
 * bottle's attribute on the newest meal of a meal holder. Start sets the bottle and button art
 * using bottleType as an index, and gathers the spicy, vegan and gluten level lists in that order,
 * so one value picks the art, the level sprites and the meal attribute. Every volume change ends
 * in UpdateBottle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BottleContoller : Interactable
{
    public AttributeNames bottleType;
    private SpriteRenderer volumeSprite;
    public List<Sprite> bottleSprites;
    public List<Sprite> buttonSprites;
    public List<Sprite> attributeSprites;
    private List<List<Sprite>> amountList;
    public List<Sprite> spicyAmount;
    public List<Sprite> veganAmount;
    public List<Sprite> glutenAmount;
    public int maxVolume = 6;
    public int currentVolume = 6;
    public float costPerUnit = 0.25f;
    const float SLOPE = .15f;
    const float B_VALUE = .5f;
    const float FULL_SPRITE_AMOUNT = 6;

    // Start is called before the first frame update
    void Start()
    {
        // Children are read by position: 0 is the bottle art, 1 the button art, and 2 the level
        // sprite that UpdateBottle moves and swaps.
        volumeSprite = transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>();

        amountList = new List<List<Sprite>>();

        amountList.Add(spicyAmount);
        amountList.Add(veganAmount);
        amountList.Add(glutenAmount);

        GameObject bottleSprite = transform.GetChild(0).gameObject;
        GameObject buttonSprite = transform.GetChild(1).gameObject;
        bottleSprite.GetComponent<SpriteRenderer>().sprite = bottleSprites[(int)bottleType];
        buttonSprite.GetComponent<SpriteRenderer>().sprite = buttonSprites[(int)bottleType];

        UpdateBottle();
    }

    public void UpdateBottle()
    {
        float ratio = (float)currentVolume / maxVolume;

        // Example: 4 of 6 gives a ratio of 0.667, step 4 and a y of 4 × 0.15 − 0.5 = 0.1; a full
        // bottle sits at 0.4 and an empty one at −0.5.
        int spriteVolume = (int)Mathf.Round(FULL_SPRITE_AMOUNT * ratio);

        float newYPos = spriteVolume * SLOPE - B_VALUE;


        volumeSprite.transform.localPosition = new Vector3(0, newYPos, 0);
        // Clamping keeps the step a valid index, so each level list needs seven sprites, one per
        // step from 0 to 6.
        if (spriteVolume < 0)
        {
            spriteVolume = 0;
        }
        if (spriteVolume > FULL_SPRITE_AMOUNT)
        {
            spriteVolume = (int)FULL_SPRITE_AMOUNT;
        }

        volumeSprite.sprite = amountList[(int)bottleType][spriteVolume];
    }

    public void FillBottle(int amount)
    {
        currentVolume += amount;
        if (currentVolume > maxVolume)
        {
            currentVolume = maxVolume;
        }
        UpdateBottle();
    }

    public void FillBottle()
    {
        currentVolume = maxVolume;
        UpdateBottle();
    }

    public void EmptyBottle()
    {
        currentVolume = 0;
        UpdateBottle();
    }

    public void UseBottle(int amount)
    {
        currentVolume -= amount;
        if (currentVolume <= 0)
        {
            currentVolume = 0;
        }
        UpdateBottle();
    }

    public override int Interact()
    {
        return 0;
    }

    public override int Interact(GameObject mealHolder)
    {
        // An empty bottle adds nothing.
        if (currentVolume <= 0)
        {
            return 0;
        }
        // The unit is spent even when the holder has no meal.
        UseBottle(1);
        int lastMealIndex = mealHolder.transform.childCount - 1;
        if (mealHolder.transform.childCount > 0)
        {
            // The last child is the newest meal; passing true switches on the attribute at this
            // bottle's index.
            mealHolder.transform.GetChild(lastMealIndex).gameObject.GetComponent<MealScript>().Modify((int)bottleType, true);
        }
        else
        {
            Debug.Log("Bottle used, no meal");
        }
        return 0;
    }

    public float GetBottleRefillCost()
    {

        // With 2 of 6 left, the cost is 0.25 × 4 = 1.0.
        return costPerUnit * (maxVolume - currentVolume);
    }
}
