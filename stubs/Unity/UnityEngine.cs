// Stand-in for the Unity engine (UnityEngine): not Unity itself, only the members that the game's
// scripts call, and a player loop that the host (example/, tests/) drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        // The first component of the type on an active object of the loaded scenes, or null.
        public static Object FindObjectOfType(Type type)
        {
            return Player.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
            {
                gameObject.kept = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Player.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            // Deactivation leaves this object's coroutines running here, unlike Unity, which stops
            // them when the object is deactivated.
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                {
                    // Activation calls Awake only the first time and never calls OnEnable, unlike
                    // Unity, which calls OnEnable on each activation.
                    Player.Awake(behaviour);
                }
                else if (behaviour.awoken)
                {
                    Player.Call(behaviour, "OnDisable");
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                Player.Awake(behaviour);
            }
            return component;
        }

        // Calls the method on every script of this object, as the engine's physics does.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // An object with no script having the method gets no error here, unlike Unity's
                // SendMessage, which by default requires a receiver and logs an error.
                Player.Call(behaviour, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Player.Step(new Player.Routine { Owner = this, Body = routine });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.Invokes.Add(new Player.Repeat { Owner = this, Method = methodName, Next = Player.Now + time, Rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Player.Invokes.RemoveAll(i => i.Owner == this);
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

    /// <summary>
    /// The player loop. The host registers a builder for each scene, starts the first scene, runs
    /// frames, sets the key that is down for one frame, and stops when Running turns false.
    /// </summary>
    public static class Player
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static KeyCode Key;
        public static bool Running { get; private set; }
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static readonly List<Repeat> Invokes = new List<Repeat>();
        internal static string ActiveScene = "", NextScene;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        static int frameCount;

        internal static double Now => clock.Elapsed.TotalSeconds;

        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public double At;
            public int Frame;
        }

        internal class Repeat
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Next;
            public float Rate;
        }

        // Unloads everything, kept objects too, and loads the scene.
        public static void Start(string scene)
        {
            Unload(true);
            NextScene = null;
            Running = true;
            lastFrame = Now;
            Load(scene);
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = (float)(Now - lastFrame);
            lastFrame = Now;
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in Routines.ToList().Where(r => r.Frame <= frameCount && r.At <= Now))
            {
                Step(routine);
            }
            foreach (Repeat repeat in Invokes.ToList().Where(i => i.Next <= Now))
            {
                if (Invokes.Contains(repeat))
                {
                    repeat.Next += repeat.Rate;
                    Call(repeat.Owner, repeat.Method);
                }
            }
            Key = KeyCode.None;
            if (NextScene != null)
            {
                string scene = NextScene;
                NextScene = null;
                Unload(false);
                Load(scene);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "OnApplicationQuit");
            }
            Running = false;
        }

        static List<MonoBehaviour> Live()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        static void Load(string scene)
        {
            ActiveScene = scene;
            Scenes[scene]();
        }

        static void Unload(bool all)
        {
            foreach (GameObject gameObject in Objects.Where(o => all || !o.kept).ToList())
            {
                gameObject.SetActive(false);
                Objects.Remove(gameObject);
            }
            Routines.RemoveAll(r => !Objects.Contains(r.Owner.gameObject));
            Invokes.RemoveAll(i => !Objects.Contains(i.Owner.gameObject));
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        // Runs a coroutine to its next yield: null and WWW wait a frame, WaitForSeconds its time.
        internal static void Step(Routine routine)
        {
            Routines.Remove(routine);
            try
            {
                if (!routine.Body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            routine.Frame = frameCount + 1;
            routine.At = routine.Body.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
            Routines.Add(routine);
        }

        // Calls a script's message by name; what the script throws is logged and play goes on.
        internal static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Player.Key == key;
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath => Environment.GetEnvironmentVariable("LUDO_DATA") ?? ".";

        public static void Quit()
        {
            Player.Quit();
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, unlike Unity, which opens it.
            Debug.Log("Opening " + url);
        }
    }

    /// <summary>
    /// Kept in one JSON file under persistentDataPath, read and written on each call.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static string GetString(string key)
        {
            return Read().GetValueOrDefault(key, "");
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            // Public properties are written too, unlike Unity's JsonUtility, which writes only
            // serializable fields.
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : fields);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, fields);
        }
    }

    // Reads file:// URLs only, at once.
    public class WWW
    {
        public byte[] bytes { get; }

        public WWW(string url)
        {
            bytes = File.ReadAllBytes(url.Substring("file://".Length));
        }

        /// <summary>
        /// An empty texture each time, whatever the bytes, unlike Unity, which decodes the
        /// downloaded image.
        /// </summary>
        public Texture2D textureNonReadable => new Texture2D();
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // Only logs the object's name and plays no sound, unlike Unity, which plays the
            // source's clip.
            Debug.Log("Playing " + gameObject.name);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    // No Android device is here: every call throws.
    public class AndroidJavaObject
    {
        protected static NotSupportedException NoDevice => new NotSupportedException("No Android device here");

        public T Call<T>(string methodName, params object[] args)
        {
            throw NoDevice;
        }

        public T Get<T>(string fieldName)
        {
            throw NoDevice;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw NoDevice;
        }

        public T GetStatic<T>(string fieldName)
        {
            throw NoDevice;
        }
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
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Player.NextScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.ActiveScene };
        }
    }
}
