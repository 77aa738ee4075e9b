// Stands in for the Unity engine, which can't be had here: only what the game's scripts, its start
// and its tests call, doing the engine's part in the plainest way.
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        // The loaded scene's objects, in the order they were made.
        public static readonly List<GameObject> All = new List<GameObject>();

        public string name;
        public GameObject parent;
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            All.Add(this);
        }

        // Shown when it and every object above it are active.
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // The shown object of that name, or null.
        public static GameObject Find(string name)
        {
            return All.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class AudioSource : Component
    {
        // There is no audio device: a play is counted, for the start to show and a test to check.
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Time
    {
        // Outlives a scene load, as in the engine.
        public static float timeScale = 1;
        public static float unscaledDeltaTime;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    /// <summary>
    /// Kept in memory; Load reads the file at the start and Save writes it when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        // Tells the start to stop; a test's process goes on.
        public static bool hasQuit;

        public static void Quit()
        {
            PlayerPrefs.Save();
            hasQuit = true;
        }
    }

    /// <summary>
    /// The engine's frame: Start once, then Update, on the scripts of each shown object, found by name.
    /// </summary>
    public static class Engine
    {
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            var scripts = GameObject.All.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts)
            {
                Call(script, "Update");
            }
        }

        private static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, null);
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

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What builds each scene, by name: the start fills this in place of scene files.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string activeScene;

        // The loaded scene's objects go, and the scene built under that name takes their place.
        public static void LoadScene(string sceneName)
        {
            GameObject.All.Clear();
            activeScene = sceneName;
            scenes[sceneName]();
        }
    }
}
