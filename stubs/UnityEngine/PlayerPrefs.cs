// Stand-in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.txt under persistentDataPath (loaded on first access, written by Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reset()
        {
            values = null;
        }

        /// <summary>One key a line: kind (i, f or s), key and value, tab-separated, with \\, \t, \n, \r escaped.</summary>
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] f = line.Split('\t');
                            if (f.Length == 3)
                            {
                                string v = Unescape(f[2]);
                                values[Unescape(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                                    : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                            }
                        }
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Only Save writes the file, and Reset drops unsaved values; Unity also saves PlayerPrefs
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            if (values == null)
            {
                return;
            }
            File.WriteAllLines(FilePath, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Escape(p.Key) + "\t" + Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
    }
}
