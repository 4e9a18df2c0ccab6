/// <summary>
/// 进入四线谱练习的曲谱数据：曲谱 id、名字、难度，bgt 文件，伴奏(mp3_url1)、吉他音轨(mp3_url2)、视频和封面地址
/// </summary>
public class StavePracticeData
{
    /// <summary>
    /// Plain fields only; nothing here fills them or checks that jsonNode agrees with the values
    /// beside it.
    /// </summary>
    public CSimpleJSON.JSONNode jsonNode;
    public string scoreId;
    public string scoreName;
    public int diff;
    public string bgt_url;
    public string mp3_url1;
    public string mp3_url2;
    public string video_url;
    public string cover_url;
}
