/*
 * Both public entry points parse the lesson json and run the same Download coroutine. Download
 * fetches the zip and then each listed file, one at a time through one HttpClient. It polls each
 * task every frame and sends a progress event after each item. When every item succeeds, it writes
 * a flag file holding the lesson json, and CheckIsDownLoad tests only that file.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;
using CSUtils;
using LitJson;
using UnityEngine;

/// <summary>
/// 课件包下载(乐器类型不是数字的课节)
/// 课节数据 {id, course_id, zip_url, zip_savaPath, files:[{url, type}]}：zip 包下载后解压到 zip_savaPath，
/// files 里的文件下载到 LessonUtil.URLtoLessonPath 的位置(已有的跳过)；
/// 下载中 isDownloading 为 true，进度和完成经事件 "OnLessonDownloading"([是否完成, 进度0..1]) 发出，全部成功后记下该课已下载
/// </summary>
public class LessonDownloadManager : U3dSingleton<LessonDownloadManager>
{
    private const string _tag = "LessonDownloadManager";

    public bool isDownloading = false;

    /// <summary>
    /// 该课的课件是否已全部下载
    /// </summary>
    public bool CheckIsDownLoad(string id, string courseId)
    {
        // For courseId 12 and id 34, this checks persistentDataPath/lesson/_done/12_34.flg.
        return File.Exists(GetDoneFlagPath(id, courseId));
    }

    /// <summary>
    /// 组合课节的课件(数据同单课)
    /// </summary>
    public void DownloadLessonArrData(string json)
    {
        CLog.i(_tag, "下载组合课节......" + json);
        StartCoroutine(Download(JsonMapper.ToObject(json)));
    }

    /// <summary>
    /// 单个课节的课件
    /// </summary>
    public void DownloadLessonDataSimple(string json)
    {
        CLog.i(_tag, "下载课节......" + json);
        StartCoroutine(Download(JsonMapper.ToObject(json)));
    }

    static string GetDoneFlagPath(string id, string courseId)
    {
        return Application.persistentDataPath + "/" + LessonUtil.cLessonDir + "/_done/" + courseId + "_" + id + ".flg";
    }

    static string Str(JsonData data, string key)
    {
        // Missing or null keys give an empty string, and the zip check below relies on that.
        return data.ContainsKey(key) && data[key] != null ? data[key].ToString() : "";
    }

    IEnumerator Download(JsonData lesson)
    {
        isDownloading = true;
        string id = Str(lesson, "id");
        bool isAllSuccess = true;
        using (var client = new HttpClient())
        {
            // 先 zip 包，再逐个文件；zip 解压成目录，Normal 文件原样存
            var zipUrl = Str(lesson, "zip_url");
            var files = lesson.ContainsKey("files") && lesson["files"] != null && lesson["files"].IsArray ? lesson["files"] : new JsonData();
            // Progress is done over total: one zip plus 3 files gives 0.25, 0.5, 0.75 and 1. With
            // no zip and no files, no progress event is sent before completion.
            int total = files.Count + (zipUrl == "" ? 0 : 1);
            int done = 0;
            if (zipUrl != "")
            {
                var task = Save(client, zipUrl, Str(lesson, "zip_savaPath"), true);
                while (!task.IsCompleted)
                {
                    yield return null;
                }
                // The &= records a failure but keeps going, so later items still download; a
                // single false is enough to block the flag.
                isAllSuccess &= task.Result;
                done++;
                Singleton<CEventManager>.Instance.Send("OnLessonDownloading", false, (float)done / total);
            }
            for (int i = 0; i < files.Count; i++)
            {
                var url = Str(files[i], "url");
                // A type other than Normal is treated as a zip and extracted to a folder named
                // without the extension.
                bool isFile = (int)files[i]["type"] == (int)DownloadFileType.Normal;
                var task = Save(client, url, LessonUtil.URLtoLessonPath(url, id, isFile), !isFile);
                while (!task.IsCompleted)
                {
                    yield return null;
                }
                isAllSuccess &= task.Result;
                done++;
                Singleton<CEventManager>.Instance.Send("OnLessonDownloading", false, (float)done / total);
            }
        }
        // Reset before the success check, so it is also false after a failure.
        isDownloading = false;
        if (!isAllSuccess)
        {
            CLog.E(_tag, "课件下载失败......" + id);
            yield break;
        }
        // course_id is read here for the flag name, so CheckIsDownLoad must be given the same
        // course id and lesson id.
        var flag = GetDoneFlagPath(id, Str(lesson, "course_id"));
        Directory.CreateDirectory(Path.GetDirectoryName(flag));
        File.WriteAllText(flag, lesson.ToJson());
        Singleton<CEventManager>.Instance.Send("OnLessonDownloading", true, 1f);
    }

    /// <summary>
    /// 下载到 path(已有的跳过)；isZip 时解压到 path 目录；成功返回 true
    /// </summary>
    static async Task<bool> Save(HttpClient client, string url, string path, bool isZip)
    {
        // Anything already present counts as success without downloading, which lets a retried
        // lesson skip items that finished before.
        if (File.Exists(path) || (isZip && Directory.Exists(path)))
        {
            return true;
        }
        try
        {
            var bytes = await client.GetByteArrayAsync(url);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (isZip)
            {
                using (var zip = new ZipArchive(new MemoryStream(bytes)))
                {
                    zip.ExtractToDirectory(path, true);
                }
            }
            else
            {
                // Writing to a .tmp file and then moving it over path means an interrupted write
                // never leaves a partial file at the final path.
                File.WriteAllBytes(path + ".tmp", bytes);
                File.Move(path + ".tmp", path, true);
            }
            return true;
        }
        catch (Exception ex)
        {
            // Network, extraction and file errors are logged and reported as false instead of
            // being thrown into the coroutine.
            CLog.E(_tag, "下载失败......" + url + "...." + CLog.GetInfo(ex, ""));
            return false;
        }
    }
}
