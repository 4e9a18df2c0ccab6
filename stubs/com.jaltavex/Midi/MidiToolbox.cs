// Stand-in for the maker's native MIDI engine (com.jaltavex.Midi.MidiToolbox): no sound; it logs each played and stopped node and keeps
// the played notes in order. A class with static members (not a static class) so that com.immusician.Midi.MidiToolbox can name it too.
using System.Collections.Generic;
using UnityEngine;

namespace com.jaltavex.Midi
{
    public abstract class MidiToolbox
    {
        private static readonly List<int> s_playedNotes = new List<int>();
        private static readonly HashSet<int> s_soundingNotes = new HashSet<int>();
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

        public static void midiToolbox_playNode(int[] notes, int[] velocities, int track, int duration = -1)
        {
            DropIfRebooted();
            string log = "MidiToolbox playNode:";
            for (int i = 0; i < notes.Length; i++)
            {
                s_playedNotes.Add(notes[i]);
                s_soundingNotes.Add(notes[i]);
                log += " " + notes[i] + "/" + (velocities != null && i < velocities.Length ? velocities[i] : 0);
            }
            Debug.Log(log + " track=" + track + " duration=" + duration);
        }

        public static void midiToolbox_stopNode(int[] notes, int[] velocities, int track)
        {
            DropIfRebooted();
            string log = "MidiToolbox stopNode:";
            for (int i = 0; i < notes.Length; i++)
            {
                s_soundingNotes.Remove(notes[i]);
                log += " " + notes[i];
            }
            Debug.Log(log + " track=" + track);
        }

        private static void DropIfRebooted()
        {
            if (s_epoch != EngineLoop.epoch)
            {
                s_epoch = EngineLoop.epoch;
                s_playedNotes.Clear();
                s_soundingNotes.Clear();
            }
        }
    }
}
