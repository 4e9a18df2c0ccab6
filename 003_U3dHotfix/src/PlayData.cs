/// <summary>
/// 当前播放曲谱的数据：谱子来源(bgt 路径或 ms 文本)、曲谱信息、练习设置(速度、节拍器、伴奏、循环)和这次的成绩
/// </summary>
public class PlayData : Singleton<PlayData>
{
    /// <summary>
    /// 谱子来源：bgt/ms 文件路径或 ms 文本
    /// </summary>
    public string bgt_src;
    public int type;
    public string id;
    public string title;
    public int diff;
    public int tempo;
    public int beats_count;
    public int instrument;

    //练习设置
    public float game_speed = 1;
    public bool game_metronome_on;
    public bool game_music_on;
    public bool game_repeat_on;

    //这次的成绩
    public float play_duration;
    public string play_level;
    public int play_score;
}
