/*
 * A serializable record of start-up settings for one rhythm game, registered as proto type 1014,
 * whose values are all reached through numeric field indexes and field names. Each indexed field
 * has a static AField that holds metadata shared by every instance and a per-instance WeField that
 * ties that metadata to this object; GetWeFieldDic builds both and files the WeFields under their
 * index and name. The indexer reads and writes fields by index, converting incoming values and
 * logging conversion errors, and GetNewFieldObj gives out fresh arrays and sub-objects for the
 * same indexes. InitData, which ClearData0 also uses, resets every indexed field and records those
 * values as the AFields' defaults. CheckNullDataFix then adjusts the nested rhythm-play settings
 * once values are in place. GetWeFieldDic has to run before any _FieldInfo_ static is read;
 * InitData and GetTableShowData call it themselves.
 */
using System;
using System.Collections.Generic;
using IMMusician.IGames;
using U3dUtils;
using CSUtils;
using CSUtils.WeProtoCore;
using U3dCore;
using U3dComm;
using CSimpleJSON;
using U3dHotfix.IGames.GMusic2101;
using AudioExport;
using UnityEngine;
using U3dHotfix.IGames.GRhythm1014;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// 游戏初始化数据 - 节奏类
    /// </summary>
    [AWeProto(1014)]
    [Serializable]
    public class GRhythm1014_InitData : IGInitData
    {
        #region ---13038 服务器有些课程需要改 2025.11.25 ---

        /// <summary>
        /// 检查空数据 并 修复
        /// </summary>
        public void CheckNullDataFix()
        {
            // Works only when data_rhythmPlay exists; if it is null the object is left untouched,
            // including isShowPlayManageClickView. It changes values that are already set, so it
            // has to run after the data is filled in. A second call sends each already converted
            // URL string through URLToPath again.
            if (this.data_rhythmPlay != null)
            {
                // A null array and a zero-length array are both treated as missing, so code after
                // this can read indexes 0 and 1 without a length check.
                if (this.data_rhythmPlay.regionRecognizeMeasureArr == null || this.data_rhythmPlay.regionRecognizeMeasureArr.Length == 0)
                {
                    // The default holds exactly two entries: 0 first and int.MaxValue second.
                    this.data_rhythmPlay.regionRecognizeMeasureArr = new int[] { 0, int.MaxValue };
                }

                // Replaces whatever value the field held before, so this flag is always derived
                // here from the nested setting while the sub-object exists. For example,
                // is_click_screen_recognize = true gives isShowPlayManageClickView = false, and
                // false gives true.
                this.isShowPlayManageClickView = !this.data_rhythmPlay.is_click_screen_recognize;

                // Both low_speed URL arrays are rewritten in place through AliasFix. A null array
                // inside low_speed is skipped there, but low_speed itself is read without a null
                // check.
                AliasFix(this.data_rhythmPlay.low_speed.low_audio_url_arr);
                AliasFix(this.data_rhythmPlay.low_speed.up_audio_url_arr);
            }
        }

        /// <summary>
        /// Replaces each element of the given array with the result of CUrlPathUtil.URLToPath for
        /// that element. The array is changed in place and no new array is returned, so every
        /// holder of the same array reference sees the converted strings. A null array is ignored
        /// and an empty array loops zero times.
        /// </summary>
        internal static void AliasFix(string[] url_arr)
        {
            if (url_arr != null)
            {
                for (int i = 0; i < url_arr.Length; i++)
                {
                    // Each slot is written back into the same array, so the array keeps its length
                    // and order. For example, a three-element array comes out as three converted
                    // strings at the same indexes.
                    url_arr[i] = CUrlPathUtil.URLToPath(url_arr[i]);
                }
            }
        }

        #endregion

        #region --- protofield ---

        #region -- AField & WeField --

        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer's setter fails to convert a value.
        /// </summary>
        private const string _tag = "GRhythm1014_InitData";
        /// <summary>
        /// Built once by GetTitle4 and then shared by every instance of this class, because it is
        /// static.
        /// </summary>
        private static ATitle4 _title4;

        /// <summary>
        /// Each line pairs a static AField, which holds one field's index, name, labels and types
        /// for all instances, with a per-instance WeField that binds that AField to this object.
        /// Both stay null until GetWeFieldDic creates them; the AFields are created only once per
        /// process and the WeFields once per instance.
        /// </summary>
        private static AField _FieldInfo_interact_type; private WeField o__interact_type;
        private static AField _FieldInfo_name; private WeField o__name;
        private static AField _FieldInfo_tipsText_start; private WeField o__tipsText_start;
        private static AField _FieldInfo_tipsMp3Url_start; private WeField o__tipsMp3Url_start;
        private static AField _FieldInfo_isHasCountDown; private WeField o__isHasCountDown;
        private static AField _FieldInfo_tipsText_startTime; private WeField o__tipsText_startTime;
        private static AField _FieldInfo_tipsText_endTime; private WeField o__tipsText_endTime;
        private static AField _FieldInfo_tipsText; private WeField o__tipsText;
        private static AField _FieldInfo_tipsText_sub; private WeField o__tipsText_sub;
        private static AField _FieldInfo_helpVideo_url; private WeField o__helpVideo_url;
        private static AField _FieldInfo_indexProgressShowColor; private WeField o__indexProgressShowColor;
        private static AField _FieldInfo_getPastState; private WeField o__getPastState;
        private static AField _FieldInfo_is_reminder_replay; private WeField o__is_reminder_replay;
        private static AField _FieldInfo_local_fialCount; private WeField o__local_fialCount;
        private static AField _FieldInfo_module_final_audio_url; private WeField o__module_final_audio_url;
        private static AField _FieldInfo_is_customization; private WeField o__is_customization;
        private static AField _FieldInfo_full_ms; private WeField o__full_ms;
        private static AField _FieldInfo_score_id; private WeField o__score_id;
        private static AField _FieldInfo_score_lesson_id; private WeField o__score_lesson_id;
        private static AField _FieldInfo_score_name; private WeField o__score_name;
        private static AField _FieldInfo_mode; private WeField o__mode;
        private static AField _FieldInfo_bgt_ms_url; private WeField o__bgt_ms_url;
        private static AField _FieldInfo_ms_data; private WeField o__ms_data;
        private static AField _FieldInfo_bgt_mp3_url; private WeField o__bgt_mp3_url;
        private static AField _FieldInfo_bgt_video_url; private WeField o__bgt_video_url;
        private static AField _FieldInfo_musicScore_track; private WeField o__musicScore_track;
        private static AField _FieldInfo_musicScore_headNum; private WeField o__musicScore_headNum;
        private static AField _FieldInfo_musicScore_baseNoteWidth; private WeField o__musicScore_baseNoteWidth;
        private static AField _FieldInfo_error_wait_voice_arr; private WeField o__error_wait_voice_arr;
        private static AField _FieldInfo_forced_tips_voice_arr; private WeField o__forced_tips_voice_arr;
        /// <summary>
        /// data_rhythmPlay and data_singleToneWait are the only nested WeProto fields.
        /// GetSubWeProtoObjDic walks both of them, and GetNewFieldObj creates new objects for them
        /// instead of returning the current value.
        /// </summary>
        private static AField _FieldInfo_data_rhythmPlay; private WeField o__data_rhythmPlay;
        private static AField _FieldInfo_data_singleToneWait; private WeField o__data_singleToneWait;
        private static AField _FieldInfo_showChordType; private WeField o__showChordType;
        private static AField _FieldInfo_is_can_switch; private WeField o__is_can_switch;
        private static AField _FieldInfo_rule; private WeField o__rule;
        private static AField _FieldInfo_site_data; private WeField o__site_data;
        private static AField _FieldInfo_bgt_pdf_url; private WeField o__bgt_pdf_url;
        private static AField _FieldInfo_ms; private WeField o__ms;
        private static AField _FieldInfo_mute; private WeField o__mute;
        private static AField _FieldInfo_multiple_videos_data; private WeField o__multiple_videos_data;
        private static AField _FieldInfo_copo; private WeField o__copo;
        private static AField _FieldInfo_is_new_rhythm; private WeField o__is_new_rhythm;
        private static AField _FieldInfo_score_key; private WeField o__score_key;
        private static AField _FieldInfo_has_notation; private WeField o__has_notation;
        private static AField _FieldInfo_set_hand; private WeField o__set_hand;
        private static AField _FieldInfo_allow_change_hand; private WeField o__allow_change_hand;
        private static AField _FieldInfo_music_notation_mode; private WeField o__music_notation_mode;
        private static AField _FieldInfo_ms_config; private WeField o__ms_config;
        private static AField _FieldInfo_isAuditionPlay; private WeField o__isAuditionPlay;
        /// <summary>
        /// This field and id are the only two registered with EFieldWeType.Alias. CheckNullDataFix
        /// recomputes this flag from data_rhythmPlay, so a value set through the indexer can be
        /// overwritten later.
        /// </summary>
        private static AField _FieldInfo_isShowPlayManageClickView; private WeField o__isShowPlayManageClickView;
        private static AField _FieldInfo_id; private WeField o__id;
        private static AField _FieldInfo_is_hide; private WeField o__is_hide;
        private static AField _FieldInfo_relearn_index_arr; private WeField o__relearn_index_arr;
        private static AField _FieldInfo_is_skip; private WeField o__is_skip;
        private static AField _FieldInfo_one_chord_finish_data; private WeField o__one_chord_finish_data;
        private static AField _FieldInfo_skip_time; private WeField o__skip_time;
        private static AField _FieldInfo_show_notyet_button; private WeField o__show_notyet_button;

        #endregion

        #region -- Override --

        /// <summary>
        /// Both overrides return the static values below, so every instance reports the same type
        /// id and tag.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }
        /// <summary>
        /// The four numbers 1, 1, 1014, 1 are the same ones passed to ATitle4 in GetTitle4, and
        /// 1014 also appears in the AWeProto attribute on the class. If one of them changes, the
        /// others have to change with it.
        /// </summary>
        public readonly static CInt4 m__TypeId = CInt4.Get(1, 1, 1014, 1);
        /// <summary>
        /// Matches the namespace-qualified class name and the name string passed to ATitle4.
        /// </summary>
        public readonly static string m__TypeTag = "U3dHotfix.IGames.GRhythm1014_InitData";

        /// <summary>
        /// Returns a new, separate object of exactly this type, with the field initializers applied
        /// and nothing copied from this instance.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GRhythm1014_InitData();
        }

        #endregion

        #region -- ClearData & Init --

        /// <summary>
        /// Clearing goes through InitData, so a cleared object gets the same values as a manual
        /// InitData call, new empty arrays and sub-objects included. The shared AField defaults are
        /// also rewritten.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// 手动初始化数据
        /// </summary>
        public void InitData()
        {
            // These values do not all match the field initializers below. For example, bgt_ms_url
            // starts as null from its declaration but becomes "" here, and array fields become
            // zero-length arrays, not null. Notable non-zero defaults are indexProgressShowColor
            // "888888", musicScore_baseNoteWidth 48, has_notation 1, skip_time 3, is_can_switch
            // true and isShowPlayManageClickView true. New sub-objects replace data_rhythmPlay and
            // data_singleToneWait, so old references held elsewhere no longer point at this
            // object's data.
            interact_type = 0; name = ""; tipsText_start = ""; tipsMp3Url_start = ""; isHasCountDown = false; tipsText_startTime = 0; tipsText_endTime = 0; tipsText = ""; tipsText_sub = ""; helpVideo_url = ""; indexProgressShowColor = "888888"; getPastState = EGetPastState.e0_null; is_reminder_replay = false; local_fialCount = 0; module_final_audio_url = ""; is_customization = 0; full_ms = ""; score_id = ""; score_lesson_id = ""; score_name = ""; mode = EGRhythm1014_Mode.strokeRhythm; bgt_ms_url = ""; ms_data = ""; bgt_mp3_url = ""; bgt_video_url = ""; musicScore_track = (0); musicScore_headNum = (0); musicScore_baseNoteWidth = (48); error_wait_voice_arr = (new string[0]); forced_tips_voice_arr = (new string[0][]); data_rhythmPlay = new RhythmPlay_initData(); data_singleToneWait = new SingleToneWait_initData(); showChordType = EChordShowType.eShowFinger; is_can_switch = true; rule = ""; site_data = new int[0]; bgt_pdf_url = ""; ms = ""; mute = (0); multiple_videos_data = ""; copo = (0); is_new_rhythm = false; score_key = ""; has_notation = (1); set_hand = (0); allow_change_hand = (0); music_notation_mode = (0); ms_config = ""; isAuditionPlay = false; isShowPlayManageClickView = true; id = ""; is_hide = (0); relearn_index_arr = new int[0]; is_skip = false; one_chord_finish_data = ""; skip_time = 3; show_notyet_button = false;
            // Has to come before the next line, which writes into the static _FieldInfo_ objects.
            // On the first InitData in a process those objects do not exist until GetWeFieldDic
            // creates them, and the next line would then dereference null.
            GetWeFieldDic();
            // Stores the values just set as each AField's __defaultValue. Because the AFields are
            // static, the last instance to run InitData decides the stored defaults. For array and
            // sub-object fields, the stored default is a reference to that instance's own array or
            // object.
            _FieldInfo_interact_type.__defaultValue = interact_type; _FieldInfo_name.__defaultValue = name; _FieldInfo_tipsText_start.__defaultValue = tipsText_start; _FieldInfo_tipsMp3Url_start.__defaultValue = tipsMp3Url_start; _FieldInfo_isHasCountDown.__defaultValue = isHasCountDown; _FieldInfo_tipsText_startTime.__defaultValue = tipsText_startTime; _FieldInfo_tipsText_endTime.__defaultValue = tipsText_endTime; _FieldInfo_tipsText.__defaultValue = tipsText; _FieldInfo_tipsText_sub.__defaultValue = tipsText_sub; _FieldInfo_helpVideo_url.__defaultValue = helpVideo_url; _FieldInfo_indexProgressShowColor.__defaultValue = indexProgressShowColor; _FieldInfo_getPastState.__defaultValue = getPastState; _FieldInfo_is_reminder_replay.__defaultValue = is_reminder_replay; _FieldInfo_local_fialCount.__defaultValue = local_fialCount; _FieldInfo_module_final_audio_url.__defaultValue = module_final_audio_url; _FieldInfo_is_customization.__defaultValue = is_customization; _FieldInfo_full_ms.__defaultValue = full_ms; _FieldInfo_score_id.__defaultValue = score_id; _FieldInfo_score_lesson_id.__defaultValue = score_lesson_id; _FieldInfo_score_name.__defaultValue = score_name; _FieldInfo_mode.__defaultValue = mode; _FieldInfo_bgt_ms_url.__defaultValue = bgt_ms_url; _FieldInfo_ms_data.__defaultValue = ms_data; _FieldInfo_bgt_mp3_url.__defaultValue = bgt_mp3_url; _FieldInfo_bgt_video_url.__defaultValue = bgt_video_url; _FieldInfo_musicScore_track.__defaultValue = musicScore_track; _FieldInfo_musicScore_headNum.__defaultValue = musicScore_headNum; _FieldInfo_musicScore_baseNoteWidth.__defaultValue = musicScore_baseNoteWidth; _FieldInfo_error_wait_voice_arr.__defaultValue = error_wait_voice_arr; _FieldInfo_forced_tips_voice_arr.__defaultValue = forced_tips_voice_arr; _FieldInfo_data_rhythmPlay.__defaultValue = data_rhythmPlay; _FieldInfo_data_singleToneWait.__defaultValue = data_singleToneWait; _FieldInfo_showChordType.__defaultValue = showChordType; _FieldInfo_is_can_switch.__defaultValue = is_can_switch; _FieldInfo_rule.__defaultValue = rule; _FieldInfo_site_data.__defaultValue = site_data; _FieldInfo_bgt_pdf_url.__defaultValue = bgt_pdf_url; _FieldInfo_ms.__defaultValue = ms; _FieldInfo_mute.__defaultValue = mute; _FieldInfo_multiple_videos_data.__defaultValue = multiple_videos_data; _FieldInfo_copo.__defaultValue = copo; _FieldInfo_is_new_rhythm.__defaultValue = is_new_rhythm; _FieldInfo_score_key.__defaultValue = score_key; _FieldInfo_has_notation.__defaultValue = has_notation; _FieldInfo_set_hand.__defaultValue = set_hand; _FieldInfo_allow_change_hand.__defaultValue = allow_change_hand; _FieldInfo_music_notation_mode.__defaultValue = music_notation_mode; _FieldInfo_ms_config.__defaultValue = ms_config; _FieldInfo_isAuditionPlay.__defaultValue = isAuditionPlay; _FieldInfo_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView; _FieldInfo_id.__defaultValue = id; _FieldInfo_is_hide.__defaultValue = is_hide; _FieldInfo_relearn_index_arr.__defaultValue = relearn_index_arr; _FieldInfo_is_skip.__defaultValue = is_skip; _FieldInfo_one_chord_finish_data.__defaultValue = one_chord_finish_data; _FieldInfo_skip_time.__defaultValue = skip_time; _FieldInfo_show_notyet_button.__defaultValue = show_notyet_button;
        }

        #endregion

        #region -- sub proto object --

        /// <summary>
        /// Collects the nested WeProto objects of this record into one dictionary, giving each the
        /// value 1. It then asks each nested object to add its own nested objects to the same
        /// dictionary. If no dictionary is passed in, a new one is created; the dictionary returned
        /// is the one that was filled.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
            {
                // Created only for the outermost call; the recursive calls below pass this same
                // instance down, so results from all levels end up in one map.
                dic = new Dictionary<WeProto, int>();
            }

            // A null sub-object is skipped, together with everything below it. Writing through the
            // indexer, and not Add, means an object met twice is stored once and does not throw.
            if (this.data_rhythmPlay != null)
            {
                dic[this.data_rhythmPlay] = 1;
                // Recursion happens after the entry is added, so a parent always appears in the
                // map before its descendants are visited.
                this.data_rhythmPlay.GetSubWeProtoObjDic(dic);
            }

            if (this.data_singleToneWait != null)
            {
                // Same treatment as data_rhythmPlay. With both present and no deeper nesting, the
                // result holds two entries, each with value 1.
                dic[this.data_singleToneWait] = 1;
                this.data_singleToneWait.GetSubWeProtoObjDic(dic);
            }

            // Returns the same object that was passed in, or the new one, so callers can chain
            // calls or ignore the return value.
            return dic;
        }

        #endregion

        #region -- Pb Data 接口 --

        /// <summary>
        /// Lazily creates one static ATitle4 and returns the cached one on every later call, from
        /// any instance.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) { return _title4; }

            // The instance that makes the first call is passed as `this` and stays stored in the
            // cached title for the rest of the process.
            _title4 = new ATitle4(this, (byte)1, (byte)1, 1014, (byte)1, "U3dHotfix.IGames.GRhythm1014_InitData", null, null, "", (byte)1, EFileType.BinData);

            return _title4;
        }

        /// <summary>
        /// Builds the field table on first use and returns the index-keyed dictionary of WeFields;
        /// the name-keyed dictionary is filled at the same time. Later calls on the same instance
        /// return at once, so calling it many times is cheap and does not rebuild anything.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // The check uses only the index dictionary's count. Once it has any entries, nothing
            // below runs again for this instance.
            if (this.__fieldIndex_fieldDic.Count > 0) { return this.__fieldIndex_fieldDic; }

            #region -- init AField & WeField --

            // Only _FieldInfo_interact_type is tested, as a marker for the whole group. All
            // AFields are created together in this block, so either all are null or all exist.
            if (_FieldInfo_interact_type == null)
            {
                // The first argument of each AField is the field index. That same number must be
                // used as the key in __fieldIndex_fieldDic and as the case label in the indexer
                // and in GetNewFieldObj. For example, 52 is mode everywhere. Numbers not listed,
                // such as 14 or 16 to 19, belong to no field.
                _FieldInfo_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32);
                _FieldInfo_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String, EMatType.Audio);
                _FieldInfo_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                _FieldInfo_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String, EMatType.Color);
                // Enum fields declare EBaseType.Enum for their types; the indexer setter fills
                // them by converting the value to Int32 and then casting to the enum.
                _FieldInfo_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum);
                _FieldInfo_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                _FieldInfo_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32);
                _FieldInfo_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_mode = new AField(52, "mode", "游戏模式", "0=曲谱█1=单音等待█2=分解节奏", typeof(EGRhythm1014_Mode), EBaseType.Enum, typeof(EGRhythm1014_Mode), EBaseType.Enum, typeof(EGRhythm1014_Mode), EBaseType.Enum);
                // bgt_ms_url is the field here that carries EFieldWeType.Key and
                // EMatType.AliasPath.
                _FieldInfo_bgt_ms_url = new AField(53, "bgt_ms_url", "ms数据/bgt文件路径/ms文件(*.txt)路径", "支持bgt或者ms数据", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Key, EMatType.AliasPath);
                _FieldInfo_ms_data = new AField(54, "ms_data", "ms数据", "bgt_ms_url参数为空时需要传入当前ms文件", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_bgt_mp3_url = new AField(56, "bgt_mp3_url", "bgt要播放的音乐", "为空值时直接播放bgt音乐", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String, EMatType.Media);
                _FieldInfo_bgt_video_url = new AField(57, "bgt_video_url", "bgt要播放的视频", "为空值时直接播放bgt音乐", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String, EMatType.Media);
                _FieldInfo_musicScore_track = new AField(58, "musicScore_track", "绘制曲谱的轨道", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_musicScore_headNum = new AField(59, "musicScore_headNum", "曲谱开始位置添加的休止符小节个数", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_musicScore_baseNoteWidth = new AField(60, "musicScore_baseNoteWidth", "绘制曲谱beat宽度", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                // A one-dimensional string array: EBaseType.Array, with string as the element
                // type. GetNewFieldObj gives it a new array of length len1.
                _FieldInfo_error_wait_voice_arr = new AField(61, "error_wait_voice_arr", "弹错等待音频数组", "弹错等待音频数组index0=弹错音, index1=进调音器音", typeof(string[]), EBaseType.Array, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                // A jagged string array marked EBaseType.ArrayArray. The indexer copies it with
                // CArray.CopyNewArrArr, and GetNewFieldObj returns only the outer array, whose
                // inner arrays are still null.
                _FieldInfo_forced_tips_voice_arr = new AField(62, "forced_tips_voice_arr", "beat强提醒二维数组", "第一层对应beat，第二层0=弹之前，1=弹错/没弹，2=弹对", typeof(string[][]), EBaseType.ArrayArray, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                // Nested WeProto fields use EBaseType.WeProto for all three types. The indexer
                // assigns them by a direct cast, with no conversion.
                _FieldInfo_data_rhythmPlay = new AField(100, "data_rhythmPlay", "节奏跟弹", "", typeof(RhythmPlay_initData), EBaseType.WeProto, typeof(RhythmPlay_initData), EBaseType.WeProto, typeof(RhythmPlay_initData), EBaseType.WeProto, EFieldWeType.String);
                _FieldInfo_data_singleToneWait = new AField(101, "data_singleToneWait", "单音等待模式", "", typeof(SingleToneWait_initData), EBaseType.WeProto, typeof(SingleToneWait_initData), EBaseType.WeProto, typeof(SingleToneWait_initData), EBaseType.WeProto, EFieldWeType.String);
                _FieldInfo_showChordType = new AField(108, "showChordType", "和弦图显示类型", @"0=显示和弦图,显示指法█  1=显示和弦图,不显示指法█ 2=只显示弦图名", typeof(EChordShowType), EBaseType.Enum, typeof(EChordShowType), EBaseType.Enum, typeof(EChordShowType), EBaseType.Enum, EFieldWeType.String);
                _FieldInfo_is_can_switch = new AField(112, "is_can_switch", "六线谱和游戏普是否能切换", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                _FieldInfo_rule = new AField(113, "rule", "音频引导", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_site_data = new AField(114, "site_data", "定制曲谱-分段练习-分段开始及结束位置", "", typeof(int[]), EBaseType.Array, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_bgt_pdf_url = new AField(115, "bgt_pdf_url", "曲谱PDF下载链接", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_ms = new AField(120, "ms", "ms数据", "AI课程生成的ms, bgt_ms_url&&ms_data == null时为AI课程", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_mute = new AField(121, "mute", "视频静音", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_multiple_videos_data = new AField(122, "multiple_videos_data", "多视频拼接数据", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_copo = new AField(123, "copo", "品级", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_is_new_rhythm = new AField(124, "is_new_rhythm", "多视频拼接数据 - 是否走新流程 新流程不拼接数据 视频只有一个", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                _FieldInfo_score_key = new AField(125, "score_key", "key 调", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_has_notation = new AField(126, "has_notation", "是否隐藏简谱", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_set_hand = new AField(150, "set_hand", "指定弹哪个手", "0=不指定，1=左手，2=右手", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_allow_change_hand = new AField(151, "allow_change_hand", "是否允许切换手", "0=不允许，1=允许", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_music_notation_mode = new AField(152, "music_notation_mode", "钢琴-走谱模式", "0=走光标，1=走谱，2=弹一个走一个", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_ms_config = new AField(153, "ms_config", "钢琴-曲谱样式", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                _FieldInfo_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                // The two Alias-typed fields get numbers far above the others (3326 and 3330), as
                // do isAuditionPlay at 3300 and the block from 6000 to 6005.
                _FieldInfo_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.Alias);
                _FieldInfo_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.Alias);
                _FieldInfo_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.Array, typeof(int), EBaseType.Int32, typeof(Int32), EBaseType.Int32, EFieldWeType.String);
                _FieldInfo_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
                _FieldInfo_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.String);
                // skip_time is the only Single field. The setter converts it with
                // Convert.ToSingle, and its InitData default is 3.
                _FieldInfo_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.Single, typeof(float), EBaseType.Single, typeof(Single), EBaseType.Single, EFieldWeType.String);
                _FieldInfo_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.String);
            }

            // The per-instance WeFields are created once, again with the first one as the marker.
            // They are created after the static AFields above, because each WeField is built from
            // its AField.
            if (this.o__interact_type == null)
            {
                this.o__interact_type = new WeField(this, _FieldInfo_interact_type); this.o__name = new WeField(this, _FieldInfo_name); this.o__tipsText_start = new WeField(this, _FieldInfo_tipsText_start); this.o__tipsMp3Url_start = new WeField(this, _FieldInfo_tipsMp3Url_start); this.o__isHasCountDown = new WeField(this, _FieldInfo_isHasCountDown); this.o__tipsText_startTime = new WeField(this, _FieldInfo_tipsText_startTime); this.o__tipsText_endTime = new WeField(this, _FieldInfo_tipsText_endTime); this.o__tipsText = new WeField(this, _FieldInfo_tipsText); this.o__tipsText_sub = new WeField(this, _FieldInfo_tipsText_sub); this.o__helpVideo_url = new WeField(this, _FieldInfo_helpVideo_url); this.o__indexProgressShowColor = new WeField(this, _FieldInfo_indexProgressShowColor); this.o__getPastState = new WeField(this, _FieldInfo_getPastState); this.o__is_reminder_replay = new WeField(this, _FieldInfo_is_reminder_replay); this.o__local_fialCount = new WeField(this, _FieldInfo_local_fialCount); this.o__module_final_audio_url = new WeField(this, _FieldInfo_module_final_audio_url); this.o__is_customization = new WeField(this, _FieldInfo_is_customization); this.o__full_ms = new WeField(this, _FieldInfo_full_ms); this.o__score_id = new WeField(this, _FieldInfo_score_id); this.o__score_lesson_id = new WeField(this, _FieldInfo_score_lesson_id); this.o__score_name = new WeField(this, _FieldInfo_score_name); this.o__mode = new WeField(this, _FieldInfo_mode); this.o__bgt_ms_url = new WeField(this, _FieldInfo_bgt_ms_url); this.o__ms_data = new WeField(this, _FieldInfo_ms_data); this.o__bgt_mp3_url = new WeField(this, _FieldInfo_bgt_mp3_url); this.o__bgt_video_url = new WeField(this, _FieldInfo_bgt_video_url); this.o__musicScore_track = new WeField(this, _FieldInfo_musicScore_track); this.o__musicScore_headNum = new WeField(this, _FieldInfo_musicScore_headNum); this.o__musicScore_baseNoteWidth = new WeField(this, _FieldInfo_musicScore_baseNoteWidth); this.o__error_wait_voice_arr = new WeField(this, _FieldInfo_error_wait_voice_arr); this.o__forced_tips_voice_arr = new WeField(this, _FieldInfo_forced_tips_voice_arr); this.o__data_rhythmPlay = new WeField(this, _FieldInfo_data_rhythmPlay); this.o__data_singleToneWait = new WeField(this, _FieldInfo_data_singleToneWait); this.o__showChordType = new WeField(this, _FieldInfo_showChordType); this.o__is_can_switch = new WeField(this, _FieldInfo_is_can_switch); this.o__rule = new WeField(this, _FieldInfo_rule); this.o__site_data = new WeField(this, _FieldInfo_site_data); this.o__bgt_pdf_url = new WeField(this, _FieldInfo_bgt_pdf_url); this.o__ms = new WeField(this, _FieldInfo_ms); this.o__mute = new WeField(this, _FieldInfo_mute); this.o__multiple_videos_data = new WeField(this, _FieldInfo_multiple_videos_data); this.o__copo = new WeField(this, _FieldInfo_copo); this.o__is_new_rhythm = new WeField(this, _FieldInfo_is_new_rhythm); this.o__score_key = new WeField(this, _FieldInfo_score_key); this.o__has_notation = new WeField(this, _FieldInfo_has_notation); this.o__set_hand = new WeField(this, _FieldInfo_set_hand); this.o__allow_change_hand = new WeField(this, _FieldInfo_allow_change_hand); this.o__music_notation_mode = new WeField(this, _FieldInfo_music_notation_mode); this.o__ms_config = new WeField(this, _FieldInfo_ms_config); this.o__isAuditionPlay = new WeField(this, _FieldInfo_isAuditionPlay); this.o__isShowPlayManageClickView = new WeField(this, _FieldInfo_isShowPlayManageClickView); this.o__id = new WeField(this, _FieldInfo_id); this.o__is_hide = new WeField(this, _FieldInfo_is_hide); this.o__relearn_index_arr = new WeField(this, _FieldInfo_relearn_index_arr); this.o__is_skip = new WeField(this, _FieldInfo_is_skip); this.o__one_chord_finish_data = new WeField(this, _FieldInfo_one_chord_finish_data); this.o__skip_time = new WeField(this, _FieldInfo_skip_time); this.o__show_notyet_button = new WeField(this, _FieldInfo_show_notyet_button);
            }

            // Keys are the field indexes from the AField constructors above. A key missing here
            // makes the field invisible to index lookups, including the field name in the setter's
            // error log.
            this.__fieldIndex_fieldDic[10] = this.o__interact_type; this.__fieldIndex_fieldDic[11] = this.o__name; this.__fieldIndex_fieldDic[12] = this.o__tipsText_start; this.__fieldIndex_fieldDic[13] = this.o__tipsMp3Url_start; this.__fieldIndex_fieldDic[15] = this.o__isHasCountDown; this.__fieldIndex_fieldDic[20] = this.o__tipsText_startTime; this.__fieldIndex_fieldDic[22] = this.o__tipsText_endTime; this.__fieldIndex_fieldDic[23] = this.o__tipsText; this.__fieldIndex_fieldDic[24] = this.o__tipsText_sub; this.__fieldIndex_fieldDic[26] = this.o__helpVideo_url; this.__fieldIndex_fieldDic[30] = this.o__indexProgressShowColor; this.__fieldIndex_fieldDic[32] = this.o__getPastState; this.__fieldIndex_fieldDic[33] = this.o__is_reminder_replay; this.__fieldIndex_fieldDic[35] = this.o__local_fialCount; this.__fieldIndex_fieldDic[37] = this.o__module_final_audio_url; this.__fieldIndex_fieldDic[38] = this.o__is_customization; this.__fieldIndex_fieldDic[39] = this.o__full_ms; this.__fieldIndex_fieldDic[40] = this.o__score_id; this.__fieldIndex_fieldDic[41] = this.o__score_lesson_id; this.__fieldIndex_fieldDic[42] = this.o__score_name; this.__fieldIndex_fieldDic[52] = this.o__mode; this.__fieldIndex_fieldDic[53] = this.o__bgt_ms_url; this.__fieldIndex_fieldDic[54] = this.o__ms_data; this.__fieldIndex_fieldDic[56] = this.o__bgt_mp3_url; this.__fieldIndex_fieldDic[57] = this.o__bgt_video_url; this.__fieldIndex_fieldDic[58] = this.o__musicScore_track; this.__fieldIndex_fieldDic[59] = this.o__musicScore_headNum; this.__fieldIndex_fieldDic[60] = this.o__musicScore_baseNoteWidth; this.__fieldIndex_fieldDic[61] = this.o__error_wait_voice_arr; this.__fieldIndex_fieldDic[62] = this.o__forced_tips_voice_arr; this.__fieldIndex_fieldDic[100] = this.o__data_rhythmPlay; this.__fieldIndex_fieldDic[101] = this.o__data_singleToneWait; this.__fieldIndex_fieldDic[108] = this.o__showChordType; this.__fieldIndex_fieldDic[112] = this.o__is_can_switch; this.__fieldIndex_fieldDic[113] = this.o__rule; this.__fieldIndex_fieldDic[114] = this.o__site_data; this.__fieldIndex_fieldDic[115] = this.o__bgt_pdf_url; this.__fieldIndex_fieldDic[120] = this.o__ms; this.__fieldIndex_fieldDic[121] = this.o__mute; this.__fieldIndex_fieldDic[122] = this.o__multiple_videos_data; this.__fieldIndex_fieldDic[123] = this.o__copo; this.__fieldIndex_fieldDic[124] = this.o__is_new_rhythm; this.__fieldIndex_fieldDic[125] = this.o__score_key; this.__fieldIndex_fieldDic[126] = this.o__has_notation; this.__fieldIndex_fieldDic[150] = this.o__set_hand; this.__fieldIndex_fieldDic[151] = this.o__allow_change_hand; this.__fieldIndex_fieldDic[152] = this.o__music_notation_mode; this.__fieldIndex_fieldDic[153] = this.o__ms_config; this.__fieldIndex_fieldDic[3300] = this.o__isAuditionPlay; this.__fieldIndex_fieldDic[3326] = this.o__isShowPlayManageClickView; this.__fieldIndex_fieldDic[3330] = this.o__id; this.__fieldIndex_fieldDic[6000] = this.o__is_hide; this.__fieldIndex_fieldDic[6001] = this.o__relearn_index_arr; this.__fieldIndex_fieldDic[6002] = this.o__is_skip; this.__fieldIndex_fieldDic[6003] = this.o__one_chord_finish_data; this.__fieldIndex_fieldDic[6004] = this.o__skip_time; this.__fieldIndex_fieldDic[6005] = this.o__show_notyet_button;

            // Keys are the exact name strings passed to the AFields, so a lookup by name fails if
            // a field is renamed in only one place.
            this.__fieldName_fieldDic["interact_type"] = this.o__interact_type; this.__fieldName_fieldDic["name"] = this.o__name; this.__fieldName_fieldDic["tipsText_start"] = this.o__tipsText_start; this.__fieldName_fieldDic["tipsMp3Url_start"] = this.o__tipsMp3Url_start; this.__fieldName_fieldDic["isHasCountDown"] = this.o__isHasCountDown; this.__fieldName_fieldDic["tipsText_startTime"] = this.o__tipsText_startTime; this.__fieldName_fieldDic["tipsText_endTime"] = this.o__tipsText_endTime; this.__fieldName_fieldDic["tipsText"] = this.o__tipsText; this.__fieldName_fieldDic["tipsText_sub"] = this.o__tipsText_sub; this.__fieldName_fieldDic["helpVideo_url"] = this.o__helpVideo_url; this.__fieldName_fieldDic["indexProgressShowColor"] = this.o__indexProgressShowColor; this.__fieldName_fieldDic["getPastState"] = this.o__getPastState; this.__fieldName_fieldDic["is_reminder_replay"] = this.o__is_reminder_replay; this.__fieldName_fieldDic["local_fialCount"] = this.o__local_fialCount; this.__fieldName_fieldDic["module_final_audio_url"] = this.o__module_final_audio_url; this.__fieldName_fieldDic["is_customization"] = this.o__is_customization; this.__fieldName_fieldDic["full_ms"] = this.o__full_ms; this.__fieldName_fieldDic["score_id"] = this.o__score_id; this.__fieldName_fieldDic["score_lesson_id"] = this.o__score_lesson_id; this.__fieldName_fieldDic["score_name"] = this.o__score_name; this.__fieldName_fieldDic["mode"] = this.o__mode; this.__fieldName_fieldDic["bgt_ms_url"] = this.o__bgt_ms_url; this.__fieldName_fieldDic["ms_data"] = this.o__ms_data; this.__fieldName_fieldDic["bgt_mp3_url"] = this.o__bgt_mp3_url; this.__fieldName_fieldDic["bgt_video_url"] = this.o__bgt_video_url; this.__fieldName_fieldDic["musicScore_track"] = this.o__musicScore_track; this.__fieldName_fieldDic["musicScore_headNum"] = this.o__musicScore_headNum; this.__fieldName_fieldDic["musicScore_baseNoteWidth"] = this.o__musicScore_baseNoteWidth; this.__fieldName_fieldDic["error_wait_voice_arr"] = this.o__error_wait_voice_arr; this.__fieldName_fieldDic["forced_tips_voice_arr"] = this.o__forced_tips_voice_arr; this.__fieldName_fieldDic["data_rhythmPlay"] = this.o__data_rhythmPlay; this.__fieldName_fieldDic["data_singleToneWait"] = this.o__data_singleToneWait; this.__fieldName_fieldDic["showChordType"] = this.o__showChordType; this.__fieldName_fieldDic["is_can_switch"] = this.o__is_can_switch; this.__fieldName_fieldDic["rule"] = this.o__rule; this.__fieldName_fieldDic["site_data"] = this.o__site_data; this.__fieldName_fieldDic["bgt_pdf_url"] = this.o__bgt_pdf_url; this.__fieldName_fieldDic["ms"] = this.o__ms; this.__fieldName_fieldDic["mute"] = this.o__mute; this.__fieldName_fieldDic["multiple_videos_data"] = this.o__multiple_videos_data; this.__fieldName_fieldDic["copo"] = this.o__copo; this.__fieldName_fieldDic["is_new_rhythm"] = this.o__is_new_rhythm; this.__fieldName_fieldDic["score_key"] = this.o__score_key; this.__fieldName_fieldDic["has_notation"] = this.o__has_notation; this.__fieldName_fieldDic["set_hand"] = this.o__set_hand; this.__fieldName_fieldDic["allow_change_hand"] = this.o__allow_change_hand; this.__fieldName_fieldDic["music_notation_mode"] = this.o__music_notation_mode; this.__fieldName_fieldDic["ms_config"] = this.o__ms_config; this.__fieldName_fieldDic["isAuditionPlay"] = this.o__isAuditionPlay; this.__fieldName_fieldDic["isShowPlayManageClickView"] = this.o__isShowPlayManageClickView; this.__fieldName_fieldDic["id"] = this.o__id; this.__fieldName_fieldDic["is_hide"] = this.o__is_hide; this.__fieldName_fieldDic["relearn_index_arr"] = this.o__relearn_index_arr; this.__fieldName_fieldDic["is_skip"] = this.o__is_skip; this.__fieldName_fieldDic["one_chord_finish_data"] = this.o__one_chord_finish_data; this.__fieldName_fieldDic["skip_time"] = this.o__skip_time; this.__fieldName_fieldDic["show_notyet_button"] = this.o__show_notyet_button;

            #endregion

            // Only the index dictionary is returned; the name dictionary is reached through the
            // inherited __fieldName_fieldDic.
            return this.__fieldIndex_fieldDic;
        }

        #region -- ShowData & GetNewFieldObj & this[index]操作属性值 --

        /// <summary>
        /// Attaches an ATableShow to every static AField, once per process. It calls GetWeFieldDic
        /// first so the AFields exist before they are written to.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            // Tested on the first AField only; all ATableShow objects are created together in the
            // block below.
            if (_FieldInfo_interact_type.tableShow == null)
            {
                _FieldInfo_interact_type.tableShow = new ATableShow(_FieldInfo_interact_type); _FieldInfo_name.tableShow = new ATableShow(_FieldInfo_name); _FieldInfo_tipsText_start.tableShow = new ATableShow(_FieldInfo_tipsText_start); _FieldInfo_tipsMp3Url_start.tableShow = new ATableShow(_FieldInfo_tipsMp3Url_start); _FieldInfo_isHasCountDown.tableShow = new ATableShow(_FieldInfo_isHasCountDown); _FieldInfo_tipsText_startTime.tableShow = new ATableShow(_FieldInfo_tipsText_startTime); _FieldInfo_tipsText_endTime.tableShow = new ATableShow(_FieldInfo_tipsText_endTime); _FieldInfo_tipsText.tableShow = new ATableShow(_FieldInfo_tipsText); _FieldInfo_tipsText_sub.tableShow = new ATableShow(_FieldInfo_tipsText_sub); _FieldInfo_helpVideo_url.tableShow = new ATableShow(_FieldInfo_helpVideo_url); _FieldInfo_indexProgressShowColor.tableShow = new ATableShow(_FieldInfo_indexProgressShowColor); _FieldInfo_getPastState.tableShow = new ATableShow(_FieldInfo_getPastState); _FieldInfo_is_reminder_replay.tableShow = new ATableShow(_FieldInfo_is_reminder_replay); _FieldInfo_local_fialCount.tableShow = new ATableShow(_FieldInfo_local_fialCount); _FieldInfo_module_final_audio_url.tableShow = new ATableShow(_FieldInfo_module_final_audio_url); _FieldInfo_is_customization.tableShow = new ATableShow(_FieldInfo_is_customization); _FieldInfo_full_ms.tableShow = new ATableShow(_FieldInfo_full_ms); _FieldInfo_score_id.tableShow = new ATableShow(_FieldInfo_score_id); _FieldInfo_score_lesson_id.tableShow = new ATableShow(_FieldInfo_score_lesson_id); _FieldInfo_score_name.tableShow = new ATableShow(_FieldInfo_score_name); _FieldInfo_mode.tableShow = new ATableShow(_FieldInfo_mode); _FieldInfo_bgt_ms_url.tableShow = new ATableShow(_FieldInfo_bgt_ms_url); _FieldInfo_ms_data.tableShow = new ATableShow(_FieldInfo_ms_data); _FieldInfo_bgt_mp3_url.tableShow = new ATableShow(_FieldInfo_bgt_mp3_url); _FieldInfo_bgt_video_url.tableShow = new ATableShow(_FieldInfo_bgt_video_url); _FieldInfo_musicScore_track.tableShow = new ATableShow(_FieldInfo_musicScore_track); _FieldInfo_musicScore_headNum.tableShow = new ATableShow(_FieldInfo_musicScore_headNum); _FieldInfo_musicScore_baseNoteWidth.tableShow = new ATableShow(_FieldInfo_musicScore_baseNoteWidth); _FieldInfo_error_wait_voice_arr.tableShow = new ATableShow(_FieldInfo_error_wait_voice_arr); _FieldInfo_forced_tips_voice_arr.tableShow = new ATableShow(_FieldInfo_forced_tips_voice_arr); _FieldInfo_data_rhythmPlay.tableShow = new ATableShow(_FieldInfo_data_rhythmPlay); _FieldInfo_data_singleToneWait.tableShow = new ATableShow(_FieldInfo_data_singleToneWait); _FieldInfo_showChordType.tableShow = new ATableShow(_FieldInfo_showChordType); _FieldInfo_is_can_switch.tableShow = new ATableShow(_FieldInfo_is_can_switch); _FieldInfo_rule.tableShow = new ATableShow(_FieldInfo_rule); _FieldInfo_site_data.tableShow = new ATableShow(_FieldInfo_site_data); _FieldInfo_bgt_pdf_url.tableShow = new ATableShow(_FieldInfo_bgt_pdf_url); _FieldInfo_ms.tableShow = new ATableShow(_FieldInfo_ms); _FieldInfo_mute.tableShow = new ATableShow(_FieldInfo_mute); _FieldInfo_multiple_videos_data.tableShow = new ATableShow(_FieldInfo_multiple_videos_data); _FieldInfo_copo.tableShow = new ATableShow(_FieldInfo_copo); _FieldInfo_is_new_rhythm.tableShow = new ATableShow(_FieldInfo_is_new_rhythm); _FieldInfo_score_key.tableShow = new ATableShow(_FieldInfo_score_key); _FieldInfo_has_notation.tableShow = new ATableShow(_FieldInfo_has_notation); _FieldInfo_set_hand.tableShow = new ATableShow(_FieldInfo_set_hand); _FieldInfo_allow_change_hand.tableShow = new ATableShow(_FieldInfo_allow_change_hand); _FieldInfo_music_notation_mode.tableShow = new ATableShow(_FieldInfo_music_notation_mode); _FieldInfo_ms_config.tableShow = new ATableShow(_FieldInfo_ms_config); _FieldInfo_isAuditionPlay.tableShow = new ATableShow(_FieldInfo_isAuditionPlay); _FieldInfo_isShowPlayManageClickView.tableShow = new ATableShow(_FieldInfo_isShowPlayManageClickView); _FieldInfo_id.tableShow = new ATableShow(_FieldInfo_id); _FieldInfo_is_hide.tableShow = new ATableShow(_FieldInfo_is_hide); _FieldInfo_relearn_index_arr.tableShow = new ATableShow(_FieldInfo_relearn_index_arr); _FieldInfo_is_skip.tableShow = new ATableShow(_FieldInfo_is_skip); _FieldInfo_one_chord_finish_data.tableShow = new ATableShow(_FieldInfo_one_chord_finish_data); _FieldInfo_skip_time.tableShow = new ATableShow(_FieldInfo_skip_time); _FieldInfo_show_notyet_button.tableShow = new ATableShow(_FieldInfo_show_notyet_button);
            }
        } // GetTableShowData() End

        /// <summary>
        /// Reads or writes one field by its numeric index. The case labels must match the indexes
        /// registered in GetWeFieldDic.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                // Value-type fields come back boxed. Arrays and sub-objects come back as the live
                // references, so a caller that changes them changes this object.
                switch (fieldIndex)
                {
                    case 10: return this.interact_type; case 11: return this.name; case 12: return this.tipsText_start; case 13: return this.tipsMp3Url_start; case 15: return this.isHasCountDown; case 20: return this.tipsText_startTime; case 22: return this.tipsText_endTime; case 23: return this.tipsText; case 24: return this.tipsText_sub; case 26: return this.helpVideo_url; case 30: return this.indexProgressShowColor; case 32: return this.getPastState; case 33: return this.is_reminder_replay; case 35: return this.local_fialCount; case 37: return this.module_final_audio_url; case 38: return this.is_customization; case 39: return this.full_ms; case 40: return this.score_id; case 41: return this.score_lesson_id; case 42: return this.score_name; case 52: return this.mode; case 53: return this.bgt_ms_url; case 54: return this.ms_data; case 56: return this.bgt_mp3_url; case 57: return this.bgt_video_url; case 58: return this.musicScore_track; case 59: return this.musicScore_headNum; case 60: return this.musicScore_baseNoteWidth; case 61: return this.error_wait_voice_arr; case 62: return this.forced_tips_voice_arr; case 100: return this.data_rhythmPlay; case 101: return this.data_singleToneWait; case 108: return this.showChordType; case 112: return this.is_can_switch; case 113: return this.rule; case 114: return this.site_data; case 115: return this.bgt_pdf_url; case 120: return this.ms; case 121: return this.mute; case 122: return this.multiple_videos_data; case 123: return this.copo; case 124: return this.is_new_rhythm; case 125: return this.score_key; case 126: return this.has_notation; case 150: return this.set_hand; case 151: return this.allow_change_hand; case 152: return this.music_notation_mode; case 153: return this.ms_config; case 3300: return this.isAuditionPlay; case 3326: return this.isShowPlayManageClickView; case 3330: return this.id; case 6000: return this.is_hide; case 6001: return this.relearn_index_arr; case 6002: return this.is_skip; case 6003: return this.one_chord_finish_data; case 6004: return this.skip_time; case 6005: return this.show_notyet_button;
                }
                // An index that no case matches gives a boxed int 0, not null and not an
                // exception, so callers cannot tell a missing field from a real zero by the value
                // alone.
                return 0;
            }
            // Each case converts the incoming object to the field's type. Enums go through
            // Convert.ToInt32 and a cast, arrays are copied with CArray helpers, and sub-objects
            // are cast directly. An unknown index changes nothing.
            set
            {
                try
                {
                    // If a conversion throws, the field keeps its previous value and the exception
                    // is logged, not rethrown. For example, setting index 60 to "abc" leaves
                    // musicScore_baseNoteWidth unchanged, while setting it to "64" stores 64.
                    switch (fieldIndex)
                    {
                        case 10: this.interact_type = Convert.ToInt32(value); break; case 11: this.name = Convert.ToString(value); break; case 12: this.tipsText_start = Convert.ToString(value); break; case 13: this.tipsMp3Url_start = Convert.ToString(value); break; case 15: this.isHasCountDown = Convert.ToBoolean(value); break; case 20: this.tipsText_startTime = Convert.ToInt32(value); break; case 22: this.tipsText_endTime = Convert.ToInt32(value); break; case 23: this.tipsText = Convert.ToString(value); break; case 24: this.tipsText_sub = Convert.ToString(value); break; case 26: this.helpVideo_url = Convert.ToString(value); break; case 30: this.indexProgressShowColor = Convert.ToString(value); break; case 32: this.getPastState = (EGetPastState)Convert.ToInt32(value); break; case 33: this.is_reminder_replay = Convert.ToBoolean(value); break; case 35: this.local_fialCount = Convert.ToInt32(value); break; case 37: this.module_final_audio_url = Convert.ToString(value); break; case 38: this.is_customization = Convert.ToInt32(value); break; case 39: this.full_ms = Convert.ToString(value); break; case 40: this.score_id = Convert.ToString(value); break; case 41: this.score_lesson_id = Convert.ToString(value); break; case 42: this.score_name = Convert.ToString(value); break; case 52: this.mode = (EGRhythm1014_Mode)Convert.ToInt32(value); break; case 53: this.bgt_ms_url = Convert.ToString(value); break; case 54: this.ms_data = Convert.ToString(value); break; case 56: this.bgt_mp3_url = Convert.ToString(value); break; case 57: this.bgt_video_url = Convert.ToString(value); break; case 58: this.musicScore_track = Convert.ToInt32(value); break; case 59: this.musicScore_headNum = Convert.ToInt32(value); break; case 60: this.musicScore_baseNoteWidth = Convert.ToInt32(value); break; case 61: this.error_wait_voice_arr = CArray.CopyNewArr<string>(value); break; case 62: this.forced_tips_voice_arr = CArray.CopyNewArrArr<string>(value); break; case 100: this.data_rhythmPlay = (RhythmPlay_initData)value; break; case 101: this.data_singleToneWait = (SingleToneWait_initData)value; break; case 108: this.showChordType = (EChordShowType)Convert.ToInt32(value); break; case 112: this.is_can_switch = Convert.ToBoolean(value); break; case 113: this.rule = Convert.ToString(value); break; case 114: this.site_data = CArray.CopyNewArr<int>(value); break; case 115: this.bgt_pdf_url = Convert.ToString(value); break; case 120: this.ms = Convert.ToString(value); break; case 121: this.mute = Convert.ToInt32(value); break; case 122: this.multiple_videos_data = Convert.ToString(value); break; case 123: this.copo = Convert.ToInt32(value); break; case 124: this.is_new_rhythm = Convert.ToBoolean(value); break; case 125: this.score_key = Convert.ToString(value); break; case 126: this.has_notation = Convert.ToInt32(value); break; case 150: this.set_hand = Convert.ToInt32(value); break; case 151: this.allow_change_hand = Convert.ToInt32(value); break; case 152: this.music_notation_mode = Convert.ToInt32(value); break; case 153: this.ms_config = Convert.ToString(value); break; case 3300: this.isAuditionPlay = Convert.ToBoolean(value); break; case 3326: this.isShowPlayManageClickView = Convert.ToBoolean(value); break; case 3330: this.id = Convert.ToString(value); break; case 6000: this.is_hide = Convert.ToInt32(value); break; case 6001: this.relearn_index_arr = CArray.CopyNewArr<int>(value); break; case 6002: this.is_skip = Convert.ToBoolean(value); break; case 6003: this.one_chord_finish_data = Convert.ToString(value); break; case 6004: this.skip_time = Convert.ToSingle(value); break; case 6005: this.show_notyet_button = Convert.ToBoolean(value); break;
                    }
                }
                catch (Exception ex)
                {
                    // Captured with file information (true) so the log entry shows where the
                    // failing assignment came from.
                    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    // Uses the registered WeField for a readable description if GetWeFieldDic has
                    // already filled the dictionary. Otherwise, for example before that call or
                    // for an unknown index, only the raw index is logged.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) { WeField _f = __fieldIndex_fieldDic[fieldIndex]; CLog.Ex(_tag, $"设置数据错误......field={_f}.....value={value}", ex, stackTrace); }
                    else { CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, stackTrace); }
                }
            }
        }

        /// <summary>
        /// For array and nested-WeProto fields, returns a new empty object for a caller to fill.
        /// Arrays get length len1; len2 is not read in this override. For every other field,
        /// returns the current value, boxed.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                // Cases 61, 114 and 6001 return new arrays of length len1, and case 62 returns an
                // outer array of len1 whose inner arrays are still null. Cases 100 and 101 return
                // new sub-objects. For example, index 114 with len1 = 2 gives a new int[2] holding
                // 0 and 0, and this object's site_data is not changed.
                case 10: return this.interact_type; case 11: return this.name; case 12: return this.tipsText_start; case 13: return this.tipsMp3Url_start; case 15: return this.isHasCountDown; case 20: return this.tipsText_startTime; case 22: return this.tipsText_endTime; case 23: return this.tipsText; case 24: return this.tipsText_sub; case 26: return this.helpVideo_url; case 30: return this.indexProgressShowColor; case 32: return this.getPastState; case 33: return this.is_reminder_replay; case 35: return this.local_fialCount; case 37: return this.module_final_audio_url; case 38: return this.is_customization; case 39: return this.full_ms; case 40: return this.score_id; case 41: return this.score_lesson_id; case 42: return this.score_name; case 52: return this.mode; case 53: return this.bgt_ms_url; case 54: return this.ms_data; case 56: return this.bgt_mp3_url; case 57: return this.bgt_video_url; case 58: return this.musicScore_track; case 59: return this.musicScore_headNum; case 60: return this.musicScore_baseNoteWidth; case 61: return new string[len1]; case 62: return new string[len1][]; case 100: return new RhythmPlay_initData(); case 101: return new SingleToneWait_initData(); case 108: return this.showChordType; case 112: return this.is_can_switch; case 113: return this.rule; case 114: return new int[len1]; case 115: return this.bgt_pdf_url; case 120: return this.ms; case 121: return this.mute; case 122: return this.multiple_videos_data; case 123: return this.copo; case 124: return this.is_new_rhythm; case 125: return this.score_key; case 126: return this.has_notation; case 150: return this.set_hand; case 151: return this.allow_change_hand; case 152: return this.music_notation_mode; case 153: return this.ms_config; case 3300: return this.isAuditionPlay; case 3326: return this.isShowPlayManageClickView; case 3330: return this.id; case 6000: return this.is_hide; case 6001: return new int[len1]; case 6002: return this.is_skip; case 6003: return this.one_chord_finish_data; case 6004: return this.skip_time; case 6005: return this.show_notyet_button;
            }
            // Unknown indexes give a boxed 0, the same as in the indexer's getter.
            return 0;
        }

        #endregion

        #endregion

        #endregion

        #region -- 额外数据属性 --

        // --- AField & WeField ---

        /// <summary>
        /// 游戏模式
        /// </summary>
        [AField(52, "游戏模式", "0=曲谱█1=单音等待█2=分解节奏", 10, eFieldWeType = EFieldWeType.Key)]
        public EGRhythm1014_Mode mode = EGRhythm1014_Mode.strokeRhythm;

        /// <summary>
        /// ms数据/bgt文件路径/ms文件(*.txt)路径
        /// </summary>
        [AField(53, "ms数据/bgt文件路径/ms文件(*.txt)路径", "支持bgt或者ms数据", 10, eFieldWeType = EFieldWeType.Key, eMatType = EMatType.AliasPath)]
        public string bgt_ms_url;

        /// <summary>
        /// ms数据
        /// </summary>
        [AField(54, "ms数据", "bgt_ms_url参数为空时需要传入当前ms文件", 10)]
        public string ms_data;

        /// <summary>
        /// bgt要播放的音乐
        /// </summary>
        [AField(56, "bgt要播放的音乐", "为空值时直接播放bgt音乐", 10, eMatType = EMatType.Media)]
        public string bgt_mp3_url;

        /// <summary>
        /// bgt要播放的视频
        /// </summary>
        [AField(57, "bgt要播放的视频", "为空值时直接播放bgt音乐", 10, eMatType = EMatType.Media)]
        public string bgt_video_url;

        /// <summary>
        /// 绘制曲谱的轨道
        /// </summary>
        [AField(58, "绘制曲谱的轨道", "", 10)]
        public int musicScore_track = 0;

        /// <summary>
        /// 曲谱开始位置添加的休止符小节个数
        /// </summary>
        [AField(59, "曲谱开始位置添加的休止符小节个数", "", 10)]
        public int musicScore_headNum = 0;

        /// <summary>
        /// 绘制曲谱beat宽度
        /// </summary>
        [AField(60, "绘制曲谱beat宽度", "", 10)]
        public int musicScore_baseNoteWidth = 48;

        /// <summary>
        /// 弹错等待音频数组
        /// </summary>
        [AField(61, "弹错等待音频数组", "弹错等待音频数组index0=弹错音, index1=进调音器音", 10, eFieldWeType = EFieldWeType.String)]
        public string[] error_wait_voice_arr;

        /// <summary>
        /// beat强提醒二维数组
        /// </summary>
        [AField(62, "beat强提醒二维数组", "第一层对应beat，第二层0=弹之前，1=弹错/没弹，2=弹对", 10, eFieldWeType = EFieldWeType.String)]
        public string[][] forced_tips_voice_arr;

        /// <summary>
        /// 节奏跟弹
        /// </summary>
        [AField(100, "节奏跟弹", "", 10)]
        public RhythmPlay_initData data_rhythmPlay = new RhythmPlay_initData();

        /// <summary>
        /// 单音等待模式
        /// </summary>
        [AField(101, "单音等待模式", "", 10)]
        public SingleToneWait_initData data_singleToneWait = new SingleToneWait_initData();

        /// <summary>
        /// 和弦图显示类型
        /// </summary>
        [AField(108, "和弦图显示类型", "0=显示和弦图,显示指法█  1=显示和弦图,不显示指法█ 2=只显示弦图名", 10)]
        public EChordShowType showChordType = EChordShowType.eShowFinger;

        /// <summary>
        /// 六线谱和游戏普是否能切换
        /// </summary>
        [AField(112, "六线谱和游戏普是否能切换", "", 10)]
        public bool is_can_switch = true;

        /// <summary>
        /// 音频引导
        /// </summary>
        [AField(113, "音频引导", "", 10)]
        public string rule;

        /// <summary>
        /// 定制曲谱-分段练习-分段开始及结束位置
        /// </summary>
        [AField(114, "定制曲谱-分段练习-分段开始及结束位置", "", 10)]
        public int[] site_data;

        /// <summary>
        /// 曲谱PDF下载链接
        /// </summary>
        [AField(115, "曲谱PDF下载链接", "", 10)]
        public string bgt_pdf_url;

        /// <summary>
        /// ms数据
        /// </summary>
        [AField(120, "ms数据", "AI课程生成的ms, bgt_ms_url&&ms_data == null时为AI课程", 10)]
        public string ms;

        /// <summary>
        /// 视频静音
        /// </summary>
        [AField(121, "视频静音", "", 10)]
        public int mute = 0;

        /// <summary>
        /// 多视频拼接数据
        /// </summary>
        [AField(122, "多视频拼接数据", "", 10)]
        public string multiple_videos_data;

        /// <summary>
        /// 品级
        /// </summary>
        [AField(123, "品级", "", 10)]
        public int copo;

        /// <summary>
        /// 多视频拼接数据 - 是否走新流程 新流程不拼接数据 视频只有一个
        /// </summary>
        [AField(124, "多视频拼接数据 - 是否走新流程 新流程不拼接数据 视频只有一个", "", 10)]
        public bool is_new_rhythm = false;

        /// <summary>
        /// key 调
        /// </summary>
        [AField(125, "key 调", "", 10)]
        public string score_key;

        /// <summary>
        /// 是否隐藏简谱
        /// </summary>
        [AField(126, "是否隐藏简谱", "", 10)]
        public int has_notation = 1;

        /// <summary>
        /// 指定弹哪个手
        /// </summary>
        [AField(150, "指定弹哪个手", "0=不指定，1=左手，2=右手", 10, eFieldWeType = EFieldWeType.String)]
        public int set_hand = 0;

        /// <summary>
        /// 是否允许切换手
        /// </summary>
        [AField(151, "是否允许切换手", "0=不允许，1=允许", 10, eFieldWeType = EFieldWeType.String)]
        public int allow_change_hand = 0;

        /// <summary>
        /// 钢琴-走谱模式
        /// </summary>
        [AField(152, "钢琴-走谱模式", "0=走光标，1=走谱，2=弹一个走一个", 10, eFieldWeType = EFieldWeType.String)]
        public int music_notation_mode = 0;

        /// <summary>
        /// 钢琴-曲谱样式
        /// </summary>
        [AField(153, "钢琴-曲谱样式", "", 10)]
        public string ms_config;

        /// <summary>
        /// Has no AField attribute and no index, so it is left out of the field dictionaries, the
        /// indexer and GetNewFieldObj, and InitData does not reset it. It starts at 0.
        /// </summary>
        public float cursorOffsetX;

        #endregion
    }
}
