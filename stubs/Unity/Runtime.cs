/*
 * Stand-in for the Unity engine's runtime services: Time (the host's game clock), Debug (one line to
 * stdout), Application (its settings are set by the host), PlayerPrefs kept in a file under
 * persistentDataPath, Input set by the host for one frame, Screen, SystemInfo, QualitySettings,
 * AudioListener, Random and JsonUtility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        private static float _deltaTime;
        private static bool _inFixedStep;

        /// <summary>The frame's scaled time step; inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime
        {
            get { return _inFixedStep ? fixedDeltaTime : _deltaTime; }
        }

        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Stays the frame's game time even inside a fixed step, whereas Unity returns fixedTime
        /// there.
        /// </summary>
        public static float time { get; private set; }
        /// <summary>
        /// Advances by the seconds the host passes to Advance, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            _deltaTime = seconds * timeScale;
            time += _deltaTime;
            realtimeSinceStartup += seconds;
        }

        /// <summary>Starts the next fixed step when the game clock has reached it.</summary>
        internal static bool NextFixedStep()
        {
            _inFixedStep = fixedTime + fixedDeltaTime <= time;
            if (_inFixedStep)
            {
                fixedTime += fixedDeltaTime;
            }
            return _inFixedStep;
        }

        internal static void ResetClock()
        {
            _deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = fixedTime = 0f;
            timeScale = 1f;
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Engine.Errors.Add(exception);
            string where = (exception.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + " " + where, exception.StackTrace ?? "");
            if (Environment.GetEnvironmentVariable("STANDIN_STACKS") != null) Console.Out.WriteLine(exception.StackTrace);
        }

        private static void Write(LogType type, object message, string stackTrace = null)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type + ": ";
            Console.Out.WriteLine(prefix + text.Replace("\r", ""));
            Application.RaiseLog(text, stackTrace, type);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        English = 10,
        Turkish = 37,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>Settings of the stand-in; the host may change them.</summary>
        public static string identifier { get; set; } = "com.example.racinggame";
        public static string version { get; set; } = "1.12.0";
        public static string productName { get; set; } = "Racing Game";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;

        private static string _dataPath;
        private static string _persistentDataPath;

        /// <summary>The game's Assets folder (src/Assets of the repository), found from the working folder or the binaries.</summary>
        public static string dataPath
        {
            get { return _dataPath ?? (_dataPath = FindAssets()); }
            set { _dataPath = value; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>Where the save lives; the host sets it (a folder of its own, never the repository).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", identifier);
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        /// <summary>URLs the game opened (the stand-in logs them instead of opening a browser).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("[Application] OpenURL " + url);
        }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            QuitRequested = true;
        }

        /// <summary>Set when the game asked to quit; the host then quits.</summary>
        public static bool QuitRequested { get; set; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace ?? Environment.StackTrace, type);
        }

        private static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, "src", "Assets");
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            throw new DirectoryNotFoundException("src/Assets is not above the working folder or the binaries: set Application.dataPath.");
        }
    }

    /// <summary>Key/value store kept in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int split = line.IndexOf('=');
                            if (split > 0)
                            {
                                _values[Unescape(line.Substring(0, split))] = Unescape(line.Substring(split + 1));
                            }
                        }
                    }
                }
                return _values;
            }
        }

        /// <summary>Forgets what was read, so the next read comes from the file again (a new run of the application).</summary>
        public static void Reload()
        {
            _values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            // Returns the stored text after its two-character type tag, so a key set by SetInt
            // reads back as its digits (SetInt 5, then GetString gives "5"), whereas Unity returns
            // the default for a key of another type.
            return Values.TryGetValue(key, out string value) ? value.Substring(2) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = "s:" + value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            if (_values == null)
            {
                return;
            }
            File.WriteAllLines(FilePath, _values.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e");
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
        public static int processorCount { get; set; } = Environment.ProcessorCount;
        public static int processorFrequency { get; set; } = 2000;
    }

    public static class QualitySettings
    {
        public static string[] names { get; set; } = { "Low", "Medium", "High" };
        private static int _level = 1;

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index >= 0 && index < names.Length)
            {
                _level = index;
            }
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// max itself is never returned, since NextDouble stays below 1, while Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }
    }

    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    /// <summary>Unity's JsonUtility: public and [SerializeField] fields, by name.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            object target = Activator.CreateInstance(type, true);
            if (!string.IsNullOrEmpty(json))
            {
                Fill(JsonNode.Parse(json) as JsonObject, target);
            }
            return target;
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true));
        }

        private static void Fill(JsonObject json, object target)
        {
            if (json == null)
            {
                return;
            }
            foreach (FieldInfo field in Fields(target.GetType()))
            {
                if (json.TryGetPropertyValue(field.Name, out JsonNode node))
                {
                    field.SetValue(target, Read(node, field.FieldType));
                }
            }
        }

        private static object Read(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }
            if (type.IsEnum)
            {
                return System.Enum.ToObject(type, node.GetValue<int>());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(node.ToString(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(Read(items[i], type.GetElementType()), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray())
                {
                    list.Add(Read(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            object value = Activator.CreateInstance(type, true);
            Fill(node as JsonObject, value);
            return value;
        }

        private static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case System.Enum e:
                    return JsonValue.Create(Convert.ToInt32(e));
                case float f:
                    return JsonValue.Create(f);
                case double d:
                    return JsonValue.Create(d);
                case System.Collections.IEnumerable items:
                    var array = new JsonArray();
                    foreach (object item in items)
                    {
                        array.Add(Write(item));
                    }
                    return array;
            }
            if (value.GetType().IsPrimitive)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            var obj = new JsonObject();
            foreach (FieldInfo field in Fields(value.GetType()))
            {
                obj[field.Name] = Write(field.GetValue(value));
            }
            return obj;
        }
    }
}
