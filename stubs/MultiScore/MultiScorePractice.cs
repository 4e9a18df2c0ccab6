// Stand-in for the maker's score practice controller (MultiScorePractice), the partner of the MultiScoreLayer on the same object: it
// parses the score (BGTParse), has the layer lay it out, plays it with the MIDI player and an optional backing track on the layer's
// clock, can judge the beats with the audio engine, and at the end reports a GameScore of the layer's judgements.
using System;
using com.jaltavex.Audio;
using com.jaltavex.BGT;
using com.jaltavex.Midi;
using MultiScore;
using UnityEngine;

public class MultiScorePractice : MonoBehaviour
{
    public Action<GameScore> onGameOverDelegate;
    // Judge the played beats with the audio engine (startAudioProcess).
    public bool EnableAudioProcess;

    private MultiScoreLayer m_layer;
    private int m_bgTrackIndex = -1;
    private bool m_enableBGAudioPlay = true;
    private bool m_isPlaying;

    private MultiScoreLayer layer
    {
        get
        {
            if (m_layer == null)
            {
                m_layer = GetComponent<MultiScoreLayer>();
                if (m_layer == null)
                {
                    m_layer = gameObject.AddComponent<MultiScoreLayer>();
                }
            }
            return m_layer;
        }
    }

    // Whether the backing track plays along.
    public bool EnableBGAudioPlay
    {
        get { return m_enableBGAudioPlay; }
        set
        {
            m_enableBGAudioPlay = value;
            if (m_isPlaying)
            {
                PlayBgAudio(value);
            }
        }
    }

    // ---- loading ----

    // A score file (see BGTParse); headNum empty count-in measures go in front.
    public void initData(string bgtPath, string scoreKey, int headNum, bool isStaff, int startMeasure, int endMeasure)
    {
        layer.SetBgtInfor(BGTParse.parse(bgtPath, new BgtConfig(headNum)));
    }

    public void initMS(string ms, int headNum)
    {
        layer.SetBgtInfor(BGTParse.parseStr(ms, new BgtConfig(headNum)));
    }

    // Lays the score out on the layer; trackIndex -1 shows every track, styleConfig null takes the default sizes.
    public void initUI(ShowMode showMode, ScoreType scoreType, int trackIndex, bool isShowChord, bool isShowLyrics, bool isShowTempo,
        MSStyleConfig styleConfig, int lineMeasureNum)
    {
        layer.Render(showMode, scoreType, trackIndex, styleConfig);
        layer.onPlayEnd = OnPlayEnd;
    }

    // The MIDI player for the laid-out score: the metronome on or off, everything muted, the score's own tracks sounding or not.
    public void initMIDIPlayer(bool isOpenMetronome, bool isMute, bool isPlayTracks)
    {
        MidiPlayer.createWithMSRender(BGTParse.currentMSRenderPtr(), Application.streamingAssetsPath + "/MIDI/default.sf2");
        int trackNum = layer.MusicScoreRender.trackNum;
        for (int i = 0; i < trackNum; i++)
        {
            if (isPlayTracks && !isMute)
            {
                MidiPlayer.turnOnTrack(i, -1);
            }
            else
            {
                MidiPlayer.turnOffTrack(i, -1);
            }
        }
        if (isOpenMetronome && !isMute)
        {
            turnOnMetronome();
        }
        else
        {
            turnOffMetronome();
        }
    }

    // The backing track (an audio file) played with the score.
    public void addAudioTrackName(string path)
    {
        m_bgTrackIndex = AudioProcess.AudioTrackCount;
        AudioProcess.addAudioTrackFileName(path, null);
    }

    // ---- tracks ----

    public void _turnOnAllTrack()
    {
        for (int i = 0; i < layer.MusicScoreRender.trackNum; i++)
        {
            MidiPlayer.turnOnTrack(i, -1);
        }
    }

    public void _turnOffAllTrack()
    {
        for (int i = 0; i < layer.MusicScoreRender.trackNum; i++)
        {
            MidiPlayer.turnOffTrack(i, -1);
        }
    }

    public void _turnOffTrack(int trackIndex)
    {
        MidiPlayer.turnOffTrack(trackIndex, -1);
    }

    // The metronome is the MIDI player's track after the score's tracks.
    public void turnOnMetronome()
    {
        MidiPlayer.turnOnTrack(layer.MusicScoreRender.trackNum, -1);
    }

    public void turnOffMetronome()
    {
        MidiPlayer.turnOffTrack(layer.MusicScoreRender.trackNum, -1);
    }

    // ---- playing ----

    public void Play()
    {
        m_isPlaying = true;
        layer.Run(true);
        MidiPlayer.startAtTime(layer.curTime);
        PlayBgAudio(m_enableBGAudioPlay);
    }

    public void Pause()
    {
        m_isPlaying = false;
        layer.Run(false);
        MidiPlayer.stop();
        PlayBgAudio(false);
    }

    // Back to the start with no judgements.
    public void Reset()
    {
        Pause();
        layer.ResetPlay();
        layer.clearBeatColors();
    }

    public void SetSpeed(float speed)
    {
        layer.speed = speed;
        MidiPlayer.setSpeed(speed);
        AudioProcess.setTrackSpeed(speed);
    }

    // ---- judging ----

    // Sends each played beat to the audio engine as it is reached, and colours it with the engine's answer.
    public void startAudioProcess()
    {
        if (!EnableAudioProcess)
        {
            return;
        }
        AudioProcess.audioCallBackWith(new CallBackDelegate(OnAudioResult), APCallbackType.strict_result_dispatch);
        AudioProcess.start();
        AudioProcess.enableCal(1);
        layer.onMicroBeatInternal = DispatchMicroBeat;
    }

    private void DispatchMicroBeat(int microBeatIndex)
    {
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = layer.getBeatIndexWithMicroBeatIndex(microBeatIndex, out trackIndexArr, out beatIndexArr);
        for (int i = 0; i < length; i++)
        {
            var beat = layer.getBeatRender(trackIndexArr[i], beatIndexArr[i]);
            if (beat.isEmpty == 1)
            {
                continue;
            }
            AudioEvent ev = new AudioEvent();
            ev.beatIndex = microBeatIndex;
            ev.soundArr = beat.soundArr;
            ev.duration = beat.beatTime / Mathf.Max(0.01f, layer.speed);
            ev.timeStamp = AudioProcess.getTimeStamp();
            ev.sfft_referFreArr = AudioProcess.convertPitchArrToFreArr(beat.pitchArr);
            AudioProcess.audioDispatch(ev);
            return;
        }
    }

    // reserve carries the micro beat index.
    private void OnAudioResult(int status, int reserve, int isExistEndPoint, int offsetTime, int packageLength, int collisionIndex)
    {
        if (this == null)
        {
            return;
        }
        status = AudioProcess.getNewStatus(status, offsetTime);
        int[] trackIndexArr;
        int[] beatIndexArr;
        int length = layer.getBeatIndexWithMicroBeatIndex(reserve, out trackIndexArr, out beatIndexArr);
        for (int i = 0; i < length; i++)
        {
            layer.changeBeatNodeColor(status, trackIndexArr[i], beatIndexArr[i]);
        }
    }

    private void PlayBgAudio(bool isPlay)
    {
        if (m_bgTrackIndex < 0)
        {
            return;
        }
        if (isPlay)
        {
            AudioProcess.setTrackStartTime(m_bgTrackIndex, layer.curTime);
            AudioProcess.playTrack(m_bgTrackIndex);
        }
        else
        {
            AudioProcess.stopTrack(m_bgTrackIndex);
        }
    }

    private void OnPlayEnd()
    {
        m_isPlaying = false;
        MidiPlayer.stop();
        PlayBgAudio(false);
        if (onGameOverDelegate != null)
        {
            onGameOverDelegate(layer.BuildGameScore());
        }
    }
}
