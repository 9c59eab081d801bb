/*
 * Runs one level from the command line. It checks the world and level arguments, points
 * PlayerPrefs at a file, loads the scene through LevelScene.Load and steps one frame before the
 * first print. It then reads commands one per line until input ends. Each accepted command feeds
 * its input to the scene, and PlayerView prints what a player would see. A rejected command prints
 * a message and skips the print. The exit code is 1 for bad arguments and 0 when input ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The host: loads one level's scene, runs its frames and reads a player's commands, one a line:
// tap Object_N | tap Background | click pause|resume|hint|yes|no | escape | wait <seconds>
if (args.Length != 2 || !int.TryParse(args[0], out int world) || !int.TryParse(args[1], out int level)
    || world < 1 || world > 2 || level < 0 || level > (world == 1 ? 8 : 9))
{
    // The accepted ranges match what ControllerName can index: world 1 levels 0 to 8 and world 2
    // levels 0 to 9.
    Console.WriteLine("usage: dotnet run --project example -- <world 1|2> <level: 0-8 in world 1, 0-9 in world 2>");
    return 1;
}
// The PLAYERPREFS environment variable chooses the file. If it is unset, playerprefs.json is used,
// resolved against the current directory.
PlayerPrefs.path = Path.GetFullPath(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json");
var scene = LevelScene.Load(world, level);
var view = new PlayerView(scene);
Console.WriteLine($"{LevelScene.ControllerName(world, level)}, world {world} level {level}");
// One frame runs before the first print, so the scene's scripts have started by the time the state
// is shown.
SceneManager.Step(LevelScene.Frame);
view.Print();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "tap" when words.Length == 2:
            // An unknown object name yields null, which prints "no such object" and skips the
            // state print.
            var target = words[1] == "Background" ? scene.background : scene.hiddenObjects.GetValueOrDefault(words[1]);
            if (target == null) { Console.WriteLine("no such object"); continue; }
            scene.Tap(target);
            break;
        // A button name outside scene.buttons, or a wrong word count, falls through to the help
        // text.
        case "click" when words.Length == 2 && scene.buttons.ContainsKey(words[1]):
            scene.Click(words[1]);
            break;
        case "escape":
            LevelScene.Escape();
            break;
        // Invariant culture makes "1.5" parse the same way under any system locale.
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            LevelScene.Wait(seconds);
            break;
        default:
            Console.WriteLine("commands: tap Object_N | tap Background | click pause|resume|hint|yes|no | escape | wait <seconds>");
            continue;
    }
    view.Print();
}
return 0;

/// <summary>What a player would see after each command.</summary>
class PlayerView
{
    readonly LevelScene scene;
    int[] heard;

    public PlayerView(LevelScene scene)
    {
        this.scene = scene;
        // Snapshots how often each sound has played, in sounds.Values order, so the first print
        // only reports sounds started after construction.
        heard = scene.sounds.Values.Select(s => s.timesPlayed).ToArray();
    }

    public void Print()
    {
        var s = scene;
        var items = new[] { s.items.item1text, s.items.item2text, s.items.item3text, s.items.item4text }.Select(t => t.text);
        var c = s.combos;
        // The highest combo flag that is set wins. With none set, the multiplier is X1.
        string multiplier = c.combo6x ? "X6" : c.combo5x ? "X5" : c.combo4x ? "X4" : c.combo3x ? "X3" : c.combo2x ? "X2" : "X1";
        var menu = new[] { s.menus.gamePlayMenu, s.menus.pauseMenu, s.menus.highScoreMenu, s.menus.penaltyPauseMenu, s.menus.videoForCoinsMenu }
            .Where(m => m.activeSelf).Select(m => m.name);
        string music = s.sounds["backgroundMusic"].isPlaying ? "game" : s.sounds["backgroundMenuMusic"].isPlaying ? "menu" : "none";
        var now = s.sounds.Values.Select(a => a.timesPlayed).ToArray();
        // Counts are compared index by index, which relies on Keys and Values of the unchanged
        // dictionary enumerating in the same order. A sound started twice between prints is listed
        // once, and background music is left to the music field.
        var sounds = s.sounds.Keys.Where((name, i) => now[i] > heard[i] && !name.StartsWith("background")).ToList();
        heard = now;
        // Each active object tagged Hint is matched to the hidden object at the same x and y, or
        // shown as "?" if none matches.
        var hintMarker = GameObject.FindGameObjectsWithTag("Hint").Select(h => s.hiddenObjects.Values.FirstOrDefault(o => o.transform.position.x == h.transform.position.x && o.transform.position.y == h.transform.position.y)?.name ?? "?");
        // Each world keeps its own points sum, so the one for the current world is shown.
        int points = GeneralSettings.currentWorld == 2 ? GeneralSettings.world2PointsSum : GeneralSettings.pointsSum;
        Console.WriteLine($"  timer {s.timeText.text} | items: {string.Join(", ", items)}");
        // Both counts are read by reflection because the controller type varies. Every controller
        // must have these public fields, or GetField gives null and the print throws.
        Console.WriteLine($"  points {points} | coins {GeneralSettings.coins} | multiplier {multiplier} | wrong taps {s.controller.GetType().GetField("numberOfWrongAnswers").GetValue(s.controller)} | found {s.controller.GetType().GetField("numberOfHiddenObjects").GetValue(s.controller)}");
        Console.WriteLine($"  menu {string.Join("+", menu.DefaultIfEmpty("none"))} | board {(s.board.activeSelf ? "shown" : "hidden")} | hint button {(s.hints.btnHint.interactable ? "on" : "off")}{(hintMarker.Any() ? " | hint on " + string.Join(", ", hintMarker) : "")} | banner {(Advertisement.Banner.isShowing ? "shown" : "hidden")}");
        Console.WriteLine($"  music {music} | sounds {string.Join(", ", sounds.DefaultIfEmpty("-"))} | font {s.timeText.font.name}"
            + (s.menus.highScoreMenu.activeSelf ? $" | high score: points {s.highScorePoints.text}, coins {s.highScoreCoins.text}" : "")
            + (s.menus.penaltyPauseMenu.activeSelf ? $" | penalty {s.penaltyCountdown.text}" : ""));
    }
}
