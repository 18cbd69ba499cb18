// Stand-in for UnityEngine's Application, Screen, SleepTimeout, PlayerPrefs and Debug (engine stand-in; not Unity's code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum RuntimePlatform
    {
        LinuxPlayer = 13,
        Android = 11,
        IPhonePlayer = 8,
    }

    public static class Application
    {
        static string s_DataPath;

        // Stand-in: set by Quit(); the host stops.
        public static bool QuitRequested;

        /// <summary>
        /// Fixed in this stub; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Fixed in this stub, unlike Unity, which returns the version set for the build.
        /// </summary>
        public static string version => "1.0";

        /// <summary>
        /// The folder comes from GAME_DATA_PATH or a home-folder default, and is created on first
        /// read. Unity chooses the path for each platform.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    s_DataPath = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "Quanenex");
                    Directory.CreateDirectory(s_DataPath);
                }
                return s_DataPath;
            }
        }

        public static void Quit()
        {
            QuitRequested = true;
        }

        // Engine.Reset: the data folder is read again from the setting, and PlayerPrefs from it.
        internal static void Reset()
        {
            QuitRequested = false;
            s_DataPath = null;
            PlayerPrefs.s_Values = null;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" a line; each Set writes the file.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_Values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                s_Values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        /// <summary>
        /// Values are stored untyped in this stub, so a key set with SetFloat or SetString still
        /// reads here when its text parses as an integer; Unity returns the default for a key of
        /// another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values)
            {
                lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine("[log] " + message); }
        /// <summary>
        /// The context object is ignored; output goes only to standard output.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[warn] " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Out.WriteLine("[error] " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Console.Out.WriteLine("[error] " + exception); }
    }
}
