/*
 * Derives display flags for one beat in a chord-learning scroll list. The flags record which chord
 * shape applies, whether the beat's notes match it, and whether it shows a strum, an arpeggio, a
 * tie-carried strum, dead notes or staccato. The constructor runs three steps in fixed order:
 * _findPreChord picks findFretArr, _calChordMatch compares the notes with it and sets the match,
 * strum and tie flags, and drawArpeggio uses matchChord and isTieStroke to set the direction and
 * arpeggio flags. A beat with isEmpty == 1 skips all three steps, so every flag stays false.
 * beatRenderArr must be indexable by beatRenderIndex.
 */
using CSUtils;
using com.jaltavex.BGT.structs;
using U3dHotfix.IGames;
using UnityEngine;
using UnityEngine.UI;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 和弦学习的拍子节点数据：用于在滚动列表中显示和弦及扫弦等内容
    /// </summary>
    public class GameBeatStrokeBoxCardData
    {
        private const string _tag = "GameBeatStrokeBoxCardData";
        /// <summary>
        /// 当前拍子数据
        /// </summary>
        internal BeatRender beatRender;
        /// <summary>
        /// 小节内所有拍子数据
        /// </summary>
        private BeatRender[] beatRenderArr;
        /// <summary>
        /// 小节数据
        /// </summary>
        private MeasureRender[] measureRenderArr;
        /// <summary>
        /// 弦总数
        /// </summary>
        private int stringNum;
        /// <summary>
        /// 和弦是否匹配
        /// </summary>
        internal bool matchChord;
        /// <summary>
        /// 有扫弦
        /// </summary>
        internal bool hasStroke;
        /// <summary>
        /// 拍子休止符和前一拍子延长音匹配
        /// </summary>
        internal bool isMatchTie;
        /// <summary>
        /// 有扫弦且匹配休止符，扫弦在休止符时匹配
        /// </summary>
        internal bool isTieStroke;
        /// <summary>
        /// 查找的和弦
        /// </summary>
        private sbyte[] findFretArr;
        /// <summary>
        /// Set when any note of a matched strum beat is staccato.
        /// </summary>
        internal bool isStaccato;
        /// <summary>
        /// 是否弃音
        /// </summary>
        internal bool isDead;
        /// <summary>
        /// 扫弦朝下
        /// </summary>
        internal bool directionIsDown;
        /// <summary>
        /// 分解和弦无扫弦
        /// </summary>
        internal bool isArpeggioNoStroke;

        /// <summary>
        /// 和弦学习的拍子节点构造
        /// </summary>
        public GameBeatStrokeBoxCardData(BeatRender beatRender, BeatRender[] beatRenderArr, MeasureRender[]
                measureRenderArr, int stringNum)
        {
            this.beatRender = beatRender;
            this.beatRenderArr = beatRenderArr;
            this.measureRenderArr = measureRenderArr;
            this.stringNum = stringNum;
            if(beatRender.isEmpty == 1)
            {
                return;
            }
            _findPreChord();                //获取当前拍子的正确和弦
            _calChordMatch();               //计算当前拍子的和弦是否匹配
            this.drawArpeggio();            //计算分解和弦及扫弦
        }

        /// <summary>
        /// 拍子和弦结构比对
        /// </summary>
        private void _findPreChord()
        {
            // 本地变量引用
            int _beatInMeasureIndex = this.beatRender.beatInMeasureIndex;
            int _beatRenderIndex = this.beatRender.beatRenderIndex;
            // Starts from the beat's own shape, which is kept as is for a measure's first beat
            // even when it is null.
            this.findFretArr = this.beatRender.fretArr;
            if (this.beatRender.text == "NOX:1")
            {
                // 当前为无和弦乐节, 设置为 null
                this.findFretArr = null;
                return;
            }
            // While the beat has no shape of its own, this walks back by global beat index to the
            // first earlier beat that has a shape and whose text is not "NOX:1". The search ends
            // once the measure's first beat has been checked, leaving findFretArr null if nothing
            // qualified. Example: beat 3 and beat 2 of a measure have no shape but beat 1 does, so
            // beat 1's shape is used. An earlier "NOX:1" beat is skipped rather than ending the
            // search.
            while (true)
            {
                if(_beatInMeasureIndex != 0)                            //不是小节首拍，往前找
                {
                    if(this.beatRender.fretArr != null)                 //当前拍子不是节奏轨符
                    {
                        if(this.beatRender.text == "NOX:1")             // 如果有无和弦的节拍轨符
                        {
                            return;                                     // 返回，是 null
                        }
                        this.findFretArr = this.beatRender.fretArr;     //记录
                        return;
                    }
                    else//当前为节奏拍，往前查找
                    {
                        BeatRender preBeat = beatRenderArr[--_beatRenderIndex];
                        if (preBeat.fretArr != null && preBeat.text != "NOX:1" )
                        {
                            this.findFretArr = preBeat.fretArr;     // 找到最近的和弦图
                            return;
                        }
                        if(_beatInMeasureIndex == 0)
                        {
                            return;
                        }
                        // 没有找到，继续往前找
                        _beatInMeasureIndex = preBeat.beatInMeasureIndex;
                    }
                }
                else                                                    //小节首拍，不再往前找
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 计算当前拍子的和弦是否匹配
        /// </summary>
        private void _calChordMatch()
        {
            
            //查找的拍子可能是空拍子（休止符），所以取前一拍子参数
            NoteRender[] noteRenderArr = this.beatRender.noteRenderArr;     // 当前节拍的节奏 的 音符
            sbyte[] chordPointArr = this.findFretArr;                       // 当前节拍前 和弦图的节奏 的 指法
            // matchChord is true only if every note's fret equals the shape's entry at that note's
            // string index, or the shape has -1 there and the note's fret is 0. The first mismatch
            // sets false and stops. Example: shape {-1,3,2,0,1,0} with notes (string 1, fret 3)
            // and (string 0, fret 0) matches. No notes or no shape leaves it false.
            if(noteRenderArr != null && chordPointArr != null)
            {
                int noteNum = noteRenderArr.Length;
                for(int j = 0; j < noteNum; j++)                                        //对比和弦与查找的和弦是否匹配
                {
                    NoteRender noteRender = noteRenderArr[j];
                    int fret = noteRender.fret;
                    if(chordPointArr[noteRender.index] == fret)                         //判断弦序一致
                    {
                        this.matchChord = true;
                    }
                    else if(chordPointArr[noteRender.index] == -1 && fret == 0)         //拍子.fret弦为空为-1，和弦图行的为空弦为0
                    {
                        this.matchChord = true;
                    }
                    else                                                                //匹配没有成功，后续不需要
                    {
                        this.matchChord = false;
                        break;
                    }
                }
            }
            else
            {
                this.matchChord = false;
            }
            //计算拍子是否有扫弦线图，只要存在即为有扫弦
            if(beatRender.upStroke != 0 || beatRender.downStroke != 0 || beatRender.upArpeggio != 0 || beatRender.downArpeggio != 0)
            {
                this.hasStroke = true;
            }
            else
            {
                this.hasStroke = false;
            }

            // 和弦匹配且音符数不少于5个，就有扫弦
            if(this.matchChord && !this.hasStroke && noteRenderArr != null && noteRenderArr.Length >= 5)
            {
                this.hasStroke = true;
            }

            //休止符匹配延音判断(每根休止符音符均匹配才算匹配)
            this.isMatchTie = false;
            // isMatchTie needs every note to be tied, and each tied note's string must appear
            // among the first length notes of the previous beat. An untied note or a missing
            // string ends the check with false. For beatRenderIndex 0 nothing is compared,
            // isHaveTie stays 0, and the result is false.
            if(noteRenderArr != null)
            {
                int arrLen = noteRenderArr.Length;
                NoteRender noteRender;
                int isHaveTie = 0;
                for (int i = 0; i < arrLen; i++)
                {
                    noteRender = noteRenderArr[i];
                    if(noteRender.isTied == 1)                                  //当前判断的音符是延音
                    {
                        if(beatRender.beatRenderIndex - 1 >= 0)
                        {
                            int preBeatNoteNum = 0;
                            int isHaveSameNote = 0;
                            NoteRender[] preNoteRenderArr;

                            if(beatRenderArr == null)
                            {
                                CLog.E(_tag, "ddddd", true, null);
                            }

                            // The previous beat's length is used as its note count, so it must not
                            // exceed that beat's noteRenderArr length.
                            preBeatNoteNum = beatRenderArr[beatRender.beatRenderIndex - 1].length;
                            preNoteRenderArr = beatRenderArr[beatRender.beatRenderIndex - 1].noteRenderArr;
                            for(int j = 0; j < preBeatNoteNum; j++)
                            {
                                if(noteRender.index == preNoteRenderArr[j].index)   //弦序号匹配
                                {
                                    isHaveSameNote = 1;
                                    break;
                                }
                            }
                            if(isHaveSameNote == 0)
                            {
                                isHaveTie = 0;                                      //当前延音不匹配 break，后不需要再判断，都为0
                                break;
                            }
                            else
                            {
                                isHaveTie = 1;                                      //当前延音匹配
                            }
                        }
                    }
                    else
                    {
                        isHaveTie = 0;                                              //休止符无延时 break，后不需要再判断，都为0
                        break;
                    }
                }
                if(isHaveTie == 1)                                                  //从存在延音暂时判定匹配
                {
                    this.isMatchTie = true; // 前面的拍子有延音，这个有扫弦就匹配完全了
                    
                }
            }


            //检查扫弦和延音匹配，用于多出一截匹配扫弦情况
            if(hasStroke && isMatchTie)
            {
                isTieStroke = true;
            }


            //延音同时有和弦和扫弦，匹配
            if(hasStroke && isMatchTie && !matchChord)
            {
                // A tie that carries a strum counts as a chord match even when the notes did not
                // match the shape.
                matchChord = true;
            }


            //获取休止符上一拍子
            isTieStroke = hasStroke && isMatchTie;
            // A tied beat without a strum of its own inherits one when the previous beat has any
            // stroke or arpeggio value and more than one note.
            if(isMatchTie && !hasStroke && beatRender.beatRenderIndex != 0)
            {
                BeatRender preBeat = beatRenderArr[beatRender.beatRenderIndex - 1];
                //计算拍子是否有扫弦线图，只要存在即为有扫弦
                if((preBeat.upStroke != 0 || preBeat.downStroke != 0 || preBeat.upArpeggio != 0 || preBeat.downArpeggio != 0)
                    && preBeat.length > 1)
                {
                    isTieStroke = true;
                    hasStroke = true;                               //休止符的image判断需要该参数
                }
            }
        }
        
        /// <summary>
        /// 分解和弦计算
        /// </summary>
        private void drawArpeggio0()
        {
            // Stroke-only variant of drawArpeggio. It ignores the arpeggio fields and the match
            // result, needs more than one note and a non-zero stroke, and treats a non-zero stroke
            // of 16 or less as an arpeggio.
            int numtest = 0;
            NoteRender[] noteRenderArr = this.beatRender.noteRenderArr;
            numtest = this.beatRender.length;

            if(numtest > 1 && (beatRender.upStroke != 0 || beatRender.downStroke != 0) )
            {
                hasStroke = true;
                if((beatRender.upStroke != 0 && beatRender.upStroke <= 16 || beatRender.downStroke != 0 && beatRender.downStroke <= 16) && numtest > 1)
                {
                    if(beatRender.upStroke != 0)
                    {
                        directionIsDown = false;
                    }
                    else
                    {
                        directionIsDown = true;
                    }
                    isArpeggioNoStroke = true;
                }
                else
                {
                    if(beatRender.upStroke != 0)
                    {
                        directionIsDown = false;
                    }
                    else
                    {
                        directionIsDown = true;
                    }
                    isArpeggioNoStroke = false;
                }
                foreach(NoteRender noteRender in noteRenderArr)
                {
                    if(noteRender.isDead == 1)
                    {
                        isDead = true;
                    }
                    else
                    {
                        isDead = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 分解和弦计算
        /// </summary>
        private void drawArpeggio()
        {
            int numtest = this.beatRender.length;
            NoteRender[] noteRenderArr = this.beatRender.noteRenderArr;//音符alpha不同

            float left = 0;
            float right = 0;
            float noteY = 0;

            // Runs only for matched beats with more than one note or with a tie-carried strum.
            if(this.matchChord)
            {
                if(numtest > 1 || isTieStroke)         //单音且非延音扫弦时不计算
                {

                }
                else
                {
                    return;
                }

                // A strum is shown for any stroke or arpeggio value, or for five or more notes
                // even when no value is set.
                if ((beatRender.upStroke != 0 || beatRender.downStroke != 0 || beatRender.upArpeggio != 0 || beatRender.downArpeggio != 0) || numtest >= 5)                                //检测小节内乐句以使显示扫弦
                {

                    hasStroke = true;
                    // It counts as an arpeggio when any arpeggio value is non-zero or a non-zero
                    // stroke is 16 or less; the direction is then up if upStroke or upArpeggio is
                    // set. Otherwise it is a plain strum, up only if upStroke is set. Example:
                    // downStroke 8 gives a downward arpeggio, downStroke 32 a downward strum, and
                    // five notes with no values a downward strum.
                    if(!(beatRender.upArpeggio == 0 && beatRender.downArpeggio == 0 && (beatRender.upStroke == 0 || beatRender.upStroke > 16) && (beatRender.downStroke == 0 || beatRender.downStroke > 16)))//分解和弦上下箭头
                    {
                        if(beatRender.upStroke != 0 || beatRender.upArpeggio != 0)
                        {
                            directionIsDown = false;
                        }
                        else
                        {
                            directionIsDown = true;
                        }
                        isArpeggioNoStroke = true;
                    }
                    else
                    {
                        if(beatRender.upStroke != 0)
                        {
                            directionIsDown = false;
                        }
                        else
                        {
                            directionIsDown = true;
                        }
                        isArpeggioNoStroke = false;
                    }
                    // A measure's directionArr, indexed by the beat's position in the measure,
                    // overrides the direction: 0 means down and any other value means up.
                    if(this.measureRenderArr != null)//自定义扫弦
                    {
                        if(this.measureRenderArr[beatRender.measureRenderIndex].directionArr != null)
                        {
                            directionIsDown = this.measureRenderArr[beatRender.measureRenderIndex].directionArr[beatRender.beatInMeasureIndex] == 0 ? true : false;
                        }
                    }
                    // isDead ends true only if every note is dead; the first live note resets it
                    // and stops the loop.
                    foreach(NoteRender noteRender in noteRenderArr)
                    {
                        if(noteRender.isDead == 1)
                        {
                            isDead = true;
                        }
                        else
                        {
                            isDead = false;
                            break;
                        }
                    }
                    // isStaccato is set as soon as any note is staccato and is not cleared here.
                    foreach(NoteRender noteRender in noteRenderArr)
                    {
                        if(noteRender.isStaccato == 1)
                        {
                            isStaccato = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
