// Stand-in for the Unity engine, which is not rebuilt here: scripts' base class with Invoke and
// coroutines on scaled time.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A pending Invoke (method) or a coroutine waiting to resume (routine).
        /// </summary>
        class Timer
        {
            public double due;
            public string method;
            public IEnumerator routine;
        }

        readonly List<Timer> timers = new List<Timer>();
        internal bool started;

        /// <summary>
        /// Calls the named method, private too, after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            timers.Add(new Timer { due = Engine.time + time, method = methodName });
        }

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(new Timer { routine = routine });
        }

        public void StopAllCoroutines()
        {
            timers.RemoveAll(timer => timer.routine != null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Runs the coroutine up to its next yield; after a WaitForSeconds it is due that many
        /// seconds of scaled time later, after anything else the next frame.
        /// </summary>
        void Resume(Timer timer)
        {
            timers.Remove(timer);
            if (!timer.routine.MoveNext())
                return;
            timer.due = Engine.time + (timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            timers.Add(timer);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Fires the invokes and resumes the coroutines that are due; a tenth of a millisecond is
        /// allowed for the rounding of summed frame times.
        /// </summary>
        internal void RunTimers()
        {
            foreach (Timer timer in timers.ToArray())
            {
                if (!timers.Contains(timer) || timer.due > Engine.time + 1e-4)
                    continue;
                if (timer.routine != null)
                    Resume(timer);
                else
                {
                    timers.Remove(timer);
                    Call(timer.method);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
