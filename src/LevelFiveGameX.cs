/*
 * A Unity component that runs one round of a hidden-object game. Start attaches a localized word
 * to each of the first 44 objects in the array, then starts a delayed coroutine that builds the
 * controller's name-to-word dictionary, shuffles it, cuts the candidate keys to a size set by the
 * game number and shows the first four words. Once Variables.startGame is set, Update polls
 * touches through FindHiddenObjects and checks Win every frame. Win compares the controller's
 * found count with the target for the current game number. SetWinParameters then stops the round,
 * saves points and coins to PlayerPrefs and opens the high-score menu after a short delay.
 * Progress between rounds lives in the static GeneralSettings lists and counters.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelFiveGameX : MonoBehaviour
{
    /// <summary>
    /// Owns the dictionary, item texts, score, combo and menus; StartGame replaces its
    /// hiddenObjectsDictionary each round.
    /// </summary>
    public GameControllerLevelFive gameController;

    /// <summary>
    /// Needs at least 44 entries, each with a HiddenObject and a Collider2D, because Start writes
    /// indices 0 to 43 and StartGame reads both components from every entry.
    /// </summary>
    public GameObject[] hiddenObjectsInThisGame;
    /// <summary>
    /// Shuffled dictionary keys cut down to this round's candidate answers; the first four fill the
    /// item texts.
    /// </summary>
    private List<string> keys;
    /// <summary>
    /// Name and word of the most recently found object, handed to the controller's
    /// ChangeObjectInList.
    /// </summary>
    private string key, value;
    /// <summary>
    /// Fixed score passed to AddScore for every found object.
    /// </summary>
    private int pointsPerObject;
    /// <summary>
    /// Scratch value that SetBingo uses to read the bingo animator's current state.
    /// </summary>
    private AnimatorStateInfo stateInfo;

    /// <summary>
    /// The words must be assigned here, before the delayed StartGame copies each translatedWord
    /// into the dictionary.
    /// </summary>
    private void Start()
    {

        key = value = string.Empty;
        pointsPerObject = 10000;

        #region hidden objects and their word translations
        // Each word is tied to an array index, so reordering the array in the inspector gives the
        // words to different objects.
        hiddenObjectsInThisGame[0].GetComponent<HiddenObject>().translatedWord = LanguageManager.BottleOfChampagne; //hidden objects in this game
        hiddenObjectsInThisGame[1].GetComponent<HiddenObject>().translatedWord = LanguageManager.lion; //hidden objects in this game
        hiddenObjectsInThisGame[2].GetComponent<HiddenObject>().translatedWord = LanguageManager.sword; //hidden objects in this game
        hiddenObjectsInThisGame[3].GetComponent<HiddenObject>().translatedWord = LanguageManager.Figurine; //hidden objects in this game
        hiddenObjectsInThisGame[4].GetComponent<HiddenObject>().translatedWord = LanguageManager.lobster; //hidden objects in this game
        hiddenObjectsInThisGame[5].GetComponent<HiddenObject>().translatedWord = LanguageManager.letterK; //hidden objects in this game
        hiddenObjectsInThisGame[6].GetComponent<HiddenObject>().translatedWord = LanguageManager.wrench; //hidden objects in this game
        hiddenObjectsInThisGame[7].GetComponent<HiddenObject>().translatedWord = LanguageManager.HandDrill; //hidden objects in this game
        hiddenObjectsInThisGame[8].GetComponent<HiddenObject>().translatedWord = LanguageManager.bell; //hidden objects in this game
        hiddenObjectsInThisGame[9].GetComponent<HiddenObject>().translatedWord = LanguageManager.book; //hidden objects in this game
        hiddenObjectsInThisGame[10].GetComponent<HiddenObject>().translatedWord = LanguageManager.buddha; //hidden objects in this game
        hiddenObjectsInThisGame[11].GetComponent<HiddenObject>().translatedWord = LanguageManager.anchor; //hidden objects in this game
        hiddenObjectsInThisGame[12].GetComponent<HiddenObject>().translatedWord = LanguageManager.clock; //hidden objects in this game
        hiddenObjectsInThisGame[13].GetComponent<HiddenObject>().translatedWord = LanguageManager.heart;
        hiddenObjectsInThisGame[14].GetComponent<HiddenObject>().translatedWord = LanguageManager.ribbon;
        hiddenObjectsInThisGame[15].GetComponent<HiddenObject>().translatedWord = LanguageManager.BlackUmbrella;
        hiddenObjectsInThisGame[16].GetComponent<HiddenObject>().translatedWord = LanguageManager.woodenDoll;
        hiddenObjectsInThisGame[17].GetComponent<HiddenObject>().translatedWord = LanguageManager.hammer;
        hiddenObjectsInThisGame[18].GetComponent<HiddenObject>().translatedWord = LanguageManager.comb;
        hiddenObjectsInThisGame[19].GetComponent<HiddenObject>().translatedWord = LanguageManager.saber;
        hiddenObjectsInThisGame[20].GetComponent<HiddenObject>().translatedWord = LanguageManager.wreath;
        hiddenObjectsInThisGame[21].GetComponent<HiddenObject>().translatedWord = LanguageManager.target;
        hiddenObjectsInThisGame[22].GetComponent<HiddenObject>().translatedWord = LanguageManager.VaseOfRoses; //hidden objects in this game
        hiddenObjectsInThisGame[23].GetComponent<HiddenObject>().translatedWord = LanguageManager.key; //hidden objects in this game
        hiddenObjectsInThisGame[24].GetComponent<HiddenObject>().translatedWord = LanguageManager.angels; //hidden objects in this game
        hiddenObjectsInThisGame[25].GetComponent<HiddenObject>().translatedWord = LanguageManager.frenchHorn; //hidden objects in this game
        hiddenObjectsInThisGame[26].GetComponent<HiddenObject>().translatedWord = LanguageManager.mask; //hidden objects in this game
        hiddenObjectsInThisGame[27].GetComponent<HiddenObject>().translatedWord = LanguageManager.firelock; //hidden objects in this game
        hiddenObjectsInThisGame[28].GetComponent<HiddenObject>().translatedWord = LanguageManager.drum;
        hiddenObjectsInThisGame[29].GetComponent<HiddenObject>().translatedWord = LanguageManager.blueVase;
        hiddenObjectsInThisGame[30].GetComponent<HiddenObject>().translatedWord = LanguageManager.backpack;
        hiddenObjectsInThisGame[31].GetComponent<HiddenObject>().translatedWord = LanguageManager.HighVoltageSign;
        hiddenObjectsInThisGame[32].GetComponent<HiddenObject>().translatedWord = LanguageManager.record;
        hiddenObjectsInThisGame[33].GetComponent<HiddenObject>().translatedWord = LanguageManager.butterfly;
        hiddenObjectsInThisGame[34].GetComponent<HiddenObject>().translatedWord = LanguageManager.goblet;
        hiddenObjectsInThisGame[35].GetComponent<HiddenObject>().translatedWord = LanguageManager.lemon;
        hiddenObjectsInThisGame[36].GetComponent<HiddenObject>().translatedWord = LanguageManager.rope; //hidden objects in this game
        hiddenObjectsInThisGame[37].GetComponent<HiddenObject>().translatedWord = LanguageManager.playingCards; //hidden objects in this game
        hiddenObjectsInThisGame[38].GetComponent<HiddenObject>().translatedWord = LanguageManager.baseballGlove; //hidden objects in this game
        hiddenObjectsInThisGame[39].GetComponent<HiddenObject>().translatedWord = LanguageManager.sandwich; //hidden objects in this game
        hiddenObjectsInThisGame[40].GetComponent<HiddenObject>().translatedWord = LanguageManager.cocktail; //hidden objects in this game
        hiddenObjectsInThisGame[41].GetComponent<HiddenObject>().translatedWord = LanguageManager.bread; //hidden objects in this game
        hiddenObjectsInThisGame[42].GetComponent<HiddenObject>().translatedWord = LanguageManager.Carnation;
        hiddenObjectsInThisGame[43].GetComponent<HiddenObject>().translatedWord = LanguageManager.billiardBall;
        #endregion
        // The round only starts after the controller's startGameTime delay.
        StartCoroutine(StartGame(gameController.startGameTime));
    }

    /// <summary>
    /// Builds the round's answer set. No yield follows the first wait, so every step below finishes
    /// in the same frame as the startGame flag is set.
    /// </summary>
    private IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);
        Variables.startGame = true;

        for (var i = 0; i < hiddenObjectsInThisGame.Length; i++)
        {
            // Clicks are blocked while the answer set is built; the EnableCollider calls below
            // come after it.
            hiddenObjectsInThisGame[i].GetComponent<Collider2D>().enabled = false;
        }
        gameController.hiddenObjectsDictionary = new Dictionary<string, string>(hiddenObjectsInThisGame.Length);
        for (var i = 0; i < hiddenObjectsInThisGame.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so every hiddenObjectName in the array must
            // be unique.
            gameController.hiddenObjectsDictionary.Add(hiddenObjectsInThisGame[i].GetComponent<HiddenObject>().hiddenObjectName, hiddenObjectsInThisGame[i].GetComponent<HiddenObject>().translatedWord);
        }
        gameController.hiddenObjectsDictionary = Randomness.ShuffleStringsDictionary(gameController.hiddenObjectsDictionary);
        
        // A separate list, so the trimming below changes the candidates without touching the
        // dictionary.
        keys = new List<string>(gameController.hiddenObjectsDictionary.Keys);

        #region remove elements so they are not being used again (read: "not being used as possible answers")
        // In level 7, keys already used as non-repeats are taken out for good. The two repeat keys
        // are also taken out so they do not count toward the size cap; they are added back after
        // trimming. Removing a key that is not in the list does nothing.
        if (GeneralSettings.currentLevel == 7)
        {
            if (GeneralSettings.keysToNotRepeatLevelFive.Count != 0)
            {
                foreach (var keyToNotRepeat in GeneralSettings.keysToNotRepeatLevelFive)
                {
                    keys.Remove(keyToNotRepeat);
                }
            }

            if (GeneralSettings.keysToRepeatLevelFive.Count != 0)
            {
                foreach (var keyToRepeat in GeneralSettings.keysToRepeatLevelFive)
                {
                    keys.Remove(keyToRepeat);
                }
            }
        }
        #endregion

        #region stuff that is changeable to give different difficulty levels
        // The cap is the index at which removal stops, so keys keeps that many entries. If the
        // list is already shorter, the loop does not run.
        if (GeneralSettings.gameNumberInLevel[7] == 1)
        {
            for (int i = keys.Count - 1; i >= 4; i--)
            {
                keys.RemoveAt(i); //how many options you have in the level
            }
        }
        else if (GeneralSettings.gameNumberInLevel[7] == 2)
        {
            // Two carried-over repeat keys shrink the fresh cap by two. For game 2 that is 4 fresh
            // plus 2 repeats, which makes the 6 that Win expects. With no repeats the cap is 6.
            // Any other repeat count skips trimming.
            if (GeneralSettings.keysToRepeatLevelFive.Count == 2)
            {
                for (int i = keys.Count - 1; i >= 4; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
            else if (GeneralSettings.keysToRepeatLevelFive.Count == 0)
            {
                for (int i = keys.Count - 1; i >= 6; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
        }
        else if (GeneralSettings.gameNumberInLevel[7] == 3)
        {
            // Game 3 gives either 6 fresh plus 2 repeats or 8 fresh, which matches Win's target of
            // 8.
            if (GeneralSettings.keysToRepeatLevelFive.Count == 2)
            {
                for (int i = keys.Count - 1; i >= 6; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
            else if (GeneralSettings.keysToRepeatLevelFive.Count == 0)
            {
                for (int i = keys.Count - 1; i >= 8; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
        }
        else if (GeneralSettings.gameNumberInLevel[7] == 4)
        {
            // Game 4 gives either 8 fresh plus 2 repeats or 10 fresh, which matches Win's target
            // of 10.
            if (GeneralSettings.keysToRepeatLevelFive.Count == 2)
            {
                for (int i = keys.Count - 1; i >= 8; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
            else if (GeneralSettings.keysToRepeatLevelFive.Count == 0)
            {
                for (int i = keys.Count - 1; i >= 10; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
        }
        else if (GeneralSettings.gameNumberInLevel[7] == 5)
        {
            // Game 5 gives either 10 fresh plus 2 repeats or 12 fresh, which matches Win's target
            // of 12.
            if (GeneralSettings.keysToRepeatLevelFive.Count == 2)
            {
                for (int i = keys.Count - 1; i >= 10; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
            else if (GeneralSettings.keysToRepeatLevelFive.Count == 0)
            {
                for (int i = keys.Count - 1; i >= 12; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
            }
        }
        else if (GeneralSettings.gameNumberInLevel[7] == 6)
        {
            // Game 6 uses the same caps as game 5, and Win keeps the target of 12.
            if (GeneralSettings.keysToRepeatLevelFive.Count == 2)
            {
                for (int i = keys.Count - 1; i >= 10; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
                // The removal above has already used the old list, so clearing it only affects
                // later rounds. From here the list holds just the keys this round adds at its end.
                GeneralSettings.keysToNotRepeatLevelFive = new List<string>();
            }
            else if (GeneralSettings.keysToRepeatLevelFive.Count == 0)
            {
                for (int i = keys.Count - 1; i >= 12; i--)
                {
                    keys.RemoveAt(i); //how many options you have in the level
                }
                GeneralSettings.keysToNotRepeatLevelFive = new List<string>();
            }
        }
        #endregion

        #region add back the elements we removed
        // Makes the dictionary match the candidates by deleting every entry whose key is not in
        // keys. Keys are then rebuilt from the dictionary, so their order follows the dictionary
        // and not the order in which the repeats were appended.
        if (GeneralSettings.currentLevel == 7)
        {
            foreach (var keyToRepeat in GeneralSettings.keysToRepeatLevelFive)
            {
                keys.Add(keyToRepeat);
            }
            var keysToRemove = gameController.hiddenObjectsDictionary.Keys.Except(keys).ToList();
            foreach (var key in keysToRemove)
            {
                gameController.hiddenObjectsDictionary.Remove(key);
            }
            keys = gameController.hiddenObjectsDictionary.Keys.ToList();
        }

        // Needs at least four keys, or indexing throws. Outside level 7 the dictionary keeps every
        // entry and only keys is cut.
        gameController.items.item1text.text = gameController.hiddenObjectsDictionary[keys[0]];
        gameController.items.item2text.text = gameController.hiddenObjectsDictionary[keys[1]];
        gameController.items.item3text.text = gameController.hiddenObjectsDictionary[keys[2]];
        gameController.items.item4text.text = gameController.hiddenObjectsDictionary[keys[3]];

        // EnableCollider takes no arguments and is called once for each of the four shown item
        // slots.
        for (var i = 0; i < 4; i++)
        {
            //this enables the colliders again so that you can click objects again
            gameController.EnableCollider();
        }

        // The first two shown keys become next round's repeats. Every other candidate is added to
        // the non-repeat list so it is kept out of later level 7 rounds.
        if (GeneralSettings.currentLevel == 7)
        {
            var k = new List<string>();
            k.Add(keys[0]);
            k.Add(keys[1]);
            GeneralSettings.keysToRepeatLevelFive = k;
            // tempKeys refers to the same list as keys, so the removals here also take the two
            // repeat keys out of keys.
            var tempKeys = keys;
            foreach (var item in GeneralSettings.keysToRepeatLevelFive)
            {
                tempKeys.Remove(item);
            }
            foreach (var item in tempKeys)
            {
                // Appends without a duplicate check. The list keeps growing across rounds until a
                // game-6 round replaces it.
                GeneralSettings.keysToNotRepeatLevelFive.Add(item);
            }
        }
        #endregion
    }


    /// <summary>
    /// Nothing runs before StartGame sets the flag or after SetWinParameters clears it.
    /// </summary>
    private void Update()
    {
        if (Variables.startGame)
        {
            FindHiddenObjects();
            Win();
        }
    }

    /// <summary>
    /// Runs every frame during play. Because SetWinParameters clears startGame, a win fires only
    /// once. In level 7 the targets for games 1 to 6 are 4, 6, 8, 10, 12 and 12. Any other level
    /// ends when the controller's TimeInt reaches exactly 0 while gameNumberInLevel[8] is 1.
    /// </summary>
    private void Win()
    {
        if (GeneralSettings.currentLevel == 7)
        {
            if (GeneralSettings.gameNumberInLevel[7] == 1)
            {
                if (gameController.numberOfHiddenObjects == 4)
                {
                    SetWinParameters();
                }
            }
            else if (GeneralSettings.gameNumberInLevel[7] == 2)
            {
                if (gameController.numberOfHiddenObjects == 6)
                {
                    SetWinParameters();
                }
            }
            else if (GeneralSettings.gameNumberInLevel[7] == 3)
            {
                if (gameController.numberOfHiddenObjects == 8)
                {
                    SetWinParameters();
                }
            }
            else if (GeneralSettings.gameNumberInLevel[7] == 4)
            {
                if (gameController.numberOfHiddenObjects == 10)
                {
                    SetWinParameters();
                }
            }
            else if (GeneralSettings.gameNumberInLevel[7] == 5)
            {
                if (gameController.numberOfHiddenObjects == 12)
                {
                    SetWinParameters();
                }
            }
            else if (GeneralSettings.gameNumberInLevel[7] == 6)
            {
                if (gameController.numberOfHiddenObjects == 12)
                {
                    SetWinParameters();
                }
            }
        }
        else
        {
            if (GeneralSettings.gameNumberInLevel[8] == 1)
            {
                if (gameController.TimeInt == 0)
                {
                    print("time int < 0");
                    SetWinParameters();
                }
            }
        }        
    }

    /// <summary>
    /// Level 7 moves up one game per win and stops at 6, so game 6 repeats. Its points and game
    /// number are saved under level-five keys. Other levels only add to points[8]. Coins are added
    /// and saved for every win.
    /// </summary>
    private void SetWinParameters()
    {
        Variables.startGame = false;

        #region the coins and points stuff
        if (GeneralSettings.currentLevel == 7)
        {
            if (GeneralSettings.gameNumberInLevel[7] < 6)
            {
                GeneralSettings.gameNumberInLevel[7]++;
            }
            GeneralSettings.points[7] += gameController.pointsSum;
            PlayerPrefs.SetInt("levelFiveGameNumber", GeneralSettings.gameNumberInLevel[7]);
            PlayerPrefs.SetInt("pointsInLevelFive", GeneralSettings.points[7]);
        }
        else
        {
            GeneralSettings.points[8] += gameController.pointsSum;
            GeneralSettings.gameNumberInLevel[8] = GeneralSettings.gameNumberInLevel[8];
            PlayerPrefs.SetInt("pointsInLevelFiveTA", GeneralSettings.points[8]);
        }

        GeneralSettings.coins += GeneralSettings.coinsAddedOnEndOfLevel;
        PlayerPrefs.SetInt("coins", GeneralSettings.coins);
        // PlayerPrefs.Save writes the changes to storage at once instead of waiting for the
        // application to quit.
        PlayerPrefs.Save();
        #endregion

        StartCoroutine(CallFinishLevelHolder());
    }

    /// <summary>
    /// The 1.1 second wait lets the last find's animations play before the high-score menu replaces
    /// the game. Deactivating the object also stops Update for this script.
    /// </summary>
    private IEnumerator CallFinishLevelHolder()
    {
        yield return new WaitForSeconds(1.1f);
        gameController.ResetCombo(); //reset the combo counter
        gameObject.SetActive(false); //deactivate this game

        gameController.menuManager.ShowMenu(gameController.menus.highScoreMenu);
        gameController.scripts.highScoreScript.FinishHolderInHighScoreMenu();
    }

    /// <summary>
    /// The raycast runs at the mouse position every frame, but a result is used only when exactly
    /// one touch ends or is cancelled while the view is neither zooming nor panning.
    /// </summary>
    private void FindHiddenObjects()
    {
        var touchedObject = gameController.RaycastFunct2D(Input.mousePosition);
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (!Variables.isMovingZoomedImage && !Variables.isZooming)
                {
                    // A tap on the background counts as a wrong answer. Taps on the Buttons and
                    // BuyCoins objects are ignored, and any other returned name is treated as a
                    // hidden object.
                    if (touchedObject.Equals("Background"))
                    {
                        gameController.WrongAnswer();
                    }
                    else
                    {
                        if (touchedObject.Equals("Buttons"))
                        {
                            return;
                        }
                        if (touchedObject.Equals("BuyCoins"))
                        {
                            return;
                        }

                        // GameObject.Find looks the object up by the returned name, so that name
                        // must be unique in the scene and the object needs a child named
                        // AnimationHolder with an Animation.
                        GameObject.Find(touchedObject + "/AnimationHolder").GetComponent<Animation>().Play();
                        SetBingo(touchedObject);
                        // Turning off the collider means the same object cannot be counted or
                        // scored a second time.
                        GameObject.Find(touchedObject).GetComponent<Collider2D>().enabled = false;
                        gameController.numberOfHiddenObjects++;
                        gameController.AddScore(pointsPerObject);
                        // The name and word come from the object's own HiddenObject component, not
                        // from the shuffled dictionary.
                        key = GameObject.Find(touchedObject).GetComponent<HiddenObject>().hiddenObjectName;
                        value = GameObject.Find(touchedObject).GetComponent<HiddenObject>().translatedWord;
                        gameController.ChangeObjectInList(key, value);
                        gameController.FillCombo();
                        gameController.ResetWrongAnswers();
                        gameController.DisableHint();
                    }
                }
            }
        }
        // Runs every frame, whether or not there was a tap.
        gameController.ComboByTime();
    }

    /// <summary>
    /// Moves the bingo effect onto the found object and labels it with the active combo multiplier.
    /// </summary>
    private void SetBingo(string result)
    {
        //Check to see if the bingo animation is already playing
        stateInfo = gameController.bingos.bingoAnimator.GetCurrentAnimatorStateInfo(0);
        //Reset animation state if already playing
        if (stateInfo.fullPathHash == gameController.bingos.bingoStateHash)
        {
            // Layer -1 and normalized time 0 restart the bingo state from its start, so a quick
            // second find replays the whole effect.
            gameController.bingos.bingoAnimator.Play(gameController.bingos.bingoStateHash, -1, 0f);
        }
        //Start the bingo animation
        gameController.bingos.bingoAnimator.Play(gameController.bingos.bingoStateHash);
        //Set the bingo-object position
        gameController.bingos.bingo.transform.position = GameObject.Find(result).transform.position;
        //Write the combo-text to the bingo object
        if (gameController.combos.combo2x)
        {
            // The flags are checked from 2x up to 6x and the first true one sets the label. If
            // none is set, the label is X1.
            gameController.bingos.bingoMultiplierText.text = "X2";
        }
        else if (gameController.combos.combo3x)
        {
            gameController.bingos.bingoMultiplierText.text = "X3";
        }
        else if (gameController.combos.combo4x)
        {
            gameController.bingos.bingoMultiplierText.text = "X4";
        }
        else if (gameController.combos.combo5x)
        {
            gameController.bingos.bingoMultiplierText.text = "X5";
        }
        else if (gameController.combos.combo6x)
        {
            gameController.bingos.bingoMultiplierText.text = "X6";
        }
        else
        {
            gameController.bingos.bingoMultiplierText.text = "X1";
        }
    }
}
