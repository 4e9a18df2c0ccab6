/// <summary>
/// 课件文件的下载种类：Normal 是单个文件，存到 LessonUtil.URLtoLessonPath(地址, 课时id, true)
/// </summary>
public enum DownloadFileType
{
    Normal = 0,
}
