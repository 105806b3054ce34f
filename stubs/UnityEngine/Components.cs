// Stand-in for the Unity engine, which is not rebuilt here: the components the scripts use, with
// no rendering, physics or audio output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No audio output: prints what starts and stops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound plays: " + name);
        }

        public void Stop()
        {
            Console.WriteLine("Sound stops: " + name);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// The playback position in seconds.
        /// </summary>
        public float time;

        /// <summary>
        /// Fast-forwards to t seconds from the start and stays paused there.
        /// </summary>
        public void Simulate(float t)
        {
            time = t;
        }
    }

    public class Rigidbody : Component
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// No nav mesh here: the agent moves its transform straight at its destination, at its speed
    /// per scaled second.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;

        /// <summary>
        /// Setting it asks for a new path, which is ready at the agent's next tick.
        /// </summary>
        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                pathPending = true;
            }
        }

        public bool pathPending { get; private set; }

        /// <summary>
        /// Along the straight path; 0 while the path is pending.
        /// </summary>
        public float remainingDistance
        {
            get
            {
                if (pathPending)
                    return 0;
                Vector3 position = transform.position;
                float x = destination.x - position.x, y = destination.y - position.y, z = destination.z - position.z;
                return MathF.Sqrt(x * x + y * y + z * z);
            }
        }

        internal override void Tick(float seconds)
        {
            pathPending = false;
            float distance = remainingDistance;
            if (distance == 0)
                return;
            float step = Math.Min(1, speed * Time.deltaTime / distance);
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x + (destination.x - position.x) * step,
                position.y + (destination.y - position.y) * step, position.z + (destination.z - position.z) * step);
        }
    }
}
