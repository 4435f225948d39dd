/*
 * Turns an amount of money into scattered physical coins. MakeChange splits the amount into counts
 * per color using GetCoinValue. SpawnCoins then instantiates that many of each color's prefab at
 * one point, sets each coin's color and value, and pushes it with a random impulse.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CoinSpawner : MonoBehaviour
{
    /// <summary>
    /// Entry i is paired with (CoinColor)i in both SpawnCoins and MakeChange, so this list's order
    /// must follow the color order.
    /// </summary>
    public List<GameObject> coinPrefabs;
    public ParticleSystem coinSpawnParticles;
    private const float forceLow = -200f;
    private const float forceHigh = 200f;
    public float spawnAmount = 36.860f;
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.G))
        {
            SpawnCoins(spawnAmount, new Vector3(-5, 10, 0));
        }
        if(Input.GetKeyDown(KeyCode.F))
        {
            SpawnCoins(spawnAmount, new Vector3(-5, 5, 0));
        }
    }

    public void SpawnCoins(float value, Vector3 spawnLocation)
    {
        List<int> coinAmounts = MakeChange(value);

        // The emitter is moved once but played for every coin, so an amount too small for any coin
        // moves it without emitting.
        coinSpawnParticles.gameObject.transform.position = spawnLocation;

        // Create coins
        for (int i = 0; i < coinAmounts.Count; i++)
        {
            for (int j = 0; j < coinAmounts[i]; j++)
            {
                coinSpawnParticles.Play();
                Rigidbody2D newCoin = Instantiate(coinPrefabs[i], spawnLocation, Quaternion.identity).GetComponent<Rigidbody2D>();
                CoinScript newScript = newCoin.gameObject.GetComponent<CoinScript>();
                
                newCoin.gameObject.name = ((CoinColor)i).ToString() + "Coin" + j;
                newScript.SetCoin((CoinColor)i, GetCoinValue((CoinColor)i));
                newCoin.AddForce(new Vector2(UnityEngine.Random.Range(forceLow, forceHigh), 
                                            UnityEngine.Random.Range(forceLow, forceHigh)));
            }
        }
    }

    /// <summary>
    /// Greedy change-making over the first eight colors by index: each color takes as many of its
    /// value as fit into the remainder. For example, 25 against values 20, 10, 5 in that order
    /// gives one, zero and one. At most 1000 coins of a color are taken, and the rest passes to
    /// later colors.
    /// </summary>
    public List<int> MakeChange(float value)
    {
        var change = value;
        List<int> coinAmounts = new List<int>();

        // Iterate coin values
        for (int i = 0; i < 8; i++)
        {
            coinAmounts.Add(0);
            float coinValue = GetCoinValue((CoinColor)i);
            int counter = 0;
            while (change >= coinValue)
            {
                change -= coinValue;
                coinAmounts[i] += 1;
                
                counter++;
                if(counter >= 1000)
                {
                    break;
                }
            }
        }

        return coinAmounts;
    }

    public float GetCoinValue(CoinColor color)
    {
        switch(color)
        {
            case CoinColor.blue:
                return 20.0f;
            case CoinColor.yellow:
                return 10.0f;
            case CoinColor.pink:
                return 5.0f;
            case CoinColor.green:
                return 1.0f;
            case CoinColor.orange:
                return 0.5f;
            case CoinColor.brown:
                return 0.25f;
            case CoinColor.darkGreen:
                return 0.1f;
            case CoinColor.grey:
                return 0.01f;
            // Any color not listed above is worth the same as grey.
            default:
                return 0.01f;
        }
    }


}
