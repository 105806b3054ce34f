using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene through example/ as the program does, runs frames and presses
/// buttons by calling the scripts' own methods.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        // xUnit builds a new instance for each test, so this runs before each one. A fresh temp
        // file starts empty, so every saved key reads 0 until a test sets it.
        PlayerPrefs.path = Path.GetTempFileName();
        Engine.BuildScene = Scenes.Build;
        Application.platform = RuntimePlatform.Android;
        // timeScale, the audio pause and the level are statics that an earlier test may have left
        // changed, for instance at 0.01 after a pause.
        Time.timeScale = 1;
        AudioListener.pause = false;
        LevelController.SelectedLevel = 1;
    }

    static void Load(string scene)
    {
        // LoadLevel only marks the scene pending. Settle's two frames build it and run its Starts,
        // so the scripts have read the level and saved values when this returns.
        Application.LoadLevel(scene);
        Scenes.Settle();
    }

    static T Script<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static bool Active(string name) => Scenes.Find(name).activeSelf;

    /// <summary>
    /// The space after the group name keeps Select from matching Selected 1, and Level from
    /// matching Levels.
    /// </summary>
    static string[] ActiveOf(string group) =>
        Scenes.Objects.Where(gameObject => gameObject.activeSelf && gameObject.name.StartsWith(group + " ")).Select(gameObject => gameObject.name).ToArray();

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// Env at the given level, past its objective screen.
    /// </summary>
    static Pause Play(int level)
    {
        LevelController.SelectedLevel = level;
        Load("Env");
        Pause pause = Script<Pause>();
        // Closing the objective screen puts timeScale back to 1 and shows the level's controls, so
        // the test starts from normal play.
        pause.ObjectiveWait_Off();
        return pause;
    }

    [Fact]
    public void SplashStartsTheMenuMusicAndLoadsMainMenuAfterThreeSeconds()
    {
        Load("Splash");
        Assert.Contains("Sound plays: Menu music", Printed());
        // Settling added no time, so these frames bring the clock to 2.9 and then 3 seconds. The
        // menu loads within the 3-second frame because due invokes and coroutines run before the
        // pending load is taken at the frame's end.
        Engine.RunFrame(2.9f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.RunFrame(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BuyingSpendsTheStarsAndOwnsTheCharacterOnlyWhenThereAreEnough()
    {
        // Stars are saved before loading so the shop reads this balance when it starts. 4500 less
        // the 4000 that character 2 costs leaves 500, too few for character 3.
        PlayerPrefs.SetInt("TotalStars", 4500);
        Load("MainMenu");
        PlayerBuyHandler shop = Script<PlayerBuyHandler>();
        shop.BuyPlayer_2_();
        Assert.Equal(500, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal("500", Scenes.Find("Total stars").GetComponent<Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("BuyPlayer_2"));
        Assert.False(Active("Buy 2"));
        Assert.True(Active("Select 2"));

        shop.BuyPlayer_3_();
        Assert.True(Active("Not enough stars"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalStars"));
        Assert.True(Active("Buy 3"));
        shop.NoEnoughCash_Off();
        Assert.False(Active("Not enough stars"));

        // Character 1 is expected to be bought even with only 500 stars left.
        shop.BuyPlayer_1_();
        Assert.Equal(1, PlayerPrefs.GetInt("BuyPlayer_1"));
        Assert.False(Active("Buy 1"));
    }

    [Fact]
    public void CharactersThreeToFiveCostFiveSixAndSevenThousandStars()
    {
        // 11000 is exactly 6000 for character 4 plus 5000 for character 3, which leaves nothing
        // for character 5 at 7000.
        PlayerPrefs.SetInt("TotalStars", 11000);
        Load("MainMenu");
        PlayerBuyHandler shop = Script<PlayerBuyHandler>();
        shop.BuyPlayer_4_();
        shop.BuyPlayer_3_();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(new[] { 3, 4 }, new[] { PlayerPrefs.GetInt("BuyPlayer_3"), PlayerPrefs.GetInt("BuyPlayer_4") });
        shop.BuyPlayer_5();
        Assert.Equal(0, PlayerPrefs.GetInt("BuyPlayer_5"));
        Assert.True(Active("Not enough stars"));

        PlayerPrefs.SetInt("TotalStars", 7000);
        Load("MainMenu");
        Script<PlayerBuyHandler>().BuyPlayer_5();
        Assert.Equal(0, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(5, PlayerPrefs.GetInt("BuyPlayer_5"));
        Assert.False(Active("Buy 5"));
    }

    [Fact]
    public void TheShopShowsWhatIsSavedAsOwnedAndChosen()
    {
        PlayerPrefs.SetInt("BuyPlayer_3", 3);
        // Ownership is expected only when the saved value equals the character's own number: 3 for
        // character 3 hides its buy button, but 4 for character 5 does not.
        PlayerPrefs.SetInt("BuyPlayer_5", 4);
        // The saved choice is 0-based, so 2 marks Selected 3, and the chosen character shows no
        // select button.
        PlayerPrefs.SetInt("SelectedPlayer", 2);
        Load("MainMenu");
        Assert.False(Active("Buy 3"));
        Assert.True(Active("Buy 5"));
        Assert.Equal(new[] { "Selected 3" }, ActiveOf("Selected"));
        Assert.Empty(ActiveOf("Select"));

        // A negative choice is expected to mark the first character, while the owned character 3
        // shows its select button.
        PlayerPrefs.SetInt("SelectedPlayer", -1);
        Load("MainMenu");
        Assert.Equal(new[] { "Selected 1" }, ActiveOf("Selected"));
        Assert.Equal(new[] { "Select 3" }, ActiveOf("Select"));
    }

    [Fact]
    public void SelectingACharacterSavesItAndMovesTheMarker()
    {
        Load("MainMenu");
        Script<PlayerBuyHandler>().BuyPlayer_1_();
        Script<PlayerBuyHandler>().SelectedPlayer(4);
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedPlayer"));
        Assert.Equal(new[] { "Selected 5" }, ActiveOf("Selected"));
        Assert.False(Active("Select 5"));
        Assert.True(Active("Select 1"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void ThePlayerWearsTheSavedCharactersTextures(int character)
    {
        PlayerPrefs.SetInt("SelectedPlayer", character);
        Load("Env");
        Material[] materials = Scenes.Find("Player").GetComponent<SkinnedMeshRenderer>().materials;
        // Textures are named by their index, so these names prove which saved choice was used;
        // material 1 gets no texture.
        Assert.Equal("p_1[" + character + "]", materials[2].mainTexture.name);
        Assert.Equal("p_2[" + character + "]", materials[0].mainTexture.name);
        Assert.Null(materials[1].mainTexture);
    }

    [Fact]
    public void TheSelectedLevelIsTheOneShownAndPastSeventeenEnvLoadsAgain()
    {
        LevelController.SelectedLevel = 5;
        Load("Env");
        Assert.Equal(new[] { "Level 5" }, ActiveOf("Level"));

        // Past the last level, the scene loads Env again while settling, and one more frame takes
        // that load, so Levels is a new object. That frame ends with the build and runs no Start,
        // so no level is active yet.
        LevelController.SelectedLevel = 18;
        Load("Env");
        GameObject levels = Scenes.Find("Levels");
        Engine.RunFrame(0);
        Assert.NotSame(levels, Scenes.Find("Levels"));
        Assert.Empty(ActiveOf("Level"));
    }

    [Fact]
    public void TheObjectiveScreenHoldsTimeUntilItIsClosed()
    {
        LevelController.SelectedLevel = 3;
        Load("Env");
        Assert.Equal("Go To The Doctor Room And Check The Old Man", Scenes.Find("Objective text").GetComponent<Text>().text);
        // The objective screen slows time to 0.01 rather than stopping it, and no control set
        // shows until the screen closes.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(Active("Objective"));
        Assert.Empty(ActiveOf("Controls"));
        Assert.Contains("Sound plays: In-game music", Printed());

        Script<Pause>().ObjectiveWait_Off();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Objective"));
        Assert.Equal(new[] { "Controls 3" }, ActiveOf("Controls"));
    }

    [Fact]
    public void PauseStopsTheLevelAndResumeUndoesIt()
    {
        Pause pause = Play(2);
        Printed();
        pause.PausePanel();
        Assert.Empty(ActiveOf("Controls"));
        Assert.True(AudioListener.pause);
        Assert.Equal(0.01f, Time.timeScale);
        Assert.True(Active("Pause"));
        Assert.Contains("Ad: interstitial", Printed());

        pause.Resume();
        Assert.Equal(new[] { "Controls 2" }, ActiveOf("Controls"));
        Assert.False(AudioListener.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("Pause"));
    }

    [Fact]
    public void GameOverShowsItsPanelAndSound()
    {
        Play(1).GameOver();
        Assert.True(Active("Game over"));
        Assert.Contains("Sound plays: Game over sound", Printed());
    }

    [Fact]
    public void ClosingTheRatingPanelShowsTheCompletionPanel()
    {
        Pause pause = Play(1);
        pause.RateUsPanel();
        Assert.True(Active("Rate us"));
        pause.RateUsPanel_Off();
        Assert.False(Active("Rate us"));
        Assert.True(Active("Completion"));
        // ParticleSystem.time changes only through Simulate, so a value of 1 shows the completion
        // particles were simulated to one second.
        Assert.Equal(1, Scenes.Find("Completion particles").GetComponent<ParticleSystem>().time);
    }

    [Fact]
    public void RatingOpensTheStoreOfThePlatform()
    {
        Pause pause = Play(1);
        pause.RateUsPanel();
        pause.GoTorateUS_OnComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs_"));
        Assert.False(Active("Rate us"));
        // Android opens the store through the market scheme, WebGL opens it through the web store
        // page, and any other platform opens nothing.
        Assert.Contains("Open URL market://details?id=" + Application.identifier, Printed());

        Application.platform = RuntimePlatform.WebGLPlayer;
        pause.GoTorateUS_OnComplete();
        Assert.Contains("Open URL http://play.google.com/store/apps/details?id=" + Application.identifier, Printed());

        Application.platform = RuntimePlatform.LinuxPlayer;
        pause.GoTorateUS_OnComplete();
        Assert.DoesNotContain("Open URL", Printed());
    }

    [Fact]
    public void HomeRestoresTimeAndAudioAndLoadsTheMainMenu()
    {
        Pause pause = Play(2);
        pause.PausePanel();
        pause.Home();
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Empty(ActiveOf("Controls"));
        Assert.True(Active("Loading image"));
        // Home only requests the load and shows the loading image; one frame takes the load.
        Engine.RunFrame(0);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void RetryReloadsTheLevelAndRetryOnCompleteTheSavedOne()
    {
        Pause pause = Play(4);
        pause.PausePanel();
        pause.Retry();
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Scenes.Settle();
        Assert.Equal(new[] { "Level 4" }, ActiveOf("Level"));

        PlayerPrefs.SetInt("PrevLevel", 7);
        // The reload built a new Pause, so it is fetched again. Retry_OnComplet is expected to
        // load the level saved as PrevLevel, not the current one.
        Script<Pause>().Retry_OnComplet();
        Scenes.Settle();
        Assert.Equal(new[] { "Level 7" }, ActiveOf("Level"));
    }

    [Fact]
    public void NextLevelFollowsItsRules()
    {
        Pause pause = Play(1);
        // Each row is level, unlocked count and expected next. From 5 with 5 unlocked it stays at
        // 5, and from 6 with 10 unlocked it goes to 7. From 10 it goes on to 11 with none
        // unlocked, and 17 wraps to 1.
        foreach ((int level, int unlocked, int next) in new[] { (2, 5, 3), (5, 5, 5), (6, 10, 7), (10, 0, 11), (17, 0, 1) })
        {
            LevelController.SelectedLevel = level;
            PlayerPrefs.SetInt("TotalLevelsUnlock", unlocked);
            pause.NextLevel();
            Assert.Equal(next, LevelController.SelectedLevel);
            Assert.Equal(next, PlayerPrefs.GetInt("LevelNo"));
        }
        // No frame ran between the calls, so each NextLevel replaced the previous pending load and
        // only the last one, level 1, is built.
        Scenes.Settle();
        Assert.Equal(new[] { "Level 1" }, ActiveOf("Level"));
    }

    [Fact]
    public void TheLoadingBarFillsBySpeedThenSaysDone()
    {
        Play(1);
        Text percent = Scenes.Find("Loading percent").GetComponent<Text>();
        Image bar = Scenes.Find("Loading bar").GetComponent<Image>();
        // At speed 50, 1.5 seconds gives 75. The next second would pass 100, and fillAmount clamps
        // that to 1. The Done text appears only a frame later.
        Engine.RunFrame(1.5f);
        Assert.Equal("75%", percent.text);
        Assert.Equal(0.75f, bar.fillAmount);
        Engine.RunFrame(1);
        Assert.Equal(1, bar.fillAmount);
        Engine.RunFrame(0);
        Assert.Equal("Done", percent.text);
    }

    [Fact]
    public void TheFadeOverlayFadesInOnRealTimeAndOut()
    {
        Load("Env");
        Pause pause = Script<Pause>();
        Image fade = Scenes.Find("Fade").GetComponent<Image>();
        // Loaded without closing the objective screen, so timeScale stays 0.01. The alpha reaches
        // 0.5 after 0.15 seconds only because the fade counts real time.
        Assert.False(Active("Fade"));
        pause.FadeIn();
        Assert.True(Active("Fade"));
        Engine.RunFrame(0.15f);
        Assert.Equal(0.5f, fade.canvasRenderer.GetAlpha(), 3);
        Engine.RunFrame(0.15f);
        Assert.Equal(1, fade.canvasRenderer.GetAlpha(), 3);
        pause.FadeOut();
        Engine.RunFrame(1);
        Assert.Equal(0, fade.canvasRenderer.GetAlpha(), 3);
        pause.fadeImgDisable();
        Assert.False(Active("Fade"));
    }

    [Fact]
    public void ThePickUpButtonShowsHidesAndPlaysThePickUpAnimation()
    {
        Pause pause = Play(1);
        pause.PikUpBtnEnable();
        Assert.True(Active("Pick up"));
        pause.PikUpBtnEnable_Off();
        Assert.False(Active("Pick up"));
        pause.pikBtnAnim();
        Assert.True(Scenes.Find("Player").GetComponent<Animator>().GetBool("Pik"));
    }

    [Fact]
    public void PromoIconsChangeAfterFiveSecondsThenEveryThreeAndLinkToTheStore()
    {
        Pause pause = Play(1);
        // The first change is due at 5 seconds, so 4.9 still shows Promo 1 and the next 0.1 second
        // switches it. After that each change comes 3 seconds later, and the third wraps back to
        // Promo 1.
        Engine.RunFrame(4.9f);
        Assert.Equal(new[] { "Promo 1" }, ActiveOf("Promo"));
        Engine.RunFrame(0.1f);
        Assert.Equal(new[] { "Promo 2" }, ActiveOf("Promo"));
        Engine.RunFrame(3);
        Assert.Equal(new[] { "Promo 3" }, ActiveOf("Promo"));
        Engine.RunFrame(3);
        Assert.Equal(new[] { "Promo 1" }, ActiveOf("Promo"));

        Printed();
        pause.Game_1_Link();
        pause.Game_2_Link();
        pause.Game_3_Link();
        string[] opened = Printed().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // Distinct makes sure the three buttons open three different store pages.
        Assert.Equal(3, opened.Distinct().Count(line => line.StartsWith("Open URL https://play.google.com/store/apps/details?id=")));
    }

    [Fact]
    public void EachAnimationStateLeavesOnlyItsFlagOn()
    {
        Load("Env");
        animationController_Me states = Script<animationController_Me>();
        Animator animator = Scenes.Find("Player").GetComponent<Animator>();
        string[] flags = { "Pik", "PikIdle", "pikWalk", "MyIdle", "MyWalk" };
        Action[] methods = { states.PikAnim, states.IdlePikAnim, states.PikWalkAnim, states.MyIdle, states.MyWalk };
        for (int i = 0; i < flags.Length; i++)
        {
            methods[i]();
            // Where keeps the flags the Animator holds true, so only the method's own flag may
            // remain.
            Assert.Equal(new[] { flags[i] }, flags.Where(animator.GetBool));
        }
    }

    [Fact]
    public void TheWalkerStopsAnimatingOnceWithinOneUnitOfItsPoint()
    {
        Play(1);
        Animator animator = Scenes.Find("Walker").GetComponent<Animator>();
        // Scripts' Update runs before the agent's Tick within a frame, so each zero-length frame
        // lets Update see where the previous frame moved the walker. The walker is not yet within
        // one unit after 2.5 seconds, and is within it after another 0.1.
        Engine.RunFrame(2.5f);
        Engine.RunFrame(0);
        Assert.True(animator.enabled);
        Engine.RunFrame(0.1f);
        Engine.RunFrame(0);
        Assert.False(animator.enabled);
    }
}
