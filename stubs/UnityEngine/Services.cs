// Stand-in for the Unity engine's services: Debug, Application and PlayerPrefs. PlayerPrefs are kept
// in a JSON file, playerprefs.json in the working folder unless PLAYERPREFS_PATH names another.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Unity sends this to its log as an error; this stub only prints it to standard output
        /// with an "Error: " prefix.
        /// </summary>
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    /// <summary>
    /// This stub's enum has only these values, where Unity's has many more, so a culture outside
    /// them, such as Polish, gives Unknown here.
    /// </summary>
    public enum SystemLanguage
    {
        Arabic, Chinese, Dutch, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        // From the operating system; a test may set it.
        public static RuntimePlatform platform = RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer
            : RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        // From the machine's UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                SystemLanguage language;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    return culture.Name == "zh-CN" || culture.Name == "zh-SG" || culture.Name.StartsWith("zh-Hans") ? SystemLanguage.ChineseSimplified : SystemLanguage.ChineseTraditional;
                }
                return Enum.TryParse((culture.IsNeutralCulture ? culture : culture.Parent).EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        private static string Path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json"; }
        }

        private static Store Values
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(Path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(Path)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values.ints[key] = value;
        }

        public static string GetString(string key)
        {
            string value;
            return Values.strings.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values.strings[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(Path, JsonSerializer.Serialize(Values));
        }
    }
}
