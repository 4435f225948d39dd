/*
 * Holds one customer's order and the greet and serve time limits that TableScript uses for its
 * timers; lineUpWait is set only by the four-argument constructor and otherwise stays 0.
 */
using UnityEngine;

public class Customer
{
    public Order order;
    public float greetTime;
    public float serveTime;
    public float lineUpWait;

    public Customer(Order order, float greetTime, float serveTime)
    {
        this.order = order;
        this.greetTime = greetTime;
        this.serveTime = serveTime;
    }

    public Customer(Order order, float greetTime, float serveTime, float lineUpWait)
    {
        this.order = order;
        this.greetTime = greetTime;
        this.serveTime = serveTime;
        this.lineUpWait = lineUpWait;

    }

    public Order GetOrder()
    {
        return this.order;
    }


}
