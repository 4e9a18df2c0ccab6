using System;

/// <summary>
/// 时间工具：当前毫秒时间戳、秒数转 "mm:ss"
/// </summary>
public static class TimeUtil
{
    /// <summary>
    /// 当前时间的 Unix 毫秒时间戳
    /// </summary>
    public static long currentMillisecond()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// 秒数转 "mm:ss"，例如 75 -> "01:15"
    /// </summary>
    public static string secToMmSs(int sec)
    {
        return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
    }
}
