using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a level as the example does: its scene built by the host, frames stepped, taps and clicks.
/// Each test starts on a first launch, with PlayerPrefs in a file of its own.
/// </summary>
public static class Play
{
    public static void FirstLaunch(string language = "en_US")
    {
        Environment.SetEnvironmentVariable("LANG", language);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Relaunch();
    }

    /// <summary>A new launch on the same PlayerPrefs file: every object and every setting anew.</summary>
    public static void Relaunch()
    {
        SceneManager.UnloadScene(true);
        PlayerPrefs.path = PlayerPrefs.path;
        Variables.startGame = Variables.pauseOn = false;
        GeneralSettings.Load();
    }

    /// <summary>Loads a level and waits until its items are listed and play runs.</summary>
    public static LevelScene Level(int world, int level)
    {
        var scene = LevelScene.Load(world, level);
        LevelScene.Wait(1.5f);
        return scene;
    }

    public static void Tap(this LevelScene scene, string name)
    {
        scene.Tap(name == "Background" ? scene.background : scene.hiddenObjects[name]);
    }

    /// <summary>The scene object of a word that the item list shows.</summary>
    public static string Listed(this LevelScene scene, int item)
    {
        var text = item switch { 1 => scene.items.item1text, 2 => scene.items.item2text, 3 => scene.items.item3text, _ => scene.items.item4text };
        foreach (var pair in scene.hiddenObjects)
            if (pair.Value.GetComponent<HiddenObject>().translatedWord == text.text) return pair.Key;
        return null;
    }

    public static T Field<T>(this LevelScene scene, string name) =>
        (T)scene.controller.GetType().GetField(name).GetValue(scene.controller);
}
