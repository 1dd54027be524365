// Stand-in for the Unity engine's player loop and its static services (Time, Input, Debug,
// PlayerPrefs, Resources, SceneManager, Application). Host is the engine's side: it loads the
// scenes registered with it and runs frames as Unity does.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        public static bool running = true;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool building;
        static int loads;

        internal static List<GameObject> Scene()
        {
            return roots.ToList().SelectMany(root => root.Tree()).ToList();
        }

        // Unloads the scene, builds the one registered under that number, then wakes it.
        public static void Load(int index)
        {
            foreach (GameObject root in roots.ToList())
                if (root.activeSelf)
                    Switch(root, false);
            roots = new List<GameObject>();
            loads++;
            building = true;
            scenes[index]();
            building = false;
            foreach (GameObject root in roots.ToList())
                if (root.activeSelf)
                    Switch(root, true);
        }

        // Awake and OnEnable, or OnDisable, for each behaviour that the switch turns on or off.
        internal static void Switch(GameObject go, bool on)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (on)
                    behaviour.Wake();
                else if (behaviour.awake && behaviour.enabled)
                    behaviour.Message("OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Switch(child.gameObject, on);
        }

        // One frame: Start where due, Update, then coroutines; the keys are those pressed this frame.
        public static void Frame(float deltaTime, params KeyCode[] pressed)
        {
            if (!running)
                return;
            Time.deltaTime = deltaTime;
            keys = new HashSet<KeyCode>(pressed);
            int scene = loads;
            List<MonoBehaviour> behaviours = Scene().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (scene == loads && !behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
                if (scene == loads && behaviour.started && behaviour.isActiveAndEnabled)
                    behaviour.Message("Update");
            foreach (MonoBehaviour behaviour in behaviours)
                if (scene == loads && behaviour.gameObject.activeInHierarchy)
                    behaviour.Advance(deltaTime);
            keys.Clear();
        }

        // Frames at 30 per second for that much game time.
        public static void Run(float seconds)
        {
            for (int frame = Mathf.CeilToInt(seconds * 30f - 0.001f); frame > 0; frame--)
                Frame(1f / 30f);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Alpha1,
        Escape
    }

    // A key the host presses in a frame goes down and up within it, as a tap.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return Host.keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            System.Console.WriteLine(format, args);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            return prefabs[path];
        }

        // The host's side: keeps a built object out of the scene as the prefab at that path.
        public static void Register(string path, GameObject prefab)
        {
            Host.roots.Remove(prefab);
            prefabs[path] = prefab;
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.running = false;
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

    public class HideInInspector : System.Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.Load(sceneBuildIndex);
        }
    }
}
