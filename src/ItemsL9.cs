/*
 * Handles one found hidden object: it removes the object from the saved list, has the level-nine
 * controller refill the list slot, advance the combo and add 10 points, and then renames and
 * retags the object so a later call on it does nothing. It also hides the other scene sprites and
 * ends the round once both the controller's dictionary and all four slots are empty. The bingo
 * animation starts when a combo is active and bingoTrigger is still false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemsL9 : MonoBehaviour
{
    #region Public properties.
    [Header("GameController")]
    public GameObject gameController;
    GameControllerLevelNine gameControllerLevelNine;

    [Header("MenuManager")]
    public GameObject menuManagerObj;
    MenuManager menuManager;

    [Header("HiddenObjects")]
    public GameObject hiddenObjects;
    /// <summary>
    /// Filled in Awake through PlayerPrefsController and passed back to it when an object is
    /// removed.
    /// </summary>
    public Dictionary<string, string> hiddenObjectsDictionary;

    /// <summary>
    /// DestroyObject reads this field, so it must be set before each call.
    /// </summary>
    public GameObject objectToDestroy;

    [Header("Items")]
    public Text item1text;
    public GameObject item1AnimHolder;

    public Text item2text;
    public GameObject item2AnimHolder;

    public Text item3text;
    public GameObject item3AnimHolder;

    public Text item4text;
    public GameObject item4AnimHolder;
    #endregion

    #region Private properties.
    PlayerPrefsController playerPrefsController;

    #endregion


    #region Monobehaviour methods.
    void Awake()
    {
        // Requires a scene object named "PlayerPrefsController". A new empty dictionary is passed
        // in, and the returned one replaces it.
        playerPrefsController = GameObject.Find("PlayerPrefsController").GetComponent<PlayerPrefsController>();
        gameControllerLevelNine = gameController.GetComponent<GameControllerLevelNine>();
        menuManager = menuManagerObj.GetComponent<MenuManager>();

        hiddenObjectsDictionary = new Dictionary<string, string>();
        hiddenObjectsDictionary = playerPrefsController.LoadHiddenObjectsDictionaryItem(hiddenObjectsDictionary);
    }
    #endregion



    #region Public methods.
    /// <summary>
    /// Only an "Untagged" object is handled. Because the tag is changed to the new name below, a
    /// second call on the same object does nothing.
    /// </summary>
    public void DestroyObject()
    {
        if (objectToDestroy.tag == "Untagged")
        {
            // Runs before the rename, so the saved entry is removed under the object's scene name.
            playerPrefsController.RemoveHiddenObjectsDictionaryItem(hiddenObjectsDictionary, objectToDestroy.name);
            HiddenObject found = objectToDestroy.GetComponent<HiddenObject>();
            // translatedWord is the text ChangeObjectInList matches against the slot texts.
            gameControllerLevelNine.ChangeObjectInList(found.hiddenObjectName, found.translatedWord);
            // FillCombo runs before the counter increments, so the first find of a round starts no
            // combo.
            gameControllerLevelNine.FillCombo();
            gameControllerLevelNine.AddScore(10);

            // The "_" and counter suffix makes each found object's name distinct, so the renamed
            // object no longer matches another scene object (Object_1 + 1 would be Object_11).
            gameControllerLevelNine.numberOfHiddenObjects++;
            objectToDestroy.name = objectToDestroy.name + "_" + gameControllerLevelNine.numberOfHiddenObjects;
            objectToDestroy.tag = objectToDestroy.name;

            // Every child sprite is made transparent, while children tagged "Hint", "Bubble" or
            // "Magic" are deactivated. Each other child needs a SpriteRenderer.
            foreach (Transform child in hiddenObjects.transform)
            {
                if (child.gameObject.tag != "Hint" && child.gameObject.tag != "Bubble" && child.gameObject.tag != "Magic")
                {
                    Color invisible = child.GetComponent<SpriteRenderer>().color;
                    invisible.a = 0;
                    child.GetComponent<SpriteRenderer>().color = invisible;

                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
            if (!objectToDestroy.activeSelf)
            {
                objectToDestroy.SetActive(true);
            }
            // The controller's dictionary empties when the last object is listed, and a listed
            // object's text is blanked when it is found: every object is found when both are empty.
            if (gameControllerLevelNine.hiddenObjectsDictionary.Count == 0 && item1text.text + item2text.text + item3text.text + item4text.text == string.Empty)
            {
                foreach (Transform child in hiddenObjects.transform)
                {
                    Color visible = child.GetComponent<SpriteRenderer>().color;
                    visible.a = 1;
                    child.GetComponent<SpriteRenderer>().color = visible;
                }
                Variables.startGame = false;
                gameControllerLevelNine.games.game1.SetActive(false);
                gameControllerLevelNine.numberOfHiddenObjects = 0;
                gameControllerLevelNine.ResetWrongAnswers();
                // The coroutine runs on this component, but it stops the controller's coroutines
                // when the animation ends.
                StartCoroutine(gameControllerLevelNine.WaitForAnimation(menuManager.highscoreMenuAnimator));

                GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]++;
                int gameNumber = GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel];
                // The game number for the current level is increased, and the new value is saved
                // with slot argument 7.
                playerPrefsController.SaveGameNumber(7, gameNumber);

                gameControllerLevelNine.menus.highScoreMenu.SetActive(true);
                // SendMessage("Start") reruns the high-score menu's setup each time it is shown.
                gameControllerLevelNine.menus.highScoreMenuScript.SendMessage("Start");
            }
            // bingoTrigger is only ever set to true here, so the bingo plays at most once while it
            // stays true.
            if (gameControllerLevelNine.bingos.bingoTrigger == false)
            {
                if (gameControllerLevelNine.combos.combo2x || gameControllerLevelNine.combos.combo3x || gameControllerLevelNine.combos.combo4x || gameControllerLevelNine.combos.combo5x || gameControllerLevelNine.combos.combo6x)
                {
                    gameControllerLevelNine.bingos.bingo.SetActive(true);
                    gameControllerLevelNine.bingos.bingoAnimator.Play(gameControllerLevelNine.bingos.bingoStateHash, -1, 0f);

                    gameControllerLevelNine.bingos.bingoTrigger = true;
                }
            }
        }
    }
    #endregion
}
