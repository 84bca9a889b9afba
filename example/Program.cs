// The start: loads mainMenu, then plays the commands typed on standard input, one a line, until its end.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register must run first, because Engine.Start loads "mainMenu" by looking it up in the
        // Engine.Scenes table that Register fills.
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        Engine.Start("mainMenu");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        // The line splits at the first space only, so "click Main Camera" gives the command
        // "click" and the argument "Main Camera".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string command = words[0], argument = words.Length > 1 ? words[1].Trim() : "";
        float seconds;
        // The invariant culture reads "0.5" the same way under any locale. "wait 1" runs 50 frames
        // of 0.02 s. A wait whose number does not parse falls through to the "not understood"
        // line.
        if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
        else if (command == "hold" && argument != "") Engine.Hold(argument);
        else if (command == "release" && argument != "") Engine.Release(argument);
        else if (command == "press" && argument != "")
        {
            // The key is held across exactly one Frame, so GetKeyDown sees it there. After
            // Release, GetKeyUp sees it on the next frame.
            Engine.Hold(argument);
            Engine.Frame();
            Engine.Release(argument);
        }
        else if (command == "click" && argument != "") Click(argument);
        else if (command == "show") Show();
        else if (command != "") Console.WriteLine("not understood: " + line.Trim() + " (wait S, hold K, release K, press K, click NAME, show)");
    }

    static void Click(string name)
    {
        GameObject found = GameObject.Find(name);
        // A name that finds nothing and an object without a Button both end in "no button NAME".
        Button button = found ? found.GetComponent<Button>() : null;
        if (button) button.onClick.Invoke();
        else Console.WriteLine("no button " + name);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.Scene);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
        Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
        Console.WriteLine(string.Join(", ", new[] { "Player", "Enemy", "food", "Obstacle" }.Select(tag => tag + " " + GameObject.FindGameObjectsWithTag(tag).Length)));
    }
}
