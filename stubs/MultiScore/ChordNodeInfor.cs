// Stand-in for the maker's chord shape record that the score renderers and the chord diagram UI share: a chord name and its shape.
public struct ChordNodeInfor
{
    public string name;
    // Fret per string, string 1 first; -1 = not played, 0 = open.
    public int[] fretArr;
    // Finger per string (0 = none, 1 index ... 4 little).
    public int[] fingerArr;
    // The fret the diagram starts at.
    public int baseFret;
}
