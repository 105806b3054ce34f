// Does the part of Unity's scene files: builds each scene that the scripts load, with blank
// placeholder objects and textures and no art, and wires each script's fields as the scene would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Kept beside the engine's own object list. Build clears both lists here, and each Make and Script
/// call appends, so list order is build order, which Find, Press and Print rely on.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The loaded scene's objects and scripts, in the order they were built.
    /// </summary>
    public static readonly List<GameObject> Objects = new List<GameObject>();
    public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();

    public static GameObject Find(string name) => Objects.Find(gameObject => gameObject.name == name);

    /// <summary>
    /// The engine calls this at the end of the frame that takes a load, after clearing its own
    /// objects. The sound object is built first in every scene, so its SoundController heads
    /// Scripts and wins any Press for a method it shares with a later script. An unknown scene name
    /// gets only that object.
    /// </summary>
    public static void Build(string scene)
    {
        Objects.Clear();
        Scripts.Clear();
        SoundController sound = Script<SoundController>(Make("Sound"));
        sound.menuMusic = Make("Menu music").AddComponent<AudioSource>();
        sound.inGameMusic = Make("In-game music").AddComponent<AudioSource>();
        sound.buttonClick = Make("Button click").AddComponent<AudioSource>();
        sound.gameOver = Make("Game over sound").AddComponent<AudioSource>();
        if (scene == "Splash")
            Script<SplashScript>(Make("Splash"));
        if (scene == "MainMenu")
            MainMenu();
        if (scene == "Env")
            Env();
    }

    static void MainMenu()
    {
        Script<UI_Controller>(Make("Menu")).totalRewardTxt = Make("Total stars").AddComponent<Text>();
        PlayerBuyHandler shop = Script<PlayerBuyHandler>(Make("Shop"));
        for (int i = 1; i <= 5; i++)
        {
            // Buy buttons start active and select buttons hidden. Fields are looked up by name, so
            // i from 1 to 5 must match player_1_buy to player_5_buy and selectPlayer_1 to
            // selectPlayer_5.
            Set(shop, "player_" + i + "_buy", Make("Buy " + i));
            Set(shop, "selectPlayer_" + i, Make("Select " + i, false));
        }
        // Five inactive markers named Selected 1 to Selected 5. The tests expect the saved 0-based
        // choice to show the marker one higher, so choice 2 shows Selected 3.
        shop.selectedPlayer = Make("Selected", 5);
        shop.notSufficientCash = Make("Not enough stars", false);
    }

    static void Env()
    {
        Script<LevelManager>(Make("Levels")).LevelList = Make("Level", 17);

        // animationController_Me and PlayerTriggerHandler share this object because the trigger
        // handler finds the controller with GetComponent in its Start.
        GameObject player = Make("Player");
        player.AddComponent<Animator>();
        Script<animationController_Me>(player);
        Script<PlayerTriggerHandler>(player);
        player.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material(), new Material(), new Material() };
        PlayerMateriallHandler skin = Script<PlayerMateriallHandler>(player);
        skin.player_1 = player;
        skin.p_1 = Textures("p_1");
        skin.p_2 = Textures("p_2");

        GameObject walker = Make("Walker");
        walker.AddComponent<NavMeshAgent>();
        walker.AddComponent<Animator>();
        // The walker starts at the origin, so its one point is 10 units away along x. NavMeshAgent
        // moves it there at its speed per scaled second.
        GameObject point = Make("Walk point");
        point.transform.position = new Vector3(10, 0, 0);
        Script<PlayerAnimation>(walker).points = new[] { point.transform };

        GameObject ball = Make("Ball");
        ball.AddComponent<Rigidbody>();
        Script<ballController>(ball);

        Pause pause = Script<Pause>(Make("Game UI"));
        pause.gameOver = Make("Game over", false);
        pause.gameComplete = Make("Completion", false);
        pause.pausePanel = Make("Pause", false);
        pause.objectiveWait = Make("Objective", false);
        pause.storyText = Make("Objective text").AddComponent<Text>();
        pause.loadingBar = Make("Loading bar").AddComponent<Image>().transform;
        pause.TextIndicator = Make("Loading percent").AddComponent<Text>().transform;
        pause.TextLoading = Make("Loading text", false).transform;
        pause.TextLoading.gameObject.AddComponent<Text>().text = "Loading...";
        pause.Loading_img = Make("Loading image", false);
        // Seventeen control sets, built active, one per level. The tests expect all of them hidden
        // while the objective screen is up, and only the selected level's set shown after it
        // closes.
        pause.controlsEnable = Make("Controls", 17, true);
        pause.rateUsPanel = Make("Rate us", false);
        pause.GivenCheckPointTxt = Make("Given check points").AddComponent<Text>();
        pause.CompletedCheckPointTxt = Make("Completed check points").AddComponent<Text>();
        pause.particleOnComplete = Make("Completion particles");
        pause.particleOnComplete.AddComponent<ParticleSystem>();
        pause.fadeImgObj = Make("Fade");
        pause.fadeImg = pause.fadeImgObj.AddComponent<Image>();
        pause.pikUpBtnEnable = Make("Pick up", false);
        GameObject[] promos = Make("Promo", 3);
        promos[0].SetActive(true);
        // Set reaches non-public fields too. Speed 50 is what makes the loading bar read 75% after
        // 1.5 seconds in the tests.
        Set(pause, "NewGameButtons", promos);
        Set(pause, "speed", 50f);
    }

    /// <summary>
    /// Runs the two frames, of no time, that take a pending load and start the new scene.
    /// </summary>
    public static void Settle()
    {
        // The first frame's Updates still run on the old scene with a deltaTime of 0, and the load
        // happens at that frame's end. A Start that loads another scene leaves that load pending
        // after Settle.
        Engine.RunFrame(0);
        Engine.RunFrame(0);
    }

    /// <summary>
    /// A button press: calls the named public method of the first script on an active object that
    /// has it.
    /// </summary>
    public static void Press(string method, object[] arguments)
    {
        // Only the object's activeSelf is checked, not the script's enabled flag. GetMethod by
        // name alone throws AmbiguousMatchException when the script has overloads of that name.
        MonoBehaviour script = Scripts.Find(found => found.gameObject.activeSelf && found.GetType().GetMethod(method) != null);
        // A found method is invoked with DoNotWrapExceptions, so a script's exception reaches the
        // caller as thrown and the program prints its real type.
        if (script == null)
            Console.WriteLine("No script here has " + method);
        else
            script.GetType().GetMethod(method).Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    public static void Print()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + (AudioListener.pause ? ", audio paused" : ""));
        Console.WriteLine("Active: " + string.Join(", ", Objects.Where(gameObject => gameObject.activeSelf).Select(gameObject => gameObject.name)));
        foreach (Text text in Objects.Select(gameObject => gameObject.GetComponent<Text>()).Where(text => text != null))
            Console.WriteLine("  " + text.name + ": " + text.text);
    }

    static GameObject Make(string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        Objects.Add(gameObject);
        return gameObject;
    }

    static GameObject[] Make(string name, int count, bool active = false)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + " " + i, active)).ToArray();
    }

    /// <summary>
    /// Adding the script to Scripts is what makes it reachable by Press; the engine calls its Start
    /// in the next frame it runs.
    /// </summary>
    static T Script<T>(GameObject gameObject) where T : MonoBehaviour, new()
    {
        T script = gameObject.AddComponent<T>();
        Scripts.Add(script);
        return script;
    }

    static Texture[] Textures(string name)
    {
        // Five textures indexed 0 to 4 and named by index, such as p_1[3], so a test can tell from
        // the name which saved choice picked it.
        return Enumerable.Range(0, 5).Select(i => new Texture { name = name + "[" + i + "]" }).ToArray();
    }

    /// <summary>
    /// Sets a field, private ones too, as Unity's scene loader does.
    /// </summary>
    static void Set(object script, string field, object value)
    {
        // The field is looked up on the runtime type. A misspelt name makes GetField return null,
        // and the call then throws NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
