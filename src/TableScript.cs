/*
 * Runs one table's customer cycle and scores it. SetCustomer occupies the table and starts a greet
 * timer. The first Interact while the table is occupied scores the greeting from the time left,
 * shows the order and starts a serve timer. A later Interact with a meal on the holder scores the
 * serving and passes the meal to GiveMeal, which compares it with the order, records a review and
 * a tip, spawns coins through the GameController and frees the table. The UI controller is kept in
 * step by table id, and SetGameController must be called before a customer arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class TableScript : Interactable
{

    public int tableId;
    List<float> reviews;
    List<float> tips;
    int interactionCount;
    public Customer customer;
    private OrderDisplayScript orderShower;
    private GameObject timerHolder;
    private TimerScript activeTimer;
    public GameObject timerPrefab;
    ServerPerformance serverPerformance;
    GameController gameController;
    GameObject customerSpriteHolder;
    GameUiController uiController;
    public float spawnHeight = 2f;
    bool tableOpen = true;

    private void Awake()
    {
        customer = null;
        // Children are read by position: 0 is the timer holder, 1 the order display and 2 the
        // customer sprite.
        timerHolder = transform.GetChild(0).gameObject;
        orderShower = transform.GetChild(1).gameObject.GetComponent<OrderDisplayScript>();
        customerSpriteHolder = transform.GetChild(2).gameObject;
        ToggleCustomerSprite(false);

        serverPerformance = null;
        reviews = new List<float>();
        tips = new List<float>();
    }

    public void SetGameController(GameController gameController, GameUiController uiController)
    {
        this.gameController = gameController;
        this.uiController = uiController;
    }


    private void IncreaseCustomersServed()
    {
        // Counted for every meal handed over, whether the customer is satisfied or not.
        gameController.customersServed++;
    }


    private void ToggleCustomerSprite(bool toggle)
    {
        customerSpriteHolder.SetActive(toggle);
    }

    public void SetCustomer(Customer customer)
    {
        tableOpen = false;
        ToggleCustomerSprite(true);
        this.customer = customer;
        StartTimer(true);

        // A fresh score record is made again at the greeting interaction and replaces this one.
        serverPerformance = new ServerPerformance();
    }

    public int GiveMeal(MealScript meal)
    {

        List<bool> mealAttributes = meal.attributesBool;

        string acceptedAttributes = customer.GetOrder().GetAcceptedAttributes();

        bool satisfied = OrderCompare.OrderLookUp(mealAttributes, acceptedAttributes);



        reviews.Add(GetReview(satisfied, meal.modified, serverPerformance));

        float tipAmount = GetTip(satisfied, meal.modified, serverPerformance);
        DropTip(tipAmount);
        tips.Add(tipAmount);

        IncreaseCustomersServed();

        tableOpen = true;
        orderShower.HideOrder();
        HideTimer();

        ToggleCustomerSprite(false);

        uiController.ToggleTimerVisible(tableId, false);
        Debug.Log("SETACTION");

        uiController.SetAction(tableId, "");
        Debug.Log("SETACTION");

        // The return value, 1 or −1, is what Interact passes back to its caller.
        if (satisfied)
        {
            return 1;
        }
        else
        {
            return -1;
        }

    }

    public float GetReview(bool happy, bool modified, ServerPerformance server)
    {

        // Example: a satisfied customer (+3), greet 1, serve 0.6 and a modified meal (−0.5) give
        // 4.1; the result never drops below 0 and is at most 5.
        float review = 0;

        if (happy)
        {
            review += 3;
        }

        review += server.GetGreetScore();
        review += server.GetServeScore();


        if (modified)
        {
            review -= 0.5f;
        }



        return Mathf.Max(review, 0);
    }

    public float tipMin;
    public float tipMax = 50;

    private float GetTip(bool satisfied, bool modified, ServerPerformance server)
    {
        float includedPerformance = 0;

        includedPerformance += server.GetGreetScore() + server.GetServeScore();

        if (satisfied)
        {
            includedPerformance += 3;
        }

        if (modified)
        {
            includedPerformance -= 0.5f;
        }

        // Dividing by 5 scales the best case to 1: the 4.1 above becomes 0.82, so a random draw of
        // 40 between tipMin and tipMax gives a tip of 32.8.
        includedPerformance /= 5;

        float addTipLevel = UnityEngine.Random.Range(tipMin, tipMax);
        Debug.Log("Performance: " + includedPerformance.ToString());
        Debug.Log("Random Tip: " + addTipLevel.ToString());

        addTipLevel *= includedPerformance;

        return addTipLevel;
    }

    public void DropTip(float tipAmount)
    {

        // Coins appear spawnHeight units above the table.
        gameController.SpawnCoins(tipAmount, transform.position + new Vector3(0, spawnHeight, 0));
    }

    public override int Interact()
    {
        Debug.Log("Time to show order");

        return 0;
    }

    public override int Interact(GameObject mealHolder)
    {

        // An open table ignores interaction; interactionCount tells the greeting step (0) apart
        // from the serving step.
        if (tableOpen == false)
        {
            if (interactionCount == 0)
            {
                interactionCount += 1;
                serverPerformance = new ServerPerformance();
                // The greeting is scored from the greet timer started in SetCustomer, before
                // StartTimer replaces it with the serve timer.
                serverPerformance.SetGreetScore(activeTimer.GetPercentRemaining());

                ShowOrder();

                StartTimer(false);

                return 0;
            }

            else if (mealHolder.transform.childCount > 0)
            {
                interactionCount = 0;
                serverPerformance.SetServeScore(activeTimer.GetPercentRemaining());
                // Pop throws on an empty stack, so the holder's stack must hold a meal whenever
                // the holder has children.
                GameObject mealToGive = mealHolder.GetComponent<MealHolderScript>().Pop();



                int status = GiveMeal(mealToGive.GetComponent<MealScript>());

                int mealCount = mealHolder.GetComponent<MealHolderScript>().Size();
                // After the pop, Size equals the index of the last child, so this destroys the
                // newest child, which is the popped meal when stack order and child order match.
                Destroy(mealHolder.transform.GetChild(mealCount).gameObject);


                return status;
            }
            else
            {
                Debug.Log("No meal to give");
            }

        }
        return 0;
    }


    private void ShowOrder()
    {
        if (customer != null)
        {
            orderShower.DisplayOrder(customer.order);
        }
    }

    public List<float> GetReviewList()
    {
        return this.reviews;
    }

    public List<float> GetTipsList()
    {
        return this.tips;
    }

    public bool GetTableOpen()
    {
        return this.tableOpen;
    }



    public class ServerPerformance
    {
        private float greetScore;
        private float serveScore;

        /// <summary>
        /// A value of 0.5 or more earns the full 1; below that it is doubled, so 0.3 scores 0.6.
        /// </summary>
        public void SetGreetScore(float timePercent)
        {
            if (timePercent >= .5f)
            {
                greetScore = 1;
                return;
            }
            greetScore = timePercent * 2;
        }

        public void SetServeScore(float timePercent)
        {
            if (timePercent >= .5f)
            {
                serveScore = 1;
                return;
            }
            serveScore = timePercent * 2;

        }

        public float GetGreetScore()
        {
            return greetScore;
        }

        public float GetServeScore()
        {
            return serveScore;
        }


    }

    private void HideTimer()
    {


        Destroy(activeTimer.gameObject);

        activeTimer = null;
    }

    private void StartTimer(bool forOrder)
    {

        float timeForAction;
        if (forOrder)
        {
            uiController.SetAction(tableId, "greet");
            timeForAction = customer.greetTime;
        }
        else
        {
            uiController.SetAction(tableId, "serve");
            timeForAction = customer.serveTime;
        }


        // Any earlier timer under the holder is destroyed so that only the new one remains.
        if (timerHolder.transform.childCount >= 1)
        {
            foreach (Transform child in timerHolder.transform)
            {
                Destroy(child.gameObject);
            }
        }

        var copy = Instantiate(timerPrefab, timerHolder.transform.position, Quaternion.identity);
        // Setting parent keeps the world position, so the timer ends up 2 units above the holder's
        // position.
        copy.transform.parent = timerHolder.transform;
        copy.transform.position = copy.transform.position + new Vector3(0, 2, 0);
        TimerScript tempTimer = copy.GetComponent<TimerScript>();


        tempTimer.InitializeTimer(timeForAction);
        tempTimer.StartTimer();

        activeTimer = tempTimer;

        uiController.ToggleTimerVisible(tableId, true);
        // The UI timer is restarted with the same duration so that both timers run together.
        uiController.RestartTime(tableId, timeForAction);

    }
}
