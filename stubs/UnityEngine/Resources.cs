// Stand-in for the Unity engine: Resources (assets under <DataPath>/Assets/Resources and those the host registers) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string m_Text;

        internal TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        public string text { get { return m_Text; } }

        public override string ToString() { return m_Text; }
    }

    /// <summary>A path is looked up first among the registered assets, then as a file:
    /// .txt is a TextAsset, .mat a blank Material, each named after the file.</summary>
    public static class Resources
    {
        private static readonly List<KeyValuePair<string, Object>> s_Registered = new List<KeyValuePair<string, Object>>();
        private static readonly Dictionary<string, Object> s_FromFiles = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static void Reset()
        {
            s_Registered.Clear();
            s_FromFiles.Clear();
        }

        internal static void Register(string path, Object asset)
        {
            s_Registered.Add(new KeyValuePair<string, Object>(Normalize(path), asset));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string p = Normalize(path);
            foreach (KeyValuePair<string, Object> kv in s_Registered)
                if (string.Equals(kv.Key, p, StringComparison.OrdinalIgnoreCase) && systemTypeInstance.IsInstanceOfType(kv.Value))
                    return kv.Value;
            string dir = Path.Combine(Root, Path.GetDirectoryName(p) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), Path.GetFileName(p), StringComparison.OrdinalIgnoreCase)) continue;
                Object asset = FromFile(file);
                if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        /// <summary>Everything registered under the path (itself or below it) in registration
        /// order, then the files in that folder and below.</summary>
        public static Object[] LoadAll(string path)
        {
            string p = Normalize(path);
            List<Object> found = new List<Object>();
            foreach (KeyValuePair<string, Object> kv in s_Registered)
            {
                if (string.Equals(kv.Key, p, StringComparison.OrdinalIgnoreCase)
                    || kv.Key.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase) || p.Length == 0)
                    found.Add(kv.Value);
            }
            string dir = Path.Combine(Root, p);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    Object asset = FromFile(file);
                    if (asset != null) found.Add(asset);
                }
            }
            return found.ToArray();
        }

        private static string Root { get { return Path.Combine(EngineHost.DataPath, "Assets", "Resources"); } }

        private static string Normalize(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        /// <summary>One object per file, kept, as the engine loads an asset once.</summary>
        private static Object FromFile(string file)
        {
            Object asset;
            if (s_FromFiles.TryGetValue(file, out asset)) return asset;
            // Only .txt and .mat files become assets here, and a .mat gives a new Material on the
            // Diffuse shader without any of the file's saved properties; Unity also imports .json,
            // .bytes, .xml and .csv files as TextAssets and loads a material with its saved
            // values.
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".txt") asset = new TextAsset(File.ReadAllText(file));
            else if (ext == ".mat") asset = new Material(Shader.Find("Diffuse"));
            else return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            s_FromFiles[file] = asset;
            return asset;
        }
    }
}
