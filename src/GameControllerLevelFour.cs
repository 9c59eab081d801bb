using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

/// <summary>
/// Runs one round: shows up to four names of objects to find, scores finds with a combo multiplier,
/// counts wrong taps, sells hints for coins and pauses on demand or as a penalty. Level 5 counts
/// play time upward, level 6 counts down from 30 seconds, and any other level runs no timer.
/// </summary>
public class GameControllerLevelFour : MonoBehaviour {

    //Scripts
    public ScriptsL7 scripts;

    //Items
    public ItemsL7 items;

    //Combos
    public CombosL7 combos;

    //Games
    public GamesL7 games;

    //Menus
    public MenusL7 menus;

    //Hint
    public HintL7 hints;

    //Bingo game for message when the last object is found
    public BingoL7 bingos;

    //Menu manager for updating menu
    public MenuManager menuManager;

    //timer for game
    int playTime, minutes, seconds;
    public Text timeText;

    //Objects in the game
    GameObject item1, item2, item3, item4;

    //Object text
    Text item1text, item2text, item3text, item4text;

    //Sum of points
    [HideInInspector]
    public int pointsSum;

    //amount of hidden objects to find
    [HideInInspector]
    public int numberOfHiddenObjects;

    //hidden objects list which will be selected
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;

    //startgame timer
    [HideInInspector]
    public float startGameTime;

    //timer for wrong answers
    [HideInInspector]
    public float timerForWrongAnswers;

    //if there is wrong answer
    bool isWrongAnswer;

    //count number of wrong answers
    [HideInInspector]
    public int numberOfWrongAnswers;

    //countdown timer
    private int timeInt;

    //Font styles for english and russian
    public Font normalFont;
    public Font russianFont;
    public Font currentUsedFont;

    public int TimeInt
    {
        get
        {
            return timeInt;
        }

        set
        {
            timeInt = value;
        }
    }

    // Use this for initialization
    void Awake () {
        // The current level is saved before anything else so it is stored even if setup below
        // stops early.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);

        // The delay before StartGame shows the gameplay menu and sets startGame, so Update does no
        // game logic during the first 1.25 seconds.
        startGameTime = 1.25f;

        pointsSum = numberOfHiddenObjects = 0;

        GeneralSettings.pointsSum = 0; 

        // All four slots start empty; ChangeObjectInList matches slots by this text, so an empty
        // slot only matches an empty value.
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;
        numberOfWrongAnswers = 0;
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        // Countdown start in seconds; StartGame also shows 00:30 for level 6 so the label agrees
        // with this value before the first tick.
        timeInt = 30; //Countdown time

        //HINT
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10.0f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        //MENU MANAGER
        menuManager.disabledObjects = new GameObject[5];
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
        menuManager.disabledObjects[4] = menus.videoForCoinsMenu;
        
        //MENUS
        menuManager.DisableObject(menus.pauseMenu);
        menuManager.DisableObject(menus.highScoreMenu);
        menuManager.DisableObject(menus.penaltyPauseMenu);
        menuManager.DisableObject(menus.gamePlayMenu);
        menuManager.DisableObject(menus.videoForCoinsMenu);
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }
        // The hint button is only ever switched on here, never off, so with too few coins it keeps
        // whatever state the scene gave it.
        CheckCoinsForHint();

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

        ChangeFontForRussian();

        //START THE GAME
        StartCoroutine(StartGame(startGameTime));
    }


    /// <summary>
    /// The swap only runs when the chosen language and currentUsedFont disagree, so repeat calls
    /// skip the scan of every Text. Resources.FindObjectsOfTypeAll also returns inactive Texts, so
    /// hidden menus switch font too. Only Texts using the other font of the pair change; any other
    /// font is left alone.
    /// </summary>
    public void ChangeFontForRussian()
    {
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            Text[] ts = Resources.FindObjectsOfTypeAll<Text>();
            foreach (Text t in ts)
            {
                if (t.font == normalFont)
                {
                    t.font = russianFont;
                }
            }
        }
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] ts = Resources.FindObjectsOfTypeAll<Text>();
            foreach (Text t in ts)
            {
                if (t.font == russianFont)
                {
                    t.font = normalFont;
                }
            }
        }
    }

    //This coroutine is called from Awake method
    IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);

        menuManager.ShowMenu(menus.gamePlayMenu); //When game starts gameplay menu is displayed
        Variables.startGame = true; //Enable to start the game

        // Combo state is cleared here as well as in ResetCombo, so each round starts at 1x with an
        // empty bar.
        combos.comboFull.fillAmount = 0.0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        playTime = 0;
        seconds = 0;
        minutes = 0;

        // Only levels 5 and 6 start a timer; on any other level timeText keeps its scene value.
        if(GeneralSettings.currentLevel == 5)
        {
            StartCoroutine(Playtimer());
        }
        else if(GeneralSettings.currentLevel == 6)
        {
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    void Update()
    {
        if (Variables.startGame) //If allowed to play
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            // Every wrong tap sets the timer back to 2 seconds. The count of wrong taps only
            // clears after 2 seconds pass with no wrong tap, so five taps each less than 2 seconds
            // apart bring on the penalty pause.
            if (isWrongAnswer)
            {
                timerForWrongAnswers -= Time.deltaTime;
            }

            if (timerForWrongAnswers <= 0.0f)
            {
                timerForWrongAnswers = 0.0f;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            PauseGameOnFiveWrongAnswers();
        }
        // This runs even when startGame is false, so Escape can also resume from the pause menu.
        PauseGameOnBackspace();
    }
    
    void PauseGameOnBackspace()
    {
        // On Android, the Back button is reported as KeyCode.Escape.
        if (Input.GetKeyUp(KeyCode.Escape)) //Pause the game when escape (back) is pressed
        {
            if (Variables.startGame) // Pause the game when playes is playing
            {
                PauseGame();
            }
            else if (Variables.pauseOn) // Resume the game when the game is on pause
            {
                ResumeGame();
            }
        }
    }

    IEnumerator Playtimer()
    {
        // The loop ends once startGame is false. Resuming starts a new coroutine, and playTime
        // keeps its value, so the time shown carries on from where it stopped.
        while (Variables.startGame) //timer is executed when the game is on play
        {
            yield return new WaitForSeconds(1);
            playTime = playTime + 1;
            // For example, playTime 125 gives seconds 5 and minutes 2, shown as 02:05. Minutes
            // wrap at 60.
            seconds = (playTime % 60); //Use the euclidean division for the seconds.
            minutes = (playTime / 60) % 60; //Use the euclidean division for the minutes

            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }


    IEnumerator CountdownTimer()
    {
        while (Variables.startGame) //timer is executed when the game is on play.
        {
            yield return new WaitForSeconds(1);
            // The clock sound plays on the ticks that start at 5 to 1, before the decrement, so
            // the tick counting 1 down to 0 also plays it.
            if (timeInt > 0)
            {
                if (timeInt <= 5 && timeInt > 0)
                {
                    SoundManager.Instance.ClockPlay();
                }
                timeInt -= 1;
                // For example, timeInt 29 shows 00:29.
                seconds = (timeInt % 60); //Use the euclidean division for the seconds.
                minutes = (timeInt / 60) % 60; //Use the euclidean division for the minutes

                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
                
            }
            else
            {
                // Once timeInt reaches 0, this branch runs every second while the game is still in
                // play, so the end sound repeats until startGame turns false.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }

    void HintBtnInactivity()
    {
        // Counts down from 10 seconds only while no hint is shown and a hint can be paid for. When
        // the count drops below zero, the button animates and the count goes back to 10.
        if (hints.hintInactivityTime >= 0.0f && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime; // decrease the hintInactivityTime
        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) // Animate the button for hint when there is no action
        {
            hints.buttonHintAnimHolder.GetComponent<Animation>().Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10.0f;
        }
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10.0f;
        }
    }
    void DisableHintAfterSeconds()
    {
        // A hint stays on screen for hintDisableTime seconds. After that, every "Hint"-tagged
        // object is hidden and both timers return to their defaults.
        if (hints.hintOn) // if hint is on start decreasing the hintDisableTime and after the time ends set hintOn to false
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0.0f)
            {
                hints.hintOn = !hints.hintOn;
                // FindGameObjectsWithTag only returns active objects, which is enough here because
                // only shown hints need hiding.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }
                hints.hintInactivityTime = 10.0f;
                hints.hintDisableTime = 1.5f;
                CheckCoinsForHint();
            }
        }
    }
    /*Coroutine wich executes when animator state Minimize is normalizedTime is  >= 1.0f, 
    after this method continues to run.Result: 
    after animation finish execute other methods*/
    public IEnumerator WaitForAnimation(Animator animator)
    {
        // The loop yields at least once before it reads normalizedTime, so it does not read the
        // state from before the pause menu's animator started its new state.
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);
        games.game1.SetActive(false);
        // This stops every coroutine on this component, the Playtimer and CountdownTimer included.
        // That is why each resume path starts the right timer again.
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }
    /*
     * When pause is clicked disable gameobjects on scene
     * Show pause menu, stop updating the bar and set pauseOn true
     */
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        Variables.startGame = false;
        Variables.pauseOn = true;
        // startGame turns false before the wait begins, so the running timer coroutine ends on its
        // next tick.
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>())); //Wait for animation to finish
        BannerAndInterstital.Instance.ShowBanner();
    }
    /*
     * When resume is clicked show gameobjects on scene
     * Hide pause menu, start updating the bar
     */
    public void ResumeGame()
    {
        BannerAndInterstital.Instance.HideBanner();
        menuManager.ShowMenu(menus.gamePlayMenu);
        StopAllCoroutines();
        StartCoroutine(WaitForPauseMenuToClose());
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    /*
     * After clicking the resume button and making sure the pauseMenu game object is not active
     * Set startGame to true, pauseOn to false and check which is the game type
     * Call coroutine Playtimer if it is level 5 or the CountdownTimer if it is level 6
     */
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 5)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 6)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// The slot is found by its displayed text (value). The key is not read. Only the first slot
    /// showing that text is refilled.
    /// </summary>
    public void ChangeObjectInList(string key, string value)
    {
        if (items.item1text.text.Equals(value)) //Check if text item1text is equal to value
        {
            SetAndRemoveText(items.item1text, items.item1AnimHolder);
        }
        else if (items.item2text.text.Equals(value)) //Check if text item2text is equal to value
        {
            SetAndRemoveText(items.item2text, items.item2AnimHolder);
        }
        else if (items.item3text.text.Equals(value)) //Check if text item3text is equal to value
        {
            SetAndRemoveText(items.item3text, items.item3AnimHolder);
        }
        else if (items.item4text.text.Equals(value)) //Check if text item4text is equal to value
        {
            SetAndRemoveText(items.item4text, items.item4AnimHolder);
        }
    }
    void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        // The slot takes the next name from the dictionary, and EnableCollider then enables and
        // removes that same first entry. This keeps the name on screen and the tappable object in
        // step. With an empty dictionary, the slot is cleared and plays its disappear animation.
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value; //Set the text of key to item text
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsAnimation");

        }
        else //If there is noting left in the list set the text to empty and play the animation
        {
            itemText.text = string.Empty;
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsDisapearAnimation");
        }

        EnableCollider();
    }

    // Method for Enabling the collider until there is nothing in the dictionary
    public void EnableCollider()
    {
        // Each call enables the collider for the first entry and then removes that entry, so every
        // name enables its object exactly once. A key with no case is still removed, with no
        // collider enabled.
        if (hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Spyglass":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pot of Flowers":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Tractor":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Clown":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Harp":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Dressing Table":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pumpkin":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Desk Globe":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lamp":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Carnation":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Electric Guitar":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hand Fan":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hot Dog":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Watering Can":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Picnic Basket":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fan":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sunflowers":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Saxophone":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pears":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pancakes":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Crown":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Archery Arrows":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Package":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Violin":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Jewelry Box":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lily Flower":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cupcake":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pitcher":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Books":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Apples":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Frog":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Woodpecker":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hat":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Seashell":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bell":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Teddy Bear":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chandelier":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "White Umbrella":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Paintbrush":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Star":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sailing Ship":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;
                default:
                    break;
            }
            // The removal comes after the switch; if it ran first, First() would return the
            // following entry.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    //Increment sum of points, the method is invoked on every foreground object hide
    public void AddScore(int pointsPerObject)
    {
        if (combos.combo2x)
        {
            // The multiplier comes from the one combo flag that is set. For example, 3x with 10
            // points per object adds 30; with no flag set, 10 is added.
            pointsSum = pointsSum + (2 * pointsPerObject);
        }
        else if (combos.combo3x)
        {
            pointsSum = pointsSum + (3 * pointsPerObject);
        }
        else if (combos.combo4x)
        {
            pointsSum = pointsSum + (4 * pointsPerObject);
        }
        else if (combos.combo5x)
        {
            pointsSum = pointsSum + (5 * pointsPerObject);
        }
        else if (combos.combo6x)
        {
            pointsSum = pointsSum + (6 * pointsPerObject);
        }
        else
        {
            pointsSum = pointsSum + (1 * pointsPerObject);
        }
        // The shared total is kept equal to this round's sum for use outside this class.
        GeneralSettings.pointsSum = pointsSum;
    }

    //Fill the combo when object is found
    public void FillCombo()
    {
        if (numberOfHiddenObjects > 0)
        {
            // The first find fills the bar and sets 2x. Each later find while the bar is draining
            // moves up one level, and 6x is the top. A find while the bar is still exactly 1.0
            // matches no branch, so the level does not change.
            if (combos.comboFull.fillAmount == 0.0f)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1.0f && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1.0f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10.0f; //Reset HintInactivityTime to default value
    }

    //The method which checks the actual fill of combo bar and decreases it. 
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            // The bar drains 1/3 per second, so a full bar empties in 3 seconds and then all combo
            // flags clear. The fill amount itself is not clamped here.
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0.0f)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0.0f)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0.0f)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0.0f)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0.0f)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    //When wrong answer is detected show the wrong sign on the place of the click
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        // The timer is set to 2 on the next line, so the check below always passes and every
        // wrong tap is counted.
        timerForWrongAnswers = 2.0f; //Set the timer for wrong answers to 2 seconds.
        if (timerForWrongAnswers >= 0f)
        {
            numberOfWrongAnswers++; // Increment the number of wrong answers
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 rayOriginPosition = ray.origin;
        GameObject wrongX = WrongAnswerObjectPooler.instance.GetPooledObject(); //Initialized the object
        // If the pool has nothing free, the tap is still counted, but there is no mark, no sound
        // and the combo is not reset.
        if (wrongX == null) return;
        // The mark is placed at the tap's world x and y with z fixed at 20, the same depth used
        // for hint markers.
        wrongX.transform.position = new Vector3(rayOriginPosition.x, rayOriginPosition.y, 20.0f); //Set the position for wrongX  
        wrongX.transform.rotation = transform.rotation;
        wrongX.SetActive(true); //Enable the object

        SoundManager.Instance.SoundWrongPlay();
        ResetCombo();
        DisableHint();
    }

    //Reseting wrong answers on level up or five wrong answers made
    public void ResetWrongAnswers()
    {
        // Nothing happens when no wrong taps are counted, so any marks still on screen stay until
        // this runs with a nonzero count.
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0.0f;
            isWrongAnswer = false;
            GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");
            if (wrongArray != null) //Disable all the wrong objects that are enabled on WrongAnswer 
            {
                for (int i = 0; i < wrongArray.Length; i++)
                {
                    wrongArray[i].SetActive(false);
                }
            }
            else
            {
                Debug.LogWarning("wrongArray is null: " + wrongArray);
            }
        }
        
    }

    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            // The counters are cleared first so the next frame does not trigger the penalty again.
            // PauseGame opens the pause menu, which is then swapped for the penalty menu.
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0.0f;
            isWrongAnswer = false;
            PauseGame();
            if (menus.pauseMenu.activeSelf) // if pause is opened when clicked 5 times turn pause off and open penalty
            {
                menus.pauseMenu.SetActive(false);
            }
            menuManager.ShowMenu(menus.penaltyPauseMenu); //Show penaltypause menu
            // SendMessage runs the penalty script's Start method again, so its setup repeats each
            // time the penalty opens.
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    //Method which resets the combo
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0.0f;
    }

    /*
     * Method for hint functionality
     * Checks the amount of coins, decrements them, show the amount to the user and activate the hint
     */
    public void Hint()
    {
        // The combo resets on every hint press, even when no hint is bought or one is already
        // shown.
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                // Coins are saved at once so the spend holds if the game closes while the hint is
                // showing.
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);
                HintTheObject(); //call the method to hint the object
            }
            else
            {
                Debug.LogWarning("coins<: ");
                BuyCoins();
            }
        }
        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }

    /* Method to add a hint object on 
     * the screen above the object which needs to be found
     */
    void HintTheObject()
    {
        GameObject hiddenObjects = GameObject.Find("HiddenObjects"); //Find the parent of hidden objects
        int numberOfChildObjects = hiddenObjects.transform.childCount;
        // The first child with an enabled collider is the object currently being searched for,
        // because colliders are enabled one at a time from the dictionary.
        for (int j = 0; j < numberOfChildObjects; j++)
        {
            if (hiddenObjects.transform.GetChild(j).GetComponent<Collider2D>().enabled) //Collider2D from child at position j on HiddenObjects
            {
                GameObject hintObject = HintObjectPooler.instance.GetPooledObject(); //Initialized the object
                // If the pool is empty, the method returns before hintOn is set, so the coins
                // already spent give no hint.
                if (hintObject == null) return;

                hints.hintOn = true; //set hintOn to true

                hintObject.transform.position = new Vector3(hiddenObjects.transform.GetChild(j).transform.position.x, hiddenObjects.transform.GetChild(j).transform.position.y, 20.0f); //Set the position for hintObject
                hintObject.transform.rotation = hiddenObjects.transform.GetChild(j).transform.rotation; //Set the rotation for hintObject
                hintObject.SetActive(true); //Enable the object


                if (hintObject.activeInHierarchy) //Disable button for hint
                {
                    DisableBtnHint();
                }
                break;
            }
        }
    }

    /*
     * Call this method to disable the hint
     */
    public void DisableHint()
    {
        hints.hintOn = false;
        // After a hint is cleared this way, the next hint lasts 1.5 seconds, as it does after a
        // hint runs out on its own.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10.0f;
        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint"); //find hints in scene
        for (int i = 0; i < hintsArray.Length; i++)
        {
            hintsArray[i].SetActive(false);
        }
        EnableBtnHint(); //enable button for hint
    }

    /*
     * Check the amount of collected coins and enable the hint button if there is enough coins for hint
     */
    void CheckCoinsForHint()
    {
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            EnableBtnHint();
        }
    }

    void EnableBtnHint()
    {
        hints.btnHint.interactable = true;
    }
    void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }
    /*
     * If there is no enough coins on hint button click start the method for video to be played
     */
    void BuyCoins()
    {
        // The video offer pauses the game the same way PauseGame does, but game1 is hidden and the
        // timer coroutines are stopped at once instead of after an animation.
        try
        {
            menuManager.ShowMenu(menus.videoForCoinsMenu);
            Variables.startGame = false;
            Variables.pauseOn = true;
            StopAllCoroutines();
            if (games.game1.activeSelf)
            {
                games.game1.SetActive(false);
            }
            
            ResetCombo();
            DisableHint();

            SoundManager.Instance.BackgroundMusicStop();
            SoundManager.Instance.BackgroundMenuMusicPlay();
            SoundManager.Instance.SoundClickPlay();

        }
        catch (UnityException ex)
        {
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }

    /*
     * If player agrees to see the video for coins call the method from BannerAndInterstital class which has
     * unityads functionality
     */
    public void VideoForCoinsYes()
    {
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        // Play resumes right after the ad call, without waiting for the ad to finish. Both modes
        // show game1 again here.
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 5)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 6)
        {
            games.game1.SetActive(true);
            StartCoroutine(CountdownTimer());
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /*
     * If player declines to see the video for coins start the resume game method
     * and Hide video for coins menu
     */
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 5)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 6)
        {
            games.game1.SetActive(true);
            StartCoroutine(CountdownTimer());
        }
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /*
     *Method to raycast 2d name
     */
    public string RaycastFunct2D(Vector3 v)
    {
        // A raycast with zero direction only hits a collider that contains the point. If nothing
        // is hit, the result is an empty string.
        Vector2 touchPositionWorld = Camera.main.ScreenToWorldPoint(v);

        RaycastHit2D hitInfoName2D = Physics2D.Raycast(touchPositionWorld, Vector2.zero);
        if (hitInfoName2D.collider != null) //if ray hit not null
        {
            return hitInfoName2D.transform.name;
        }

        return string.Empty;
    }

}
