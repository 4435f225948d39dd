/*
 * Handles the player's interactions in a level. Trigger enters and exits record which tagged
 * object is in reach, and the V key acts on it. Trash, button and kitchen targets receive the meal
 * holder, and kitchens are refused once the tray reaches maxMealsHeld. Table results drive a happy
 * or unhappy sound, a camera shake and a particle wave. Triggers also respawn the player on kill
 * boxes, launch springs, toggle ladder climbing and collect coins into the running tips. Awake
 * tints the level camera by the level being played.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerInteraction : MonoBehaviour
{
    public PlayerData playerData;
    public ColorData colorData;
    bool gamePaused = false;
    bool inMenu = false;
    bool jump = false;
    bool crouch = false;
    bool canGrabMeal = false;
    public bool canClimb = false;
    public bool isClimbing = false;
    public bool holdingMeal = false;
    bool showingButtonPopUp = false;
    public GameObject buttonPopUp;
    SpriteRenderer buttonSpriteRenderer;
    TrayScript activeTray;
    public GameObject mealHolder;
    MealHolderScript mealTray;
    /// <summary>
    /// Kitchen pickups are refused once the meal tray holds this many meals.
    /// </summary>
    public int maxMealsHeld = 3;
    /// <summary>
    /// The single target V acts on; the most recently entered tagged trigger replaces it.
    /// </summary>
    Interactable interactable = null;
    public ParticleSystem goodWave;
    public ParticleSystem badWave;
    GameController gameController;

    [Space]
    [Header("Sound Controller")]
    public AudioHandler audioHandler;
    private void Awake()
    {
        buttonSpriteRenderer = buttonPopUp.GetComponent<SpriteRenderer>();
        mealTray = mealHolder.GetComponent<MealHolderScript>();
        gameController = FindObjectOfType<GameController>();
        LevelNames lvlName = playerData.levelBeingPlayed;
        // The camera is found by position: the eighth child must carry a Camera component.
        Transform charSprite = transform.GetChild(7);
        Camera cam = charSprite.GetComponent<Camera>();
        // The level enum's numeric value picks the background color.
        cam.backgroundColor = colorData.GetColor((int)lvlName);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            // DOComplete finishes any tween already running on the camera so shakes do not stack;
            // this shake lasts 0.2 s at strength 0.5 with vibrato 14 and fades out. G and F give
            // the same good and bad feedback as a table result.
            Camera.main.transform.DOComplete();
            Camera.main.transform.DOShakePosition(0.2f, 0.5f, 14, 90f, false, true);
            goodWave.Play();
        }
        else if (Input.GetKeyDown(KeyCode.F))
        {
            Camera.main.transform.DOComplete();
            // The bad shake is longer and stronger: 0.5 s at strength 1.0.
            Camera.main.transform.DOShakePosition(0.5f, 1.0f, 15, 90f, false, true);
            badWave.Play();
        }

        // Interaction input is read only while neither paused nor in a menu.
        if (!gamePaused && !inMenu)
        {
            ProcessInputs();
        }
    }
    void ProcessInputs()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            if (interactable != null)
            {
                // Each tag branch returns after acting, so one V press acts on one target.
                if (interactable.gameObject.CompareTag("Trash"))
                {
                    interactable.Interact(mealHolder);
                    return;
                }
                if (interactable.gameObject.CompareTag("Button"))
                {
                    interactable.Interact(mealHolder);
                    return;
                }
                // The tray size is checked first, so at the cap the kitchen's Interact is not
                // called.
                if (interactable.gameObject.CompareTag("Kitchen"))
                {
                    //pick up item
                    if (mealTray.Size() >= maxMealsHeld)
                    {
                        Debug.Log("Cannot add any more meals");
                        return;
                    }
                    interactable.Interact(mealHolder);
                    return;
                }
                if (interactable.gameObject.CompareTag("Table"))
                {
                    // A status of 1 plays the happy feedback and -1 the unhappy one; any other
                    // value gives none.
                    int status = interactable.Interact(mealHolder);
                    if (status == 1)
                    {
                        audioHandler.PlayEffect("happy");
                        Camera.main.transform.DOComplete();
                        Camera.main.transform.DOShakePosition(0.2f, 0.5f, 14, 90f, false, true);
                        goodWave.Play();
                    }
                    else if (status == -1)
                    {
                        audioHandler.PlayEffect("unhappy");
                        Camera.main.transform.DOComplete();
                        Camera.main.transform.DOShakePosition(0.5f, 1.0f, 15, 90f, false, true);
                        badWave.Play();
                    }
                    return;
                }
            }
            else
            {
                Debug.Log("Interacting with Nothing");
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {

        // The tag checks run in sequence without else, and each one that sets interactable
        // overwrites the previous target.
        if (other.CompareTag("KillBox"))
        {
            gameController.RespawnPlayer();
        }
        if (other.CompareTag("Spring"))
        {
            SpringScript s = other.GetComponent<SpringScript>();
            Rigidbody2D rb2d = GetComponent<Rigidbody2D>();
            s.LaunchSpring(rb2d, audioHandler);

        }
        if (other.CompareTag("Button"))
        {
            // The button's BottleContoller sits on the trigger's parent; its bottleType enum value
            // indexes attributeSprites for the popup icon.
            BottleContoller b = other.transform.parent.GetComponent<BottleContoller>();
            buttonPopUp.SetActive(true);
            buttonSpriteRenderer.sprite = b.attributeSprites[(int)b.bottleType];
            interactable = b;
        }
        if (other.CompareTag("Ladder"))
        {
            canClimb = true;
        }
        if (other.CompareTag("Kitchen"))
        {
            interactable = other.GetComponent<TrayScript>();
        }
        if (other.CompareTag("Trash"))
        {
            interactable = other.GetComponent<TrashScript>();
        }
        if (other.CompareTag("Table"))
        {
            interactable = other.GetComponent<TableScript>();
        }
        if (other.gameObject.CompareTag("Coin"))
        {
            audioHandler.PlayEffect("coinPickUp");

            // The coin's value is added to the running tips before the coin object is destroyed.
            playerData.runningTips += other.gameObject.GetComponent<CoinScript>().GetValue();
            Destroy(other.gameObject);
        }


    }
    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving any button, kitchen, trash or table trigger clears interactable, whichever
        // object it holds at that moment.
        if (other.tag == "Button")
        {
            buttonSpriteRenderer.sprite = null;
            buttonPopUp.SetActive(false);
            interactable = null;
        }
        if (other.tag == "Kitchen")
        {
            canGrabMeal = false;
            activeTray = null;
            interactable = null;
        }
        if (other.CompareTag("Ladder"))
        {
            // Leaving a ladder also ends climbing, not only the ability to climb.
            canClimb = false;
            isClimbing = false;
        }
        if (other.CompareTag("Trash"))
        {
            interactable = null;
        }
        if (other.CompareTag("Table"))
        {
            interactable = null;
        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
    }


}
