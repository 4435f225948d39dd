/*
 * Builds the scene for every playable level: a GameController wired to a spawn point, ground, kill
 * box, three tables with order displays, meal trays, a trash can, three bottles, a spring, a
 * ladder, a coin spawner, the game UI and the player prefab. Objects that scripts copy at run
 * time, such as the timer, glyph, meals, coins and player, go through Engine.MakeAsset and are
 * handed over as prefabs. The helpers fix the order of children, and the summaries show that
 * scripts look some of them up by index, so adding or reordering Obj calls changes what those
 * scripts find. Everything lies along one row in world units, with the ground's top at y 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The order matches AttributeNames, so index i here and (AttributeNames)i name the same
    /// attribute.
    /// </summary>
    static readonly string[] Attributes = { "Spicy", "Vegan", "Gluten" };

    /// <summary>
    /// One level scene for every playable level (the scripts read which one from the player data):
    /// bottles, trash and trays on the left of the spawn, tables on the right, then the spring and
    /// the ladder; ground (top at y 0) under everything and the kill box below it.
    /// </summary>
    static void Level(Host host)
    {
        LevelLoader(host);
        GameController game = Obj("Game Controller").AddComponent<GameController>();
        game.playerData = host.playerData;
        // The spawn point is 2 units above the ground's top.
        game.spawnLocation = Obj("Spawn Location", null, 0, 2).transform;
        // Centered at y -0.5 with height 1, so its top is y 0 and it spans x -30 to 30. It is
        // solid and on GroundLayer, the layer the player's ground mask selects.
        Box(Obj("Ground", null, 0, -0.5f), "Untagged", 60, 1, false).layer = GroundLayer;
        // A trigger from y -7 to -5, below the ground.
        Box(Obj("KillBox", null, 0, -6), "KillBox", 60, 2);
        // Three table infos, matching the three tables built below.
        game.uiController = GameUi(3);

        game.tableHolder = Obj("Tables");
        // All three tables share one timer prefab and one glyph prefab.
        GameObject timer = Engine.MakeAsset(Timer("Table Timer", null, false).gameObject);
        GameObject glyph = Engine.MakeAsset(Obj("Glyph"));
        glyph.AddComponent<SpriteRenderer>();
        GameObject background = Engine.MakeAsset(Obj("Order Background"));
        // Nine bubble pieces, three for each part, at local y -1, 0 and 1.
        foreach (string part in new[] { "Middle", "Left", "Right" })
            for (int i = 0; i < 3; i++) Obj(part + i, background.transform, 0, i - 1).AddComponent<SpriteRenderer>().sprite = Sprite("bubble" + part);
        // keys[i] and glyphs[i] pair up by index: s shows spicy, ! not, V or, X xor and A and, as
        // the instructions page lists.
        const string keys = "svg!VXA";
        string[] glyphs = { "spicy", "vegan", "gluten", "not", "or", "xor", "and" };
        for (int i = 0; i < 3; i++)
        {
            // Tables stand at x 4, 8 and 12, each a 1 by 1 trigger from y 0 to 1. Their children
            // are Timer Holder, Order and Customer, in that order.
            GameObject t = Box(Obj("Table " + (i + 1), game.tableHolder.transform, 4 + 4 * i, 0.5f), "Table");
            TableScript table = t.AddComponent<TableScript>();
            table.tableId = i;
            table.timerPrefab = timer;
            Obj("Timer Holder", t.transform);
            OrderDisplayScript order = Obj("Order", t.transform, 0, 4).AddComponent<OrderDisplayScript>();
            order.keys = keys.ToList();
            order.spriteValues = glyphs.Select(Sprite).ToList();
            order.spriteHolder = glyph;
            // Left, right and the only listed background are all the same prefab.
            order.backGroundLeft = order.backGroundRight = background;
            order.backgrounds = new List<GameObject> { background };
            Obj("Customer", t.transform, 0, 0.5f).AddComponent<SpriteRenderer>().sprite = Sprite("customer" + i);
        }

        // The flags follow Attributes order (spicy, vegan, gluten). Trays stand at x -6, -4 and
        // -2, left of the spawn.
        Tray("Tray Plain", -6, Meal("Meal Plain", false, false, false));
        Tray("Tray Spicy", -4, Meal("Meal Spicy", true, false, false));
        Tray("Tray Vegan", -2, Meal("Meal Vegan", false, true, false));
        // The only trash can stands at x -8.
        game.trashes = new List<TrashScript> { Box(Obj("Trash", null, -8, 0.5f), "Trash").AddComponent<TrashScript>() };
        game.bottles = new List<BottleContoller>();
        for (int i = 0; i < 3; i++)
        {
            // Bottles stand at x -14, -12 and -10, one per attribute.
            GameObject b = Obj("Bottle " + Attributes[i], null, -14 + 2 * i, 0.5f);
            b.tag = "Button"; // PlayerInteraction routes V by the bottle's own tag; the trigger's tag opens the pop-up
            // Children 0 to 2 are these sprites, and child 3 is the trigger added next.
            foreach (string part in new[] { "Bottle Sprite", "Button Sprite", "Volume" }) Obj(part, b.transform).AddComponent<SpriteRenderer>();
            Box(Obj(Attributes[i] + " Button", b.transform, 0, -0.3f), "Button");
            BottleContoller bottle = b.AddComponent<BottleContoller>();
            bottle.bottleType = (AttributeNames)i;
            bottle.bottleSprites = Each("Bottle");
            bottle.buttonSprites = Each("ButtonSprite");
            bottle.attributeSprites = Each("Icon");
            // Seven fill sprites per attribute, numbered 0 to 6.
            bottle.spicyAmount = Sprites("spicyLevel", 7);
            bottle.veganAmount = Sprites("veganLevel", 7);
            bottle.glutenAmount = Sprites("glutenLevel", 7);
            game.bottles.Add(bottle);
        }

        GameObject spring = Box(Obj("Spring", null, 18, 0.5f), "Spring");
        spring.AddComponent<SpriteRenderer>().sprite = Sprite("springRest");
        SpringScript launcher = spring.AddComponent<SpringScript>();
        launcher.rest = Sprite("springRest");
        launcher.sprung = Sprite("springSprung");
        launcher.springForce = 12; // added to the velocity: the script's 200 would fly off the level
        // Centered at y 3 with height 6, so it spans from the ground's top to y 6.
        Box(Obj("Ladder", null, 22, 3), "Ladder", 1, 6);
        GameObject sign = Obj("Floating Sign", null, 0, 6);
        sign.AddComponent<SpriteRenderer>().sprite = Sprite("sign");
        sign.AddComponent<FloatBehaviour>().floatStrength = 0.5f;

        game.coinSpawner = Obj("Coin Spawner").AddComponent<CoinSpawner>();
        game.coinSpawner.coinSpawnParticles = Obj("Coin Particles", game.coinSpawner.transform).AddComponent<ParticleSystem>();
        game.coinSpawner.coinPrefabs = new List<GameObject>();
        // One coin prefab per CoinColor value, in enum order. Each is a solid 0.5 square with a
        // Rigidbody2D and a sprite named after its color, such as blueCoin.
        foreach (CoinColor color in Enum.GetValues<CoinColor>())
        {
            GameObject coin = Engine.MakeAsset(Box(Obj(color + "Coin"), "Coin", 0.5f, 0.5f, false));
            coin.AddComponent<Rigidbody2D>();
            coin.AddComponent<CoinScript>();
            coin.AddComponent<Animator>();
            coin.AddComponent<SpriteRenderer>().sprite = Sprite(color + "Coin");
            game.coinSpawner.coinPrefabs.Add(coin);
        }
        // The scene holds no player object; GameController receives the player only as a prefab.
        game.playerPrefab = Player(host);
    }

    /// <summary>Adds a box collider (a trigger unless solid) and sets the tag.</summary>
    static GameObject Box(GameObject g, string tag, float width = 1, float height = 1, bool trigger = true)
    {
        // The defaults make a 1 by 1 trigger; solid boxes pass trigger false.
        g.tag = tag;
        Collider2D box = g.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// Returns one sprite per attribute in Attributes order; for example, "Bottle" yields
    /// spicyBottle, veganBottle and glutenBottle.
    /// </summary>
    static List<Sprite> Each(string suffix) => Attributes.Select(a => Sprite(a.ToLower() + suffix)).ToList();

    /// <summary>A clock: UI (Image, child 0 Text) or in the world (SpriteRenderer), 17 clock sprites.</summary>
    static TimerScript Timer(string name, Transform parent, bool ui, bool text = false)
    {
        // A UI clock is an Image showing clock0 with a Text child named Time; a world clock gets a
        // SpriteRenderer instead. Only the game timer passes text true.
        GameObject g = ui ? Picture(name, parent, "clock0").gameObject : Obj(name, parent);
        if (ui) Label("Time", g.transform);
        else g.AddComponent<SpriteRenderer>().sprite = Sprite("clock0");
        TimerScript timer = g.AddComponent<TimerScript>();
        timer.isUiElement = ui;
        timer.usingTextTime = text;
        // Sprites clock0 through clock16.
        timer.clockSprites = Sprites("clock", 17);
        return timer;
    }

    /// <summary>Child 0 the top bar (its child 1 the game clock), one table info per table, last the scoreboard.</summary>
    static GameUiController GameUi(int tables)
    {
        // Title comes before Game Timer under the bar, which makes the game clock its child 1.
        // Each table info holds Bubble, Number, Action and Timer, in that order.
        GameObject ui = Ui("Game UI", null, 800, 600);
        GameObject bar = Ui("Top Bar", ui.transform, 800, 40);
        Label("Title", bar.transform, "Time left");
        Timer("Game Timer", bar.transform, true, true);
        for (int i = 1; i <= tables; i++)
        {
            GameObject info = Ui("Table Info " + i, ui.transform);
            Picture("Bubble", info.transform, "bubble");
            Label("Number", info.transform, i.ToString());
            Picture("Action", info.transform);
            Timer("Timer", info.transform, true);
            TableInfoScript script = info.AddComponent<TableInfoScript>();
            // Greet comes first and serve second.
            script.actionSprites = new List<Sprite> { Sprite("greet"), Sprite("serve") };
            script.blankImage = Sprite("blank");
        }
        GameUiController controller = ui.AddComponent<GameUiController>();
        controller.tableInfos = new List<TableInfoScript>();
        controller.scoreBoard = Scoreboard("Scoreboard", ui.transform).gameObject;
        return controller;
    }

    /// <summary>Meal prefab: children 0 sprite, 1–3 attribute icons, 4 the anchor.</summary>
    static GameObject Meal(string name, params bool[] attributes)
    {
        GameObject meal = Engine.MakeAsset(Obj(name));
        // params packs the flags, so Meal("Meal Plain", false, false, false) stores [false, false,
        // false].
        meal.AddComponent<MealScript>().attributesBool = attributes.ToList();
        // Spaces are removed from the sprite name, so "Meal Spicy" asks for MealSpicy.
        Obj("Sprite", meal.transform).AddComponent<SpriteRenderer>().sprite = Sprite(name.Replace(" ", ""));
        foreach (string a in Attributes) Obj(a + " Icon", meal.transform).AddComponent<SpriteRenderer>().sprite = Sprite(a.ToLower() + "Icon");
        Obj("Anchor", meal.transform);
        return meal;
    }

    /// <summary>
    /// A Kitchen-tagged trigger at height 0.5 that holds its meal prefab.
    /// </summary>
    static void Tray(string name, float x, GameObject meal) =>
        Box(Obj(name, null, x, 0.5f), "Kitchen").AddComponent<TrayScript>().attachedMeal = meal;

    /// <summary>Player prefab: child 1 the body; body child 0 the sprite, 1–6 holder, pop-up, checks, waves, 7 the camera.</summary>
    static GameObject Player(Host host)
    {
        GameObject player = Engine.MakeAsset(Obj("Player"));
        Obj("Shadow", player.transform, 0, -0.5f).AddComponent<SpriteRenderer>().sprite = Sprite("shadow");
        // The player's children are Shadow then Body. Body is a solid 1 by 1 box tagged Player,
        // and the Obj calls below must keep the child order given in the summary.
        GameObject body = Box(Obj("Body", player.transform), "Player", 1, 1, false);
        Obj("Racoon", body.transform).AddComponent<SpriteRenderer>().sprite = Sprite("racoon");
        GameObject holder = Obj("Meal Holder", body.transform, 0, 1.5f);
        holder.AddComponent<MealHolderScript>();
        GameObject popUp = Obj("Button PopUp", body.transform, 0, 2);
        popUp.AddComponent<SpriteRenderer>();
        // Starts hidden; the comment on the bottles says their trigger's tag is what opens it.
        popUp.SetActive(false);
        Transform ground = Obj("Ground Check", body.transform, 0, -0.5f).transform, ceiling = Obj("Ceiling Check", body.transform, 0, 0.5f).transform;
        ParticleSystem good = Obj("Good Wave", body.transform).AddComponent<ParticleSystem>(), bad = Obj("Bad Wave", body.transform).AddComponent<ParticleSystem>();
        GameObject cam = Obj("Camera", body.transform);
        // Parented to the body and tagged MainCamera, so the camera moves with the player.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The sound sources become children of the camera object, below the body's fixed children.
        AudioHandler audio = Audio(cam);

        body.AddComponent<Rigidbody2D>();
        CharacterController2D controller = body.AddComponent<CharacterController2D>();
        // 1 << 8 is 256, a mask that selects only GroundLayer. Set finds these private fields by
        // name, so renaming one makes GetField return null and the SetValue call throw.
        Set(controller, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        Set(controller, "m_GroundCheck", ground);
        Set(controller, "m_CeilingCheck", ceiling);
        body.AddComponent<BetterJumping>();
        body.AddComponent<Movement>().audioHandler = audio;
        PlayerInteraction interaction = body.AddComponent<PlayerInteraction>();
        // Gets the same data objects that the menu and GameController use.
        interaction.playerData = host.playerData;
        interaction.colorData = host.colorData;
        interaction.buttonPopUp = popUp;
        interaction.mealHolder = holder;
        interaction.goodWave = good;
        interaction.badWave = bad;
        interaction.audioHandler = audio;
        return player;
    }
}
