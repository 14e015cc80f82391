using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh and plays it with the start command's input.</summary>
public abstract class Play
{
    protected Play() { Host.Start(); }

    protected static string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (var line in lines) Host.Run(line, output);
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static PlayerManager Player => Get<PlayerManager>("Player");
    protected static T[] All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    protected static void InGame(params string[] lines) => Run(new[] { "click LoadGame", "wait 1.5" }.Concat(lines).ToArray());

    /// <summary>Lets the game run until the condition holds, at most the given seconds.</summary>
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            if (condition()) return true;
            Host.Wait(Time.deltaTime);
        }
        return condition();
    }

    protected static void PlacePlayer(float x, float z) => Find("Player").transform.position = new Vector3(x, 0, z);
}
