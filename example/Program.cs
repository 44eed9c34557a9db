// The start: does Unity's part for the level scene on the stand-ins, and takes the scene's button
// clicks and keys as lines on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Runs the level scene from the command line. It checks the episode and level, decides which ad
/// networks have ads, saves the choice, and loads the scene. It then runs one frame and after that
/// runs one command per input line until input ends. After the first frame and after each command,
/// it prints only the scene values that differ from the shared `before` snapshot. The first
/// snapshot is taken inside the scene builder, before any object is activated, so the first print
/// shows everything that Awake, OnEnable, Start and the first Update changed.
/// </summary>
static class Program
{
    /// <summary>
    /// Keys are an object's name alone or its name plus " position", " text", " canvas" or "
    /// toggle".
    /// </summary>
    static Dictionary<string, string> before = new Dictionary<string, string>();

    static int Main(string[] args)
    {
        // Episode must be 1 to 3 because LevelScene.Choose looks up episodeNames[episode - 1].
        if (args.Length < 2 || !int.TryParse(args[0], out int episode) || !int.TryParse(args[1], out int level)
            || episode < 1 || episode > 3 || level < 1)
        {
            Console.Error.WriteLine("usage: EPISODE LEVEL [--ads unity,admob,chartboost]");
            return 2;
        }
        // the ad networks that have an ad to show
        string ads = args.Length > 3 && args[2] == "--ads" ? args[3] : "";
        Advertisement.hasAd = ads.Contains("unity");
        MobileAds.hasAd = ads.Contains("admob");
        Chartboost.hasAd = ads.Contains("chartboost");

        Engine.Reported += Console.WriteLine;
        LevelScene.Choose(episode, level);
        // LoadScene only marks the scene as pending; the RunFrame below builds it and activates
        // its objects.
        SceneManager.Register(LevelScene.Name, () => { LevelScene.Build(); before = Snapshot(); });
        SceneManager.LoadScene(LevelScene.Name);
        Engine.RunFrame(LevelScene.Frame);
        PrintChanges();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            PrintChanges();
        }
        return 0;
    }

    // wait SECONDS, key NAME, toggle NAME, or a public GameStateManager method with its argument
    static void Run(string line)
    {
        // The line is split into the command and the rest, so "wait 1.5" gives 1.5, which Wait
        // runs as Round(1.5 / 0.05) = 30 frames.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : null;
        // wait returns before the single extra frame because it runs its own frames.
        if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            LevelScene.Wait(seconds);
            return;
        }
        // A pressed key counts only during the frame run at the end, because RunFrame clears the
        // keys afterwards.
        if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key))
            Input.PressKey(key);
        else if (words[0] == "toggle" && typeof(GameStateManager).GetField(arg ?? "")?.GetValue(GameStateManager.instance) is Toggle toggle)
            toggle.isOn = !toggle.isOn;
        else if (!Call(words[0], arg))
        {
            // Unknown commands run no frame, so the printout after them stays empty.
            Console.WriteLine("unknown command: " + line);
            return;
        }
        Engine.RunFrame(LevelScene.Frame);
    }

    static bool Call(string name, string arg)
    {
        // Overloads with this name are tried in turn. The first one whose parameters fit the
        // argument runs: none, an int, or the name of a root object.
        foreach (MethodInfo method in typeof(GameStateManager).GetMethods().Where(m => m.Name == name))
        {
            Type[] types = method.GetParameters().Select(p => p.ParameterType).ToArray();
            object[] values;
            if (types.Length == 0 && arg == null)
                values = new object[0];
            else if (types.Length == 1 && types[0] == typeof(int) && int.TryParse(arg, out int n))
                values = new object[] { n };
            else if (types.Length == 1 && types[0] == typeof(GameObject) && Find(arg) is GameObject target)
                values = new object[] { target };
            else
                continue;
            // An exception thrown inside the method is printed, and the call still counts as done,
            // so a frame follows.
            try { method.Invoke(GameStateManager.instance, values); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("exception " + e.InnerException.GetType().Name + " in GameStateManager." + name + ": " + e.InnerException.Message);
            }
            return true;
        }
        return false;
    }

    static GameObject Find(string name) =>
        SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(o => o.name == name);

    static Dictionary<string, string> Snapshot()
    {
        var state = new Dictionary<string, string>();
        foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            // Objects that share a name share keys, so the last one in the list wins.
            state[go.name] = go.activeSelf ? "on" : "off";
            state[go.name + " position"] = go.transform.position.ToString();
            if (go.GetComponent<Text>() is Text text) state[go.name + " text"] = text.text;
            if (go.GetComponent<Canvas>() is Canvas canvas) state[go.name + " canvas"] = canvas.enabled ? "enabled" : "disabled";
            if (go.GetComponent<Toggle>() is Toggle toggle) state[go.name + " toggle"] = toggle.isOn ? "on" : "off";
        }
        return state;
    }

    // one line for each object switched on or off, moved, text, canvas or toggle changed
    static void PrintChanges()
    {
        // Only new or changed keys are printed. A key that disappears prints nothing.
        var now = Snapshot();
        foreach (var item in now)
            if (!before.TryGetValue(item.Key, out string old) || old != item.Value)
                Console.WriteLine(item.Key + ": " + item.Value);
        before = now;
    }
}
