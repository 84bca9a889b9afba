using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the start program: its scenes, and the commands a player types.
static class Play
{
    static StringWriter printed;

    public static void Menu()
    {
        Scenes.Register();
        Random.InitState(1);
        printed = new StringWriter();
        System.Console.SetOut(printed);
        Engine.Start("mainMenu");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line);
    }

    public static int Printed(string line) { return Regex.Matches(printed.ToString(), "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count; }

    // FastGame: FirstLevel with ghost 3.
    public static void FastGame()
    {
        Menu();
        Do("wait 5", "click FastGame", "wait 0.1");
    }

    // From the main menu's panel through the city and ghost choices into city 1 to 4.
    public static void ToCity(int city, bool ghost3 = false)
    {
        Do("click Play", "wait 1.1");
        for (int i = 1; i < city; i++) Do("click NextCity");
        Do("click " + new[] { "ButtonLitel", "ButtonCity2", "ButtonCity3", "ButtonCity4" }[city - 1], "wait 1.1");
        if (ghost3) Do("click NextGhost");
        Do("click " + new[] { "ButtonGoLitel", "ButtonGoMediumTown", "ButtonGoLevel3", "ButtonGoMoscow" }[city - 1], "wait 2.1");
    }

    public static void City(int city, bool ghost3 = false)
    {
        Menu();
        Do("wait 5");
        ToCity(city, ghost3);
    }

    public static T Get<T>() where T : Component { return Object.FindObjectOfType<T>(); }
    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static PlayerController Ghost { get { return Get<PlayerController>(); } }
    public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    public static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name); }

    // An enemy of the first wave, put of the given size right in front of the ghost.
    public static Enemy EnemyInFront(float scale, float distance = 1.2f)
    {
        Do("wait 1.2");
        Enemy enemy = Get<Enemy>();
        enemy.transform.localScale = new Vector3(scale, scale, scale);
        enemy.transform.position = Ghost.transform.position + Ghost.transform.forward * distance;
        return enemy;
    }
}
