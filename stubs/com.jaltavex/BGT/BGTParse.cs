// Stand-in for the maker's native score parser and layout engine (com.jaltavex.BGT.BGTParse): it reads the stand-in's plain JSON score
// (below; the native .bgt binary and "ms" text are not read), keeps one parsed score, lays it out into MusicScoreRender values and keeps
// every render in a table whose IntPtr handles MidiPlayer takes. State is dropped when the engine reboots.
//
// The JSON score ("ms" text, or a .txt/.json/.bgt file holding the same text):
// {
//   "name": "song",                                  optional
//   "lyricsTrack": 1,                                optional; default the first track with lyrics, else none (-1)
//   "chords": [ {"name":"C", "fretArr":[0,1,0,2,3,-1], "fingerArr":[0,1,0,2,3,0], "baseFret":1} ],   optional chord shapes,
//                                                    string 1 first, fret -1 = not played
//   "tracks": [ {
//       "name":"Guitar", "instrument":25, "capo":0,  optional
//       "stringNum":6, "tune":[64,59,55,50,45,40],   optional; open-string MIDI pitches, string 1 first (default guitar for 6
//                                                    strings, ukulele 69,64,60,67 for 4)
//       "measures": [ {
//           "tempo":120, "numerator":4, "denominator":4,      quarter notes per minute and time signature; carried over when left out
//           "directions":[0,1,0,1],                           optional strum direction per beat (0 down, 1 up)
//           "beats": [ {
//               "duration":4, "dotted":0,                      note value (1 whole, 2 half, 4 quarter, 8 ...), dots 0/1/2
//               "notes":[ {"string":1, "fret":0, "tied":0, "dead":0, "staccato":0, "hammer":0, "slide":0, "bend":0} ],
//                                                              no notes = a rest
//               "chord":"C", "lyrics":"la", "text":"",         optional; a chord name starts that chord at this beat
//               "direction":0, "upStroke":0, "downStroke":0, "upArpeggio":0, "downArpeggio":0, "vibrato":0     optional
//           } ]
//       } ]
//   } ]
// }
// Layout: a beat lasts (4 / duration) quarter notes (x1.5 dotted, x1.75 double-dotted) at the measure's tempo, and is that many times
// RenderInfor.baseNoteWidth wide; measures and beats follow one another from time 0 and width 0. config.headNum puts that many empty
// count-in measures (one rest per beat of the first measure's signature) in front of every track.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using com.jaltavex.BGT.structs;
using UnityEngine;

namespace com.jaltavex.BGT
{
    public static class BGTParse
    {
        private sealed class NoteData
        {
            internal int stringNo;
            internal int fret;
            internal int tied;
            internal int dead;
            internal int staccato;
            internal int hammer;
            internal int slide;
            internal int bend;
        }

        private sealed class BeatData
        {
            internal int duration = 4;
            internal int dotted;
            internal List<NoteData> notes = new List<NoteData>();
            internal string chord = "";
            internal string lyrics = "";
            internal string text = "";
            internal int direction;
            internal int upStroke;
            internal int downStroke;
            internal int upArpeggio;
            internal int downArpeggio;
            internal int vibrato;
        }

        private sealed class MeasureData
        {
            internal int tempo;
            internal int numerator;
            internal int denominator;
            internal int[] directions;
            internal List<BeatData> beats = new List<BeatData>();
        }

        private sealed class TrackData
        {
            internal string name = "";
            internal int instrument;
            internal int capo;
            internal byte[] tune;
            internal List<MeasureData> measures = new List<MeasureData>();
        }

        private sealed class ScoreData
        {
            internal int headNum;
            internal int lyricsTrack = -1;
            internal List<TrackData> tracks = new List<TrackData>();
            internal Dictionary<string, ChordRender> chords = new Dictionary<string, ChordRender>();
        }

        private static ScoreData s_score;
        private static Dictionary<string, ChordRender> s_diyChords = new Dictionary<string, ChordRender>();
        private static readonly List<MusicScoreRender> s_renders = new List<MusicScoreRender>();
        private static int s_currentRender = -1;
        private static RenderInfor s_lastRenderInfor;
        private static int s_epoch = -1;

        public static void newBgtRender()
        {
            Prepare();
            s_score = null;
        }

        public static BgtInfor parse(string bgtPath, BgtConfig config)
        {
            Prepare();
            if (string.IsNullOrEmpty(bgtPath) || !File.Exists(bgtPath))
            {
                Debug.LogError("BGTParse parse: no file " + bgtPath);
                s_score = null;
                return EmptyInfor();
            }
            return parseStr(File.ReadAllText(bgtPath), config);
        }

        public static BgtInfor parseStr(string jsonStr, BgtConfig config)
        {
            Prepare();
            try
            {
                s_score = ReadScore(jsonStr);
            }
            catch (Exception e)
            {
                Debug.LogError("BGTParse parseStr: not a score (" + e.Message + ")");
                s_score = null;
                return EmptyInfor();
            }
            AddHeadMeasures(s_score, config.headNum);
            int measureNum = s_score.tracks.Count > 0 ? s_score.tracks[0].measures.Count : 0;
            Debug.Log("BGTParse parsed " + s_score.tracks.Count + " tracks, " + measureNum + " measures (" + config.headNum + " head)");
            return Infor(s_score);
        }

        // Keeps only the listed measures (indexes counted without the head measures, which stay in front). Mode 0 makes the slice
        // the parsed score; any other mode lays the slice out with the last layout request and adds it to the render table.
        public static void slice(int mode, int[] measures)
        {
            Prepare();
            if (s_score == null)
            {
                Debug.LogError("BGTParse slice: nothing parsed");
                return;
            }
            ScoreData sliced = new ScoreData();
            sliced.headNum = s_score.headNum;
            sliced.lyricsTrack = s_score.lyricsTrack;
            sliced.chords = s_score.chords;
            foreach (TrackData track in s_score.tracks)
            {
                TrackData t = new TrackData();
                t.name = track.name;
                t.instrument = track.instrument;
                t.capo = track.capo;
                t.tune = track.tune;
                for (int i = 0; i < s_score.headNum && i < track.measures.Count; i++)
                {
                    t.measures.Add(track.measures[i]);
                }
                if (measures != null)
                {
                    foreach (int m in measures)
                    {
                        int index = m + s_score.headNum;
                        if (index >= s_score.headNum && index < track.measures.Count)
                        {
                            t.measures.Add(track.measures[index]);
                        }
                    }
                }
                sliced.tracks.Add(t);
            }
            if (mode == 0)
            {
                s_score = sliced;
                return;
            }
            s_renders.Add(Layout(sliced, s_lastRenderInfor, null, null, -1, 1));
        }

        // Shapes that replace the score's chords of the same name.
        public static void setDIYChordArr(Dictionary<string, ChordRender> chordDic)
        {
            Prepare();
            s_diyChords = chordDic != null ? new Dictionary<string, ChordRender>(chordDic) : new Dictionary<string, ChordRender>();
        }

        // tracks: which tracks, in that order (null = all); measures: which measures (null = all). fitWidth > 0 scales the widths so
        // each track is fitWidth x lineCount wide.
        public static MusicScoreRender render(RenderInfor renderInfor, int[] tracks, int[] measures = null, float fitWidth = -1, int lineCount = 1)
        {
            Prepare();
            s_lastRenderInfor = renderInfor;
            if (s_score == null)
            {
                Debug.LogError("BGTParse render: nothing parsed");
                return new MusicScoreRender { trackRenderArr = new TrackRender[0], lyricsTrackIndex = -1 };
            }
            MusicScoreRender result = Layout(s_score, renderInfor, tracks, measures, fitWidth, lineCount);
            s_renders.Add(result);
            s_currentRender = s_renders.Count - 1;
            return result;
        }

        public static IntPtr currentMSRenderPtr()
        {
            Prepare();
            return s_currentRender < 0 ? IntPtr.Zero : new IntPtr(s_currentRender + 1);
        }

        public static int getMusicScoreRenderCount()
        {
            Prepare();
            return s_renders.Count;
        }

        public static IntPtr getMusicScoreRenderPtr(int index)
        {
            Prepare();
            return index < 0 || index >= s_renders.Count ? IntPtr.Zero : new IntPtr(index + 1);
        }

        // When measure `measureIndex` of the first track starts.
        public static float getHeadMeasureTime(MusicScoreRender render, int measureIndex)
        {
            if (render.trackRenderArr == null || render.trackRenderArr.Length == 0)
            {
                return 0f;
            }
            MeasureRender[] measures = render.trackRenderArr[0].measureRenderArr;
            if (measureIndex < 0)
            {
                return 0f;
            }
            return measureIndex < measures.Length ? measures[measureIndex].measureOffsetTime : render.totalTime;
        }

        public static void bgt_free()
        {
            Prepare();
            s_score = null;
            s_renders.Clear();
            s_currentRender = -1;
            s_diyChords = new Dictionary<string, ChordRender>();
        }

        // The render behind a handle, for MidiPlayer.
        internal static bool TryGetRender(IntPtr handle, out MusicScoreRender render)
        {
            Prepare();
            int index = (int)handle - 1;
            if (index < 0 || index >= s_renders.Count)
            {
                render = default(MusicScoreRender);
                return false;
            }
            render = s_renders[index];
            return true;
        }

        // ---- reading ----

        private static void Prepare()
        {
            if (s_epoch != EngineLoop.epoch)
            {
                s_epoch = EngineLoop.epoch;
                s_score = null;
                s_renders.Clear();
                s_currentRender = -1;
                s_diyChords = new Dictionary<string, ChordRender>();
                s_lastRenderInfor = default(RenderInfor);
            }
        }

        private static BgtInfor EmptyInfor()
        {
            return new BgtInfor { lyricsTrackIndex = -1, instrumentArr = new int[0] };
        }

        private static BgtInfor Infor(ScoreData score)
        {
            BgtInfor infor = new BgtInfor();
            infor.trackNum = score.tracks.Count;
            infor.measureNum = score.tracks.Count > 0 ? score.tracks[0].measures.Count : 0;
            infor.lyricsTrackIndex = score.lyricsTrack;
            infor.instrumentArr = new int[score.tracks.Count];
            for (int i = 0; i < score.tracks.Count; i++)
            {
                infor.instrumentArr[i] = score.tracks[i].instrument;
            }
            return infor;
        }

        private static ScoreData ReadScore(string jsonStr)
        {
            ScoreData score = new ScoreData();
            using (JsonDocument doc = JsonDocument.Parse(jsonStr))
            {
                JsonElement root = doc.RootElement;
                JsonElement chords;
                if (root.TryGetProperty("chords", out chords) && chords.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement c in chords.EnumerateArray())
                    {
                        ChordRender chord = new ChordRender();
                        chord.markName = Str(c, "name");
                        chord.fretArr = SByteArr(c, "fretArr");
                        chord.fingerArr = SByteArr(c, "fingerArr");
                        chord.baseFret = Int(c, "baseFret", 1);
                        score.chords[chord.markName] = chord;
                    }
                }
                int tempo = 120;
                int numerator = 4;
                int denominator = 4;
                foreach (JsonElement t in Arr(root, "tracks"))
                {
                    TrackData track = new TrackData();
                    track.name = Str(t, "name");
                    track.instrument = Int(t, "instrument", 0);
                    track.capo = Int(t, "capo", 0);
                    int[] tune = IntArr(t, "tune");
                    int stringNum = Int(t, "stringNum", tune != null ? tune.Length : 6);
                    if (tune == null)
                    {
                        tune = stringNum == 4 ? new int[] { 69, 64, 60, 67 } : new int[] { 64, 59, 55, 50, 45, 40 };
                    }
                    track.tune = new byte[stringNum];
                    for (int i = 0; i < stringNum && i < tune.Length; i++)
                    {
                        track.tune[i] = (byte)tune[i];
                    }
                    foreach (JsonElement m in Arr(t, "measures"))
                    {
                        MeasureData measure = new MeasureData();
                        tempo = Int(m, "tempo", tempo);
                        numerator = Int(m, "numerator", numerator);
                        denominator = Int(m, "denominator", denominator);
                        measure.tempo = tempo;
                        measure.numerator = numerator;
                        measure.denominator = denominator;
                        measure.directions = IntArr(m, "directions");
                        foreach (JsonElement b in Arr(m, "beats"))
                        {
                            BeatData beat = new BeatData();
                            beat.duration = Int(b, "duration", 4);
                            beat.dotted = Int(b, "dotted", 0);
                            beat.chord = Str(b, "chord");
                            beat.lyrics = Str(b, "lyrics");
                            beat.text = Str(b, "text");
                            beat.direction = Int(b, "direction", 0);
                            beat.upStroke = Int(b, "upStroke", 0);
                            beat.downStroke = Int(b, "downStroke", 0);
                            beat.upArpeggio = Int(b, "upArpeggio", 0);
                            beat.downArpeggio = Int(b, "downArpeggio", 0);
                            beat.vibrato = Int(b, "vibrato", 0);
                            foreach (JsonElement n in Arr(b, "notes"))
                            {
                                NoteData note = new NoteData();
                                note.stringNo = Int(n, "string", 1);
                                note.fret = Int(n, "fret", 0);
                                note.tied = Int(n, "tied", 0);
                                note.dead = Int(n, "dead", 0);
                                note.staccato = Int(n, "staccato", 0);
                                note.hammer = Int(n, "hammer", 0);
                                note.slide = Int(n, "slide", 0);
                                note.bend = Int(n, "bend", 0);
                                beat.notes.Add(note);
                            }
                            measure.beats.Add(beat);
                        }
                        track.measures.Add(measure);
                    }
                    score.tracks.Add(track);
                }
                score.lyricsTrack = Int(root, "lyricsTrack", -1);
                if (score.lyricsTrack < 0)
                {
                    for (int i = 0; i < score.tracks.Count && score.lyricsTrack < 0; i++)
                    {
                        foreach (MeasureData m in score.tracks[i].measures)
                        {
                            if (m.beats.Exists(b => !string.IsNullOrEmpty(b.lyrics)))
                            {
                                score.lyricsTrack = i;
                                break;
                            }
                        }
                    }
                }
            }
            return score;
        }

        private static void AddHeadMeasures(ScoreData score, int headNum)
        {
            score.headNum = Math.Max(0, headNum);
            foreach (TrackData track in score.tracks)
            {
                MeasureData first = track.measures.Count > 0 ? track.measures[0] : null;
                for (int i = 0; i < score.headNum; i++)
                {
                    MeasureData head = new MeasureData();
                    head.tempo = first != null ? first.tempo : 120;
                    head.numerator = first != null ? first.numerator : 4;
                    head.denominator = first != null ? first.denominator : 4;
                    for (int b = 0; b < head.numerator; b++)
                    {
                        head.beats.Add(new BeatData { duration = head.denominator });
                    }
                    track.measures.Insert(0, head);
                }
            }
        }

        private static IEnumerable<JsonElement> Arr(JsonElement e, string key)
        {
            JsonElement v;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.Array)
            {
                return v.EnumerateArray();
            }
            return new JsonElement[0];
        }

        private static int Int(JsonElement e, string key, int def)
        {
            JsonElement v;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out v))
            {
                return def;
            }
            if (v.ValueKind == JsonValueKind.Number)
            {
                return (int)v.GetDouble();
            }
            if (v.ValueKind == JsonValueKind.True)
            {
                return 1;
            }
            if (v.ValueKind == JsonValueKind.False)
            {
                return 0;
            }
            int parsed;
            return v.ValueKind == JsonValueKind.String && int.TryParse(v.GetString(), out parsed) ? parsed : def;
        }

        private static string Str(JsonElement e, string key)
        {
            JsonElement v;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out v) || v.ValueKind == JsonValueKind.Null)
            {
                return "";
            }
            return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
        }

        private static int[] IntArr(JsonElement e, string key)
        {
            JsonElement v;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty(key, out v) || v.ValueKind != JsonValueKind.Array)
            {
                return null;
            }
            List<int> list = new List<int>();
            foreach (JsonElement x in v.EnumerateArray())
            {
                list.Add(x.ValueKind == JsonValueKind.Number ? (int)x.GetDouble() : int.Parse(x.GetString()));
            }
            return list.ToArray();
        }

        private static sbyte[] SByteArr(JsonElement e, string key)
        {
            int[] ints = IntArr(e, key);
            if (ints == null)
            {
                return new sbyte[0];
            }
            sbyte[] result = new sbyte[ints.Length];
            for (int i = 0; i < ints.Length; i++)
            {
                result[i] = (sbyte)ints[i];
            }
            return result;
        }

        // ---- layout ----

        private static MusicScoreRender Layout(ScoreData score, RenderInfor info, int[] tracks, int[] measures, float fitWidth, int lineCount)
        {
            List<int> trackIndexes = new List<int>();
            if (tracks == null)
            {
                for (int i = 0; i < score.tracks.Count; i++)
                {
                    trackIndexes.Add(i);
                }
            }
            else
            {
                foreach (int t in tracks)
                {
                    if (t >= 0 && t < score.tracks.Count)
                    {
                        trackIndexes.Add(t);
                    }
                }
            }
            MusicScoreRender render = new MusicScoreRender();
            render.trackNum = trackIndexes.Count;
            render.trackRenderArr = new TrackRender[trackIndexes.Count];
            render.lyricsTrackIndex = trackIndexes.IndexOf(score.lyricsTrack);
            for (int i = 0; i < trackIndexes.Count; i++)
            {
                TrackData track = score.tracks[trackIndexes[i]];
                List<MeasureData> chosen = new List<MeasureData>();
                for (int m = 0; m < track.measures.Count; m++)
                {
                    if (measures == null || Array.IndexOf(measures, m) >= 0)
                    {
                        chosen.Add(track.measures[m]);
                    }
                }
                render.trackRenderArr[i] = LayoutTrack(score, track, chosen, info, fitWidth * Math.Max(1, lineCount));
                render.totalTime = Math.Max(render.totalTime, TrackTime(render.trackRenderArr[i]));
                render.measureNum = Math.Max(render.measureNum, chosen.Count);
            }
            return render;
        }

        private static float TrackTime(TrackRender track)
        {
            if (track.measureRenderArr.Length == 0)
            {
                return 0f;
            }
            MeasureRender last = track.measureRenderArr[track.measureRenderArr.Length - 1];
            return last.measureOffsetTime + last.measureTime;
        }

        private static TrackRender LayoutTrack(ScoreData score, TrackData track, List<MeasureData> measures, RenderInfor info, float fitWidth)
        {
            int stringNum = track.tune.Length;
            List<BeatRender> beats = new List<BeatRender>();
            List<MeasureRender> measureRenders = new List<MeasureRender>();
            List<ChordRender> chords = new List<ChordRender>();
            List<VibratoRender> vibratos = new List<VibratoRender>();
            float time = 0f;
            float width = 0f;
            string chordName = "";
            for (int m = 0; m < measures.Count; m++)
            {
                MeasureData md = measures[m];
                MeasureRender mr = new MeasureRender();
                mr.measureRenderIndex = m;
                mr.tempo = md.tempo;
                mr.numerator = md.numerator;
                mr.denominator = md.denominator;
                mr.directionArr = md.directions;
                mr.beatOffsetLength = beats.Count;
                mr.length = md.beats.Count;
                mr.measureOffsetTime = time;
                mr.measureOffsetWidth = width;
                for (int b = 0; b < md.beats.Count; b++)
                {
                    BeatData bd = md.beats[b];
                    float quarters = 4f / Math.Max(1, bd.duration) * (bd.dotted == 2 ? 1.75f : bd.dotted == 1 ? 1.5f : 1f);
                    BeatRender br = new BeatRender();
                    br.beatRenderIndex = beats.Count;
                    br.measureRenderIndex = m;
                    br.beatInMeasureIndex = b;
                    br.duration = bd.duration;
                    br.isDotted = bd.dotted == 1 ? 1 : 0;
                    br.isDoubleDotted = bd.dotted == 2 ? 1 : 0;
                    br.beatTime = quarters * 60f / Math.Max(1, md.tempo);
                    br.beatOffsetTime = time;
                    br.beatWidth = quarters * info.baseNoteWidth;
                    br.beatOffsetWidth = width;
                    br.isEmpty = bd.notes.Count == 0 ? 1 : 0;
                    br.length = bd.notes.Count;
                    br.noteRenderArr = new NoteRender[bd.notes.Count];
                    br.pitchArr = new int[bd.notes.Count];
                    br.soundArr = new int[bd.notes.Count * 2];
                    br.fretArr = new sbyte[stringNum];
                    for (int s = 0; s < stringNum; s++)
                    {
                        br.fretArr[s] = -1;
                    }
                    for (int n = 0; n < bd.notes.Count; n++)
                    {
                        NoteData nd = bd.notes[n];
                        NoteRender nr = new NoteRender();
                        nr.index = nd.stringNo - 1;
                        nr.fret = nd.fret;
                        nr.pitch = (nr.index >= 0 && nr.index < stringNum ? track.tune[nr.index] : 0) + nd.fret;
                        nr.octave = nr.pitch / 12 - 1;
                        nr.numbered = Numbered(nr.pitch);
                        nr.isTied = nd.tied;
                        nr.isDead = nd.dead;
                        nr.isStaccato = nd.staccato;
                        nr.isHammerOnOrPullOff = nd.hammer;
                        nr.slide = nd.slide;
                        nr.bendRender.type = (char)nd.bend;
                        br.noteRenderArr[n] = nr;
                        br.pitchArr[n] = nr.pitch;
                        br.soundArr[n * 2] = nd.stringNo;
                        br.soundArr[n * 2 + 1] = nd.fret;
                        if (nr.index >= 0 && nr.index < stringNum)
                        {
                            br.fretArr[nr.index] = (sbyte)nd.fret;
                        }
                    }
                    br.noteRenderLinearArr = (NoteRender[])br.noteRenderArr.Clone();
                    // A beat that starts no chord has no mark (null, as the native engine gives it).
                    br.markName = string.IsNullOrEmpty(bd.chord) ? null : bd.chord;
                    if (!string.IsNullOrEmpty(bd.chord))
                    {
                        chordName = bd.chord;
                        ChordRender cr = ChordShape(score, bd.chord, br.fretArr);
                        cr.chordRenderIndex = chords.Count;
                        cr.beatRenderIndex = br.beatRenderIndex;
                        cr.chordOffsetWidth = width;
                        chords.Add(cr);
                    }
                    br.chordName = chordName;
                    br.lyrics = bd.lyrics;
                    br.text = bd.text;
                    br.direction = bd.direction;
                    br.upStroke = bd.upStroke;
                    br.downStroke = bd.downStroke;
                    br.upArpeggio = bd.upArpeggio;
                    br.downArpeggio = bd.downArpeggio;
                    if (bd.vibrato != 0)
                    {
                        vibratos.Add(new VibratoRender { beatRenderStartIndex = br.beatRenderIndex, value = bd.vibrato });
                    }
                    beats.Add(br);
                    time += br.beatTime;
                    width += br.beatWidth;
                }
                mr.measureTime = time - mr.measureOffsetTime;
                mr.measureWidth = width - mr.measureOffsetWidth;
                measureRenders.Add(mr);
            }

            if (fitWidth > 0 && width > 0)
            {
                float scale = fitWidth / width;
                for (int i = 0; i < beats.Count; i++)
                {
                    BeatRender br = beats[i];
                    br.beatWidth *= scale;
                    br.beatOffsetWidth *= scale;
                    beats[i] = br;
                }
                for (int i = 0; i < measureRenders.Count; i++)
                {
                    MeasureRender mr = measureRenders[i];
                    mr.measureWidth *= scale;
                    mr.measureOffsetWidth *= scale;
                    measureRenders[i] = mr;
                }
                for (int i = 0; i < chords.Count; i++)
                {
                    ChordRender cr = chords[i];
                    cr.chordOffsetWidth *= scale;
                    chords[i] = cr;
                }
                width = fitWidth;
            }
            for (int i = 0; i < chords.Count; i++)
            {
                ChordRender cr = chords[i];
                cr.chordWidth = (i + 1 < chords.Count ? chords[i + 1].chordOffsetWidth : width) - cr.chordOffsetWidth;
                chords[i] = cr;
            }

            TrackRender tr = new TrackRender();
            tr.name = track.name;
            tr.stringNum = stringNum;
            tr.capo = (sbyte)track.capo;
            tr.tuneArr = track.tune;
            tr.instrument = track.instrument;
            tr.beatRenderArr = beats.ToArray();
            tr.beatRenderLength = tr.beatRenderArr.Length;
            tr.microBeatRenderLength = tr.beatRenderArr.Length;
            tr.measureRenderArr = measureRenders.ToArray();
            tr.measureRenderLength = tr.measureRenderArr.Length;
            tr.chordRenderArr = chords.ToArray();
            tr.chordRenderLength = tr.chordRenderArr.Length;
            tr.hasChord = chords.Count > 0 ? 1 : 0;
            tr.vibratoRenderArr = vibratos.ToArray();
            tr.vibratoRenderLength = tr.vibratoRenderArr.Length;
            return tr;
        }

        // A DIY shape first, then the score's chord table, else the frets the beat plays.
        private static ChordRender ChordShape(ScoreData score, string name, sbyte[] beatFrets)
        {
            ChordRender shape;
            if (!s_diyChords.TryGetValue(name, out shape) && !score.chords.TryGetValue(name, out shape))
            {
                shape = new ChordRender();
                shape.fretArr = (sbyte[])beatFrets.Clone();
                shape.fingerArr = new sbyte[beatFrets.Length];
                shape.baseFret = 1;
            }
            ChordRender cr = new ChordRender();
            cr.markName = name;
            cr.fretArr = shape.fretArr ?? new sbyte[0];
            cr.fingerArr = shape.fingerArr ?? new sbyte[0];
            cr.baseFret = shape.baseFret > 0 ? shape.baseFret : 1;
            return cr;
        }

        // Scale degree in C (a sharp counts as the note below).
        private static int Numbered(int pitch)
        {
            int[] degree = { 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7 };
            return pitch <= 0 ? 0 : degree[pitch % 12];
        }
    }
}
