namespace U3dUtils
{
    /// <summary>
    /// 手指(拖拽条)事件：按下 -> 移动 -> 抬起
    /// 同一动作的几种写法取同一个值：Press/Down/Start/DragStart 按下，Move/Drag 移动，Lift/Up/End/DragStop 抬起
    /// </summary>
    public enum EFingerEvent
    {
        Idle = 0,

        Press = 1,
        Down = 1,
        Start = 1,
        DragStart = 1,

        Move = 2,
        Drag = 2,

        Lift = 3,
        Up = 3,
        End = 3,
        DragStop = 3,

        Tap = 4,
        DragCancel = 5,
        KeyDown_N = 6,
    }
}
