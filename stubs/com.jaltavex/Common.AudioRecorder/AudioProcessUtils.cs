// Stand-in for the maker's native audio engine helpers (Common.AudioRecorder.AudioProcessUtils): chord frets to MIDI pitches and analysed
// tone frames to pitch classes. Strings are counted from string 1 (the highest); the open strings are 64,59,55,50,45,40 for a 6-string
// guitar and 69,64,60,67 for a 4-string ukulele unless a tuning is given; fret -1 = the string is not played.
using System.Collections.Generic;

namespace Common.AudioRecorder
{
    public static class AudioProcessUtils
    {
        // The pitches of the played strings, string 1 first.
        public static int[] chordFretArr2PitchArr(int[] fretArr, int[] tuneArr = null)
        {
            int[] full = chordFretArr2FullPitchArr(fretArr, tuneArr);
            List<int> played = new List<int>();
            foreach (int pitch in full)
            {
                if (pitch >= 0)
                {
                    played.Add(pitch);
                }
            }
            return played.ToArray();
        }

        public static int[] chordFretArr2PitchArr(sbyte[] fretArr, int[] tuneArr = null)
        {
            return chordFretArr2PitchArr(ToInts(fretArr), tuneArr);
        }

        // One pitch per string, -1 where the string is not played.
        public static int[] chordFretArr2FullPitchArr(int[] fretArr, int[] tuneArr = null)
        {
            if (fretArr == null)
            {
                return new int[0];
            }
            if (tuneArr == null)
            {
                tuneArr = fretArr.Length == 4 ? new int[] { 69, 64, 60, 67 } : new int[] { 64, 59, 55, 50, 45, 40 };
            }
            int[] pitchArr = new int[fretArr.Length];
            for (int i = 0; i < fretArr.Length; i++)
            {
                pitchArr[i] = fretArr[i] >= 0 && i < tuneArr.Length ? tuneArr[i] + fretArr[i] : -1;
            }
            return pitchArr;
        }

        public static int[] chordFretArr2FullPitchArr(sbyte[] fretArr, int[] tuneArr = null)
        {
            return chordFretArr2FullPitchArr(ToInts(fretArr), tuneArr);
        }

        // A frame holds the strength (0..1) of each pitch class 0..11; the classes heard (strength above 0), in order.
        public static int[] tonesArrToIndexArr(float[] tonesArr)
        {
            List<int> indexList = new List<int>();
            if (tonesArr != null)
            {
                for (int i = 0; i < tonesArr.Length; i++)
                {
                    if (tonesArr[i] > 0f)
                    {
                        indexList.Add(i);
                    }
                }
            }
            return indexList.ToArray();
        }

        private static int[] ToInts(sbyte[] arr)
        {
            if (arr == null)
            {
                return null;
            }
            int[] ints = new int[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                ints[i] = arr[i];
            }
            return ints;
        }
    }
}
