// Stand-in for Unity's time, input, saved preferences, application, log, sound, animation,
// particle, rendering and 2D physics components (UnityEngine Time, Input, Touch, PlayerPrefs,
// Application, Debug, AudioSource, AudioListener, Animator, ParticleSystem, Renderer, Material,
// Sprite, Collider2D, Rigidbody2D). Nothing is drawn, played or simulated: each keeps the state the
// scripts set, so that it can be shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time of this frame: 0 while timeScale is 0.</summary>
        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.now;

        /// <summary>At 0, game time stands still: no FixedUpdate, invokes or waits.</summary>
        public static float timeScale { get; set; } = 1;

        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 deltaPosition { get; set; }
    }

    /// <summary>The touches and mouse button that the host sets for a frame.</summary>
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static bool mouseDown;

        public static int touchCount => touches.Length;

        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    /// <summary>Saved values, kept in a plain text file in the working folder so that they outlast
    /// the run, as on the phone: one line a key, its kind (i or s) and its value, tab-separated.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "playerprefs.txt";
        private static Dictionary<string, object> saved;

        private static Dictionary<string, object> values => saved ??= Load();

        /// <summary>Every saved key with its value, in key order.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(pair => pair.Key, StringComparer.Ordinal);

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string text ? text : "";

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        private static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            if (File.Exists(FileName))
            {
                foreach (string[] parts in File.ReadAllLines(FileName).Select(line => line.Split('\t')).Where(p => p.Length == 3))
                {
                    loaded[parts[0]] = parts[1] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
                }
            }
            return loaded;
        }

        private static void Save()
        {
            File.WriteAllLines(FileName, values.Select(pair =>
                pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
        }
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Unknown
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The language of the process's UI culture, so LANG=ru_RU.UTF-8 gives Russian.</summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ru" => SystemLanguage.Russian,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };
    }

    /// <summary>The console: lines go to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        /// <summary>The volume of all sound, 0 to 1.</summary>
        public static float volume { get; set; } = 1;
    }

    /// <summary>Plays no animation; remembers the triggers and parameters the scripts set.</summary>
    public class Animator : Behaviour
    {
        private readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public IReadOnlyList<string> Triggers => triggers;

        public IReadOnlyDictionary<string, object> Parameters => parameters;

        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }

    /// <summary>Emits from when its object becomes active (play on awake) until stopped.</summary>
    public class ParticleSystem : Component
    {
        private bool wasActive;

        public bool isEmitting { get; private set; }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => isEmitting = false;

        internal override void ActiveChanged(bool active)
        {
            if (active && !wasActive)
            {
                isEmitting = true;
            }
            wasActive = active;
        }
    }

    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Collider2D : Component
    {
    }

    public class Rigidbody2D : Component
    {
    }
}
