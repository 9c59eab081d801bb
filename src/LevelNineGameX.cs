using System.Collections;
using UnityEngine;

/// <summary>
/// Level nine's game: it lists the objects as the other levels do, but hands a tap on a hidden
/// object to ItemsL9, which scores it, refreshes the list and ends the count-up game (world-2
/// index 6) when every object is found. This script ends only time attack (index 7), at 0 s.
/// </summary>
public class LevelNineGameX : MonoBehaviour
{
    public GameControllerLevelNine gameController;
    public GameObject[] hiddenObjectsInThisGame;
    public ItemsL9 items;
    private PlayerPrefsController playerPrefsController;

    private void Awake()
    {
        playerPrefsController = GameObject.Find("PlayerPrefsController").GetComponent<PlayerPrefsController>();
    }

    private void Start()
    {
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
        if (index == 7 && gameController.TimeInt == 0)
        {
            Variables.startGame = false;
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
            items.objectToDestroy = GameObject.Find(touchedObject);
            items.DestroyObject();
        }
        gameController.ComboByTime();
    }
}
