/*
 * Fills a level-selection card's image, name and stats, and forwards the card's select and unlock
 * buttons to the main menu script it was given. One SetCard overload writes difficulty, review and
 * tip as prefixed strings; the other passes them to a scoreboard and shows either the select
 * button or a locked panel with the unlock cost. Select and Unlock need a SetCard call to have
 * stored the menu first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCardScript : MonoBehaviour
{
    private MainMenuScript mainMenu;
    public Image levelImage;
    public Text levelText;
    public Text difficultyText;
    public Text reviewText;
    public Text tipText;
    private ImageHolder imageHolder;
    private LevelNames lvlName;
    private LevelData levelData;
    public GameObject selectButton;
    public GameObject lockedOut;
    private Text costText;
    public ScoreboardScript stats;
    public void SetCard(LevelNames levelName, string dText, string rText, string tText, MainMenuScript mainMenu)
    {
        this.mainMenu = mainMenu;
        imageHolder = mainMenu.imageHolder;
        // The level enum's numeric value is the sprite index; a value with no sprite gives null.
        levelImage.sprite = imageHolder.GetLevelSprite((int)levelName);
        levelText.text = levelName.ToString();
        difficultyText.text = "Difficulty: " + dText;
        reviewText.text = "Best Review: " + rText;
        tipText.text = "Best Tip: " + tText;
        lvlName = levelName;
    }

    public void SetCard(LevelData level, MainMenuScript mainMenu)
    {

        levelData = level;
        this.mainMenu = mainMenu;
        imageHolder = mainMenu.imageHolder;
        levelImage.sprite = imageHolder.GetLevelSprite((int)level.name);
        levelText.text = level.name.ToString();
        stats.SetDifficulty(level.difficulty);
        stats.SetStars(level.bestReview);
        stats.SetEarnings(level.bestTips);
        lvlName = level.name;

        // Exactly one of the select button and the locked panel is shown.
        if (level.unlocked)
        {
            selectButton.SetActive(true);
            lockedOut.SetActive(false);
        }
        else
        {
            // The cost label is found by position, as the second child of the locked panel's
            // second child, so that hierarchy must keep this order.
            costText = lockedOut.transform.GetChild(1).GetChild(1).GetComponent<Text>();
            costText.text = levelData.costToUnlock.ToString();
            selectButton.SetActive(false);
            lockedOut.SetActive(true);
        }
    }
    public void Select()
    {
        Debug.Log("Selected");
        mainMenu.PlaceSelection(lvlName);

    }
    public void Unlock()
    {
        Debug.Log("Unlock selected");
        // levelData is set only by the LevelData overload of SetCard, so only cards filled that
        // way pass a level here.
        mainMenu.UnlockThisLevel(levelData);

    }

}
