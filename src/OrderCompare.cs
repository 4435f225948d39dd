using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks a meal's three boolean attributes against a string of accepted order codes, returning
/// true as soon as any code matches the meal.
/// </summary>
public static class OrderCompare
{
    /// <summary>
    /// Each digit '0' to '7' names one combination of the first three attributes, read as a
    /// three-bit number where a false attribute sets its bit: attribute 0 is worth 4, attribute 1
    /// is worth 2 and attribute 2 is worth 1. For example [true, false, true] matches only '2'.
    /// Other characters are logged and skipped. The list must hold at least three entries once a
    /// digit is read.
    /// </summary>
    public static bool OrderLookUp(List<bool> mealAttributes, string acceptableOrders)
    // given either an @^#~v representing the order it can be covered into 8 Total
    // different possibilities, and just look up each of those cases with a switch statement.
    {
        // grab all the mealOrders
        for (int i = 0; i < acceptableOrders.Length; i++)
        {
            switch (acceptableOrders[i])
            {
                case '0':
                    if (mealAttributes[0] && mealAttributes[1] && mealAttributes[2]) { return true; }
                    break;
                case '1':
                    if (mealAttributes[0] && mealAttributes[1] && mealAttributes[2] == false) { return true; }
                    break;
                case '2':
                    if (mealAttributes[0] && mealAttributes[1] == false && mealAttributes[2]) { return true; }
                    break;
                case '3':
                    if ((mealAttributes[0]) && mealAttributes[1] == false && mealAttributes[2] == false) { return true; }
                    break;
                case '4':
                    if ((mealAttributes[0] == false) && mealAttributes[1] && mealAttributes[2]) { return true; }
                    break;
                case '5':
                    if ((mealAttributes[0] == false) && mealAttributes[1] && mealAttributes[2] == false) { return true; }
                    break;
                case '6':
                    if (mealAttributes[0] == false && mealAttributes[1] == false && mealAttributes[2]) { return true; }
                    break;
                case '7':
                    if (mealAttributes[0] == false && mealAttributes[1] == false && mealAttributes[2] == false) { return true; }
                    break;
                default:
                    Debug.Log("Default case");
                    break;
            }
        }

        // Reached only when no character matched, including for an empty string.
        return false;
    }
}
