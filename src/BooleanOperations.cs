/*
 * Static helpers that return the logical result of two booleans, or the negation of one, as plain
 * methods.
 */
using UnityEngine;

public static class BooleanOperations
{
    public static bool AND(bool a, bool b)
    {
        if (a == true && b == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool OR(bool a, bool b)
    {
        if (a == true || b == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Both true gives false; otherwise the result is true if either input is, so exactly one true
    /// input gives true.
    /// </summary>
    public static bool XOR(bool a, bool b)
    {
        if (a && b)
        {
            return false;
        }
        else
        {
            return (a || b);
        }
    }
    public static bool NOT(bool a)
    {
        return !a;
    }

}
