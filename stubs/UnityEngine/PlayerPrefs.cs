// Stand-in for the Unity engine: PlayerPrefs (only what the game scripts call).
// Kept in memory and written to PlayerPrefs.txt in Application.persistentDataPath on Save, as Unity writes them on
// Save and on quit (one "type<TAB>key<TAB>value" line per key, tabs/newlines/backslashes escaped), written beside
// and moved over, so that a write cut off leaves the last whole file. Read lazily;
// host: PlayerPrefs.Reload() saves what changed to the file the cache was read from, then drops the cache so the
// next use reads the file of the current data path.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, KeyValuePair<char, string>> prefs;
        static readonly object gate = new object();
        static string loadedFrom;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, KeyValuePair<char, string>> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, KeyValuePair<char, string>>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[0].Length == 1) prefs[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
                    }
                return prefs;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                b.Append(c);
            }
            return b.ToString();
        }

        static void Set(string key, char type, string value) { lock (gate) { Prefs[key] = new KeyValuePair<char, string>(type, value); dirty = true; } }
        static string Get(string key, char type)
        {
            KeyValuePair<char, string> v;
            lock (gate) return Prefs.TryGetValue(key, out v) && v.Key == type ? v.Value : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
        public static void DeleteAll() { lock (gate) { Prefs.Clear(); dirty = true; } }
        public static void Save()
        {
            lock (gate)
            {
                var all = Prefs;
                dirty = false;
                File.WriteAllLines(loadedFrom + ".new", all.Select(p => p.Value.Key + "\t" + Escape(p.Key) + "\t" + Escape(p.Value.Value)));
                File.Move(loadedFrom + ".new", loadedFrom, true);
            }
        }
        public static void Reload() { lock (gate) { if (dirty) Save(); prefs = null; } }
    }
}
