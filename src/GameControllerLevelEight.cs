/*
 * Runs one hidden-object level. Awake resets score, hint and wrong-answer state and hides the
 * pop-up menus. After a short delay StartGame sets the shared Variables.startGame flag and starts
 * a count-up or countdown timer, chosen by GeneralSettings.world2CurrentLevel. While that flag is
 * set, Update drives hint-button nagging, hint expiry and the wrong-answer window, and pauses the
 * game after five quick misses or on Escape. ChangeObjectInList refills the matching list slot
 * from hiddenObjectsDictionary and enables the collider of the next object, while AddScore and
 * FillCombo turn finds into points and a decaying multiplier. The pause, penalty and buy-coins
 * paths clear startGame and stop this component's coroutines, so the resume paths here restart the
 * timer themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelEight : MonoBehaviour 
{
    /// <summary>
    /// Scene-wired holders of other components; methods here read and write their fields directly,
    /// and Awake uses most of them at once, so they must be assigned before Awake runs.
    /// </summary>
    public ScriptsL7 scripts;
    public ItemsL7 items;
    public CombosL7 combos;
    public GamesL7 games;
    public MenusL7 menus;
    public HintL7 hints;
    public BingoL7 bingos;
    public MenuManager menuManager;

    /// <summary>
    /// Seconds elapsed in the count-up timer; Playtimer increments it once per second and derives
    /// minutes and seconds from it.
    /// </summary>
    private int playTime = 0;
    private int minutes;
    private int seconds;
    public Text timeText;

    private GameObject item1;
    private GameObject item2;
    private GameObject item3;
    private GameObject item4;

    private Text item1text;
    private Text item2text;
    private Text item3text;
    private Text item4text;

    /// <summary>
    /// pointsSum accumulates multiplied points and is mirrored into
    /// GeneralSettings.world2PointsSum; numberOfHiddenObjects must be above zero for FillCombo to
    /// advance the combo, and Awake sets it to zero.
    /// </summary>
    [HideInInspector]
    public int pointsSum = 0, numberOfHiddenObjects = 0;

    /// <summary>
    /// Maps an object key, which EnableCollider turns into a scene object name, to the label shown
    /// in the list; the entry returned by First() is the next object to reveal and is removed once
    /// its collider is enabled.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    [HideInInspector]
    public float startGameTime;

    /// <summary>
    /// Seconds left in the window that links misses together; WrongAnswer sets it to 2 and Update
    /// counts it down, clearing the miss count when it reaches zero.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers = 0;



    /// <summary>
    /// True only while that window is running, so Update counts down only after a miss.
    /// </summary>
    private bool isWrongAnswer = false;
    [HideInInspector]
    public int numberOfWrongAnswers = 0;

    /// <summary>
    /// Remaining seconds of the countdown; set to 30 in Awake and not reset by pause or resume, so
    /// a resumed countdown continues from where it stopped.
    /// </summary>
    private int timeInt;
    public Font normalFont;
    public Font russianFont;
    /// <summary>
    /// Font currently applied to the scene's Text components; ChangeFontForRussian compares against
    /// it to skip a full scan when nothing needs to change.
    /// </summary>
    public Font currentUsedFont;

    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

	void Awake()
    {
        // Persists the current level number in PlayerPrefs, then logs which game this level uses.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);

        startGameTime = 1.25f;
        // Chained assignment zeroes the global points, the local score and the object counter
        // together.
        GeneralSettings.world2PointsSum = pointsSum = numberOfHiddenObjects = 0;
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

        timerForWrongAnswers = 0;
        numberOfWrongAnswers = 0;
        // Animator state hashes are computed once here so the animators can be played or compared
        // by hash later.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        timeInt = 30;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        

        // menuManager keeps this array of five pop-ups; each one is also disabled right away, and
        // StartGame shows the gameplay menu again after the start delay.
        menuManager.disabledObjects = new GameObject[5];
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
        menuManager.disabledObjects[4] = menus.videoForCoinsMenu;

        //Disable pop-up menus - pause, highscore, penaltyPause, gameplay menu, video for coins
        menuManager.DisableObject(menus.pauseMenu);
        menuManager.DisableObject(menus.highScoreMenu);
        menuManager.DisableObject(menus.penaltyPauseMenu);
        menuManager.DisableObject(menus.gamePlayMenu);
        menuManager.DisableObject(menus.videoForCoinsMenu);

        // The board must be active at start, because the pause and buy-coins paths deactivate it.
        if(!games.game1.activeSelf)
           games.game1.SetActive(true);

        // Only enables the hint button when a hint is affordable; it never disables it.
        CheckCoinsForHint();

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

        ChangeFontForRussian();

        // Update's game logic waits on Variables.startGame, which StartGame sets after
        // startGameTime seconds.
        StartCoroutine(StartGame(startGameTime));
    }

    public void ChangeFontForRussian()
    {
        // Swaps fonts only when the stored language and currentUsedFont disagree; for example,
        // with language "_rus" and currentUsedFont set to normalFont, every Text using normalFont
        // switches to russianFont, and the next call does nothing.
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            // FindObjectsOfTypeAll also returns inactive Text components, so hidden menus get the
            // new font too.
            Text[] texts = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text text in texts)
            {
                // Texts that use any third font are left alone.
                if(text.font == normalFont)
                text.font = russianFont;
            }
        }

        // The reverse swap runs only while russianFont is current, so if currentUsedFont is left
        // at normalFont or null in the Inspector this block is skipped.
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] texts = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text text in texts)
            {
                if (text.font == russianFont)
                    text.font = normalFont;
            }
        }

    }

    private IEnumerator StartGame(float startGameTime)
    {


        yield return new WaitForSeconds(startGameTime);

        menuManager.ShowMenu(menus.gamePlayMenu);

        // Setting this shared flag enables Update's hint and wrong-answer logic and keeps the
        // timer loops running.
        Variables.startGame = true;

        // The combo starts empty with no multiplier, so the first find lifts it to 2x.
        combos.comboFull.fillAmount = 0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;


        playTime = 0;
        seconds = 0;
        minutes = 0;
        // Only level 4 counts up and only level 5 counts down; other level numbers start no timer
        // and leave timeText unchanged.
        if (GeneralSettings.world2CurrentLevel == 4)
            StartCoroutine(Playtimer());
        else if (GeneralSettings.world2CurrentLevel == 5)
        {
            // Shows 00:30 at once; the first tick of CountdownTimer then shows 00:29.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    void Update()
    {
        // All per-frame game logic is skipped while paused or before the start delay ends; only
        // the Escape check below always runs.
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;
            
            // The timer sits at zero outside a miss window, so the miss count is cleared on any
            // frame more than 2 seconds after the last miss; misses at 0, 1.5, 3, 4.5 and 6
            // seconds each renew the window and reach five, while a 2.5 second gap restarts the
            // count at one.
            if(timerForWrongAnswers <= 0f)
            {
                timerForWrongAnswers = 0f;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            // Runs after the window logic and triggers the penalty pause once five misses are
            // counted.
            PauseGameOnFiveWrongAnswers();

        
        }

        // Runs even while paused so that Escape can resume.
        PauseGameOnBackspace();    
    }

    private void PauseGameOnBackspace()
    {
        // Escape pauses a running game, resumes only when Variables.pauseOn is set, and does
        // nothing when neither flag is set.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Variables.startGame){
                PauseGame();
            }
            else if (Variables.pauseOn){
                ResumeGame();
            }
        }
    }


    IEnumerator Playtimer()
    {
        // Loops until Variables.startGame is cleared; the pause paths also stop it with
        // StopAllCoroutines.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);
            playTime++;
            seconds = playTime % 60;
            // Minutes wrap every hour; for example playTime 125 shows 02:05 and 3600 shows 00:00.
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }

    }
    IEnumerator CountdownTimer()
    {
        while (Variables.startGame == true)
        {
            yield return new WaitForSeconds(1f);
            if (timeInt > 0)
            {
                // The clock sound plays while timeInt is 5 down to 1 before the decrement, that
                // is, on the ticks that leave 4, 3, 2, 1 and 0 seconds.
                if (timeInt <= 5 && timeInt > 0)
                {
                    SoundManager.Instance.ClockPlay();
                }

                timeInt--;

                // With at most 30 seconds, minutes stays 0 and seconds equals timeInt, e.g. 29
                // shows 00:29.
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                
                // Once time is up the loop keeps running each second while the game is active,
                // redrawing 00:00 and replaying the stop and end sounds; this branch changes no
                // game state.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }


    private void HintBtnInactivity()
    {
        // Counts down 10 seconds of inactivity while no hint is shown and a hint is affordable.
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.GetComponent<Animation>().Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if(hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10f;
        }
    }

    private void DisableHintAfterSeconds()
    {
        // An active hint lasts hintDisableTime seconds, which is 1.5 after each reset.
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0)
            {
                // This always turns hintOn off, because this branch is reached only while it is
                // true.
                hints.hintOn = !hints.hintOn;
                // FindGameObjectsWithTag returns only active objects, which are the hint markers
                // currently shown.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;
                // Re-enables the hint button only if another hint is still affordable;
                // HintTheObject disabled it.
                CheckCoinsForHint();
            }
        }

    }

    /// <summary>
    /// Waits at least one frame, then until layer 0 of the animator has played once through
    /// (normalizedTime 1), before tearing down play.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {

        do
        {
            yield return null;
        }
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
        // Hides the board and stops this component's coroutines, including any running timer, so
        // time does not advance while the pause menu is up.
        games.game1.SetActive(false);

        StopAllCoroutines();
        ResetCombo();
        DisableHint();

        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }


    /// <summary>
    /// Clearing startGame stops Update's game logic, and the timer loops exit at their next check;
    /// the board is hidden only after the pause menu's animation, in WaitForAnimation.
    /// </summary>
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);

        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        BannerAndInterstital.Instance.ShowBanner();
    }


    public void ResumeGame()
    {

        BannerAndInterstital.Instance.HideBanner();

        menuManager.ShowMenu(menus.gamePlayMenu);

        // Stopping coroutines first cancels a WaitForAnimation that may still be waiting and would
        // otherwise hide the board again after resuming.
        StopAllCoroutines();
        // startGame stays false until the pause menus have closed, so play and the timer resume
        // only after that.
        StartCoroutine(WaitForPauseMenuToClose());

        if (!games.game1.activeSelf)
            games.game1.SetActive(true);


        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    private IEnumerator WaitForPauseMenuToClose()
    {
        // Polls each frame until neither the pause menu nor the penalty menu is active; while
        // either stays active, play does not resume.
        do
        {
            yield return null;
        }
        while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        // Restarts the timer that StartGame chose; playTime and timeInt keep their values, so
        // elapsed and remaining time carry over.
        if (GeneralSettings.world2CurrentLevel == 4)
            StartCoroutine(Playtimer());
        else if (GeneralSettings.world2CurrentLevel == 5)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    public void ChangeObjectInList(string key, string value)
    {
        // Called with the label of a found object. The first of the four list slots that shows
        // that label gets the next label; if no slot matches, nothing changes, including the
        // colliders.
        if (items.item1text.text.Equals(value))
            SetAndRemoveText(items.item1text, items.item1AnimHolder);
        else if (items.item2text.text.Equals(value))
            SetAndRemoveText(items.item2text, items.item2AnimHolder);
        else if (items.item3text.text.Equals(value))
            SetAndRemoveText(items.item3text, items.item3AnimHolder);
        else if (items.item4text.text.Equals(value))
            SetAndRemoveText(items.item4text, items.item4AnimHolder);

    }

    //Change the text in the list
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        // First() is read here and again in EnableCollider before removal, so the label shown and
        // the collider enabled belong to the same entry; an empty dictionary clears the slot and
        // animates it out.
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsAnimation");
        }
        else
        {
            itemText.text = string.Empty;
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsDisapearAnimation");
        }


        EnableCollider();
    }

    //Enables the collider of the hidden object
    public void EnableCollider()
    {
        // Enables the collider of exactly one object, the first entry, then removes that entry; an
        // empty dictionary does nothing.
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Each key maps to a fixed scene object name, e.g. "Shoe" to Object_2. GameObject.Find
            // sees only active objects and returns null otherwise, which makes the GetComponent
            // call throw. A key with no case enables nothing but is still removed below.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Bluebird":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Shoe":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lizard":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hat":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mushrooms":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Indian Statue":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hunter Statue":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Statue":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;


                case "Angel":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rose":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Treasure Chest":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bird Cage":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Vase":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Baseball":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pacifier":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pearls":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Present":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chocolate Strawberries":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Crown":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Key":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Globe":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Butterfly":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lamp":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ballet Shoes":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Pansy Flower":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bell":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sunflower":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Seashell":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Umbrella":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Snail":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Starfish":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Mask":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Wreath":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Radio":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fish":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lobster":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Disco Ball":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Golden Flower":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Elephant":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Diving Helmet":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Alarm Clock":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;

            }
            // Removing the entry after enabling it hands out each entry once; the next call moves
            // on to the following entry.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    //Adds score acording to the combo
    public void AddScore(int pointsPerObject)
    {
        // Only the first true flag counts, checked from 2x upward; with combo3x set and 10 points
        // per object, 30 points are added, and with no flag set the points are added once.
        if (combos.combo2x)
        {
            pointsSum += 2 * pointsPerObject;
        }
        else if (combos.combo3x)
        {
            pointsSum += 3 * pointsPerObject;
        }
        else if (combos.combo4x)
        {
            pointsSum += 4 * pointsPerObject;
        }
        else if (combos.combo5x)
        {
            pointsSum += 5 * pointsPerObject;
        }
        else if (combos.combo6x)
        {
            pointsSum += 6 * pointsPerObject;
        }
        else
        {
            pointsSum += 1 * pointsPerObject;
        }
        // Mirrored into the global total after every award.
        GeneralSettings.world2PointsSum = pointsSum;
    }

   

    //Fills the combo
    public void FillCombo()
    {
        // With no counted hidden objects the combo does not change, but the correct sound and the
        // inactivity reset still happen.
        if (numberOfHiddenObjects > 0)
        {
            // An empty bar starts the chain at 2x. Each later find while the bar is partly drained
            // refills it and moves up one step, from 2x through 6x, which then stays. A bar that
            // is exactly full, as right after a refill before any drain, matches no branch and
            // does not step up.
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x == true)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }

        SoundManager.Instance.SoundCorrectPlay();

        // Each find restarts the 10 second wait before the hint button nags.
        hints.hintInactivityTime = 10f;
    }

    //Decreases the combo over time
    public void ComboByTime()
    {
        // Drains one third of the bar per second, so a full bar empties in 3 seconds, about 0.0056
        // per frame at 60 fps; once it reaches zero every multiplier is cleared and the next find
        // starts again at 2x.
        if (combos.combo2x == true)
        {
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x == true)
        {
            // Lower flags are cleared in each branch so only the active multiplier stays set.
            combos.combo2x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x == true)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    //Shows a red "X" at the clicked position
    public void WrongAnswer()
    {
        // Each miss opens a 2 second window and counts one miss; Update clears the count when the
        // window lapses.
        isWrongAnswer = true;
        timerForWrongAnswers = 2f;

        if (timerForWrongAnswers >= 0)
            numberOfWrongAnswers++;

        // The ray origin is the clicked screen point in world space; only its x and y are kept,
        // and z is fixed at 20 for the marker.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 position = ray.origin;

        GameObject wrongObject = WrongAnswerObjectPooler.instance.GetPooledObject();
        // When no pooled marker is free the method returns here, skipping the sound, the combo
        // reset and the hint removal below; the miss is still counted.
        if (wrongObject == null) return;

        wrongObject.transform.position = new Vector3(position.x, position.y, 20f);
        wrongObject.transform.rotation = transform.rotation;

        wrongObject.SetActive(true);


        SoundManager.Instance.SoundWrongPlay();

        // A miss drops any multiplier and removes a shown hint.
        ResetCombo();
        DisableHint();
    }

    public void ResetWrongAnswers()
    {
        // Does nothing while no miss is counted; otherwise it closes the window and hides every
        // shown red X marker.
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0f;
            isWrongAnswer = false;

            GameObject[] wrongArray = GameObject.FindGameObjectsWithTag("WrongAnswer");

            if (wrongArray != null)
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
        // The counters are cleared first so this check fires once; PauseGame then stops play, and
        // the plain pause menu is swapped for the penalty menu.
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0f;
            isWrongAnswer = false;

            PauseGame();

            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }

            menuManager.ShowMenu(menus.penaltyPauseMenu);

            // SEND MESSAGE Start to the penalty pause menu script
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    public void ResetCombo()
    {
        // Clears every multiplier and empties the bar; used on misses, hints, pauses and buying
        // coins.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    public void Hint()
    {
        // The combo reset and click sound below run on every press, even while a hint is already
        // shown, so pressing the button always costs the multiplier.
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                // Coins are spent and saved before any marker is placed; if no hint marker is free
                // in the pool, they stay spent and no hint appears.
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                // Plays the coin-loss state from time zero, restarting it if it is already
                // playing.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState,-1, 0f);
                HintTheObject();
                
            }
            else
            {
                Debug.LogWarning("coins<: ");
                // Too few coins opens the video-for-coins menu, which pauses play.
                BuyCoins();
            }
        }

        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }


    //Highlights hidden object
    private void HintTheObject()
    {
        // The first child of HiddenObjects with an enabled collider gets the marker;
        // EnableCollider enables one per list step, so this points at an object RaycastFunct2D can
        // hit. Every child needs a Collider2D, or the enabled check throws.
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        if (hiddenObjects != null)
        {
            int itemsCount = hiddenObjects.transform.childCount;
            for (int i = 0; i < itemsCount; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    GameObject hintObject = HintObjectPooler.instance.GetPooledObject();
                    if (hintObject == null) return;

                    // hintOn is set only once a marker is obtained, which starts the 1.5 second
                    // expiry in DisableHintAfterSeconds.
                    hints.hintOn = true;
                    hintObject.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);
                    hintObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;

                    hintObject.SetActive(true);

                    // The button stays disabled while the marker is shown and is re-enabled when
                    // the hint expires or is removed.
                    if (hintObject.activeInHierarchy)
                    {
                        DisableBtnHint();
                    }

                    break;
                }
            }
        }
        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
        }

    }

    //Hides hint
    public void DisableHint()
    {
        // Resets both hint timers and hides every active marker; unlike CheckCoinsForHint, it
        // re-enables the button whether or not a hint is affordable.
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;

        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");

        if (hintsArray != null)
        {
            for (int i = 0; i < hintsArray.Length; i++)
            {
                hintsArray[i].SetActive(false);
            }
            EnableBtnHint();
        }
        else
        {
            Debug.LogWarning("hintsArray is null: " + hintsArray);
        }
    }


    private void CheckCoinsForHint()
    {
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            EnableBtnHint();
        }
    }

    private void EnableBtnHint()
    {
        hints.btnHint.interactable = true;

    }

    private void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }


    private void BuyCoins()
    {
        // Pauses play for the video offer like the pause path, but at once and without waiting for
        // a menu animation; a UnityException from any step is logged and the remaining steps are
        // skipped.
        try
        {
            menuManager.ShowMenu(menus.videoForCoinsMenu);


            Variables.startGame = false;
            Variables.pauseOn = true;
            StopAllCoroutines();

            if (games.game1.activeSelf)
                games.game1.SetActive(false);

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

    public void VideoForCoinsYes()
    {

        // Requests the reward video and resumes play at once; only levels 4 and 5 restart their
        // timer and reactivate the board, so on other levels the board hidden by BuyCoins stays
        // inactive.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.world2CurrentLevel == 4)
        {
            if (!games.game1.activeSelf)
                games.game1.SetActive(true);

            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 5)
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

    public void VideoForCoinsNo()
    {
        // Same resume as VideoForCoinsYes, without the video request.
        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.world2CurrentLevel == 4)
        {
            if (!games.game1.activeSelf)
                games.game1.SetActive(true);

            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 5)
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



    public string RaycastFunct2D(Vector3 v)
    {
        // Converts a screen position to world space and casts a zero-length ray there, which hits
        // a collider overlapping that point; returns the hit object's name, or an empty string
        // when nothing is hit. Disabled colliders are not hit, so a hidden object can match only
        // after EnableCollider has enabled its collider.
        Vector2 temp = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit1 = Physics2D.Raycast(temp, Vector2.zero);
        if (hit1.collider != null)
            return hit1.transform.name;
        return string.Empty;
    }

}
