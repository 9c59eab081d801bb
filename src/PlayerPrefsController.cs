using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps level nine's progress and the world-2 game numbers in PlayerPrefs.
/// </summary>
public class PlayerPrefsController : MonoBehaviour
{
    const string hiddenObjectsKey = "hiddenObjectsDictionary";

    /// <summary>The key of a world-2 level's game number; levels are counted from 1.</summary>
    public static string GameNumberKey(int level)
    {
        return "world2Level" + level + "GameNumber";
    }

    /// <summary>Adds the saved entries, one "name=word" a line, to the dictionary.</summary>
    public Dictionary<string, string> LoadHiddenObjectsDictionaryItem(Dictionary<string, string> dictionary)
    {
        foreach (var line in PlayerPrefs.GetString(hiddenObjectsKey).Split('\n'))
        {
            var parts = line.Split('=');
            if (parts.Length == 2)
            {
                dictionary[parts[0]] = parts[1];
            }
        }
        return dictionary;
    }

    /// <summary>Removes an entry and saves what is left.</summary>
    public void RemoveHiddenObjectsDictionaryItem(Dictionary<string, string> dictionary, string name)
    {
        dictionary.Remove(name);
        var lines = new List<string>();
        foreach (var entry in dictionary)
        {
            lines.Add(entry.Key + "=" + entry.Value);
        }
        PlayerPrefs.SetString(hiddenObjectsKey, string.Join("\n", lines));
        PlayerPrefs.Save();
    }

    public void SaveGameNumber(int level, int gameNumber)
    {
        PlayerPrefs.SetInt(GameNumberKey(level), gameNumber);
        PlayerPrefs.Save();
    }
}
