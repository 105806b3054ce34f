// Stand-in for the Unity engine, which is not rebuilt here: the small frame loop a host needs,
// and the engine's global settings that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: it builds each scene that is loaded, and runs frames.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Builds the named scene's objects; set by the host.
        /// </summary>
        public static Action<string> BuildScene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string scene = "", pending;
        internal static double time;

        /// <summary>
        /// Runs one frame of the given real length, as Unity does: Start once then Update on
        /// enabled behaviours of active objects, the engine's components, the due invokes and
        /// coroutines, and last a pending scene load, which replaces every object.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.started)
                    behaviour.Call("Update");
            }
            foreach (Component component in Active<Component>())
                component.Tick(seconds);
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                behaviour.RunTimers();

            if (pending == null)
                return;
            objects.Clear();
            scene = pending;
            pending = null;
            BuildScene(scene);
        }

        static IEnumerable<T> Active<T>() where T : Component
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    if (gameObject.activeSelf && component is T found && !(component is Behaviour { enabled: false }))
                        yield return found;
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// The frame's real seconds times timeScale.
        /// </summary>
        public static float deltaTime;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
