/*
 * Runs one hidden-object round for levels 3 and 4. Awake resets state and hides the menus, and
 * StartGame shows the play screen after a short delay and starts a count-up clock on level 3 or a
 * 30-second countdown on level 4. Update then drives the hint timers and the wrong-answer penalty
 * while Variables.startGame is true. Each correct find goes through ChangeObjectInList, which
 * refills a list slot from hiddenObjectsDictionary and enables the next object's collider, while
 * AddScore and FillCombo raise the score multiplier. Pause, the penalty menu and the coin-video
 * menu all clear Variables.startGame and stop every coroutine, so each way back into play must set
 * the flag again and start a new timer coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GameControllerLevelThree : MonoBehaviour
{
    /// <summary>
    /// Holder groups for scene references; their fields are read and written directly throughout
    /// this class.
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
    /// Seconds counted up by Playtimer on level 3. It is not reset on resume, so the clock
    /// continues where it stopped.
    /// </summary>
    private int playTime;
    /// <summary>
    /// minutes and seconds only hold the last values drawn into timeText.
    /// </summary>
    private int minutes;
    private int seconds;
    public Text timeText;

    private GameObject item1, item2, item3, item4;
    private Text item1text, item2text, item3text, item4text;

    /// <summary>
    /// Running score; AddScore copies it into GeneralSettings.pointsSum after every change.
    /// </summary>
    [HideInInspector]
    public int pointsSum = 0;

    /// <summary>
    /// FillCombo only advances the multiplier while this is above zero; Awake zeroes it.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects = 0;

    /// <summary>
    /// The key selects the scene object in EnableCollider; the value is the text shown in a list
    /// slot. The entry returned by First() is treated as the next object and is removed once its
    /// collider is on.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;

    /// <summary>
    /// Delay in seconds before StartGame shows the play screen; Awake sets 1.25.
    /// </summary>
    [HideInInspector]
    public float startGameTime;

    /// <summary>
    /// Seconds left in the window during which wrong answers accumulate; WrongAnswer sets it to 2
    /// and Update counts it down.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers;

    private bool isWrongAnswer = false;

    /// <summary>
    /// Wrong answers inside the current window; reaching five triggers the penalty pause.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers = 0;

    /// <summary>
    /// Seconds left on the level-4 countdown; Awake sets 30 and CountdownTimer lowers it by one per
    /// second.
    /// </summary>
    private int timeInt;
    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }


    /// <summary>
    /// ChangeFontForRussian swaps Text components between these two fonts; currentUsedFont records
    /// which one is in use.
    /// </summary>
    public Font normalFont;
    public Font russianFont;
    public Font currentUsedFont;

    void Awake()
    {
        // PlayerPrefs.Save writes the level to disk immediately instead of waiting for the
        // application to quit.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();

        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);

        startGameTime = 1.25f;

        // The chained assignment zeroes the local score, the shared score and the found-object
        // gate in one step.
        pointsSum = GeneralSettings.pointsSum = numberOfHiddenObjects = 0;

        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

        numberOfWrongAnswers = 0;
        // Hashes are precomputed so the animators can be driven by state ID; the strings must
        // match the layer and state names in the animator controllers.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
        timeInt = 30;

        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");


        // Registers the five menus with MenuManager and hides each one, so only the board is
        // visible during the start delay.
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

        // Pause and the coin menu deactivate the board, so it is switched back on here before the
        // round starts.
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }

        // Enables the hint button only if the player has enough coins; otherwise the button keeps
        // its current state.
        CheckCoinsForHint();
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        ChangeFontForRussian();
        // The remaining round setup runs inside this coroutine once startGameTime has passed.
        StartCoroutine(StartGame(startGameTime));
    }

    /// <summary>
    /// Swaps fonts on every Text, including inactive ones, because Resources.FindObjectsOfTypeAll
    /// also returns objects that are not active. The currentUsedFont check makes a repeat call do
    /// nothing when the font already matches the stored language. Only texts using the other font
    /// of the pair are touched, so a text with any third font is left alone.
    /// </summary>
    public void ChangeFontForRussian()
    {
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            Text[] allTexts = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text t in allTexts)
            {
                if (t.font == normalFont)
                {
                    t.font = russianFont;
                }
            }
        }

        // The second branch undoes the swap whenever the stored language is anything other than
        // "_rus".
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] allTexts = Resources.FindObjectsOfTypeAll<Text>();

            foreach (Text t in allTexts)
            {
                if (t.font == russianFont)
                {
                    t.font = normalFont;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per round after the delay: it shows the play menu, sets startGame, clears the
    /// combo bar and the clocks, and starts the timer for the level. Levels other than 3 and 4 get
    /// no timer.
    /// </summary>
    IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);

        menuManager.ShowMenu(menus.gamePlayMenu);
        Variables.startGame = true;

        // Clearing the bar and every flag starts each round at 1x.
        combos.comboFull.fillAmount = 0;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        // Clocks start from zero each round; the resume paths skip this step and keep counting.
        playTime = 0;
        seconds = 0;
        minutes = 0;

        if (GeneralSettings.currentLevel == 3)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            // Shows 00:30 at once instead of waiting a second for the first tick; the literal 30
            // matches the start value Awake gives timeInt.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// While play is on, this runs the hint timers and the wrong-answer window every frame. Escape
    /// is checked even when paused, so it can also resume play.
    /// </summary>
    void Update()
    {
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            // The window only counts down after a wrong answer. When it runs out, the count is
            // cleared, so five wrong answers trigger the penalty only if each comes less than 2
            // seconds after the previous one.
            if (isWrongAnswer)
            {
                timerForWrongAnswers -= Time.deltaTime;
            }

            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            // The check runs after the window update, so a count cleared in this frame cannot
            // trigger the penalty.
            PauseGameOnFiveWrongAnswers();
        }

        PauseGameOnBackspace();
    }

    void PauseGameOnBackspace()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape pauses while playing and resumes while paused, the coin-video menu included,
            // as BuyCoins sets pauseOn too.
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

    /// <summary>
    /// Counts up while startGame stays true, ticking once per second. Example: playTime 125 draws
    /// 02:05. Minutes wrap after 59, so 3600 seconds shows 00:00.
    /// </summary>
    IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);

            playTime++;
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Each second lowers timeInt and redraws it; for example 30 becomes 29 and shows 00:29. The
    /// clock sound plays on ticks where timeInt starts at 5 down to 1, which covers the last five
    /// seconds. Once timeInt is 0, the loop keeps running while play is on, redrawing 00:00 and
    /// replaying the end sounds every second.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);

            if (timeInt > 0)
            {
                if (timeInt <= 5 && timeInt > 0)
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
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }
        }
    }

    /// <summary>
    /// Drives the idle nudge on the hint button. While no hint is showing and coins cover one,
    /// hintInactivityTime counts down from 10; once it drops below zero, the button animation and
    /// sound play and the timer restarts at 10. While a hint is showing, or the player cannot
    /// afford one, the timer is held at 10. FillCombo also resets it, so each correct find delays
    /// the nudge.
    /// </summary>
    void HintBtnInactivity()
    {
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
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10f;
        }
    }

    /// <summary>
    /// A shown hint stays up for hintDisableTime (1.5 seconds). Then every object tagged "Hint" is
    /// hidden, both timers are restored, and the button is re-enabled if coins still cover another
    /// hint.
    /// </summary>
    void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0)
            {
                // This sits inside the hintOn branch, so the toggle always sets hintOn to false.
                hints.hintOn = !hints.hintOn;

                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;

                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Waits until the animator's current state on layer 0 reaches normalizedTime 1, the end of one
    /// play-through, before hiding the board and switching to menu music. The check runs after the
    /// first yield, so at least one frame passes first.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

        games.game1.SetActive(false);

        // This stops every coroutine on this component, including the running clock and this
        // coroutine itself. Resuming therefore has to start a fresh timer coroutine.
        StopAllCoroutines();

        // Combo and hint are cleared on pause, so returning to play starts at 1x with the hint
        // button enabled.
        ResetCombo();
        DisableHint();

        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// Shows the pause menu and clears startGame so Update and the timers stop acting;
    /// WaitForAnimation hides the board once the menu animation ends.
    /// </summary>
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        BannerAndInterstital.Instance.ShowBanner();
    }

    /// <summary>
    /// StopAllCoroutines cancels any WaitForAnimation still in progress, so it cannot hide the
    /// board after this method turns it back on. Play and the timer resume only once both pause
    /// menus have closed.
    /// </summary>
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

    /// <summary>
    /// Polls every frame until neither the pause menu nor the penalty menu is active. The timer
    /// then restarts from the kept playTime or timeInt rather than from zero.
    /// </summary>
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.currentLevel == 3)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// Finds the first of the four list slots whose text equals value and refills it. If no slot
    /// matches, nothing changes and no dictionary entry is consumed.
    /// </summary>
    public void ChangeObjectInList(string key, string value)
    {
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

    /// <summary>
    /// Reads First() before EnableCollider removes that entry, so the slot gets the text of the
    /// same entry whose collider is turned on. Swapping the two calls would show one entry and
    /// enable another. With an empty dictionary, the slot is cleared and plays the disappear
    /// animation.
    /// </summary>
    void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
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

    /// <summary>
    /// Turns on the Collider2D of the scene object mapped to the first dictionary key, then removes
    /// that entry. A key with no matching case is still removed, without enabling anything. An
    /// empty dictionary does nothing. GameObject.Find returns only active objects, so each Object_N
    /// must be active when its turn comes.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Rake":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Nest":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Goblet":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Clock":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Golden Frame":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Star":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Tulip":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Hibiscus Flower":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Gramophone":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Carnation":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Teddy Bears":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Chocolate Strawberries":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Parrot":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Globe":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Pears":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Banana":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Ice Cream":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Axe":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Mushroom":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Red Bell Pepper":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Frog":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Present":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Grapes":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Apple":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Jam Jar":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Hamburger":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Pigeon":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Pomegranate":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Vase":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Butterfly":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Clay Pot":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Kiwi":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Spoon":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Orange":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Seashell":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Pea Pod":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Angel":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Crown":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Compass":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Red Rose":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Truck":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Padlock":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;

                case "Ribbon":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;
            }

            // First() still names the entry just handled, because nothing changed the dictionary
            // since the switch read it.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);

        }
    }

    /// <summary>
    /// Applies the multiplier of the first set flag, checked in order from 2x to 6x, and falls back
    /// to 1x. Example: pointsPerObject 10 with combo3x adds 30. FillCombo clears the lower flags
    /// when it sets a higher one.
    /// </summary>
    public void AddScore(int pointsPerObject)
    {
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

    /// <summary>
    /// Steps the multiplier up one level per correct find and refills the bar to 1. An empty bar
    /// starts at 2x. A later find steps up only once the bar has drained below 1, so a find while
    /// the bar is still exactly 1 changes nothing. Example: at 0 it becomes 2x; at 0.7 with 2x it
    /// becomes 3x; at 6x it stays 6x and refills.
    /// </summary>
    public void FillCombo()
    {
        if (numberOfHiddenObjects > 0)
        {
            if (combos.comboFull.fillAmount == 0f)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }

        // The sound and the idle-timer reset happen even when numberOfHiddenObjects is zero.
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10f;
    }

    /// <summary>
    /// Drains the bar by one third per second of deltaTime, so a full bar empties in about three
    /// seconds when this is called every frame. At or below zero, all multiplier flags clear. Each
    /// branch also clears the flags below the active one.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 0.333333333f * Time.deltaTime;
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

    /// <summary>
    /// Opens or extends a 2-second window and counts the miss, then places a pooled marker at the
    /// clicked point. If the pool returns nothing, the method stops there: the sound, combo reset
    /// and hint reset are skipped, but the miss still counts.
    /// </summary>
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        timerForWrongAnswers = 2;

        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 rayOrigin = ray.origin;

        GameObject pooledWrongAnsw = WrongAnswerObjectPooler.instance.GetPooledObject();

        if (pooledWrongAnsw == null) return;

        // z is fixed at 20, while x and y come from the ray origin under the mouse.
        pooledWrongAnsw.transform.position = new Vector3(rayOrigin.x, rayOrigin.y, 20);
        pooledWrongAnsw.transform.rotation = transform.rotation;
        pooledWrongAnsw.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();

        ResetCombo();
        DisableHint();
    }

    /// <summary>
    /// Clears the count and the window and hides every active object tagged "WrongAnswer". When the
    /// count is already zero, it does nothing and any markers stay as they are.
    /// </summary>
    public void ResetWrongAnswers()
    {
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

    /// <summary>
    /// On the fifth miss in one window, clears the window first so the next frame does not trigger
    /// again. It then pauses and replaces the pause menu with the penalty menu.
    /// SendMessage("Start") calls that script's Start method again each time the penalty shows.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;

            // PauseGame shows the pause menu and starts WaitForAnimation on its animator; the menu
            // is hidden right afterwards so only the penalty menu remains.
            PauseGame();

            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }

            menuManager.ShowMenu(menus.penaltyPauseMenu);
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    /// <summary>
    /// Spends coinsForHint and saves the new balance before highlighting; with too few coins it
    /// opens the coin-video menu instead. The combo reset and click sound happen even when a hint
    /// is already showing, so pressing the button always drops the multiplier.
    /// </summary>
    public void Hint()
    {
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins = GeneralSettings.coins - GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();

                // Playing with normalizedTime 0 restarts the animation even if the animator is
                // already in that state.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);

                HintTheObject();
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

    /// <summary>
    /// Marks the first child of "HiddenObjects", in hierarchy order, whose Collider2D is enabled;
    /// every child needs a Collider2D for this check. If the pool is empty, the method returns
    /// before setting hintOn, and the button stays interactable.
    /// </summary>
    void HintTheObject()
    {
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");

        if (hiddenObjects != null)
        {
            int childs = hiddenObjects.transform.childCount;

            for (int i = 0; i < childs; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    GameObject pooledHint = HintObjectPooler.instance.GetPooledObject();

                    if (pooledHint == null) return;

                    hints.hintOn = true;

                    pooledHint.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20);
                    pooledHint.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    pooledHint.SetActive(true);

                    if (pooledHint.activeInHierarchy)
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

    /// <summary>
    /// Hides all hint markers at once and resets both hint timers. Unlike CheckCoinsForHint, it
    /// re-enables the button regardless of coins.
    /// </summary>
    public void DisableHint()
    {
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

    /// <summary>
    /// This never disables the button; with too few coins, the button keeps its current state.
    /// </summary>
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

    /// <summary>
    /// Stops play the same way a pause does but shows the coin-video menu. StopAllCoroutines also
    /// ends the running timer, so either answer to the menu must start a new one.
    /// </summary>
    void BuyCoins()
    {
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
        catch (UnityException exception)
        {
            Debug.LogError("ex.Message: " + exception.Message);
        }
    }

    public void VideoForCoinsYes()
    {
        // Play resumes in this same call, and the timer coroutine restarts from the kept playTime
        // or timeInt.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        Variables.startGame = true;
        Variables.pauseOn = false;
        // Both modes re-activate the board that BuyCoins hid.
        if (GeneralSettings.currentLevel == 3)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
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

    /// <summary>
    /// Same resume path as VideoForCoinsYes, without the ad request.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.currentLevel == 3)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 4)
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

    /// <summary>
    /// Converts the screen point v to world space, and a zero-direction 2D raycast then returns the
    /// collider under it. Disabled colliders are not hit, so a hidden object's name can only come
    /// back after EnableCollider turns it on. Returns an empty string when nothing is hit.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        Vector2 mouseInWorldCoords = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(mouseInWorldCoords, Vector2.zero);

        if (hit.collider != null)
        {
            return hit.transform.name;
        }

        return string.Empty;
    }
}
