using CSUtils;

/// <summary>
/// 埋点统计：(项目, 用户id, 乐器, 动作, 页面, 备注)，记入日志
/// </summary>
public class StatisticsManager : Singleton<StatisticsManager>
{
    private const string _tag = "StatisticsManager";

    public void Statistics(string project, string uid, string instrument, string action, string page, string remark)
    {
        CLog.i(_tag, project + "|" + uid + "|" + instrument + "|" + action + "|" + page + "|" + remark);
    }
}
