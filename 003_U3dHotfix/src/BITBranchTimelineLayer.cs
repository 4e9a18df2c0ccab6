using System;

/// <summary>
/// 分支时间轴层：时间轴要放调音器时经 onCreateTunerEvent 新建一个(GameTypeList 启动时注册)
/// </summary>
public class BITBranchTimelineLayer
{
    public static Func<ITunerLand> onCreateTunerEvent;
}
