// Stand-in for the Unity engine, which is not rebuilt here: scene loading, the platform and the
// saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The platform the game runs on; the host sets it.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// The build's bundle identifier, a placeholder here.
        /// </summary>
        public static string identifier = "com.example.game";

        public static string loadedLevelName => Engine.scene;

        /// <summary>
        /// The load takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        /// <summary>
        /// No browser here: prints the address.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL " + url);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        WebGLPlayer
    }

    public class AsyncOperation
    {
    }

    /// <summary>
    /// Kept as key=value lines in the file at path, or in memory while path is null.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path;
        static readonly Dictionary<string, int> memory = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Values().TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Values();
            values[key] = value;
            if (path != null)
                File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        static Dictionary<string, int> Values()
        {
            if (path == null)
                return memory;
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && int.TryParse(line.Substring(equals + 1), out int value))
                        values[line.Substring(0, equals).Trim()] = value;
                }
            }
            return values;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Application.LoadLevelAsync(sceneName);
        }
    }
}
