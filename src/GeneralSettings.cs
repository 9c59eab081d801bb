using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings and progress, shared by every scene. Coins, rounds and points saved by the
/// levels are read back at launch, so a second launch continues where the first one stopped.
/// </summary>
public static class GeneralSettings
{
    public static int coins;
    public static int coinsForHint = 10;
    public static int coinsAddedOnEndOfLevel = 10;

    public static int currentWorld;
    public static int currentLevel;
    public static int world2CurrentLevel;

    public static int[] gameNumberInLevel = new int[9];
    public static int[] world2GameNumberInLevel = new int[10];
    public static int[] points = new int[9];

    public static int pointsSum;
    public static int world2PointsSum;

    public static List<string> keysToRepeatLevelFive = new List<string>();
    public static List<string> keysToNotRepeatLevelFive = new List<string>();

    // World 1 keeps its levels in pairs after level one: index 1 and 2 are level two, 3 and 4 level
    // three, and so on; the second of a pair is time attack ("TA").
    static readonly string[] levelNames = { "One", "Two", "Three", "Four", "Five" };

    /// <summary>Adds coins and saves them at once.</summary>
    public static void AddCoins(int amount)
    {
        coins += amount;
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.Save();
    }

    static GeneralSettings()
    {
        Load();
    }

    /// <summary>Reads what the levels saved; a first launch starts every game number at 1.</summary>
    public static void Load()
    {
        coins = PlayerPrefs.GetInt("coins", 0);
        currentWorld = PlayerPrefs.GetInt("world", 1);
        currentLevel = PlayerPrefs.GetInt("level", 0);
        world2CurrentLevel = PlayerPrefs.GetInt("world2Level", 0);
        for (int i = 0; i < gameNumberInLevel.Length; i++)
        {
            bool timeAttack = i > 0 && i % 2 == 0;
            string levelName = levelNames[(i + 1) / 2];
            gameNumberInLevel[i] = timeAttack ? 1 : PlayerPrefs.GetInt("level" + levelName + "GameNumber", 1);
            points[i] = PlayerPrefs.GetInt("pointsInLevel" + levelName + (timeAttack ? "TA" : ""), 0);
        }
        for (int i = 0; i < world2GameNumberInLevel.Length; i++)
        {
            world2GameNumberInLevel[i] = PlayerPrefs.GetInt(PlayerPrefsController.GameNumberKey(i + 1), 1);
        }
        keysToRepeatLevelFive = new List<string>();
        keysToNotRepeatLevelFive = new List<string>();
    }
}
