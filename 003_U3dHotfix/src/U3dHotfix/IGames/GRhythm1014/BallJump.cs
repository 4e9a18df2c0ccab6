/*
 * Moves a ball image up and down over the cursor line. As the playhead crosses a beat, the ball
 * rides an arc from the beat's start string height to its end string height. InitSet must run
 * first: it takes the cursor line and ball transforms from the roll component and reads the jump
 * type. It hides the ball for e01_null or single-tone-wait mode and parks the ball at string 0's
 * height. IUpdate is then fed each frame with the distance travelled into the beat and changes
 * only the ball's y. EndJump leaves a copy of the ball on the final beat's card.
 */
using UnityEngine;
using U3dUtils;
using CSUtils;
using System;

namespace U3dHotfix.IGames.GRhythm1014
{
    /// <summary>
    /// 小球弹跳类
    /// </summary>
    public class BallJump
    {
        const string _tag = "BallJump";

        RectTransform m_cursorLine;
        RectTransform m_jumpBallRt;
        StringData stringData;
        GRhythm1014_ScoreRhythm emplayer;
        /// <summary>
        /// Read from the play data in InitSet; e01_null makes IUpdate return at once.
        /// </summary>
        internal EBallJumpType ball_jump_type { get; private set; }

        /// <summary>
        /// Added to every computed ball y; InitSet sets it to 0 for e02_pingpang, and no shown code
        /// gives it another value.
        /// </summary>
        float jumpHightOffect;
        GR1014UIRollComp uiRollComp;
        public void InitSet(GRhythm1014_ScoreRhythm emplayer, GR1014UIRollComp uiRollComp, StringData stringData)
        {
            this.emplayer = emplayer;
            this.ball_jump_type = emplayer.initData.data_rhythmPlay.ball_jump_type;
            this.stringData = stringData;
            this.uiRollComp = uiRollComp;

            m_cursorLine = this.uiRollComp.m_cursorLine;
            m_jumpBallRt = this.uiRollComp.m_jumpBallRt;

            m_cursorLine.gameObject.SetActive(true);
            if (this.ball_jump_type == EBallJumpType.e01_null
                || emplayer.initData.mode == EGRhythm1014_Mode.singleToneWait)
            {
                m_jumpBallRt.gameObject.SetActive(false);
            }
            else
            {
                m_jumpBallRt.gameObject.SetActive(true);
            }
            // The ball starts at the cursor line's x and z with y at the first string's height, so
            // stringHighArr needs at least one entry.
            float stringHigh = stringData.stringHighArr[0];
            Vector3 m_cursorLinePos = m_cursorLine.localPosition;
            m_jumpBallRt.localPosition = new Vector3(m_cursorLinePos.x, stringHigh, m_cursorLinePos.z);

            // Overrides the earlier SetActive(true) with the play-data flag; the ball's own
            // visibility was decided separately above.
            m_cursorLine.gameObject.SetActive( emplayer.initData.data_rhythmPlay.isShowCursorLine );
            if(this.ball_jump_type == EBallJumpType.e02_pingpang)
            {
                jumpHightOffect = 0;
            }
        }


        public void SetBallPosArr(BeatRenderData beatData, float realtimeSinceStartup, float _calcUseTime)
        {
        }


        public void IUpdate(float realtimeSinceStartup, float diffX , BeatRenderData beatData)
        {
            float startX = beatData.ballJumpWidth;
            int _jumpStartStringIndex = beatData.ballJumpStartStringIndex;
            int _jumpEndStringIndex = beatData.ballJumpEndStringIndex;
            bool _jumpEndIsEmpty = beatData.ballJumpEndIsEmpty;
            bool _jumpStartNoteIsEmpty = beatData.ballJumpStartNoteIsEmpty;
            
            if (ball_jump_type == EBallJumpType.e01_null)
            {
                return;
            }
            float diffMoveHeight = emplayer.initData.data_rhythmPlay.ball_jump_high_ratio;

            // Fraction of the jump covered so far, e.g. diffX 30 over a ballJumpWidth of 120 gives
            // 0.25.
            float rate = diffX / (startX);

            float _endX = startX * 1;

            switch (ball_jump_type)
            {
                case EBallJumpType.e01_null:
                    return;
                case EBallJumpType.e00_jump:
                case EBallJumpType.e02_pingpang:
                case EBallJumpType.e03_jumpNoLine:


                    // Half of 98% of the string spacing, e.g. stringUnitLen 40 gives 19.6.
                    float _a = stringData.stringUnitLen * 0.98f * 0.5f;

                    float _startx_offset = _jumpStartNoteIsEmpty ? 0 :  0;
                    float _endx_offset = _jumpEndIsEmpty ? 0 : 0;

                    // An empty start or end note uses the bare string height; a non-empty one sits
                    // _a higher.
                    float _offsety_1 = _jumpStartNoteIsEmpty ? 0 :  _a;
                    float _offsety_2 = _jumpEndIsEmpty ? 0 :  _a;

                    //最低点
                    float _startY = stringData.stringHighArr[_jumpStartStringIndex] + _offsety_1;
                    float _endY = stringData.stringHighArr[_jumpEndStringIndex] + _offsety_2;

                    Vector3 startPos = new Vector3(0 + _startx_offset, _startY);
                    Vector3 endPos = new Vector3(_endX + _endx_offset, _endY);

                    // The arc is built in a local frame where x runs from 0 to the jump width and
                    // ball_jump_high_ratio sets its height. Only the resulting y is used, because
                    // x stays pinned to the cursor line.
                    Vector3 targetPos = CVector3.RoleJumpCurrPos(startPos, endPos, rate, diffMoveHeight);
                    Vector3 m_cursorLinePos = m_cursorLine.localPosition;


                    m_jumpBallRt.localPosition = new Vector3(m_cursorLinePos.x, targetPos.y + jumpHightOffect, m_cursorLinePos.z);
 
                    break;
                default:
                    return;
            }
        }


        /// <summary>
        /// 最后一小节的弹跳小球
        /// </summary>
        public void EndJump(BeatRenderCommData beatCommData, int currBeatIndex )
        {
            // Returns when the beat has no card object, and the next check returns when the card
            // already holds a copied ball, so each card gets at most one copy.
            BeatRenderCard card = beatCommData.currBeatDataArr[currBeatIndex].m_cardObj;
            if (card == null)
            {
                return;
            }
            if (card.m_jumpBallRt != null)
            {
                return;
            }
            // The copy is parented to the card's root but given the live ball's world position and
            // scale, so it stays where the ball was and then moves with the card.
            RectTransform m_jumpBallRt = UnityEngine.Object.Instantiate<RectTransform>(uiRollComp.m_jumpBallRt, card.m_rootRt);
            m_jumpBallRt.position = uiRollComp.m_jumpBallRt.position;
            m_jumpBallRt.localScale = uiRollComp.m_jumpBallRt.localScale;
            card.m_jumpBallRt = m_jumpBallRt;
            // Any Canvas on the copy is removed through the destroy helper, so the copy is drawn
            // as part of the card's canvas hierarchy.
            var jumpBallCanvas = card.m_jumpBallRt.GetComponent<Canvas>();
            if (jumpBallCanvas != null)
            {
                jumpBallCanvas.destroy();
            }


            // Hiding the live ball leaves the copy as the only ball shown for the final beat.
            this.uiRollComp.m_jumpBallRt.gameObject.SetActive(false);
        }

    }
}
