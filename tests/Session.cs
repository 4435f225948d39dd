using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the example program whose printed lines a test reads.</summary>
public class Session
{
    readonly StringWriter output = new StringWriter();
    public readonly Host host;

    public Session(int seed = 1)
    {
        Console.SetOut(output);
        UnityEngine.Random.InitState(seed);
        host = new Host();
    }

    public PlayerData Data => host.playerData;

    /// <summary>Runs the commands and returns what they printed; false from the host ends the run.</summary>
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string c in commands)
            if (!host.Run(c)) break;
        return output.ToString();
    }

    public static GameObject Find(string path) => Host.Resolve(path);

    public static T Get<T>(string path) => Host.Resolve(path).GetComponent<T>();
}
