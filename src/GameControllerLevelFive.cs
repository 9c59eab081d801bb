/*
 * Runs one round of a hidden-object level. Awake resets score, hint and wrong-answer state,
 * registers and hides the menus, then StartGame waits briefly, shows the gameplay menu, sets
 * Variables.startGame and starts an elapsed clock (level 7) or a 30-second countdown (level 8).
 * While startGame is true, Update ages the hint-button nudge, hides shown hints, expires the
 * wrong-answer window and pauses after five quick misses. A match passed to ChangeObjectInList
 * refills its list slot from hiddenObjectsDictionary, and EnableCollider then turns on that
 * entry's scene collider and removes it. Pause, resume and the coin offer stop and restart
 * coroutines through the shared Variables flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelFive : MonoBehaviour
{
    public ScriptsL7 scripts;
    public ItemsL7 items;
    public CombosL7 combos;
    public GamesL7 games;
    public MenusL7 menus;
    public HintL7 hints;
    public BingoL7 bingos;
    public MenuManager menuManager;
    /// <summary>
    /// Whole seconds elapsed in the level 7 clock; Playtimer splits it into minutes and seconds.
    /// </summary>
    private int playTime;
    /// <summary>
    /// Display parts of the current clock value, rewritten by whichever timer coroutine is running.
    /// </summary>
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

    [HideInInspector]
    public int pointsSum;
    [HideInInspector]
    public int numberOfHiddenObjects;
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    [HideInInspector]
    public float startGameTime;
    [HideInInspector]
    public float timerForWrongAnswers;
    private bool isWrongAnswer;
    [HideInInspector]
    public int numberOfWrongAnswers;
    /// <summary>
    /// Seconds left in the level 8 countdown; Awake sets it to 30, and CountdownTimer decrements it
    /// once per second.
    /// </summary>
    private int timeInt;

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

    public Font normalFont;
    public Font russianFont;
    /// <summary>
    /// Remembers which font was last applied, so ChangeFontForRussian only rescans all Text
    /// components when the chosen language and this font disagree.
    /// </summary>
    public Font currentUsedFont;

    // Use this for initialization
    void Awake()
    {
        // Stores the level and world being played in PlayerPrefs and saves them at once.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);
        startGameTime = 1.25f;
        // Chained assignment zeroes the local score, the hidden-object count and the shared score
        // together.
        pointsSum = numberOfHiddenObjects = GeneralSettings.pointsSum = 0;
        // All four list slots start empty until SetAndRemoveText fills them.
        items.item4text.text = items.item3text.text = items.item2text.text = items.item1text.text = string.Empty;
        timerForWrongAnswers = 0;
        numberOfWrongAnswers = 0;

        // The hashed state path identifies the bingo animation state by number instead of by
        // string.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        timeInt = 30;

        // Same defaults that DisableHint and DisableHintAfterSeconds restore: a hint stays visible
        // for 1.5 s, and the button nudge fires after 10 s without activity.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // The five menus are handed to menuManager as an array and then hidden one by one, so the
        // round opens with none of them showing.
        menuManager.disabledObjects = new GameObject[5];
        menuManager.disabledObjects[0] = menus.pauseMenu;
        menuManager.disabledObjects[1] = menus.highScoreMenu;
        menuManager.disabledObjects[2] = menus.penaltyPauseMenu;
        menuManager.disabledObjects[3] = menus.gamePlayMenu;
        menuManager.disabledObjects[4] = menus.videoForCoinsMenu;

        menuManager.DisableObject(menus.pauseMenu);
        menuManager.DisableObject(menus.highScoreMenu);
        menuManager.DisableObject(menus.penaltyPauseMenu);
        menuManager.DisableObject(menus.gamePlayMenu);
        menuManager.DisableObject(menus.videoForCoinsMenu);

        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }
        // Only enables the hint button when coins already cover a hint; it never disables it.
        CheckCoinsForHint();
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        ChangeFontForRussian();
        // The delay is startGameTime, 1.25 s as set above.
        StartCoroutine(StartGame(startGameTime));
    }

    public void ChangeFontForRussian()
    {
        // PlayerPrefs.GetString returns an empty string when the key is missing, so a missing key
        // counts as a non-Russian choice.
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            // FindObjectsOfTypeAll also returns inactive objects, so Text on hidden menus is
            // switched too; only Text using the font being replaced is touched.
            Text[] allText = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text s in allText)
            {
                if (s.font == normalFont)
                {
                    s.font = russianFont;
                }
            }
        }

        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] allText = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text s in allText)
            {
                if (s.font == russianFont)
                {
                    s.font = normalFont;
                }
            }
        }
    }

    IEnumerator StartGame(float startGameTime)
    {

        // Waits startGameTime seconds before the round becomes interactive.
        yield return new WaitForSeconds(startGameTime);
        menuManager.ShowMenu(menus.gamePlayMenu);
        //Active coninue in child scripts using startGame = true;
        Variables.startGame = true;
        //make sure that all combos are false first
        //from now on they will be controlled using
        //pointsSum;
        combos.comboFull.fillAmount = 0;
        // Every multiplier starts off with an empty bar, so the first FillCombo takes the
        // fillAmount == 0 branch and sets combo2x.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        playTime = 0;
        seconds = 0;
        minutes = 0;
        // Level 7 counts up from 00:00 and level 8 counts down from 00:30; any other level runs no
        // timer.
        if (GeneralSettings.currentLevel == 7)
        {
            StartCoroutine(Playtimer());
        }

        else if (GeneralSettings.currentLevel == 8)
        {
            // Shows 00:30 before the first tick, matching the starting timeInt of 30.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();
            if (isWrongAnswer)// and if wrongAnswer is true, start the timer
            {
                timerForWrongAnswers -= Time.deltaTime;
            }

            // The counter is cleared whenever the window runs out, so five misses only pause the
            // game if each comes within 2 s of the one before. Example: misses at 0, 1.5, 3, 4.5
            // and 6 s keep the timer above zero and reach 5.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }
            // Runs after the window check, so a count that has just been cleared cannot trigger
            // the pause.
            PauseGameOnFiveWrongAnswers();
        }
        PauseGameOnBackspace();
    }

    private void PauseGameOnBackspace()
    {
        // The Escape key pauses during play and resumes from a paused state; it does nothing when
        // neither flag is set.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Variables.startGame)
            {
                PauseGame();
            }

            else if (Variables.pauseOn)
            {
                ResumeGame();
            }
        }
    }

    IEnumerator Playtimer()
    {
        // The loop ends once startGame goes false, which is how pausing freezes the clock.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);
            playTime++;
            // Example: playTime 125 gives seconds 5 and minutes 2, shown as 02:05; minutes wrap
            // back to 0 after 59.
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    IEnumerator CountdownTimer()
    {

        while (Variables.startGame)
        {

            yield return new WaitForSeconds(1f);

            // Example: timeInt 30 becomes 29 on the first tick and shows 00:29; the clock sound
            // plays on the ticks that start at 5 through 1, so it accompanies 00:04 down to 00:00.
            if (timeInt > 0)
            {
                if (timeInt <= 5 && timeInt > 0) //timeInt > 0 == don't play clock on 0
                {
                    SoundManager.Instance.ClockPlay();
                }

                timeInt--;
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);


            }

            else
            {
                // Once timeInt is 0, this branch runs on each later tick while startGame stays
                // true, stopping the clock sound and playing the end sound.
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }
    private void HintBtnInactivity()
    {
        // With no hint showing and enough coins, the 10 s counter runs down each frame; once it
        // drops below zero, the next branch nudges the button and restarts it at 10.
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }

        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.GetComponent<Animation>().Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10;
        }

        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10;
        }
    }

    private void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            // After 1.5 s of showing, hintOn is flipped back to false and every object tagged Hint
            // is deactivated.
            if (hints.hintDisableTime <= 0)
            {
                hints.hintOn = !hints.hintOn;
                GameObject[] allHints = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < allHints.Length; i++)
                {
                    allHints[i].SetActive(false);

                }

                hints.hintInactivityTime = 10;
                hints.hintDisableTime = 1.5f;
                // The button, disabled by HintTheObject, comes back only if coins still cover
                // another hint.
                CheckCoinsForHint();
            }
        }
    }

    //Waits for the pause menu animation to finish, then stops the game
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);
        games.game1.SetActive(false);
        // Stops the running timer coroutine, so the clock shows the time reached when the game
        // paused.
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    //Used when the user clicks on Pause
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        // Clearing startGame halts Update's game logic and ends the timer loops; pauseOn lets
        // Escape resume.
        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
        BannerAndInterstital.Instance.ShowBanner();
    }

    // Resume the game - hide pause image and continue playing
    public void ResumeGame()
    {
        BannerAndInterstital.Instance.HideBanner();
        menuManager.ShowMenu(menus.gamePlayMenu);
        // Stopping every coroutine first means a WaitForAnimation still waiting on the pause
        // animation cannot hide the board or switch the music after the resume.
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

    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
        // Setting startGame again re-arms the while loop of the timer that is started next; the
        // old timer coroutine was already stopped by WaitForAnimation or ResumeGame.
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 7)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 8)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    //where is the object and what is set to null;
    public void ChangeObjectInList(string key, string value)
    {
        // Matches the display text passed as value, not the key. The first slot whose text is
        // equal wins, and if no slot matches, nothing changes and the dictionary is not advanced.
        if (items.item1text.text.Equals(value))
        {
            SetAndRemoveText(items.item1text, items.item1AnimHolder);

        }

        else if (items.item2text.text.Equals(value))
        {
            SetAndRemoveText(items.item2text, items.item2AnimHolder);

        }

        else if (items.item3text.text.Equals(value))
        {
            SetAndRemoveText(items.item3text, items.item3AnimHolder);

        }

        else if (items.item4text.text.Equals(value))
        {
            SetAndRemoveText(items.item4text, items.item4AnimHolder);

        }
    }

    //Upon object compare with ChangeObjectInList, if it's a match:
    //Set the next object's text or clear it..
    //Set his animation..
    //At the end, enable collider on next GO: EnableCollider..
    #region
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {


        // The slot takes the value of the entry that EnableCollider then activates and removes, so
        // the new text and the newly clickable object belong to the same entry.
        if (hiddenObjectsDictionary.Count > 0)
        {
            itemText.text = hiddenObjectsDictionary.First().Value;
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsAnimation");
        }

        else
        {
            // With no entries left, the slot empties and plays its disappear animation instead.
            itemText.text = string.Empty;
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsDisapearAnimation");
        }

        EnableCollider();
    }



    #endregion


    //Upon after anim.play in ChangeObjectInList and setting AnimOnItem,
    //we need to enable collider for next objects to search..
    public void EnableCollider()
    {

        // With an empty dictionary nothing is enabled or removed.
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Each known key maps to a scene object named Object_N; a key with no case enables
            // nothing but is still removed below. GameObject.Find searches active objects only, so
            // the named object must be active.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Bottle of Champagne":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Lion":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Sword":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Figurine":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Lobster":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Letter K":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Wrench":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Hand Drill":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Bell":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Book":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Buddha":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Anchor":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Clock":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Heart":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Ribbon":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Black Umbrella":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Wooden Doll":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Hammer":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Comb":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Saber":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Wreath":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Target":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Vase of Roses":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Key":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Angels":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;

                case "French Horn":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Mask":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Firelock":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Drum":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Blue Vase":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Backpack":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;

                case "High Voltage Sign":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Record":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Butterfly":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Goblet":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Lemon":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Rope":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Playing Cards":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Baseball Glove":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Sandwich":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Cocktail":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Bread":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Carnation":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Billiard Ball":
                    GameObject.Find("Object_44").GetComponent<Collider2D>().enabled = true;
                    break;
            }

            // Removing the entry just used moves First() on. Example: if the first keys are "Lion"
            // then "Bell", one call enables Object_2 and the next enables Object_9.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    public void AddScore(int pointsPerObject)
    {
        // The first flag set decides the multiplier. Example: 10 points with combo3x set adds 30,
        // and with no flag set adds 10.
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
        GeneralSettings.pointsSum = pointsSum;
    }


    public void FillCombo()
    {
        // Each correct find refills the bar to 1 and steps the multiplier up one level, 2x up to
        // 6x, where it stays at 6x. A step needs the bar to have drained below 1, so a find while
        // the bar is still full does not advance it.
        if (numberOfHiddenObjects > 0)
        {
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
        // A find counts as activity, so the hint-button nudge waits a full 10 s again.
        hints.hintInactivityTime = 10;
    }

    public void ComboByTime()
    {
        // Meant to run once per frame: the bar drains 1/3 per second, so a full bar empties in
        // about 3 s. Image.fillAmount is clamped to 0..1, so the <= 0 test meets exactly 0, all
        // flags clear, and the next FillCombo starts again at 2x.
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= 1f / 3 * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }

        else if (combos.combo3x)
        {
            // Each branch clears the lower flags, so only the highest multiplier stays set while
            // the bar drains.
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 1f / 3 * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }

        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 1f / 3 * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 1f / 3 * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 1f / 3 * Time.deltaTime;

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

    public void WrongAnswer()
    {
        // Every miss restarts the 2 s window and adds one to the miss count.
        isWrongAnswer = true;
            timerForWrongAnswers = 2;
            if (timerForWrongAnswers >= 0)
            {
                numberOfWrongAnswers++;
            }

        // The miss marker is placed at the pointer's world position with z fixed at 20.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 spawnPosition = ray.origin;
        //Avoid null reference
        GameObject pooledObject = WrongAnswerObjectPooler.instance.GetPooledObject();
        if (pooledObject == null)
        {
            // With no free pooled marker the method returns here, and the sound, combo reset and
            // hint removal below do not run.
            return;
        }
        pooledObject.transform.position = new Vector3(spawnPosition.x, spawnPosition.y, 20);
        pooledObject.transform.rotation = transform.rotation;
        pooledObject.SetActive(true);
        SoundManager.Instance.SoundWrongPlay();
        ResetCombo();
        DisableHint();
    }

    public void ResetWrongAnswers()
    {
        // Nothing is done when there are no misses; otherwise the counters clear and every marker
        // tagged WrongAnswer is hidden.
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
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
        if (numberOfWrongAnswers >= 5)
        {
            // Counters are cleared before pausing, so the penalty fires once per run of five
            // misses.
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            PauseGame();
            // PauseGame has just shown the normal pause menu; it is hidden again so only the
            // penalty menu shows.
            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }
            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // Runs the penalty script's Start method again, so its setup repeats on every penalty
            // pause.
            scripts.penaltyPauseMenuScript.SendMessage("Start");

        }
    }

    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    public void Hint()
    {

        //Check coins before showing hints
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                //Set animation
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);
                //Hint the object.
                HintTheObject();

            }
            else
            {
                Debug.LogWarning("coins<: ");
                // Without enough coins, the video-for-coins offer pauses the round instead.
                BuyCoins();
            }
        }
        //Reset the combo on hint
        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }

    //Hint goes over all the objects in list
    //and find the one that need to be hinted
    //uses HintObjectPooler find object and instantiate
    private void HintTheObject()
    {

        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        if (hiddenObjects != null)
        {
            int childs = hiddenObjects.transform.childCount;

            // Children are checked in order, and the first with an enabled collider, which marks
            // an object EnableCollider has made findable, gets the hint; each child must carry a
            // Collider2D.
            for (int i = 0; i < childs; i++)
            {
                //If this object is visible(removed) so we can hint it!
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled == true)
                {
                    //Avoid null reference
                    GameObject pooledObject = HintObjectPooler.instance.GetPooledObject();
                    if (pooledObject == null)
                    {
                        return;
                    }

                    hints.hintOn = true;
                    // The hint marker is placed on the object's position and rotation, at z 20.
                    pooledObject.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20);
                    pooledObject.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    pooledObject.SetActive(true);


                    if (pooledObject.activeInHierarchy)
                    {
                        // The button stays disabled while the hint is visible, so a second hint
                        // cannot be bought until DisableHintAfterSeconds or DisableHint runs.
                        DisableBtnHint();
                    }

                    // Only one object is hinted per purchase.
                    break;

                }
            }

        }

        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
        }

    }


    //Disables hint

    public void DisableHint()
    {

        // Restores the same defaults as Awake, hides every object tagged Hint and re-enables the
        // button whatever the coin balance.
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

    //Checking coins so if user has enough coins
    //for the price of a hint
    //btnHint becomes enabled

    private void CheckCoinsForHint()
    {
        // The button is only ever enabled here; with too few coins it keeps its current state.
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


    //Shows the menu offering a video for coins
    void BuyCoins()
    {
        try
        {
            // Pauses in the same way as PauseGame, but shows the video offer; Unity errors raised
            // on the way are caught and logged.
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

    /// <summary>
    /// Both modes re-activate the board that BuyCoins hid, and start their timer again.
    /// </summary>
    public void VideoForCoinsYes()
    {
        // Play resumes in the same call as the ad request, with the flags, board and timer
        // restored straight away.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 7)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }

        else if (GeneralSettings.currentLevel == 8)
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
        // Same resume path as VideoForCoinsYes, without the ad request.
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 7)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }

        else if (GeneralSettings.currentLevel == 8)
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

    // Perform raycast from Vector3 param and
    // return name of collided Object
    public string RaycastFunct2D(Vector3 v)
    {
        // v is a screen position converted to world space; a ray with zero direction hits the 2D
        // collider lying at that point. Returns the hit object's name, or an empty string when
        // nothing is there.
        Vector2 myVector2 = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(myVector2, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
}
