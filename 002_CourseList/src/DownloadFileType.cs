/// <summary>
/// 课时下载文件的种类：Normal 是单个文件(存为 lesson/课时id/文件名)，其余是解压成目录的 zip
/// </summary>
public enum DownloadFileType
{
    Normal = 0,
}
