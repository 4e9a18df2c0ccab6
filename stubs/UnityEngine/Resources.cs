// Stand-in for UnityEngine.Resources: real text files under Data/Resources, and a blank placeholder for any asset that is not there.
// A placeholder prefab gets the blank children its layout file lists, when there is one: Data/Resources/<path>.layout.txt (the
// path in lower case), a child path a line ("/" is the prefab's root), optionally followed by SpriteRenderer for a child that holds a
// blank sprite of its name, or by stretch for a part its prefab stretches to fill its parent.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        private static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", "" };

        internal static void Reset()
        {
            s_cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // An untyped load answers a real text file as a TextAsset, and anything else as a placeholder prefab.
        public static Object Load(string path)
        {
            if (FindFile(path, s_textExtensions) != null)
            {
                return Load(path, typeof(TextAsset));
            }
            return Load(path, typeof(GameObject));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            string key = systemTypeInstance.FullName + "|" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object asset = Make(path, systemTypeInstance);
            if (asset != null)
            {
                s_cache[key] = asset;
            }
            return asset;
        }

        public static T GetBuiltinResource<T>(string path) where T : Object
        {
            return (T)GetBuiltinResource(typeof(T), path);
        }

        public static Object GetBuiltinResource(Type type, string path)
        {
            if (type == typeof(Font))
            {
                return Font.Builtin;
            }
            return Load(path, type);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        private static string FindFile(string path, string[] extensions)
        {
            if (Application.dataPath == null)
            {
                return null;
            }
            string stem = Application.dataPath + "/Resources/" + path;
            foreach (string ext in extensions)
            {
                if (File.Exists(stem + ext))
                {
                    return stem + ext;
                }
            }
            return null;
        }

        private static string LastName(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash >= 0 ? path.Substring(slash + 1) : path;
        }

        private static Object Make(string path, Type type)
        {
            string assetName = LastName(path);
            if (type == typeof(TextAsset))
            {
                string file = FindFile(path, s_textExtensions);
                TextAsset ta = file != null ? new TextAsset(File.ReadAllBytes(file)) : new TextAsset("");
                ta.name = assetName;
                return ta;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                return MakeTexture(path, assetName);
            }
            if (type == typeof(Sprite))
            {
                Texture2D tex = MakeTexture(path, assetName);
                Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                s.name = assetName;
                return s;
            }
            if (type == typeof(AudioClip))
            {
                return AudioClip.OfSeconds(assetName, 1f);
            }
            if (type == typeof(Font))
            {
                return new Font(assetName);
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                GameObject go = new GameObject(assetName);
                go.isPlaceholder = true;
                AddLayout(go, path);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(assetName);
                go.isPlaceholder = true;
                return go.GetComponent(type);
            }
            return null;
        }

        // The prefab's parts that its code counts or lists, which a blank placeholder can't answer by lookup.
        private static void AddLayout(GameObject go, string path)
        {
            string file = FindFile(path.ToLowerInvariant(), new[] { ".layout.txt" });
            if (file == null)
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                Transform child = go.transform.Find(parts[0]);
                if (parts.Length > 1 && parts[1] == "SpriteRenderer")
                {
                    Texture2D tex = new Texture2D(100, 100);
                    Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    sprite.name = child.name;
                    child.gameObject.AddComponent<SpriteRenderer>().sprite = sprite;
                }
                else if (parts.Length > 1 && parts[1] == "stretch")
                {
                    RectTransform rt = (RectTransform)child;
                    rt.anchorMin = Vector2.zero;
                    rt.anchorMax = Vector2.one;
                    rt.sizeDelta = Vector2.zero;
                }
            }
        }

        // A real image under Data/Resources gives its size; otherwise a blank 100x100.
        private static Texture2D MakeTexture(string path, string assetName)
        {
            Texture2D tex = new Texture2D(100, 100);
            string file = FindFile(path, new[] { ".png", ".jpg", ".jpeg" });
            if (file != null)
            {
                tex.LoadImage(File.ReadAllBytes(file));
            }
            tex.name = assetName;
            return tex;
        }
    }
}
