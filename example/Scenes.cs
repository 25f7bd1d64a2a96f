// The engine's part for this game: its build settings, the two scenes made of the game's own
// classes on plain placeholder boxes (no art), and the typed lines that drive them step by step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the objects of the last built scene in static fields for Status and the tests; building
/// scene 0 reassigns only the menu fields, so the game fields still point at destroyed objects of
/// an earlier game scene.
/// </summary>
public static class Scenes
{
    public static int index;
    public static GameObject canvas, playButton, player, body, temporaryPlayer, crossHair, bomb, bombIcon, muzzleFlash, shaker, boom;
    public static GameObject[] enemies, items;
    public static Camera camera;
    public static Text scoreText, highScore;
    public static Slider slider;
    public static AudioSource menuAudio, engine;
    /// <summary>
    /// Button name to the object that must be showing and the action a press runs; each Build
    /// starts it afresh, so only the current scene's buttons answer.
    /// </summary>
    static Dictionary<string, (GameObject shown, Action press)> buttons;

    // A new run: scene 0 with time running; PlayerPrefs stay for the life of the process.
    public static void Start()
    {
        // A pause can leave the time scale at 0 and Exit sets isPlaying false, so both are reset
        // here.
        Time.timeScale = 1;
        Application.isPlaying = true;
        Input.held.Clear();
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(0);
    }

    static void Build(int sceneIndex)
    {
        index = sceneIndex;
        buttons = new Dictionary<string, (GameObject, Action)>();
        // Game objects are made before the menu's, and each step walks the scene in the order
        // objects were made, so the game's behaviours get every message before the menu's do.
        if (sceneIndex == 1)
        {
            Game();
        }
        Menu(sceneIndex == 0);
    }

    static void Menu(bool startMenu)
    {
        canvas = Make("Canvas", active: startMenu);
        playButton = Make("Play", parent: canvas);
        menuAudio = Make("MenuAudio").AddComponent<AudioSource>();
        highScore = Make("HighScore", parent: canvas).AddComponent<Text>();
        slider = Make("Volume", parent: canvas).AddComponent<Slider>();
        slider.value = 1;
        AudioClip click = new AudioClip { name = "Click" }, pause = new AudioClip { name = "Pause" };
        MenuManager manager = Add<MenuManager>(Make("MenuManager"), "MainCanvas", canvas, "startMenu", startMenu, "playButton", playButton,
            "audiosource", menuAudio, "minMaxPitch", new Vector2(0.9f, 1.1f), "pauseSound", pause, "highScore", highScore, "audioSlider", slider);
        // On the start menu Play starts the game; in the game scene the same button pauses or
        // resumes, and Restart is added beside it.
        Action play = startMenu ? () => manager.RestartOrStartGame(click) : () => manager.PauseOrPlay(pause);
        buttons["Play"] = (playButton, play);
        if (!startMenu)
        {
            buttons["Restart"] = (Make("Restart", parent: canvas), () => manager.RestartOrStartGame(click));
        }
        buttons["Exit"] = (Make("Exit", parent: canvas), () => manager.Exit(click));
    }

    static void Game()
    {
        GameObject cameraObject = Make("Main Camera");
        cameraObject.transform.position = new Vector3(0, 20, 8);
        // The camera looks straight down from 20 up: Euler 90 about x turns the screen's up into
        // +z. With the stub's 800 by 600 pixels and size 10 a pixel is 1/30 unit, so screen 520,
        // 420 lands at 4, 20, 12, the crosshair spot the click test expects.
        cameraObject.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        camera = cameraObject.AddComponent<Camera>();
        Transform[] spawnPoints = new[] { Make("SpawnLeft", -3, 30).transform, Make("SpawnRight", 3, 30).transform };
        GameObject smallBoom = Boom("SmallBoom");
        // Boom leaves a Debris item behind, which makes its objectSpawner true; SmallBoom is given
        // no leaves.
        boom = Boom("Boom", Item("Debris", false, "destroy", true));

        player = Solid(Make("Player", tag: "Player"), 2, 4);
        body = Make("Body", parent: player);
        engine = player.AddComponent<AudioSource>();
        Add<PlayerController>(player, "speed", 0.2f, "rotSpeed", 10f, "LeftBound", Make("LeftBound", -4).transform, "RightBound", Make("RightBound", 4).transform,
            "Body", body.transform, "audioSource", engine, "minmMaxPitch", new Vector2(0.8f, 1.5f), "boom", boom);
        // An object with no components: the crash tests expect GameManager.Player to become it and
        // a chasing car to head for it once the car is gone.
        temporaryPlayer = Make("TemporaryPlayer");
        scoreText = Make("Score").AddComponent<Text>();
        Add<GameManager>(Make("GameManager"), "getGameSpeed", 0.3f, "getPlayer", player, "temporaryPlayer", temporaryPlayer, "getSpawnPoints", new[] { Make("ParkLeft", -3, 60).transform, Make("ParkRight", 3, 60).transform }, "scoreText", scoreText);

        shaker = Make("CamShaker", active: false);
        Add<CamShaker>(shaker, "time", 0.5f, "shakeMultiplier", 0.2f, "shakerObject", cameraObject);
        crossHair = Make("CrossHair", 0, 8);
        // As a child of the crosshair the bomb moves with it; it stays inactive until a shot, and
        // its 2 by 2 box is what meets cars and items.
        bomb = Solid(Make("Bomb", parent: crossHair, tag: "MobileDestroyer", active: false), 2, 2);
        Add<BoomMaker>(bomb, "boom", boom, "smallBoom", smallBoom, "camShaker", shaker);
        bombIcon = Make("BombIcon");
        muzzleFlash = Make("MuzzleFlash", active: false);
        Add<Shooter>(Make("Shooter"), "mobileDestroyer", bomb, "crossHair", crossHair, "bombIcon", bombIcon, "musssleFlash", muzzleFlash);

        enemies = new GameObject[3];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = Solid(Make("EnemyCar", 3, 60, tag: "Car", active: false), 2, 4);
            enemies[i].AddComponent<NavMeshAgent>().speed = 5;
            // The Range trigger shares its car's root, so contacts never pair the two, and at 8 by
            // 10 it meets the player well before the car's 2 by 4 box does.
            ColliderCheker range = Solid(Make("Range", parent: enemies[i]), 8, 10, true).AddComponent<ColliderCheker>();
            Add<EnemyAI>(enemies[i], "colliderCheker", range, "boom", boom);
        }
        Add<EnemyVehicleManager>(Make("EnemyVehicleManager"), "enemyCars", enemies, "minTime", 2f, "maxTime", 4f, "SpawnPoint", spawnPoints);

        // Index 0 is the soft Crate, which leaves a Wreck, 1 the hard Barrier and 2 the Cone, the
        // only one with no destroy field set.
        items = new[] { Item("Crate", true, "softObject", true, "objects", new[] { Item("Wreck", false, "destroy", true) }, "destroy", true), Item("Barrier", true, "destroy", true), Item("Cone", true) };
        Add<ItemSpawner>(Make("ItemSpawner"), "upLeftPoint", Make("UpLeft", -4, 40).transform, "upRightPoint", Make("UpRight", 4, 40).transform,
            "softObjects", new[] { items[0] }, "hardObjects", new[] { items[1] }, "smallProps", new[] { items[2] }, "maxSoftObjects", 3, "maxHardObjects", 3, "maxSmallProps", 5,
            "timeSoftObject", new Vector2(1, 2), "timeHardObject", new Vector2(1, 2), "timeSmallProps", new Vector2(0.5f, 1), "bigObjectSize", new Vector2(1, 2), "smallObjectSize", new Vector2(0.3f, 0.6f));
        // Only 1 long at z -10; the tests put things at z -9 or -9.5 so that their boxes reach it.
        Solid(Make("Destroyer", 0, -10, tag: "Destroyer"), 40, 1);
    }

    // A placeholder in the running scene, at x, 0, z from its parent.
    public static GameObject Make(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject made = new GameObject(name) { tag = tag };
        // The parent is set first, so x and z count from it; the GameObject constructor has
        // already put the object into Engine.scene.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, 0, z);
        made.SetActive(active);
        return made;
    }

    static GameObject Solid(GameObject made, float width, float length, bool trigger = false)
    {
        // Every solid is 2 high, so solids at y 0 always overlap in height and contacts come down
        // to x and z.
        made.transform.localScale = new Vector3(width, 2, length);
        made.AddComponent<Collider>().isTrigger = trigger;
        return made;
    }

    // A prefab is kept out of the running scene: only its copies run.
    static GameObject Prefab(GameObject made)
    {
        // Out of Engine.scene it is never found and never stepped; Instantiate's copies are new
        // GameObjects, which do join the scene.
        Engine.scene.Remove(made);
        return made;
    }

    static GameObject Boom(string name, params GameObject[] leaves)
    {
        GameObject boom = Prefab(Make(name));
        boom.AddComponent<AudioSource>();
        Add<ObjectDeactivator>(boom, "minMaxPitch", new Vector2(0.8f, 1.2f), "minMaxVolume", new Vector2(0.5f, 1), "timeToEnd", 1f,
            "clips", new[] { new AudioClip { name = name } }, "objects", leaves, "objectSpawner", leaves.Length > 0, "destroy", true);
        return boom;
    }

    static GameObject Item(string name, bool sound, params object[] fields)
    {
        GameObject item = Prefab(Solid(Make(name), 1, 1));
        item.AddComponent<PropsManager>();
        if (sound)
        {
            item.AddComponent<AudioSource>();
        }
        // The caller's fields go first and the shared ones follow; Set assigns in order, so a name
        // given twice keeps its later value.
        Add<ObjectDeactivator>(item, fields.Concat(new object[] { "minMaxPitch", new Vector2(0.9f, 1.1f), "minMaxVolume", new Vector2(0.2f, 0.4f),
            "timeToEnd", 8f, "clips", new[] { new AudioClip { name = name } } }).ToArray());
        return item;
    }

    // Sets serialized fields by name, as the engine does when it loads a scene.
    public static T Add<T>(GameObject made, params object[] fields) where T : Component, new()
    {
        T component = made.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    public static void Set(object target, params object[] fields)
    {
        // Name and value pairs, public or private. An unknown name makes GetField return null so
        // SetValue throws, and an odd count runs past the array's end.
        for (int i = 0; i < fields.Length; i += 2)
        {
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }

    // Runs one typed line and answers with the status line, or with the lines it takes.
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "", first = words.Length > 1 ? words[1] : "", second = words.Length > 2 ? words[2] : "";
        // Enum.TryParse also takes numbers, so IsDefined rejects one that names no key.
        bool key = Enum.TryParse(first, out KeyCode code) && Enum.IsDefined(code);
        // The non-short-circuit & runs both TryParse calls every time, leaving x and y definitely
        // assigned for the mouse and click cases.
        bool point = words.Length == 3 & float.TryParse(first, out float x) & float.TryParse(second, out float y);
        switch (verb)
        {
            case "wait" when words.Length == 2 && int.TryParse(first, out int steps):
                Steps(steps);
                break;
            case "hold" when words.Length == 3 && key && int.TryParse(second, out int steps) && steps > 0:
                Hold(code, steps);
                break;
            case "press" when words.Length == 2 && key:
                Hold(code, 1);
                break;
            case "mouse" when point:
                Input.mousePosition = new Vector3(x, y, 0);
                Steps(1);
                break;
            case "click" when point:
                Input.mousePosition = new Vector3(x, y, 0);
                Hold(KeyCode.Mouse0, 1);
                break;
            // A hidden button's press is ignored but the status still comes back; a name not in
            // this scene gets the usage text.
            case "button" when words.Length == 2 && buttons.TryGetValue(first, out var button):
                if (button.shown.activeInHierarchy)
                {
                    button.press();
                }
                break;
            // No step runs, so whatever reads the slider sees the new value at the next step.
            case "slider" when words.Length == 2 && float.TryParse(first, out float value):
                slider.value = value;
                break;
            default:
                return "lines: wait N | hold A|D|LeftArrow|RightArrow N | press Escape | mouse X Y | click X Y | button Play|Restart|Exit | slider V";
        }
        return Status();
    }

    static void Hold(KeyCode code, int steps)
    {
        // Step clears down at the end of each step, so GetKeyDown holds in the first step only,
        // while GetKey holds through all of them.
        Input.held.Add(code);
        Input.down.Add(code);
        Steps(steps);
        Input.held.Remove(code);
    }

    static void Steps(int steps)
    {
        // Stops once Application.isPlaying turns false, as after Exit.
        for (int i = 0; i < steps && Application.isPlaying; i++)
        {
            Engine.Step();
        }
    }

    static string Status()
    {
        string status = $"scene {index}" + (index == 1 ? $" | score {scoreText.text}" : "") + $" | {highScore.text} | menu {On(canvas)} play {On(playButton)} | time {Time.timeScale}";
        if (index == 0)
        {
            return status;
        }
        Quaternion lean = body.transform.rotation;
        // The lean is the turn about y read as 2 atan2(y, w): a 30 degree turn has y sin 15 and w
        // cos 15. player == null holds once the car is destroyed, through Object's ==. Items and
        // booms count only active scene objects; booms are the ObjectDeactivators whose name holds
        // Boom, big or small.
        return status + " | car " + (player == null ? "destroyed" : $"x {player.transform.position.x:0.00} lean {2 * MathF.Atan2(lean.y, lean.w) * Mathf.Rad2Deg:0.0} pitch {engine.pitch:0.00}")
            + $" | bomb {On(bombIcon)} | crosshair {crossHair.transform.position.x:0.00} {crossHair.transform.position.z:0.00} | camera {camera.transform.position}"
            + " | enemies " + string.Join(" ", enemies.Where(e => e.activeSelf).Select(e => e.transform.position))
            + $" | items {UnityEngine.Object.FindObjectsOfType<PropsManager>().Length} booms {UnityEngine.Object.FindObjectsOfType<ObjectDeactivator>().Count(d => d.gameObject.name.Contains("Boom"))}";
    }

    static string On(GameObject shown) => shown.activeInHierarchy ? "on" : "off";
}
