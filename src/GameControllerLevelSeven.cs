/*
 * Runs a round of a world-2 hidden-object level. It uses the same find, combo, hint, wrong-answer
 * and pause flow as GameControllerLevelOne, but keyed to GeneralSettings.world2CurrentLevel and
 * world2PointsSum. After the 1.25-second StartGame delay the clock depends on the level: level 2
 * counts up with Playtimer, level 3 counts timeInt down from 30 with CountdownTimer, and any other
 * level starts no clock. Both timer coroutines write timeText themselves and end once
 * Variables.startGame is cleared, so resume and the coin menu restart the one that fits the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class GameControllerLevelSeven : MonoBehaviour {

	public ScriptsL7 scripts;
	public ItemsL7 items;
	public CombosL7 combos;
	public GamesL7 games;
	public MenusL7 menus;
	public HintL7 hints;
	public BingoL7 bingos;
	public MenuManager menuManager;

	/// <summary>
	/// Elapsed seconds for the level-2 count-up clock; StartGame sets it to 0.
	/// </summary>
	private int playTime;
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
	/// Running score, copied into GeneralSettings.world2PointsSum by AddScore.
	/// </summary>
	[HideInInspector] public int pointsSum;
	/// <summary>
	/// FillCombo raises the multiplier only while this is above zero.
	/// </summary>
	[HideInInspector] public int numberOfHiddenObjects;
	/// <summary>
	/// Key selects the scene object in EnableCollider, value is the slot label. It is not created
	/// here, so it must be assigned before ChangeObjectInList or EnableCollider runs.
	/// </summary>
	[HideInInspector] public Dictionary<string, string> hiddenObjectsDictionary;

	[HideInInspector] public float startGameTime;

	/// <summary>
	/// Seconds left in the 2-second miss window, counted down by Update while isWrongAnswer is set.
	/// </summary>
	[HideInInspector] public float timerForWrongAnswers = 0.0f;
	private bool isWrongAnswer = false;
	/// <summary>
	/// Misses in the current window; five trigger the penalty pause.
	/// </summary>
	[HideInInspector] public int numberOfWrongAnswers = 0;

	/// <summary>
	/// Seconds left on the level-3 countdown. Awake sets it to 30 and only CountdownTimer lowers
	/// it, so the remaining time carries over across pauses and the coin menu. TimeInt reads and
	/// writes it.
	/// </summary>
	private int timeInt;
	public int TimeInt {
		get {
			return timeInt;
		}
		set {
			timeInt = value;
		}
	}

	/// <summary>
	/// currentUsedFont records which of the two fonts is applied, so ChangeFontForRussian swaps
	/// only when the language changes.
	/// </summary>
	public Font normalFont;
	public Font russianFont;
	public Font currentUsedFont;

	void Awake() {

		// Stores the current world-2 level under "world2Level".
		PlayerPrefs.SetInt("world2Level", GeneralSettings.world2CurrentLevel);
		PlayerPrefs.Save();

		print ("game in level " + GeneralSettings.world2CurrentLevel + ": " + GeneralSettings.world2GameNumberInLevel [GeneralSettings.world2CurrentLevel]);

		startGameTime = 1.25f;

		// Zeroes the local score and object count together with the shared world-2 score.
		numberOfHiddenObjects = pointsSum = GeneralSettings.world2PointsSum = 0;

		items.item1text.text = items.item2text.text = items.item3text.text = items.item4text.text = string.Empty;

		timerForWrongAnswers = 0.0f;
		numberOfWrongAnswers = 0;

		bingos.bingoStateHash = Animator.StringToHash("Base Layer.Bingo2Animation");

		// Countdown length for level 3, in seconds. A hint shows for 1.5 s and the button is
		// nudged after 10 s without one.
		timeInt = 30;
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10.0f;

		hints.lostCoinsState = Animator.StringToHash("Base Layer.LoseCoins");
		hints.buyCoinsState = Animator.StringToHash("Base Layer.BuyHints");

		// The five menus are stored in menuManager.disabledObjects and each goes through
		// DisableObject; StartGame shows gamePlayMenu after the delay.
		menuManager.disabledObjects = new GameObject[5];
		menuManager.disabledObjects [0] = menus.pauseMenu;
		menuManager.disabledObjects [1] = menus.highScoreMenu;
		menuManager.disabledObjects [2] = menus.penaltyPauseMenu;
		menuManager.disabledObjects [3] = menus.gamePlayMenu;
		menuManager.disabledObjects [4] = menus.videoForCoinsMenu;

		menuManager.DisableObject (menus.pauseMenu);
		menuManager.DisableObject (menus.highScoreMenu);
		menuManager.DisableObject (menus.penaltyPauseMenu);
		menuManager.DisableObject (menus.gamePlayMenu);
		menuManager.DisableObject (menus.videoForCoinsMenu);

		// Makes sure the board is active before play.
		if(games.game1.activeSelf == false) {
			games.game1.SetActive(true);
		}


		// Enables the hint button only when coins cover a hint; it is never disabled here.
		CheckCoinsForHint();
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();

		// Fonts are set before StartGame's delay runs.
		ChangeFontForRussian();
		StartCoroutine(StartGame (startGameTime));
	}

	/// <summary>
	/// Switches every Text between normalFont and russianFont, including inactive ones returned by
	/// Resources.FindObjectsOfTypeAll, based on the "choosenLanguage" PlayerPrefs value. "_rus"
	/// selects Russian; anything else, an unset key included, selects normal. Only texts using
	/// exactly the other font change, and a repeated call with an unchanged language does nothing.
	/// </summary>
	public void ChangeFontForRussian() {
		if (PlayerPrefs.GetString ("choosenLanguage") == "_rus" && currentUsedFont != russianFont) {
			currentUsedFont = russianFont;

			Text[] texts = Resources.FindObjectsOfTypeAll<Text> ();
			foreach (Text text in texts) {
				if (text.font == normalFont) {
					text.font = russianFont;
				}
			}
		}

		if (PlayerPrefs.GetString ("choosenLanguage") != "_rus" && currentUsedFont == russianFont) {
			currentUsedFont = normalFont;

			Text[] texts = Resources.FindObjectsOfTypeAll<Text> ();
			foreach (Text text in texts) {
				if (text.font == russianFont) {
					text.font = normalFont;
				}
			}
		}
	}

	IEnumerator StartGame(float startGameTime) {
		yield return new WaitForSeconds (startGameTime);
		menuManager.ShowMenu (menus.gamePlayMenu);
		Variables.startGame = true;
		combos.comboFull.fillAmount = 0.0f;
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		playTime = 0;
		seconds = 0;
		minutes = 0;

		// Clock by level: 2 counts up from 00:00, and 3 shows 00:30 and counts down. On other
		// levels no clock starts and timeText keeps whatever it showed.
		if(GeneralSettings.world2CurrentLevel == 2) {
			StartCoroutine(Playtimer());
		} else if(GeneralSettings.world2CurrentLevel == 3) {
			timeText.text = string.Format ("{0:00}:{1:00}", minutes, 30);
			StartCoroutine(CountdownTimer());
		}
	}

	/// <summary>
	/// No clock is drawn per frame here; Playtimer and CountdownTimer update timeText themselves.
	/// </summary>
	void Update() {
		
		if(Variables.startGame) {
			HintBtnInactivity();
			DisableHintAfterSeconds();

			if (isWrongAnswer) {
				timerForWrongAnswers -= Time.deltaTime;
			}
			// The timer rests at 0 between misses, so this keeps the count at 0 until a miss opens
			// a 2-second window. The count only builds while misses come within 2 seconds of each
			// other.
			if (timerForWrongAnswers <= 0.0f) {
				timerForWrongAnswers = 0.0f;
				numberOfWrongAnswers = 0;
				isWrongAnswer = false;
			}

			PauseGameOnFiveWrongAnswers();

		}

		// Escape is checked even while paused, so it can also resume.
		PauseGameOnBackspace();
	}

	/// <summary>
	/// Escape pauses during play and resumes whenever pauseOn is set, which includes the coin menu
	/// opened by BuyCoins.
	/// </summary>
	private void PauseGameOnBackspace() {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (Variables.startGame) {
				PauseGame ();
			} else if(Variables.pauseOn) {
				ResumeGame ();
			}
		}
	}

	/// <summary>
	/// Counts up once per second while startGame holds and writes the clock itself. Example:
	/// playTime 61 shows 01:01, and minutes wrap every hour because of % 60.
	/// </summary>
	private IEnumerator Playtimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);
			playTime++;
			seconds = playTime % 60;
			minutes = ((playTime / 60) % 60);
			timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
		}
	}

	/// <summary>
	/// Counts timeInt down once per second while startGame holds. A tick sound plays on the steps
	/// from 5 down, so the last five seconds tick. Example: timeInt 5 ticks, becomes 4 and shows
	/// 00:04.
	/// </summary>
	private IEnumerator CountdownTimer() {
		while (Variables.startGame) {
			yield return new WaitForSeconds (1);
			if (timeInt > 0) {
				if (timeInt <= 5 && timeInt > 0) {
					SoundManager.Instance.ClockPlay();
				}
				timeInt--;
				seconds = timeInt % 60;
				minutes = ((timeInt / 60) % 60);
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			} else {
				// At zero this shows 00:00, stops the ticking and plays the end sound. The branch
				// repeats every second for as long as startGame stays true.
				timeText.text = string.Format ("{0:00}:{1:00}", minutes, timeInt);
				SoundManager.Instance.ClockPlayStop();
				SoundManager.Instance.ClockEndPlay();
			}
		}
	}

	/// <summary>
	/// Idle nudge for the hint button. With no hint showing and enough coins, 10 seconds count
	/// down. Once the value drops below 0, the next frame plays the button animation and sound and
	/// restarts at 10. A shown hint or a short balance holds it at 10, and FillCombo also resets
	/// it, so each correct find puts the nudge off.
	/// </summary>
	private void HintBtnInactivity() {

		if (hints.hintInactivityTime >= 0.0f && !hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			hints.hintInactivityTime -= Time.deltaTime;
		} else if(!hints.hintOn && GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			hints.buttonHintAnimHolder.GetComponent<Animation> ().Play ();
			SoundManager.Instance.SoundHintInactivity();
			hints.hintInactivityTime = 10.0f;
		} else if(hints.hintOn || GeneralSettings.coins < GeneralSettings.coinsForHint) {
			hints.hintInactivityTime = 10.0f;
		}
	}

	/// <summary>
	/// Hides a shown hint after hintDisableTime, 1.5 s of play, by turning hintOn off, hiding all
	/// active "Hint" markers and resetting both timers. The button comes back only if coins still
	/// cover a hint.
	/// </summary>
	private void DisableHintAfterSeconds() {

		if (hints.hintOn) {
			hints.hintDisableTime -= Time.deltaTime;
			if (hints.hintDisableTime <= 0.0f) {
				hints.hintOn = !hints.hintOn;
				GameObject[] hintsArray = GameObject.FindGameObjectsWithTag ("Hint");
				for (int i = 0; i < hintsArray.Length; i++) {
					hintsArray [i].SetActive (false);
				}
				hints.hintInactivityTime = 10.0f;
				hints.hintDisableTime = 1.5f;

				CheckCoinsForHint();
			}
		}
	}

	/// <summary>
	/// Started by PauseGame. It polls each frame until the layer-0 state of the pause menu's
	/// Animator reaches normalized time 1. Then it hides the board, stops every coroutine on this
	/// component so the running clock ends, resets combo and hint and switches to menu music.
	/// </summary>
	public IEnumerator WaitForAnimation ( Animator animator ) {
		do {
			yield return null;
		} while ( animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f );
		games.game1.SetActive(false);
		StopAllCoroutines();
		ResetCombo ();
		DisableHint ();
		SoundManager.Instance.BackgroundMusicStop();
		SoundManager.Instance.BackgroundMenuMusicPlay();
		SoundManager.Instance.SoundClickPlay ();
	}

	/// <summary>
	/// Clearing startGame stops Update's work and makes the running clock exit at its next check;
	/// pauseOn enables resuming with Escape.
	/// </summary>
	public void PauseGame() {
		menuManager.ShowMenu (menus.pauseMenu);
		Variables.startGame = false;
		Variables.pauseOn = true;
		StartCoroutine(WaitForAnimation(menus.pauseMenu.GetComponent<Animator> ()));
		BannerAndInterstital.Instance.ShowBanner();
	}
		
	/// <summary>
	/// StopAllCoroutines cancels a WaitForAnimation still waiting on the pause animation, so it
	/// cannot hide the board after the resume. Play restarts only when WaitForPauseMenuToClose sees
	/// both pause menus closed.
	/// </summary>
	public void ResumeGame() {
		BannerAndInterstital.Instance.HideBanner();
		menuManager.ShowMenu (menus.gamePlayMenu);
		StopAllCoroutines();
		StartCoroutine (WaitForPauseMenuToClose ());
		if(games.game1.activeSelf == false) {
			games.game1.SetActive(true);
		}
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay ();
	}

	/// <summary>
	/// Once both menus are inactive, play resumes and the clock for the level restarts. timeInt and
	/// playTime keep their values, so the count continues instead of starting over.
	/// </summary>
	private IEnumerator WaitForPauseMenuToClose() {
		do {
			yield return null;
		} while (menus.pauseMenu.activeSelf || menus.penaltyPauseMenu.activeSelf);
		Variables.startGame = true;
		Variables.pauseOn = false;
		if(GeneralSettings.world2CurrentLevel == 2) {
			StartCoroutine(Playtimer());
		} else if(GeneralSettings.world2CurrentLevel == 3) {
			StartCoroutine(CountdownTimer());
		}
	}

	/// <summary>
	/// Refills the first slot, in order 1 to 4, whose label equals value; no match leaves the slots
	/// and the dictionary unchanged.
	/// </summary>
	public void ChangeObjectInList(string key, string value) {
		if (items.item1text.text.Equals(value)) {
			SetAndRemoveText (items.item1text, items.item1AnimHolder);
		} else if (items.item2text.text.Equals(value)) {
			SetAndRemoveText (items.item2text, items.item2AnimHolder);
		} else if (items.item3text.text.Equals (value)) {
			SetAndRemoveText (items.item3text, items.item3AnimHolder);
		} else if (items.item4text.text.Equals (value)) {
			SetAndRemoveText (items.item4text, items.item4AnimHolder);
		}
	}

	/// <summary>
	/// Puts the next dictionary value into the freed slot and plays its appear animation, or clears
	/// the slot with the disappear animation when the list is used up. EnableCollider has to run
	/// afterwards because it uses up the same first entry.
	/// </summary>
	void SetAndRemoveText(Text itemText, GameObject itemAnimationHolder) {
		if (hiddenObjectsDictionary.Count > 0) {
			itemText.text = hiddenObjectsDictionary.First ().Value;
			itemAnimationHolder.GetComponent<Animation> ().Play ("ItemsAnimation");
		} else {
			itemText.text = string.Empty;
			itemAnimationHolder.GetComponent<Animation> ().Play ("ItemsDisapearAnimation");
		}
		EnableCollider ();
	}

	/// <summary>
	/// Enables the Collider2D of the scene object mapped from the first remaining key, so taps and
	/// hints can reach it, then removes that entry. Example: "Frog" enables Object_6. Keys missing
	/// from the switch are removed without enabling anything. GameObject.Find returns only active
	/// objects, so each mapped Object_N must exist and be active.
	/// </summary>
	public void EnableCollider() {
		if (hiddenObjectsDictionary.Count > 0) {
		switch (hiddenObjectsDictionary.First ().Key) {
		case "Desk Globe":
			GameObject.Find ("Object_1").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Pineapple":
			GameObject.Find ("Object_2").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Wheel":
			GameObject.Find ("Object_3").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Horse":
			GameObject.Find ("Object_4").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Wooden Toy Train":
			GameObject.Find ("Object_5").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Frog":
			GameObject.Find ("Object_6").GetComponent<Collider2D> ().enabled = true;
			break;
			case "Yellow Tulips":
			GameObject.Find ("Object_7").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Basket":
			GameObject.Find ("Object_8").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Sunflower":
			GameObject.Find ("Object_9").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Cat":
			GameObject.Find ("Object_10").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Jam Jar":
			GameObject.Find ("Object_11").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Pitcher":
			GameObject.Find ("Object_12").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Plush Elephant":
			GameObject.Find ("Object_13").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Sailing Ship":
			GameObject.Find ("Object_14").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Owl":
			GameObject.Find ("Object_15").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Ice Cream":
			GameObject.Find ("Object_16").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Books":
			GameObject.Find ("Object_17").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Crown":
			GameObject.Find ("Object_18").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Pears":
			GameObject.Find ("Object_19").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Bell":
			GameObject.Find ("Object_20").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Makeup Mirror":
			GameObject.Find ("Object_21").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Nest":
			GameObject.Find ("Object_22").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Clown":
			GameObject.Find ("Object_23").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Feather":
			GameObject.Find ("Object_24").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Watering Can":
			GameObject.Find ("Object_25").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Corn":
			GameObject.Find ("Object_26").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Teddy Bear":
			GameObject.Find ("Object_27").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Present":
			GameObject.Find ("Object_28").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Angel":
			GameObject.Find ("Object_29").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Padlock":
			GameObject.Find ("Object_30").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Coffee":
			GameObject.Find ("Object_31").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Hand Fan":
			GameObject.Find ("Object_32").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Strawberries":
			GameObject.Find ("Object_33").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Ladle":
			GameObject.Find ("Object_34").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Chest Jewerly Box":
			GameObject.Find ("Object_35").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Daisy":
			GameObject.Find ("Object_36").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Lemon":
			GameObject.Find ("Object_37").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Kiwi":
			GameObject.Find ("Object_38").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Goblet":
			GameObject.Find ("Object_39").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Butterfly":
			GameObject.Find ("Object_40").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Red Tulips":
			GameObject.Find ("Object_41").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Vase":
			GameObject.Find ("Object_42").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Rabbit":
			GameObject.Find ("Object_43").GetComponent<Collider2D> ().enabled = true;
			break;
		case "Peaches":
			GameObject.Find ("Object_44").GetComponent<Collider2D> ().enabled = true;
			break;
		}
		hiddenObjectsDictionary.Remove(hiddenObjectsDictionary.First().Key);
		}
	}

	/// <summary>
	/// The multiplier is the first set flag from 2x to 6x, otherwise 1. Example: 15 points under
	/// combo6x add 90. The result is copied to GeneralSettings.world2PointsSum.
	/// </summary>
	public void AddScore(int pointsPerObject) {
		if (combos.combo2x == true) {
			pointsSum += (2 * pointsPerObject);
		} else if (combos.combo3x == true) {
			pointsSum += (3 * pointsPerObject);
		} else if (combos.combo4x == true) {
			pointsSum += (4 * pointsPerObject);
		} else if (combos.combo5x == true) {
			pointsSum += (5 * pointsPerObject);
		} else if (combos.combo6x == true) {
			pointsSum += (6 * pointsPerObject);
		} else {
			pointsSum += (1 * pointsPerObject);
		}
		GeneralSettings.world2PointsSum = pointsSum;
	}

	/// <summary>
	/// Each find while the bar is partly drained moves kx to (k+1)x, up to 6x, and refills the bar.
	/// An empty bar starts 2x, and a bar still at exactly 1 leaves the multiplier as it is. Nothing
	/// changes while numberOfHiddenObjects is 0.
	/// </summary>
	public void FillCombo() {

		if (numberOfHiddenObjects > 0) {
			if (combos.comboFull.fillAmount == 0.0f) {
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = true;
			}  else if (combos.comboFull.fillAmount < 1.0f && combos.combo2x == true) {
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = false;
				combos.combo3x = true;
			} else if (combos.comboFull.fillAmount < 1.0f && combos.combo3x == true){
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = combos.combo3x = false;
				combos.combo4x = true;
			} else if (combos.comboFull.fillAmount < 1.0f && combos.combo4x == true){
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = combos.combo3x = combos.combo4x = false;
				combos.combo5x = true;
			} else if (combos.comboFull.fillAmount < 1.0f && combos.combo5x == true){
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			} else if (combos.comboFull.fillAmount < 1.0f && combos.combo6x == true){
				combos.comboFull.fillAmount = 1.0f;
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
				combos.combo6x = true;
			}
		}
		SoundManager.Instance.SoundCorrectPlay();
		// A correct find also restarts the 10-second hint nudge countdown.
		hints.hintInactivityTime = 10.0f;
	}

	/// <summary>
	/// Drains 10/30 per second, so a full bar lasts 3 seconds at any multiplier. Image.fillAmount
	/// is clamped to 0..1, so the bar stops at 0, where every flag is cleared. Each branch clears
	/// the flags below it so only the highest stays set. The method uses Time.deltaTime, so it
	/// expects one call per frame.
	/// </summary>
	public void ComboByTime() {
		
		if (combos.combo2x) {
			combos.comboFull.fillAmount = combos.comboFull.fillAmount - (10.0f / 30.0f) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0.0f) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo3x) {
			combos.combo2x = false;
			combos.comboFull.fillAmount = combos.comboFull.fillAmount - (10.0f / 30.0f) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0.0f) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo4x) {
			combos.combo2x = combos.combo3x = false;
			combos.comboFull.fillAmount = combos.comboFull.fillAmount - (10.0f / 30.0f) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0.0f) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo5x) {
			combos.combo2x = combos.combo3x = combos.combo4x = false;
			combos.comboFull.fillAmount = combos.comboFull.fillAmount - (10.0f / 30.0f) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0.0f) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else if (combos.combo6x) {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
			combos.comboFull.fillAmount = combos.comboFull.fillAmount - (10.0f / 30.0f) * Time.deltaTime;
			if (combos.comboFull.fillAmount <= 0.0f) {
				combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
			}
		} else {
			combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = false;
		}
	}

	/// <summary>
	/// Counts a miss and restarts the 2-second window, then places a pooled marker at the pointer
	/// ray's origin at z 20. If the pool is empty it returns after counting, without the sound, the
	/// combo reset or the hint cancel.
	/// </summary>
	public void WrongAnswer() {
		isWrongAnswer = true;
		timerForWrongAnswers = 2.0f;
		if (timerForWrongAnswers >= 0.0f) {
			numberOfWrongAnswers++;
		}

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Vector3 origin = ray.origin;
		GameObject wrongObject = WrongAnswerObjectPooler.instance.GetPooledObject ();
		if (wrongObject == null)
			return;
		wrongObject.transform.position = new Vector3 (origin.x, origin.y, 20f);
		wrongObject.transform.rotation = transform.rotation;
		wrongObject.SetActive (true);
		SoundManager.Instance.SoundWrongPlay();

		ResetCombo ();
		DisableHint ();
	}

	/// <summary>
	/// Clears the count and window and hides active "WrongAnswer" markers, but only while a miss is
	/// still counted. Once Update has expired the window the count is already 0 and this call does
	/// nothing.
	/// </summary>
	public void ResetWrongAnswers() {
		if (numberOfWrongAnswers > 0) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0.0f;
			isWrongAnswer = false;
			
			GameObject[] wrongArray = GameObject.FindGameObjectsWithTag ("WrongAnswer");
			if (wrongArray != null) {
				for (int i = 0; i < wrongArray.Length; i++) {
					wrongArray [i].SetActive (false);
				}
			} else {
				Debug.LogWarning ("wrongArray is null: " + wrongArray);
			}
		}

	}

	/// <summary>
	/// At five misses it clears the counters, runs PauseGame, then replaces the pause menu with the
	/// penalty menu and calls Start on it through SendMessage. WaitForPauseMenuToClose also waits
	/// for the penalty menu to close.
	/// </summary>
	public void PauseGameOnFiveWrongAnswers() {
		if (numberOfWrongAnswers >= 5) {
			numberOfWrongAnswers = 0;
			timerForWrongAnswers = 0.0f;
			isWrongAnswer = false;
			PauseGame();
			if(menus.pauseMenu.activeSelf == true) {
				menus.pauseMenu.SetActive(false);
			}
			menuManager.ShowMenu(menus.penaltyPauseMenu);
			scripts.penaltyPauseMenuScript.SendMessage("Start");
		}
	}
		
	/// <summary>
	/// Back to 1x with an empty bar; used after a miss, a hint press, a pause and opening the coin
	/// menu.
	/// </summary>
	public void ResetCombo() {
		combos.combo2x = combos.combo3x = combos.combo4x = combos.combo5x = combos.combo6x = false;
		combos.comboFull.fillAmount = 0.0f;
	}

	/// <summary>
	/// With no hint showing, it spends coinsForHint, saves the balance under "coins", restarts the
	/// lost-coins animation and shows a hint. If the balance is short, for example 5 coins against
	/// a cost of 10, it opens the coin menu instead. The combo resets on every press, even while a
	/// hint is already showing.
	/// </summary>
	public void Hint() {
		if (!hints.hintOn) {
			if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {
				GeneralSettings.coins = GeneralSettings.coins - GeneralSettings.coinsForHint;
				PlayerPrefs.SetInt ("coins", GeneralSettings.coins);
				PlayerPrefs.Save ();
				hints.lostCoinsAnimator.Play (hints.lostCoinsState, -1, 0.0f);
				HintTheObject ();
			} else {
				Debug.LogWarning ("coins<: ");
				BuyCoins ();
			}
		}
		ResetCombo ();
		SoundManager.Instance.SoundClickPlay();
	}
		
	/// <summary>
	/// Hints the first child of HiddenObjects, in hierarchy order, whose collider is enabled, and
	/// places a pooled marker on it at z 20. Setting hintOn starts the 1.5-second hide countdown.
	/// An empty pool leaves hintOn false and shows nothing, and a missing HiddenObjects only logs a
	/// warning.
	/// </summary>
	void HintTheObject() {
		GameObject hiddenObjectsParent = GameObject.Find ("HiddenObjects");
		if (hiddenObjectsParent != null) {
			int numberOfChildrens = hiddenObjectsParent.transform.childCount;
			for (int i = 0; i < numberOfChildrens; i++) {
				if (hiddenObjectsParent.transform.GetChild (i).GetComponent<Collider2D> ().enabled == true) {
					GameObject hintObject = HintObjectPooler.instance.GetPooledObject ();
					if (hintObject == null)
						return;
					hints.hintOn = true;
					hintObject.transform.position = new Vector3 (hiddenObjectsParent.transform.GetChild (i).transform.position.x, hiddenObjectsParent.transform.GetChild (i).transform.position.y, 20f);
					hintObject.transform.rotation = hiddenObjectsParent.transform.GetChild (i).transform.rotation;
					hintObject.SetActive (true);
					if (hintObject.activeInHierarchy && hints.hintOn == true) {
						DisableBtnHint ();
					}
					break;
				}
			}
		} else {
			Debug.LogWarning ("hiddenObjects is null: " + hiddenObjectsParent);
		}
	}

	/// <summary>
	/// Cancels a hint at once and re-enables the button without checking coins; Hint sends a short
	/// balance to BuyCoins.
	/// </summary>
	public void DisableHint() {
		hints.hintOn = false;
		hints.hintDisableTime = 1.5f;
		hints.hintInactivityTime = 10.0f;
		GameObject[] hintsArray = GameObject.FindGameObjectsWithTag ("Hint");
		if (hintsArray != null) {
			for (int i = 0; i < hintsArray.Length; i++) {
				hintsArray[i].SetActive(false);
			}
			EnableBtnHint ();
		} else {
			Debug.LogWarning ("hintsArray is null: " + hintsArray);
		}
	}

	/// <summary>
	/// Only ever enables the button; a short balance leaves it as it is.
	/// </summary>
	private void CheckCoinsForHint() {
		if (GeneralSettings.coins >= GeneralSettings.coinsForHint) {
			EnableBtnHint ();
		} else {
		}
	}

	private void EnableBtnHint() {
		hints.btnHint.interactable = true;
	}

	private void DisableBtnHint() {
		hints.btnHint.interactable = false;
	}

	/// <summary>
	/// Shows the coin video menu and pauses at once. It clears the flags, with pauseOn letting
	/// Escape resume, stops every coroutine including the clock, hides the board and resets combo
	/// and hint. Only UnityException is caught.
	/// </summary>
	private void BuyCoins() {
		try {
			menuManager.ShowMenu (menus.videoForCoinsMenu);
			Variables.startGame = false;
			Variables.pauseOn = true;
			StopAllCoroutines();
			if (games.game1.activeSelf == true) {
				games.game1.SetActive (false);
			}
			ResetCombo ();
			DisableHint ();
			SoundManager.Instance.BackgroundMusicStop();
			SoundManager.Instance.BackgroundMenuMusicPlay();
			SoundManager.Instance.SoundClickPlay ();
		} catch(UnityException ex) {
			Debug.LogError("ex.Message: " + ex.Message);
		}
	}

	/// <summary>
	/// Starts the rewarded video, then resumes straight away and restarts the clock for level 2 or
	/// 3. On other levels neither the board nor a clock is touched here.
	/// </summary>
	public void VideoForCoinsYes() {
		BannerAndInterstital.Instance.WatcUnityAdsVideoForCoins();
		Variables.startGame = true;
		Variables.pauseOn = false;
		
		if(GeneralSettings.world2CurrentLevel == 2) {
			if (games.game1.activeSelf == false) {
				games.game1.SetActive (true);
			}
			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 3) {
			games.game1.SetActive(true);
			StartCoroutine (CountdownTimer ());
		}
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();
		menuManager.ShowMenu (menus.gamePlayMenu);
	}

	/// <summary>
	/// Same resume path as VideoForCoinsYes, without starting the video.
	/// </summary>
	public void VideoForCoinsNo() {
		Variables.startGame = true;
		Variables.pauseOn = false;
		
		if(GeneralSettings.world2CurrentLevel == 2) {
			if (games.game1.activeSelf == false) {
				games.game1.SetActive (true);
			}
			StartCoroutine (Playtimer ());
		} else if (GeneralSettings.world2CurrentLevel == 3) {
			games.game1.SetActive(true);
			StartCoroutine (CountdownTimer ());
		}
		SoundManager.Instance.BackgroundMenuMusicStop();
		SoundManager.Instance.BackgroundMusicPlay();
		SoundManager.Instance.SoundClickPlay ();
		SoundManager.Instance.SoundClickPlay ();
		menuManager.ShowMenu (menus.gamePlayMenu);
	}

	/// <summary>
	/// Returns the name of the transform hit at screen point v by a zero-direction 2D raycast, or
	/// an empty string. Objects whose colliders are still disabled cannot be hit.
	/// </summary>
	public string RaycastFunct2D (Vector3 v) {
		Vector2 v2 = Camera.main.ScreenToWorldPoint(v);
		
		RaycastHit2D hit = Physics2D.Raycast( v2 , Vector2.zero );
		
		if(hit.collider != null)  {
			return hit.transform.name;
		}
		return string.Empty;
		
	}
		
	
}
