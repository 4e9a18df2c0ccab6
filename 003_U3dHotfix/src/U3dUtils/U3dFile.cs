using System.IO;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    public static class U3dFile
    {
        const string _tag = "U3dFile";

        /// <summary>
        /// 本地测试服务器(放测试课程数据的地址)，同 APIRequest 的 baseUrl
        /// </summary>
        public static string localTestServerDir
        {
            get { return APIRequest.m_baseUrl; }
        }

        /// <summary>
        /// 路径里的 ${App_dataPath} 换成 Application.dataPath，\ 换成 /
        /// </summary>
        public static string DataPathFix(string path)
        {
            if (path == null)
            {
                return null;
            }
            return path.Replace("${App_dataPath}", Application.dataPath).Replace("\\", "/");
        }

        /// <summary>
        /// 读 StreamingAssets 下的文本文件；读不到返回 null 并写日志
        /// </summary>
        public static string ReadAllText_StreamingAssets(string fileName, string logTag)
        {
            return CFile.ReadAllText(Path.Combine(Application.streamingAssetsPath, fileName), logTag);
        }
    }
}
