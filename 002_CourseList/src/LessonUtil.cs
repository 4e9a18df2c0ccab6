/*
 * Maps a download url to a local file or folder named after the url's last path segment, under the
 * given lesson's folder.
 */
using UnityEngine;

/// <summary>
/// 课时文件的本地路径：下载的文件按课时放在 persistentDataPath/lesson/课时id/ 下
/// </summary>
public static class LessonUtil
{
    public const string cLessonDir = "lesson";

    /// <summary>
    /// 地址的最后一段(文件名)，不带 ? 后的参数
    /// </summary>
    public static string getLastPath(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return "";
        }
        int q = url.IndexOf('?');
        if (q >= 0)
        {
            url = url.Substring(0, q);
        }
        return url.Substring(url.LastIndexOf('/') + 1);
    }

    /// <summary>
    /// 课时文件的本地路径；isFile 为 false 时是 zip 解压出的目录(文件名去掉扩展名)
    /// </summary>
    public static string URLtoLessonPath(string url, string lessonId, bool isFile)
    {
        var name = getLastPath(url);
        if (!isFile)
        {
            // For example, b.zip becomes the folder b.
            name = System.IO.Path.GetFileNameWithoutExtension(name);
        }
        return Application.persistentDataPath + "/" + cLessonDir + "/" + lessonId + "/" + name;
    }
}
