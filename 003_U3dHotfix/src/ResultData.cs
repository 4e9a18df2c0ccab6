/*
 * A plain container with no logic of its own: whoever opens the result panel fills the fields and
 * callbacks, and until then rankInt stays -1, the other numbers stay 0 and the callbacks stay
 * null.
 */
using System;

/// <summary>
/// 结果页(排名/评分面板)显示的数据：曲谱、用时、得分、评级、早/晚/准/错的比例，和面板按钮的回调
/// </summary>
public class ResultData
{
    public string scoreId;
    public string staveName;
    public string singer;
    public string thumb;
    /// <summary>
    /// 排名，-1 不显示排名
    /// </summary>
    public int rankInt = -1;
    /// <summary>
    /// 用时(秒)
    /// </summary>
    public float total_time;
    public int resultTypeInt;
    public int leve;
    public string levelStr;
    public int scoreInt;

    public float earlyRateFloat;
    public float laterRateFloat;
    public float perfectRateFloat;
    public float errorRateFloat;

    //面板按钮
    public Action playAgainButtonCallback;
    public Action getHelpButtonCallback;
    public Action onClosePanelCallback;
    public Action sendTeacherButtonCallback;
}
