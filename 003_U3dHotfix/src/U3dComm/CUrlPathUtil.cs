/*
 * Maps a remote file URL to where its downloaded copy lives under persistentDataPath. A value that
 * is not an http(s) URL is first run through an id lookup and is returned as it is when the lookup
 * gives nothing usable. PlayMp3 just hands the URL on to AudioManager.
 */
using System;
using UnityEngine;

namespace U3dComm
{
    /// <summary>
    /// 网络文件的本地缓存路径：http(s)://主机/a/b.mp3 → persistentDataPath/DownloadFile/a/b.mp3
    /// 不是 http 地址的先当素材 id 经 onIdGetUrlEvent 换成地址(换不到的原样返回)
    /// </summary>
    public static class CUrlPathUtil
    {
        public const string cDownloadDir = "DownloadFile";

        /// <summary>
        /// 素材 id → 地址(MatArt 设置)，没有这个 id 时返回 ""
        /// </summary>
        public static Func<string, string> onIdGetUrlEvent;

        /// <summary>
        /// onIdGetUrl 不为空时代替 onIdGetUrlEvent 把素材 id 换成地址
        /// </summary>
        public static string URLToPath(this string url, Func<string, string> onIdGetUrl = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }
            if (!IsHttp(url))
            {
                // A lookup passed in by the caller wins over the static event; no lookup, or a
                // null or empty answer, returns the id unchanged.
                var idGetUrl = onIdGetUrl ?? onIdGetUrlEvent;
                var matUrl = idGetUrl == null ? null : idGetUrl(url);
                if (string.IsNullOrEmpty(matUrl))
                {
                    return url;
                }
                url = matUrl;
                if (!IsHttp(url))
                {
                    return url;
                }
            }
            // Only the decoded path is kept and host and query are dropped, so a path of
            // /a/b%20c.mp3 maps to .../DownloadFile/a/b c.mp3 whatever the host.
            var path = Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/');
            return Application.persistentDataPath + "/" + cDownloadDir + "/" + path;
        }

        static bool IsHttp(string url)
        {
            return url.StartsWith("http://") || url.StartsWith("https://");
        }

        /// <summary>
        /// 播放网络 mp3(已下载的播本地文件)
        /// </summary>
        public static void PlayMp3(string url, Action<float, float> progressCallback, Action<EAudioEndType> endCallback)
        {
            U3dSingleton<AudioManager>.Instance.PlayMp3(url, progressCallback, endCallback);
        }
    }
}
