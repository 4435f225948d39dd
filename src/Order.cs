/*
 * Read-only record of an order's id, display text, difficulty and accepted-attribute string;
 * TableScript passes that string with a meal's flags to OrderCompare.OrderLookUp.
 */
using UnityEngine;

public class Order
{
    private int id;
    private string orderText;
    private int difficulty;
    private string acceptedAttributes;

    public Order(int id, string orderText, int difficulty, string acceptedAttributes)
    {
        this.id = id;
        this.orderText = orderText;
        this.difficulty = difficulty;
        this.acceptedAttributes = acceptedAttributes;
    }

    public string GetOrderText()
    {
        return orderText;
    }
    public int GetDifficulty()
    {
        return difficulty;
    }
    public string GetAcceptedAttributes()
    {
        return acceptedAttributes;
    }
    public int GetId()
    {
        return id;
    }
    public void Print()
    {
        // Logs in the form id:text: Difficulty:n: Accepted Attributes: followed by the string, for
        // example 3:Soup: Difficulty:2: Accepted Attributes: …
        Debug.Log(GetId().ToString() + ":"
            + GetOrderText() + ": Difficulty:"
             + GetDifficulty().ToString() + ": Accepted Attributes: " + GetAcceptedAttributes());

    }

}
