/*
 * After the controller's start delay, StartGame turns on the shared Variables.startGame flag and
 * fills the item list. While that flag is set, Update handles a tap and then checks the end on
 * each frame. Hits are scored and listed through the controller and LevelGame. A win clears the
 * flag, saves the world-2 progress with the scene's PlayerPrefsController, and after a pause shows
 * the high-score menu.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Level seven's game: the objects are found in the order the item list shows them. World-2 index 2
/// counts time up and is won when every hidden object of the scene is found; index 3 is time
/// attack and ends when the countdown reaches 0.
/// </summary>
public class LevelSevenGameX : MonoBehaviour
{
    public GameControllerLevelSeven gameController;
    public GameObject[] hiddenObjectsInThisGame;
    private PlayerPrefsController playerPrefsController;
    private int pointsPerObject;

    private void Awake()
    {
        // This lookup needs an object named PlayerPrefsController with that component in the
        // scene, or the save in Win has nothing to call.
        playerPrefsController = GameObject.Find("PlayerPrefsController").GetComponent<PlayerPrefsController>();
    }

    private void Start()
    {
        pointsPerObject = 10000;
        StartCoroutine(StartGame(gameController.startGameTime));
    }

    private IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);
        Variables.startGame = true;
        gameController.hiddenObjectsDictionary = LevelGame.StartDictionary(hiddenObjectsInThisGame, gameController.items);
        for (var i = 0; i < 4; i++)
        {
            gameController.EnableCollider();
        }
    }

    private void Update()
    {
        if (Variables.startGame)
        {
            FindHiddenObjects();
            Win();
        }
    }

    private void Win()
    {
        int index = GeneralSettings.world2CurrentLevel;
        // Any index but 2 falls to the countdown test, not index 3 alone.
        bool won = index == 2
            ? gameController.numberOfHiddenObjects == hiddenObjectsInThisGame.Length
            : gameController.TimeInt == 0;
        if (won)
        {
            // Clearing the flag stops Update from reaching Win again, so the save runs once.
            Variables.startGame = false;
            // Example: at index 2 with game number 1, the number becomes 2, is saved for level 3,
            // and coins are added before the menu reads them.
            LevelGame.SaveWorldTwoWin(playerPrefsController);
            StartCoroutine(CallFinishLevelHolder());
        }
    }

    private IEnumerator CallFinishLevelHolder()
    {
        // The delay lets the bingo and found-object animations finish before the game hides.
        yield return new WaitForSeconds(1.1f);
        gameController.ResetCombo();
        gameObject.SetActive(false);
        gameController.menuManager.ShowMenu(gameController.menus.highScoreMenu);
        gameController.scripts.highScoreScript.FinishHolderInHighScoreMenu();
    }

    private void FindHiddenObjects()
    {
        var touchedObject = LevelGame.TappedObject(gameController.RaycastFunct2D(Input.mousePosition));
        if (touchedObject == "Background")
        {
            gameController.WrongAnswer();
        }
        else if (!string.IsNullOrEmpty(touchedObject) && touchedObject != "Buttons" && touchedObject != "BuyCoins")
        {
            // The bingo is placed and labelled before FillCombo changes the combo flags.
            LevelGame.ShowBingo(gameController.bingos, gameController.combos, GameObject.Find(touchedObject));
            HiddenObject found = LevelGame.Find(touchedObject);
            gameController.numberOfHiddenObjects++;
            gameController.AddScore(pointsPerObject);
            gameController.ChangeObjectInList(found.hiddenObjectName, found.translatedWord);
            gameController.FillCombo();
            gameController.ResetWrongAnswers();
            gameController.DisableHint();
        }
        // The combo timer runs on every frame of the game.
        gameController.ComboByTime();
    }
}
