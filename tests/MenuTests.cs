/*
 * Drives the main menu through a Session with click, load, press and wait commands, then checks
 * which panels are active, the texts on the cards and the saved values in s.Data. Open lists the
 * active children at a path, so one assertion covers the whole set of visible panels. Money,
 * unlocks and returnToMenu are written into s.Data before the clicks or loads that read them.
 * Scene changes are timed against the transition: Start and NextScene load their scene one second
 * after the click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu jobs of the main menu and the transitions, driven by typed commands.</summary>
public class MenuTests
{
    /// <summary>Names of the active children at path, joined by commas.</summary>
    static string Open(string path = "Menu") =>
        string.Join(",", Session.Find(path).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));

    /// <summary>
    /// Reads the string of the Text found at the path.
    /// </summary>
    static string Text(string path) => Session.Get<Text>(path).text;

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void FirstLaunchBuildsDataOnceOpensTheSavedPanelAndPlaysMenuMusic()
    {
        // A new session builds the data on first launch, with five levels, and the menu opens on
        // MainPanel.
        var s = new Session();
        Assert.True(s.Data.built);
        Assert.Equal(5, s.Data.levels.Count);
        Assert.Equal("MainPanel", Open());

        s.Data.money = 300;
        s.Data.returnToMenu = "levelSelect";
        // Loading the menu again keeps the money, so the data is built only once; returnToMenu
        // "levelSelect" opens level select with the wallet and is then reset to "main".
        string o = s.Run("load MainMenu");
        Assert.Equal(300, s.Data.money);
        Assert.Equal("LevelSelectPanel,WalletPanel", Open());
        Assert.Equal("main", s.Data.returnToMenu);
        Assert.Contains("[audio] play musicSource: menuMusic", o);
        // Entering the menu starts the menu music and runs the end of the crossfade.
        Assert.Contains("[animator] Crossfade: RunEnd", o);
    }

    [Fact]
    public void ButtonsOpenTheirPanelsAndAnUnknownNameOpensMain()
    {
        var s = new Session();
        s.Data.money = 120;
        // Each button shows its panel, and the wallet shows the money as a whole number.
        s.Run("click Play");
        Assert.Equal("PlayPanel,WalletPanel", Open());
        Assert.Equal("120", Text("WalletBoard/Earnings/Amount"));
        s.Run("click Levels");
        Assert.Equal("LevelSelectPanel,WalletPanel", Open());
        // The back buttons lead back up the menu, so How and Erase are then clicked from the main
        // panel.
        s.Run("click LevelsBack", "click Store");
        Assert.Equal("WalletPanel,StorePanel", Open());
        s.Run("click StoreBack", "click PlayBack", "click How");
        Assert.Equal("HowPanel", Open());
        s.Run("click HowBack", "click Erase");
        Assert.Equal("AreYouSurePanel", Open());

        // returnToMenu chooses the panel on load; an unknown name falls back to MainPanel.
        s.Data.returnToMenu = "wallet";
        s.Run("load MainMenu");
        Assert.Equal("WalletPanel", Open());
        s.Data.returnToMenu = "nowhere";
        s.Run("load MainMenu");
        Assert.Equal("MainPanel", Open());
    }

    [Fact]
    public void InstructionsOpenOnTheFirstPageAndStopAtBothEnds()
    {
        var s = new Session();
        // Previous on the first page stays on Page0, four Nexts stop at Page2, the last page, and
        // reopening the panel starts at Page0 again.
        s.Run("click How", "click Previous");
        Assert.Equal("Page0", Open("Menu/HowPanel/Pages"));
        s.Run("click Next", "click Next", "click Next", "click Next");
        Assert.Equal("Page2", Open("Menu/HowPanel/Pages"));
        s.Run("click Previous");
        Assert.Equal("Page1", Open("Menu/HowPanel/Pages"));
        s.Run("click HowBack", "click How");
        Assert.Equal("Page0", Open("Menu/HowPanel/Pages"));
    }

    [Fact]
    public void EraseNoKeepsProgressAndYesClearsIt()
    {
        var s = new Session();
        s.Data.money = 400;
        s.Data.levels[1].unlocked = true;
        s.Data.levels[1].bestReview = 3;
        s.Data.levels[1].bestTips = 55;
        s.Data.items[2].unlocked = true;
        s.Data.items[2].active = true;

        // No only closes the dialog; the money, unlocks and best tips are unchanged.
        s.Run("click Erase", "click No");
        Assert.Equal("MainPanel", Open());
        Assert.Equal(400, s.Data.money);
        Assert.True(s.Data.levels[1].unlocked && s.Data.items[2].unlocked);
        Assert.Equal(55, s.Data.levels[1].bestTips);

        // Yes resets the money, every level's unlock, best review and best tips, and every
        // power-up.
        string o = s.Run("click Erase", "click Yes");
        Assert.Contains("Erasing Game Progress", o);
        Assert.Equal("MainPanel", Open());
        Assert.Equal(0, s.Data.money);
        Assert.All(s.Data.levels, l => Assert.False(l.unlocked || l.bestReview != 0 || l.bestTips != 0));
        Assert.All(s.Data.items, i => Assert.False(i.unlocked || i.active));
    }

    [Fact]
    public void QuitSavesWithMainAsTheMenuToReturnToAndEnds()
    {
        var s = new Session();
        // Whatever returnToMenu holds, quitting saves it as main.
        s.Data.returnToMenu = "store";
        string o = s.Run("click Quit", "show");
        Assert.Contains("quit button pressed", o);
        Assert.Contains("Saving Game", o);
        Assert.Equal("main", s.Data.returnToMenu);
        Assert.True(Engine.quitRequested);
        Assert.DoesNotContain("MainPanel", o); // show never ran: the program ended
    }

    [Fact]
    public void LevelSelectShowsACardPerLevelAndSelectingAnUnlockedOneShowsStart()
    {
        var s = new Session();
        s.Data.levels[0].unlocked = true;
        s.Data.levels[2].bestReview = 2.5f;
        s.Data.levels[2].bestTips = 40;
        s.Run("click Play", "click Levels");

        // There is one card per level, and Start stays hidden until a level is selected.
        Assert.Equal(5, Session.Find("LevelCards").transform.childCount);
        Assert.Equal("LevelSelectPanel", Open("Menu").Split(',')[0]);
        Assert.DoesNotContain("Start", Open("Menu/LevelSelectPanel"));
        string[] names = { "Tutorial", "Ladders", "Springs", "Caves", "Chasm" };
        for (int i = 0; i < 5; i++)
        {
            string card = "LevelCards/" + i;
            Assert.Equal(names[i], Text(card + "/Name"));
            // The five difficulty fills of card i add up to i, e.g. Springs at index 2 fills two.
            Assert.Equal(i, Enumerable.Range(0, 5).Sum(d => Session.Get<Image>($"{card}/Stats/Difficulty/Difficulty{d}/Fill").fillAmount));
            // Card i costs i × 250; card 0 is free and its price is not checked.
            if (i > 0) Assert.Equal((i * 250).ToString(), Text(card + "/Locked/Price/Cost"));
        }
        // An unlocked card shows Select instead of Locked.
        Assert.Equal("Picture,Name,Stats,Select", Open("LevelCards/0"));
        Assert.Equal("Picture,Name,Stats,Locked", Open("LevelCards/2"));
        // A best review of 2.5 fills the stars as 1, 1, 0.5, 0, 0.
        Assert.Equal(new[] { 1f, 1f, 0.5f, 0f, 0f }, Enumerable.Range(0, 5).Select(d => Session.Get<Image>($"LevelCards/2/Stats/Stars/Star{d}/Fill").fillAmount));
        Assert.Equal("40", Text("LevelCards/2/Stats/Earnings/Amount"));

        s.Run("click LevelCards/0/Select");
        Assert.Contains("Start", Open("Menu/LevelSelectPanel"));
    }

    [Fact]
    public void UnlockingALevelTakesItsCostWithTheCashSoundOrChangesNothing()
    {
        var s = new Session();
        s.Data.money = 100;
        s.Run("click Play", "click Levels");
        // With 100 money the 250 unlock does nothing and plays no sound.
        string o = s.Run("click LevelCards/1/Locked/Unlock");
        Assert.DoesNotContain("cashRegisterPurchase", o);
        Assert.Equal(100, s.Data.money);
        Assert.False(s.Data.levels[1].unlocked);

        s.Data.money = 300;
        // With 300 the cost is taken, leaving 50, and the cards are rebuilt, still five, with this
        // one showing Select.
        o = s.Run("click LevelCards/1/Locked/Unlock");
        Assert.Contains("[audio] play cashRegisterPurchase", o);
        Assert.Equal(50, s.Data.money);
        Assert.True(s.Data.levels[1].unlocked);
        Assert.Equal(5, Session.Find("LevelCards").transform.childCount);
        Assert.Equal("Picture,Name,Stats,Select", Open("LevelCards/1"));
    }

    [Fact]
    public void StartLoadsTheSelectedLevelAfterTheCircleWipeAndNothingWithoutSelection()
    {
        var s = new Session();
        s.Data.levels[1].unlocked = true;
        // Leaving level select and reopening it clears the choice.
        s.Run("click Play", "click Levels", "click LevelCards/1/Select", "click LevelsBack", "click Levels");
        Assert.Contains("Start", Open("Menu/LevelSelectPanel")); // still shown, but the choice was cleared
        // Start with no level chosen loads nothing.
        s.Run("click Start", "wait 1.2");
        Assert.Equal("MainMenu", Scene);

        string o = s.Run("click LevelCards/1/Select", "click Start");
        Assert.Contains("[animator] CircleWipe: RunStart", o);
        // levelBeingPlayed is set at the click, and the scene changes between 0.9 and 1.0 s later.
        Assert.Equal(LevelNames.Ladders, s.Data.levelBeingPlayed);
        s.Run("wait 0.9");
        Assert.Equal("MainMenu", Scene);
        s.Run("wait 0.1");
        Assert.Equal("Ladders", Scene);
    }

    [Fact]
    public void StoreUnlocksWithMoneyAndOnlyOnePowerUpIsOn()
    {
        var s = new Session();
        s.Data.money = 100;
        s.Run("click Play", "click Store");
        // There are three store cards, each locked at 250.
        Assert.Equal(3, Session.Find("StoreCards").transform.childCount);
        Assert.Equal("DoubleJump", Text("StoreCards/1/Title/Name"));
        Assert.Equal("250", Text("StoreCards/1/Locked/Price/Cost"));
        Assert.Equal("OFF", Text("StoreCards/1/Toggle/OnOff/State"));
        Assert.Contains("Locked", Open("StoreCards/1"));

        // 100 money cannot buy a 250 item.
        string o = s.Run("click StoreCards/1/Locked/Unlock", "click StoreCards/1/Toggle/OnOff");
        Assert.Equal(100, s.Data.money);
        Assert.False(s.Data.items[1].unlocked);
        Assert.Contains("StoreCards/1/Toggle/OnOff is covered", o); // the Locked overlay takes the click
        Assert.Equal(PowerUps.end, s.Data.GetActivePowerUp().name);

        s.Data.money = 600;
        // 600 buys two items for 500, leaving 100.
        o = s.Run("click StoreCards/1/Locked/Unlock", "click StoreCards/2/Locked/Unlock");
        Assert.Contains("[audio] play cashRegisterPurchase", o);
        Assert.Equal(100, s.Data.money);
        Assert.DoesNotContain("Locked", Open("StoreCards/1"));

        // Switching Dash on turns DoubleJump off, so at most one power-up is on; clicking Dash
        // again turns it off as well.
        s.Run("click StoreCards/1/Toggle/OnOff", "click StoreCards/2/Toggle/OnOff");
        Assert.Equal(new[] { "OFF", "OFF", "ON" }, new[] { 0, 1, 2 }.Select(i => Text($"StoreCards/{i}/Toggle/OnOff/State")));
        Assert.Equal(PowerUps.Dash, s.Data.GetActivePowerUp().name);
        s.Run("click StoreCards/2/Toggle/OnOff");
        Assert.Equal("OFF", Text("StoreCards/2/Toggle/OnOff/State"));
        Assert.Equal(PowerUps.end, s.Data.GetActivePowerUp().name);
    }

    [Fact]
    public void TransitionsCoverThenUncoverLoadTheNextSceneAndSwitchTestScenes()
    {
        var s = new Session();
        // Transition covers and uncovers the screen within a second without leaving the scene.
        Assert.Contains("[animator] CircleWipe: RunStart", s.Run("click Transition"));
        Assert.Contains("[animator] CircleWipe: RunEnd", s.Run("wait 1"));
        Assert.Equal("MainMenu", Scene);

        s.Run("click NextScene", "wait 1");
        Assert.Equal("Tutorial", Scene);

        s.Run("load TransitionTesting1");
        // K moves to TransitionTesting2 with the circle wipe, and L returns to TransitionTesting1
        // with the crossfade.
        string o = s.Run("press K", "wait 1");
        Assert.Equal("TransitionTesting2", Scene);
        Assert.Contains("[animator] CircleWipe: RunStart", o);
        Assert.Contains("[animator] CircleWipe: RunEnd", o);
        o = s.Run("press L", "wait 1");
        Assert.Equal("TransitionTesting1", Scene);
        Assert.Contains("[animator] Crossfade: RunStart", o);
    }
}
