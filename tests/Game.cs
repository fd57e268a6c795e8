/*
 * Builds a fresh game for each test. The constructor registers and loads scene 0, resets the
 * static fields the gameplay keeps between runs, and lets the caller's callback set choices. It
 * then captures console output and advances one frame so start-up runs. Tests drive it with Run
 * and Send and read objects by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scene 0 as the start does, with the shared state reset and the chooser's values set before
/// the first frame, then runs frames at 60 a second and sends messages as buttons do.
/// </summary>
public class Game
{
    public StringWriter output = new StringWriter();

    public Game(bool play, Action choose = null)
    {
        Engine.Register(0, Scene0.Build);
        Application.LoadLevel(0);
        Engine.Frame(0);
        GameManager.Instance = new GameManager();
        GameManager.Instance.menucheck = play;
        MenuScript.countryselect = MenuScript.charselection = MenuScript.challenges_task = MenuScript.teamSelection = 0;
        Scene1.instance = null;
        Scene1.CountScore = Scene1.gameOverCounter = 0;
        DelegatesHandler.MyPauseDelegate = DelegatesHandler.MyButtonDelegate = null;
        CollisionScript.gamespeed = 5;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        if (choose != null)
        {
            choose();
        }
        // Output is captured only after the callback, so the tests' text checks see what the game
        // writes from the first frame on.
        Console.SetOut(output);
        Run(1 / 60f);
    }

    public Scene1 scene
    {
        get { return Find("GameController").GetComponent<Scene1>(); }
    }

    public void Run(float seconds)
    {
        // The frame count is seconds times 60, rounded: Run(0.2f) gives 12 frames and Run(1 / 60f)
        // gives one.
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1 / 60f);
        }
    }

    public void Send(string message, object value = null)
    {
        Find("GameController").SendMessage(message, value);
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        // The number shown on a box is the text mesh on the named object's second child.
        return Find(name).transform.GetChild(1).GetComponent<tk2dTextMesh>().text;
    }

    public static int Value(string name)
    {
        return int.Parse(Text(name));
    }
}
