using System;
using UnityEngine;

namespace U3dComm
{
    /// <summary>
    /// 网络文件的本地缓存路径：http(s)://主机/a/b.mp3 → persistentDataPath/DownloadFile/a/b.mp3
    /// 不是 http 地址的原样返回
    /// </summary>
    public static class CUrlPathUtil
    {
        public const string cDownloadDir = "DownloadFile";

        public static string URLToPath(this string url)
        {
            if (string.IsNullOrEmpty(url) || !(url.StartsWith("http://") || url.StartsWith("https://")))
            {
                return url;
            }
            var path = Uri.UnescapeDataString(new Uri(url).AbsolutePath).TrimStart('/');
            return Application.persistentDataPath + "/" + cDownloadDir + "/" + path;
        }
    }
}
