/*
 * Runs one level of the restaurant round. Start sets the difficulty timers and builds the order
 * table for the level being played, collects the tables and fills a customer queue, then spawns
 * the player and applies the chosen power-up. Each frame, Update seats the front queued customer
 * at a random open table once the wait delay runs out, refills the queue, and counts down the game
 * clock. When time runs out or the served count reaches the total, GameOverSequence scores the
 * round once, writes money and best results into playerData, and starts a countdown back to the
 * main menu through the scene's LevelLoader.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameController : MonoBehaviour
{


    /// <summary>
    /// Set by GameOverSequence; after that, Update counts returnToMenuTime down and loads the main
    /// menu when it reaches zero.
    /// </summary>
    private bool returnToMenu = false;
    private float returnToMenuTime;
    
    public GameUiController uiController;
    public GameObject tableHolder;
    /// <summary>
    /// GetRandomOrder turns a random fraction of Count into a key, so the keys must run from 0 to
    /// Count-1 with no gaps.
    /// </summary>
    private Dictionary<int, Order> orderDb;

    /// <summary>
    /// Filled from tableHolder's direct children, in hierarchy order, by GetTables.
    /// </summary>
    private List<TableScript> tables;
    public List<TrashScript> trashes;
    public List<BottleContoller> bottles;

    public List<Customer> queuedCustomers;

    public float gameTime;
    /// <summary>
    /// Compared with totalCustomers in Update: reaching it stops new seating and ends the round.
    /// </summary>
    public int customersServed = 0; // how many customers have been served

    private bool gameOver = false;

    // Player Racoon Stuff
    // Player data and infromation
    [Space]
    [Header("Player data and infromation")]
    public PlayerData playerData;
    public GameObject playerPrefab;
    private GameObject player;

    
    // Tip Spawning Stuff
    [Space]
    [Header("Tips Stuff")]
    public CoinSpawner coinSpawner;

    // spawn Stuff
    [Space]
    [Header("Spawning Stuff")]
    public Transform spawnLocation;

    // Sound Controller Stuff
    [Space]
    [Header("Sound Controller")]
    public AudioHandler audioHandler;

    // in the start method, before the database is initialized, call the function that intializes these numbers based
    // on the levelboing played in player data. 
    // the intially set values are the orgional one before this call back

    //----Variables for the database ---
    // used in game controller when querying the orders
    
    [Space]
    [Header("Database Difficulty")]
    private bool diff = false;
    /// <summary>
    /// Ranges for each new customer's greet, serve and queue times; these defaults stay for any
    /// level that SetDifficultyTimers does not match.
    /// </summary>
    private float minGreet = 10;
    private float maxGreet = 50;
    private float minServe = 15;
    private float maxServe = 45;
    private float minQueue = 5;
    private float maxQueue = 15;

    /// <summary>
    /// Seconds between the round ending and the main menu load.
    /// </summary>
    public float startReturnToMenu = 5f;
    public float startGameTime = 60;
    public int totalCustomers = 10;

    /// <summary>
    /// Counts down to the next seating. The first customer waits out this starting value; later
    /// gaps come from the next queued customer's lineUpWait.
    /// </summary>
    public float customerWaitDelay = 5f;
    public float spawnTime = 2f;



    /// <summary>
    /// Order matters here. The timer ranges and the order table must exist before
    /// LoadInitialCustomerQueue draws customers, and tables must be collected before
    /// SetTableGameController. The player must be spawned before ApplyPowerUps and the audio lookup
    /// read its children.
    /// </summary>
    private void Start()
    {
        SetDifficultyTimers(playerData.levelBeingPlayed);
        InitializeOrderDataBase(playerData.levelBeingPlayed);
        GetTables();
        SetTableGameController();
        queuedCustomers = new List<Customer>();
        LoadInitialCustomerQueue();
        gameTime = startGameTime;
        uiController.SetGameTime(gameTime);
        returnToMenuTime = startReturnToMenu;

        SpawnPlayer();
        ApplyPowerUps();

        
        // Replaces any inspector value with the handler found at child 1, child 7 of the spawned
        // player, so it depends on the player prefab keeping that child layout.
        audioHandler = player.transform.GetChild(1).GetChild(7).GetComponent<AudioHandler>();
 
        audioHandler.PlaySong(playerData.levelBeingPlayed);



    }

    /// <summary>
    /// The checks are independent ifs, not else-if, and the last one compares against the enum
    /// member whose value is 0. The min and max values feed float Random.Range, which can return
    /// either end of the range.
    /// </summary>
    public void SetDifficultyTimers(LevelNames level)
    {

        if(level == LevelNames.Chasm)
        {
            minGreet = 15;
            maxGreet = 45;
            minServe = 45;
            maxServe = 50;
            minQueue = 0;
            maxQueue = 5;
        }


        if(level == LevelNames.Ladders)
        {
            minGreet = 15;
            maxGreet = 45;
            minServe = 35;
            maxServe = 40;
            minQueue = 10;
            maxQueue = 15;
        }

        if(level == LevelNames.Springs)
        {
            minGreet = 15;
            maxGreet = 45;
            minServe = 35;
            maxServe = 40;
            minQueue = 0;
            maxQueue = 5;
        }

        if(level == 0)
        {
            minGreet = 20;
            maxGreet = 50;
            minServe = 40;
            maxServe = 45;
            minQueue = 5;
            maxQueue = 10;
        }
        

        
    }


    void Update()
    {
        // Respawn by key works every frame, even after the round has ended.
        if(Input.GetKeyDown(KeyCode.R))
        {
            RespawnPlayer();
        }

        if(!gameOver)
        {// if game is not over
            // create new customers
            // loop through all customers and check to see if they availible
            if(customerWaitDelay <= 0)
            {// 
                // Once customersServed reaches totalCustomers, no one else is seated and the round
                // ends.
                if(customersServed < totalCustomers)
                {
                    // get a list of indeices for open tables
                    List<int> openTables = new List<int>();
                    // Indices of free tables are collected first so the random pick below chooses
                    // only among open tables, each with equal chance.
                    for(int i = 0; i < tables.Count; i++)
                    {
                        if(tables[i].GetTableOpen())
                        {// if the table is open
                            openTables.Add(i);
                        }
                    }

                    Debug.Log(openTables.Count);
                    
                    // With no free table the delay stays at or below zero, so this check repeats
                    // every frame until a table opens.
                    if(openTables.Count > 0)
                    {
                        // The int Range excludes its maximum, so rand stays below openTables.Count.
                        int rand = Random.Range(0, openTables.Count);
                        Customer c = queuedCustomers[0];
                        queuedCustomers.RemoveAt(0);
                        // Refilling before reading queuedCustomers[0] keeps the queue non-empty
                        // for the next wait delay; at least one customer is added each time.
                        LoadInitialCustomerQueue();
                        audioHandler.PlayEffect("arrive");
                        tables[openTables[rand]].SetCustomer(c);
                        // The gap before the next seating comes from whichever customer is now at
                        // the front of the refilled queue.
                        customerWaitDelay = queuedCustomers[0].lineUpWait;
                        
                    }
                    else
                    {
                        Debug.Log("No tables are open ");
                    }
                }
                else
                {
                    GameOverSequence();
                }
                
            }
            else
            {
                customerWaitDelay -= Time.deltaTime;
            }



            // update all the timers
            // manage the game timer
            if(gameTime <= 0 || customersServed == totalCustomers)
            {// if the timer has reached 0
                
                // This can be reached on several frames in a row; GameOverSequence's gameOver
                // check lets only the first call do any work, and the !gameOver test above skips
                // this block from the next frame on.
                GameOverSequence();

                // Game's over

            }
            else
            {
                gameTime -= Time.deltaTime;
            }
            
        }


        if(returnToMenu == true)
        {
            // When the countdown ends, the main menu is requested through the LevelLoader object
            // found by name, using the circle wipe transition.
            if(returnToMenuTime <= 0)
            {
                GameObject.Find("LevelLoader").GetComponent<LevelLoaderScript>().LoadSceneLevel("MainMenu", SceneTransitions.circlewipe);
                return;
            }
            returnToMenuTime -= Time.deltaTime;
        }


        
    }


    /// <summary>
    /// Falls back to the scene object named Spawn Location when none is assigned; Respawn later
    /// reuses the same transform.
    /// </summary>
    private void SpawnPlayer()
    {
        if(spawnLocation == null)
        {
            spawnLocation = GameObject.Find("Spawn Location").transform;
        }
        player = Instantiate(playerPrefab, spawnLocation.position, Quaternion.identity);
        
    }

    public void RespawnPlayer()
    {
        StartCoroutine(Respawn());
        
    }

    /// <summary>
    /// Turns off Movement control and hides child 0 of the player's child 1, resets child 1 onto
    /// the root, and moves the root to the spawn point. After spawnTime seconds it shows the child
    /// again and gives control back. Resetting the local position makes the child land on the spawn
    /// point rather than at its old offset from the root.
    /// </summary>
    IEnumerator Respawn()
    {
        Movement m = player.transform.GetChild(1).GetComponent<Movement>();

        m.controllerActive = false;
        player.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        player.transform.GetChild(1).localPosition = Vector3.zero;
        player.transform.position = spawnLocation.position;
        yield return new WaitForSeconds(spawnTime);
        player.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        m.controllerActive = true;
       
        
    }

    /// <summary>
    /// Only the single active power-up is applied. The speed case multiplies the current speed, so
    /// speed 5 with a factor of 1.5 becomes 7.5.
    /// </summary>
    private void ApplyPowerUps()
    {
        Movement movement = player.transform.GetChild(1).GetComponent<Movement>();
        switch(playerData.GetActivePowerUp().name)
        {
            case PowerUps.IncreasedMovementSpeed:
                Debug.Log("Increaseing Movement");
                movement.speed *= playerData.movementSpeedIncreaseFactor;
                Debug.Log(movement.speed);
                break;

            case PowerUps.DoubleJump:
                Debug.Log("More Jumps");
                movement.defaultAdditionalJumps = 2;
                break;

            case PowerUps.Dash:
                Debug.Log("Dash unlocked");
                movement.dashUnlocked = true;
                break;


            case PowerUps.end:
                break;

            default:
                Debug.Log("No Power up");
                break;
        }

        Debug.Log(playerData.GetActivePowerUp().name.ToString());
        
    }

    // helper methods
    private void SetTableGameController()
    {
        // sets the table's game controller
        for(int i = 0; i < tables.Count; i++)
        {
            tables[i].SetGameController(this, uiController);
        }
    }

    /// <summary>
    /// Every direct child of tableHolder is added whether or not it carries a TableScript, in which
    /// case GetComponent adds null. Without a holder, tables is never created.
    /// </summary>
    private void GetTables()
    {
        if(tableHolder != null)
        {
            tables = new List<TableScript>();
            foreach(Transform t in tableHolder.transform)
            {
                tables.Add(t.GetComponent<TableScript>());
            }
        }
        else
        {
            Debug.Log("Error, Assign GameObject to table holder");
        }
        
    }

    /// <summary>
    /// The gameOver guard makes the scoring and playerData updates happen once, even though Update
    /// can call this from two places in the same frame.
    /// </summary>
    private void GameOverSequence()
    {
        if(gameOver == false)
        {
            returnToMenu = true;
            gameOver = true;
            // end game, and pass info along to end display
            // Game Over Calculations
            float aggregatedReview = AggregateReviews();
            // Reviews are rounded to one decimal, so 3.46 becomes 3.5; earnings are rounded to
            // two, so 12.347 becomes 12.35.
            aggregatedReview = Mathf.Round(aggregatedReview*10)/10.0f;
            float earnings = CalculateEarnings();
            earnings = Mathf.Round(earnings*100)/100.0f;


            // send this to the GameUIController
            uiController.ShowEndInfo(aggregatedReview, earnings);


            Debug.Log("Average Review:" + aggregatedReview);
            Debug.Log("Net Earnings: " + earnings);
            // update the player based on the game results


            // Updating the Stars for the player
            // Updating the Money Earnings

            // multiply by a factor based on the level of the game first
            float levelFactor =  1f;
            // The cast makes the factor step by 0.1 per enum value: a level value of 3 gives 1.3,
            // so 20 in earnings adds 26 to money.
            levelFactor += (int)playerData.levelBeingPlayed/10f; // we do want an int conversion here
            playerData.money += earnings*levelFactor;


            // updating the level select stuff
            // players best review
            LevelData currentLevel = playerData.GetThisLevel();
            if(currentLevel != null)
            {
                // Best results keep the rounded, unscaled values, not the level-scaled money added
                // above.
                if(currentLevel.bestReview < aggregatedReview)
                {
                    // update it
                    currentLevel.bestReview = aggregatedReview;
                }

                // players best tips/earnings
                if(currentLevel.bestTips < earnings)
                {
                    currentLevel.bestTips = earnings;
                }
            }

            playerData.runningTips = 0;

            // Records end as the level in progress and levelSelect as the menu destination in
            // playerData.
            playerData.levelBeingPlayed = LevelNames.end;
            playerData.returnToMenu = "levelSelect";


        }
        
    }

    /// <summary>
    /// Averages over every review of every table rather than per table: reviews [4, 5] on one table
    /// and [3] on another give 12 / 3 = 4.
    /// </summary>
    private float AggregateReviews()
    {
        float avg = 0;
        int count = 0;
        Debug.Log("TableCount: " + tables.Count);
        for(int i = 0; i < tables.Count; i++)
        {// for every table
            count += tables[i].GetReviewList().Count;
            List<float> list = tables[i].GetReviewList();
            for(int n = 0; n < list.Count; n++)
            {// for every reivew in each table
                avg += list[n];
            }
        }

        // With no reviews the average is 0 rather than 0/0.
        if(count == 0)
        {
            return 0;
        }
        return (avg/count);
    }

    /// <summary>
    /// Earnings are the running tips minus every trash cost and bottle refill cost, so the result
    /// goes negative when the costs exceed the tips.
    /// </summary>
    private float CalculateEarnings()
    {// For the tips minus the food waster at the troash and the bottle fills
        // the running tips for the players
        float earnings = playerData.runningTips;
        // Zeroed as soon as it is read, so a second call would start from 0.
        playerData.runningTips = 0;
        // iterate thorugh trash and subtract the number of things at each trash
        for(int i = 0; i < trashes.Count; i++)
        {
            earnings -= trashes[i].GetTrashedFoodCost();
        }
        // support for bottle replacements
        for(int i = 0; i < bottles.Count; i++)
        {
            earnings -= bottles[i].GetBottleRefillCost();
        }
        return earnings;
    }

    // Customer Database
    private void LoadInitialCustomerQueue()
    {
        // initalize the customer queue with orders based on level
        int count = Mathf.FloorToInt(Mathf.Max(1f, 0.25f*totalCustomers));
        // Each call adds floor(max(1, totalCustomers / 4)) customers: a total of 10 gives 2 (2.5
        // floored), and a total of 3 gives 1 (0.75 raised to 1).
        for(int i = 0; i < count; i++)
        {
            Customer c = GetRandomCustomer();
            queuedCustomers.Add(c);
        }
    }

    private Order GetRandomOrder()
    {
        // helper method that returns a random order
        float val = (Random.Range(0, 100)/100.0f);
        // Int Random.Range(0, 100) gives 0 to 99, so val is at most 0.99 and the key stays below
        // Count: with 6 orders, 0.99 × 6 = 5.94, which floors to 5.
        return orderDb[Mathf.FloorToInt(val * orderDb.Count)];
    }

    private Customer GetRandomCustomer()
    {
        // helper method that returns a random customer
        Order o = GetRandomOrder();
        // Each timer is drawn independently from the ranges left by SetDifficultyTimers.
        float gTime = Random.Range(minGreet, maxGreet);
        float sTime = Random.Range(minServe, maxServe);
        float qTime = Random.Range(minQueue, maxQueue);
        return new Customer(o, gTime, sTime, qTime);
    }


    //----------------database inialization -----------------------    
    private void SetDifficulty(LevelNames lvl)
    {
        
    }


    //The way this works is that the doubles need to be inserted before the intial objects 
    // due to the doublecounter increment change
    public void InitializeOrderDataBase(LevelNames lvl)
    { // a database of orders 
        // Which groups are added depends on the level's position in the LevelNames order, so the
        // table size varies: 6 base orders, plus 12 each for ors, xors and ands, and 8 for each
        // double group.
        DifficultyBooleans booleans = new DifficultyBooleans(lvl);
        DoubleCounter count = new DoubleCounter(0, true);
        orderDb = new Dictionary<int, Order>();

        // C# evaluates arguments left to right, so the first GetNext gives the key and the second
        // gives the same number to the Order and then advances; keys and ids run 0, 1, 2 in step.
        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "s", 0, "0123"));
        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "v", 0, "0145"));
        

        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "g", 0, "0246"));
        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!s", 0, "4567"));
        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!v", 0, "2367"));
        orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!g", 0, "1357"));
        
        if(booleans.ors)
        {
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sVv", 1, "012345"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sV!v", 1, "012367"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sVv", 1, "014567"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sV!v", 1, "234567"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sVg", 1, "012346"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sV!g", 1, "012357"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sVg", 1, "024567"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sV!g", 1, "134567"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vVg", 1, "012456"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vV!g", 1, "013457"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vVg", 1, "023467"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vV!g", 1, "123567"));
        }

        if(booleans.xors)
        {
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sXv", 1, "2345"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sX!v", 1, "0167"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sXv", 1, "0167"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sX!v", 1, "2345"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sXg", 1, "1346"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sX!g", 1, "0257"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sXg", 1, "0257"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sX!g", 1, "1346"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vXg", 1, "1256"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vX!g", 1, "0347"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vXg", 1, "0347"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vX!g", 1, "1256"));
            
        }

        
        if(booleans.ands)
        {
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sAv", 1, "01"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sA!v", 1, "23"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sAv", 1, "45"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sA!v", 1, "67"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sAg", 1, "02"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sA!g", 1, "13"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sAg", 1, "46"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sA!g", 1, "57"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vAg", 1, "04"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "vA!g", 1, "15"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vAg", 1, "26"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!vA!g", 1, "37"));
        }

        if(booleans.doubleOrs)
        {
            // orders with only 1 instance of the premise
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sVvVg", 2, "0123456"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sVvV!g", 2, "0123457"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sV!vVg", 2, "0123467"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sV!vV!g", 2, "0123567"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sVvVg", 2, "0124567"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sVvV!g", 2, "0134567"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sV!vVg", 2, "0234567"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sV!vV!g", 2, "1234567"));
        }

        if(booleans.doubleAnds)
        {
            // orders with only 1 instance of the premise
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sAvAg", 2, "0"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sAvA!g", 2, "1"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sA!vAg", 2, "2"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sA!vA!g", 2, "3"));


            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sAvAg", 2, "4"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sAvA!g", 2, "5"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sA!vAg", 2, "6"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sA!vA!g", 2, "7"));
        }
            
        if(booleans.doubleXors)
        {
            // orders with 2 instance of the premise
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sXvXg", 2, "356"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sXvX!g", 2, "247"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sX!vXg", 2, "147"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "sX!vX!g", 2, "056"));
            

            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sXvXg", 2, "127"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sXvX!g", 2, "036"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sX!vXg", 2, "035"));
            orderDb.Add(count.GetNext(), new Order(count.GetNext(), "!sX!vX!g", 2, "124"));

        }
        Debug.Log("Count db:" + orderDb.Count);
        

        
    }


    /// <summary>
    /// With doubleCount set, it returns each number twice in a row before advancing; otherwise
    /// every call advances. Starting at 0 with doubling gives 0, 0, 1, 1, 2.
    /// </summary>
    private class DoubleCounter
    {
        private int count;
        private bool doubleCount;
        private bool toggle;

        public DoubleCounter(int start, bool doubleCount)
        {
            count = start;
            this.doubleCount = doubleCount;
            toggle = false;
        }

        public int GetNext()
        {
            if(doubleCount) // for get next, return the number before incrementing
            {
                if(!toggle)
                {
                    toggle = true;
                    return count;
                }
                else
                {
                    toggle = false;
                    return count++;
                }
                
            }
            else
            {
                return count++;
            }
        }
    }

    private class DifficultyBooleans
    {
        public bool ors;
        public bool xors;
        public bool ands;
        public bool doubleOrs;
        public bool doubleXors;
        public bool doubleAnds;

        public DifficultyBooleans(LevelNames lvl)
        {
            // These comparisons use the enum's numeric order, so any level at or past a threshold
            // gets that threshold's groups along with those of every lower threshold it also
            // passes.
            if(lvl >= LevelNames.Ladders)
            {
                ors = true;
                xors = true;
            }

            if(lvl >= LevelNames.Springs)
            {
                ands = true;
                doubleOrs = true;
            }
            if(lvl >= LevelNames.Cliff)
            {
                doubleXors = true;
                doubleAnds = true;
            }
        }
    }



    /// <summary>
    /// Plays the coin sound, then hands the amount and position to the coin spawner.
    /// </summary>
    public void SpawnCoins(float amount, Vector3 location)
    {
        audioHandler.PlayEffect("coinDrop");
        coinSpawner.SpawnCoins(amount, location);
    }


}
