/*
 * Looks up the spoken text and caption for an audio clip name in a lazily loaded table, and builds
 * paths to silent clips of fixed lengths. GetFileText and GetCaptionText both go through Find,
 * which calls Load and then tries the exact name before a shortened one. The table lives in
 * name_textDic and is reread only when the StreamingAssets path differs from the one last loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSUtils;
using UnityEngine;

/// <summary>
/// 语音音频的文字、字幕，和句间停顿用的静音音频
/// 文字表 StreamingAssets/mp3/AITLocalization.txt，一行一条：音频名=文字，或 音频名=文字|字幕(没写字幕时字幕同文字)；# 开头是注释
/// 音频名按整串查，查不到再按文件名(不带扩展名)查，所以网络地址、本地路径、短名都能查到；查不到时文字和字幕都是 ""
/// 文字末尾的标点决定这句播完后停多久(见 AITTSPlayer.speakGroup)
/// </summary>
public static class AITLocalizationConfig
{
    private const string _tag = "AITLocalizationConfig";
    public const string fileName = "mp3/AITLocalization.txt";

    /// <summary>
    /// 静音音频的完整路径：StreamingAssets/mp3/empty200.wav 是 0.2 秒，其余同理
    /// </summary>
    public static string empty200
    {
        // The path is built on each access, and the file's existence is not checked.
        get { return GetEmptyPath(200); }
    }

    public static string empty300
    {
        get { return GetEmptyPath(300); }
    }

    public static string empty400
    {
        get { return GetEmptyPath(400); }
    }

    public static string empty600
    {
        get { return GetEmptyPath(600); }
    }

    static string loadedPath;
    /// <summary>
    /// Each value is {text, caption}: index 0 feeds GetFileText and index 1 GetCaptionText.
    /// </summary>
    static Dictionary<string, string[]> name_textDic = new Dictionary<string, string[]>();

    /// <summary>
    /// 音频说的文字(带标点)
    /// </summary>
    public static string GetFileText(string name)
    {
        var arr = Find(name);
        return arr == null ? "" : arr[0];
    }

    /// <summary>
    /// 音频的字幕
    /// </summary>
    public static string GetCaptionText(string name)
    {
        var arr = Find(name);
        return arr == null ? "" : arr[1];
    }

    static string GetEmptyPath(int ms)
    {
        return Application.streamingAssetsPath + "/mp3/empty" + ms + ".wav";
    }

    static string[] Find(string name)
    {
        // Null or empty names return null without loading anything, and the callers turn that into
        // "".
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        Load();
        string[] arr;
        if (name_textDic.TryGetValue(name, out arr))
        {
            return arr;
        }
        int index = name.IndexOf('?');
        // Example: "mp3/hi_01.mp3?v=3" misses the exact lookup, loses everything from '?', and is
        // retried as "hi_01".
        var shortName = Path.GetFileNameWithoutExtension(index >= 0 ? name.Substring(0, index) : name);
        return name_textDic.TryGetValue(shortName, out arr) ? arr : null;
    }

    /// <summary>
    /// 换了 StreamingAssets 目录(重新启动)时重读
    /// </summary>
    static void Load()
    {
        var path = Application.streamingAssetsPath + "/" + fileName;
        if (path == loadedPath)
        {
            return;
        }
        // loadedPath is recorded before the file check, so a missing file is not probed again on
        // every lookup and the table stays empty.
        loadedPath = path;
        name_textDic.Clear();
        if (!File.Exists(path))
        {
            CLog.i(_tag, "没有文字表......" + path);
            return;
        }
        foreach (var line in File.ReadAllLines(path))
        {
            var str = line.Trim();
            int index = str.IndexOf('=');
            // index <= 0 skips lines without '=' and lines whose name would be empty.
            if (str.Length == 0 || str.StartsWith("#") || index <= 0)
            {
                continue;
            }
            // Splits at the first '=' and then at the first '|', so the text may contain '=' but
            // not '|'; e.g. "a=Hi.|Hello" gives text "Hi." and caption "Hello".
            var text = str.Substring(index + 1).Trim();
            var caption = text;
            int captionIndex = text.IndexOf('|');
            if (captionIndex >= 0)
            {
                caption = text.Substring(captionIndex + 1).Trim();
                text = text.Substring(0, captionIndex).Trim();
            }
            // A name that appears twice keeps the later line's values.
            name_textDic[str.Substring(0, index).Trim()] = new string[] { text, caption };
        }
    }
}
