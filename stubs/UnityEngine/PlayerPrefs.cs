// Part of a plain stand-in for the Unity engine (UnityEngine.PlayerPrefs), so the game's scripts run under .NET.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved strings, read lazily from PlayerPrefs.json in EngineHost.PrefsFolder and written there on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _prefs;

        private static string FilePath
        {
            get { return Path.Combine(EngineHost.PrefsFolder, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (_prefs == null)
                {
                    string file = FilePath;
                    _prefs = File.Exists(file)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return _prefs;
            }
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
        }

        /// <summary>
        /// The prefs reach the file only here; Unity also writes them to disk by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.PrefsFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs, Formatting.Indented));
        }

        internal static void Forget()
        {
            _prefs = null;
        }
    }
}
