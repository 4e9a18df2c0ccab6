/*
 * Holds the start-up settings record for one interaction type, registered under proto id 1102, and
 * exposes every setting through numeric field indexes and names as well as direct members. Most
 * members are declared on the base class; five are declared at the bottom of this class.
 * GetWeFieldDic lazily builds two kinds of descriptor: static AField metadata shared by all
 * instances, and per-instance WeField wrappers. It registers each wrapper in both an index
 * dictionary and a name dictionary. The int indexer and GetNewFieldObj read and write values by
 * those same indexes. InitData resets every value and then copies the reset values into the shared
 * metadata as defaults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// The class is registered with the proto id 1102, the same third component used in m__TypeId
    /// and GetTitle4. Each setting is tied together by one numeric index: 10 to 55, then 3300,
    /// 3326, 3330 and 6000 to 6005. A new or renamed setting must be changed in the same way in
    /// InitData, the default copies, both construction blocks in GetWeFieldDic, both dictionaries,
    /// GetTableShowData, the indexer getter and setter, and GetNewFieldObj.
    /// </summary>
    [CSUtils.AWeProto(1102)]/*hAuto*/[Serializable]/*hs*/
    public class GWait1102_InitData : IGInitData
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter catches a conversion failure.
        /// </summary>
        private const string _tag = "GWait1102_InitData";
        /// <summary>
        /// Built once by GetTitle4 and then returned to every caller, for every instance.
        /// </summary>
        private static ATitle4 _title4;
        /// <summary>
        /// Each setting has a pair of fields. The static AField holds metadata that is created once
        /// per process and shared by all instances. The instance WeField pairs that metadata with
        /// this object. GetWeFieldDic creates both.
        /// </summary>
        private static AField _interact_type;
        private WeField o__interact_type;
        private static AField _name;
        private WeField o__name;
        private static AField _tipsText_start;
        private WeField o__tipsText_start;
        private static AField _tipsMp3Url_start;
        private WeField o__tipsMp3Url_start;
        private static AField _isHasCountDown;
        private WeField o__isHasCountDown;
        private static AField _tipsText_startTime;
        private WeField o__tipsText_startTime;
        private static AField _tipsText_endTime;
        private WeField o__tipsText_endTime;
        private static AField _tipsText;
        private WeField o__tipsText;
        private static AField _tipsText_sub;
        private WeField o__tipsText_sub;
        private static AField _helpVideo_url;
        private WeField o__helpVideo_url;
        private static AField _indexProgressShowColor;
        private WeField o__indexProgressShowColor;
        private static AField _getPastState;
        private WeField o__getPastState;
        private static AField _is_reminder_replay;
        private WeField o__is_reminder_replay;
        private static AField _local_fialCount;
        private WeField o__local_fialCount;
        private static AField _module_final_audio_url;
        private WeField o__module_final_audio_url;
        private static AField _is_customization;
        private WeField o__is_customization;
        private static AField _full_ms;
        private WeField o__full_ms;
        private static AField _score_id;
        private WeField o__score_id;
        private static AField _score_lesson_id;
        private WeField o__score_lesson_id;
        private static AField _score_name;
        private WeField o__score_name;
        private static AField _timeoutShowSkipBtnTime;
        private WeField o__timeoutShowSkipBtnTime;
        private static AField _rule;
        private WeField o__rule;
        private static AField _is_show_score_page;
        private WeField o__is_show_score_page;
        private static AField _chords;
        private WeField o__chords;
        private static AField _mode;
        private WeField o__mode;
        private static AField _isAuditionPlay;
        private WeField o__isAuditionPlay;
        private static AField _isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        private static AField _id;
        private WeField o__id;
        private static AField _is_hide;
        private WeField o__is_hide;
        /// <summary>
        /// Metadata for the only array-valued setting, relearn_index_arr. Its AField uses int[]
        /// with e18_arr1base as the outer type and int as the element type.
        /// </summary>
        private static AField _relearn_index_arr;
        private WeField o__relearn_index_arr;
        private static AField _is_skip;
        private WeField o__is_skip;
        private static AField _one_chord_finish_data;
        private WeField o__one_chord_finish_data;
        private static AField _skip_time;
        private WeField o__skip_time;
        private static AField _show_notyet_button;
        private WeField o__show_notyet_button;

        /// <summary>
        /// Instance override that returns the static m__TypeId, so code holding a base-class
        /// reference still gets this class's id.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }
        /// <summary>
        /// Factory used through the WeProto base. The new instance has only its field initializers
        /// applied, such as timeoutShowSkipBtnTime = 60, until InitData or ClearData0 runs.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return (WeProto)new GWait1102_InitData();
        }
    #region Override方法

        /// <summary>
        /// The base class's clear hook. Clearing this record is a full reset through InitData,
        /// which also rebuilds the field dictionaries if they are empty.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }
        /// <summary>
        /// 清理所有数据,或置默认值
        /// </summary>
        public void InitData()
        {
            //int:互动游戏类型id
            this.interact_type = 0;
            //string:互动游戏名字
            this.name = "";
            //string:提示文字_开始时显示
            this.tipsText_start = "";
            //string:提示mp3 url_开始时显示
            this.tipsMp3Url_start = "";
            //bool:互动开始时,是否有3 2 1 倒计时
            this.isHasCountDown = false;
            //int:提示文字_游戏过程中的开始显示时间
            this.tipsText_startTime = 0;
            //int:提示文字_游戏过程中的结束显示时间
            this.tipsText_endTime = 0;
            //string:提示文字_游戏过程中的提示
            this.tipsText = "";
            //string:提示文字_游戏过程中的二级提示
            this.tipsText_sub = "";
            //string:查看示范视频
            this.helpVideo_url = "";
            //string:进度条显示的文字颜色
            this.indexProgressShowColor = "888888";
            //EGetPastState:课程完成类型/是否通过
            this.getPastState = EGetPastState.e0_null;
            //bool:互动结束是否在来一次
            this.is_reminder_replay = false;
            //int:互动通过失败次数
            this.local_fialCount = 0;
            //string:结算页音频
            this.module_final_audio_url = "";
            //int:课程类型 0=教研 1=AI定制
            this.is_customization = 0;
            //string:AI定制整首数据 - 各个分段互动根据site_data取不同分段
            this.full_ms = "";
            //string:AI定制 - 曲谱id
            this.score_id = "";
            //string:AI定制 - 曲谱课程id
            this.score_lesson_id = "";
            //string:AI定制 - 曲谱名
            this.score_name = "";
            //int:超时显示跳过按钮的时间
            this.timeoutShowSkipBtnTime = 60;
            //string:音频引导
            this.rule = "";
            //bool:是否显示评分页
            this.is_show_score_page = false;
            //string:和弦数据
            this.chords = "";
            //int:运行模式
            this.mode = 0;
            //bool:是否试听播放
            this.isAuditionPlay = false;
            //bool:是否显示播放管理器点击视图
            this.isShowPlayManageClickView = true;
            //string:服务器要使用的id
            this.id = "";
            //int:AI定制 - 是否隐藏互动
            this.is_hide = 0;
            //int[]:AI定制 - 是否隐藏互动
            this.relearn_index_arr = new int[0];
            //bool:AI定制 - 是否显示跳过按钮
            this.is_skip = false;
            //string:AI定制 - 和弦学习进度数据
            this.one_chord_finish_data = "";
            //float:AI定制 - 跳过显示时间
            this.skip_time = 3f;
            //bool:AI定制 - 是否显示还不会按钮
            this.show_notyet_button = false;

            // This call must come before the default copies below. The static AField objects are
            // null until GetWeFieldDic first creates them, so the first InitData in a process
            // would otherwise throw on the next line.
            GetWeFieldDic();
            // The values just assigned become __defaultValue on the shared static metadata. Every
            // InitData call on any instance rewrites these defaults for all instances. Because the
            // assigned values are constants, the defaults stay the same, for example 60 for
            // timeoutShowSkipBtnTime and true for isShowPlayManageClickView.
            _interact_type.__defaultValue = this.interact_type;
            _name.__defaultValue = this.name;
            _tipsText_start.__defaultValue = this.tipsText_start;
            _tipsMp3Url_start.__defaultValue = this.tipsMp3Url_start;
            _isHasCountDown.__defaultValue = this.isHasCountDown;
            _tipsText_startTime.__defaultValue = this.tipsText_startTime;
            _tipsText_endTime.__defaultValue = this.tipsText_endTime;
            _tipsText.__defaultValue = this.tipsText;
            _tipsText_sub.__defaultValue = this.tipsText_sub;
            _helpVideo_url.__defaultValue = this.helpVideo_url;
            _indexProgressShowColor.__defaultValue = this.indexProgressShowColor;
            _getPastState.__defaultValue = this.getPastState;
            _is_reminder_replay.__defaultValue = this.is_reminder_replay;
            _local_fialCount.__defaultValue = this.local_fialCount;
            _module_final_audio_url.__defaultValue = this.module_final_audio_url;
            _is_customization.__defaultValue = this.is_customization;
            _full_ms.__defaultValue = this.full_ms;
            _score_id.__defaultValue = this.score_id;
            _score_lesson_id.__defaultValue = this.score_lesson_id;
            _score_name.__defaultValue = this.score_name;
            _timeoutShowSkipBtnTime.__defaultValue = this.timeoutShowSkipBtnTime;
            _rule.__defaultValue = this.rule;
            _is_show_score_page.__defaultValue = this.is_show_score_page;
            _chords.__defaultValue = this.chords;
            _mode.__defaultValue = this.mode;
            _isAuditionPlay.__defaultValue = this.isAuditionPlay;
            _isShowPlayManageClickView.__defaultValue = this.isShowPlayManageClickView;
            _id.__defaultValue = this.id;
            _is_hide.__defaultValue = this.is_hide;
            // The default for the array setting is the same empty int[0] instance just stored on
            // this object's relearn_index_arr.
            _relearn_index_arr.__defaultValue = this.relearn_index_arr;
            _is_skip.__defaultValue = this.is_skip;
            _one_chord_finish_data.__defaultValue = this.one_chord_finish_data;
            _skip_time.__defaultValue = this.skip_time;
            _show_notyet_button.__defaultValue = this.show_notyet_button;
        }
        /// <summary>
        /// No setting on this record is itself a WeProto. The method therefore adds nothing: it
        /// returns the caller's dictionary unchanged, or a new empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null) dic = new Dictionary<WeProto, int>();

            return dic;
        }

        /// <summary>
        /// Lazy, process-wide metadata. The first caller's instance is passed to the ATitle4
        /// constructor. Later calls from any instance return that cached object without rebuilding
        /// it. The 1, 1, 1102, 1 arguments repeat the components of m__TypeId.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) return _title4;

            _title4 = new ATitle4(this, 1, 1, 1102, 1, "U3dHotfix.IGames.GWait1102_InitData", null , null , "", 1);
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once this instance's index dictionary has any entry, it is returned as is. Both
            // dictionaries are filled in one pass below, so repeated calls (from InitData,
            // GetTableShowData or callers) cost only this check.
            if (this.__fieldIndex_fieldDic.Count > 0) return this.__fieldIndex_fieldDic;

            // Only _interact_type is tested because all the static AField objects are created
            // together in this block. If it is non-null, every other one is non-null too.
            if (_interact_type == null)
            {
                // AField arguments are: index, name, description, note, then three type and
                // base-type pairs. For scalar settings the three pairs repeat the same type. Some
                // settings add an EFieldWeType and, for indexes 13 and 30, an EMatType. The index
                // given here must match the dictionary key and the switch cases for the same
                // setting.
                _interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, EFieldWeType.e1_base);
                _name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.e2_normal);
                _tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.e2_normal);
                _tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.e2_normal, EMatType.e1_parseSkip);
                _isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
                _tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.e2_normal, EMatType.e4_parseIgnore);
                // The only enum setting. It uses EBaseType.e17_polEm, and its note lists 0 and 1
                // as the state values. The indexer setter converts incoming values to int before
                // casting to EGetPastState.
                _getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.e17_polEm, typeof(EGetPastState), EBaseType.e17_polEm, typeof(EGetPastState), EBaseType.e17_polEm, EFieldWeType.e1_base);
                _is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
                _local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, EFieldWeType.e1_base);
                _module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _timeoutShowSkipBtnTime = new AField(51, "timeoutShowSkipBtnTime", "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _rule = new AField(52, "rule", "音频引导", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _is_show_score_page = new AField(53, "is_show_score_page", "是否显示评分页", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
                _chords = new AField(54, "chords", "和弦数据", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                // The note lists 0 and 1 for mode. Nothing in this class limits mode to those
                // values; any int passes through the setter.
                _mode = new AField(55, "mode", "运行模式", "0=互动  1=评测", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
                // Indexes 3326 and 3330 are the only settings created with
                // EFieldWeType.e10_normalNoWork.
                _isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.e10_normalNoWork);
                _id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.e10_normalNoWork);
                _is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                // The only array setting. The first pair is int[] with e18_arr1base, and the
                // element type int appears in the other two pairs. GetNewFieldObj and the setter
                // handle this index differently from the scalar settings.
                _relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.e18_arr1base, typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int);
                _is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
                _one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string);
                _skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.e8_float, typeof(float), EBaseType.e8_float, typeof(float), EBaseType.e8_float);
                _show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool);
            }


            // Per-instance guard, separate from the static one above. A second instance finds the
            // static AFields already built but still needs its own WeField wrappers bound to
            // itself. Again, one null check covers all of them because they are created together.
            if (o__interact_type == null)
            {
                o__interact_type = new WeField(this, _interact_type);
                o__name = new WeField(this, _name);
                o__tipsText_start = new WeField(this, _tipsText_start);
                o__tipsMp3Url_start = new WeField(this, _tipsMp3Url_start);
                o__isHasCountDown = new WeField(this, _isHasCountDown);
                o__tipsText_startTime = new WeField(this, _tipsText_startTime);
                o__tipsText_endTime = new WeField(this, _tipsText_endTime);
                o__tipsText = new WeField(this, _tipsText);
                o__tipsText_sub = new WeField(this, _tipsText_sub);
                o__helpVideo_url = new WeField(this, _helpVideo_url);
                o__indexProgressShowColor = new WeField(this, _indexProgressShowColor);
                o__getPastState = new WeField(this, _getPastState);
                o__is_reminder_replay = new WeField(this, _is_reminder_replay);
                o__local_fialCount = new WeField(this, _local_fialCount);
                o__module_final_audio_url = new WeField(this, _module_final_audio_url);
                o__is_customization = new WeField(this, _is_customization);
                o__full_ms = new WeField(this, _full_ms);
                o__score_id = new WeField(this, _score_id);
                o__score_lesson_id = new WeField(this, _score_lesson_id);
                o__score_name = new WeField(this, _score_name);
                o__timeoutShowSkipBtnTime = new WeField(this, _timeoutShowSkipBtnTime);
                o__rule = new WeField(this, _rule);
                o__is_show_score_page = new WeField(this, _is_show_score_page);
                o__chords = new WeField(this, _chords);
                o__mode = new WeField(this, _mode);
                o__isAuditionPlay = new WeField(this, _isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this, _isShowPlayManageClickView);
                o__id = new WeField(this, _id);
                o__is_hide = new WeField(this, _is_hide);
                o__relearn_index_arr = new WeField(this, _relearn_index_arr);
                o__is_skip = new WeField(this, _is_skip);
                o__one_chord_finish_data = new WeField(this, _one_chord_finish_data);
                o__skip_time = new WeField(this, _skip_time);
                o__show_notyet_button = new WeField(this, _show_notyet_button);
            }
            // The index dictionary and the name dictionary below point at the same WeField
            // objects. A lookup by index 55 and a lookup by "mode" therefore reach the same
            // wrapper.
            this.__fieldIndex_fieldDic[10] = o__interact_type;
            this.__fieldIndex_fieldDic[11] = o__name;
            this.__fieldIndex_fieldDic[12] = o__tipsText_start;
            this.__fieldIndex_fieldDic[13] = o__tipsMp3Url_start;
            this.__fieldIndex_fieldDic[15] = o__isHasCountDown;
            this.__fieldIndex_fieldDic[20] = o__tipsText_startTime;
            this.__fieldIndex_fieldDic[22] = o__tipsText_endTime;
            this.__fieldIndex_fieldDic[23] = o__tipsText;
            this.__fieldIndex_fieldDic[24] = o__tipsText_sub;
            this.__fieldIndex_fieldDic[26] = o__helpVideo_url;
            this.__fieldIndex_fieldDic[30] = o__indexProgressShowColor;
            this.__fieldIndex_fieldDic[32] = o__getPastState;
            this.__fieldIndex_fieldDic[33] = o__is_reminder_replay;
            this.__fieldIndex_fieldDic[35] = o__local_fialCount;
            this.__fieldIndex_fieldDic[37] = o__module_final_audio_url;
            this.__fieldIndex_fieldDic[38] = o__is_customization;
            this.__fieldIndex_fieldDic[39] = o__full_ms;
            this.__fieldIndex_fieldDic[40] = o__score_id;
            this.__fieldIndex_fieldDic[41] = o__score_lesson_id;
            this.__fieldIndex_fieldDic[42] = o__score_name;
            this.__fieldIndex_fieldDic[51] = o__timeoutShowSkipBtnTime;
            this.__fieldIndex_fieldDic[52] = o__rule;
            this.__fieldIndex_fieldDic[53] = o__is_show_score_page;
            this.__fieldIndex_fieldDic[54] = o__chords;
            this.__fieldIndex_fieldDic[55] = o__mode;
            this.__fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            this.__fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            this.__fieldIndex_fieldDic[3330] = o__id;
            this.__fieldIndex_fieldDic[6000] = o__is_hide;
            this.__fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            this.__fieldIndex_fieldDic[6002] = o__is_skip;
            this.__fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            this.__fieldIndex_fieldDic[6004] = o__skip_time;
            this.__fieldIndex_fieldDic[6005] = o__show_notyet_button;

            // Keys here are the exact member names passed to the AField constructors. A renamed
            // member must change in both places, or name lookups will miss it.
            this.__fieldName_fieldDic["interact_type"] = o__interact_type;
            this.__fieldName_fieldDic["name"] = o__name;
            this.__fieldName_fieldDic["tipsText_start"] = o__tipsText_start;
            this.__fieldName_fieldDic["tipsMp3Url_start"] = o__tipsMp3Url_start;
            this.__fieldName_fieldDic["isHasCountDown"] = o__isHasCountDown;
            this.__fieldName_fieldDic["tipsText_startTime"] = o__tipsText_startTime;
            this.__fieldName_fieldDic["tipsText_endTime"] = o__tipsText_endTime;
            this.__fieldName_fieldDic["tipsText"] = o__tipsText;
            this.__fieldName_fieldDic["tipsText_sub"] = o__tipsText_sub;
            this.__fieldName_fieldDic["helpVideo_url"] = o__helpVideo_url;
            this.__fieldName_fieldDic["indexProgressShowColor"] = o__indexProgressShowColor;
            this.__fieldName_fieldDic["getPastState"] = o__getPastState;
            this.__fieldName_fieldDic["is_reminder_replay"] = o__is_reminder_replay;
            this.__fieldName_fieldDic["local_fialCount"] = o__local_fialCount;
            this.__fieldName_fieldDic["module_final_audio_url"] = o__module_final_audio_url;
            this.__fieldName_fieldDic["is_customization"] = o__is_customization;
            this.__fieldName_fieldDic["full_ms"] = o__full_ms;
            this.__fieldName_fieldDic["score_id"] = o__score_id;
            this.__fieldName_fieldDic["score_lesson_id"] = o__score_lesson_id;
            this.__fieldName_fieldDic["score_name"] = o__score_name;
            this.__fieldName_fieldDic["timeoutShowSkipBtnTime"] = o__timeoutShowSkipBtnTime;
            this.__fieldName_fieldDic["rule"] = o__rule;
            this.__fieldName_fieldDic["is_show_score_page"] = o__is_show_score_page;
            this.__fieldName_fieldDic["chords"] = o__chords;
            this.__fieldName_fieldDic["mode"] = o__mode;
            this.__fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
            this.__fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
            this.__fieldName_fieldDic["id"] = o__id;
            this.__fieldName_fieldDic["is_hide"] = o__is_hide;
            this.__fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
            this.__fieldName_fieldDic["is_skip"] = o__is_skip;
            this.__fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
            this.__fieldName_fieldDic["skip_time"] = o__skip_time;
            this.__fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;

            // The index dictionary is returned. The name dictionary is reached through the
            // base-class member it was filled into.
            return this.__fieldIndex_fieldDic;
        }
        /// <summary>
        /// Adds display settings to the shared static metadata. GetWeFieldDic runs first because
        /// the static AFields may still be null.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            // Display settings are attached once per process, guarded by the first field's
            // tableShow. All of them are created in the same block, so this check covers them all.
            if (_interact_type.tableShow == null)
            {
                // Every setting gets the same column layout: EFieldShowType.e3_left with the same
                // "0" and "100" string arguments and the same remaining arguments. The settings
                // differ only in which AField they wrap.
                _interact_type.tableShow = new ATableShow(_interact_type, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _name.tableShow = new ATableShow(_name, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsText_start.tableShow = new ATableShow(_tipsText_start, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsMp3Url_start.tableShow = new ATableShow(_tipsMp3Url_start, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _isHasCountDown.tableShow = new ATableShow(_isHasCountDown, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsText_startTime.tableShow = new ATableShow(_tipsText_startTime, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsText_endTime.tableShow = new ATableShow(_tipsText_endTime, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsText.tableShow = new ATableShow(_tipsText, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _tipsText_sub.tableShow = new ATableShow(_tipsText_sub, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _helpVideo_url.tableShow = new ATableShow(_helpVideo_url, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _indexProgressShowColor.tableShow = new ATableShow(_indexProgressShowColor, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _getPastState.tableShow = new ATableShow(_getPastState, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _is_reminder_replay.tableShow = new ATableShow(_is_reminder_replay, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _local_fialCount.tableShow = new ATableShow(_local_fialCount, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _module_final_audio_url.tableShow = new ATableShow(_module_final_audio_url, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _is_customization.tableShow = new ATableShow(_is_customization, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _full_ms.tableShow = new ATableShow(_full_ms, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _score_id.tableShow = new ATableShow(_score_id, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _score_lesson_id.tableShow = new ATableShow(_score_lesson_id, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _score_name.tableShow = new ATableShow(_score_name, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _timeoutShowSkipBtnTime.tableShow = new ATableShow(_timeoutShowSkipBtnTime, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _rule.tableShow = new ATableShow(_rule, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _is_show_score_page.tableShow = new ATableShow(_is_show_score_page, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _chords.tableShow = new ATableShow(_chords, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _mode.tableShow = new ATableShow(_mode, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _isAuditionPlay.tableShow = new ATableShow(_isAuditionPlay, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _isShowPlayManageClickView.tableShow = new ATableShow(_isShowPlayManageClickView, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _id.tableShow = new ATableShow(_id, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _is_hide.tableShow = new ATableShow(_is_hide, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _relearn_index_arr.tableShow = new ATableShow(_relearn_index_arr, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _is_skip.tableShow = new ATableShow(_is_skip, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _one_chord_finish_data.tableShow = new ATableShow(_one_chord_finish_data, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _skip_time.tableShow = new ATableShow(_skip_time, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
                _show_notyet_button.tableShow = new ATableShow(_show_notyet_button, EFieldShowType.e3_left, "0", "100", null, (byte)0, "");
            }

        }


    #endregion

    #region 设置和得到AField对象,与对应值

        /// <summary>
        /// Index-based access used alongside the dictionaries built in GetWeFieldDic. The cases map
        /// the same indexes to the same members. The getter returns values boxed as object.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    // The enum setting at index 32 is returned boxed as EGetPastState, not as int.
                    // A caller comparing the result with a boxed int will not find them equal.
                    case 10:
                        return this.interact_type;
                    case 11:
                        return this.name;
                    case 12:
                        return this.tipsText_start;
                    case 13:
                        return this.tipsMp3Url_start;
                    case 15:
                        return this.isHasCountDown;
                    case 20:
                        return this.tipsText_startTime;
                    case 22:
                        return this.tipsText_endTime;
                    case 23:
                        return this.tipsText;
                    case 24:
                        return this.tipsText_sub;
                    case 26:
                        return this.helpVideo_url;
                    case 30:
                        return this.indexProgressShowColor;
                    case 32:
                        return this.getPastState;
                    case 33:
                        return this.is_reminder_replay;
                    case 35:
                        return this.local_fialCount;
                    case 37:
                        return this.module_final_audio_url;
                    case 38:
                        return this.is_customization;
                    case 39:
                        return this.full_ms;
                    case 40:
                        return this.score_id;
                    case 41:
                        return this.score_lesson_id;
                    case 42:
                        return this.score_name;
                    case 51:
                        return this.timeoutShowSkipBtnTime;
                    case 52:
                        return this.rule;
                    case 53:
                        return this.is_show_score_page;
                    case 54:
                        return this.chords;
                    case 55:
                        return this.mode;
                    case 3300:
                        return this.isAuditionPlay;
                    case 3326:
                        return this.isShowPlayManageClickView;
                    case 3330:
                        return this.id;
                    case 6000:
                        return this.is_hide;
                    case 6001:
                        return this.relearn_index_arr;
                    case 6002:
                        return this.is_skip;
                    case 6003:
                        return this.one_chord_finish_data;
                    case 6004:
                        return this.skip_time;
                    case 6005:
                        return this.show_notyet_button;
                }
                // An index with no case returns a boxed int 0, not null. A caller cannot tell an
                // unknown index apart from a setting whose value really is 0.
                return 0;
            }
            // Writes go through System.Convert, so the incoming object can be a different type
            // from the setting. Any conversion exception is caught and logged below rather than
            // rethrown, and the setting keeps its previous value. An index with no case is ignored
            // silently.
            set
            {
                bool isBreak = false;
                WeField field = null;
                try
                {
                    switch (fieldIndex)
                    {
                        case 10:
                            // Convert.ToInt32 accepts numeric strings and rounds floating values
                            // to the nearest even integer. For example, 3.7 becomes 4 and 2.5
                            // becomes 2. A null value gives 0. A non-numeric string throws
                            // FormatException, and a value outside the int range throws
                            // OverflowException; both go to the catch block.
                            this.interact_type = Convert.ToInt32(value);
                            break;
                        case 11:
                            // Convert.ToString on a null object yields an empty string, so a
                            // string setting never becomes null through this path.
                            this.name = Convert.ToString(value);
                            break;
                        case 12:
                            this.tipsText_start = Convert.ToString(value);
                            break;
                        case 13:
                            this.tipsMp3Url_start = Convert.ToString(value);
                            break;
                        case 15:
                            // Convert.ToBoolean accepts bools, numbers (non-zero becomes true) and
                            // the strings "True" and "False" in any case. A string such as "1"
                            // throws FormatException and is logged.
                            this.isHasCountDown = Convert.ToBoolean(value);
                            break;
                        case 20:
                            this.tipsText_startTime = Convert.ToInt32(value);
                            break;
                        case 22:
                            this.tipsText_endTime = Convert.ToInt32(value);
                            break;
                        case 23:
                            this.tipsText = Convert.ToString(value);
                            break;
                        case 24:
                            this.tipsText_sub = Convert.ToString(value);
                            break;
                        case 26:
                            this.helpVideo_url = Convert.ToString(value);
                            break;
                        case 30:
                            this.indexProgressShowColor = Convert.ToString(value);
                            break;
                        case 32:
                            // The cast from int does not check that the number is a declared
                            // EGetPastState member. For example, 7 is stored as (EGetPastState)7.
                            this.getPastState = (EGetPastState)Convert.ToInt32(value);
                            break;
                        case 33:
                            this.is_reminder_replay = Convert.ToBoolean(value);
                            break;
                        case 35:
                            this.local_fialCount = Convert.ToInt32(value);
                            break;
                        case 37:
                            this.module_final_audio_url = Convert.ToString(value);
                            break;
                        case 38:
                            this.is_customization = Convert.ToInt32(value);
                            break;
                        case 39:
                            this.full_ms = Convert.ToString(value);
                            break;
                        case 40:
                            this.score_id = Convert.ToString(value);
                            break;
                        case 41:
                            this.score_lesson_id = Convert.ToString(value);
                            break;
                        case 42:
                            this.score_name = Convert.ToString(value);
                            break;
                        case 51:
                            this.timeoutShowSkipBtnTime = Convert.ToInt32(value);
                            break;
                        case 52:
                            this.rule = Convert.ToString(value);
                            break;
                        case 53:
                            this.is_show_score_page = Convert.ToBoolean(value);
                            break;
                        case 54:
                            this.chords = Convert.ToString(value);
                            break;
                        case 55:
                            this.mode = Convert.ToInt32(value);
                            break;
                        case 3300:
                            this.isAuditionPlay = Convert.ToBoolean(value);
                            break;
                        case 3326:
                            this.isShowPlayManageClickView = Convert.ToBoolean(value);
                            break;
                        case 3330:
                            this.id = Convert.ToString(value);
                            break;
                        case 6000:
                            this.is_hide = Convert.ToInt32(value);
                            break;
                        case 6001:
                            // The array setting is the only one not written through
                            // System.Convert. It is assigned the result of CArray.CopyNewArr<int>
                            // for the incoming value.
                            this.relearn_index_arr = CArray.CopyNewArr<int>(value);
                            break;
                        case 6002:
                            this.is_skip = Convert.ToBoolean(value);
                            break;
                        case 6003:
                            this.one_chord_finish_data = Convert.ToString(value);
                            break;
                        case 6004:
                            // skip_time is the only float setting. Convert.ToSingle accepts
                            // numeric strings and other numeric types.
                            this.skip_time = Convert.ToSingle(value);
                            break;
                        case 6005:
                            this.show_notyet_button = Convert.ToBoolean(value);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The stack trace is taken with file information to go into the log entry
                    // together with the caught exception.
                    StackTrace st = new StackTrace(true);
                    // The log names the WeField when this instance's index dictionary already has
                    // an entry for the index. Otherwise, for example before GetWeFieldDic has run
                    // on this instance, it falls back to the raw index.
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        field = this.__fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", e, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", e, st);
                    }
                }
            }
        }

        /// <summary>
        /// Supplies a value object for a setting by index. For scalar and string settings it
        /// returns the current value. For the array setting it allocates a new array whose length
        /// is given by len1; len2 is not used by any case. An unknown index returns a boxed int 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 10:
                    return this.interact_type;
                case 11:
                    return this.name;
                case 12:
                    return this.tipsText_start;
                case 13:
                    return this.tipsMp3Url_start;
                case 15:
                    return this.isHasCountDown;
                case 20:
                    return this.tipsText_startTime;
                case 22:
                    return this.tipsText_endTime;
                case 23:
                    return this.tipsText;
                case 24:
                    return this.tipsText_sub;
                case 26:
                    return this.helpVideo_url;
                case 30:
                    return this.indexProgressShowColor;
                case 32:
                    return this.getPastState;
                case 33:
                    return this.is_reminder_replay;
                case 35:
                    return this.local_fialCount;
                case 37:
                    return this.module_final_audio_url;
                case 38:
                    return this.is_customization;
                case 39:
                    return this.full_ms;
                case 40:
                    return this.score_id;
                case 41:
                    return this.score_lesson_id;
                case 42:
                    return this.score_name;
                case 51:
                    return this.timeoutShowSkipBtnTime;
                case 52:
                    return this.rule;
                case 53:
                    return this.is_show_score_page;
                case 54:
                    return this.chords;
                case 55:
                    return this.mode;
                case 3300:
                    return this.isAuditionPlay;
                case 3326:
                    return this.isShowPlayManageClickView;
                case 3330:
                    return this.id;
                case 6000:
                    return this.is_hide;
                case 6001:
                    // For example, len1 = 3 gives new int[3] holding three zeros. The default len1
                    // = 0 gives an empty array. A negative len1 makes the array creation throw
                    // OverflowException, which this method does not catch.
                    return new int[len1];
                case 6002:
                    return this.is_skip;
                case 6003:
                    return this.one_chord_finish_data;
                case 6004:
                    return this.skip_time;
                case 6005:
                    return this.show_notyet_button;
            }
            return 0;
        }


    #endregion
    #region 成员变量

        /// <summary>
        /// The five settings declared in this class carry their index in an AField attribute. Those
        /// indexes (51 to 55) must match the indexes used in GetWeFieldDic and the switch
        /// statements. The initializer of 60 matches the value InitData assigns, so a new instance
        /// from GetNewObj already has it before any reset.
        /// </summary>
        [AField(51, "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图", 10, eFieldWeType = EFieldWeType.e2_normal)]/*=Start=*/
        public int timeoutShowSkipBtnTime = 60;

        /// <summary>
        /// Set to an empty string by InitData; it is null only on an instance that has not been
        /// reset.
        /// </summary>
        [AField(52, "音频引导", "", 10)]/*=Start=*/
        public string rule;

        [AField(53, "是否显示评分页", "", 10)]/*=Start=*/
        public bool is_show_score_page;

        /// <summary>
        /// Set to an empty string by InitData, like the other string settings declared here.
        /// </summary>
        [AField(54, "和弦数据", "", 10)]/*=Start=*/
        public string chords;

        /// <summary>
        /// The attribute note lists 0 and 1; the indexer setter stores any int it is given.
        /// </summary>
        [AField(55, "运行模式", "0=互动  1=评测", 10)]/*=Start=*/
        public int mode;

    #endregion
        #region 静态成员变量,方便泛型输出Title,或得到类型标识

        /// <summary>
        /// The static type id. Its third component, 1102, matches the AWeProto attribute and the
        /// ATitle4 arguments. m__typeId returns this value through an instance reference.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1102, 1);
        /// <summary>
        /// Matches the full type name given to ATitle4 and is returned by the m__typeTag override.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GWait1102_InitData";
        #endregion
    }
}
