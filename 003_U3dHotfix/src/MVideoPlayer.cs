using RenderHeads.Media.AVProVideo;
using UnityEngine;

/// <summary>
/// 课程视频播放器：AVPro 的 MediaPlayer 加上倍速
/// </summary>
public class MVideoPlayer : MediaPlayer
{
    private const string _tag = "MVideoPlayer";

    /// <summary>
    /// 保证 mediaPlayer 是 MVideoPlayer(原来的 MediaPlayer 换成同一物体上的 MVideoPlayer)，并让 display 显示它
    /// isLoop 循环播放，isMuteAudio 静音
    /// </summary>
    public static MVideoPlayer GetObj(ref MediaPlayer mediaPlayer, ref DisplayUGUI display, bool isLoop = false, bool isMuteAudio = false)
    {
        var player = mediaPlayer as MVideoPlayer;
        if (player == null)
        {
            var go = mediaPlayer != null ? mediaPlayer.gameObject : display.gameObject;
            if (mediaPlayer != null)
            {
                Object.DestroyImmediate(mediaPlayer);
            }
            player = go.AddComponent<MVideoPlayer>();
            mediaPlayer = player;
        }
        display.CurrentMediaPlayer = player;
        player.Loop = isLoop;
        player.Control.MuteAudio(isMuteAudio);
        return player;
    }

    /// <summary>
    /// 倍速播放，1 为原速
    /// </summary>
    public void setSpeed(float speed)
    {
        Control.SetPlaybackRate(speed);
    }
}

/// <summary>
/// AVPro 播放器上 app 加的方法
/// </summary>
public static class MVideoPlayerExtends
{
    /// <summary>
    /// 跳到 ms 毫秒处
    /// </summary>
    public static void SeekMS(this IMediaControl control, int ms)
    {
        control.Seek(ms / 1000.0);
    }

    /// <summary>
    /// 设置画面的 y 坐标：isLocal 为父节点里的坐标，否则为世界坐标
    /// </summary>
    public static void SetPositionY(this DisplayUGUI display, float y, bool isLocal)
    {
        var tr = display.transform;
        if (isLocal)
        {
            var pos = tr.localPosition;
            pos.y = y;
            tr.localPosition = pos;
        }
        else
        {
            var pos = tr.position;
            pos.y = y;
            tr.position = pos;
        }
    }
}
