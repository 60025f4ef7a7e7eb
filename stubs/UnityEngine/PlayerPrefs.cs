// Stand-in for the Unity engine: PlayerPrefs, ints and strings kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Read from the file on first use; written back at the end of a frame in which
    /// something changed (EngineHost.Step), and when the program ends, as Unity writes them when
    /// the application quits.</summary>
    public static class PlayerPrefs
    {
        internal const string FileName = "PlayerPrefs.txt";

        static PlayerPrefs()
        {
            System.AppDomain.CurrentDomain.ProcessExit += (sender, e) => SaveIfChanged();
        }

        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        private static bool s_Loaded;
        private static bool s_Dirty;

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            object v = Get(key);
            return v is int ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key, string defaultValue)
        {
            object v = Get(key);
            return v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        private static object Get(string key)
        {
            Load();
            object v;
            return s_Values.TryGetValue(key, out v) ? v : null;
        }

        private static void Set(string key, object value)
        {
            Load();
            object old;
            if (s_Values.TryGetValue(key, out old) && old.Equals(value)) return;
            s_Values[key] = value;
            s_Dirty = true;
        }

        internal static string FilePath { get { return Path.Combine(EngineHost.PersistentDataPath, FileName); } }

        /// <summary>Empty in memory; the file is not read again (until ReloadFromFile).</summary>
        internal static void ClearInMemory()
        {
            s_Values.Clear();
            s_Loaded = true;
            s_Dirty = false;
        }

        /// <summary>As at a new start of the program: unsaved changes are written, then the
        /// values are read from the file again.</summary>
        internal static void ReloadFromFile()
        {
            SaveIfChanged();
            s_Values.Clear();
            s_Loaded = false;
        }

        private static void Load()
        {
            if (s_Loaded) return;
            s_Loaded = true;
            s_Values.Clear();
            string path = FilePath;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] f = line.Split('\t');
                if (f.Length != 3) continue;
                string key = Unescape(f[1]);
                int i;
                if (f[0] == "int" && int.TryParse(f[2], out i)) s_Values[key] = i;
                else if (f[0] == "string") s_Values[key] = Unescape(f[2]);
            }
        }

        /// <summary>
        /// Unity writes preferences to disk only when the application quits or when
        /// PlayerPrefs.Save is called; writing at the end of any frame that changed a value happens
        /// only in this stub.
        /// </summary>
        internal static void SaveIfChanged()
        {
            if (!s_Dirty) return;
            s_Dirty = false;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                sb.Append(kv.Value is int ? "int" : "string").Append('\t').Append(Escape(kv.Key)).Append('\t');
                sb.Append(kv.Value is int ? ((int)kv.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : Escape((string)kv.Value));
                sb.Append('\n');
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            File.Move(temp, path, true);
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
