/*
 * Collects every distinct HTTP media URL from a course JSON tree and downloads each missing one in
 * a coroutine, reporting progress after every file and a final success flag at the end. Files that
 * already exist at their URLToPath location are skipped. Each download is written to a temporary
 * file and then moved into place. When a course download finishes with no failures, a flag file
 * listing its URLs is written, and CheckIsDownLoad later tests only whether that file exists. Only
 * one coroutine handle is kept, so Cancel stops the most recently started download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CSimpleJSON;
using CSUtils;
using UnityEngine;

namespace U3dComm
{
    /// <summary>
    /// 课程数据里的媒体文件下载
    /// 找出 JSON 里所有 http 媒体地址(视频、音频、图片、bgt、字幕)，逐个下载到 CUrlPathUtil.URLToPath 的位置，
    /// 已有的跳过；全部成功后记下该课已下载完
    /// </summary>
    public class CJsonFileDownloadManager : U3dSingleton<CJsonFileDownloadManager>
    {
        private const string _tag = "CJsonFileDownloadManager";

        /// <summary>
        /// Handle of the most recently started download; Cancel uses it, and it is cleared when a
        /// download ends.
        /// </summary>
        Coroutine currDownload;

        /// <summary>
        /// onProgress(是否成功, 进度0..1) 每个文件后回调；onEnd(全部成功)
        /// </summary>
        public void ParseDownload(JSONNode jsonNode, string courseId, Action<bool, float> onProgress, Action<bool> onEnd)
        {
            var urlList = new List<string>();
            FindMediaUrls(jsonNode, urlList);
            CLog.i(_tag, string.Format("下载课程文件...course_id={0}...id={1}...文件数={2}", courseId, (string)jsonNode["id"], urlList.Count));
            currDownload = StartCoroutine(Download(urlList, GetDoneFlagPath(jsonNode["id"], courseId), onProgress, onEnd));
        }

        /// <summary>
        /// 下载一组文件(已有的跳过)；onProgress 可为空，isShowWait 下载时显示等待遮罩
        /// </summary>
        public void DownloadFileArr(string[] urlArr, Action<bool, float> onProgress, Action<bool> onEnd, bool isShowWait)
        {
            CLog.i(_tag, "下载文件......文件数=" + urlArr.Length);
            if (isShowWait)
            {
                U3dUtils.SystemTipsUI.WaitOpen("下载中");
                var end = onEnd;
                // Wraps the caller's callback so the waiting overlay closes before onEnd runs,
                // whether or not every file succeeded.
                onEnd = isAllSuccess =>
                {
                    U3dUtils.SystemTipsUI.WaitClose();
                    end(isAllSuccess);
                };
            }
            currDownload = StartCoroutine(Download(new List<string>(urlArr), null, onProgress, onEnd));
        }

        /// <summary>
        /// 该课的文件是否已全部下载
        /// </summary>
        public bool CheckIsDownLoad(string id, string courseId)
        {
            return File.Exists(GetDoneFlagPath(id, courseId));
        }

        public void Cancel()
        {
            if (currDownload != null)
            {
                StopCoroutine(currDownload);
                currDownload = null;
            }
        }

        static string GetDoneFlagPath(string id, string courseId)
        {
            // The flag path is per course and id. For example, courseId "c1" and id "7" give
            // .../_done/c1_7.flg under the download directory.
            return Application.persistentDataPath + "/" + CUrlPathUtil.cDownloadDir + "/_done/" + courseId + "_" + id + ".flg";
        }

        static void FindMediaUrls(JSONNode node, List<string> urlList)
        {
            if (node == null)
            {
                return;
            }
            // Objects and arrays are walked by index, so only leaf values are tested as URLs, and
            // Contains keeps duplicates out.
            if (node.IsObject || node.IsArray)
            {
                for (int i = 0; i < node.Count; i++)
                {
                    FindMediaUrls(node[i], urlList);
                }
                return;
            }
            string str = node;
            if (CSUtilTools.isHttpLink(str) && CSUtilTools.isMediaLink(str) > 0 && !urlList.Contains(str))
            {
                urlList.Add(str);
            }
        }

        IEnumerator Download(List<string> urlList, string doneFlagPath, Action<bool, float> onProgress, Action<bool> onEnd)
        {
            bool isAllSuccess = true;
            using (var client = new HttpClient())
            {
                for (int i = 0; i < urlList.Count; i++)
                {
                    var path = urlList[i].URLToPath();
                    if (!File.Exists(path))
                    {
                        var task = Save(client, urlList[i], path);
                        // Polls the async task once per frame, so the coroutine waits for the
                        // download without blocking the main thread.
                        while (!task.IsCompleted)
                        {
                            yield return null;
                        }
                        if (task.Result != null)
                        {
                            isAllSuccess = false;
                            CLog.E(_tag, "下载失败......" + urlList[i] + "...." + task.Result);
                        }
                    }
                    // Progress counts skipped files too, and the flag is cumulative: after one
                    // failure, every later call reports false. Example: with 4 URLs, progress goes
                    // 0.25, 0.5, 0.75, 1.
                    onProgress?.Invoke(isAllSuccess, (i + 1f) / urlList.Count);
                }
            }
            // DownloadFileArr passes a null flag path, so only course downloads record completion.
            if (isAllSuccess && doneFlagPath != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(doneFlagPath));
                File.WriteAllLines(doneFlagPath, urlList);
            }
            currDownload = null;
            onEnd(isAllSuccess);
        }

        /// <summary>
        /// 下载到临时文件再改名；返回错误，成功时 null
        /// </summary>
        static async Task<string> Save(HttpClient client, string url, string path)
        {
            try
            {
                var bytes = await client.GetByteArrayAsync(url);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path + ".tmp", bytes);
                // Because the temp file is moved over the target only when complete, an
                // interrupted download leaves nothing at path for File.Exists to count as done.
                File.Move(path + ".tmp", path, true);
                return null;
            }
            catch (Exception ex)
            {
                return CLog.GetInfo(ex, "");
            }
        }
    }
}
