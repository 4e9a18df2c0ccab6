/*
 * Toast styles; e0_def is an alias of Normal, so both equal 0.
 */
namespace CSUtils
{
    /// <summary>
    /// 提示条的样式
    /// </summary>
    public enum EToastType
    {
        Normal,
        e0_def = Normal,
        Warning,
        Center,
        BottomMid,
        Points,
        Action,
    }
}
