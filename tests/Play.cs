using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EasyMobile;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the game as the console start does, on a fresh engine, and types commands.</summary>
public static class Play
{
    static StringWriter output = new StringWriter();

    /// <summary>What was printed since the launch or the last Run.</summary>
    public static string Output => output.ToString();

    /// <summary>A new session: Unity reloads the scripts' statics; saved prefs are the player's.</summary>
    public static gameManager Launch(params (string key, int value)[] saved)
    {
        Engine.Reset();
        InAppPurchasing.ClearPaid();
        NativeUI.AlertPopup.current = null;
        foreach (Type type in typeof(gameManager).Assembly.GetTypes())
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, null);
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        UnityEngine.Random.InitState(1);
        Console.SetOut(output = new StringWriter());
        return Host.Launch();
    }

    public static string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands) Host.Run(command);
        return Output;
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    public static int Rows() => GameObject.FindGameObjectsWithTag("spike").Select(s => Math.Round(s.transform.position.x, 2)).Distinct().Count();

    /// <summary>Waits, a frame at a time, until done or the time is up; returns what was printed.</summary>
    public static string Until(Func<bool> done, float seconds = 10, bool dodge = false)
    {
        string said = "";
        for (int frame = 0; frame < seconds * 60 && !done(); frame++)
        {
            output.GetStringBuilder().Clear();
            if (dodge) Dodge(1 / 60f);
            else Host.Run("wait 0.0167");
            said += Output;
        }
        return said;
    }

    public static bool Lost() => gameManager.Instance.lostWindow.activeSelf;

    static readonly HashSet<GameObject> seen = new HashSet<GameObject>();

    /// <summary>Plays on as a player who watches the screen: a spike coming at a ball's side gets a jump.</summary>
    public static void Dodge(float seconds)
    {
        float ballX = gameManager.Instance.topBallSpawnPos.transform.position.x;
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            GameObject[] coming = GameObject.FindGameObjectsWithTag("spike").Where(s => s.transform.position.x - ballX < 2.6f && seen.Add(s)).ToArray();
            bool top = coming.Any(s => s.transform.position.y > 2), bottom = coming.Any(s => s.transform.position.y < -2);
            Host.Run(top ? "key W" : bottom ? "key S" : "wait 0.0167");
            if (top && bottom) Host.Run("key S");
        }
    }
}
