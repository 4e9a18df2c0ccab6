/*
 * Holds count-in settings: Init reads tempo and time signature from the track's first measure, and
 * PlayAudio plays one click per beat.
 */
using System;
using U3dHotfix.MidiScore;
using U3dHotfix.MidiSyn;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 321倒计时 数据
    /// </summary>
    public class Midi321CountDownData
    {
        public float waitTime;
        public int numerator;
        public bool isSpeak = true;
        public bool isMidi = true;
        private int tempo;
        public System.Action startAction;
        public System.Action clockAction;
        public float lowSpeed = 1f;

        public void Init(com.jaltavex.BGT.structs.MusicScoreRender musicScoreRender, com.jaltavex.BGT.structs.TrackRender trackRender)
        {
            tempo = trackRender.measureRenderArr[0].tempo;
            numerator = trackRender.measureRenderArr[0].numerator;
            int denominator = trackRender.measureRenderArr[0].denominator;
            // Seconds per beat of the denominator's note value: tempo 120 with denominator 4 gives
            // 0.5, with 8 gives 0.25; a zero tempo yields infinity, not an exception.
            waitTime = 60.0f / tempo * 1 * 4 / denominator;

        }

        public void PlayAudio(int i)
        {
            // The beat number equal to numerator gets a different note; nothing plays if isSpeak
            // and isMidi are both false.
            int midiInt = i == numerator ? 76 : 73;
            if (isSpeak)
            {
                com.jaltavex.Midi.MidiToolbox.midiToolbox_playNode(new int[] { midiInt }, new int[] { 127 }, 0, -1);
            }
            else if (isMidi)
            {
                com.jaltavex.Midi.MidiToolbox.midiToolbox_playNode(new int[] { midiInt }, new int[] { 127 }, 0, -1);
            }
        }
    }
}
