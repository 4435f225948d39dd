/*
 * Builds the main menu scene: a LevelLoader, a Menu root carrying MainMenuScript and ImageHolder,
 * one child panel per screen, a wallet scoreboard, and the level and store card prefabs. Each
 * button gets a persistent listener that calls a named method with a fixed argument; for example,
 * Play calls Navigate with "play". Those method names must therefore exist on the target script.
 * Panel holders are stored in the script's fields. Price builds the cost part that both cards'
 * locked overlays share.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Each page becomes one Label, named Page0 to Page2 under Pages.
    /// </summary>
    static readonly string[] InstructionPages =
    {
        "Greet customers and read their orders: s spicy, v vegan, g gluten; ! not, V or, X xor, A and.",
        "Take a meal from a kitchen tray, add attributes at the bottles, serve it and collect the tip's coins.",
        "Move with the arrows or A/D, jump with C or Space, dash with X, climb ladders with Up/Down.",
    };

    /// <summary>
    /// The main menu: LevelLoader, the menu (MainMenuScript, ImageHolder) with its panels, the
    /// audio, and the level and store card prefabs. Button names are unique so `click NAME` works.
    /// </summary>
    static void MainMenu(Host host)
    {
        LevelLoaderScript loader = LevelLoader(host);
        GameObject menu = Ui("Menu", null, 800, 600);
        Transform m = menu.transform;
        MainMenuScript script = menu.AddComponent<MainMenuScript>();
        script.playerData = host.playerData;
        script.levelLoader = loader;
        script.imageHolder = menu.AddComponent<ImageHolder>();
        // Sprites level0 to level4 and powerUp0 to powerUp2.
        Set(script.imageHolder, "levelSprites", Sprites("level", 5));
        Set(script.imageHolder, "storeSprites", Sprites("powerUp", 3));
        script.audioHandler = Audio(Obj("Audio"));

        // The panel's children are, in order, Play, How, Erase, Quit and Transition, then
        // NextScene, which calls the loader's LoadNextLevel rather than the menu script.
        script.mainMenuHolder = Buttons(Ui("MainPanel", m, 800, 600), script, ("Play", "Navigate", "play"),
            ("How", "Navigate", "how"), ("Erase", "Navigate", "areYouSure"), ("Quit", "QuitButtonPress", null),
            ("Transition", "InSceneTransition", null));
        Wire(Ui("NextScene", script.mainMenuHolder.transform), loader, "LoadNextLevel");
        script.playMenuHolder = Buttons(Ui("PlayPanel", m, 800, 600), script,
            ("Levels", "Navigate", "levelSelect"), ("Store", "Navigate", "store"), ("PlayBack", "Navigate", "main"));

        script.instructionsHolder = Ui("HowPanel", m, 800, 600);
        Transform pages = Ui("Pages", script.instructionsHolder.transform).transform;
        for (int i = 0; i < InstructionPages.Length; i++) Label("Page" + i, pages, InstructionPages[i]);
        // Next and Previous pass 1 and -1 to the same FlipPageButton method.
        Buttons(script.instructionsHolder, script, ("Next", "FlipPageButton", 1), ("Previous", "FlipPageButton", -1),
            ("HowBack", "Navigate", "main"));

        script.areYouSureHolder = Ui("AreYouSurePanel", m, 800, 600);
        Label("Question", script.areYouSureHolder.transform, "Erase all progress?");
        // Yes passes true and No passes false.
        Buttons(script.areYouSureHolder, script, ("Yes", "AreYouSureButton", true), ("No", "AreYouSureButton", false));

        script.levelSelectHolder = Ui("LevelSelectPanel", m, 800, 600);
        script.levelCardsHolder = Ui("LevelCards", script.levelSelectHolder.transform, 800, 600);
        // The panel's children are LevelCards, Start and LevelsBack, so child 1 is Start, which
        // begins hidden.
        script.startButton = Buttons(script.levelSelectHolder, script, ("Start", "StartGame", null), ("LevelsBack", "Navigate", "play"))
            .transform.GetChild(1).gameObject;
        script.startButton.SetActive(false);

        // Uses the default 100 by 30 size, unlike the full-screen panels.
        script.walletHolder = Ui("WalletPanel", m);
        Transform wallet = Scoreboard("WalletBoard", script.walletHolder.transform).transform;
        wallet.GetChild(0).gameObject.SetActive(false); // a wallet shows only its earnings
        wallet.GetChild(2).gameObject.SetActive(false);

        script.storeHolder = Ui("StorePanel", m, 800, 600);
        script.storeCardHolder = Ui("StoreCards", script.storeHolder.transform, 800, 600);
        Buttons(script.storeHolder, script, ("StoreBack", "Navigate", "play"));

        script.levelCardPrefab = LevelCard();
        script.storeCardPrefab = StoreCard();
    }

    /// <summary>Adds a button per (name, method, argument) to the panel, each calling target's method.</summary>
    static GameObject Buttons(GameObject panel, Object target, params (string name, string method, object arg)[] buttons)
    {
        // Each button object is named after its entry, and that is the name click resolves. The
        // panel is returned so a call can be assigned directly.
        foreach (var b in buttons) Wire(Ui(b.name, panel.transform), target, b.method, b.arg);
        return panel;
    }

    /// <summary>A locked overlay's price: child 1 of the overlay, its child 1 the cost Text.</summary>
    static void Price(Transform overlay)
    {
        // Added after the overlay's Unlock button, which makes it child 1; Coin is its child 0 and
        // Cost its child 1.
        Transform price = Ui("Price", overlay).transform;
        Picture("Coin", price, "coin");
        Label("Cost", price);
    }

    /// <summary>Level card prefab: picture, name, stats scoreboard, select button, locked overlay (Unlock, Price).</summary>
    static GameObject LevelCard()
    {
        // Children in order are Picture, Name, Stats, Select and Locked; Locked holds Unlock, then
        // Price.
        GameObject card = Ui("LevelCard", null, 200, 260);
        LevelCardScript c = card.AddComponent<LevelCardScript>();
        c.levelImage = Picture("Picture", card.transform);
        c.levelText = Label("Name", card.transform);
        c.stats = Scoreboard("Stats", card.transform);
        // Select and Unlock call the card's own script, not the menu script.
        c.selectButton = Wire(Ui("Select", card.transform), c, "Select").gameObject;
        c.lockedOut = Picture("Locked", card.transform, "locked").gameObject;
        Wire(Ui("Unlock", c.lockedOut.transform), c, "Unlock");
        Price(c.lockedOut.transform);
        // The card is returned through Engine.MakeAsset and stored as the menu script's prefab.
        return Engine.MakeAsset(card);
    }

    /// <summary>Store card prefab: 0 background, 1/1 name, 2/0 icon, 3/0 ON/OFF toggle (child 0 its Text), 4 locked overlay.</summary>
    static GameObject StoreCard()
    {
        GameObject card = Ui("StoreCard", null, 300, 80);
        StoreCardScript c = card.AddComponent<StoreCardScript>();
        Transform t = card.transform;
        Picture("Background", t, "storeCard");
        Transform title = Ui("Title", t).transform;
        Picture("Banner", title, "banner");
        Label("Name", title);
        Picture("Icon", Ui("Art", t).transform);
        Image toggle = Picture("OnOff", Ui("Toggle", t).transform);
        Label("State", toggle.transform);
        // The OnOff image is the clickable toggle and calls the card script's Select.
        Wire(toggle.gameObject, c, "Select");
        Transform locked = Picture("Locked", t, "locked").transform;
        Wire(Ui("Unlock", locked), c, "Unlock");
        Price(locked);
        return Engine.MakeAsset(card);
    }
}
