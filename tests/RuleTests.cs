/*
 * Checks PlayerData, OrderCompare and CoinSpawner directly, without loading a scene: the
 * first-launch data, the level lookup, the power-up toggle, order matching and change making. Each
 * PlayerData test calls BuildGameData first, because the lookups read the lists it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: the player's saved data, the order digits and the change in coins.</summary>
public class RuleTests
{
    [Fact]
    public void FirstLaunchBuildsFiveLevelsAndThreePowerUpsWithNoMoney()
    {
        var data = ScriptableObject.CreateInstance<PlayerData>();
        data.BuildGameData();
        data.LoadGame();
        Assert.True(data.built);
        Assert.Equal(0, data.money);
        // Unlock costs rise by 250 per level, starting with a free Tutorial.
        Assert.Equal(new[] { 0f, 250f, 500f, 750f, 1000f }, data.levels.ConvertAll(l => l.costToUnlock));
        Assert.Equal(LevelNames.Chasm, data.levels[4].name);
        Assert.All(data.levels, l => Assert.False(l.unlocked));
        Assert.Equal(new[] { PowerUps.IncreasedMovementSpeed, PowerUps.DoubleJump, PowerUps.Dash }, data.items.ConvertAll(i => i.name));
        Assert.All(data.items, i => Assert.Equal(250, i.cost));
        Assert.Equal(PowerUps.end, data.GetActivePowerUp().name);
    }

    [Fact]
    public void ThisLevelIsNoneForEndAndForLevelsWithoutData()
    {
        var data = ScriptableObject.CreateInstance<PlayerData>();
        data.BuildGameData();
        data.levelBeingPlayed = LevelNames.Caves;
        Assert.Same(data.levels[3], data.GetThisLevel());
        // Cliff has no entry among the five levels, so the lookup gives null, as it does for end.
        data.levelBeingPlayed = LevelNames.Cliff;
        Assert.Null(data.GetThisLevel());
        data.levelBeingPlayed = LevelNames.end;
        Assert.Null(data.GetThisLevel());
    }

    [Fact]
    public void ActivatingAPowerUpKeepsOnlyThatOneActiveAndAgainTurnsItOff()
    {
        var data = ScriptableObject.CreateInstance<PlayerData>();
        data.BuildGameData();
        data.ActivatePowerUp(data.items[0]);
        // Activating Dash turns speed off; activating Dash again leaves no power-up active.
        data.ActivatePowerUp(data.items[2]);
        Assert.Equal(new[] { false, false, true }, data.items.ConvertAll(i => i.active));
        data.ActivatePowerUp(data.items[2]);
        Assert.Equal(PowerUps.end, data.GetActivePowerUp().name);
    }

    [Fact]
    public void OrderDigitsNameAttributeCombinationsAndOtherCharactersAreSkipped()
    {
        var spicyOnly = new List<bool> { true, false, false };
        // Characters other than digits are skipped; of the digits 0 to 7, only 3 matches spicy
        // alone, and an empty order matches nothing.
        Assert.True(OrderCompare.OrderLookUp(spicyOnly, "x3"));
        Assert.False(OrderCompare.OrderLookUp(spicyOnly, "0124567"));
        Assert.False(OrderCompare.OrderLookUp(spicyOnly, ""));
    }

    [Fact]
    public void ChangeIsMadeFromTheLargestCoinDown()
    {
        CoinSpawner spawner = new GameObject("Coins").AddComponent<CoinSpawner>();
        // 37.75 is paid out as counts for eight coin kinds, largest first; zero needs no coins at
        // all.
        Assert.Equal(new List<int> { 1, 1, 1, 2, 1, 1, 0, 0 }, spawner.MakeChange(37.75f));
        Assert.Equal(new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 }, spawner.MakeChange(0));
    }
}
