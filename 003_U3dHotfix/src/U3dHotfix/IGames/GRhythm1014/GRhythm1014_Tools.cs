/*
 * Precomputes per-beat rendering data for a rhythm game: the arc a ball follows between
 * consecutive beat cards, and which lyric group each beat shows. CalcAllBallJumpPosArr walks the
 * beats in order, builds each arc from the start x of this beat and the next plus a string height,
 * then keeps only the arc points over the current card. Heights for empty beats are borrowed from
 * the nearest non-empty beat to the left. CaculAllLyricsInfo groups beats by pairs of measures and
 * links every beat to a group, and two helpers read measure ranges stored as start/end pairs.
 */
using System.Collections.Generic;
using System.Linq;
using IGame.Managers;
using UnityEngine;
using UnityEngine.UI;
using IGame;
using U3dUtils;
using U3dHotfix.IGames.GAbility_GR;
using U3dIGame;

namespace U3dHotfix.IGames.GRhythm1014
{
    public class GRhythm1014_Tools
    {
        private const string _tag = "GRhythm1014_Tools";

        /// <summary>
        /// Added to the x of a jump endpoint whose beat has notes; at 0f, empty and non-empty
        /// endpoints sit at the same x.
        /// </summary>
        public const float jumpOffectX = 0f;

        public static int CalcAllBallJumpPosArr(BeatRenderData[] beatDataArr, float ball_jump_high_ratio, StringData _stringData, EBallJumpType ball_jump_type)
        {
            var _ballJumpData = default(BeatRenderData);
            ball_jump_high_ratio = Mathf.Clamp(ball_jump_high_ratio, -1f, 1f);

            //最后一个非空拍子
            int lastNotEmptyBeatIndex = 0;
            // If no beat has notes, the index stays 0 and the jump loop below never runs.
            for (int i = 0; i < beatDataArr.Length; i++)
            {
                if (beatDataArr[i].beatRender.isEmpty == 0)
                {
                    lastNotEmptyBeatIndex = i;
                }
            }

            int lastIndex = beatDataArr.Length - 1;
            // Steps one past the last beat with notes, so the ball still jumps into the following
            // empty beat. For example, with 5 beats and notes only on 0..2, this becomes 3, jumps
            // 0→1, 1→2 and 2→3 are built, and 3 is returned.
            if (lastNotEmptyBeatIndex < lastIndex)
            {
                lastNotEmptyBeatIndex++;
            }

            float startPos = 0f, Width = 0f;
            for (int i = 0; i < beatDataArr.Length; i++)
            {
                // The last beat has no next beat, so no arc can start there.
                if (i >= lastIndex)
                {
                    break;
                }

                if (i >= lastNotEmptyBeatIndex)
                {
                    break;
                }

                BeatRenderData _curr = beatDataArr[i];
                int nextindex = i + 1;
                BeatRenderData _nextBeat = beatDataArr[nextindex];

                startPos = _curr.cardOffsetStartPos;
                Width = _nextBeat.cardOffsetStartPos - startPos;

                _curr.ballJumpStartPos = startPos;
                _curr.ballJumpWidth = Width;

                _CalcBallJumpPosArr(i, nextindex, beatDataArr, ball_jump_high_ratio, _stringData, ball_jump_type);

                _ballJumpData = _curr;

                // _ballJumpData is the beat at i, so the clip uses that same beat's card bounds.
                _ClipAndUpdateJumpPosArr(i, ref _ballJumpData, ref beatDataArr);
            }

            return lastNotEmptyBeatIndex;
        }
        
        static void _CalcBallJumpPosArr(int currIndex, int endIndex, BeatRenderData[] beatDataArr, float ball_jump_high_ratio, StringData _stringData, EBallJumpType ball_jump_type)
        {
            BeatRenderData _curr = beatDataArr[currIndex];
            BeatRenderData _next = beatDataArr[endIndex];

            _curr.ballJumpStartNoteIsEmpty = _curr.beatRender.isEmpty == 1;
            _curr.ballJumpEndIsEmpty = _next.beatRender.isEmpty == 1;

            float offectX_curr = _curr.ballJumpStartNoteIsEmpty ? 0f : jumpOffectX;
            float offectX_next = _curr.ballJumpEndIsEmpty ? 0f : jumpOffectX;

            Vector3 start = new Vector3(_curr.cardOffsetStartPos + offectX_curr, _getBeatDataPoolHighPos(_curr, out _curr.ballJumpStartStringIndex, ref _stringData, ref beatDataArr, ref ball_jump_type), 0f);
            Vector3 end = new Vector3(_next.cardOffsetStartPos + offectX_next, _getBeatDataPoolHighPos(_next, out _curr.ballJumpEndStringIndex, ref _stringData, ref beatDataArr, ref ball_jump_type), 0f);

            // Shorter jumps get a lower speed, never below 300. With stringUnitLen 50, the
            // threshold is 95: a distance of 57 gives ratio 0.6 and speed 600, while 19 gives 200,
            // which is clamped up to 300.
            var dis = (end.x - start.x);
            float speed_ = 1000;
            var ratio = dis / (_stringData.stringUnitLen * 1.9f);
            if (ratio < 1)
            {
                speed_ = 1000 * ratio;
                speed_ = Mathf.Clamp(speed_, 300, 1000);
            }
            Vector3[] jumpPosArr = U3dUtils.CVector3.RoleJump_FixedSpeed(start, end, speed_, ball_jump_high_ratio, true);

            _curr.ballJumpPosArr = jumpPosArr;
        }

        /// <summary>
        /// 从currData，-》往上找直到拍子不为空的拍子，然后获取第一个note的高度
        /// </summary>
        static float _getBeatDataPoolHighPos(BeatRenderData _data, out int stringIndex, ref StringData _stringData, ref BeatRenderData[] beatDataArr
            , ref EBallJumpType ball_jump_type)
        {
            // An empty beat defaults to string 0, then takes the height and string index of the
            // nearest non-empty beat to its left. The recursion goes only one level, because the
            // beat passed in has notes.
            if (_data.beatRender.isEmpty == 1)
            {
                stringIndex = 0;
                var hight_0 = _stringData.stringHighArr[0];

                BeatRenderData _tempBeatData = _GetPoolHighPos_Get_Not_EmptyBeatData(_data, ref beatDataArr);

                if (_tempBeatData.beatRender.isEmpty == 0)
                {
                    hight_0 = _getBeatDataPoolHighPos(_tempBeatData, out stringIndex, ref _stringData, ref beatDataArr, ref ball_jump_type);
                }
                return hight_0;
            }
            else
            {
                //如果是随机模式，找到最高的那根弦
                if (ball_jump_type != EBallJumpType.e01_null)
                {
                    // Assumes notes on a non-empty beat are stored with the lowest string index
                    // first and the highest last. The higher of the two heights wins, and a tie
                    // goes to the last note.
                    var lowCard = _data.beatRender.noteRenderArr[0].index;
                    var highCard = _data.beatRender.noteRenderArr[_data.beatRender.noteRenderArr.Length - 1].index;
                    var lowHight = _stringData.stringHighArr[lowCard];
                    var highHight = _stringData.stringHighArr[highCard];

                    if (lowHight > highHight)
                    {
                        stringIndex = lowCard;
                        return lowHight;
                    }
                    else
                    {
                        stringIndex = highCard;
                        return highHight;
                    }
                }
                else
                {
                    // In e01_null mode only the first note counts, and its height is offset by
                    // 0.49 of the string spacing.
                    stringIndex = _data.beatRender.noteRenderArr[0].index;
                    var hight_index = _stringData.stringHighArr[stringIndex];

                    //下移1/2弦间距
                    return hight_index + _stringData.stringUnitLen * 0.98f * 0.5f;
                }
            }
        }

        /// <summary>
        /// 每个拍子上的歌词数据
        /// </summary>
        public static Dictionary<int, LyricsData> CaculAllLyricsInfo(BeatRenderData[] beatDataArr)
        {
            //歌词在拍子中占一个小节
            int nClod = 2;
            Dictionary<int, LyricsData> measureKey_LyricsDicAll = new Dictionary<int, LyricsData>();
            LyricsData _lyricsData = new LyricsData(-1);
            for (int i = 0; i < beatDataArr.Length; i++)
            {
                var t_BeatData = beatDataArr[i];

                // Integer division pairs measures: render indices 0 and 1 give key 0, and 2 and 3
                // give key 1.
                int measureIndex = t_BeatData.beatRender.measureRenderIndex / nClod;

                // A new group starts whenever the key differs from the previous beat's key. The -1
                // start key forces a group for the first beat.
                if (measureIndex != _lyricsData.measureKey)
                {
                    //新的key
                    _lyricsData = new LyricsData(measureIndex);
                    measureKey_LyricsDicAll[measureIndex] = _lyricsData;
                }

                _lyricsData.lyrics += t_BeatData.beatRender.lyrics;

                // Each beat maps to the lyric text accumulated so far in its group, not only its
                // own syllable.
                _lyricsData.beatIndex_lyricsDic[t_BeatData.index] = _lyricsData.lyrics;
            }

            //去掉空歌词
            measureKey_LyricsDicAll = (from n in measureKey_LyricsDicAll
                                       where !string.IsNullOrEmpty((n.Value).lyrics)
                                       select n).ToDictionary(m => m.Key, m => m.Value);

            //升序
            measureKey_LyricsDicAll = (from n in measureKey_LyricsDicAll
                                       orderby n.Key
                                       select n).ToDictionary(m => m.Key, m => m.Value);

            foreach (var kv in measureKey_LyricsDicAll)
            {
                LyricsData ld = kv.Value;
                int[] beatIndexArr = ld.beatIndex_lyricsDic.Keys.ToArray();

                for (int i = 0; i < beatIndexArr.Length; i++)
                {
                    var bi = beatIndexArr[i];

                    // Uses the beat's own index field as the array position, so index must match
                    // the beat's place in beatDataArr.
                    var bb = beatDataArr[bi];

                    bb.lyricsData = ld;
                }

                // Beats before this group that still have no lyrics, such as those in dropped
                // empty groups, get this next group's data. Filling stops at the first beat
                // already assigned.
                int t_index = beatIndexArr[0] - 1;
                if (t_index >= 0)
                {
                    while (beatDataArr[t_index].lyricsData == null)
                    {
                        beatDataArr[t_index].lyricsData = ld;
                        t_index--;

                        if (t_index < 0)
                        {
                            break;
                        }
                    }
                }
            }

            return measureKey_LyricsDicAll;
        }

        public static int[] Init_regionRecognize(int[] _regionRecognizeMeasureArr)
        {
            int[] result;
            // Entries are read as start/end pairs, so fewer than two means no range. An empty
            // result later means every measure is allowed.
            if (_regionRecognizeMeasureArr == null || _regionRecognizeMeasureArr.Length < 2)
            {
                result = new int[0];
            }
            else if (_regionRecognizeMeasureArr.Length % 2 == 0)
            {
                // An even-length input is returned as the same array, not a copy.
                result = _regionRecognizeMeasureArr;
            }
            else
            {
                //奇数个时去掉最后一个
                result = new int[_regionRecognizeMeasureArr.Length - 1];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = _regionRecognizeMeasureArr[i];
                }
            }
            return result;
        }

        public static bool IsCanRecognize(int[] recognizeMeasureArr, int measureIndex)
        {
            // No ranges means no restriction, so every measure qualifies.
            if (recognizeMeasureArr == null || recognizeMeasureArr.Length == 0)
            {
                return true;
            }

            // Expects an even-length array like the one Init_regionRecognize returns. Each pair is
            // half-open: with [3, 5, 9, 12], measure 4 and measure 9 pass, but measure 5 does not.
            for (int i = 0; i < recognizeMeasureArr.Length; i += 2)
            {
                int startMeasure = recognizeMeasureArr[i];
                int endMeasure = recognizeMeasureArr[i + 1];
                if (measureIndex >= startMeasure && measureIndex < endMeasure)
                {
                    return true;
                }
            }
            return false;
        }

        static void _ClipAndUpdateJumpPosArr(int _beatIndex, ref BeatRenderData _ballJumpData, ref BeatRenderData[] beatDataArr)
        {

            var oldArr = _ballJumpData.ballJumpPosArr;
            var _beatData = beatDataArr[_beatIndex];

            var list = new List<Vector3>();

            for (int i = 0; i < oldArr.Length; i++)
            {
                var xy = oldArr[i];

                // Keeps points from the card's left edge to 30 units past its right edge. With a
                // start of 100 and a width of 80, x values from 100 to 210 are kept.
                if (xy.x < _beatData.cardOffsetStartPos || xy.x > _beatData.cardOffsetStartPos + _beatData.cardWidth + 30f)
                {
                    continue;
                }

                list.Add(xy);
            }

            // Copies the empty flags that _CalcBallJumpPosArr set, then replaces the full arc with
            // the clipped one.
            _beatData.ballJumpEndIsEmpty = _ballJumpData.ballJumpEndIsEmpty;
            _beatData.ballJumpStartNoteIsEmpty = _ballJumpData.ballJumpStartNoteIsEmpty;
            _beatData.ballJumpPosArr = list.ToArray();
        }

        /// <summary>
        /// note为空，拍子一直向左遍历直到出现有note的拍子，返回该拍子
        /// </summary>
        static BeatRenderData _GetPoolHighPos_Get_Not_EmptyBeatData(BeatRenderData _data, ref BeatRenderData[] beatDataArr)
        {
            BeatRenderData currData = _data;
            // Stops at index 0 even if that beat is empty, so the caller must still check isEmpty
            // on the result.
            while (currData.index != 0
                && currData.beatRender.isEmpty == 1)
            {
                //向前遍历
                currData = beatDataArr[currData.index - 1];
            }
            return currData;
        }
    }

    public class LyricsData
    {
        /// <summary>
        /// Equals the measure render index divided by 2; -1 is used for the starting placeholder.
        /// </summary>
        public int measureKey;
        public string lyrics = "";
        public Dictionary<int, string> beatIndex_lyricsDic = new Dictionary<int, string>();

        /// <summary>
        /// Stays 0 until CalcLen is called.
        /// </summary>
        public float lyricsFontLen;

        public LyricsData(int measureKey)
        {
            this.measureKey = measureKey;
        }

        public void CalcLen(Text text)
        {
            // Measures the whole combined lyric string using the given Text component.
            this.lyricsFontLen = CText.GetTextStringLength(text, lyrics);
        }
    }
}
