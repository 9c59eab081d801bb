/*
 * Runs one hidden-object level. Awake saves progress, resets score, hint and wrong-answer state,
 * hides the menus, and starts StartGame after a 1.25 s delay. StartGame shows the gameplay menu,
 * sets Variables.startGame, and starts a count-up timer on level 0 or a 30-second countdown on
 * level 1. While that flag is set, Update runs the hint timers, the two-second wrong-answer window
 * and the five-miss penalty. A found object frees its list slot, which is refilled from
 * hiddenObjectsDictionary while the matching scene collider is switched on. Pausing, the penalty
 * and the coins-video flow all clear the flag and stop coroutines, and resuming starts the right
 * timer again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each method reads the grouped references and menuManager directly, so all of them must be
/// assigned in the Inspector before Awake runs.
/// </summary>
public class GameControllerLevelSix : MonoBehaviour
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
    /// Seconds counted since StartGame. Only Playtimer advances it, and minutes and seconds are
    /// derived from it on each tick.
    /// </summary>
    private int playTime;

    /// <summary>
    /// Display parts shared by both timers. The expired branch of CountdownTimer reuses whatever
    /// minutes value was last computed.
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

    /// <summary>
    /// Running score. AddScore copies it to GeneralSettings.world2PointsSum after every change.
    /// </summary>
    [HideInInspector]
    public int pointsSum;

    /// <summary>
    /// Set to 0 in Awake. FillCombo only advances the combo while this is above zero.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects;

    /// <summary>
    /// Objects still to be revealed. The key selects a scene collider in EnableCollider and the
    /// value is the text shown in a list slot. First() is the next entry taken, so the reveal order
    /// follows the dictionary's enumeration order.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;

    /// <summary>
    /// Delay in seconds that Awake passes to StartGame before play begins.
    /// </summary>
    [HideInInspector]
    public float startGameTime;

    //Wrong answers variables
    [HideInInspector]
    public float timerForWrongAnswers;

    /// <summary>
    /// Gates the countdown of timerForWrongAnswers. Update clears it once the window runs out.
    /// </summary>
    private bool isWrongAnswer;

    /// <summary>
    /// Misses inside one chain of windows. Each miss restarts the 2 s window, so five misses with
    /// gaps under 2 s trigger the penalty pause, while one 2 s gap drops the count back to 0.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers;

    /// <summary>
    /// Seconds left on the level-1 countdown, set to 30 in Awake. Neither StartGame nor a resume
    /// resets it, so a resumed countdown carries on from the stored value.
    /// </summary>
    private int timeInt;

    /// <summary>
    /// Gives other components read and write access to the countdown value.
    /// </summary>
    public int TimeInt
    {
        get { return timeInt; }
        set { timeInt = value; }
    }

    //Russian fonts
    public Font normalFont;
    /// <summary>
    /// currentUsedFont records which of the two fonts is applied, so ChangeFontForRussian swaps
    /// fonts only when the language actually changes.
    /// </summary>
    public Font russianFont;
    public Font currentUsedFont;

    private void Awake()
    {
        // Stores the current level and world so they persist beyond this scene.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        PlayerPrefs.Save();

        // Indexes world2GameNumberInLevel by the current level, so that array must be longer than
        // the level number.
        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);

        startGameTime = 1.25f;
        numberOfHiddenObjects = 0;
        // The chained assignment clears both the local score and the shared copy.
        pointsSum = GeneralSettings.world2PointsSum = 0;

        // Empties all four list slots. They are filled later as objects are revealed.
        items.item1text.text = items.item2text.text =
            items.item3text.text = items.item4text.text = string.Empty;

        timerForWrongAnswers = 0f;
        numberOfWrongAnswers = 0;

        // Stores the hash of the full state path so the bingo animator state can be compared by
        // number.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        timeInt = 30;

        //hints
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;

        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        //Pause disable at the begginning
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

        // Makes sure the play field is active when the level loads.
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }

        // Only switches the hint button on when coins suffice. It never switches it off here.
        CheckCoinsForHint();

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

        //Change font for russian text
        ChangeFontForRussian();

        // The coroutine waits startGameTime seconds before play is unlocked.
        StartCoroutine(StartGame(startGameTime));
    }

    //Change font for russian text
    public void ChangeFontForRussian()
    {
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            Text[] allText = Resources.FindObjectsOfTypeAll<Text>();
            foreach (Text textComp in allText)
            {
                if (textComp.font == normalFont)
                {
                    textComp.font = russianFont;
                }
            }
        }
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] allText = Resources.FindObjectsOfTypeAll<Text>();
            foreach (Text textComp in allText)
            {
                if (textComp.font == russianFont)
                {
                    textComp.font = normalFont;
                }
            }
        }
    }


    /// <summary>
    /// Starts play after the delay by resetting the combo and clock, then choosing a timer by
    /// level. Levels other than 0 and 1 get no timer.
    /// </summary>
    private IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);

        menuManager.ShowMenu(menus.gamePlayMenu);

        Variables.startGame = true;

        combos.comboFull.fillAmount = 0f;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        playTime = 0;

        //Timer
        seconds = 0;
        minutes = 0;

        if (GeneralSettings.world2CurrentLevel == 0)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 1)
        {
            // Shows 00:30 before the first tick, matching the initial timeInt.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);

            StartCoroutine(CountdownTimer());
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // The hint and wrong-answer timers only advance while play is running, so they freeze
        // during any pause.
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            if (isWrongAnswer)
            {
                timerForWrongAnswers -= Time.deltaTime;
            }

            //Reset the wrong answers if 2 sec without any action
            if (timerForWrongAnswers <= 0f)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }

            // Checked every frame after the window logic, so a count reaching five is acted on in
            // the same frame.
            PauseGameOnFiveWrongAnswers();
        }

        // Kept outside the startGame check so the key can also resume from a pause.
        PauseGameOnBackspace();
    }

    private void PauseGameOnBackspace()
    {
        // Escape, which Unity also reports for the Android back button, pauses while playing and
        // resumes while paused. When neither flag is set, such as during the start delay, it does
        // nothing.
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

    /// <summary>
    /// Ticks once per second and exits after the wait that follows startGame going false. Example:
    /// playTime 125 gives seconds 5 and minutes 2, shown as 02:05. Minutes wrap at 60.
    /// </summary>
    private IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);

            playTime++;

            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;

            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    //Countdown timer
    private IEnumerator CountdownTimer()
    {
        // Each second while time remains, the clock sound plays first when timeInt is 5 to 1, then
        // timeInt is decremented and shown. Example: 30 becomes 29 and shows 00:29. At 0 the
        // display is rewritten as minutes:00, and the end sounds play on each further second for
        // as long as startGame stays true.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1f);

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
    /// With coins available and no hint showing, the inactivity time counts down. The frame after
    /// it drops below zero, the button animation and sound play and it restarts at 10 s. While a
    /// hint shows or coins are short, it is held at 10 s.
    /// </summary>
    private void HintBtnInactivity()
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
        else if(hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10f;
        }
    }

    /// <summary>
    /// Hides the hint after hintDisableTime seconds. hintOn is flipped to false and the active
    /// "Hint"-tagged markers are deactivated. Both timers are then restored, and the button comes
    /// back only if coins still cover another hint.
    /// </summary>
    private void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0)
            {
                hints.hintOn = !hints.hintOn;

                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;

                //Enable the hint btn if we have enough coins
                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Polls every frame until layer 0's current state has completed one full pass, with
    /// normalizedTime at 1. It then tears play down. PauseGame starts it on the pause menu's
    /// animator.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);               //wait for animation to end

        games.game1.SetActive(false);
        // Stops every coroutine on this component, including a running timer and this coroutine
        // itself, so the steps after it still run in this frame.
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// The flags change immediately, so Update logic stops at once and the timer loop exits after
    /// its current wait. The play field is hidden later by WaitForAnimation.
    /// </summary>
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        //Banner ads
        BannerAndInterstital.Instance.ShowBanner();
    }

    /// <summary>
    /// StopAllCoroutines cancels a still-running WaitForAnimation, so it cannot hide the play field
    /// after the resume. Play flags are only restored once the pause menus have closed.
    /// </summary>
    public void ResumeGame()
    {
        //Banner ads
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
    /// Yields until both the pause menu and the penalty menu are inactive. Only then are the flags
    /// restored and the level's timer started again, with the countdown continuing from timeInt.
    /// </summary>
    private IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.world2CurrentLevel == 0)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 1)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    /// <summary>
    /// Finds the slot whose displayed text equals value, checking slots 1 to 4 in order, so only
    /// the first match is refilled. If no slot matches, nothing changes and no collider is enabled.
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
    /// A non-empty queue fills the slot with the next object's text and plays the show animation.
    /// An empty queue clears the slot and plays the disappear animation. EnableCollider then takes
    /// the same first entry, so the shown text and the enabled collider belong to one object.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            //Put the next hidden object in the freed slot
            itemText.text = hiddenObjectsDictionary.First().Value;
            //Animes
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsAnimation");
        }
        else
        {
            // No objects remain to reveal, so the slot stays empty.
            itemText.text = string.Empty;
            //Animes
            itemAnimationHolder.GetComponent<Animation>().Play("ItemsDisapearAnimation");
        }

        // Must come after the text is read, because EnableCollider removes the entry that First()
        // returned.
        EnableCollider();
    }

    /// <summary>
    /// Maps the first queued key to the scene object Object_1 to Object_42 and enables its
    /// Collider2D, which makes that object hittable by RaycastFunct2D. GameObject.Find only finds
    /// active objects by exact name. An empty dictionary does nothing.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Giraffe":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Raven":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fan":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Harp":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Buddha":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hand Fan":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Trophy":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Nest":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Tulip":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Guitar":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Truck":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Clipboard":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bottle":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pink Flower":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bananas":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cash Register":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Penguin":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mushroom":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pigeon":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pineapple":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Croissant":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Scroll":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lizard":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Soft Pretzel":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Peaches":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lipstick":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Twine":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Wrench":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Dragon":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Butterfly":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Daisy":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pear":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ladle":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bottle of Wine":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mask":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Shaving Brush":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Red Rose":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Glass":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Laboratory Flask":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
            }

            // Removes the first entry whether or not its key matched a case, so an unknown key is
            // consumed without enabling anything.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    //Add score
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

        GeneralSettings.world2PointsSum = pointsSum;
    }

    /// <summary>
    /// Each correct find steps the combo while numberOfHiddenObjects is above zero. An empty bar
    /// becomes full at 2x, and a partly drained bar refills and moves the set flag up one step,
    /// held at 6x. A bar still exactly full changes nothing. The sound and inactivity reset happen
    /// in every case.
    /// </summary>
    public void FillCombo()
    {
        if (numberOfHiddenObjects > 0)
        {
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }

        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10f;
    }

    /// <summary>
    /// Drains the bar by one third per second of deltaTime, so a full bar empties in 3 s of calls
    /// at one call per frame. Each branch clears the lower flags so only the active multiplier
    /// stays set. Example: full at 4x with no find for 3 s reaches 0, all flags clear, and scoring
    /// returns to 1x.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x =
                    combos.combo3x =
                        combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;

            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x =
                    combos.combo3x =
                        combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x =
                combos.combo3x = false;

            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x =
                    combos.combo3x =
                        combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x =
                combos.combo4x = false;

            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x =
                    combos.combo3x =
                        combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x =
                combos.combo4x = combos.combo5x = false;

            combos.comboFull.fillAmount -= (1f / 3f) * Time.deltaTime;

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x =
                    combos.combo3x =
                        combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }

    //Wrong answer
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        timerForWrongAnswers = 2f;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }

        // The ray origin gives the world x and y of the click for placing the marker.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 origin = ray.origin;

        //Get the wrong answer prefab
        GameObject wrongAnswerPrefab = WrongAnswerObjectPooler.instance.GetPooledObject();
        // With no pooled marker available, the method returns before the sound, the combo reset
        // and the hint reset.
        if (wrongAnswerPrefab == null)
        {
            return;
        }
        // z is fixed at 20 so the marker is placed at a set depth.
        wrongAnswerPrefab.transform.position = new Vector3(origin.x, origin.y, 20f);
        wrongAnswerPrefab.transform.rotation = transform.rotation;
        wrongAnswerPrefab.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();

        ResetCombo();

        DisableHint();
    }

    /// <summary>
    /// Only acts when misses are counted. It clears the window and hides every active
    /// "WrongAnswer"-tagged marker.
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
    /// Counters are cleared first so the penalty fires once per five misses. PauseGame opens the
    /// normal pause menu, which is then hidden and replaced by the penalty menu. SendMessage
    /// re-invokes that menu script's Start.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;

            PauseGame();

            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }
            
            //Show penalty pause menu
            menuManager.ShowMenu(menus.penaltyPauseMenu);
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    //Combo
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    //Hint
    public void Hint()
    {
        if (!hints.hintOn)
        {
            //Check if we have the coins for hint
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                //Take coins and save the coins
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();

                //Play coins animation
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0);

                HintTheObject();
            }
            else
            {
                Debug.LogWarning("coins<: ");
                //Buy coins
                BuyCoins();
            }
        }

        ResetCombo();

        SoundManager.Instance.SoundClickPlay();
    }

    /// <summary>
    /// Scans the children of "HiddenObjects" in order and marks the first one whose collider is
    /// enabled, which is an object currently clickable. If the parent is missing or the pool is
    /// empty, no marker appears and hintOn stays false.
    /// </summary>
    private void HintTheObject()
    {
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");

        if (hiddenObjects != null)
        {
            int numberOfChildObjects = hiddenObjects.transform.childCount;

            for (int i = 0; i < numberOfChildObjects; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    //Get the hint prefab
                    GameObject hintPrefab = HintObjectPooler.instance.GetPooledObject();
                    if (hintPrefab == null)
                    {
                        return;
                    }
                    hints.hintOn = true;

                    // The marker takes the object's x and y at the fixed depth of 20.
                    hintPrefab.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);

                    hintPrefab.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;

                    hintPrefab.SetActive(true);

                    // The button is disabled only once the marker is actually active in the
                    // hierarchy.
                    if (hintPrefab.activeInHierarchy)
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
    /// Clears hint state, restores both timers and hides active markers. It re-enables the button
    /// without checking coins, unlike CheckCoinsForHint.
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
    /// Enabling only. A short balance leaves the button's current state unchanged.
    /// </summary>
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

    //Buy coins

    private void BuyCoins()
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
        catch (UnityException ex)
        {
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }

    /// <summary>
    /// Requests the rewarded ad, then resumes play the same way VideoForCoinsNo does. timeInt is
    /// not reset, so the countdown continues from its stored value.
    /// </summary>
    public void VideoForCoinsYes()
    {
        // The timer is restarted here because BuyCoins stopped the running one.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        //Game state
        Variables.startGame = true;
        Variables.pauseOn = false;

        //Start what is left of the play
        if (GeneralSettings.world2CurrentLevel == 0)
        {
            // Both modes re-enable the play field, which BuyCoins hid.
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 1)
        {
            games.game1.SetActive(true);
            StartCoroutine(CountdownTimer());
        }

        //Sounds
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();

        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /// <summary>
    /// Resumes without the ad. Flags are restored, the play field is shown, and the level's timer
    /// restarts.
    /// </summary>
    public void VideoForCoinsNo()
    {
        //Game state
        Variables.startGame = true;
        Variables.pauseOn = false;

        //Start what is left of the play
        if (GeneralSettings.world2CurrentLevel == 0)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 1)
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
    /// Converts a screen point to world space and casts a zero-length ray, which tests only that
    /// point. It returns the hit object's name, or an empty string when nothing is hit. Disabled
    /// colliders are never hit, so only objects whose colliders have been enabled can be found.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(v);

        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
}
