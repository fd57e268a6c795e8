// The start: does the Unity player's part for scene 0 and no more. Each line of standard input is
// either a number (that many seconds run at 60 frames a second) or a word with an optional whole
// number, sent as a message to the object holding Scene1 (a button tap or another script's call).
// After each line one line tells what the screen would show.
using System;
using System.Globalization;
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
            else
            {
                GameObject.Find("GameController").SendMessage(words[0], words.Length > 1 ? (object)int.Parse(words[1]) : null);
            }
            Console.WriteLine(Screen());
        }
    }

    static string Screen()
    {
        Scene1 scene = GameObject.Find("GameController").GetComponent<Scene1>();
        string shown = (scene.Gameplay.activeSelf ? "gameplay" : "menu") + " coins=" + GameObject.Find("coinstext").GetComponent<Text>().text;
        if (GameObject.Find("Score"))
        {
            shown += " Score=" + GameObject.Find("Score").GetComponent<Text>().text;
        }
        shown += " timeScale=" + Time.timeScale;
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
}
