// The start: does the Unity player's part for scene 0 and no more. Each line of standard input is
// a number (that many seconds run at 60 frames a second), a word with an optional whole number,
// sent as a message to the object holding Scene1 (a button tap or another script's call), or
// `Type.field value`, a value that another script or the stored preferences hold. After each line
// one line tells what the screen would show.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Engine.Register(0, Scene0.Build);
        Application.LoadLevel(0);
        Engine.Frame(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double seconds;
            if (words.Length == 0)
            {
                continue;
            }
            if (double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                for (int i = 0; i < Math.Round(seconds * 60); i++)
                {
                    Engine.Frame(1 / 60f);
                }
            }
            else if (words[0].Contains('.'))
            {
                Set(words[0], words[1]);
            }
            else
            {
                GameObject.Find("GameController").SendMessage(words[0], words.Length > 1 ? (object)int.Parse(words[1]) : null);
            }
            Console.WriteLine(Screen());
        }
    }

    // PlayerPrefs.key stores a preference (SetInt for a whole number); Type.field sets a static field
    // of the game's classes, or a field of GameManager.Instance.
    static void Set(string name, string value)
    {
        int dot = name.IndexOf('.');
        string type = name.Substring(0, dot), key = name.Substring(dot + 1);
        int number;
        if (type == "PlayerPrefs")
        {
            if (int.TryParse(value, out number))
            {
                PlayerPrefs.SetInt(key, number);
            }
            else
            {
                PlayerPrefs.SetString(key, value);
            }
            return;
        }
        FieldInfo field = typeof(Scene1).Assembly.GetType(type).GetField(key);
        field.SetValue(field.IsStatic ? null : GameManager.Instance, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    static string Screen()
    {
        Scene1 scene = GameObject.Find("GameController").GetComponent<Scene1>();
        bool play = scene.Gameplay.activeSelf;
        string shown = play ? "gameplay" : "menu";
        Sprite background = (play ? scene.bg1 : scene.bg).sprite;
        if (background)
        {
            shown += " bg=" + background.name;
        }
        if (play && scene.team.sprite)
        {
            shown += " team=" + scene.team.sprite.name;
        }
        foreach (GameObject character in scene.Array_characters)
        {
            if (character.activeInHierarchy)
            {
                shown += " character=" + character.name;
            }
        }
        shown += " coins=" + GameObject.Find("coinstext").GetComponent<Text>().text;
        GameObject score = GameObject.Find("Score");
        if (score)
        {
            shown += " Score=" + score.GetComponent<Text>().text;
            if (score.transform.localScale.x != 1)
            {
                shown += " scale=" + Number(score.transform.localScale.x);
            }
        }
        shown += " timeScale=" + Time.timeScale;
        if (Shown("pauseblack2", t => t.localPosition.x == 0))
        {
            shown += " paused";
        }
        if (Shown("popup1", t => t.localScale.x > 0))
        {
            shown += " gameover";
        }
        if (Shown("finalbtn1", Enabled) && Shown("finalbtn2", Enabled) && Shown("finalbtn3", Enabled))
        {
            shown += " buttons";
        }
        if (scene.rewardpopupshow.activeInHierarchy && scene.rewardpopupshow.transform.localPosition.x == 0)
        {
            shown += " reward";
        }
        foreach (GameObject panel in new GameObject[] { scene.amazingText, scene.fieryText, scene.awesomeText, scene.greatText, scene.superText, scene.brilliantText, scene.FbPanel })
        {
            if (panel.activeInHierarchy)
            {
                shown += " " + panel.name;
            }
        }
        GameObject health = GameObject.Find("healthanimation");
        float alpha = health ? health.GetComponent<tk2dTextMesh>().color.a : 0;
        if (alpha > 0)
        {
            shown += " healthanimation y=" + Number(health.transform.position.y) + " alpha=" + Number(alpha);
        }
        for (int i = 0; i <= 26; i++)
        {
            GameObject box = GameObject.Find("CreateBox" + i);
            if (box && box.transform.localScale.x != 0)
            {
                shown += " CreateBox" + i + "=" + box.transform.GetChild(1).GetComponent<tk2dTextMesh>().text;
            }
        }
        return shown;
    }

    // Whether the active object of that name exists and its transform passes the test.
    static bool Shown(string name, Func<Transform, bool> test)
    {
        GameObject g = GameObject.Find(name);
        return g && test(g.transform);
    }

    static bool Enabled(Transform button)
    {
        return button.GetComponent<tk2dButton>().enabled;
    }

    static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
