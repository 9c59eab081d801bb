/*
 * Runs one hidden-object round: Awake resets score, counters, hint timers and menus, then
 * StartGame waits 1.25 s, sets Variables.startGame and starts a count-up timer on level 6 or a
 * 30-second countdown on level 7. While that flag is set, Update runs the hint-button and
 * hint-display timers and a two-second wrong-answer window whose fifth miss forces a penalty
 * pause. ItemsL9.DestroyObject handles each find through ChangeObjectInList, FillCombo and
 * AddScore, and hiddenObjectsDictionary feeds the four list slots and unlocks the next object's
 * collider. Pausing, the video-for-coins menu and WaitForAnimation stop the coroutines, and
 * resuming restarts the level's timer from the counters it kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GameControllerLevelNine : MonoBehaviour
{
    #region Public properties.
    /// <summary>
    /// Inspector-assigned groups of scene references. Awake and the other methods use them without
    /// null checks, so each must be set in the scene.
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
    /// Seconds counted by Playtimer in the count-up mode. minutes and seconds are derived from it,
    /// or from timeInt in the countdown, only to format timeText.
    /// </summary>
    int playTime = 0;
    int minutes = 0;
    int seconds = 0;

    public Text timeText;

    GameObject item1;
    GameObject item2;
    GameObject item3;
    GameObject item4;

    Text item1text;
    Text item2text;
    Text item3text;
    Text item4text;

    [HideInInspector]
    public int pointsSum;
    [HideInInspector]
    public int numberOfHiddenObjects;
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;

    [HideInInspector]
    public float startGameTime;

    /// <summary>
    /// Seconds left in the wrong-answer window. WrongAnswer sets it to 2, Update lowers it only
    /// while isWrongAnswer is set, and at 0 the miss count is cleared, so five misses must each
    /// come within 2 s of the one before.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers;
    bool isWrongAnswer;
    [HideInInspector]
    public int numberOfWrongAnswers;

    /// <summary>
    /// Seconds left in the level-7 countdown. It is set to 30 only in Awake and keeps its value
    /// across pauses, so a restarted CountdownTimer continues from it.
    /// </summary>
    int timeInt;

    /// <summary>
    /// ChangeFontForRussian swaps Text components between these two fonts and records the active
    /// one in currentUsedFont.
    /// </summary>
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

    #endregion

    #region Monobehaviour methods.
    void Awake()
    {
        // Stores the current level under "world2Level" and writes PlayerPrefs to disk at once.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.Save();

        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);

        startGameTime = 1.25f;

        timerForWrongAnswers = 0;
        numberOfWrongAnswers = 0;

        // The full path of the state is hashed once so ItemsL9 can restart the bingo animation
        // from frame 0 with Animator.Play.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        // The chained assignment zeroes the found counter, the local score and the shared score in
        // one statement.
        numberOfHiddenObjects = pointsSum = GeneralSettings.world2PointsSum = 0;
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

        // Countdown length in seconds. StartGame's first display shows the same 30 as a literal
        // rather than reading this field.
        timeInt = 30;

        // The hint marker stays visible 1.5 s, and the hint button pulses after 10 s without a
        // hint. DisableHint and DisableHintAfterSeconds restore these same values.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;

        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // MenuManager receives these five menus and each is then disabled, so only game1 is
        // visible until StartGame shows the gameplay menu.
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
        // game1 may have been hidden by a previous pause, the video menu or the round end.
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }
        // Only turns the button on when coins suffice; otherwise the button keeps the state it
        // already had.
        CheckCoinsForHint();
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        ChangeFontForRussian();

        // startGameTime is passed in, so the delay is 1.25 s.
        StartCoroutine(StartGame(startGameTime));
    }
    #endregion



    #region Public methods.
    /// <summary>
    /// Resources.FindObjectsOfTypeAll also returns inactive objects, so texts in hidden menus are
    /// switched too. Only texts using the other of the two fonts change, and the currentUsedFont
    /// check skips the scan when the right font is already active. At most one branch can run,
    /// because the two conditions exclude each other on the language string.
    /// </summary>
    public void ChangeFontForRussian()
    {
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            Text[] texts = Resources.FindObjectsOfTypeAll<Text>();
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i].font == normalFont)
                {
                    texts[i].font = russianFont;
                }
            }
        }
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] texts = Resources.FindObjectsOfTypeAll<Text>();
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i].font == russianFont)
                {
                    texts[i].font = normalFont;
                }
            }
        }
    }
    #endregion

    #region Coroutines.
    /// <summary>
    /// After the delay, the combo bar and every multiplier flag are cleared and the time counters
    /// are zeroed. Levels other than 6 and 7 get no timer at all.
    /// </summary>
    IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);

        menuManager.ShowMenu(menus.gamePlayMenu);

        Variables.startGame = true;

        combos.comboFull.fillAmount = 0;
        combos.combo2x = false;
        combos.combo3x = false;
        combos.combo4x = false;
        combos.combo5x = false;
        combos.combo6x = false;

        playTime = 0;
        seconds = 0;
        minutes = 0;

        if (GeneralSettings.world2CurrentLevel == 6)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            // minutes is 0 here, so the display starts at "00:30" before the first tick lowers it.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }
    #endregion

    #region Monobehaviour methods.
    /// <summary>
    /// Hint and wrong-answer timing run only while play is active, but the Escape check runs every
    /// frame so a paused game can be resumed.
    /// </summary>
    void Update()
    {
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();
            if (isWrongAnswer)
            {
                timerForWrongAnswers -= Time.deltaTime;
            }
            // This check comes before the five-miss test. WrongAnswer has just set the timer to 2
            // on a fifth miss, so the count survives long enough to trigger the penalty.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }
            PauseGameOnFiveWrongAnswers();
        }
        PauseGameOnBackspace();
    }
    #endregion

    #region Navigation methods.
    /// <summary>
    /// On Escape key release, pauses when play is active and resumes when paused. When both flags
    /// are false, as after the round ends, Escape does nothing.
    /// </summary>
    void PauseGameOnBackspace()
    {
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
    #endregion


    #region Coroutines.
    /// <summary>
    /// Counts up once per second for as long as Variables.startGame stays true. For example,
    /// playTime 125 gives seconds 5 and minutes 2, shown as "02:05". Minutes wrap at 60.
    /// </summary>
    IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1.0f);
            playTime++;

            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;

            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Counts timeInt down once per second. The clock sound plays on each tick that starts at 5
    /// through 1, so it plays five times. Reaching 0 does not end the round here. Instead, every
    /// later second rewrites "00:00" and plays the stop and end sounds again while play stays
    /// active.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1.0f);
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
    #endregion

    #region Hint methods.
    /// <summary>
    /// While no hint is showing and the player can afford one, 10 s are counted down per frame.
    /// Once the timer drops below 0, the button animation and sound play and the timer restarts at
    /// 10. When a hint is showing or coins are short, the timer is held at 10. FillCombo also
    /// resets it, so each find postpones the nudge.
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
            hints.hintInactivityTime = 10;
        }
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime = 10;
        }
    }

    /// <summary>
    /// A shown hint lasts until hintDisableTime runs out, 1.5 s after Hint. Then every active
    /// object tagged "Hint" is hidden, both timers are restored, and the button comes back only if
    /// coins still cover another hint.
    /// </summary>
    void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0)
            {
                hints.hintOn = !hints.hintOn;
                GameObject[] hint = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hint.Length; i++)
                {
                    hint[i].SetActive(false);
                }
                hints.hintInactivityTime = 10f;
                hints.hintDisableTime = 1.5f;
                CheckCoinsForHint();
            }
        }
    }
    #endregion

    #region Coroutines.
    /// <summary>
    /// Polls each frame until layer 0's current state has played through once, meaning
    /// normalizedTime is at least 1, then ends play. StopAllCoroutines here refers to this
    /// controller, so it ends the controller's timers even when ItemsL9 started this coroutine on
    /// its own component.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);

        games.game1.SetActive(false);
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }
    #endregion    

    #region Game methods.
    /// <summary>
    /// Clearing startGame stops Update's hint and wrong-answer timing, and the timer loops exit at
    /// their next check. WaitForAnimation later hides game1 once the pause menu's animation has
    /// finished.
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
    /// All coroutines are stopped before the wait starts. Otherwise a pending WaitForAnimation from
    /// PauseGame could hide game1 after resuming, and an old timer still inside its one-second wait
    /// would run alongside the new one and double-count.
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
    #endregion

    #region Coroutines.
    /// <summary>
    /// Waits until both the normal and the penalty pause menus are inactive, so resuming from
    /// either works. The restarted timer continues from playTime or timeInt, since neither is reset
    /// here.
    /// </summary>
    IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
        {
            StartCoroutine(CountdownTimer());
        }
    }
    #endregion  

    #region MenuButtonPress methods.

    /// <summary>
    /// value is the translated word of the found object. The first slot, checked in order 1 to 4,
    /// whose text equals it is refilled or blanked. If no slot matches, nothing changes and no new
    /// collider is enabled.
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
    /// The text is read from First() before EnableCollider removes that entry, so the shown word
    /// and the unlocked collider belong to the same object. With the dictionary empty, the slot is
    /// blanked and the disappear animation plays instead.
    /// </summary>
    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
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
    /// Maps the next entry's key to a scene object "Object_N" and enables its Collider2D, which
    /// makes that object hittable by RaycastFunct2D. GameObject.Find returns null for an inactive
    /// or missing object, and the following GetComponent call then throws.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Sailing Ship":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Book":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Palm Tree":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hat":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Christmas Ornament":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Penguin":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Parrot":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fish":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Microphone":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Necklace":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bananas":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pyramid":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Slice of Toast":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Peaches":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Guitar":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Grapes":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Tie":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mushrooms":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Corn":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Shoe":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lemon":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fried Egg":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pizza":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Hamburger":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Paintbrush":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fabergé Egg":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Key":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Flower":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Oranges":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Coffee Cup":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Scissors":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sausage":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Apple":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ladybug":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Coconut":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ice Cream":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chess Piece":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Duck Tape":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Watermelon":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Butterfly":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Teapot":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Clock":
                    GameObject.Find("Object_44").GetComponent<Collider2D>().enabled = true;
                    break;
                // An unknown key enables no collider, yet its entry is still removed below.
                default:
                    break;
            }
            // Nothing changed the dictionary since the switch, so First() here is the same entry
            // that was just handled.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    /// <summary>
    /// Only one multiplier applies, found by checking the flags from 2x up to 6x. For example, 10
    /// points under combo3x adds 30, and with no flag set it adds 10.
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
        GeneralSettings.world2PointsSum = pointsSum;
    }

    /// <summary>
    /// Each find after the first refills the bar to 1 and moves up one multiplier step, stopping at
    /// 6x. The steps above 2x need fillAmount below 1, so nothing advances while the bar is still
    /// full. For example, the second find with the bar at 0 sets 2x, and a third find with the bar
    /// at 0.5 sets 3x. The sound and the inactivity reset happen on every call.
    /// </summary>
    public void FillCombo()
    {
        if (numberOfHiddenObjects > 0)
        {
            if (combos.comboFull.fillAmount == 0f)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = false;
                combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = false;
                combos.combo4x = false;
                combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1f && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = false;
                combos.combo4x = false;
                combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();
        hints.hintInactivityTime = 10;
    }

    /// <summary>
    /// Drains the bar at one third per second, so a full bar lasts 3 s. Image.fillAmount is clamped
    /// to 0 through 1, so it reaches 0 exactly, and then every flag is cleared. Each branch also
    /// clears the lower flags, so only the highest active one stays set.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= (1.0f / 3.0f) * Time.deltaTime;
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
    /// Each miss restarts the 2 s window and adds one to the count. A marker from the pool is
    /// placed under the pointer. If the pool returns null, the method returns before the sound,
    /// combo reset and hint removal, though the miss has already been counted.
    /// </summary>
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        timerForWrongAnswers = 2.0f;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers += 1;
        }
        // The ray's origin gives the world x and y under the pointer. The marker's z is fixed at
        // 20.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 mp = ray.origin;

        GameObject obj = WrongAnswerObjectPooler.instance.GetPooledObject();
        if (obj == null)
        {
            return;
        }
        obj.transform.position = new Vector3(mp.x, mp.y, 20f);
        obj.transform.rotation = transform.rotation;
        obj.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();

        ResetCombo();
        DisableHint();
    }

    /// <summary>
    /// Does nothing when there are no misses. Otherwise clears the window and hides every active
    /// object tagged "WrongAnswer". ItemsL9 calls it when the round ends.
    /// </summary>
    public void ResetWrongAnswers()
    {
        if (numberOfWrongAnswers > 0)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0f;
            isWrongAnswer = false;

            GameObject[] wrong = GameObject.FindGameObjectsWithTag("WrongAnswer");
            if (wrong != null)
            {
                for (int i = 0; i < wrong.Length; i++)
                {
                    wrong[i].SetActive(false);
                }
            }
            else
            {
                Debug.LogWarning("wrongArray is null: " + wrong);
            }
        }
    }

    /// <summary>
    /// PauseGame shows the normal pause menu, which is then swapped for the penalty menu.
    /// SendMessage("Start") runs that menu script's Start again so it reinitializes each time.
    /// WaitForPauseMenuToClose also waits on this menu.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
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
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    /// <summary>
    /// An empty bar with every flag cleared is the state FillCombo treats as the start of a new
    /// combo.
    /// </summary>
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    /// <summary>
    /// With no hint showing, coins are deducted and saved at once, then a marker is placed.
    /// Otherwise the video-for-coins menu opens. The combo is reset in every case, even when a hint
    /// is already showing.
    /// </summary>
    public void Hint()
    {
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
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
    /// Marks the first child of "HiddenObjects", in child order, whose Collider2D is enabled.
    /// EnableCollider enables colliders only for listed objects, so this is a listed object. The
    /// button is disabled only when the placed marker is actually active in the hierarchy.
    /// </summary>
    void HintTheObject()
    {
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");
        if (hiddenObjects != null)
        {
            int numberOfChildObjects = hiddenObjects.transform.childCount;
            for (int i = 0; i < numberOfChildObjects; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    GameObject obj = HintObjectPooler.instance.GetPooledObject();

                    if (obj == null)
                    {
                        return;
                    }
                    hints.hintOn = true;
                    obj.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20f);
                    obj.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    obj.SetActive(true);

                    if (obj.activeInHierarchy)
                    {
                        DisableBtnHint();
                    }

                    return;
                }
            }
        }
        else
        {
            Debug.LogWarning("hiddenObjects is null: " + hiddenObjects);
        }
    }

    /// <summary>
    /// Clears the hint state, restores both timers, hides every active object tagged "Hint" and
    /// re-enables the button without checking coins.
    /// </summary>
    public void DisableHint()
    {
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;

        GameObject[] hint = GameObject.FindGameObjectsWithTag("Hint");
        if (hint != null)
        {
            for (int i = 0; i < hint.Length; i++)
            {
                hint[i].SetActive(false);
            }
            EnableBtnHint();
        }
        else
        {
            Debug.LogWarning("hintsArray is null: " + hint);
        }
    }

    /// <summary>
    /// Only enables the button and never disables it.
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
    /// Opens the rewarded-video menu and stops play. StopAllCoroutines ends the running timer at once;
    /// VideoForCoinsYes and VideoForCoinsNo start a new one.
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
        catch (UnityException ex)
        {
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }

    /// <summary>
    /// Calls the ad method, then resumes exactly as VideoForCoinsNo does. The timers continue from
    /// their kept counters because BuyCoins stopped them without resetting anything.
    /// </summary>
    public void VideoForCoinsYes()
    {
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        Variables.startGame = true;
        Variables.pauseOn = false;
        // Both modes show game1 again, which BuyCoins hid.
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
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
    /// Resumes play without the video. A level other than 6 or 7 gets no timer and game1 is not
    /// shown again.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;
        if (GeneralSettings.world2CurrentLevel == 6)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 7)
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
    /// Converts the screen point to world space, and a zero-length ray returns the collider at that
    /// point. Only enabled colliders are hit, so objects whose collider EnableCollider has not
    /// turned on return an empty string.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        Vector2 position = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(position, Vector2.zero);
        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        return string.Empty;
    }
    #endregion
}
