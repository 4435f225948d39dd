/*
 * Runs the main menu. Panels are switched by Navigate, which first hides every panel, clears the
 * level choice and destroys any generated cards, then shows the panel named by a destination
 * string; unknown strings fall back to the main panel. Start builds the save data on the first
 * run, loads it, and opens the page named by playerData.returnToMenu before resetting that to
 * "main". The level-select and store pages are filled with cards made from playerData's lists and
 * laid out in a grid. Buying a level or a power-up deducts playerData.money and rebuilds the cards
 * so they show the new state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    [Space]
    [Header("GameObject holders")]
    public ImageHolder imageHolder;
    public GameObject mainMenuHolder;
    public GameObject instructionsHolder;
    public GameObject playMenuHolder;
    public GameObject areYouSureHolder;
    public GameObject levelSelectHolder;
    public GameObject levelCardsHolder;
    public GameObject walletHolder;
    public GameObject startButton;
    public GameObject storeHolder;
    public GameObject storeCardHolder;

    public LevelLoaderScript levelLoader;


    [Space]
    [Header("Prefabs")]
    public GameObject levelCardPrefab;
    public GameObject storeCardPrefab;

    [Space]
    [Header("Data")]
    public PlayerData playerData;
    public LevelNames levelSelection;

    private List<GameObject> pages;

    [Space]
    [Header("Sound Controller")]
    public AudioHandler audioHandler;

    public int pageCount;

    // Start is called before the first frame update
    void Start()
    {
        //build new game data if it has not been built yet.
        if (playerData.built == false)
        {
            playerData.BuildGameData();
        }

        //load the player data
        playerData.LoadGame();

        // Loading comes first because Navigate refreshes the wallet from playerData.money.
        Navigate(playerData.returnToMenu);


        // Reset so the next start opens on the main page unless another destination is set first.
        playerData.returnToMenu = "main";

        Transform instructionHolder = instructionsHolder.transform.GetChild(0);
        pages = new List<GameObject>();

        // Each direct child of the first instructions child is one page, taken in hierarchy order.
        foreach (Transform child in instructionHolder)
        {
            pages.Add(child.gameObject);
        }
        audioHandler.PlaySong(LevelNames.end);

    }



    public void TurnOffMenus()
    {
        mainMenuHolder.SetActive(false);
        instructionsHolder.SetActive(false);
        playMenuHolder.SetActive(false);
        areYouSureHolder.SetActive(false);
        SetWallet(false);
        levelSelectHolder.SetActive(false);
        // LevelNames.end marks that no level is chosen; StartGame does nothing while it holds this
        // value.
        levelSelection = LevelNames.end;
        storeHolder.SetActive(false);
        DestroyLevelCards();
        DestroyStoreCards();
    }

    public void Navigate(string destination)
    {
        TurnOffMenus();
        switch (destination)
        {
            case "main":
                mainMenuHolder.SetActive(true);
                break;
            case "play":
                playMenuHolder.SetActive(true);
                SetWallet(true);
                break;
            case "how":
                instructionsHolder.SetActive(true);
                pageCount = 0;
                TurnPage(pageCount);
                break;
            case "areYouSure":
                areYouSureHolder.SetActive(true);
                break;
            case "levelSelect":
                levelSelectHolder.SetActive(true);
                SetWallet(true);
                GenerateLevelCards();
                break;
            case "wallet":
                SetWallet(true);
                break;
            case "store":
                storeHolder.SetActive(true);
                SetWallet(true);
                GenerateStoreCards();
                break;
            default:
                mainMenuHolder.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The scoreboard text is refreshed from playerData.money even when the wallet is being hidden.
    /// </summary>
    private void SetWallet(bool on)
    {
        walletHolder.SetActive(on);
        GameObject scoreBoard = walletHolder.transform.GetChild(0).gameObject;
        scoreBoard.GetComponent<ScoreboardScript>().SetEarnings(playerData.money);
    }

    public void InSceneTransition()
    {
        levelLoader.InSceneTransition();
    }

    public void QuitButtonPress()
    {
        Debug.Log("quit button pressed");
        playerData.returnToMenu = "main";
        playerData.SaveGame();

        Application.Quit();

    }

    public void FlipPageButton(int direction)
    {
        pageCount += direction;

        // Clamps to the first and last page: with 3 pages, pressing forward on page 2 gives 3,
        // which is pulled back to 2.
        if (pageCount >= pages.Count)
        {
            pageCount = pages.Count - 1;
        }
        if (pageCount < 0)
        {
            pageCount = 0;
        }
        TurnPage(pageCount);
    }

    public void TurnPage(int page)
    {
        for (int i = 0; i < pages.Count; i++)
        {
            pages[i].SetActive(false);
        }

        pages[page].SetActive(true);
    }

    public void EraseGame()
    {
        Debug.Log("Erasing Game Progress");
        playerData.EraseGameData();
        playerData.SaveGame();
        // Reloading after saving brings the in-memory data in line with what was just written.
        playerData.LoadGame();
    }

    public void AreYouSureButton(bool eraseGame)
    {
        Debug.Log(eraseGame);
        if (eraseGame)
        {
            EraseGame();
            Navigate("main");
        }
        else
        {
            Navigate("main");
        }
    }


    public void PlaceSelection(LevelNames selection)
    {
        startButton.SetActive(true);
        levelSelection = selection;

    }

    #region Level Select

    private void GenerateLevelCards()
    {
        SetWallet(true);
        Vector2 padding = new Vector2(10, 10);
        playerData.LoadGame();

        // The scale is set on the prefab itself, so every card instantiated from it is created at
        // half size.
        float size = 0.5f; //Scale of card.

        levelCardPrefab.transform.localScale = new Vector2(size, size);

        float width = gameObject.GetComponent<RectTransform>().rect.width - padding.x;
        float height = gameObject.GetComponent<RectTransform>().rect.height;

        // Each slot is the scaled card plus 10 units of padding, rounded down to whole units.
        int cardWidth = Mathf.FloorToInt(levelCardPrefab.GetComponent<RectTransform>().rect.width * size + padding.x);
        int cardHeight = Mathf.FloorToInt(levelCardPrefab.GetComponent<RectTransform>().rect.height * size + padding.y);

        int countWidth = 0;
        int countHeight = 0;
        foreach (LevelData level in playerData.levels)
        {

            GameObject card = Instantiate(levelCardPrefab, levelCardsHolder.transform, false);


            RectTransform tab = card.GetComponent<RectTransform>();
            card.GetComponent<LevelCardScript>().SetCard(level, this);


            // A card wraps when its right edge would pass the width; the first row wraps half a
            // card earlier, leaving space at the top right of the first row.
            if ((countWidth + 1) * cardWidth > width || (countWidth * cardWidth > width - cardWidth * 1.5f && (countHeight == 0)))
            {
                countHeight += 1;
                countWidth = 0;
            }


            // Example: a usable width of 790 and 110-unit slots give six cards on the first row
            // (it wraps when 660 > 625) and seven on later rows (they wrap when 880 > 790); each
            // row moves down by one slot.
            Vector2 newPos = new Vector2(countWidth * cardWidth + padding.x, -countHeight * cardHeight - padding.y);
            tab.anchoredPosition = newPos;
            countWidth += 1;
        }

    }

    private void DestroyLevelCards()
    {

        foreach (Transform child in levelCardsHolder.transform)
        {
            // Destroy takes effect at the end of the frame, so removing children while iterating
            // over them is allowed, and the old cards still exist until then.
            Destroy(child.gameObject);
        }

    }

    public void StartGame()
    {
        // The scene is loaded by the enum member's name, so each selectable level needs a scene
        // with exactly that name; the loader is found by the object name "LevelLoader".
        if (levelSelection != LevelNames.end)
        {
            playerData.levelBeingPlayed = levelSelection;
            GameObject loader = GameObject.Find("LevelLoader");
            loader.GetComponent<LevelLoaderScript>().LoadSceneLevel(levelSelection.ToString(), SceneTransitions.circlewipe);
        }

    }

    public bool UnlockThisLevel(LevelData level)
    {
        Debug.Log(playerData.money.ToString() + " " + level.costToUnlock.ToString());
        // When money is short, nothing changes and false is returned; otherwise the price is
        // deducted and the level at index (int)level.name is marked unlocked.
        if (playerData.money >= level.costToUnlock)
        {
            audioHandler.PlayEffect("cash");

            playerData.money -= level.costToUnlock;
            playerData.GetLevel((int)level.name).unlocked = true;
            //Update UI

            DestroyLevelCards();
            // Rebuilding redraws every card and the wallet with the new balance.
            GenerateLevelCards();

            return true;
        }

        return false;
    }

    #endregion

    #region Store
    public void GenerateStoreCards()
    {
        DestroyStoreCards();
        SetWallet(true);

        // padding.y is negative, so subtracting it adds 10 to the usable height and to each slot's
        // height, and adding it to a card's y moves the card 10 units down.
        Vector2 padding = new Vector2(10, -10);

        playerData.LoadGame();

        float width = gameObject.GetComponent<RectTransform>().rect.width;
        float height = gameObject.GetComponent<RectTransform>().rect.height - padding.y;

        int cardWidth = Mathf.FloorToInt(storeCardPrefab.GetComponent<RectTransform>().rect.width + padding.x);
        int cardHeight = Mathf.FloorToInt(storeCardPrefab.GetComponent<RectTransform>().rect.height - padding.y);

        int countWidth = 0;
        int countHeight = 0;
        foreach (StoreItemData item in playerData.items)
        {

            GameObject card = Instantiate(storeCardPrefab, storeCardHolder.transform, false);


            RectTransform tab = card.GetComponent<RectTransform>();
            card.GetComponent<StoreCardScript>().SetCard(item, this);

            Vector2 newPos = new Vector2(countWidth * cardWidth + padding.x, -countHeight * cardHeight + padding.y);
            tab.anchoredPosition = newPos;
            countHeight += 1;


            // Cards fill columns from top to bottom: with a height of 410 and 110-unit slots,
            // countHeight reaches 4 after the fourth card (440 > 410), so the next card starts a
            // new column.
            if (((countHeight) * cardHeight) > height)
            {
                countHeight = 0;
                countWidth += 1;
            }
        }

        // The active power-up is looked up here only to log it.
        StoreItemData activePower = playerData.GetActivePowerUp();
        if (activePower != null)
        {
            Debug.Log(activePower.name.ToString());
        }

    }

    public void DestroyStoreCards()
    {

        foreach (Transform child in storeCardHolder.transform)
        {
            Destroy(child.gameObject);
        }

    }

    public void SelectPowerUp(StoreItemData item)
    {
        playerData.ActivatePowerUp(item);
        // Redrawn so the cards show the newly active power-up.
        GenerateStoreCards();
    }

    public bool UnlockThisPowerUp(StoreItemData item)
    {
        Debug.Log(playerData.money.ToString() + " " + item.cost.ToString());
        if (playerData.money >= item.cost)
        {
            playerData.money -= item.cost;
            // The store item is found by its name's enum value, as with levels.
            playerData.GetStoreItem((int)item.name).unlocked = true;
            audioHandler.PlayEffect("cash");
            //Update UI
            GenerateStoreCards();

            return true;
        }

        return false;
    }
    #endregion
}
