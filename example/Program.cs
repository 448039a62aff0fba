// Does Unity's part for the game's scripts: loads the first scene, runs the frames and takes typed
// commands, one a line, printing what happens.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Run("load MainManu");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return;
            case "load" when words.Length == 2:
                SceneManager.LoadScene(words[1]);
                break;
            case "click" when words.Length >= 2:
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "wait" when words.Length == 2:
                Engine.Run(float.Parse(words[1]));
                return;
            case "hit" when words.Length == 3:
                Hit(words[1], words[2]);
                break;
            case "pref" when words.Length == 3:
                if (words[2].Contains('.')) PlayerPrefs.SetFloat(words[1], float.Parse(words[2]));
                else PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                return;
            case "show":
                Show();
                return;
            default:
                Engine.Log("commands: load SCENE, click NAME [ARG], wait SECONDS, hit NAME TAG, pref KEY VALUE, show, quit");
                return;
        }
        // Two frames: a scene load asked for ends the first, and the new scene starts in the second.
        Engine.Step();
        Engine.Step();
    }

    static GameObject Active(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>A button on an active object, or else a scene behaviour's public method of that name.</summary>
    static void Click(string name, string arg)
    {
        var button = Active(name)?.GetComponent<Button>();
        if (button != null)
        {
            if (!button.enabled) Engine.Log(name + " is not enabled");
            else Try(button.onClick.Invoke);
            return;
        }
        var behaviour = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (behaviour == null) Engine.Log("nothing to click: " + name);
        else if (arg == null) Engine.Send(behaviour, name);
        else Engine.Send(behaviour, name, int.TryParse(arg, out var number) ? number : (object)bool.Parse(arg));
    }

    /// <summary>Physics: a collider tagged tag, the first one in the scene or a new one, enters the trigger of name.</summary>
    static void Hit(string name, string tag)
    {
        var target = Active(name);
        if (target == null)
        {
            Engine.Log("no active object " + name);
            return;
        }
        var other = GameObject.FindGameObjectWithTag(tag) ?? new GameObject(tag) { tag = tag };
        target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
    }

    static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
    }

    static void Show()
    {
        var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        Engine.Log($"scene {SceneManager.GetActiveScene().name}, time {Time.time:0.##}");
        foreach (var o in active)
        {
            foreach (var text in o.GetComponents<Text>()) Engine.Log($"  {o.name}: {text.text}");
            foreach (var image in o.GetComponents<Image>()) Engine.Log($"  {o.name} fill {image.fillAmount:0.##}");
        }
        Engine.Log("  objects: " + string.Join(", ", active.GroupBy(o => o.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
    }
}
