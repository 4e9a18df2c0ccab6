/// <summary>
/// AI 课的通用回调
/// </summary>
public class AIDelegate
{
    public delegate void VoidCallback();

    /// <summary>
    /// 曲谱练习结束：isPassed 是否通过，score 得分
    /// </summary>
    public delegate void StavePracticeResultCallback(bool isPassed, int score);

    /// <summary>
    /// 曲谱练习的接口数据回来：json 为接口返回的文本
    /// </summary>
    public delegate void StavePracticeApiCallback(string json);
}
