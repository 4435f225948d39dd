/*
 * Looks up a color by index in an editable list, with fallbacks instead of exceptions.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ColorData", menuName = "ScriptableObjects/ColorData", order = 1)]
public class ColorData : ScriptableObject
{

    public List<Color> colors;
    public Color GetColor(int colorNum)
    {
        if (colors.Count == 0)
        {
            return Color.grey;
        }
        // An out-of-range index, like 5 among three colors, yields the first.
        if (colorNum < 0 || colorNum >= colors.Count)
        {
            return colors[0];
        }
        return colors[colorNum];
    }
}
