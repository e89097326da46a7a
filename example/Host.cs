// The console host: builds the Menu and Game scenes as Unity would load them (placeholder sprites
// and clips), runs frames of 1/60 s and turns one command a line into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using CyneVik.GameConstructor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text. Start resets the engine loop, hands Build to SceneManager as its
/// scene builder, loads Menu and runs one frame. Main then passes each input line to Run, which
/// turns its verb into a click, a pedal or key press or release, an ad result or a wait. Run then
/// steps frames, one more when that frame changed the scene. Build refills the static buttons and
/// pedals tables by name for each scene, so Run can reach only the current scene's controls. player
/// and best point into the Game scene, and Status reads them only while the active scene is not
/// Menu.
/// </summary>
public class Host
{
    /// <summary>
    /// Fixed frame length of about 0.0167 s; wait turns seconds into whole frames of this size.
    /// </summary>
    public const float Frame = 1f / 60;
    /// <summary>
    /// Buttons and Toggles alike, by name. AddButton and AddToggle fill it, and Build clears it, so
    /// stale names from the last scene find nothing.
    /// </summary>
    public static Dictionary<string, IPointerClickHandler> buttons = new Dictionary<string, IPointerClickHandler>();
    /// <summary>
    /// Pedals by name (left, right). hold and release try this table first, and read the name as a
    /// KeyCode only when it is not a pedal.
    /// </summary>
    public static Dictionary<string, ButtonUIController> pedals = new Dictionary<string, ButtonUIController>();
    /// <summary>
    /// Set when the Game scene is built. It still points at the old car after a return to Menu, but
    /// Status reads it only outside Menu.
    /// </summary>
    public static PlayerMover player;
    public static Text best;

    /// <summary>
    /// Prints the state once after startup and once after each command, until ReadLine returns null
    /// at the end of input.
    /// </summary>
    static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        // Gives float parsing and printing a dot whatever the machine's culture, so "wait 0.5"
        // parses and Status prints values like 1.5.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Clears objects, preferences, held keys and the ad result left by an earlier run, so each
        // Start begins from the same state.
        EngineLoop.Reset();
        // Must come before LoadScene, which calls the builder straight away.
        SceneManager.builder = Build;
        SceneManager.LoadScene("Menu");
        // Lets the Menu scripts' Start run before the first Status reads the menu's texts.
        EngineLoop.Step(Frame);
    }

    public static void Run(string command)
    {
        // Splits off only the verb; the rest, spaces included, is the name. For example, "wait 2"
        // gives name "2", and a lone verb gives an empty name.
        string[] words = command.Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        PointerEventData pointer = new PointerEventData();
        // click and toggle share one table. An unknown name does nothing.
        if ((words[0] == "click" || words[0] == "toggle") && buttons.ContainsKey(name)) buttons[name].OnPointerClick(pointer);
        // A name that is not a pedal must be a KeyCode member, or Enum.Parse throws and ends Main.
        if (words[0] == "hold" && pedals.ContainsKey(name)) pedals[name].OnPointerDown(pointer);
        else if (words[0] == "hold") Input.held.Add(Enum.Parse<KeyCode>(name));
        if (words[0] == "release" && pedals.ContainsKey(name)) pedals[name].OnPointerUp(pointer);
        else if (words[0] == "release") Input.held.Remove(Enum.Parse<KeyCode>(name));
        // none clears the result so no ad is ready. Any other name is parsed case-insensitively,
        // so finished, skipped or failed sets how the next shown ad ends.
        if (words[0] == "ads") Advertisement.result = name == "none" ? null : Enum.Parse<ShowResult>(name, true);
        // Other verbs run no frames here. For wait 1: 1 / (1/60) = 60 frames. For wait 0.01: 0.6
        // rounds to 1 frame.
        for (int i = words[0] == "wait" ? (int)Math.Round(float.Parse(name) / Frame) : 0; i > 0; i--)
        {
            EngineLoop.Step(Frame);
        }
        // A scene loaded inside the frame (a held key) starts on the next one.
        string scene = SceneManager.GetActiveScene().name;
        EngineLoop.Step(Frame);
        // Compares with the scene read before the frame, so the new scene's scripts have run Start
        // before Status.
        if (SceneManager.GetActiveScene().name != scene) EngineLoop.Step(Frame);
    }

    /// <summary>
    /// Builds one line of fields joined by " | ". In Menu it shows the menu's texts and settings;
    /// otherwise it shows the run's static state and object counts.
    /// </summary>
    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene == "Menu")
        {
            UIManagerMenu menu = UIManagerMenu.Instance;
            // car is the shown sprite's index in playerCars, or -1 if it matches none. buy shows
            // "-" while the button is hidden. banked is 0 when countCoins was never saved.
            return string.Join(" | ", scene,
                "coins: " + menu.coinsText.text,
                "best: " + menu.highScoreText.text,
                "car: " + Array.IndexOf(GameConstructor.Instance.playerCars, menu.playerCarSprite.sprite),
                "lock: " + OnOff(menu.lockGameObject.activeSelf),
                "buy: " + (menu.buyButton.gameObject.activeSelf ? menu.buyButtonText.text : "-"),
                "play: " + OnOff(menu.playButton.interactable),
                "music: " + MusicManager.Instance.transform.FindChild("Music").GetComponent<AudioSource>().volume.ToString("0.##"),
                "sound: " + AudioListener.volume.ToString("0.##"),
                "banked: " + PlayerPrefs.GetInt("countCoins"));
        }
        // score is cast to int, so 12.9 shows 12. traffic and road coins count live objects by
        // tag; the prefabs are not counted because AddSpawner removed them from
        // EngineLoop.objects.
        return string.Join(" | ", scene,
            "score: " + (int)PlayerMover.totalScore,
            "coins: " + PlayerMover.coins,
            "speed: " + PlayerMover.speed.ToString("0.##"),
            "x: " + player.transform.position.x.ToString("0.##"),
            "crashed: " + (PlayerMover.crashed ? "yes" : "no"),
            "gameover: " + OnOff(UiManagerGame.Instance.gameOverPanel.activeSelf),
            "best: " + best.text,
            "traffic: " + EngineLoop.objects.FindAll(go => go && go.tag == "Car").Count,
            "road coins: " + EngineLoop.objects.FindAll(go => go && go.tag == "Coin").Count);
    }

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    // The scenes' contents, as Unity would read them from the scene files.
    static void Build(string scene)
    {
        // Both tables start empty, so names cannot reach controls of the scene just unloaded.
        buttons.Clear();
        pedals.Clear();
        if (scene == "Menu")
        {
            // GameConstructor and AdManager keep the first Managers object across loads. When Menu
            // is built again, GameConstructor's Awake, run inside AddComponent, destroys this new
            // copy, so the first settings stay in use.
            GameObject managers = new GameObject("Managers");
            GameConstructor settings = managers.AddComponent<GameConstructor>();
            settings.playerCars = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };
            settings.costPlayerCars = new int[] { 0, 100, 500 };
            settings.trafficCars = new Sprite[] { new Sprite(), new Sprite() };
            settings.coinSprite = new Sprite();
            settings.musicMain = new AudioClip[] { new AudioClip { length = 120 }, new AudioClip { length = 90 } };
            managers.AddComponent<MusicManager>();
            managers.AddComponent<SoundManager>();
            managers.AddComponent<ScoreManager>();
            managers.AddComponent<AdManager>();

            UIManagerMenu menu = new GameObject("Garage").AddComponent<UIManagerMenu>();
            menu.coinsText = new GameObject("Coins").AddComponent<Text>();
            menu.highScoreText = new GameObject("Best").AddComponent<Text>();
            menu.playerCarSprite = new GameObject("Car").AddComponent<Image>();
            menu.lockGameObject = new GameObject("Lock");
            menu.buyButton = AddButton("buy", null, null);
            menu.buyButtonText = Child("Text", menu.buyButton.transform, 0, 0).AddComponent<Text>();
            // Play, prev and next call the menu's methods directly as click listeners; buy gets no
            // listener here.
            menu.playButton = AddButton("play", null, menu.PlayGame);
            AddButton("prev", null, menu.PrevCar);
            AddButton("next", null, menu.NextCar);
            // Toggles go into buttons too, so "click music" and "toggle music" both flip them. The
            // Image starts on the active sprite.
            AddToggle("music").AddComponent<MusicUpdater>();
            AddToggle("sound").AddComponent<SoundUpdater>();
            new GameObject("Cheats").AddComponent<CheatcodeScript>();
            return;
        }

        UiManagerGame ui = new GameObject("UI").AddComponent<UiManagerGame>();
        GameplayManager gameplay = new GameObject("Gameplay").AddComponent<GameplayManager>();
        Transform panel = (ui.gameOverPanel = new GameObject("GameOver")).transform;
        // A Button ignores clicks while its object is inactive in the hierarchy, so these six
        // respond only while the panel is active.
        AddButton("menu", panel, ui.GoMenu);
        AddButton("restart", panel, ui.RestartGame);
        AddButton("double", panel, ui.DoubleScore);
        AddButton("garage", panel, gameplay.GoToGarage);
        AddButton("replay", panel, gameplay.RestartGame);
        AddButton("bonus", panel, gameplay.DoubleScore);
        GameObject hud = new GameObject("HUD");
        // The HUD holds the pedals, so hiding it on game over also disables them.
        ui.hidesOnGameOVer = new GameObject[] { hud };
        HighScore highScore = new GameObject("HighScore").AddComponent<HighScore>();
        // Kept in best so Status can read the best score without looking up HighScore.
        best = highScore.highScoreText = new GameObject("Best").AddComponent<Text>();

        // PlayerMover.Start sets this SpriteRenderer's sprite, and the collider is what the
        // trigger pass tests against traffic, coins and the Destroyer box.
        GameObject car = new GameObject("Player");
        car.AddComponent<SpriteRenderer>();
        car.AddComponent<BoxCollider2D>();
        player = car.AddComponent<PlayerMover>();
        // PlayerMover adds the two pedals' input, so the endValue of -1 steers left and 1 steers
        // right.
        player.leftPedal = AddPedal("left", hud.transform, -1);
        player.rightPedal = AddPedal("right", hud.transform, 1);
        // Riding with the player: traffic straight ahead, coins ahead in the right lane.
        AddSpawner(car.transform, 0, TypeMoverObject.TrafficCar, "Car");
        AddSpawner(car.transform, 1.5f, TypeMoverObject.Coin, "Coin");
        // As a child of the car it keeps its offset and moves with the car.
        GameObject area = Child("Destroyer", car.transform, 0, 3);
        area.AddComponent<Destroyer>();
        BoxCollider2D box = area.AddComponent<BoxCollider2D>();
        box.size = new Vector2(10, 10);
        box.isTrigger = true;
    }

    /// <summary>
    /// SetParent runs before localPosition is set, so the world position is the parent's plus (x,
    /// y). With a null parent, (x, y) is the world position.
    /// </summary>
    static GameObject Child(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A name used twice keeps only the last button. A null onClick leaves the button without
    /// listeners.
    /// </summary>
    static Button AddButton(string name, Transform parent, Action onClick)
    {
        Button button = Child(name, parent, 0, 0).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        buttons[name] = button;
        return button;
    }

    static GameObject AddToggle(string name)
    {
        GameObject go = new GameObject(name);
        buttons[name] = go.AddComponent<Toggle>();
        Sprite active = new Sprite();
        go.AddComponent<Image>().sprite = active;
        ToggleSprites sprites = go.AddComponent<ToggleSprites>();
        sprites.activeSrpite = active;
        sprites.inactiveSprite = new Sprite();
        return go;
    }

    static ButtonUIController AddPedal(string name, Transform hud, float endValue)
    {
        ButtonUIController pedal = Child(name, hud, 0, 0).AddComponent<ButtonUIController>();
        pedal.endValue = endValue;
        pedals[name] = pedal;
        return pedal;
    }

    /// <summary>
    /// Each spawner sits 6 units ahead of the car at the given x offset and moves with it.
    /// </summary>
    static void AddSpawner(Transform car, float x, TypeMoverObject type, string tag)
    {
        Instantiator spawner = Child(tag, car, x, 6).AddComponent<Instantiator>();
        spawner.typeMoverObject = type;
        // Unity keeps prefabs outside the scene: they take no part in play.
        GameObject prefab = spawner.trafficCarPrefab = spawner.coinPrefab = new GameObject(tag);
        prefab.tag = tag;
        prefab.AddComponent<SpriteRenderer>();
        // Out of objects, the prefab gets no Update and no triggers and is not counted, yet
        // Instantiate can still copy it.
        EngineLoop.objects.Remove(prefab);
    }
}
