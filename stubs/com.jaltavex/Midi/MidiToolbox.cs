// Stand-in for the maker's native MIDI engine (com.jaltavex.Midi.MidiToolbox): no sound; it logs each played node and keeps the notes in order.
using System.Collections.Generic;
using UnityEngine;

namespace com.jaltavex.Midi
{
    public static class MidiToolbox
    {
        private static readonly List<int> s_playedNotes = new List<int>();
        private static int s_epoch = -1;

        // The notes played since the engine booted, in order.
        public static List<int> playedNotes
        {
            get
            {
                DropIfRebooted();
                return s_playedNotes;
            }
        }

        public static void midiToolbox_playNode(int[] notes, int[] velocities, int count, int duration)
        {
            DropIfRebooted();
            string log = "MidiToolbox playNode:";
            for (int i = 0; i < notes.Length; i++)
            {
                s_playedNotes.Add(notes[i]);
                log += " " + notes[i] + "/" + (velocities != null && i < velocities.Length ? velocities[i] : 0);
            }
            Debug.Log(log + " count=" + count + " duration=" + duration);
        }

        private static void DropIfRebooted()
        {
            if (s_epoch != EngineLoop.epoch)
            {
                s_epoch = EngineLoop.epoch;
                s_playedNotes.Clear();
            }
        }
    }
}
