// The start: does the part that Unity does for the game. It starts at Splash, runs frames, and
// reads commands from standard input, one a line:
//   Method [n]   a button press: calls that public method of a script in the loaded scene
//   wait S       runs S seconds of frames
//   level N      the menu's level choice: sets SelectedLevel and loads Env
// After each command it prints the loaded scene, timeScale, audio pause, the active objects and
// each Text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

const float Frame = 0.1f;
Application.platform = RuntimePlatform.Android;
PlayerPrefs.path = "playerprefs.txt";
Engine.BuildScene = Scenes.Build;
Application.LoadLevel("Splash");
Scenes.Settle();
Scenes.Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    try
    {
        if (words[0] == "wait")
        {
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Frame); frames > 0; frames--)
                Engine.RunFrame(Frame);
        }
        else if (words[0] == "level")
        {
            LevelController.SelectedLevel = int.Parse(words[1]);
            Application.LoadLevel("Env");
        }
        else
            Scenes.Press(words[0], words.Skip(1).Select(word => (object)int.Parse(word)).ToArray());
        Scenes.Settle();
    }
    catch (Exception e)
    {
        Console.WriteLine(e.GetType().Name + ": " + e.Message);
    }
    Scenes.Print();
}
