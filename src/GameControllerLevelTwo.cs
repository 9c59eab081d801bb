/*
 * Runs a hidden-object round. Awake resets score, hint and combo state and hides every menu, and
 * after a short delay StartGame shows the play menu and starts a count-up timer on level 1 or a
 * 30-second countdown on level 2. While Variables.startGame is true, Update drives the hint-button
 * nudge, the hint display timeout and the wrong-answer window, which forces a penalty pause after
 * five quick misses. A found object is reported through ChangeObjectInList, which refills its list
 * slot from hiddenObjectsDictionary and enables the next object's collider so RaycastFunct2D can
 * hit it. Pause, penalty and coins-for-video menus clear startGame, and each resume path restarts
 * the level's timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelTwo : MonoBehaviour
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
    /// playTime counts whole seconds on the level-1 count-up timer. minutes and seconds are split
    /// from it, or from timeInt on level 2, only to format timeText.
    /// </summary>
    private int playTime;
    private int minutes;
    private int seconds;

    public Text timeText;
    private GameObject item1, item2, item3, item4;
    private Text item1text, item2text, item3text, item4text;

    [HideInInspector]
    public int pointsSum, numberOfHiddenObjects;
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    [HideInInspector]
    public float startGameTime, timerForWrongAnswers;
    private bool isWrongAnswer;
    [HideInInspector]
    public int numberOfWrongAnswers;
    /// <summary>
    /// Seconds left on the level-2 countdown, set to 30 in Awake. Pausing keeps the value, so a
    /// resumed countdown continues from where it stopped.
    /// </summary>
    private int  timeInt;

    public Font normalFont;
    public Font russianFont;
    /// <summary>
    /// Records which of the two fonts has been applied to the Text objects, so ChangeFontForRussian
    /// swaps only when the chosen language and the applied font disagree.
    /// </summary>
    public Font currentUsedFont;


    /// <summary>
    /// Public access to the countdown value; a new value is what the next CountdownTimer tick
    /// counts down from.
    /// </summary>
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
    void Awake()
    {
        print("GeneralSettings.currentLevel: " + GeneralSettings.currentLevel);
        // Stores the current level in PlayerPrefs so it persists across sessions.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();
        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);
    
        // Delay in seconds before StartGame shows the play menu and starts the timer.
        startGameTime = 1.25f;
        // Score is cleared both here and in GeneralSettings.pointsSum, which AddScore keeps
        // mirrored.
        numberOfHiddenObjects = pointsSum = GeneralSettings.pointsSum = 0;
        items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;
        numberOfWrongAnswers = 0;
        // Animator state hashes are computed once so later Play calls can pass ints instead of
        // state paths.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");
        timeInt = 30;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10f;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // The array lists the five menus handed to menuManager, and each is then hidden, so
        // nothing covers the scene during the startGameTime delay.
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

        // Enables the hint button only if coins already cover a hint.
        CheckCoinsForHint();
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        ChangeFontForRussian();
        // Runs last so every reset above is in place before play starts 1.25 seconds later.
        StartCoroutine(StartGame(startGameTime));
    }

    public void ChangeFontForRussian()
    {
        // Swaps only when the language is "_rus" and the Russian font is not applied yet. The
        // currentUsedFont check keeps repeated calls from rescanning every Text.
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;

            // FindObjectsOfTypeAll also returns Text components on inactive objects, so hidden
            // menus get the new font before they are shown. Only texts using normalFont are
            // changed, and texts with any other font keep theirs.
            Text[] allTextObjects = Resources.FindObjectsOfTypeAll<Text>();
            foreach (var textObject in allTextObjects)
            {
                if (textObject.font == normalFont)
                {
                    textObject.font = russianFont;
                }
            }
        }

        // The reverse swap, for any other language once the Russian font has been applied.
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] allTextObjects = Resources.FindObjectsOfTypeAll<Text>();
            foreach (var textObject in allTextObjects)
            {
                if (textObject.font == russianFont)
                {
                    textObject.font = normalFont;
                }
            }
        }
    }

    IEnumerator StartGame(float startGameTime)
    {
        yield return new WaitForSeconds(startGameTime);
        menuManager.ShowMenu(menus.gamePlayMenu);
        Variables.startGame = true;
        // Combo state is cleared at each start so no multiplier carries over.
        combos.comboFull.fillAmount = 0;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        playTime = 0;
        seconds = 0;
        minutes = 0;

        // Only levels 1 and 2 get a timer; for any other level number, timeText is left untouched.
        if (GeneralSettings.currentLevel == 1)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 2)
        {
            // Shows 00:30 at once, because CountdownTimer waits a full second before its first
            // update. timeInt is not reset here; its 30 comes from Awake.
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Everything in this block runs only during play, so pause and menu states freeze the hint
        // and wrong-answer timers.
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();
            if (isWrongAnswer)
            {
                timerForWrongAnswers -= Time.deltaTime;
            }
            // When the window runs out the miss count resets, and WrongAnswer restarts the window
            // at 2 on every miss. So five misses count only if each comes less than 2 seconds
            // after the one before. Example: misses at 0, 1.5, 3, 4.5 and 6 seconds reach 5, while
            // a 2.5-second gap drops the count back to 0.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }
            // Runs after the window reset, so an expired window clears the count before it is
            // compared with 5.
            PauseGameOnFiveWrongAnswers();
        }
        // Sits outside the startGame check so Escape can also resume from a paused state.
        PauseGameOnBackspace();
    }

    void PauseGameOnBackspace()
    {
        // Reacts to Escape, which Unity also reports for the Android back button. It pauses during
        // play. Otherwise, when pauseOn is set, it resumes, and that includes the penalty menu and
        // the coins menu, since both leave pauseOn true.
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

    /*COUNTTIMER*/
    IEnumerator Playtimer()
    {
        // After a pause clears startGame, the loop ends at its next check. Resume paths start a
        // fresh loop that carries on from the stored playTime.
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime = playTime + 1;
            // Example: playTime 125 gives seconds 5 and minutes 2, shown as 02:05; minutes wrap
            // back to 00 after 59:59.
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
            timeText.text = String.Format("{0:00}:{1:00}", minutes, seconds);
        }
    }

    /// <summary>
    /// Ticks once per second while the game runs. Starting at 30, the first tick shows 00:29. The
    /// clock sound plays on the ticks that start from 5 through 1, so it plays five times. Once timeInt
    /// is 0, every further second rewrites 00:00 and replays the end sound until the game stops.
    /// </summary>
    IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            if (timeInt > 0)
            {
                if (timeInt<=5 &&timeInt>0)
                {
                    SoundManager.Instance.ClockPlay();
                }
                timeInt = timeInt - 1;
                seconds = timeInt % 60;
                minutes = (timeInt / 60) % 60;
                timeText.text = String.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                timeText.text = string.Format("{0:00}:{1:00}", minutes, timeInt);
                SoundManager.Instance.ClockPlayStop();
                SoundManager.Instance.ClockEndPlay();
            }

        }
    }
    /*COUNTTIMER*/

    private void HintBtnInactivity()
    {
        // While the hint is off and affordable, counts down the 10-second idle budget. It keeps
        // counting until the value drops below zero, so the nudge fires on the first frame after
        // that.
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            // Nudges the player with the button animation and a sound, then restarts the 10-second
            // wait, so the nudge repeats about every 10 seconds of idle play.
            hints.buttonHintAnimHolder.GetComponent<Animation>().Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10f;
        }
        else if (hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            // While a hint shows or coins fall short, the idle timer is held at 10, so the nudge
            // cannot fire right after the hint ends or coins are gained.
            hints.hintInactivityTime = 10f;
        }
    }

    private void DisableHintAfterSeconds()
    {
        if (hints.hintOn)
        {
            // A shown hint stays up for hintDisableTime, 1.5 seconds from Awake or the last reset.
            hints.hintDisableTime -= Time.deltaTime;
            if (hints.hintDisableTime <= 0)
            {
                // hintOn is true inside this branch, so the toggle sets it to false.
                hints.hintOn = !hints.hintOn;
                // Hides every active object tagged Hint, then resets both timers to their starting
                // values. The button comes back only if coins still cover another hint.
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
    /// Polls once per frame until layer 0 of the given animator has played through once
    /// (normalizedTime reaches 1). It then tears play down: hides game1, stops every coroutine on
    /// this component, including the running timer, clears combo and hint, and swaps to menu music.
    /// ResumeGame stops this coroutine if it is still waiting, so a quick resume does not hide
    /// game1 afterwards.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        do
        {
            yield return null;
        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);

        games.game1.SetActive(false);
        StopAllCoroutines();
        ResetCombo();
        DisableHint();
        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    // PRESS PAUSE
    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        // Clearing startGame halts the play logic in Update; pauseOn lets the Escape handler tell
        // a pause apart from other stopped states.
        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));
        BannerAndInterstital.Instance.ShowBanner();
    }

    // PRESS RESUME
    public void ResumeGame()
    {
        BannerAndInterstital.Instance.HideBanner();
        menuManager.ShowMenu(menus.gamePlayMenu);
        // Stops any WaitForAnimation still pending from PauseGame, and any timer loop, before
        // WaitForPauseMenuToClose starts a new timer, so the old and new timers do not both tick.
        StopAllCoroutines();
        StartCoroutine(WaitForPauseMenuToClose());
        // game1 comes back at once, while the play flags wait until the menus have closed.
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
        // Polls each frame until both the pause and the penalty menu are inactive. Only then does
        // play resume and the level's timer restart, continuing from the stored playTime or
        // timeInt.
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.currentLevel == 1)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 2)
        {
            StartCoroutine(CountdownTimer());
        }
    }

    public void ChangeObjectInList(string key, string value)
    {
        // Slots are checked in order 1 to 4, and only the first slot whose shown text equals value
        // is refilled. If no slot matches, nothing changes: the colliders and the dictionary stay
        // as they are.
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

    void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        // Puts the next entry's name into the freed slot with the item animation; once the
        // dictionary is empty, it clears the slot with the disappear animation instead.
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

        // EnableCollider reads the same first entry that was just displayed, because the
        // dictionary does not change between the two reads, and then removes it. So the name in
        // the slot and the object that becomes hittable always match.
        EnableCollider();
    }

    public void EnableCollider()
    {

        // Turns on the Collider2D of the scene object paired with the first key, which makes it
        // hittable by RaycastFunct2D and visible to the scan in HintTheObject. GameObject.Find
        // returns only active objects, so each Object_N must be active when its key comes up.
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Keys map one-to-one onto the scene names Object_1 to Object_46. A key with no case
            // enables nothing, but its entry is still removed below.
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Piano":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Red Rose":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chamomile":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Fish":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Typewriter":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bell":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Horse":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Angel":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sailing Ship":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Anchor":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pharaoh":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bowling Pin":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Globe":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Salami":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Starfish":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Beer":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Alarm Clock":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Babushka Doll":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Letter":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mace":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pineapple":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Seashell":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Grasshopper":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sculpture":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Paintbrush":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Scissors":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Wrench":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Heel Shoe":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lemons":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Snake":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Spider":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Cherries":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chess Set":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Wine Glass":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Juice":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Banana":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ice Cream":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Drum":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Dog":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pumpkin":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mushrooms":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Guitar":
                    GameObject.Find("Object_43").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Candle":
                    GameObject.Find("Object_44").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Turtle":
                    GameObject.Find("Object_45").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Grapes":
                    GameObject.Find("Object_46").GetComponent<Collider2D>().enabled = true;
                    break;
            }

            // Removing the entry advances the queue, so the next call works on the following
            // entry.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    public void AddScore(int pointsPerObject)
    {
        // Only the first set flag counts, checked from 2x up to 6x; with none set, the base value
        // is added. Example: pointsPerObject 10 with combo3x set adds 30.
        if (combos.combo2x)
        {
            pointsSum = pointsSum + 2 * pointsPerObject;
        }
        else if (combos.combo3x)
        {
            pointsSum = pointsSum + 3 * pointsPerObject;
        }
        else if (combos.combo4x)
        {
            pointsSum = pointsSum + 4 * pointsPerObject;
        }
        else if (combos.combo5x)
        {
            pointsSum = pointsSum + 5 * pointsPerObject;
        }
        else if (combos.combo6x)
        {
            pointsSum = pointsSum + 6 * pointsPerObject;
        }
        else
        {
            pointsSum = pointsSum + 1 * pointsPerObject;
        }
        // Mirrored into GeneralSettings so the score is readable outside this component.
        GeneralSettings.pointsSum = pointsSum;
    }

    public void FillCombo()
    {
        // The combo steps only when numberOfHiddenObjects is above zero, but the correct sound
        // plays in every case.
        if (numberOfHiddenObjects > 0)
        {
            // A find with an empty bar fills it and starts 2x. Each later find while the bar has
            // drained below 1 refills it and moves up one step, from 2x through 6x. A find while
            // the bar is still exactly full changes nothing, and at 6x the bar is only refilled.
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();
    }

    public void ComboByTime()
    {
        // Uses Time.deltaTime, so when called once per frame it drains the bar by one third per
        // second and a full bar empties in 3 seconds. At 60 frames per second that is about 0.0056
        // per frame. At zero, all multipliers clear, and each branch clears the lower flags so
        // only the highest stays set.
        if (combos.combo2x)
        {
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - 1f / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - 1f / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - 1f / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - 1f / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - 1f / 3f * Time.deltaTime;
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
        // Opens or restarts the 2-second window that Update counts down, and counts this miss
        // toward the five that trigger the penalty pause.
        isWrongAnswer = true;
        timerForWrongAnswers = 2;
        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }

        Ray ray;
        // The ray origin is the mouse position in world space; only its x and y are used, with z
        // set to 20 for the marker.
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 pos = ray.origin;
       
        GameObject minus = WrongAnswerObjectPooler.instance.GetPooledObject();
        // With no free pooled marker the method returns here. The sound, combo reset and hint
        // removal below are then skipped for that miss, though the miss itself is already counted.
        if (minus == null)
        {
            return;
        }
        minus.transform.position = new Vector3(pos.x, pos.y, 20);
        minus.transform.rotation = transform.rotation;
        minus.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();
        // A miss ends the current combo and removes any shown hint.
        ResetCombo();
        DisableHint();
    }

    public void ResetWrongAnswers()
    {
        // Acts only when misses are pending: it clears the count and window and hides every active
        // object tagged WrongAnswer.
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
            // Clearing the miss state first stops the penalty from firing again as soon as play
            // resumes.
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            // PauseGame does the shared pause work, including the WaitForAnimation teardown on the
            // pause menu's animator. The plain pause menu is then swapped for the penalty menu.
            PauseGame();
            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);
            }
            menuManager.ShowMenu(menus.penaltyPauseMenu);
            // SendMessage calls the penalty menu script's Start method again, rerunning its setup
            // each time the penalty is shown.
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
        // Acts only while no hint is shown. It either spends coinsForHint and saves the balance to
        // PlayerPrefs before the hint appears, or opens the coins-for-video menu when coins fall
        // short. Example: 50 coins and a cost of 20 leave 30 saved.
        if (!hints.hintOn)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;
                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                // Restarts the lost-coins animation from its first frame.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);
                HintTheObject();
            }
            else
            {
                Debug.LogWarning("coins<: ");
                BuyCoins();
            }
        }
        // Any press ends the current combo, even when a hint is already showing.
        ResetCombo();
        SoundManager.Instance.SoundClickPlay();
    }

    void HintTheObject()
    {
        // Scans the children of HiddenObjects in order and marks the first one whose collider is
        // enabled, one hint per call. Every child is expected to carry a Collider2D.
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");

        if (hiddenObjects != null)
        {
            for (int i = 0, length = hiddenObjects.transform.childCount; i < length; i++)
            {
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    GameObject hintDefault = HintObjectPooler.instance.GetPooledObject();
                    // An empty pool makes the method return before hintOn is set, so no display
                    // timer starts.
                    if (hintDefault == null)
                    {
                        return;
                    }

                    hints.hintOn = true;
                    hintDefault.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20);
                    hintDefault.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                    hintDefault.SetActive(true);
                    // The button stays disabled until DisableHintAfterSeconds or DisableHint turns
                    // it back on.
                    if (hintDefault.activeInHierarchy)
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

    public void DisableHint()
    {
        // Restores the hint values Awake sets and hides every active Hint object. Unlike
        // CheckCoinsForHint, it re-enables the button without checking coins.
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
        // Only ever enables the button; with too few coins, the current interactable state is left
        // as it is.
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
    /// Pauses play behind the coins-for-video menu. StopAllCoroutines ends the running timer loop.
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
            // The same teardown as WaitForAnimation, done at once rather than after a menu
            // animation.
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
        // Calls the ad method, then resumes play straight away; nothing here waits for the video
        // or changes coins.
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
        Variables.startGame = true;
        Variables.pauseOn = false;
        games.game1.SetActive(true);

        // Restarts the level's timer, continuing from the stored playTime or timeInt. BuyCoins,
        // which opens this menu, stopped all coroutines beforehand.
        if (GeneralSettings.currentLevel == 1)
        {
            switch (GeneralSettings.gameNumberInLevel[1])
            {
                case 1:
                    if (!games.game1.activeSelf)
                    {
                        games.game1.SetActive(true);
                    }
                    break;
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 2)
        {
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
        // The same resume as VideoForCoinsYes without the ad call; no hint is given and coins stay
        // unchanged.
        Variables.startGame = true;
        Variables.pauseOn = false;
        games.game1.SetActive(true);

        if (GeneralSettings.currentLevel == 1)
        {
            switch (GeneralSettings.gameNumberInLevel[1])
            {
                case 1:
                    if (!games.game1.activeSelf)
                    {
                        games.game1.SetActive(true);
                    }
                    break;
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.currentLevel == 2)
        {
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
        // Converts the screen point to world space and casts a zero-length ray, which reports the
        // 2D collider lying under that point. Disabled colliders are not hit, so hidden objects
        // whose colliders are still off are passed over. Returns the hit object's name, or an
        // empty string on a miss.
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(v);
        RaycastHit2D hit = Physics2D.Raycast(worldPoint, Vector2.zero);

        if (hit.collider != null)
        {
            return hit.transform.name;
        }
        else
        {
            return string.Empty;
        }
    }
}
