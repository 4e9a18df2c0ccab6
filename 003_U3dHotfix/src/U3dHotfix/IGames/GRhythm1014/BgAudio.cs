/*
 * Drives the background track, the metronome and MIDI playback, and the optional video of a rhythm
 * game through the static AudioProcess, MidiPlayer and AudioLibRhythm APIs, using settings from
 * the owning player passed to Init. Init must run first, and InitSetData then loads the mp3 track.
 * Play starts everything at a given time and Stop halts it, while currBgIsPlay keeps Play from
 * starting twice between them. SetOpenMetronome is shared by Play and outside callers, and
 * SetSpeed keeps MIDI, video and the audio track in step.
 */
using CSUtils;
using U3dUtils;
using UnityEngine;
using U3dComm;
using com.immusician.Audio;
using com.immusician.Midi;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class BgAudio
    {
        private const string _tag = "BgAudio";
        /// <summary>
        /// 歌唱播放器
        /// </summary>
        private GRhythm1014_RhythmPlaySing emplayer;
        /// <summary>
        /// 当前的背景音乐是否播放
        /// </summary>
        public bool currBgIsPlay { get; private set; }
        /// <summary>
        /// Set by InitSetData from whether the mp3 file is on disk. When false, Play skips all
        /// track handling but still starts the metronome and video.
        /// </summary>
        internal bool mp3IsExists { get; private set; }
        /// <summary>
        /// 视频是否有效
        /// </summary>
        public static bool videoIsExists { get; internal set; }
        private AudioSource _audioSource;
        /// <summary>
        /// 当前播放速度
        /// </summary>
		public float currentSpeed = 1f;
        private bool autoPlay;
        public void Init(GRhythm1014_RhythmPlaySing emplayer)
        {
            this.emplayer = emplayer;
        }
        /// <summary>
        /// 初始化set数据
        /// </summary>
        public void InitSetData()
        {
            //1.清楚上次的数据
            AudioProcess.stopAllTracks();
            AudioProcess.clearAllTracks();
            // Stopping and clearing first means a repeat call replaces the track list instead of
            // adding to it. If the file is missing, no track is added.
            string bg_mp3_urlPath = U3dComm.CUrlPathUtil.URLToPath(emplayer.employer.initData.bgt_mp3_url, null);
            mp3IsExists = System.IO.File.Exists(bg_mp3_urlPath);
            if (mp3IsExists)
            {
                AudioProcess.addAudioTrackFileName(bg_mp3_urlPath, null);
                CLog.E(_tag, string.Format("加载背景音频完成...{0}.{1}", AudioProcess.AudioTrackCount, bg_mp3_urlPath));
            }

            // Reads the static videoIsExists as it stands at this call, so it must be assigned
            // beforehand for the video player to show.
            emplayer.uiRollComp.videoPlayer.SetActive(BgAudio.videoIsExists);
        }
        /// <summary>
        /// 当currTime大于0的时候播放
        /// currTime：播放的startTime
        /// </summary>
        /// <param name="currTime"></param>
        public void Play(float currTime)
        {
            // A negative start time, or a play already started, does nothing. Stop resets
            // currBgIsPlay so Play can run again.
            if (currBgIsPlay || currTime < 0f) return;
            CLog.i(_tag, string.Format("播放背景音乐.....currTime={0}...mp3IsExists={1}....AudioTrackCount={2}", currTime, mp3IsExists, AudioProcess.AudioTrackCount));
            currBgIsPlay = true;
            if (mp3IsExists)
            {
                bool lowSpeedIsPlayBgAudio = emplayer.employer.initData.data_rhythmPlay.lowSpeedIsPlayBgAudio;
                int lowSpeedIndex = emplayer.errorReturn.lsData.lowSpeedIndex;
                // When low-speed background audio is disabled and a low-speed level is selected
                // (an index other than 0), the track is silenced. Metronome, video and audition
                // muting still run as in the normal path before returning.
                if (!lowSpeedIsPlayBgAudio && lowSpeedIndex != 0)
                {
                    CLog.E(_tag, string.Format("低速不播放背景音乐......lowSpeedIndex={0}", lowSpeedIndex));
                    AudioProcess.stopAllTracks();
                    if (emplayer.uiRollComp.isVideoAnchorGame)
                    {
                        SetOpenMetronome(emplayer.rhythmVariableSpeed.GetCurrMidiPlayTime());
                    }
                    else
                    {
                        SetOpenMetronome(currTime);
                    }
                    if (BgAudio.videoIsExists)
                    {
                        emplayer.uiRollComp.videoPlayer.SetPlay(true);
                    }
                    if(InteractGameBase.isAuditionPlay)
                    {
                        if (mp3IsExists)
                        {
                            emplayer.uiRollComp.videoPlayer.SetMuteAudio(true);
                        }
                    }
                    return;
                }
                int index = 0;
                // When low-speed audio URLs exist, the track at lowSpeedIndex plays instead of
                // track 0. For example, lowSpeedIndex 2 plays track 2, while a null or empty array
                // keeps track 0 whatever the index.
                if (emplayer.employer.initData.data_rhythmPlay.low_speed.low_bg_audio_url_arr != null && emplayer.employer.initData.data_rhythmPlay.low_speed.low_bg_audio_url_arr.Length > 0)
                {
                    AudioProcess.stopAllTracks();
                    index = lowSpeedIndex;
                }
                AudioProcess.resumeSilentTrack(index);
				AudioProcess.setTrackStartTime(index, currTime);
				if (CFloat.Equal(emplayer.rhythmVariableSpeed.playSpeed, 1f, 1e-06f))
				{
					AudioProcess.setTrackSpeed(emplayer.rhythmVariableSpeed.playSpeed);
				}
                AudioProcess.enableAPTrackPlay(1);

                // In a video-anchored game the track is prepared here but starts only if the stave
                // is already playing.
                if (emplayer.uiRollComp.isVideoAnchorGame)
                {
                    if (emplayer.uiRollComp.isVideoAnochorStavePlaying)
                    {
                        AudioProcess.playTrack(index);
                    }
                }else
                {
                    AudioProcess.playTrack(index);
                }
            }
            // Video-anchored games take the start time from the MIDI play position rather than
            // from currTime.
            if(emplayer.uiRollComp.isVideoAnchorGame)
            {
                SetOpenMetronome(emplayer.rhythmVariableSpeed.GetCurrMidiPlayTime());
            }else
            {
                SetOpenMetronome(currTime);
            }
            if(BgAudio.videoIsExists)
            {
                emplayer.uiRollComp.videoPlayer.SetPlay(true);
            }
            // In audition play with an mp3 present, the video's own sound is muted so only the
            // track is heard.
            if (InteractGameBase.isAuditionPlay)
            {
                if (mp3IsExists)
                {
                    emplayer.uiRollComp.videoPlayer.SetMuteAudio(true);
                }
            }
        }
        /// <summary>
        /// 设置打开节拍器
        /// </summary>
        public void SetOpenMetronome(float currTime = -1)
        {
            // The metronome flag switches the track at index trackNum. Audition play instead
            // switches on every track from 0 through trackNum.
            int trackNum = emplayer.employer.midiData.musicScoreRender.trackNum;
            bool isOpenMetronome = emplayer.employer.initData.data_rhythmPlay.isOpenMetronome;
			
			if (InteractGameBase.isAuditionPlay)
            {
                for (int i = 0; i < trackNum + 1; ++i)
                {
                    MidiPlayer.turnOnTrack(i, -1);
                }
                AudioLibRhythm.SetMetronomeOn(true);
                // The default of -1 falls below the -0.01 threshold, so a call without a time only
                // switches tracks and the metronome and leaves the MIDI position alone. A time of
                // 0 or later restarts MIDI at that time.
                if (currTime >= -0.01f)
                {
                    MidiPlayer.startAtTime(currTime);
                }
            }
            else
            {
                AudioLibRhythm.SetMetronomeOn(isOpenMetronome);
                if (emplayer.uiRollComp.isVideoAnchorGame)
                {
                    if (isOpenMetronome)
                    {
                        MidiPlayer.turnOnTrack(trackNum, -1);
                        if (emplayer.uiRollComp.isVideoAnochorStavePlaying)
                        {
                            if (currTime >= -0.01f)
                            {
                                MidiPlayer.startAtTime(currTime);
                            }
                        }
                    }
                    else
                    {
                        MidiPlayer.turnOffTrack(trackNum, -1);
                    }
                }
                else
                {
                    if (isOpenMetronome)
                    {
                        MidiPlayer.turnOnTrack(trackNum, -1);
                        if (currTime >= -0.01f)
                        {
                            MidiPlayer.startAtTime(currTime);
                        }
                    }
                    else
                    {
                        MidiPlayer.turnOffTrack(trackNum, -1);
                    }
                }
            }
		}
        /// <summary>
        /// 设置播放速度
        /// </summary>
        public void SetSpeed(float speed)
        {
            // currentSpeed starts at 1, so SetSpeed(1) on a fresh instance leaves MIDI and video
            // untouched. Only a changed value reaches them.
            if(currentSpeed != speed)
            {
                //1. 设置播放速度
                //2. 播放器和midi播放一致
                CLog.i(_tag, string.Format("设置播放速度.......speed={0}", speed));
                MidiPlayer.setSpeed(speed);
                if (BgAudio.videoIsExists)
                {
                    // The video's speed is applied one frame later through CDelay.
                    CDelay.DelayFrame(1, false,null).onCallback=(delay)=>
                    {
                        emplayer.uiRollComp.videoPlayer.SetSpeed(speed);
                    };
                }
                currentSpeed = speed;
            }
            // This runs on every call, even when the speed is unchanged. The track follows the
            // speed only when background audio is allowed at low speed; otherwise it is held at 1.
            bool lowSpeedIsPlayBgAudio = emplayer.employer.initData.data_rhythmPlay.lowSpeedIsPlayBgAudio;
            if (lowSpeedIsPlayBgAudio)
            {
                AudioProcess.setTrackSpeed(speed);
            }
            else
            {
                AudioProcess.setTrackSpeed(1f);
            }
		}


        /// <summary>
        /// Only the video is repositioned; MIDI and the audio track keep their positions.
        /// </summary>
        public void Seek(double time)
        {
            if (BgAudio.videoIsExists)
            {
                emplayer.uiRollComp.videoPlayer.Seek(time);
            }
        }
        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            CLog.i(_tag, string.Format("停止播放背景音乐.......mp3IsExists={0}", mp3IsExists));
            // Clearing the flag lets the next Play start again.
            currBgIsPlay = false;
            AudioProcess.stopAllTracks();
            MidiPlayer.stop();
            if (BgAudio.videoIsExists)
            {
                emplayer.uiRollComp.videoPlayer.SetPlay(false);
            }
        }

        /// <summary>
        /// Halts MIDI only, leaving the tracks, the video and currBgIsPlay as they are.
        /// </summary>
        public void StopMidiPlayer()
        {
            MidiPlayer.stop();
        }
    }
}
