// Stand-in for the Unity engine's value types and services (not the real engine): vectors, colours,
// Mathf, Random, Debug, Time, Application (from settings), PlayerPrefs (a file), and the blank
// Sprite, silent AudioSource and stateless Animator that the scripts link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public struct Rect
    {
        public float width;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        /// <summary>
        /// When min is above max this returns min for every value, while Unity's Mathf.Clamp
        /// returns min only for values below min and max for values above max.
        /// </summary>
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            // A seed gives System.Random's sequence here, so the numbers differ from those Unity's
            // generator yields for the same seed.
            random = new System.Random(seed);
        }

        /// <summary>
        /// The top is excluded; an empty range gives min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Every line logged, errors marked "Error: ", in order.
        /// </summary>
        public static readonly List<string> lines = new List<string>();
        public static int errors;

        public static void Log(object message)
        {
            // A null message throws here, where Unity's Debug.Log prints "Null".
            lines.Add(message.ToString());
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            errors++;
            Log("Error: " + message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum SystemLanguage { English, Spanish, Portuguese, Polish, German, French, Italian, Unknown }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum TextAnchor { LowerCenter }

    /// <summary>
    /// Settings: LANG (en, es, pt, pl or a SystemLanguage name), GAME_PLATFORM (a RuntimePlatform
    /// name, Android by default) and GAME_PREFS_DIR (where PlayerPrefs are kept).
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Fixed at "1.0" in this stub; Unity returns the version set in the project's player
        /// settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                string code = lang.Length >= 2 ? lang.Substring(0, 2) : lang;
                switch (code)
                {
                    case "en": return SystemLanguage.English;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "pl": return SystemLanguage.Polish;
                }
                SystemLanguage named;
                return Enum.TryParse(lang, out named) ? named : SystemLanguage.Unknown;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform named;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out named) ? named : RuntimePlatform.Android;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_PREFS_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
            }
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in Application.persistentDataPath; Save writes the file.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> all
        {
            get
            {
                if (prefs == null || loadedFrom != file)
                {
                    loadedFrom = file;
                    prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return all.ContainsKey(key); }
        public static string GetString(string key) { string v; return all.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { all[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Only Save writes the file here; Unity also writes PlayerPrefs to disk when the
            // application quits.
            File.WriteAllText(file, JsonSerializer.Serialize(all));
        }

        internal static void forget()
        {
            prefs = null;
        }
    }

    /// <summary>
    /// A blank placeholder: only its name.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Silent: a clip is a blank second long, and time runs with the frames while it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; time = 0; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = true; }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time >= 1 && !loop) Pause();
        }
    }

    /// <summary>
    /// Keeps the state it was told to play; triggers have no animation to start.
    /// </summary>
    public class Animator : Behaviour
    {
        public string state = "Open";

        public void SetTrigger(string name) { }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { name = state }; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;

        /// <summary>
        /// Matches only the bare state name; Unity's IsName also accepts the name prefixed with its
        /// layer path.
        /// </summary>
        public bool IsName(string stateName) { return name == stateName; }
    }
}
