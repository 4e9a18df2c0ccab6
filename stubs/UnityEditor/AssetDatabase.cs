// Stand-in for UnityEditor.AssetDatabase: the assets are the files under the project's Assets folder (the
// working folder is the project, as in the Editor). Paths are "Assets/..." and, as in the Editor, matched
// without regard to case. A file loads as the asset its extension makes: .prefab a blank GameObject
// placeholder, an image a Texture2D with one Sprite of its full size, a text file a TextAsset, .asset a
// ScriptableObject, anything else a DefaultAsset. Nothing is imported; Refresh has nothing to do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public class DefaultAsset : Object
    {
    }

    public static class AssetDatabase
    {
        private static readonly string[] s_imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        private static readonly string[] s_textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml" };

        public static void Refresh()
        {
        }

        /// <summary>
        /// Every file and folder under Assets, "Assets" first. Hidden names (a leading '.'), names ending
        /// in '~' and .meta files are no assets, as in the Editor.
        /// </summary>
        public static string[] GetAllAssetPaths()
        {
            var list = new List<string>();
            if (Directory.Exists("Assets"))
            {
                list.Add("Assets");
                Collect("Assets", list);
            }
            return list.ToArray();
        }

        private static void Collect(string dir, List<string> list)
        {
            foreach (string entry in Directory.GetFileSystemEntries(dir).OrderBy(e => e, StringComparer.Ordinal))
            {
                string name = Path.GetFileName(entry);
                if (name.StartsWith(".") || name.EndsWith("~") || name.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string path = dir + "/" + name;
                list.Add(path);
                if (Directory.Exists(entry))
                {
                    Collect(path, list);
                }
            }
        }

        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            return (T)LoadAssetAtPath(assetPath, typeof(T));
        }

        /// <summary>
        /// The main asset, or the first sub-asset, at the path that is a type; null when none.
        /// </summary>
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            return LoadAllAssetsAtPath(assetPath).FirstOrDefault(a => type.IsInstanceOfType(a));
        }

        public static Object LoadMainAssetAtPath(string assetPath)
        {
            return LoadAllAssetsAtPath(assetPath).FirstOrDefault();
        }

        /// <summary>
        /// The main asset first, then its sub-assets (an image's sprite).
        /// </summary>
        public static Object[] LoadAllAssetsAtPath(string assetPath)
        {
            string file = FindFile(assetPath);
            if (file == null)
            {
                return new Object[0];
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (ext == ".prefab")
            {
                GameObject go = new GameObject(name);
                go.isPlaceholder = true;
                return new Object[] { go };
            }
            if (s_imageExtensions.Contains(ext))
            {
                Texture2D tex = new Texture2D(100, 100);
                tex.LoadImage(File.ReadAllBytes(file));
                tex.name = name;
                Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = name;
                return new Object[] { tex, sprite };
            }
            Object asset;
            if (s_textExtensions.Contains(ext))
            {
                asset = new TextAsset(File.ReadAllText(file));
            }
            else if (ext == ".asset")
            {
                asset = ScriptableObject.CreateInstance(typeof(ScriptableObject));
            }
            else
            {
                asset = new DefaultAsset();
            }
            asset.name = name;
            return new[] { asset };
        }

        /// <summary>
        /// The file an asset path names, each part matched without regard to case (trying each folder that
        /// matches); null when there is none.
        /// </summary>
        private static string FindFile(string assetPath)
        {
            if (string.IsNullOrEmpty(assetPath))
            {
                return null;
            }
            return FindFile(Directory.GetCurrentDirectory(), assetPath.Replace('\\', '/').Split('/'), 0);
        }

        private static string FindFile(string dir, string[] parts, int i)
        {
            bool last = i == parts.Length - 1;
            foreach (string entry in Directory.GetFileSystemEntries(dir).OrderBy(e => e, StringComparer.Ordinal))
            {
                if (!string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (last)
                {
                    if (File.Exists(entry))
                    {
                        return entry;
                    }
                    continue;
                }
                if (Directory.Exists(entry))
                {
                    string found = FindFile(entry, parts, i + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
