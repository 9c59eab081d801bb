/*
 * StartGame waits for the controller's start delay, sets Variables.startGame and lists the first
 * objects. Update then handles a tap and checks for a win on every frame while that flag stays
 * set. A win clears the flag, saves through LevelGame.SaveWorldOneWin and, after a pause, shows
 * the high-score menu.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Level one's game: the objects are found in the order the item list shows them, and the game is
/// won when every hidden object of the scene is found. Level one only counts time up.
/// </summary>
public class LevelOneGameX : MonoBehaviour
{
    public GameControllerLevelOne gameController;
    public GameObject[] hiddenObjectsInThisGame;
    private int pointsPerObject;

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
            // Each of the four calls matches one of the four names that StartDictionary put in the
            // list.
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
        // The game ends only when the count reaches the scene's object total, because level one
        // has no countdown check.
        if (gameController.numberOfHiddenObjects == hiddenObjectsInThisGame.Length)
        {
            // The flag is cleared before saving so that the next frame's Update skips Win, which
            // keeps the save and the coroutine from running twice.
            Variables.startGame = false;
            // Example: with currentLevel 0 and game number 1, the game number becomes 2 under
            // levelOneGameNumber, pointsSum is added to points[0] under pointsInLevelOne, and the
            // finishing coins are paid.
            LevelGame.SaveWorldOneWin("One", true, gameController.pointsSum);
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
        // TappedObject gives null on any frame without a finished single tap, and neither branch
        // below acts on null.
        var touchedObject = LevelGame.TappedObject(gameController.RaycastFunct2D(Input.mousePosition));
        if (touchedObject == "Background")
        {
            gameController.WrongAnswer();
        }
        else if (!string.IsNullOrEmpty(touchedObject) && touchedObject != "Buttons" && touchedObject != "BuyCoins")
        {
            LevelGame.ShowBingo(gameController.bingos, gameController.combos, GameObject.Find(touchedObject));
            HiddenObject found = LevelGame.Find(touchedObject);
            gameController.numberOfHiddenObjects++;
            gameController.AddScore(pointsPerObject);
            gameController.ChangeObjectInList(found.hiddenObjectName, found.translatedWord);
            gameController.FillCombo();
            gameController.ResetWrongAnswers();
            gameController.DisableHint();
        }
        // This runs on every running frame, whether or not there was a tap.
        gameController.ComboByTime();
    }
}
