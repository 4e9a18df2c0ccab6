/*
 * Builds a static registry of interactive game types: the static constructor creates the three
 * collections and then constructs one LGameInfo per game, and each LGameInfo constructor adds
 * itself to them, so nothing here adds entries directly. Lookups go by numeric type id, by game
 * class, or through the full list in construction order. A separate hook, which Unity runs before
 * the first scene loads, installs the factory used to create the tuner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace U3dHotfix.IGames
{
    public class GameTypeList
    {
        /// <summary>
        /// <游戏typeId,LGameInfo>
        /// </summary>
        public static Dictionary<int, LGameInfo> gameType_gameInfoDic;

        /// <summary>
        /// 游戏DirName,LGameInfo
        /// </summary>
        public static Dictionary<Type, List<LGameInfo>> gameDirName_gameInfoListDic;

        public static List<LGameInfo> gameInfoList;

        static GameTypeList()
        {
            // The collections must exist before the LGameInfo constructions below, since each
            // constructor writes into all three; creating them afterwards would throw
            // NullReferenceException.
            gameType_gameInfoDic = new Dictionary<int, LGameInfo>();
            gameDirName_gameInfoListDic = new Dictionary<Type, List<LGameInfo>>();
            gameInfoList = new List<LGameInfo>();


            // The fourth argument marks whether instances are shared, and only 1002 and 1003 pass
            // true. A repeated type id would replace the dictionary entry but still be appended to
            // the list.
            new LGameInfo(1001, "互动列表播放器", typeof(GSimple1001_InteractGameManage), false, "MusicInteract/Games/GSimple1001_InteractGameManage/GSimple1001_InteractGameManage");
            new LGameInfo(1002, "单个互动播放器", typeof(GSimple1002_InteractGamePlayer), true, "MusicInteract/Games/GSimple1002_InteractGamePlayer/GSimple1002_InteractGamePlayer");
            new LGameInfo(1003, "视频播放器", typeof(GSimple1003_VideoPlay), true, "MusicInteract/Games/GSimple1003_VideoPlay/GSimple1003_VideoPlay");
            new LGameInfo(1004, "调音器", typeof(GWait1004_TunerGame), false, "MusicInteract/Games/GWait1004_TunerGame/GWait1004_TunerGame");
            new LGameInfo(1013, "学习和弦", typeof(GRhythm1013_StudyChord), false, "MusicInteract/Games/GRhythm1013_StudyChord/GRhythm1013_StudyChord");
            new LGameInfo(1014, "六线谱/游戏谱", typeof(GRhythm1014_ScoreRhythm), false, "MusicInteract/Games/GRhythm1014_ScoreRhythm/GRhythm1014_ScoreRhythm");
            new LGameInfo(1020, "选择题", typeof(GAnswer1020_ChoiceGame), false, "MusicInteract/Games/GAnswer1020_ChoiceGame/GAnswer1020_ChoiceGame");
            new LGameInfo(1100, "和弦-视频教学", typeof(GWait1100_VideoExplainChordRhythm), false, "MusicInteract/Games/GWait1100_VideoExplainChordRhythm/GWait1100_VideoExplainChordRhythm");
            new LGameInfo(1101, "定制曲谱-概览", typeof(GWait1101_MusicScoreOverview), false, "MusicInteract/Games/GWait1101_MusicScoreOverview/GWait1101_MusicScoreOverview");
            new LGameInfo(1102, "定制曲谱-和弦评测/等待和弦互动", typeof(GWait1102_ChordsOneByOne), false, "MusicInteract/Games/GWait1102_ChordsOneByOne/GWait1102_ChordsOneByOne");
            new LGameInfo(1200, "和弦-视频练习", typeof(GRhythm1200_StudyChordWithVideo), false, "MusicInteract/Games/GRhythm1200_StudyChordWithVideo/GRhythm1200_StudyChordWithVideo");
            new LGameInfo(1201, "整首曲谱练习", typeof(GRhythm1201_MusicScorePlyer), false, "MusicInteract/Games/GRhythm1201_MusicScorePlyer/GRhythm1201_MusicScorePlyer");
            new LGameInfo(1202, "节奏-视频讲解", typeof(GRhythm1202_ScoreRhythmStaticUI), false, "MusicInteract/Games/GRhythm1202_ScoreRhythmStaticUI/GRhythm1202_ScoreRhythmStaticUI");
        }

        #region Register
        /// <summary>
        /// Running this static method before scene load also triggers the static constructor, so
        /// the registry is filled by then; the delegate builds a new TunerLand1004 on each call.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void __Register()
        {
            BITBranchTimelineLayer.onCreateTunerEvent = delegate
            {
                ITunerLand iLand = null;
                iLand = TunerLand1004.Create();
                return iLand;
            };
        }
        #endregion
    }
}
