/*
 * Turns asset paths that carry an extension into Resources.Load calls. The non-generic Load picks
 * an asset type from the extension, and the private Load strips the extension, loads the asset and
 * logs failures. LoadGo builds on it to instantiate prefabs and optionally rescale them.
 * GetZipDirPath and objPoolParent are separate helpers for paths of files extracted from zips and
 * for named pool parents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSUtils;
using UnityEngine;

namespace U3dComm
{
    /// <summary>
    /// 资源加载：路径带扩展名("a/b.prefab"、"x.mp3")，按扩展名定类型(不带扩展名的 Audios/ 下是音频)，经 Resources 加载
    /// </summary>
    public static class MainAssetsManager
    {
        private const string _tag = "MainAssetsManager";
        private const string cZipDir = "fileZipDir/";
        private const string cAudioDir = "Audios/";

        /// <summary>
        /// Name → pool parent; an entry whose object was destroyed is replaced on the next request.
        /// </summary>
        static readonly Dictionary<string, RectTransform> poolParentDic = new Dictionary<string, RectTransform>();

        public static UnityEngine.Object Load(string path)
        {
            return Load(path, GetAssetType(path), "");
        }

        public static T Load<T>(string path, string logTag = "", bool isLog = false) where T : UnityEngine.Object
        {
            return Load(path, typeof(T), logTag) as T;
        }

        /// <summary>
        /// 加载预制体并实例化到 parent 下
        /// </summary>
        public static GameObject LoadGo(string path, Transform parent = null, bool isActive = true)
        {
            var prefab = Load<GameObject>(path, "LoadGo");
            if (prefab == null)
            {
                return null;
            }
            // worldPositionStays false keeps the prefab's local layout under parent; the name is
            // reset to drop the "(Clone)" suffix Unity adds.
            var go = UnityEngine.Object.Instantiate(prefab, parent, false);
            go.name = prefab.name;
            go.SetActive(isActive);
            return go;
        }

        /// <summary>
        /// 加载预制体并实例化到 parent 下，缩放为 scale
        /// </summary>
        public static GameObject LoadGo(string path, float scale, Transform parent)
        {
            var go = LoadGo(path, parent);
            if (go != null)
            {
                go.transform.localScale = Vector3.one * scale;
            }
            return go;
        }

        /// <summary>
        /// 随包 zip 解压出来的文件的本地路径："Assets/Art/fileZipDir/a/b.mp3" → persistentDataPath/fileZipDir/a/b.mp3
        /// </summary>
        public static string GetZipDirPath(string assetPath)
        {
            int index = assetPath.IndexOf(cZipDir, StringComparison.Ordinal);
            // Only the first marker counts; without one the whole path is appended, so "x/y.png"
            // becomes persistentDataPath/fileZipDir/x/y.png.
            var subPath = index < 0 ? assetPath : assetPath.Substring(index + cZipDir.Length);
            return Application.persistentDataPath + "/" + cZipDir + subPath;
        }

        /// <summary>
        /// 对象池的父节点：按名字取，没有(或已销毁)就新建一个
        /// </summary>
        public static RectTransform objPoolParent(string name)
        {
            RectTransform rt;
            // Unity's == reports a destroyed object as null, which triggers the rebuild; new pool
            // parents have no parent of their own.
            if (!poolParentDic.TryGetValue(name, out rt) || rt == null)
            {
                rt = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
                poolParentDic[name] = rt;
            }
            return rt;
        }

        static UnityEngine.Object Load(string path, Type type, string logTag)
        {
            var ext = Path.GetExtension(path);
            // Resources.Load takes paths without an extension, so "UI/panel.prefab" becomes
            // "UI/panel"; only the last extension is removed.
            var resPath = ext.Length > 0 ? path.Substring(0, path.Length - ext.Length) : path;
            var obj = Resources.Load(resPath, type);
            if (obj == null)
            {
                // A failure is logged and null returned; Load<T> also gives null through its
                // as-cast when the asset is not a T.
                CLog.E(_tag, logTag + "...资源加载失败......" + path);
            }
            return obj;
        }

        static Type GetAssetType(string path)
        {
            // Lowercased, so ".MP3" also matches; unknown extensions load as GameObject.
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".mp3":
                case ".wav":
                case ".ogg":
                    return typeof(AudioClip);
                case ".png":
                case ".jpg":
                    return typeof(Sprite);
                case ".txt":
                case ".json":
                case ".bytes":
                    return typeof(TextAsset);
                case "":
                    // 不带扩展名时按目录：Audios/ 下是音频
                    return path.StartsWith(cAudioDir) ? typeof(AudioClip) : typeof(GameObject);
                default:
                    return typeof(GameObject);
            }
        }
    }
}
