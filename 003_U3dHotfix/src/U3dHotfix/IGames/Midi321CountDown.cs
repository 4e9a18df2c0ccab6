namespace U3dHotfix.IGames
{
    /// <summary>
    /// 用 MIDI 节拍(按小节拍数)倒计时开始的游戏
    /// </summary>
    public interface Midi321CountDown
    {
        Midi321CountDownData Get321Data();
    }
}
