using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's and the game's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the program as Main does: the scene builders of example/ and its commands.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
    }

    /// <summary>Starts afresh at the menu, with PlayerPrefs as a --prefs file gives them.</summary>
    protected static void Begin(params string[] prefs)
    {
        Engine.Reset();
        gameManager.isLose = gameManager.isPU = gameManager.isDefense = gameManager.isEndState = false;
        gameManager.cuttedVodkas = gameManager.powerUpsColected = gameManager.cuttedRockets = 0;
        gameManager.lives = 3;
        gameManager.multiplier = 1;
        gameManager.gametype = gameManager.Gametype.Classic;
        VodkaGenerator.waveDelay = 2;
        VodkaGenerator.waveTimer = 0;
        VodkaGenerator.currentWave = 0;
        menu.volume = 1;
        Scenes.Profile = new PostProcessingProfile();
        foreach (string[] pair in prefs.Select(p => p.Split('=')))
        {
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        Scenes.Register();
        Scenes.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>Waits in steps of 0.1 s until done, cutting every bottle on screen if asked.</summary>
    protected static void WaitUntil(Func<bool> done, float seconds = 60, bool cutBottles = false)
    {
        for (float waited = 0; !done(); waited += 0.1f)
        {
            Assert.True(waited < seconds, "waited " + seconds + " s in vain");
            while (cutBottles && Near("bottle"))
            {
                Run("cut bottle");
            }
            Run("wait 0.1");
        }
    }

    /// <summary>An object tagged name, or a copy of the prefab name, is on screen to be cut.</summary>
    protected static bool Near(string name)
    {
        return Engine.Active().Any(g => (g.tag == name || g.name == name + "(Clone)") && Math.Abs(g.transform.position.y) < 20);
    }

    /// <summary>The values that one reading takes over the next frames, each change once.</summary>
    protected static List<T> Sample<T>(Func<T> read, int frames)
    {
        List<T> seen = new List<T> { read() };
        for (int i = 0; i < frames; i++)
        {
            Run("wait 0.0167");
            if (!read().Equals(seen.Last()))
            {
                seen.Add(read());
            }
        }
        return seen;
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static string Tmp(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    protected static Text Label(string name) => Find(name).GetComponent<Text>();
    protected static Image Picture(string name) => Find(name).GetComponent<Image>();
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
