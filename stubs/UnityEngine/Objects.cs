// A stand-in for the Unity engine: its objects, components and values, written from what the game's scripts call.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Active components of that type in the loaded scene; a prefab is not in it.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Puts a copy of the object, with copies of all its components, into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.position = position;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>Removes the object from the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>A new object joins the loaded scene.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component { }

    /// <summary>Its Start, FixedUpdate, Update and OnTriggerEnter2D are found by name each frame.</summary>
    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
    }

    /// <summary>Each fixed step moves its transform by velocity times the step; no gravity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A box of that size around its transform.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>The names of the clips heard, oldest first.</summary>
        public static readonly List<string> played = new List<string>();

        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause)
            {
                played.Add(clip.name);
            }
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Resources
    {
        /// <summary>The file of that name in Resources beside the program, or null where there is none.</summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public enum KeyCode { Escape, Mouse0 }
}
