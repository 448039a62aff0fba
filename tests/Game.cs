/*
 * Base for the test classes. Each test instance resets the static engine, sends its log lines into
 * a list of its own, registers the scenes and loads MainManu before the test body runs. The
 * helpers then pass text commands to Program.Run and look up game objects by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as the example starts the game: a clean world, MainManu loaded.</summary>
public abstract class Game
{
    protected readonly List<string> log = new List<string>();

    protected Game()
    {
        Engine.Reset();
        // Set before MainManu loads, so lines logged while that scene starts are captured too.
        Engine.Log = log.Add;
        Scenes.Register();
        Do("load MainManu");
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static bool Shows(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    protected static int Count(string name) => Engine.Objects.Count(o => o.name == name && o.activeInHierarchy);
    /// <summary>
    /// Unlike Shows and Count, Get also finds inactive objects, and it throws when no object has
    /// the name.
    /// </summary>
    protected static GameObject Get(string name) => Engine.Objects.First(o => o.name == name);
    protected static string Label(string name) => Get(name).GetComponent<Text>().text;
    protected static float Fill(string name) => Get(name).GetComponent<Image>().fillAmount;
    protected static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    protected int Logged(string line) => log.Count(l => l == line);
}
