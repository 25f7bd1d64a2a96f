// Stand-in for the Unity engine: the fixed step that the host drives, scene loading, UI and navigation.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static double time;

        // One frame, in the engine's order: a fixed step, unless the frame has none (physics false) or the
        // time scale is 0, then Update.
        public static void Step(bool physics = true)
        {
            Component[] live = Object.FindObjectsOfType<Component>();
            Awake(live.OfType<MonoBehaviour>());
            foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (physics && Time.timeScale > 0)
            {
                // At most one FixedUpdate a frame, always 0.02 s of scaled time; Unity runs as
                // many fixed steps as the elapsed time calls for, which can be none or several.
                CallActive(live, "FixedUpdate");
                time += Time.deltaTime;
                var due = invokes.FindAll(i => i.due <= time);
                invokes.RemoveAll(i => i.due <= time);
                foreach (var invoke in due.Where(i => !i.target.Gone))
                {
                    Call(invoke.target, invoke.method);
                }
                foreach (AI.NavMeshAgent agent in live.OfType<AI.NavMeshAgent>().Where(a => a.hasPath && a.gameObject.activeInHierarchy))
                {
                    agent.Move();
                }
                Contacts();
            }
            CallActive(live, "Update");
            foreach (GameObject gameObject in destroying)
            {
                Remove(gameObject);
            }
            destroying.Clear();
            Input.down.Clear();
        }

        static void CallActive(Component[] live, string method)
        {
            foreach (MonoBehaviour behaviour in live.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, method);
            }
        }

        // Once a behaviour: when its scene loads, or at the first frame after it is made.
        internal static void Awake(IEnumerable<MonoBehaviour> live)
        {
            foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        // Colliders of different object trees that begin to overlap meet once; a trigger pair that parts is told.
        static void Contacts()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Root(colliders[i].transform) != Root(colliders[j].transform) && Overlap(colliders[i].transform, colliders[j].transform))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Except(touching))
            {
                Send(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            }
            // Only enter messages and OnTriggerExit are sent; Unity also sends Stay messages and
            // OnCollisionExit, and needs a Rigidbody on one side, which this check ignores.
            foreach ((Collider a, Collider b) in touching.Except(now).Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger))
            {
                Send(a, b, "OnTriggerExit");
            }
            touching = now;
        }

        static Transform Root(Transform transform) => transform.parent == null ? transform : Root(transform.parent);

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 distance = a.position - b.position, size = a.localScale + b.localScale;
            return System.MathF.Abs(distance.x) * 2 < size.x && System.MathF.Abs(distance.y) * 2 < size.y && System.MathF.Abs(distance.z) * 2 < size.z;
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Call(behaviour, message, message == "OnCollisionEnter" ? new Collision { gameObject = other.gameObject } : other);
                }
            }
        }

        // The game's messages are private methods, found by name as the engine finds them.
        static void Call(MonoBehaviour behaviour, string method, object argument = null)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, found.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The engine's build settings: the host builds the scene of each index.
        public static System.Action<int> sceneBuilder;

        // Ends every object of the running scene; statics and PlayerPrefs stay.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.scene.ForEach(g => g.destroyed = true);
            Engine.scene.Clear();
            Engine.touching.Clear();
            // The new scene is built and awoken within this call, while Unity finishes a LoadScene
            // at the next frame, so code after the call already sees the new scene's objects.
            sceneBuilder(sceneBuildIndex);
            Engine.Awake(Object.FindObjectsOfType<MonoBehaviour>());
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    // No navmesh is built: the agent drives straight toward its destination at its speed.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        internal void Move()
        {
            Vector3 way = destination - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination : transform.position + way * (step / way.magnitude);
        }
    }
}

namespace UnityEngine.Audio
{
    internal class AudioMixer
    {
    }
}
