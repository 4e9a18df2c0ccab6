/// <summary>
/// 宿主与热更新之间的事件名(用 ToString() 作 CEventManager 的事件名)
/// </summary>
public enum AIEventType
{
    U9_BACK,
    ON_END_COURSE_JUMP,
    /// <summary>打开 AI 课程界面(参数：界面名, 附加数据)</summary>
    e5_open_ai_panel,
}
