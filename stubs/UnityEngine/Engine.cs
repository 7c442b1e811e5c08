// A stand-in for the Unity engine: its frame, time, input, PlayerPrefs, scenes and UI text, and what a host needs.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static double time, fixedTime;

        /// <summary>An object that a spawner copies, kept out of the scene.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>One frame, as Unity runs it: Start once, the fixed steps with physics, Update, then the end of the frame.</summary>
        public static void Frame(float seconds = 1f / 60)
        {
            SceneManager.Apply();
            Input.NextFrame();
            time += seconds * Time.timeScale;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            while (fixedTime + FixedStep <= time + 1e-6)
            {
                fixedTime += FixedStep;
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            foreach (var obj in destroyed)
            {
                objects.Remove(obj);
                started.ExceptWith(obj.components);
            }
            destroyed.Clear();
            SceneManager.Apply();
        }

        /// <summary>An empty scene, time at 0, nothing pressed or heard, and no stored settings.</summary>
        public static void Reset()
        {
            time = fixedTime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            AudioSource.played.Clear();
            Input.NextFrame();
            Input.NextFrame();
            SceneManager.LoadScene("");
            SceneManager.Apply();
            File.Delete(PlayerPrefs.FileName);
        }

        internal static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            touching.Clear();
        }

        static void Send(string method)
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (started.Contains(behaviour))
                {
                    Call(behaviour, method);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string method, params object[] args) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Moves each body, then tells both objects of each pair of colliders that begins to overlap.</summary>
        static void Physics()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position.x += body.velocity.x * FixedStep;
                body.transform.position.y += body.velocity.y * FixedStep;
            }
            var colliders = Object.FindObjectsOfType<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Math.Abs(a.transform.position.x - b.transform.position.x) * 2 >= a.size.x + b.size.x
                        || Math.Abs(a.transform.position.y - b.transform.position.y) * 2 >= a.size.y + b.size.y)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Trigger(a, b);
                        Trigger(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, "OnTriggerEnter2D", other);
            }
        }
    }

    public static class Time
    {
        /// <summary>Each frame adds its length times this; at 0 no fixed step runs.</summary>
        public static float timeScale = 1f;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>Hands in a press: it is down during the next frame.</summary>
        public static void Press(KeyCode key) => pending.Add(key);

        internal static void NextFrame() => (down, pending) = (pending, new HashSet<KeyCode>());

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    }

    /// <summary>Kept in a file in the working folder, so that they outlast the program.</summary>
    public static class PlayerPrefs
    {
        internal const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }

        static Dictionary<string, int> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The table of scenes that the host fills: each name with what builds its scene.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "", pending;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>At the end of the frame the scene goes and that one is built anew; a name with no entry loads empty.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }
            Engine.Clear();
            active = pending;
            pending = null;
            if (scenes.TryGetValue(active, out var build))
            {
                build();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
