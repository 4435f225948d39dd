/*
 * Plays levels through a Session by feeding it typed commands such as wait, press, hold, enter and
 * click, then checks both the returned output text and the live objects found by path. Ready
 * prepares the saved data the way the menu would, Play adds the scene load, and the small helpers
 * read positions, count occurrences and find the seated table. Fixed seeds fix the random
 * customers, so SpicyAtTable1 and seed 7 give known first orders. xUnit builds one instance per
 * test and calls Dispose afterwards, so every test also fails if any script logged an error.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of a level, each played through the level scene with typed commands; no script may throw.</summary>
public class LevelTests : System.IDisposable
{
    public void Dispose() => Assert.Empty(Engine.errors);

    /// <summary>With seed 18 the first customer sits at Table 1 after 5 s and orders `s`.</summary>
    const int SpicyAtTable1 = 18;

    /// <summary>A run with the level chosen (as the menu does) and the power-up active; then `load LEVEL`.</summary>
    static Session Ready(LevelNames level, int seed = 1, PowerUps power = PowerUps.end)
    {
        var s = new Session(seed);
        // PowerUps.end stands for no power-up; otherwise the item at the enum's integer value is
        // marked active directly rather than through ActivatePowerUp.
        if (power != PowerUps.end) s.Data.items[(int)power].active = true;
        // Set before any load so the scene started next sees the chosen level, as clicking Start
        // on the menu would leave it.
        s.Data.levelBeingPlayed = level;
        return s;
    }

    static Session Play(LevelNames level, int seed = 1, PowerUps power = PowerUps.end)
    {
        Session s = Ready(level, seed, power);
        // The scene is named by the enum's text, so a LevelNames member must match its scene name,
        // e.g. "load Ladders".
        s.Run("load " + level);
        return s;
    }

    static Vector3 At(string path) => Session.Find(path).transform.position;
    /// <summary>
    /// Counts non-overlapping occurrences: splitting "a jump b jump" on "jump" gives three pieces,
    /// so the count is 2.
    /// </summary>
    static int Count(string text, string part) => text.Split(part).Length - 1;
    /// <summary>
    /// Invariant culture keeps a dot as the decimal separator, so 4.9f becomes "wait 4.9" on any
    /// machine.
    /// </summary>
    static string Secs(float t) => "wait " + t.ToString(CultureInfo.InvariantCulture);
    /// <summary>
    /// A seated customer closes its table, so the first table that is not open holds the latest
    /// order; First throws when all three are still open.
    /// </summary>
    static string Seated() => new[] { "Table 1", "Table 2", "Table 3" }.First(t => !Session.Get<TableScript>(t).GetTableOpen());

    [Fact]
    public void LevelStartsWithItsOrdersTimersClockPlayerColourPowerUpAndSong()
    {
        // Each row gives the level, the power-up to activate, the order count in the data log, and
        // the ranges for the queued customers' serve time and line-up wait.
        var levels = new[]
        {
            (LevelNames.Tutorial, PowerUps.end, 6, 40f, 45f, 5f, 10f), (LevelNames.Ladders, PowerUps.IncreasedMovementSpeed, 30, 35f, 40f, 10f, 15f),
            (LevelNames.Springs, PowerUps.DoubleJump, 50, 35f, 40f, 0f, 5f), (LevelNames.Caves, PowerUps.Dash, 50, 15f, 45f, 5f, 15f),
            (LevelNames.Chasm, PowerUps.end, 50, 45f, 50f, 0f, 5f),
        };
        foreach (var (level, power, orders, serveMin, serveMax, waitMin, waitMax) in levels)
        {
            Session s;
            string o;
            // Tutorial is reached through the menu instead: card 0 costs nothing to unlock, and
            // the 1.1 s wait covers the wipe that loads the scene one second after Start.
            if (level == LevelNames.Tutorial)
            {
                s = new Session();
                o = s.Run("click Play", "click Levels", "click LevelCards/0/Locked/Unlock", "click LevelCards/0/Select", "click Start", "wait 1.1");
                Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
            }
            else
            {
                s = Ready(level, 1, power);
                o = s.Run("load " + level);
            }
            // The log reports how many orders the level's data holds, e.g. 6 for Tutorial and 50
            // for each later level.
            Assert.Contains("Count db:" + orders, o);
            // The song is the lowercased level name followed by "Music", e.g. laddersMusic.
            Assert.Contains($"[audio] play musicSource: {level.ToString().ToLower()}Music", o);
            var queue = Session.Get<GameController>("Game Controller").queuedCustomers;
            // Two customers are queued at the start, each drawn within the row's ranges.
            Assert.Equal(2, queue.Count);
            Assert.All(queue, c => Assert.InRange(c.serveTime, serveMin, serveMax));
            Assert.All(queue, c => Assert.InRange(c.lineUpWait, waitMin, waitMax));
            Assert.Equal(At("Spawn Location"), At("Player(Clone)"));
            // The background colour is looked up by the level's enum index.
            Assert.Equal(s.host.colorData.GetColor((int)level), Session.Get<Camera>("Camera").backgroundColor);
            Movement m = Session.Get<Movement>("Body");
            // Only the active power-up changes movement: speed 60 instead of 40, two air jumps
            // instead of one, or dash unlocked.
            Assert.Equal((power == PowerUps.IncreasedMovementSpeed ? 60 : 40, power == PowerUps.DoubleJump ? 2 : 1, power == PowerUps.Dash),
                (m.speed, m.defaultAdditionalJumps, m.dashUnlocked));
            // The one-minute clock shows 59: at once and 58: a second later, so it counts down in
            // whole seconds.
            Assert.StartsWith("59:", Session.Get<Text>("Game Timer/Time").text);
            s.Run("wait 1");
            Assert.StartsWith("58:", Session.Get<Text>("Game Timer/Time").text);
            // Checked for each level as well, since Dispose sees the errors only after the whole
            // loop.
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void CustomersArriveAfterTheirWaitAtAnOpenTableUntilNoneIsOpen()
    {
        var s = Play(LevelNames.Tutorial, SpicyAtTable1);
        // Seed 18 puts the first arrival at 5 s: none by 4.9 s, one by 5.1 s.
        Assert.DoesNotContain("customerArriving", s.Run("wait 4.9"));
        string o = s.Run("wait 0.2", "show Table 1", "show Table Info 1");
        Assert.Contains("[audio] play customerArriving", o);
        Assert.Contains("Customer @(4.00, 1.00) sprite=customer0", o);
        Assert.Contains("Table Timer(Clone) @(4.00, 2.50) sprite=clock0", o);
        Assert.Contains("Action @(0.00, 0.00) image=greet", o);
        // Read after the first arrival, this is the delay to the next one; the 0.1 s on either
        // side of it brackets that arrival.
        float next = Session.Get<GameController>("Game Controller").customerWaitDelay;
        Assert.DoesNotContain("customerArriving", s.Run(Secs(next - 0.1f)));
        Assert.Contains("customerArriving", s.Run("wait 0.2"));
        // Three tables seat three customers and two have come, so 30 more seconds bring exactly
        // one more, after which the controller reports no open table.
        o = s.Run("wait 30");
        Assert.Equal(1, Count(o, "customerArriving"));
        Assert.Contains("No tables are open", o);
        Assert.All(new[] { 1, 2, 3 }, i => Assert.False(Session.Get<TableScript>("Table " + i).GetTableOpen()));
    }

    [Fact]
    public void PlayerWalksJumpsAirJumpsDashesOnceAndClimbs()
    {
        // With Dash active the player keeps one air jump and gains the dash.
        var s = Play(LevelNames.Tutorial, 1, PowerUps.Dash);
        // The body falls from the spawn point and lands within the first second, resting at height
        // 0.5.
        Assert.Contains("play landSound", s.Run("wait 1"));
        Assert.Equal(0.5f, At("Body").y, 3);
        s.Run("hold D", "wait 0.5", "release D", "wait 0.2");
        float x = At("Body").x;
        Assert.InRange(x, 3, 5);
        // Of three jump presses, one ground jump and one air jump play and the third is refused;
        // of two dash presses in the air, only the first plays.
        string o = s.Run("press Space", "wait 0.2", "press Space", "wait 0.2", "press Space", "press X", "press X");
        Assert.Equal(2, Count(o, "play jumpSound"));
        Assert.Equal(1, Count(o, "play dashSound"));
        Assert.True(At("Body").y > 2);
        Assert.Contains("play landSound", s.Run("wait 2"));
        // The dash carries the body more than 5 units past where the walk stopped.
        Assert.True(At("Body").x > x + 5);
        // Inside the ladder, holding W climbs above 4; after leaving it the body falls back to the
        // ground.
        s.Run("enter Ladder", "hold W", "wait 1", "release W");
        Assert.True(At("Body").y > 4);
        s.Run("exit Ladder", "wait 2");
        Assert.Equal(0.5f, At("Body").y, 3);
    }

    [Fact]
    public void RespawnByRAndByTheKillBoxHidesAndHoldsThePlayerForSpawnTime()
    {
        var s = Play(LevelNames.Tutorial);
        s.Run("wait 1");
        // Both causes must behave alike, so the same steps run for each.
        foreach (string cause in new[] { "press R", "enter KillBox" })
        {
            s.Run("hold D", "wait 0.5", "release D", "wait 0.5");
            Assert.True(At("Body").x > 2);
            // D is held through the respawn, yet 1.5 s later the body is still hidden and at x 0,
            // so input is ignored while it waits.
            string o = s.Run(cause, "hold D", "wait 1.5", "show Body");
            Assert.DoesNotContain("Racoon", o);
            Assert.Equal(0, At("Body").x, 2);
            // After 2.1 s in all the body is shown again and the held D moves it, so the spawn
            // time lies between 1.5 and 2.1 s.
            o = s.Run("wait 0.6", "release D", "show Body");
            Assert.Contains("Racoon", o);
            Assert.True(At("Body").x > 0);
        }
    }

    [Fact]
    public void SpringLaunchesOncePerCooldownAndSwapsItsSprite()
    {
        var s = Play(LevelNames.Tutorial);
        s.Run("wait 1");
        // A second contact 0.3 s later launches nothing, so the cooldown is longer than 0.3 s;
        // meanwhile the spring shows its sprung sprite.
        string o = s.Run("enter Spring", "wait 0.3", "enter Spring", "show Spring");
        Assert.Equal(1, Count(o, "play springSound"));
        Assert.Contains("sprite=springSprung", o);
        Assert.True(At("Body").y > 2);
        // After 2 s more the rest sprite is back and a new contact launches again.
        Assert.Contains("sprite=springRest", s.Run("wait 2", "show Spring"));
        Assert.Contains("play springSound", s.Run("enter Spring"));
    }

    [Fact]
    public void TrayHandsOutMealsUntilEmptyAndTheHolderRefusesMoreThanItCanHold()
    {
        var s = Play(LevelNames.Tutorial);
        // Of four presses at the tray, the holder takes three and refuses the fourth, leaving one
        // meal on the tray, so the tray started with four.
        string o = s.Run("wait 1", "enter Tray Plain", "press V", "press V", "press V", "press V", "show Tray Plain");
        Assert.Contains("Cannot add any more meals", o);
        Assert.Equal(1, Session.Get<TrayScript>("Tray Plain").mealCount);
        Assert.Contains("Meal Plain(Clone)", o);
        Assert.Equal(3, Session.Find("Meal Holder").transform.childCount);
        // Held meals stack 1.5 apart, so the first and third are 3 apart.
        Assert.Equal(3f, At("Meal Holder/2").y - At("Meal Holder/0").y, 3);
        // Trashing makes room, the last meal is taken, and the tray, now at zero, no longer shows
        // a meal.
        o = s.Run("exit Tray Plain", "enter Trash", "press V", "exit Trash", "enter Tray Plain", "press V", "wait 0.1", "show Tray Plain");
        Assert.DoesNotContain("Meal Plain(Clone)", o);
        Assert.Equal(0, Session.Get<TrayScript>("Tray Plain").mealCount);
    }

    [Fact]
    public void BottleShowsItsPopUpUsesAUnitAndAddsItsAttributeToTheLastHeldMeal()
    {
        var s = Play(LevelNames.Tutorial);
        // With no meal held, pressing V still uses a unit: the volume falls to level 5 and the
        // message says no meal took it.
        string o = s.Run("enter Vegan Button", "show Button PopUp", "press V", "show Bottle Vegan/Volume");
        Assert.Contains("sprite=veganIcon", o);
        Assert.Contains("Bottle used, no meal", o);
        Assert.Contains("Volume @(-12.00, 0.75) sprite=veganLevel5", o);
        // Two plain meals are taken; the bottle then marks only the last one.
        o = s.Run("exit Vegan Button", "show Body", "enter Tray Plain", "press V", "press V", "exit Tray Plain", "enter Vegan Button", "press V", "wait 0.1");
        Assert.DoesNotContain("Button PopUp", o);
        MealScript first = Session.Get<MealScript>("Meal Holder/0"), last = Session.Get<MealScript>("Meal Holder/1");
        // Index 1 of attributesBool is the vegan flag here.
        Assert.Equal((false, false), (first.modified, first.attributesBool[1]));
        Assert.Equal((true, true), (last.modified, last.attributesBool[1]));
        Vector3 icon = At("Meal Holder/1/Vegan Icon"), d = icon - At("Meal Holder/1");
        // The icon sits 1.875 from the meal's centre; squared lengths are compared so no square
        // root is needed.
        Assert.Equal(1.875f * 1.875f, d.x * d.x + d.y * d.y, 2);
        s.Run("wait 0.5");
        // Half a second later the icon has moved, so it does not stay in place.
        Assert.NotEqual(icon, At("Meal Holder/1/Vegan Icon"));
        // The second use leaves level 4, and the four presses below take it to 0.
        Assert.Contains("sprite=veganLevel4", s.Run("show Bottle Vegan/Volume"));

        // Four more presses empty it; an empty bottle adds nothing to the next meal.
        s.Run("enter Vegan Button", "press V", "press V", "press V", "press V", "exit Vegan Button",
            "enter Tray Plain", "press V", "exit Tray Plain", "enter Vegan Button", "press V", "wait 0.1");
        // The empty bottle leaves this third meal unmodified.
        Assert.False(Session.Get<MealScript>("Meal Holder/2").modified);
    }

    [Fact]
    public void TableGreetsThenServesWithReviewTipAndFeedbackAndTheGameEndsAfterTotalCustomers()
    {
        var s = Play(LevelNames.Tutorial, SpicyAtTable1);
        // Greeting shows the order: a spicy glyph above the table, nine children under the order
        // background and one table timer, and the action hint turns to serve.
        string o = s.Run("wait 5.1", "enter Tray Spicy", "press V", "exit Tray Spicy", "enter Table 1", "press V", "show Table 1", "show Table Info 1");
        Assert.Contains("Glyph(Clone) @(4.00, 4.50) sprite=spicy", o);
        Assert.Equal(9, Session.Find("Table 1/Order/Order Background(Clone)").transform.childCount);
        Assert.Contains("Action @(0.00, 0.00) image=serve", o);
        Assert.Equal(1, Session.Find("Table 1/Timer Holder").transform.childCount);
        // The second press serves the held spicy meal: customer and glyph leave, a coin drops, the
        // camera is shaken off zero and a review of 5 is stored.
        o = s.Run("press V", "show Table 1", "show Table Info 1");
        Assert.Contains("play customerHappy", o);
        Assert.Contains("[particles] Good Wave", o);
        Assert.Contains("play coinDrop", o);
        Assert.DoesNotContain("Customer @", o);
        Assert.DoesNotContain("Glyph", o);
        Assert.Contains("nothing at Table Info 1", o);
        Assert.NotEqual(Vector3.zero, Session.Find("Camera").transform.localPosition);
        Assert.Equal(new[] { 5f }, Session.Get<TableScript>("Table 1").GetReviewList());
        Assert.NotNull(Object.FindObjectOfType<CoinScript>());

        // The next customer orders `v`: a plain meal does not satisfy it, and serving it ends a game of two customers.
        s.Run("exit Table 1", "wait 7.5", "enter Tray Plain", "press V", "exit Tray Plain");
        // Set after the second arrival but before serving, so this serve reaches the total and
        // ends the game.
        Session.Get<GameController>("Game Controller").totalCustomers = 2;
        string table = Seated();
        // A plain meal does not satisfy order v, so the review is 2; the average of 5 and 2 is
        // 3.5, which fills three stars and half of the fourth, shown as fill 0.50.
        o = s.Run($"enter {table}", "press V", "press V", "wait 0.1", "show Scoreboard");
        Assert.Contains("play customerUnHappy", o);
        Assert.Contains("[particles] Bad Wave", o);
        float second = Session.Get<TableScript>(table).GetReviewList().Last();
        Assert.Equal(2f, second);
        Assert.Contains("Average Review:3.5", o);
        Assert.Contains("Fill @(0.00, 0.00) image=starsFull fill=0.50", o);
        // The best review is saved for level 0, and levelBeingPlayed goes back to end.
        Assert.Equal(3.5f, s.Data.levels[0].bestReview);
        Assert.Equal(LevelNames.end, s.Data.levelBeingPlayed);
    }

    [Fact]
    public void TimeUpShowsEarningsLessTrashAndRefillsThenWipesBackToLevelSelect()
    {
        var s = Play(LevelNames.Ladders);
        // Picking up blueCoin0 from the G drop gives 20 tips; a plain meal then takes a unit of
        // the spicy bottle and is trashed.
        s.Run("press G", "enter blueCoin0", "enter Tray Plain", "press V", "exit Tray Plain", "enter Spicy Button", "press V", "exit Spicy Button");
        Assert.Equal(20, s.Data.runningTips);
        string o = s.Run("enter Trash", "press V", "wait 0.1", "show Meal Holder");
        Assert.DoesNotContain("Meal Plain(Clone)", o);
        // When the minute runs out, net earnings are 18.25, which is 1.75 below the 20 tips after
        // the trash and refill charges.
        o = s.Run("wait 59.9", "show Scoreboard");
        Assert.Contains("Net Earnings: 18.25", o);
        Assert.Contains("Amount @(0.00, 0.00) \"18.25\"", o);
        Assert.Equal(18.25f * 1.1f, s.Data.money, 3);
        Assert.Equal(18.25f, s.Data.levels[1].bestTips);
        // The end screen sets the menu to return to, so the main menu reopens on level select.
        Assert.Equal("levelSelect", s.Data.returnToMenu);
        // There is no wipe by 4.8 s after time-up, but there is one by 6.3 s; the main menu then
        // shows level select with the new best tips.
        Assert.DoesNotContain("CircleWipe: RunStart", s.Run("wait 4.8"));
        o = s.Run("wait 1.5", "show");
        Assert.Contains("[animator] CircleWipe: RunStart", o);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Contains("LevelSelectPanel", o);
        Assert.Contains("\"18.25\"", o);
    }

    [Fact]
    public void DebugKeysShowATestOrderAndDropCoinsThatArePickedUpOrVanish()
    {
        var s = Play(LevelNames.Tutorial);
        // T fills Table 2 with a fixed test order, read back here as four sprites.
        string o = s.Run("press T", "show Table 2/Order");
        Assert.Equal(new[] { "spicy", "or", "not", "vegan" }, Enumerable.Range(0, 4).Select(i => Session.Get<SpriteRenderer>($"Table 2/Order/{i}").sprite.name));
        // G plays the good wave and the coin burst, moves the camera away from its resting (0,
        // 0.5) and drops blueCoin0.
        o = s.Run("press G", "show Camera");
        Assert.Contains("[particles] Good Wave", o);
        Assert.Contains("[particles] Coin Particles", o);
        Assert.DoesNotContain("Camera @(0.00, 0.50)", o);
        Assert.True(GameObject.Find("blueCoin0"));
        // F plays the bad wave and puts the coin particles at (-5, 5).
        o = s.Run("press F");
        Assert.Contains("[particles] Bad Wave", o);
        Assert.Equal(new Vector3(-5, 5, 0), At("Coin Particles"));
        o = s.Run("enter blueCoin0");
        Assert.Contains("play coinPickUp", o);
        Assert.Equal(20, s.Data.runningTips);
        // greyCoin0 is never touched, and it is gone after 10 s.
        Assert.True(GameObject.Find("greyCoin0"));
        s.Run("wait 10");
        Assert.False(GameObject.Find("greyCoin0"));
    }

    [Fact]
    public void FloatingSignBobs()
    {
        var s = Play(LevelNames.Tutorial);
        // Eight samples taken half a second apart.
        var heights = Enumerable.Range(0, 8).Select(_ => { s.Run("wait 0.5"); return At("Floating Sign").y; }).ToList();
        // The sign stays within half a unit of height 6, yet moves more than 0.8 across the
        // samples.
        Assert.All(heights, y => Assert.InRange(y, 5.5f, 6.5f));
        Assert.True(heights.Max() - heights.Min() > 0.8f);
    }

    [Fact]
    public void AnAttributeAddedWithABottleCountsWhenServed()
    {
        var s = Play(LevelNames.Tutorial, SpicyAtTable1);
        // Spice added by the bottle satisfies order s, but the review is 4.5, against 5 for a meal
        // from the spicy tray.
        string o = s.Run("wait 5.1", "enter Tray Plain", "press V", "exit Tray Plain", "enter Spicy Button", "press V", "exit Spicy Button",
            "enter Table 1", "press V", "press V");
        Assert.Contains("play customerHappy", o);
        Assert.Equal(new[] { 4.5f }, Session.Get<TableScript>("Table 1").GetReviewList());

        // With seed 7 the first Ladders customer orders `sV!g`: a vegan meal with gluten is neither spicy nor without gluten.
        s = Play(LevelNames.Ladders, 7);
        s.Run("wait 5.1", "enter Tray Vegan", "press V", "exit Tray Vegan", "enter Gluten Button", "press V", "exit Gluten Button");
        // Greeting and serving go to whichever table the seeded customer took.
        string table = Seated();
        Assert.Contains("play customerUnHappy", s.Run($"enter {table}", "press V", "press V"));
    }

    [Fact]
    public void ServingAfterTrashingGivesTheHeldMealWithoutError()
    {
        var s = Play(LevelNames.Tutorial, SpicyAtTable1);
        // A plain meal is taken and trashed before the spicy one, so the held spicy meal is the
        // one served.
        string o = s.Run("wait 5.1", "enter Tray Plain", "press V", "exit Tray Plain", "enter Trash", "press V", "exit Trash",
            "enter Tray Spicy", "press V", "exit Tray Spicy", "enter Table 1", "press V", "press V", "wait 0.1");
        Assert.Contains("play customerHappy", o);
        Assert.DoesNotContain("[error]", o);
        // Serving leaves the holder empty.
        Assert.Equal(0, Session.Find("Meal Holder").transform.childCount);
    }
}
