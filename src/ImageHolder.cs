/*
 * Holds two inspector-set sprite lists, one for levels and one for store items, and returns a
 * sprite by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ImageHolder : MonoBehaviour
{
    public Color color;

    [SerializeField]
    private List<Sprite> levelSprites;
    [SerializeField]
    private List<Sprite> storeSprites;
    public Sprite GetLevelSprite(int num)
    {
        // Negative or too-large indices return null instead of throwing, so callers get no sprite
        // for an unmatched value.
        if (num < 0 || num >= levelSprites.Count)
        {
            return null;
        }
        else
        {
            return levelSprites[num];
        }
    }
    public Sprite GetStoreSprite(int num)
    {
        if (num < 0 || num >= storeSprites.Count)
        {
            return null;
        }
        else
        {
            return storeSprites[num];
        }
    }
}
