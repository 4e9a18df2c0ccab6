// Stand-in for UnityEngine.PlayerPrefs: typed key/value settings kept in persistentDataPath/PlayerPrefs.txt, one key=value a line.
// As in Unity, whose native side takes a null string as empty, a null key is the empty key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Calls here work from any thread with no check on which thread calls them, whereas Unity's
    /// PlayerPrefs methods throw when called from anywhere but the main thread.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;

        private static string FilePath
        {
            get { return Application.persistentDataPath == null ? null : Application.persistentDataPath + "/PlayerPrefs.txt"; }
        }

        internal static void Reset()
        {
            s_values = null;
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, object>();
                    string path = FilePath;
                    if (path != null && File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = IndexOfUnescaped(line, '=');
                            if (eq <= 0 || line.Length < eq + 3 || line[eq + 2] != ':')
                            {
                                continue;
                            }
                            string key = Unescape(line.Substring(0, eq));
                            char kind = line[eq + 1];
                            string raw = Unescape(line.Substring(eq + 3));
                            if (kind == 'i' && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                            {
                                s_values[key] = i;
                            }
                            else if (kind == 'f' && float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                            {
                                s_values[key] = f;
                            }
                            else if (kind == 's')
                            {
                                s_values[key] = raw;
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key ?? ""] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key ?? ""] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key ?? ""] = value ?? "";
            Save();
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key ?? "", out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key ?? "", out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key ?? "", out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key ?? "");
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key ?? "");
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        // Every change is written at once; Save writes the current state again.
        public static void Save()
        {
            string path = FilePath;
            if (path == null)
            {
                return;
            }
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                char kind = pair.Value is int ? 'i' : pair.Value is float ? 'f' : 's';
                string raw = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(pair.Key)).Append('=').Append(kind).Append(':').Append(Escape(raw)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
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
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n == 'e' ? '=' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static int IndexOfUnescaped(string s, char ch)
        {
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\')
                {
                    i++;
                }
                else if (s[i] == ch)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
