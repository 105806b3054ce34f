using System;
using System.IO;
using UnityEngine;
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
        PlayerPrefs.path = Path.GetTempFileName();
        Engine.BuildScene = Scenes.Build;
        Application.platform = RuntimePlatform.Android;
        Time.timeScale = 1;
        AudioListener.pause = false;
        LevelController.SelectedLevel = 1;
    }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Scenes.Settle();
    }

    [Fact]
    public void SplashStartsTheMenuMusicAndLoadsMainMenuAfterThreeSeconds()
    {
        Load("Splash");
        Assert.Contains("Sound plays: Menu music", output.ToString());
        Engine.RunFrame(2.9f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.RunFrame(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
