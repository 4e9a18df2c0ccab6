/*
 * Holds the abstract data for one beat card in the roll list. Each beat keeps its render
 * description, a live score and play state, a separate result score and result state, its index,
 * and a link to the measure that owns it. The low-speed flag is static, so one value is shared by
 * every beat. Each write to it is logged with the new and the previous value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using U3dUtils;
using NestedU3dNamespace;
using UI00;

using CSUtils;
using com.jaltavex.BGT.structs;
using CSimpleJSON;
using U3dAudioProcess;
using jaltavexc;
using BestHTTP.Forms;
using UnityEngine.SocialPlatforms;
using JaltaVexCommon;
using CSXLua;
using yy;
using PlaySong0 = com.jaltavex.BGT.PlaySong0;
using PlaySong = com.jaltavex.BGT.PlaySong;

namespace U3dHotfix.IGames.GRhythm1014
{
    public abstract class CBeatData0 : UI00.UICompRollList.CardData
    {
        const string _tag = "CBeatData0";
        public BeatRender beatRender;
        public int score { get; set; }
        public int resultScore { get; set; }

        public EPlaySingState userPlaySingState
        {
            get { return _userPlaySingState; }
            set
            {
                _userPlaySingState = value;
            }
        }
        public EPlaySingState resultUserPlaySingState
        {
            get { return _resultUserPlaySingState; }
            set
            {
                _resultUserPlaySingState = value;
            }
        }
        /// <summary>
        /// Both play states start as e00_null, before any play or result assigns them.
        /// </summary>
        private EPlaySingState _userPlaySingState = EPlaySingState.e00_null;
        private EPlaySingState _resultUserPlaySingState = EPlaySingState.e00_null;

        public int index;
        /// <summary>
        /// Filled in when a measure takes this beat in CMeasureData.Add.
        /// </summary>
        public CMeasureData0 measureData0;
        public static bool isLowSpeedMode
        {
            get { return _isLowSpeedMode; }
            set
            {
                CLog.i(_tag, $"设置是否低速模式......{value}/{_isLowSpeedMode}");
                _isLowSpeedMode = value;
            }
        }
        static bool _isLowSpeedMode;
        /// <summary>
        /// The roll list argument is not used here; only the prefab name and the card size reach
        /// the base card data.
        /// </summary>
        protected CBeatData0(UI00.UICompRollList uiCompRoll, string prefabName, float wide, float high) : base(prefabName, wide, high)
        {

        }
    }
}
