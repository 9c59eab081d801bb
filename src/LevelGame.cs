using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the game scripts of levels one to ten share, beside their own controller: the level's
/// dictionary, the bingo shown on a find and what a won game saves. Level five keeps its own copy
/// in LevelFiveGameX.
/// </summary>
public static class LevelGame
{
    /// <summary>
    /// Turns every collider off, then maps each hidden object's name to its word, shuffled, and lists
    /// the first four. The controller's EnableCollider turns the listed objects' colliders on.
    /// </summary>
    public static Dictionary<string, string> StartDictionary(GameObject[] hiddenObjectsInThisGame, ItemsL7 items)
    {
        var dictionary = new Dictionary<string, string>(hiddenObjectsInThisGame.Length);
        foreach (var hiddenObject in hiddenObjectsInThisGame)
        {
            hiddenObject.GetComponent<Collider2D>().enabled = false;
            dictionary.Add(hiddenObject.GetComponent<HiddenObject>().hiddenObjectName, hiddenObject.GetComponent<HiddenObject>().translatedWord);
        }
        dictionary = Randomness.ShuffleStringsDictionary(dictionary);

        var keys = new List<string>(dictionary.Keys);
        items.item1text.text = dictionary[keys[0]];
        items.item2text.text = dictionary[keys[1]];
        items.item3text.text = dictionary[keys[2]];
        items.item4text.text = dictionary[keys[3]];
        return dictionary;
    }

    /// <summary>
    /// The name of a single-finger tap's object, once the finger is lifted and no zoom or move is
    /// under way; null for any other frame.
    /// </summary>
    public static string TappedObject(string touchedObject)
    {
        if (Input.touchCount == 1 && (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            && !Variables.isMovingZoomedImage && !Variables.isZooming)
        {
            return touchedObject;
        }
        return null;
    }

    /// <summary>Replays the bingo at the found object, with the multiplier that the find scored.</summary>
    public static void ShowBingo(BingoL7 bingos, CombosL7 combos, GameObject found)
    {
        AnimatorStateInfo stateInfo = bingos.bingoAnimator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == bingos.bingoStateHash)
        {
            bingos.bingoAnimator.Play(bingos.bingoStateHash, -1, 0f);
        }
        bingos.bingoAnimator.Play(bingos.bingoStateHash);
        bingos.bingo.transform.position = found.transform.position;

        string multiplier = "X1";
        if (combos.combo2x) multiplier = "X2";
        else if (combos.combo3x) multiplier = "X3";
        else if (combos.combo4x) multiplier = "X4";
        else if (combos.combo5x) multiplier = "X5";
        else if (combos.combo6x) multiplier = "X6";
        bingos.bingoMultiplierText.text = multiplier;
    }

    /// <summary>
    /// A found object: its animation plays and its collider goes off, so it counts once.
    /// </summary>
    public static HiddenObject Find(string touchedObject)
    {
        GameObject.Find(touchedObject + "/AnimationHolder").GetComponent<Animation>().Play();
        GameObject found = GameObject.Find(touchedObject);
        found.GetComponent<Collider2D>().enabled = false;
        return found.GetComponent<HiddenObject>();
    }

    /// <summary>
    /// Saves a won world-1 game under the keys GeneralSettings reads back: the count-up game's next
    /// game number, the level's points (time attack apart, "TA") and the coins for finishing.
    /// </summary>
    public static void SaveWorldOneWin(string levelName, bool countUp, int pointsSum)
    {
        int index = GeneralSettings.currentLevel;
        // Only the count-up game advances its game number.
        if (countUp)
        {
            GeneralSettings.gameNumberInLevel[index]++;
            PlayerPrefs.SetInt("level" + levelName + "GameNumber", GeneralSettings.gameNumberInLevel[index]);
        }
        GeneralSettings.points[index] += pointsSum;
        PlayerPrefs.SetInt("pointsInLevel" + levelName + (countUp ? "" : "TA"), GeneralSettings.points[index]);
        GeneralSettings.AddCoins(GeneralSettings.coinsAddedOnEndOfLevel);
    }

    /// <summary>Saves a won world-2 game: the level's next game number and the coins for finishing.</summary>
    public static void SaveWorldTwoWin(PlayerPrefsController playerPrefsController)
    {
        int index = GeneralSettings.world2CurrentLevel;
        GeneralSettings.world2GameNumberInLevel[index]++;
        // SaveGameNumber counts levels from 1.
        playerPrefsController.SaveGameNumber(index + 1, GeneralSettings.world2GameNumberInLevel[index]);
        GeneralSettings.AddCoins(GeneralSettings.coinsAddedOnEndOfLevel);
    }
}
