/*
 * Builds one level's scene object by object: the managers, a controller and a game script whose
 * types are found by name in the Game assembly, a board of hidden objects read from
 * HiddenObjects.txt, the menus and the UI groups. It then fills the public fields of the
 * controller and the game script by reflection. Load stores the world and level in
 * GeneralSettings, builds the scene and then asks SceneManager to load it. Tap, Click, Escape and
 * Wait each feed one input or a span of time and then step frames of 0.05 s. The public fields
 * keep what was built, so callers can read the visible state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds one level's scene the way its controller and game script find it, as
/// the Unity editor's scene file would, and wires the menu buttons to the controller.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// ControllerName indexes this array. World 1 uses (level + 1) / 2, so level 0 gives "One",
    /// levels 1 and 2 give "Two", and levels 7 and 8 give "Five". World 2 uses 5 + level / 2, so
    /// levels 0 and 1 give "Six" and levels 8 and 9 give "Ten".
    /// </summary>
    static readonly string[] levelNames = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    /// <summary>
    /// Typed as MonoBehaviour because the concrete controller and game types are only known at run
    /// time, from ControllerName.
    /// </summary>
    public MonoBehaviour controller;
    public MonoBehaviour gameScript;
    public GameObject board, background;
    /// <summary>
    /// Keyed by the object name in the second column of HiddenObjects.txt, such as Object_2. A name
    /// listed twice overwrites the earlier entry.
    /// </summary>
    public readonly Dictionary<string, GameObject> hiddenObjects = new Dictionary<string, GameObject>();
    public readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Keyed by the name of each AudioSource field of SoundManager, such as backgroundMusic, which
    /// PlayerView reads directly.
    /// </summary>
    public readonly Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();
    public ItemsL7 items;
    public CombosL7 combos;
    public MenusL7 menus;
    public HintL7 hints;
    public BingoL7 bingos;
    public Text timeText, highScorePoints, highScoreCoins, penaltyCountdown;
    /// <summary>
    /// Every text starts in normalFont, and the controller gets both fonts, so a font swap can be
    /// checked by comparing references.
    /// </summary>
    public Font normalFont = new Font("normal"), russianFont = new Font("russian");

    /// <summary>One frame of the host's loop, in seconds.</summary>
    public const float Frame = 0.05f;

    /// <summary>Runs the frames of that many seconds.</summary>
    public static void Wait(float seconds)
    {
        // The span is rounded to whole frames: 1.2 s gives 24 steps, 29 s gives 580 steps, and
        // anything under 0.025 s gives none.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) SceneManager.Step(Frame);
    }

    /// <summary>A finger lifted on that object, then a frame.</summary>
    public void Tap(GameObject target)
    {
        // Only the object's position is handed to Input, so the tap reaches the object through its
        // place on the board.
        Input.Tap(target.transform.position);
        SceneManager.Step(Frame);
    }

    public void Click(string button)
    {
        // An unknown name throws KeyNotFoundException here, which is why the host checks
        // ContainsKey before calling.
        buttons[button].Click();
        SceneManager.Step(Frame);
    }

    public static void Escape()
    {
        Input.ReleaseKey(KeyCode.Escape);
        SceneManager.Step(Frame);
    }

    /// <summary>The controller that plays a level mode: world 1 index 0..8, world 2 index 0..9.</summary>
    public static string ControllerName(int world, int level) =>
        "GameControllerLevel" + levelNames[world == 1 ? (level + 1) / 2 : 5 + level / 2];

    /// <summary>Sets the level as the level select would, builds its scene and loads it.</summary>
    public static LevelScene Load(int world, int level)
    {
        // Worlds 1 and 2 keep their current level in separate settings. Both are written before
        // the scene is built and loaded, so the scripts see the chosen level.
        GeneralSettings.currentWorld = world;
        if (world == 1) GeneralSettings.currentLevel = level;
        else GeneralSettings.world2CurrentLevel = level;
        var scene = new LevelScene();
        scene.Build(ControllerName(world, level));
        SceneManager.LoadScene();
        return scene;
    }

    /// <summary>
    /// Each call makes a new GameObject named name that holds just the new component. A null parent
    /// leaves the object at the root.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    Text NewText(string name, Transform parent)
    {
        var text = Add<Text>(name, parent);
        text.font = normalFont;
        return text;
    }

    Button NewButton(string name, Transform parent, string controllerMethod)
    {
        var button = Add<Button>(name, parent);
        NewText(name + "Label", button.transform);
        // The method is looked up once, by public name, and invoked with no arguments. If the
        // controller has no such method, method is null and the click throws.
        var method = controller.GetType().GetMethod(controllerMethod);
        button.onClick.AddListener(() => method.Invoke(controller, null));
        // The button is registered under its name for Click and the host's click command. A second
        // button with the same name replaces the first.
        buttons[name] = button;
        return button;
    }

    /// <summary>
    /// GetField only sees public fields. A name the target's type lacks is skipped through ?., so
    /// one wiring list serves controllers whose groups differ.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field)?.SetValue(target, value);

    void Build(string controllerName)
    {
        Add<LanguageManager>("LanguageManager");
        Add<PlayerPrefsController>("PlayerPrefsController");
        var sound = Add<SoundManager>("SoundManager");
        // Every AudioSource field of SoundManager gets its own AudioSource on the manager's
        // object, recorded under the field's name. This way the scripts' calls and the host's
        // readings hit the same component.
        foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            sounds[field.Name] = sound.gameObject.AddComponent<AudioSource>();
            field.SetValue(sound, sounds[field.Name]);
        }
        Add<BannerAndInterstital>("BannerAndInterstital");
        // Each pool's template is an inactive marker, so the template itself never counts as
        // active.
        Add<WrongAnswerObjectPooler>("WrongAnswerPool").pooledObject = Marker("WrongAnswer");
        Add<HintObjectPooler>("HintPool").pooledObject = Marker("Hint");

        // Both types are looked up in the assembly named Game. For example,
        // "GameControllerLevelFive" gives the game type "LevelFiveGameX".
        var controllerType = Type.GetType(controllerName + ", Game");
        var gameType = Type.GetType(controllerName.Replace("GameController", "") + "GameX, Game");
        controller = (MonoBehaviour)new GameObject("GameController").AddComponent(controllerType);
        var canvas = new GameObject("Canvas").transform;

        // The board: the game script with the hidden objects and the background behind them.
        board = new GameObject("Game");
        gameScript = (MonoBehaviour)board.AddComponent(gameType);
        var hiddenParent = new GameObject("HiddenObjects").transform;
        hiddenParent.SetParent(board.transform);
        // Each line has three tab-separated cells: controller name, object name and word. Only
        // this controller's lines are kept, in file order, and a kept line with fewer than three
        // cells throws below.
        var names = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "HiddenObjects.txt"))
            .Select(line => line.Split('\t')).Where(cells => cells[0] == controllerName).ToList();
        for (int i = 0; i < names.Count; i++)
        {
            var hidden = Add<HiddenObject>(names[i][1], hiddenParent);
            // The same cell feeds both the object's name and its translated word.
            hidden.hiddenObjectName = hidden.translatedWord = names[i][2];
            // The objects form a grid, ten to a row and 2 units apart; for example, i = 13 lands
            // at (6, 2, 0). Distinct positions let PlayerView map a hint marker back to its object
            // by x and y.
            hidden.transform.position = new Vector3(2 * (i % 10), 2 * (i / 10), 0);
            hidden.gameObject.AddComponent<Collider2D>();
            hidden.gameObject.AddComponent<SpriteRenderer>();
            Add<Animation>("AnimationHolder", hidden.transform);
            hiddenObjects[hidden.name] = hidden.gameObject;
        }
        // A 100 by 100 collider centred at (9, 9) covers the whole grid, whose positions run from
        // 0 to 18 for up to 100 objects. It sits at z 10, behind the objects at z 0.
        var backgroundCollider = Add<Collider2D>("Background", board.transform);
        backgroundCollider.size = new Vector2(100, 100);
        backgroundCollider.transform.position = new Vector3(9, 9, 10);
        background = backgroundCollider.gameObject;

        // The menus, one object each, as the controller's menus group lists them.
        menus = new MenusL7();
        menus.gamePlayMenu = new GameObject("GamePlayMenu");
        menus.pauseMenu = new GameObject("PauseMenu");
        menus.pauseMenu.AddComponent<Animator>();
        menus.highScoreMenu = new GameObject("HighScoreMenu");
        menus.highScoreMenuScript = menus.highScoreMenu.AddComponent<HighScoreMenu>();
        menus.penaltyPauseMenu = new GameObject("PenaltyPauseMenu");
        menus.startMenu = new GameObject("StartMenu");
        menus.videoForCoinsMenu = new GameObject("VideoForCoinsMenu");
        // All six menus hang under the Canvas object, including the start menu, which PlayerView
        // does not report.
        foreach (var menu in new[] { menus.gamePlayMenu, menus.pauseMenu, menus.highScoreMenu, menus.penaltyPauseMenu, menus.startMenu, menus.videoForCoinsMenu })
            menu.transform.SetParent(canvas);
        // The chained assignment gives the host and the high score menu script the same Text
        // object, so the host reads exactly what the script writes.
        highScorePoints = menus.highScoreMenuScript.pointsText = NewText("Points", menus.highScoreMenu.transform);
        highScoreCoins = menus.highScoreMenuScript.coinsText = NewText("Coins", menus.highScoreMenu.transform);
        var penalty = menus.penaltyPauseMenu.AddComponent<PenaltyPauseMenu>();
        penalty.gameController = controller.gameObject;
        penaltyCountdown = penalty.countdownText = NewText("Countdown", menus.penaltyPauseMenu.transform);
        var menuManager = Add<MenuManager>("MenuManager");
        // The animator is added to the high score menu and handed to MenuManager, so the menu and
        // the manager share one component.
        menuManager.highscoreMenuAnimator = menus.highScoreMenu.AddComponent<Animator>();

        timeText = NewText("TimeText", menus.gamePlayMenu.transform);
        items = new ItemsL7();
        // Fills ItemsL7 through Set with the names item1, item1text and item1AnimHolder up to 4. A
        // name ItemsL7 lacks is skipped silently.
        for (int i = 1; i <= 4; i++)
        {
            var image = Add<Image>("Item" + i, menus.gamePlayMenu.transform);
            var text = NewText("Item" + i + "Text", image.transform);
            var holder = Add<Animation>("Item" + i + "AnimHolder", image.transform);
            Set(items, "item" + i, image);
            Set(items, "item" + i + "text", text);
            Set(items, "item" + i + "AnimHolder", holder.gameObject);
        }
        // Only comboFull is set. The multiplier flags keep their defaults until the controller
        // changes them, which PlayerView reads.
        combos = new CombosL7 { comboFull = Add<Image>("ComboFull", menus.gamePlayMenu.transform) };
        hints = new HintL7();
        // The hint group's button and hint object are the same button, which calls the
        // controller's Hint method.
        hints.btnHint = NewButton("hint", menus.gamePlayMenu.transform, "Hint");
        hints.hint = hints.btnHint.gameObject;
        hints.buttonHintAnimHolder = Add<Animation>("HintAnimHolder", hints.btnHint.transform).gameObject;
        hints.lostCoinsAnimator = Add<Animator>("LostCoins", menus.gamePlayMenu.transform);
        hints.buyCoinsAnimator = Add<Animator>("BuyCoins", menus.gamePlayMenu.transform);
        // These four buttons, together with hint, are the only names the host's click command
        // accepts.
        NewButton("pause", menus.gamePlayMenu.transform, "PauseGame");
        NewButton("resume", menus.pauseMenu.transform, "ResumeGame");
        NewButton("yes", menus.videoForCoinsMenu.transform, "VideoForCoinsYes");
        NewButton("no", menus.videoForCoinsMenu.transform, "VideoForCoinsNo");
        bingos = new BingoL7 { bingo = new GameObject("Bingo") };
        bingos.bingo.transform.SetParent(canvas);
        bingos.bingoAnimator = bingos.bingo.AddComponent<Animator>();
        bingos.bingoMultiplierText = NewText("BingoText", bingos.bingo.transform);

        // Each group is stored under the controller field of the same name. A controller without
        // that field ignores it through Set.
        Set(controller, "scripts", new ScriptsL7 { highScoreScript = menus.highScoreMenuScript, penaltyPauseMenuScript = penalty });
        Set(controller, "items", items);
        Set(controller, "combos", combos);
        Set(controller, "games", new GamesL7 { game1 = board });
        Set(controller, "menus", menus);
        Set(controller, "hints", hints);
        Set(controller, "bingos", bingos);
        Set(controller, "menuManager", menuManager);
        Set(controller, "timeText", timeText);
        Set(controller, "normalFont", normalFont);
        Set(controller, "russianFont", russianFont);
        // The current font starts as normalFont, matching the font every NewText text was given.
        Set(controller, "currentUsedFont", normalFont);

        Set(gameScript, "gameController", controller);
        // The array holds one entry per distinct object name, so a duplicated name in the file
        // gives fewer objects than rows.
        Set(gameScript, "hiddenObjectsInThisGame", hiddenObjects.Values.ToArray() /* in Object_1..N order */);
        // Whether this branch runs depends only on the game type having a public field named
        // items, not on the level number.
        if (gameType.GetField("items") != null)
        {
            // Level nine hands its finds to ItemsL9, which keeps its own references.
            var itemsL9 = Add<ItemsL9>("ItemsL9");
            itemsL9.gameController = controller.gameObject;
            itemsL9.menuManagerObj = menuManager.gameObject;
            itemsL9.hiddenObjects = hiddenParent.gameObject;
            for (int i = 1; i <= 4; i++)
            {
                // Copies the ItemsL7 texts and animation holders into ItemsL9 by reflection, so
                // both groups point at the same objects. The item images are not copied.
                Set(itemsL9, "item" + i + "text", typeof(ItemsL7).GetField("item" + i + "text").GetValue(items));
                Set(itemsL9, "item" + i + "AnimHolder", typeof(ItemsL7).GetField("item" + i + "AnimHolder").GetValue(items));
            }
            Set(gameScript, "items", itemsL9);
        }
    }

    /// <summary>
    /// Builds an inactive object with a SpriteRenderer, used as a pool's template.
    /// </summary>
    static GameObject Marker(string name)
    {
        var marker = new GameObject(name);
        marker.AddComponent<SpriteRenderer>();
        marker.SetActive(false);
        return marker;
    }
}
