// Stand-in for RenderHeads AVPro Video's MediaPlayerEvent: the player's events, raised by the MediaPlayer stand-in.
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public class MediaPlayerEvent : UnityEvent<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode>
    {
        public enum EventType
        {
            MetaDataReady,
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Closing,
            Error,
            FinishedSeeking,
        }
    }
}
