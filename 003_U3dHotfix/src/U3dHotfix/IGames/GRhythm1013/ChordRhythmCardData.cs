/*
 * Holds the data for one chord card in a scrolling roll list: the chord's timing, width, speed,
 * display flags, score and play state. When the list asks for a card, it clones a course item
 * template into a new view and binds that view to a fresh card.
 */
using UnityEngine;
using UI00;

namespace U3dHotfix.IGames.GRhythm1013
{
    public class ChordRhythmCardData : UICompRollList.CardData
    {
        public static float widthScaleRatio = 1;

        public int index;
        public float realStartTime;
        public float realChordOffsetWidth;

        /// <summary>
        /// Returns the base class's width, so it always matches the wide value that the roll list
        /// laid this card out with.
        /// </summary>
        public float realChordWidth
        {
            get
            {
                return base.wide;
            }
        }

        public float moveSpeed;

        public bool isChordPoint;
        public bool isShowChord;
        public RectTransform _rootObj;

        public ChordRhythmData itemData;
        public ChordNodeInfor chordItemData;
        public ChordRhythmCard chordCard;

        internal GRhythm1013_StudyChord emplayer;
        internal GRhythm1200_StudyChordWithVideo studyChordScript;

        /// <summary>
        /// 最终得分
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 一次播放的用户停奏任何状则
        /// </summary>
        public EPlaySingState userPlaySingState = EPlaySingState.e00_null;

        public ChordRhythmCardData(UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(prefabName, wide, high)
        {
        }

        /// <summary>
        /// Uses emplayer when it is set, and otherwise needs studyChordScript. The clone joins the
        /// template's parent and is moved down by half that parent's height. Its scale is reset to
        /// one before Init and InitBase bind it to the card.
        /// </summary>
        public override UICompRollList.Card OnCreateCard(string prefabName)
        {
            chordCard = new ChordRhythmCard();
            if (emplayer != null)
            {
                _rootObj = GameObject.Instantiate(emplayer.courseItemObj);
                _rootObj.SetParent(emplayer.courseItemObj.parent);
                _rootObj.gameObject.setPositionY(-emplayer.courseItemObj.parent.GetComponent<RectTransform>().rect.height / 2);
                _rootObj.localScale = Vector3.one;

                chordCard.Init(_rootObj, emplayer);
            }
            else
            {
                _rootObj = GameObject.Instantiate(studyChordScript.courseItemObj);
                _rootObj.SetParent(studyChordScript.courseItemObj.parent);
                _rootObj.gameObject.setPositionY(-studyChordScript.courseItemObj.parent.GetComponent<RectTransform>().rect.height / 2);
                _rootObj.localScale = Vector3.one;

                chordCard.Init(_rootObj, studyChordScript);
            }

            chordCard.InitBase(_rootObj);
            return chordCard;
        }


    }
}
