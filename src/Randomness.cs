/*
 * Shuffles a dictionary's entries with a Fisher–Yates pass and rebuilds a dictionary from them, so
 * keys stay paired with their values.
 */
using System.Collections.Generic;
using System.Linq;

public static class Randomness
{
    static readonly System.Random random = new System.Random();

    /// <summary>The same entries, in a random order.</summary>
    public static Dictionary<string, string> ShuffleStringsDictionary(Dictionary<string, string> dictionary)
    {
        var entries = dictionary.ToList();
        for (int i = entries.Count - 1; i > 0; i--)
        {
            // j ranges over 0 to i inclusive, so an entry may stay in place.
            int j = random.Next(i + 1);
            (entries[i], entries[j]) = (entries[j], entries[i]);
        }
        return entries.ToDictionary(entry => entry.Key, entry => entry.Value);
    }
}
