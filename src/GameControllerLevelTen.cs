/*
 * Runs one hidden-object level. Awake saves the current world and level, clears score, labels and
 * wrong-answer state, hides the registered menus, and after a 1.25 s delay StartGame sets the
 * shared Variables.startGame flag that gates Update. While that flag is set, Update drives the
 * hint timers and the wrong-answer window, and five wrong answers inside that window force a
 * penalty pause. Level value 8 runs a count-up clock and 9 a 30-second countdown; any other value
 * runs neither. Correct finds go through AddScore, FillCombo and ChangeObjectInList, which consume
 * hiddenObjectsDictionary one entry at a time. Pausing, the buy-coins menu and resuming all stop
 * every coroutine on this component, and resuming restarts the clock for the current level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameControllerLevelTen : MonoBehaviour
{

    /// <summary>
    /// These holders group the scene references and shared values (menus, hint settings, combo
    /// flags, item labels) that this class reads and writes directly; nothing here assigns the
    /// holders themselves, so they must be set on the component.
    /// </summary>
    public ScriptsL7        scripts;
    public ItemsL7          items;
    public CombosL7         combos;
    public GamesL7          games;
    public MenusL7          menus;
    public HintL7           hints;
    public BingoL7          bingos;
    public MenuManager      menuManager;

	/// <summary>
	/// playTime counts whole seconds for the level 8 count-up clock; minutes and seconds are only
	/// display parts, derived from playTime or from timeInt.
	/// </summary>
	private int 			playTime;
    private int 			minutes;
    private int 			seconds;

	/// <summary>
	/// Shows the clock as mm:ss for both timer modes.
	/// </summary>
	public Text 			timeText;

	[HideInInspector]
	public int              pointsSum                   = 0;
    [HideInInspector]
    public int              numberOfHiddenObjects       = 0;

    [HideInInspector]
	public Dictionary<string, string>   hiddenObjectsDictionary;
    [HideInInspector]
    public float            startGameTime;

    [HideInInspector]
    public float            timerForWrongAnswers        = 0;
    [HideInInspector]
    public bool             isWrongAnswer               = false;
    [HideInInspector]
    public int              numberOfWrongAnswers        = 0;

	private GameObject		item1;
	private GameObject 		item2;
	private GameObject 		item3;
	private GameObject 		item4;

    private Text 			item1text;
	private Text 			item2text;
	private Text 			item3text;
	private Text 			item4text;

    /// <summary>
    /// Seconds left in the level 9 countdown. Awake sets it to 30, and it is not reset on resume,
    /// so a restarted countdown continues from where it stopped.
    /// </summary>
    private int             timeInt;

    /// <summary>
    /// Lets other components read or change the seconds left in the countdown.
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

    /// <summary>
    /// ChangeFontForRussian swaps Text components between normalFont and russianFont.
    /// currentUsedFont records which of the two was last applied, so a swap runs only when the
    /// language and the applied font disagree.
    /// </summary>
    public Font             normalFont;
    public Font             russianFont;
    public Font             currentUsedFont;

    
    // Use this for initialization
    private void Awake()
    {

        // Writes the current world-2 level and world number to PlayerPrefs, and Save flushes them
        // right away.
        PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
        PlayerPrefs.SetInt("world", GeneralSettings.currentWorld);
        PlayerPrefs.Save();   

        // Indexes world2GameNumberInLevel with the current level, so the level must be a valid
        // index into that collection.
        print("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel[GeneralSettings.world2CurrentLevel]);

        startGameTime               = 1.25f;

        // The chained assignment sets all three to 0, including the global copy of the score.
        pointsSum                   = numberOfHiddenObjects = GeneralSettings.world2PointsSum = 0;

        // Empties the four item labels. ChangeObjectInList later matches found names against these
        // texts, so stale text would cause false matches.
        items.item1text.text = items.item4text.text = items.item3text.text = items.item2text.text = string.Empty;

        timerForWrongAnswers        = 0;
        numberOfWrongAnswers        = 0;

        //Bingo
        bingos.bingoStateHash =     Animator.StringToHash("Base Layer.Bingo2Animation");

        // The countdown starts from 30 s. StartGame writes "00:30" into the label directly rather
        // than formatting timeInt.
        timeInt = 30;

        //Hints
        hints.hintDisableTime       = 1.5f;
        hints.hintInactivityTime    = 10;
        hints.lostCoinsState        = Animator.StringToHash("Base Layer.LoseCoins");
        hints.buyCoinsState         = Animator.StringToHash("Base Layer.BuyHints");

        // Registers the five menus with menuManager and then hides each one, so play starts with
        // no menu open until StartGame shows the gameplay menu.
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

        // The game layer must be active before play; pause and the buy-coins menu deactivate it.
        if (!games.game1.activeSelf)
        {
            games.game1.SetActive(true);
        }

        // Only enables the hint button when coins cover a hint. It never disables it, so with too
        // few coins the button keeps whatever state it already had.
        CheckCoinsForHint();        

        // Switches from menu music to level music.
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();

        // Applied in Awake so the first rendered frame already uses the right font.
        ChangeFontForRussian();

        // Play, the clock and the gameplay menu all begin only after this delay.
        StartCoroutine(StartGame(startGameTime));
    }
    /// <summary>
    /// Reads the saved "choosenLanguage" string and compares it with "_rus".
    /// Resources.FindObjectsOfTypeAll also returns inactive objects, so hidden menus are switched
    /// too. Only texts that currently use the other of the two fonts change, and texts with any
    /// third font are left alone. Example: language "_rus" with currentUsedFont set to normalFont
    /// switches normal texts to russianFont, and the second block is skipped because the language
    /// matches.
    /// </summary>
    public void ChangeFontForRussian()
    {
        if (PlayerPrefs.GetString("choosenLanguage") == "_rus" && currentUsedFont != russianFont)
        {
            currentUsedFont = russianFont;
            Text[] tekst = Resources.FindObjectsOfTypeAll<Text>(); //change all textFonts
            foreach (Text set in tekst)
            {
                if (set.font == normalFont)             //cheks if font is same
                {
                    set.font = russianFont; //changies to font
                }
            }
        }
        if (PlayerPrefs.GetString("choosenLanguage") != "_rus" && currentUsedFont == russianFont)
        {
            currentUsedFont = normalFont;
            Text[] tekst = Resources.FindObjectsOfTypeAll<Text>(); //change all textFonts
            foreach (Text set in tekst)
            {
                if (set.font == russianFont)             //cheks if font is same
                {
                    set.font = normalFont; //changies to font
                }
            }
        }
    }

    private IEnumerator StartGame(float startGameTime)
    {
        // Waits the delay given by Awake; meanwhile startGame is still false, so Update skips the
        // hint and wrong-answer timers.
        yield return new WaitForSeconds(startGameTime);        

        menuManager.ShowMenu(menus.gamePlayMenu);

        Variables.startGame = true;

        combos.comboFull.fillAmount = 0;
        // Starts with the bar empty and every combo flag off, so the first correct find begins at
        // 2x.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;

        // Resets the count-up clock. The countdown keeps using timeInt, which Awake already set.
        playTime = minutes = seconds = 0;
        // Only level values 8 and 9 start a clock; at any other value timeText is not updated.
        if (GeneralSettings.world2CurrentLevel == 8)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 9)
        {
            timeText.text = string.Format("{0:00}:{1:00}", minutes, 30);
            StartCoroutine(CountdownTimer());
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Everything in this block is frozen while paused or in the buy-coins menu, because both
        // clear startGame.
        if (Variables.startGame)
        {
            HintBtnInactivity();
            DisableHintAfterSeconds();

            // Time.deltaTime makes the wrong-answer window last real seconds regardless of frame
            // rate.
            if (isWrongAnswer)
                timerForWrongAnswers -= Time.deltaTime;

            // This also runs every frame while no wrong answer is pending, which just keeps the
            // values at 0. Because it runs before the five-miss check, an expired window clears
            // the count before that check in the same frame.
            if (timerForWrongAnswers <= 0)
            {
                timerForWrongAnswers = 0;
                numberOfWrongAnswers = 0;

                isWrongAnswer = false;
            }

            PauseGameOnFiveWrongAnswers();
        }
        
        // Called outside the startGame check so that Escape still works while paused.
        PauseGameOnBackspace();

    }

    /// <summary>
    /// KeyCode.Escape is also raised by the Android back button. While playing it pauses; while
    /// pauseOn is set it resumes. That includes the buy-coins menu, because BuyCoins sets pauseOn.
    /// During the start delay neither flag is set, so the key does nothing.
    /// </summary>
    private void PauseGameOnBackspace()
    {
        // if android back button is pressed
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // if on game page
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
    /// Tests startGame before each one-second wait. A wait already in progress when the flag drops
    /// still adds one second, unless StopAllCoroutines ends the coroutine first.
    /// </summary>
    private IEnumerator Playtimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            playTime++;

            // Example: playTime 125 gives seconds 5 and minutes 2, shown as "02:05". The minutes
            // wrap at 60, so 3600 shows "00:00".
            seconds = playTime % 60;
            minutes = (playTime / 60) % 60;

            timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            
        }
    }

    /// <summary>
    /// Each second, while time remains, plays the clock sound at 5 to 1 seconds left, then
    /// decrements and shows the value. For example, 5 plays the sound, becomes 4, and shows
    /// "00:04". At 0 the else branch runs every second: it shows "00:00", stops the clock loop and
    /// plays the end sound. This coroutine never clears startGame, so it keeps repeating until
    /// something else does or the coroutine is stopped.
    /// </summary>
    private IEnumerator CountdownTimer()
    {
        while (Variables.startGame)
        {
            yield return new WaitForSeconds(1);
            if (timeInt > 0)
            {
                if (timeInt <= 5 && timeInt > 0)
                    SoundManager.Instance.ClockPlay();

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
    private void HintBtnInactivity()
    {
        // With no hint on and enough coins, counts the idle time down from 10. On the first frame
        // it drops below 0, the next branch plays the button animation and sound and restarts at
        // 10, so the nudge repeats about every 10 s. If a hint is on or coins are short, the value
        // is held at 10.
        if (hints.hintInactivityTime >= 0 && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {

            hints.hintInactivityTime -= Time.deltaTime;

        }
        else if (!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {
            // GetComponent runs each time the nudge fires, so buttonHintAnimHolder must carry an
            // Animation component.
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
        // Counts the 1.5 s display time only while a hint is shown.
        if (hints.hintOn)
        {
            hints.hintDisableTime -= Time.deltaTime;

            if (hints.hintDisableTime <= 0)
            {
                // hintOn is known to be true here, so toggling it always sets it to false.
                hints.hintOn = !hints.hintOn;

                // FindGameObjectsWithTag returns only active objects, so only the hint markers
                // currently shown are hidden.
                GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");

                for (int i = 0; i < hintsArray.Length; i++)     // disables all hints
                {
                    hintsArray[i].SetActive(false);
                }


                hints.hintInactivityTime = 10;
                hints.hintDisableTime = 1.5f;

                // Unlike DisableHint, this re-enables the hint button only when coins still cover
                // another hint.
                CheckCoinsForHint();
            }

        }
    }
    public IEnumerator WaitForAnimation(Animator animator)
    {
        // Yields at least one frame so the Animator can enter the new state. It then waits until
        // normalizedTime on layer 0 reaches 1, meaning the first full play of the current state
        // has finished.
        do
        {
            yield return null;

        } while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f);      // make sure animation is at last frame

        // Deactivated only after the pause animation ends. If ResumeGame runs first, its
        // StopAllCoroutines cancels this coroutine and game1 stays active.
        games.game1.SetActive(false);                                                                      // pause game

        // Stops the clock coroutines, so the clock freezes at its current value until a resume
        // starts it again.
        StopAllCoroutines();

        ResetCombo();
        DisableHint();

        SoundManager.Instance.BackgroundMusicStop();
        SoundManager.Instance.BackgroundMenuMusicPlay();
        SoundManager.Instance.SoundClickPlay();
    }
    public void PauseGame()
    {
        // Clearing startGame stops the hint and wrong-answer timers in Update right away, but the
        // clock keeps running until WaitForAnimation stops it.
        menuManager.ShowMenu(menus.pauseMenu);

        Variables.startGame = false;
        Variables.pauseOn = true;

        StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator>()));

        // BannerAndInterstital shows the banner while paused, and ResumeGame hides it.
        BannerAndInterstital.Instance.ShowBanner();
    }
    public void ResumeGame()
    {
        // Mirrors PauseGame in reverse: hide the banner, show the gameplay menu, then restart play
        // once the pause menus are gone.
        BannerAndInterstital.Instance.HideBanner();

        menuManager.ShowMenu(menus.gamePlayMenu);

        // Cancels any pending WaitForAnimation and the old clock coroutine, so only the clock
        // started by WaitForPauseMenuToClose runs.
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
    /// Polls once per frame until neither the pause menu nor the penalty pause menu is active. Only
    /// then does it set startGame and restart the clock for the level. Neither clock is reset here,
    /// so play resumes from playTime or timeInt.
    /// </summary>
    private IEnumerator WaitForPauseMenuToClose()
    {
        do
        {
            yield return null;
        } while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);

        Variables.startGame = true;
        Variables.pauseOn = false;

        if (GeneralSettings.world2CurrentLevel == 8)
        {
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 9)
        {
            StartCoroutine(CountdownTimer());
        }
    }
    public void ChangeObjectInList(string key, string value)
	{
		
		// Labels are checked in order 1 to 4, and only the first match is refilled. If no label
		// equals value, nothing changes and no collider is enabled.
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

    private void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder)
    {
        // When entries remain, the slot shows the next entry's value with the appear animation;
        // otherwise it is cleared with the disappear animation.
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
        // Must come after the text is read, because EnableCollider removes that same first entry.
        // The shown name and the enabled object therefore come from one entry.
        EnableCollider();
    }

    public void EnableCollider()
	{
        // enable hidden objects collider
        if (hiddenObjectsDictionary.Count > 0)
        {
            // Maps each display key to its scene object name. A key that is not listed enables
            // no collider but is still removed below.
            switch (hiddenObjectsDictionary.First().Key)
            {
                // GameObject.Find only finds active objects. If the named object or its Collider2D
                // is absent, GetComponent is called on null and throws before the entry is
                // removed.
                case "Crown":
                    GameObject.Find("Object_1").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Guitar":
                    GameObject.Find("Object_2").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Feather":
                    GameObject.Find("Object_3").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Music Stand":
                    GameObject.Find("Object_4").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Piece of Cake":
                    GameObject.Find("Object_5").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sunflower":
                    GameObject.Find("Object_6").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Harp":
                    GameObject.Find("Object_7").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Accordion":
                    GameObject.Find("Object_8").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Mushroom":
                    GameObject.Find("Object_9").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Treasure Chest":
                    GameObject.Find("Object_10").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Daffodils":
                    GameObject.Find("Object_11").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lion":
                    GameObject.Find("Object_12").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chess Piece":
                    GameObject.Find("Object_13").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Parrot":
                    GameObject.Find("Object_14").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chair":
                    GameObject.Find("Object_15").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Head Statue":
                    GameObject.Find("Object_16").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Rabbit":
                    GameObject.Find("Object_17").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Owl":
                    GameObject.Find("Object_18").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Backpack":
                    GameObject.Find("Object_19").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Scroll":
                    GameObject.Find("Object_20").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Nest":
                    GameObject.Find("Object_21").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Sword":
                    GameObject.Find("Object_22").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Dwarfs":
                    GameObject.Find("Object_23").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Bananas":
                    GameObject.Find("Object_24").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Pumpkin":
                    GameObject.Find("Object_25").GetComponent<Collider2D>().enabled = true;
                    break;
                case "White Rose":
                    GameObject.Find("Object_26").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Monkey":
                    GameObject.Find("Object_27").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Clown":
                    GameObject.Find("Object_28").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Helmet":
                    GameObject.Find("Object_29").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Teddy Bear":
                    GameObject.Find("Object_30").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Red Bell Pepper":
                    GameObject.Find("Object_31").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Apple":
                    GameObject.Find("Object_32").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Test Tubes":
                    GameObject.Find("Object_33").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Gramophone":
                    GameObject.Find("Object_34").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Ribbon":
                    GameObject.Find("Object_35").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Angel":
                    GameObject.Find("Object_36").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Axe":
                    GameObject.Find("Object_37").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Seashell":
                    GameObject.Find("Object_38").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Little Shoes":
                    GameObject.Find("Object_39").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Chamomile Flowers":
                    GameObject.Find("Object_40").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Lily Flower":
                    GameObject.Find("Object_41").GetComponent<Collider2D>().enabled = true;
                    break;
                case "Frog":
                    GameObject.Find("Object_42").GetComponent<Collider2D>().enabled = true;
                    break;
            }

            // remove hidden object from dictionary
            hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
        }
    }
    public void AddScore(int pointsPerObject)
	{
		// Flags are tested from 2x upward, so if more than one is set the lowest multiplier wins.
		// Example: 10 points with combo3x set adds 30; with no flag set it adds 10.
		if (combos.combo2x == true)
		{
            pointsSum += (2 * pointsPerObject);
		}
		else if (combos.combo3x == true)
		{
            pointsSum += (3 * pointsPerObject);
        }
		else if (combos.combo4x == true)
		{
            pointsSum += (4 * pointsPerObject);
        }
		else if (combos.combo5x == true)
		{
            pointsSum += (5 * pointsPerObject);
        }
		else if (combos.combo6x == true)
		{
            pointsSum += (6 * pointsPerObject);
        }
		else
		{
            pointsSum += (1 * pointsPerObject);
        }
        // Keeps the global score in step after every addition.
        GeneralSettings.world2PointsSum = pointsSum;
    }
    public void FillCombo()
    {
        // Each correct find moves one step: empty bar to 2x, then 3x, 4x, 5x and 6x, with 6x
        // staying at 6x. Every step refills the bar to 1. Steps after the first need the bar below
        // 1, so a second find before any drain leaves the combo unchanged.
        if (numberOfHiddenObjects > 0)
        {
            if (combos.comboFull.fillAmount == 0)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo2x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = false;
                combos.combo3x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo3x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = false;
                combos.combo4x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo4x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = false;
                combos.combo5x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo5x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
            else if (combos.comboFull.fillAmount < 1 && combos.combo6x == true)
            {
                combos.comboFull.fillAmount = 1f;
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
                combos.combo6x = true;
            }
        }
        SoundManager.Instance.SoundCorrectPlay();

        // A correct find restarts the hint idle time, so the nudge waits a full 10 s after each
        // find.
        hints.hintInactivityTime = 10;
    }
    public void ComboByTime()
    {
        // Drains the bar by one third of its length per second of deltaTime, so a full bar empties
        // in 3 s of calls. Called every frame at 60 fps, it removes about 0.0056 per frame and
        // empties after about 180 frames. At 0 every flag clears and AddScore falls back to 1x.
        if (combos.combo2x == true)
        {
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - ((1f / 3f) * Time.deltaTime);

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo3x == true)
        {
            combos.combo2x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - ((1f / 3f) * Time.deltaTime);

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo4x == true)
        {
            combos.combo2x = combos.combo3x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - ((1f / 3f) * Time.deltaTime);

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo5x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - ((1f / 3f) * Time.deltaTime);

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else if (combos.combo6x == true)
        {
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
            combos.comboFull.fillAmount = combos.comboFull.fillAmount - ((1f / 3f) * Time.deltaTime);

            if (combos.comboFull.fillAmount <= 0)
            {
                combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
            }
        }
        else
        {
            // With no combo active there is nothing to drain; combo6x is not touched here.
            combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
        }
    }
    public void WrongAnswer()
    {
        // The window was just set to 2, so the count always increments. Each miss restarts the 2 s
        // window rather than adding to it.
        isWrongAnswer = true;
        timerForWrongAnswers = 2;

        if (timerForWrongAnswers >= 0)
        {
            numberOfWrongAnswers++;
        }

        // sets wrong answers
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The ray origin is the pointer's world position, and the marker is placed there at z 20.
        // Camera.main must exist.
        Vector3 pos = ray.origin;

        // If the pool returns null, the method returns before the sound, the combo reset and the
        // hint reset, although the miss is already counted.
        GameObject objektas = WrongAnswerObjectPooler.instance.GetPooledObject();
        // checks if an object is spawned
        if (objektas == null) return;

        objektas.transform.position = new Vector3(pos.x, pos.y, 20);
        objektas.transform.rotation = transform.rotation;
        objektas.SetActive(true);

        SoundManager.Instance.SoundWrongPlay();

        // Any miss drops the combo to nothing and cancels a shown hint.
        ResetCombo();
        DisableHint();
    }
    public void ResetWrongAnswers()
    {
        // Only when misses are pending does it clear the count and window and hide every active
        // object tagged "WrongAnswer".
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
        // Clears the counters before pausing, so the penalty does not fire again on the next
        // frame.
        if (numberOfWrongAnswers >= 5)
        {
            numberOfWrongAnswers = 0;
            timerForWrongAnswers = 0;
            isWrongAnswer = false;


            // PauseGame shows the pause menu and starts WaitForAnimation on its Animator; the next
            // lines swap that menu for the penalty menu.
            PauseGame();

            if (menus.pauseMenu.activeSelf)
            {
                menus.pauseMenu.SetActive(false);                                                                          // disable pause menu
            }
            // WaitForPauseMenuToClose also waits on this menu, so a resume only restarts play once
            // the penalty menu closes.
            menuManager.ShowMenu(menus.penaltyPauseMenu);                                                             // opens menu
            // SendMessage calls the method named "Start" on that object's components again to
            // restart the penalty.
            scripts.penaltyPauseMenuScript.SendMessage("Start");                                                      // starts script

        }
    }
    public void ResetCombo()
    {
        // Clears every multiplier and empties the bar; misses, hints and pauses all call this.
        combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
        combos.comboFull.fillAmount = 0;
    }

    //Hint
    public void Hint()
    {

        // While a hint is already shown, no coins are spent and nothing new is hinted, but the
        // combo is still reset below.
        if (hints.hintOn == false)                                                                      // checks hinOn bool value
        {
            if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
            {
                // Example: with 50 coins and a hint cost of 20, 30 remains and is saved at once.
                // Coins are taken before HintTheObject, which can still return without showing a
                // hint.
                GeneralSettings.coins -= GeneralSettings.coinsForHint;                                               // subtract coins

                PlayerPrefs.SetInt("coins", GeneralSettings.coins);                                                  // saves coint amount
                PlayerPrefs.Save();

                // Play with layer -1 and time 0 restarts the lost-coins state from its first
                // frame, even if it is already playing.
                hints.lostCoinsAnimator.Play(hints.lostCoinsState, -1, 0f);                                   // shows lost coins animation

                HintTheObject();                                                                                    // starts hinting objects
            }
            else
            {
                Debug.LogWarning("coins<: ");
                // Opens the buy-coins menu, which pauses play.
                BuyCoins();                                                                                         // no coins, player must buy koins
            }
        }
        // Using a hint always costs the current combo.
        ResetCombo();                                                                                           // resets combo
        SoundManager.Instance.SoundClickPlay();
    }

    private void HintTheObject()
    {
        // Children of "HiddenObjects" are scanned in order, and the first with an enabled
        // Collider2D is hinted. Those are the objects EnableCollider turned on for names taken
        // from the list. Every child needs a Collider2D, and only one hint is placed per call.
        GameObject hiddenObjects = GameObject.Find("HiddenObjects");

        // checks if hiddenObjects object is found
        if (hiddenObjects != null)
        {

            // If no child has an enabled collider, the loop finds nothing and hintOn stays false.
            int numberOfChildObjects = hiddenObjects.transform.childCount;

            // goes through all hidden objects
            for (int i = 0; i < numberOfChildObjects; i++)
            {
                // gets a disabled object witch where collider is enabled
                if (hiddenObjects.transform.GetChild(i).GetComponent<Collider2D>().enabled)
                {
                    // spawns hint object
                    GameObject objektas = HintObjectPooler.instance.GetPooledObject();

                    // checks if an object is spawned
                    if (objektas == null) return;

                    // enables hint status
                    hints.hintOn = true;
                    // sets hint object at position of disabled object
                    objektas.transform.position = new Vector3(hiddenObjects.transform.GetChild(i).transform.position.x,
                                                                            hiddenObjects.transform.GetChild(i).transform.position.y, 20);
                    // sets hint object rotation to match disabled object rotation
                    objektas.transform.rotation = hiddenObjects.transform.GetChild(i).transform.rotation;

                    // The marker copies the object's x, y and rotation at z 20, the same depth as
                    // wrong-answer markers.
                    objektas.SetActive(true);   // enables hint object

                    // activeInHierarchy stays false if a parent is inactive; in that case the
                    // button is not disabled even though hintOn is set.
                    if (objektas.activeInHierarchy)                              // checks if object is spawned
                    {
                        DisableBtnHint();
                    }

                    // Stops after the first placed hint.
                    break;      // for loop stopes after 1 iteration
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
        // Clears the hint immediately, without waiting for the 1.5 s timer, and resets both timers
        // to their start values.
        hints.hintOn                = false;
        hints.hintDisableTime       = 1.5f;
        hints.hintInactivityTime    = 10;

        // Hides only active markers tagged "Hint", because FindGameObjectsWithTag returns active
        // objects only.
        GameObject[] hintsArray = GameObject.FindGameObjectsWithTag("Hint");

        if (hintsArray != null)
        {
            for (int i = 0; i < hintsArray.Length; i++)     // disables all hints
            {
                hintsArray[i].SetActive(false);
            }
            // Re-enables the button whatever the coin count, unlike DisableHintAfterSeconds.
            EnableBtnHint();
        }
        else
        {
            Debug.LogWarning("hintsArray is null: " + hintsArray);
        }

    }


    private void CheckCoinsForHint()
    {
        // Nothing happens when coins are short, so this never disables the button.
        if (GeneralSettings.coins >= GeneralSettings.coinsForHint)
        {

            EnableBtnHint();
        }

    }
    private void EnableBtnHint()
    {
        // interactable false greys the button out and ignores clicks.
        hints.btnHint.interactable = true;
    }
    private void DisableBtnHint()
    {
        hints.btnHint.interactable = false;
    }

    //buy coins method
    private void BuyCoins()
    {
        // Opens the buy-coins menu and pauses at once. Unlike PauseGame, it does not wait for an
        // animation, and it stops all coroutines immediately, which freezes the clock.
        try
        {
            menuManager.ShowMenu(menus.videoForCoinsMenu);

            // pauseOn makes Escape call ResumeGame from this menu.
            Variables.startGame = false;            
            Variables.pauseOn = true;               
            StopAllCoroutines();

            // disables game
            if (games.game1.activeSelf)
            {
                games.game1.SetActive(false);
            }

            ResetCombo();
            DisableHint();

            //sounds
            SoundManager.Instance.BackgroundMusicStop();
            SoundManager.Instance.BackgroundMenuMusicPlay();
            SoundManager.Instance.SoundClickPlay();
        }
        catch (UnityException ex)
        {
            // Only UnityException is caught and logged; other exception types pass out of the
            // method.
            Debug.LogError("ex.Message: " + ex.Message);
        }
    }
    public void VideoForCoinsYes()
    {
        // shows video
        BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();

        // Play resumes right after the video request. Nothing in this method waits for the video
        // to finish.
        Variables.startGame = true;            
        Variables.pauseOn = false;


        // Both modes show game1 again, which BuyCoins hid.
        if (GeneralSettings.world2CurrentLevel == 8)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);                                                  // show game
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 9)
        {
            // At any level value other than 8 or 9, neither branch runs, so game1 stays inactive
            // and no clock restarts.
            games.game1.SetActive(true);
            StartCoroutine(CountdownTimer());
        }

        // sounds
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();

        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);

    }
    /// <summary>
    /// Same resume path as the "yes" choice but with no video. The timer restarts because
    /// BuyCoins stopped the previous one.
    /// </summary>
    public void VideoForCoinsNo()
    {
        Variables.startGame = true;               
        Variables.pauseOn = false;

        // The clock restarts from its stored value: playTime for level 8 and timeInt for level 9.
        if (GeneralSettings.world2CurrentLevel == 8)
        {
            if (!games.game1.activeSelf)
            {
                games.game1.SetActive(true);                                                  // show game
            }
            StartCoroutine(Playtimer());
        }
        else if (GeneralSettings.world2CurrentLevel == 9)
        {
            games.game1.SetActive(true);
            StartCoroutine(CountdownTimer());
        }

        // sounds
        SoundManager.Instance.BackgroundMenuMusicStop();
        SoundManager.Instance.BackgroundMusicPlay();
        SoundManager.Instance.SoundClickPlay();

        SoundManager.Instance.SoundClickPlay();
        menuManager.ShowMenu(menus.gamePlayMenu);

    }

    /// <summary>
    /// Converts the screen point to world space; the assignment to Vector2 drops z. A
    /// zero-direction Raycast returns the collider overlapping that point.
    /// </summary>
    public string RaycastFunct2D(Vector3 v)
    {
        //The range of the Raycast
        Vector2 p = Camera.main.ScreenToWorldPoint(v);

        // Disabled colliders are not hit, so a hidden object can be picked only after
        // EnableCollider turns its collider on.
        RaycastHit2D hit = Physics2D.Raycast(p, Vector2.zero);
        //Check if the Raycast hits something
        if (hit.collider != null)
        {
            // Callers receive the hit object's name, which matches the names EnableCollider looks
            // up.
            return hit.transform.name;
        }
        // An empty string means nothing was under the point.
        return string.Empty;
    }
}
