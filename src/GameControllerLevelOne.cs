/*
 * Runs one hidden-object round. Awake resets score, hint timers and menus, and after a 1.25-second
 * delay StartGame opens play and starts the one-second Playtimer. While Variables.startGame is
 * true, Update draws the clock, runs the hint nudge and hint display countdowns, expires the
 * two-second wrong-answer window and pauses with a penalty menu after five quick misses.
 * ChangeObjectInList refills a list slot from the first hiddenObjectsDictionary entry.
 * EnableCollider then makes that object's Collider2D reachable for RaycastFunct2D and
 * HintTheObject and removes the entry. Pause, the coin menu and resume each toggle
 * Variables.startGame and Variables.pauseOn and restart coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameControllerLevelOne : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned groups of scene references. The L7 group types are also used by
    /// GameControllerLevelSeven, so both controllers drive the same kind of slots, combo bar and
    /// menus.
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
    /// Whole seconds elapsed since StartGame, advanced by Playtimer; minutes and seconds are
    /// derived from it and TimeStart renders them each frame.
    /// </summary>
    int playTime = 0;
    int minutes;
    int seconds;
    public Text timeText;

    GameObject item1, item2, item3, item4;
    Text item1text, item2text, item3text, item4text;
    /// <summary>
    /// Running score for this round; AddScore copies every change into GeneralSettings.pointsSum.
    /// </summary>
    [HideInInspector]
    public int pointsSum = 0;
    /// <summary>
    /// FillCombo advances the multiplier only while this is above zero; Awake resets it to 0.
    /// </summary>
    [HideInInspector]
    public int numberOfHiddenObjects = 0;
    /// <summary>
    /// Key is the object name that EnableCollider maps to a scene object, value is the label shown
    /// in an item slot. It is not created in this class, so it must be assigned before
    /// ChangeObjectInList or EnableCollider runs.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, string> hiddenObjectsDictionary;
    /// <summary>
    /// Delay in seconds between Awake and the moment StartGame enables play.
    /// </summary>
    [HideInInspector]
    public float startGameTime;
    /// <summary>
    /// Seconds left in the wrong-answer window; WrongAnswer sets it to 2 and Update counts it down
    /// only while isWrongAnswer is set.
    /// </summary>
    [HideInInspector]
    public float timerForWrongAnswers = 0;
    bool isWrongAnswer = false;
    /// <summary>
    /// Misses counted inside the current window. Update zeroes it once the window runs out, so it
    /// reaches 5 only if each miss comes within 2 seconds of the one before.
    /// </summary>
    [HideInInspector]
    public int numberOfWrongAnswers = 0;

    /// <summary>
    /// Fonts swapped by ChangeFontForRussian; currentUsedFont records which one is applied so the
    /// search over all Text objects runs only when the language changes.
    /// </summary>
    public Font normalFont;
    public Font russianFont;
    public Font currentUsedFont;

    // Use this for initialization

    void Awake()
    {
        // Saves the current level index to PlayerPrefs at once.
        PlayerPrefs.SetInt("level", GeneralSettings.currentLevel);
        PlayerPrefs.Save();

        print("game in level " + GeneralSettings.currentLevel + ": " + GeneralSettings.gameNumberInLevel[GeneralSettings.currentLevel]);
        startGameTime = 1.25f;
        // The chained assignment zeroes the local counters and the shared GeneralSettings score
        // together.
        numberOfHiddenObjects = pointsSum = GeneralSettings.pointsSum = 0;
        // All four list slots start empty; SetAndRemoveText fills them from
        // hiddenObjectsDictionary.
        items.item1text.text = items.item4text.text = items.item3text.text = items.item2text.text = string.Empty;
        numberOfWrongAnswers = 0;

        // Hashes of full state paths ("Base Layer.<state>"); Hint plays lostCoinsState by this
        // hash.
        bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

        // A shown hint stays up for 1.5 seconds, and the hint button is nudged after 10 seconds
        // without a hint.
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10;
        hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

        // The five menus are stored in menuManager.disabledObjects and each is passed to
        // DisableObject; StartGame later shows gamePlayMenu through ShowMenu.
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

        games.game1.SetActive(true);
        // Enables the hint button when coins cover a hint; CheckCoinsForHint never disables it, so
        // with too few coins the button keeps its scene state.
        CheckCoinsForHint();

        // Switches from menu music to gameplay music for the round.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

        // Fonts are set before play starts; StartGame then waits startGameTime seconds before
        // enabling input.
        ChangeFontForRussian();
        StartCoroutine(StartGame(startGameTime));
    }

    public void ChangeFontForRussian()
    {
        Debug.Log("inchangeruss! ");

        // The language comes from the "choosenLanguage" PlayerPrefs string. "_rus" selects
        // russianFont; any other value, including an unset key that reads as empty, selects
        // normalFont.
        if (PlayerPrefs.GetString("choosenLanguage") == ("_rus"))
        {
            // currentUsedFont guards the search, so repeated calls with the same language do no
            // work.
            if (currentUsedFont != russianFont)
            {
                currentUsedFont = russianFont;
                // Resources.FindObjectsOfTypeAll also returns inactive objects, so hidden menus
                // switch too. Only Text using exactly normalFont is changed, which leaves texts
                // with other fonts alone.
                Text[] allText = Resources.FindObjectsOfTypeAll<Text>();
                foreach (Text text in allText)
                {
                    if (text.font == normalFont)
                    {
                        text.font = russianFont;
                    }
                }
            }
        }
        if (PlayerPrefs.GetString("choosenLanguage") != ("_rus"))
        {
            // Reverts only if the Russian font was applied earlier; texts using russianFont go
            // back to normalFont.
            if (currentUsedFont == russianFont)
            {
                currentUsedFont = normalFont;
                Text[] allText = Resources.FindObjectsOfTypeAll<Text>();
                foreach (Text text in allText)
                {
                    if (text.font == russianFont)
                    {
                        text.font = normalFont;
                    }
                }
            }
        }
    }

    IEnumerator StartGame(float startGameTime)
    {
        // WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is lowered.
        yield return new WaitForSeconds(startGameTime);
        menuManager.ShowMenu(menus.gamePlayMenu);
        // Setting startGame lets Update process timers and input, and lets Playtimer keep looping.
        Variables.startGame = true;
        // The round starts with an empty combo bar and a 1x multiplier.
        combos.comboFull.fillAmount = 0;
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        playTime = 0;
        seconds = 0;
        minutes = 0;
        // Playtimer exits on its own once startGame is false, so each resume has to start a
        // new one.
        StartCoroutine(Playtimer());
    }

    void Update()
    {
        // All of this block stops while paused or in the coin menu, because PauseGame and BuyCoins
        // clear startGame.
        if (Variables.startGame == true)
        {
            TimeStart();
            HintBtnInactivity();
            DisableHintAfterSeconds();

            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;
            // This is also true on every frame with no recent miss, since the timer rests at 0,
            // which keeps the count at 0 until a miss sets a new window. Example: misses at 0 s
            // and 1.5 s give a count of 2; at 3.5 s the window expires and the count resets, so a
            // miss at 4 s counts as 1.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;
                isWrongAnswer = false;
            }


            // Runs every frame of play, so a count of 5 triggers the penalty pause on the next
            // Update.
            PauseGameOnFiveWrongAnswers();
        }


        // Kept outside the startGame check so Escape can also resume from a pause.
        PauseGameOnBackspace();
    }

    void PauseGameOnBackspace()
    {
        // GetKeyUp fires once per release, so holding Escape does not toggle back and forth.
        // BuyCoins also sets pauseOn, so Escape in the coin menu runs ResumeGame.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Variables.startGame == true)
            {
                PauseGame();
            }
            else if (Variables.pauseOn == true)
            {
                ResumeGame();
            }
        }
    }

    void TimeStart()
    {
        // Two-digit fields: minutes 1 and seconds 5 render as 01:05.
        string time = string.Format("{0:00}:{1:00}", minutes, seconds);
        timeText.text = time;
    }

    void HintBtnInactivity()
    {
        // Counts 10 seconds down while no hint is showing and coins cover one. The test is >= 0,
        // so the value first has to drop below zero. On the next frame the second branch plays the
        // button animation and sound and restarts the 10 seconds.
        if (hints.hintInactivityTime >= 0 && hints.hintOn == false && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.hintInactivityTime -= Time.deltaTime;
        }
        else if (hints.hintOn == false && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            hints.buttonHintAnimHolder.GetComponent<Animation>().Play();
            SoundManager.Instance.SoundHintInactivity();
            hints.hintInactivityTime = 10;
        }
        else if (hints.hintOn == true || GeneralSettings.coins < GeneralSettings.coinsForHint)
        {
            // A hint is showing or the balance is short, so the countdown is held at 10 and the
            // next nudge waits a full period.
            hints.hintInactivityTime = 10;
        }
    }

    void DisableHintAfterSeconds()
    {
        // A shown hint stays for hintDisableTime of play time; the countdown stops during pauses
        // because it runs from Update.
        if (hints.hintOn == true)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0)
            {
                // hintOn is true inside this branch, so the toggle turns it off.
                hints.hintOn = !hints.hintOn;
                // FindGameObjectsWithTag returns only active objects, which are the hint markers
                // that are showing.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");
                for (int i = 0; i < hintsArray.Length; i++)
                {
                    hintsArray[i].SetActive(false);
                }

                hints.hintInactivityTime = 10;
                hints.hintDisableTime = 1.5f;
                // Unlike DisableHint, this re-enables the button only if coins still cover a hint.
                CheckCoinsForHint();
            }
        }
    }

    /// <summary>
    /// Started by PauseGame with the pause menu's Animator. It yields before reading the state,
    /// then polls each frame until normalizedTime on layer 0 reaches 1, which means the current
    /// state has played once through.
    /// </summary>
    public IEnumerator WaitForAnimation(Animator animator)
    {
        AnimatorStateInfo animStateInfo;

        do
        {
            yield return null;
            animStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        } while (animStateInfo.normalizedTime < 1.0f);

        // The board is hidden and every coroutine on this component, Playtimer included, is
        // stopped only after the menu animation has finished.
        games.game1.SetActive(false);
        StopAllCoroutines();
        ResetCombo();
        // Clearing the combo and the hint means that after a resume play continues at 1x with no
        // hint showing.
        DisableHint();

        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    public void PauseGame()
    {
        menuManager.ShowMenu(menus.pauseMenu);
        // Clearing startGame freezes Update's timers and ends Playtimer at its next check; pauseOn
        // lets Escape resume.
        Variables.startGame = false;
        Variables.pauseOn = true;
        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        BannerAndInterstital.Instance.ShowBanner();
    }

    public void ResumeGame()
    {
        BannerAndInterstital.Instance.HideBanner();

        menuManager.ShowMenu(menus.gamePlayMenu);
        // Stops a WaitForAnimation that may still be waiting after a quick pause, so it cannot
        // hide game1 or switch the music after this resume.
        StopAllCoroutines();
        // startGame is not restored here; WaitForPauseMenuToClose does that once the pause menus
        // have closed.
        StartCoroutine(WaitForPauseMenuToClose());

        // Reactivates the board that WaitForAnimation or BuyCoins may have hidden.
        if (games.game1.activeSelf == false)
        {
            games.game1.SetActive(true);
        }

        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }

    IEnumerator WaitForPauseMenuToClose()
    {
        // Polls once per frame and ends only when neither the pause menu nor the penalty menu is
        // active.
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        // Playtimer is restarted here only when GeneralSettings.currentLevel is 0. On any other
        // level play resumes without it and playTime stays where it stopped.
        if (GeneralSettings.currentLevel == 0)
        {
            StartCoroutine(Playtimer());
        }
    }

    public IEnumerator Playtimer()
    {
        // startGame is tested only before each one-second wait, so the loop ends at the first test
        // after the flag clears.
        while (Variables.startGame == true)
        {
            yield return new WaitForSeconds(1);
            // Example: playTime 3725 gives seconds 3725 % 60 = 5 and minutes 62 % 60 = 2, so the
            // clock shows 02:05 and wraps every hour.
            playTime = playTime + 1;
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;
        }
    }

    /// <summary>
    /// Refills the first of the four slots, checked in order 1 to 4, whose label equals value. If
    /// no slot matches, nothing changes and the dictionary is not advanced.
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
    /// Fills the freed slot with the first remaining dictionary value and plays its appear
    /// animation, or empties the slot with the disappear animation when no entries remain.
    /// EnableCollider runs last and reads the same first entry, so the label shown and the collider
    /// enabled belong to one object before that entry is removed.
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
    /// Makes the first remaining entry findable. Its key selects a scene object Object_N whose
    /// Collider2D is enabled, so RaycastFunct2D can hit it and HintTheObject can target it.
    /// Example: key "Camel" enables Object_3. A key missing from the switch enables nothing but is
    /// still removed. GameObject.Find returns only active objects, so each mapped Object_N must
    /// exist and be active.
    /// </summary>
    public void EnableCollider()
    {
        if (hiddenObjectsDictionary.Count > 0)
        {
            switch (hiddenObjectsDictionary.First().Key)
            {
                case "Locomotive":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true; break;
                case "Sleigh":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true; break;
                case "Camel":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true; break;
                case "Lamp":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true; break;
                case "Suitcase":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true; break;
                case "Buddha":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true; break;
                case "Gramophone":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true; break;
                case "Vase":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true; break;
                case "Rolling Pin":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true; break;
                case "Vanilla Flower":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true; break;
                case "Pitcher":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true; break;
                case "Angel":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true; break;
                case "Sunflower":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true; break;
                case "Clock":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true; break;
                case "Bananas":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true; break;
                case "Butterfly":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true; break;
                case "Parrot":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true; break;
                case "Sailing Ship":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true; break;
                case "Tin Bucket":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true; break;
                case "Small Broom":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true; break;
                case "Nautilus":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true; break;
                case "Indian Drum":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true; break;
                case "Corn":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true; break;
                case "Heart":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true; break;
                case "Lemons":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true; break;
                case "Sneaker":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true; break;
                case "Fabergé Egg":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true; break;
                case "Apple":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true; break;
                case "Pigeon":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true; break;
                case "Ribbon":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true; break;
                case "Glove":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true; break;
                case "Watermelon":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true; break;
                case "Fork":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true; break;
                case "Pineapple":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true; break;
                case "Hunting Knife":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true; break;
                case "Sword":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true; break;
                case "Orange Pepper":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true; break;
                case "Cherries":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true; break;
                case "Grapes":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true; break;
                case "Bird House":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true; break;
                case "Star":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true; break;
                case "Old Phone":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true; break;
            }
            // Removing the entry after the switch advances the list; with an empty dictionary the
            // method does nothing.
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }

    /// <summary>
    /// The multiplier comes from the first true flag, checked from 2x up, and is 1 when none is
    /// set. Example: 10 points under combo3x add 30. The total is copied to
    /// GeneralSettings.pointsSum after each call.
    /// </summary>
    public void AddScore(int pointsPerObject)
    {
        if (combos.combo2x == true)
        {
            pointsSum = pointsSum + (2 * pointsPerObject);
        }
        else if (combos.combo3x == true)
        {
            pointsSum = pointsSum + (3 * pointsPerObject);
        }
        else if (combos.combo4x == true)
        {
            pointsSum = pointsSum + (4 * pointsPerObject);
        }
        else if (combos.combo5x == true)
        {
            pointsSum = pointsSum + (5 * pointsPerObject);
        }
        else if (combos.combo6x == true)
        {
            pointsSum = pointsSum + (6 * pointsPerObject);
        }
        else
        {
            pointsSum = pointsSum + (1 * pointsPerObject);
        }
        GeneralSettings.pointsSum = pointsSum;
    }

    /// <summary>
    /// Raises the multiplier on each find while the bar is still draining. An empty bar starts 2x.
    /// A partly drained bar at kx moves to (k+1)x and refills, and 6x is the top. A bar still at
    /// exactly 1 matches no branch, so the multiplier stays. Example: if ComboByTime drains the bar
    /// to 0.83 between two finds 0.5 s apart, the multiplier goes 1x, 2x, then 3x.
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
        // The correct sound plays even when numberOfHiddenObjects is 0 and the combo is left
        // unchanged.
        SoundManager.Instance.SoundCorrectPlay();
    }

    /// <summary>
    /// Drains the bar by 1/3 per second while any multiplier is active, so a full bar empties in 3
    /// seconds, about 0.0056 per frame at 60 fps. Image.fillAmount is clamped to 0..1, so the bar
    /// stops at 0, and that clears every flag and returns to 1x. Each branch clears the lower flags
    /// so only the highest stays set. The rate depends on Time.deltaTime, so the method expects one
    /// call per frame.
    /// </summary>
    public void ComboByTime()
    {
        if (combos.combo2x == true)
        {
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - (1 / 3f * Time.deltaTime);
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x == true)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount -= 1 / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x == true)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount -= 1 / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount -= 1 / 3f * Time.deltaTime;
            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount -= 1 / 3f * Time.deltaTime;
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
    /// Records a miss, restarts the wrong-answer window and marks the tapped spot with a pooled
    /// object.
    /// </summary>
    public void WrongAnswer()
    {
        isWrongAnswer = true;
        // Each miss restarts the full 2 seconds, so the count lasts as long as misses keep coming
        // within that time.
        timerForWrongAnswers = 2f;
        if (timerForWrongAnswers >= 0)
            numberOfWrongAnswers++;

        // The marker goes to the x and y of the pointer ray's origin, at z 20, with this
        // controller's rotation.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Vector3 worldPos = ray.origin;
        GameObject wrong = WrongAnswerObjectPooler.instance.GetPooledObject();
        // With the pool exhausted the method returns here. The miss is still counted, but no sound
        // plays and the combo and hint are left unchanged.
        if (wrong == null)
        {
            return;
        }
        else
        {
            wrong.transform.position = new Vector3(worldPos.x, worldPos.y, 20);
            wrong.transform.rotation = transform.rotation;
            wrong.SetActive(true);
        }
        SoundManager.Instance.SoundWrongPlay();

        // A miss ends the combo streak and removes any hint being shown.
        ResetCombo();
        DisableHint();
    }

    /// <summary>
    /// Clears the count and window and hides every active marker tagged "WrongAnswer". It acts only
    /// while a miss is still counted; once Update has expired the window, the count is already 0
    /// and the call does nothing.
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
    /// Penalty pause. After clearing the counters it reuses PauseGame for the flags, banner and
    /// WaitForAnimation, then swaps the pause menu for the penalty menu. SendMessage("Start") calls
    /// Start again on the components of the penalty menu script's GameObject.
    /// WaitForPauseMenuToClose also watches penaltyPauseMenu, so play resumes only after that menu
    /// closes.
    /// </summary>
    public void PauseGameOnFiveWrongAnswers()
    {
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;
            PauseGame();
            if (menus.pauseMenu.activeSelf == true)
            {
                menus.pauseMenu.SetActive(false);
            }
            menuManager.ShowMenu(menus.penaltyPauseMenu);
            scripts.penaltyPauseMenuScript.SendMessage("Start");
        }
    }

    /// <summary>
    /// Back to 1x with an empty bar, so the next FillCombo starts at 2x.
    /// </summary>
    public void ResetCombo()
    {
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    /// <summary>
    /// Hint button handler. With no hint showing and enough coins, it spends coinsForHint, saves
    /// the balance, restarts the lost-coins animation and shows a hint. With too few coins it opens
    /// the coin menu through BuyCoins. In every case the combo resets and a click plays. Example:
    /// 25 coins and a cost of 10 leave 15 saved under "coins".
    /// </summary>
    public void Hint()
    {
        if (hints.hintOn == false)
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                GeneralSettings.coins -= GeneralSettings.coinsForHint;

                PlayerPrefs.SetInt("coins", GeneralSettings.coins);
                PlayerPrefs.Save();
                // Normalized time 0 restarts the lost-coins animation from its beginning on every
                // purchase.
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
    /// Targets the first child of HiddenObjects, in hierarchy order, whose Collider2D is enabled,
    /// which means an object EnableCollider has made findable. Every child needs a Collider2D. A
    /// pooled marker is placed on it at z 20, and hintOn starts the 1.5-second countdown in
    /// DisableHintAfterSeconds. With an empty pool nothing is shown and hintOn stays false.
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
                    GameObject hintObj = HintObjectPooler.instance.GetPooledObject();
                    if (hintObj == null)
                    {
                        return;
                    }
                    else
                    {
                        hints.hintOn = true;
                        hintObj.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x, hiddenObjects.transform.GetChild(i).transform.position.y, 20);
                        hintObj.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;
                        hintObj.SetActive(true);
                        // The button is disabled only if the marker is really active in the
                        // hierarchy, which also requires its parents to be active.
                        if (hintObj.activeInHierarchy)
                            DisableBtnHint();
                    }
                    // Only one object is hinted per call.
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
    /// Cancels a hint at once after a miss, a pause or opening the coin menu. It hides all active
    /// markers, resets both hint timers and re-enables the button without checking coins; Hint then
    /// sends a short balance to BuyCoins.
    /// </summary>
    public void DisableHint()
    {
        hints.hintOn = false;
        hints.hintDisableTime = 1.5f;
        hints.hintInactivityTime = 10;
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
    /// Only ever enables the button; a short balance leaves it as it is.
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
    /// Opens the coin video menu and pauses at once. It clears the flags, with pauseOn letting
    /// Escape resume, stops every coroutine including Playtimer, hides the board, resets combo and
    /// hint and switches to menu music. Only UnityException is caught and logged; other exceptions
    /// reach the caller.
    /// </summary>
    void BuyCoins()
    {
        try
        {
            menuManager.ShowMenu(menus.videoForCoinsMenu);
            Variables.startGame = false;
            Variables.pauseOn = true;
            StopAllCoroutines();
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

    /// <summary>
    /// Starts the rewarded video through BannerAndInterstital, then resumes straight away. It sets
    /// the flags, shows the board, starts a new Playtimer and shows the gameplay menu. playTime is
    /// not reset, so the clock continues from where it stopped.
    /// </summary>
    public void VideoForCoinsYes()
    {
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        Variables.startGame = true;
        Variables.pauseOn = false;
        games.game1.SetActive(true);
        StartCoroutine(Playtimer());
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /// <summary>
    /// Same resume path as VideoForCoinsYes, without starting the video.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;
        Variables.pauseOn = false;
        games.game1.SetActive(true);
        StartCoroutine(Playtimer());
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();
        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);
    }

    /// <summary>
    /// Returns the name of the transform hit at screen point v, or an empty string. A
    /// zero-direction Physics2D.Raycast reports a collider overlapping that point. Disabled
    /// colliders are not hit, so hidden objects that EnableCollider has not reached yet cannot be
    /// returned.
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
