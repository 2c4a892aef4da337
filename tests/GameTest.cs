using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, saved prefs and one scene: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared prefs and scene 0 as the start in example/ builds it, and
/// plays it through the start's commands or the calls those commands make.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GameScene.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    /// <summary>Taps start and plays the intro's animation event that starts the fall.</summary>
    protected static void StartGame()
    {
        Run("send GameControls StartGameSequence", "send Ship StartGame");
    }

    /// <summary>Crosses the bonus trigger until that bonus has spawned, then picks it up.</summary>
    protected static void PickUp(string bonus)
    {
        for (int i = 0; i < 30 && GameObject.Find(bonus + "(Clone)") == null; i++)
        {
            Run("send Player OnTriggerEnter2D BonusTrigger", "wait 0.1");
        }
        Run("send Player OnTriggerEnter2D " + bonus + "(Clone)");
    }

    /// <summary>An object of the scene, active or not.</summary>
    protected static GameObject Named(string name) => GameScene.Named(name);

    protected static bool On(string name) => Named(name).activeSelf;

    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;

    protected static T[] Active<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    protected static float ViewY(float viewport) => Camera.main.ViewportToWorldPoint(new Vector3(0, viewport, 0)).y;

    protected static float ViewX(float viewport) => Camera.main.ViewportToWorldPoint(new Vector3(viewport, 0, 0)).x;

    /// <summary>What the commands print to the console.</summary>
    protected static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
