/*
 * Holds one interaction node's settings under proto id 1200 and exposes them to the WeProto layer
 * by integer index and by field name. Each serialized field has a static AField descriptor, shared
 * by the class, and a per-instance WeField wrapper. GetWeFieldDic builds both lazily and then
 * registers the wrappers in an index map and a name map. InitData resets the values and copies
 * them into the descriptors as defaults, so it calls GetWeFieldDic first. The int indexer and
 * GetNewFieldObj are switch tables over the same set of indices, and that set must match the
 * descriptors and both maps.
 */
using CSXLua;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;
using System;
using System.Diagnostics;


namespace U3dHotfix.IGames
{
    /// <summary>
    /// The 1200 in the AWeProto attribute also appears as the third part of m__TypeId and in the
    /// ATitle4 arguments in GetTitle4. A change to the id has to be made in all three places by
    /// hand.
    /// </summary>
    [Serializable, AWeProto(1200)]
    public class GRhythm1200_InitData : IGInitData
    {
        /// <summary>
        /// Used only as the first argument to CLog.Ex in the indexer setter's catch block, so
        /// value-setting errors from this class are logged under this tag.
        /// </summary>
        private const string _tag = "GRhythm1200_InitData"; //打印日志用的

        /// <summary>
        /// Four-part id (1, 1, 1200, 1). GetTitle4 passes the same four numbers to ATitle4 as
        /// literals, not by reading this field, so the two can drift apart if only one is edited.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1200, 1); //节点唯一ID
        /// <summary>
        /// Full type name as a string literal. GetTitle4 repeats the identical literal, so renaming
        /// the class or namespace means editing both strings.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1200_InitData";
        
        /// <summary>
        /// Both instance overrides forward to the static values. Code holding only a base-type
        /// reference can therefore read the id and tag without knowing the concrete class.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Factory called through the base type. It returns a separate new instance rather than a
        /// copy, so none of this object's current field values carry over to it.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GRhythm1200_InitData();
        }


        //清空数据(指第一级的数据,如果想看下级的清空数据,则去下级清空,此方法基本只有节点对象需要实现)
        protected override void ClearData0()
        {
            // Clearing and re-initializing are the same operation here. Every field listed in
            // InitData goes back to its default, and the shared descriptor defaults are rewritten
            // with those same values.
            InitData();
        }

        /// <summary>
        /// Sets every serialized field to its reset value, then records those values as defaults on
        /// the static descriptors. Where a field also has an initializer, the two must agree. For
        /// example, chord_type e3_chordRhythmFollow, error_back_ratio 0.5f, isShowChord true,
        /// timeoutShowSkipBtnTime 60 and study_time 1 appear in both places. If only one side
        /// changes, a newly built object and a cleared one start from different values.
        /// </summary>
        public void InitData()
        {
            interact_type = 0;
            // Every string field here is reset to a non-null value. Readers of these fields right
            // after a reset therefore see an empty string rather than null.
            name = "";
            tipsText_start = "";
            tipsMp3Url_start = "";
            isHasCountDown = false;
            // Both display-time fields are ints reset to 0. Through the setter they also accept
            // strings such as "5", converted by Convert.ToInt32.
            tipsText_startTime = 0;
            tipsText_endTime = 0;
            tipsText = "";
            tipsText_sub = "";
            helpVideo_url = "";
            // This is the only string with a non-empty reset value. Its descriptor is the one
            // created with EMatType.e4_color in GetWeFieldDic.
            indexProgressShowColor = "888888";
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            // A counter that is zeroed on every reset, so its value does not survive ClearData0.
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
            ms_url = "";
            chord_type = ChordGameType.e3_chordRhythmFollow;
            remind_url = "";
            // The setter converts this float with Convert.ToSingle, so a string such as "0.3" is
            // parsed using the current culture. A value that cannot be parsed leaves the previous
            // ratio in place, and the failure is logged.
            error_back_ratio = 0.5f;
            isShowChord = true;
            play_url = "";
            timeoutShowSkipBtnTime = 60;
            // Both array fields are reset to new empty arrays, not null, so reading Length right
            // after a reset gives 0. Each call allocates fresh arrays; relearn_index_arr below
            // does the same for int.
            error_wait_voice_arr = new string[] { };
            rule = "";
            is_show_score_page = false;
            diy_chord_arr = "";
            video_url = "";
            chords = "";
            // The reset value is 1, not 0, matching the field initializer, so a cleared node and a
            // new one agree.
            study_time = 1;
            isAuditionPlay = false;
            isShowPlayManageClickView = true;
            id = "";
            is_hide = 0;
            relearn_index_arr = new int[] { };
            is_skip = false;
            one_chord_finish_data = "";
            // skip_time is a float (3f), while timeoutShowSkipBtnTime is an int (60). The setter
            // converts them with Convert.ToSingle and Convert.ToInt32 respectively, so 2.5 stays
            // 2.5 for skip_time but would become 2 in an int field.
            skip_time = 3f;
            show_notyet_button = false;


            // This call must come before the assignments below. The a_* descriptors are static and
            // are created in GetWeFieldDic, so on the first InitData of the process they are still
            // null. Writing __defaultValue on a null descriptor would throw
            // NullReferenceException.
            GetWeFieldDic();
            // The descriptors are static, so these defaults are shared by every instance of the
            // class. Each InitData call overwrites them with the values assigned just above, which
            // are identical on every call.
            a_interact_type.    __defaultValue = interact_type;
            a_name.             __defaultValue = name;
            a_tipsText_start.   __defaultValue = tipsText_start;
            a_tipsMp3Url_start. __defaultValue = tipsMp3Url_start;
            a_isHasCountDown.   __defaultValue = isHasCountDown;
            a_tipsText_startTime.       __defaultValue = tipsText_startTime;
            a_tipsText_endTime. __defaultValue = tipsText_endTime;
            a_tipsText.         __defaultValue = tipsText;
            a_tipsText_sub.     __defaultValue = tipsText_sub;
            a_helpVideo_url.    __defaultValue = helpVideo_url;
            a_indexProgressShowColor.   __defaultValue = indexProgressShowColor;
            a_getPastState.     __defaultValue = getPastState;
            a_is_reminder_replay.       __defaultValue = is_reminder_replay;
            a_local_fialCount.  __defaultValue = local_fialCount;
            a_module_final_audio_url.   __defaultValue = module_final_audio_url;
            a_is_customization. __defaultValue = is_customization;
            a_full_ms.          __defaultValue = full_ms;
            a_score_id.         __defaultValue = score_id;
            a_score_lesson_id.  __defaultValue = score_lesson_id;
            a_score_name.       __defaultValue = score_name;
            a_ms_url.           __defaultValue = ms_url;
            a_chord_type.       __defaultValue = chord_type;
            a_remind_url.       __defaultValue = remind_url;
            a_error_back_ratio. __defaultValue = error_back_ratio;
            a_isShowChord.      __defaultValue = isShowChord;
            a_play_url.         __defaultValue = play_url;
            a_timeoutShowSkipBtnTime.   __defaultValue = timeoutShowSkipBtnTime;
            // For the two array fields, the stored default is the array object allocated earlier
            // in this same call. Each InitData therefore replaces the default with a new empty
            // array.
            a_error_wait_voice_arr.     __defaultValue = error_wait_voice_arr;
            a_rule.             __defaultValue = rule;
            a_is_show_score_page.       __defaultValue = is_show_score_page;
            a_diy_chord_arr.    __defaultValue = diy_chord_arr;
            a_video_url.        __defaultValue = video_url;
            a_chords.           __defaultValue = chords;
            a_study_time.       __defaultValue = study_time;
            a_isAuditionPlay.   __defaultValue = isAuditionPlay;
            a_isShowPlayManageClickView.        __defaultValue = isShowPlayManageClickView;
            a_id.               __defaultValue = id;
            a_is_hide.          __defaultValue = is_hide;
            a_relearn_index_arr.        __defaultValue = relearn_index_arr;
            a_is_skip.          __defaultValue = is_skip;
            a_one_chord_finish_data.    __defaultValue = one_chord_finish_data;
            a_skip_time.        __defaultValue = skip_time;
            a_show_notyet_button.       __defaultValue = show_notyet_button;
        }

        /// <summary>
        /// Reports the child WeProto objects of this node, each mapped to an int. This type adds no
        /// entries. A caller that passes in a dictionary gets that same dictionary back, unchanged.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // When no dictionary is supplied, an empty one is created, so the method never returns
            // null.
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }


            return dic;
        }

        /// <summary>
        /// Held in a static field, so one ATitle4 object is shared by every instance of this class.
        /// </summary>
        private static ATitle4 _title4;
        /// <summary>
        /// Lazy getter. The first call builds the title and passes the calling instance as its
        /// first argument. Every later call, from any instance, returns that first object
        /// unchanged.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }

            // The numbers 1, 1, 1200, 1 and the type string repeat m__TypeId and m__TypeTag. They
            // are literals here, so the values must be kept in step by hand.
            _title4 = new ATitle4(this, 1, 1, 1200, 1, "U3dHotfix.IGames.GRhythm1200_InitData");
            return _title4;
        }
        

        /// <summary>
        ///     我们所配置的序列化和反序列化的字段
        /// </summary>
        #region WeField
        private static AField a_interact_type;
        /// <summary>
        /// Each serialized field has two backing members. One is a static AField descriptor shared
        /// by the class; the other is an instance WeField, created in GetWeFieldDic, that pairs
        /// this object with that descriptor. Adding a field means adding both members, plus entries
        /// in InitData, all three stages of GetWeFieldDic, GetTableShowData, both indexer switches
        /// and GetNewFieldObj.
        /// </summary>
        private WeField o__interact_type;
        private static AField a_name;
        private WeField o__name;
        private static AField a_tipsText_start;
        private WeField o__tipsText_start;
        private static AField a_tipsMp3Url_start;
        private WeField o__tipsMp3Url_start;
        private static AField a_isHasCountDown;
        private WeField o__isHasCountDown;
        private static AField a_tipsText_startTime;
        private WeField o__tipsText_startTime;
        private static AField a_tipsText_endTime;
        private WeField o__tipsText_endTime;
        private static AField a_tipsText;
        private WeField o__tipsText;
        private static AField a_tipsText_sub;
        private WeField o__tipsText_sub;
        private static AField a_helpVideo_url;
        private WeField o__helpVideo_url;
        private static AField a_indexProgressShowColor;
        private WeField o__indexProgressShowColor;
        private static AField a_getPastState;
        private WeField o__getPastState;
        private static AField a_is_reminder_replay;
        private WeField o__is_reminder_replay;
        private static AField a_local_fialCount;
        private WeField o__local_fialCount;
        private static AField a_module_final_audio_url;
        private WeField o__module_final_audio_url;
        private static AField a_is_customization;
        private WeField o__is_customization;
        private static AField a_full_ms;
        private WeField o__full_ms;
        private static AField a_score_id;
        private WeField o__score_id;
        private static AField a_score_lesson_id;
        private WeField o__score_lesson_id;
        private static AField a_score_name;
        private WeField o__score_name;
        private static AField a_ms_url;
        private WeField o__ms_url;
        private static AField a_chord_type;
        private WeField o__chord_type;
        private static AField a_remind_url;
        private WeField o__remind_url;
        private static AField a_error_back_ratio;
        private WeField o__error_back_ratio;
        private static AField a_isShowChord;
        private WeField o__isShowChord;
        private static AField a_play_url;
        private WeField o__play_url;
        private static AField a_timeoutShowSkipBtnTime;
        private WeField o__timeoutShowSkipBtnTime;
        private static AField a_error_wait_voice_arr;
        private WeField o__error_wait_voice_arr;
        private static AField a_rule;
        private WeField o__rule;
        private static AField a_is_show_score_page;
        private WeField o__is_show_score_page;
        private static AField a_diy_chord_arr;
        private WeField o__diy_chord_arr;
        private static AField a_video_url;
        private WeField o__video_url;
        private static AField a_chords;
        private WeField o__chords;
        private static AField a_study_time;
        private WeField o__study_time;
        private static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        private static AField a_id;
        private WeField o__id;
        private static AField a_is_hide;
        private WeField o__is_hide;
        private static AField a_relearn_index_arr;
        private WeField o__relearn_index_arr;
        private static AField a_is_skip;
        private WeField o__is_skip;
        private static AField a_one_chord_finish_data;
        private WeField o__one_chord_finish_data;
        private static AField a_skip_time;
        private WeField o__skip_time;
        private static AField a_show_notyet_button;
        private WeField o__show_notyet_button;
        #endregion


        /// <summary>
        ///     课程互动数据
        /// </summary>
        [AField(50, "ms_url", "", 10, eFieldWeType = EFieldWeType.Config)]
        public string ms_url;
        
        /// <summary>
        ///     和弦模式
        /// </summary>
        [AField(53, "和弦模式", "0=单弦弹奏█1=单个和弦弹奏█2=和弦等待█3=和弦节奏", 10, eFieldWeType = EFieldWeType.Config)]
        public ChordGameType chord_type = ChordGameType.e3_chordRhythmFollow;
        
        /// <summary>
        ///     一段时间没弹之后的提示音频
        /// </summary>
        [AField(55, "一段时间没弹之后的提示音频", "一段时间没弹之后的提示音频", 10, eFieldWeType = EFieldWeType.Back)]
        public string remind_url;
        
        /// <summary>
        ///     和弦走谱练习，回退的错误率
        /// </summary>
        [AField(57, "和弦走谱练习，回退的错误率", "和弦走谱练习，回退的错误率", 10, eFieldWeType = EFieldWeType.Config)]
        public float error_back_ratio = 0.5f;
        
        /// <summary>
        ///     和弦走谱练习，是否展示和弦图
        /// </summary>
        [AField(59, "和弦走谱练习，是否展示和弦图", "和弦走谱练习，是否展示和弦图", 10, eFieldWeType = EFieldWeType.Back)]
        public bool isShowChord = true;
        
        /// <summary>
        ///     单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图
        /// </summary>
        [AField(61, "单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图", "单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图", 10, eFieldWeType = EFieldWeType.Back)]
        public string play_url;
        
        /// <summary>
        ///     超时显示跳过按钮的时间
        /// </summary>
        [AField(64, "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图", 10, eFieldWeType = EFieldWeType.Back)]
        public int timeoutShowSkipBtnTime = 60;
        
        /// <summary>
        ///     弹错等待音频数组
        /// </summary>
        [AField(65, "弹错等待音频数组", "弹错等待音频数组index0=弹错音, index1=进调音器音", 10, eFieldWeType = EFieldWeType.Back)]
        public string[] error_wait_voice_arr;
        
        /// <summary>
        ///     音频引导
        /// </summary>
        [AField(66, "音频引导", "", 10)]
        public string rule;
        
        /// <summary>
        ///     是否显示评分页
        /// </summary>
        [AField(120, "是否显示评分页", "", 10)]
        public bool is_show_score_page = false;
        
        /// <summary>
        ///     和弦数据
        /// </summary>
        [AField(122, "和弦数据", "", 10)]
        public string diy_chord_arr;
        
        /// <summary>
        ///     背景视频
        /// </summary>
        [AField(130, "背景视频", "", 10)]
        public string video_url;
        
        /// <summary>
        ///     和弦数组
        /// </summary>
        [AField(131, "和弦数组", "", 10)]
        public string chords;
        
        /// <summary>
        ///     和弦数组-整组的练习次数
        /// </summary>
        [AField(132, "和弦数组-整组的练习次数", "", 10)]
        public int study_time = 1;
        
        /// <summary>
        /// Builds the maps from field index and from field name to this object's WeField wrappers,
        /// and returns the index map. The work runs in three ordered stages: static descriptors,
        /// then instance wrappers, then registration in the two maps. Each stage needs the one
        /// before it, so reordering them would hand null descriptors to WeField or register null
        /// wrappers.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Early exit once the index map has entries. The name map is filled in the same pass,
            // so it is already populated whenever this returns early.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;


            // All descriptors are created together under a single null check on the first one.
            // Because they are static, this block does its work once for the class, and later
            // instances reuse the same descriptor objects.
            if (a_interact_type == null)
            {
                // The argument order, used throughout, is: index, field name, title text,
                // description text, three Type/EBaseType pairs, then the EFieldWeType. For scalar
                // fields all three pairs name the same type. For the two array fields, the first
                // pair is the array type with e18_arr and the other two name the element type.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Config);
                a_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                // The optional eMatType marks this string as a URL. Only this descriptor and
                // indexProgressShowColor's pass an eMatType.
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string),
                    EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back, eMatType: EMatType.e1_url);
                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool),
                    EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
                // Index numbers are not contiguous; 13 is followed by 15, and 15 by 20. Lookups go
                // by key, so gaps do no harm, but a new field must take an unused number and use
                // it in the descriptor, the index map and both switch tables.
                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "",
                    typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int),
                    EBaseType.e6_int, typeof(int),
                    EBaseType.e6_int, typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "",
                    typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back, eMatType: EMatType.e4_color);
                // Enum fields use EBaseType.e17_enum with the enum type in all three pairs. The
                // setter turns incoming values into the enum through Convert.ToInt32 and a cast,
                // so they travel as integers.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过",
                    typeof(EGetPastState), EBaseType.e17_enum, typeof(EGetPastState), EBaseType.e17_enum,
                    typeof(EGetPastState), EBaseType.e17_enum, EFieldWeType.Config);
                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool),
                    EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int),
                    EBaseType.e6_int, typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Config);
                a_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int),
                    EBaseType.e6_int, typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "",
                    typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                // Index 50 and name ms_url match the AField attribute on the ms_url declaration.
                // The maps hold the wrapper built from this hand-made descriptor, not from the
                // attribute.
                a_ms_url = new AField(50, "ms_url", "ms_url", "", typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, EFieldWeType.Config);
                a_chord_type = new AField(53, "chord_type", "和弦模式", "0=单弦弹奏█1=单个和弦弹奏█2=和弦等待█3=和弦节奏",
                    typeof(ChordGameType), EBaseType.e17_enum,
                    typeof(ChordGameType), EBaseType.e17_enum, typeof(ChordGameType), EBaseType.e17_enum,
                    EFieldWeType.Config);
                a_remind_url = new AField(55, "remind_url", "一段时间没弹之后的提示音频", "一段时间没弹之后的提示音频",
                    typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_error_back_ratio = new AField(57, "error_back_ratio", "和弦走谱练习，回退的错误率", "和弦走谱练习，回退的错误率",
                    typeof(float), EBaseType.e8_float,
                    typeof(float), EBaseType.e8_float, typeof(float), EBaseType.e8_float, EFieldWeType.Config);
                a_isShowChord = new AField(59, "isShowChord", "和弦走谱练习，是否展示和弦图", "和弦走谱练习，是否展示和弦图",
                    typeof(bool), EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
                a_play_url = new AField(61, "play_url", "单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图", "单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图",
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_timeoutShowSkipBtnTime = new AField(64, "timeoutShowSkipBtnTime", "超时显示跳过按钮的时间", "和弦走谱练习，是否展示和弦图",
                    typeof(int), EBaseType.e6_int, typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                // Array descriptor: typeof(string[]) with e18_arr, then string with e12_string as
                // the element type. Its description text gives different roles to element 0 and
                // element 1.
                a_error_wait_voice_arr = new AField(65, "error_wait_voice_arr", "弹错等待音频数组", "弹错等待音频数组index0=弹错音, index1=进调音器音",
                    typeof(string[]), EBaseType.e18_arr, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_rule = new AField(66, "rule", "音频引导", "", typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, EFieldWeType.Back);
                a_is_show_score_page = new AField(120, "is_show_score_page", "是否显示评分页", "", typeof(bool),
                    EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
                a_diy_chord_arr = new AField(122, "diy_chord_arr", "和弦数据", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_video_url = new AField(130, "video_url", "背景视频", "", typeof(string), EBaseType.e12_string,
                    typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, EFieldWeType.Back);
                a_chords = new AField(131, "chords", "和弦数组", "", typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, EFieldWeType.Back);
                a_study_time = new AField(132, "study_time", "和弦数组-整组的练习次数", "", typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                // Indices here jump to 3300, 3326 and 3330, and then to 6000–6005. The two switch
                // tables list them in the same ascending order as the index map.
                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.e1_bool,
                    typeof(bool), EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, EFieldWeType.Back);
                // isShowPlayManageClickView and id are the only fields tagged
                // EFieldWeType.BackOnLoad. The rest use Config (interact_type, getPastState,
                // local_fialCount, ms_url, chord_type, error_back_ratio) or Back.
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "",
                    typeof(bool), EBaseType.e1_bool,
                    typeof(bool), EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.BackOnLoad);
                a_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, EFieldWeType.BackOnLoad);
                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int,
                    typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                // The int[] descriptor has int as its element type. Values reach the field through
                // CArray.CopyNewArr<int> in the setter, and GetNewFieldObj produces new int[len1]
                // for it.
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]),
                    EBaseType.e18_arr, typeof(int),
                    EBaseType.e6_int, typeof(int), EBaseType.e6_int, EFieldWeType.Back);
                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.e1_bool,
                    typeof(bool), EBaseType.e1_bool,
                    typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "",
                    typeof(string), EBaseType.e12_string, typeof(string),
                    EBaseType.e12_string, typeof(string), EBaseType.e12_string, EFieldWeType.Back);
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.e8_float,
                    typeof(float), EBaseType.e8_float,
                    typeof(float), EBaseType.e8_float, EFieldWeType.Back);
                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "",
                    typeof(bool), EBaseType.e1_bool, typeof(bool),
                    EBaseType.e1_bool, typeof(bool), EBaseType.e1_bool, EFieldWeType.Back);
            }



            // Per-instance wrappers are created once per object, under a null check on the first
            // one. They come after the descriptor block because each WeField receives its
            // descriptor in the constructor; on a fresh process the descriptors would otherwise
            // still be null.
            if (o__interact_type == null)
            {
                o__interact_type = new WeField(this, a_interact_type);
                o__name = new WeField(this, a_name);
                o__tipsText_start = new WeField(this, a_tipsText_start);
                o__tipsMp3Url_start = new WeField(this, a_tipsMp3Url_start);
                o__isHasCountDown = new WeField(this, a_isHasCountDown);
                o__tipsText_startTime = new WeField(this, a_tipsText_startTime);
                o__tipsText_endTime = new WeField(this, a_tipsText_endTime);
                o__tipsText = new WeField(this, a_tipsText);
                o__tipsText_sub = new WeField(this, a_tipsText_sub);
                o__helpVideo_url = new WeField(this, a_helpVideo_url);
                o__indexProgressShowColor = new WeField(this, a_indexProgressShowColor);
                o__getPastState = new WeField(this, a_getPastState);
                o__is_reminder_replay = new WeField(this, a_is_reminder_replay);
                o__local_fialCount = new WeField(this, a_local_fialCount);
                o__module_final_audio_url = new WeField(this, a_module_final_audio_url);
                o__is_customization = new WeField(this, a_is_customization);
                o__full_ms = new WeField(this, a_full_ms);
                o__score_id = new WeField(this, a_score_id);
                o__score_lesson_id = new WeField(this, a_score_lesson_id);
                o__score_name = new WeField(this, a_score_name);
                o__ms_url = new WeField(this, a_ms_url);
                o__chord_type = new WeField(this, a_chord_type);
                o__remind_url = new WeField(this, a_remind_url);
                o__error_back_ratio = new WeField(this, a_error_back_ratio);
                o__isShowChord = new WeField(this, a_isShowChord);
                o__play_url = new WeField(this, a_play_url);
                o__timeoutShowSkipBtnTime = new WeField(this, a_timeoutShowSkipBtnTime);
                o__error_wait_voice_arr = new WeField(this, a_error_wait_voice_arr);
                o__rule = new WeField(this, a_rule);
                o__is_show_score_page = new WeField(this, a_is_show_score_page);
                o__diy_chord_arr = new WeField(this, a_diy_chord_arr);
                o__video_url = new WeField(this, a_video_url);
                o__chords = new WeField(this, a_chords);
                o__study_time = new WeField(this, a_study_time);
                o__isAuditionPlay = new WeField(this, a_isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this, a_isShowPlayManageClickView);
                o__id = new WeField(this, a_id);
                o__is_hide = new WeField(this, a_is_hide);
                o__relearn_index_arr = new WeField(this, a_relearn_index_arr);
                o__is_skip = new WeField(this, a_is_skip);
                o__one_chord_finish_data = new WeField(this, a_one_chord_finish_data);
                o__skip_time = new WeField(this, a_skip_time);
                o__show_notyet_button = new WeField(this, a_show_notyet_button);
            }




            // Registers each wrapper under the same integer its descriptor was created with. For
            // example, key 57 here, index 57 in a_error_back_ratio, and case 57 in the indexer and
            // GetNewFieldObj must all refer to error_back_ratio.
            __fieldIndex_fieldDic[10] = o__interact_type;
            __fieldIndex_fieldDic[11] = o__name;
            __fieldIndex_fieldDic[12] = o__tipsText_start;
            __fieldIndex_fieldDic[13] = o__tipsMp3Url_start;
            __fieldIndex_fieldDic[15] = o__isHasCountDown;
            __fieldIndex_fieldDic[20] = o__tipsText_startTime;
            __fieldIndex_fieldDic[22] = o__tipsText_endTime;
            __fieldIndex_fieldDic[23] = o__tipsText;
            __fieldIndex_fieldDic[24] = o__tipsText_sub;
            __fieldIndex_fieldDic[26] = o__helpVideo_url;
            __fieldIndex_fieldDic[30] = o__indexProgressShowColor;
            __fieldIndex_fieldDic[32] = o__getPastState;
            __fieldIndex_fieldDic[33] = o__is_reminder_replay;
            __fieldIndex_fieldDic[35] = o__local_fialCount;
            __fieldIndex_fieldDic[37] = o__module_final_audio_url;
            __fieldIndex_fieldDic[38] = o__is_customization;
            __fieldIndex_fieldDic[39] = o__full_ms;
            __fieldIndex_fieldDic[40] = o__score_id;
            __fieldIndex_fieldDic[41] = o__score_lesson_id;
            __fieldIndex_fieldDic[42] = o__score_name;
            __fieldIndex_fieldDic[50] = o__ms_url;
            __fieldIndex_fieldDic[53] = o__chord_type;
            __fieldIndex_fieldDic[55] = o__remind_url;
            __fieldIndex_fieldDic[57] = o__error_back_ratio;
            __fieldIndex_fieldDic[59] = o__isShowChord;
            __fieldIndex_fieldDic[61] = o__play_url;
            __fieldIndex_fieldDic[64] = o__timeoutShowSkipBtnTime;
            __fieldIndex_fieldDic[65] = o__error_wait_voice_arr;
            __fieldIndex_fieldDic[66] = o__rule;
            __fieldIndex_fieldDic[120] = o__is_show_score_page;
            __fieldIndex_fieldDic[122] = o__diy_chord_arr;
            __fieldIndex_fieldDic[130] = o__video_url;
            __fieldIndex_fieldDic[131] = o__chords;
            __fieldIndex_fieldDic[132] = o__study_time;
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            __fieldIndex_fieldDic[6000] = o__is_hide;
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;





			// Second map, keyed by the name string given to each descriptor. It points at the same
			// WeField objects as the index map, so the name "chords" and the key 131 yield the
			// same object.
			__fieldName_fieldDic["interact_type"] = o__interact_type;
			__fieldName_fieldDic["name"] = o__name;
			__fieldName_fieldDic["tipsText_start"] = o__tipsText_start;
			__fieldName_fieldDic["tipsMp3Url_start"] = o__tipsMp3Url_start;
			__fieldName_fieldDic["isHasCountDown"] = o__isHasCountDown;
			__fieldName_fieldDic["tipsText_startTime"] = o__tipsText_startTime;
			__fieldName_fieldDic["tipsText_endTime"] = o__tipsText_endTime;
			__fieldName_fieldDic["tipsText"] = o__tipsText;
			__fieldName_fieldDic["tipsText_sub"] = o__tipsText_sub;
			__fieldName_fieldDic["helpVideo_url"] = o__helpVideo_url;
			__fieldName_fieldDic["indexProgressShowColor"] = o__indexProgressShowColor;
			__fieldName_fieldDic["getPastState"] = o__getPastState;
			__fieldName_fieldDic["is_reminder_replay"] = o__is_reminder_replay;
			__fieldName_fieldDic["local_fialCount"] = o__local_fialCount;
			__fieldName_fieldDic["module_final_audio_url"] = o__module_final_audio_url;
			__fieldName_fieldDic["is_customization"] = o__is_customization;
			__fieldName_fieldDic["full_ms"] = o__full_ms;
			__fieldName_fieldDic["score_id"] = o__score_id;
			__fieldName_fieldDic["score_lesson_id"] = o__score_lesson_id;
			__fieldName_fieldDic["score_name"] = o__score_name;
			__fieldName_fieldDic["ms_url"] = o__ms_url;
			__fieldName_fieldDic["chord_type"] = o__chord_type;
			__fieldName_fieldDic["remind_url"] = o__remind_url;
			__fieldName_fieldDic["error_back_ratio"] = o__error_back_ratio;
			__fieldName_fieldDic["isShowChord"] = o__isShowChord;
			__fieldName_fieldDic["play_url"] = o__play_url;
			__fieldName_fieldDic["timeoutShowSkipBtnTime"] = o__timeoutShowSkipBtnTime;
			__fieldName_fieldDic["error_wait_voice_arr"] = o__error_wait_voice_arr;
			__fieldName_fieldDic["rule"] = o__rule;
			__fieldName_fieldDic["is_show_score_page"] = o__is_show_score_page;
			__fieldName_fieldDic["diy_chord_arr"] = o__diy_chord_arr;
			__fieldName_fieldDic["video_url"] = o__video_url;
			__fieldName_fieldDic["chords"] = o__chords;
			__fieldName_fieldDic["study_time"] = o__study_time;
			__fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
			__fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
			__fieldName_fieldDic["id"] = o__id;
			__fieldName_fieldDic["is_hide"] = o__is_hide;
			__fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
			__fieldName_fieldDic["is_skip"] = o__is_skip;
			__fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
			__fieldName_fieldDic["skip_time"] = o__skip_time;
			__fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;

            // Only the index map is returned. The name map is filled by the same call and is read
            // from __fieldName_fieldDic directly.
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// Attaches an ATableShow to every descriptor. GetWeFieldDic runs first because on a fresh
        /// process the static descriptors may not exist yet, and the tableShow check below would
        /// then throw NullReferenceException.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();

            // The descriptors are static, so this block does its work once for the class. All
            // tableShow objects are created together under a check on the first one.
            if (a_interact_type.tableShow == null)
            {
                a_interact_type.tableShow = new ATableShow(a_interact_type);
                a_name.tableShow = new ATableShow(a_name);
                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start);
                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start);
                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown);
                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime);
                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime);
                a_tipsText.tableShow = new ATableShow(a_tipsText);
                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub);
                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url);
                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor);
                a_getPastState.tableShow = new ATableShow(a_getPastState);
                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay);
                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount);
                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url);
                a_is_customization.tableShow = new ATableShow(a_is_customization);
                a_full_ms.tableShow = new ATableShow(a_full_ms);
                a_score_id.tableShow = new ATableShow(a_score_id);
                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id);
                a_score_name.tableShow = new ATableShow(a_score_name);
                a_ms_url.tableShow = new ATableShow(a_ms_url);
                a_chord_type.tableShow = new ATableShow(a_chord_type);
                a_remind_url.tableShow = new ATableShow(a_remind_url);
                a_error_back_ratio.tableShow = new ATableShow(a_error_back_ratio);
                a_isShowChord.tableShow = new ATableShow(a_isShowChord);
                a_play_url.tableShow = new ATableShow(a_play_url);
                a_timeoutShowSkipBtnTime.tableShow = new ATableShow(a_timeoutShowSkipBtnTime);
                a_error_wait_voice_arr.tableShow = new ATableShow(a_error_wait_voice_arr);
                a_rule.tableShow = new ATableShow(a_rule);
                a_is_show_score_page.tableShow = new ATableShow(a_is_show_score_page);
                a_diy_chord_arr.tableShow = new ATableShow(a_diy_chord_arr);
                a_video_url.tableShow = new ATableShow(a_video_url);
                a_chords.tableShow = new ATableShow(a_chords);
                a_study_time.tableShow = new ATableShow(a_study_time);
                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay);
                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView);
                a_id.tableShow = new ATableShow(a_id);
                a_is_hide.tableShow = new ATableShow(a_is_hide);
                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr);
                a_is_skip.tableShow = new ATableShow(a_is_skip);
                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data);
                a_skip_time.tableShow = new ATableShow(a_skip_time);
                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button);
            }
        }
        //根据fieldIndex获取对应的值
        public override object this[int fieldIndex]
        {
            // Returns the current value boxed as object. Enums come back as their enum type, and
            // arrays as the array object this instance holds. An index with no case returns the
            // int 0 rather than null, which looks the same as a numeric field holding 0.
            get
            {
                switch (fieldIndex)
                {
                    // Case numbers match the descriptor indices and map keys set in GetWeFieldDic.
                    // GetNewFieldObj repeats the same list.
                    case 10: { return interact_type; }
                    case 11: { return name; }
                    case 12: { return tipsText_start; }
                    case 13: { return tipsMp3Url_start; }
                    case 15: { return isHasCountDown; }
                    case 20: { return tipsText_startTime; }
                    case 22: { return tipsText_endTime; }
                    case 23: { return tipsText; }
                    case 24: { return tipsText_sub; }
                    case 26: { return helpVideo_url; }
                    case 30: { return indexProgressShowColor; }
                    case 32: { return getPastState; }
                    case 33: { return is_reminder_replay; }
                    case 35: { return local_fialCount; }
                    case 37: { return module_final_audio_url; }
                    case 38: { return is_customization; }
                    case 39: { return full_ms; }
                    case 40: { return score_id; }
                    case 41: { return score_lesson_id; }
                    case 42: { return score_name; }
                    case 50: { return ms_url; }
                    case 53: { return chord_type; }
                    case 55: { return remind_url; }
                    case 57: { return error_back_ratio; }
                    case 59: { return isShowChord; }
                    case 61: { return play_url; }
                    case 64: { return timeoutShowSkipBtnTime; }
                    // Returns the field's own array, so element changes made through the result
                    // are seen by this instance.
                    case 65: { return error_wait_voice_arr; }
                    case 66: { return rule; }
                    case 120: { return is_show_score_page; }
                    case 122: { return diy_chord_arr; }
                    case 130: { return video_url; }
                    case 131: { return chords; }
                    case 132: { return study_time; }
                    case 3300: { return isAuditionPlay; }
                    case 3326: { return isShowPlayManageClickView; }
                    case 3330: { return id; }
                    case 6000: { return is_hide; }
                    case 6001: { return relearn_index_arr; }
                    case 6002: { return is_skip; }
                    case 6003: { return one_chord_finish_data; }
                    case 6004: { return skip_time; }
                    case 6005: { return show_notyet_button; }
                    default: { return 0; }
                }
            }

            //根据fieldIndex设置对应的值
            set
            {
                // Converts the incoming object to the field's type with System.Convert. For
                // example, Convert.ToInt32(2.5) gives 2 and Convert.ToInt32(3.5) gives 4, because
                // it rounds half to even. Convert.ToBoolean(1) gives true. A null value becomes 0,
                // false or the empty string. An index with no case falls through the switch and
                // changes nothing.
                try
                {
                    switch (fieldIndex)
                    {
                        case 10: { interact_type = Convert.ToInt32(value); break; }
                        case 11: { name = Convert.ToString(value); break; }
                        case 12: { tipsText_start = Convert.ToString(value); break; }
                        case 13: { tipsMp3Url_start = Convert.ToString(value); break; }
                        case 15: { isHasCountDown = Convert.ToBoolean(value); break; }
                        case 20: { tipsText_startTime = Convert.ToInt32(value); break; }
                        case 22: { tipsText_endTime = Convert.ToInt32(value); break; }
                        case 23: { tipsText = Convert.ToString(value); break; }
                        case 24: { tipsText_sub = Convert.ToString(value); break; }
                        case 26: { helpVideo_url = Convert.ToString(value); break; }
                        case 30: { indexProgressShowColor = Convert.ToString(value); break; }
                        // An enum value can arrive as anything Convert.ToInt32 accepts, such as 1
                        // or "1", and is then cast to the enum type. The cast does not check that
                        // the number names a defined member, so any int is stored as it is.
                        case 32: { getPastState = (EGetPastState)Convert.ToInt32(value); break; }
                        case 33: { is_reminder_replay = Convert.ToBoolean(value); break; }
                        case 35: { local_fialCount = Convert.ToInt32(value); break; }
                        case 37: { module_final_audio_url = Convert.ToString(value); break; }
                        case 38: { is_customization = Convert.ToInt32(value); break; }
                        case 39: { full_ms = Convert.ToString(value); break; }
                        case 40: { score_id = Convert.ToString(value); break; }
                        case 41: { score_lesson_id = Convert.ToString(value); break; }
                        case 42: { score_name = Convert.ToString(value); break; }
                        case 50: { ms_url = Convert.ToString(value); break; }
                        case 53: { chord_type = (ChordGameType)Convert.ToInt32(value); break; }
                        case 55: { remind_url = Convert.ToString(value); break; }
                        case 57: { error_back_ratio = Convert.ToSingle(value); break; }
                        case 59: { isShowChord = Convert.ToBoolean(value); break; }
                        case 61: { play_url = Convert.ToString(value); break; }
                        case 64: { timeoutShowSkipBtnTime = Convert.ToInt32(value); break; }
                        // Array fields skip System.Convert. The value goes through
                        // CArray.CopyNewArr, with the element type as the type argument.
                        case 65: { error_wait_voice_arr = CArray.CopyNewArr<string>(value); break; }
                        case 66: { rule = Convert.ToString(value); break; }
                        case 120: { is_show_score_page = Convert.ToBoolean(value); break; }
                        case 122: { diy_chord_arr = Convert.ToString(value); break; }
                        case 130: { video_url = Convert.ToString(value); break; }
                        case 131: { chords = Convert.ToString(value); break; }
                        case 132: { study_time = Convert.ToInt32(value); break; }
                        case 3300: { isAuditionPlay = Convert.ToBoolean(value); break; }
                        case 3326: { isShowPlayManageClickView = Convert.ToBoolean(value); break; }
                        case 3330: { id = Convert.ToString(value); break; }
                        case 6000: { is_hide = Convert.ToInt32(value); break; }
                        case 6001: { relearn_index_arr = CArray.CopyNewArr<int>(value); break; }
                        case 6002: { is_skip = Convert.ToBoolean(value); break; }
                        case 6003: { one_chord_finish_data = Convert.ToString(value); break; }
                        case 6004: { skip_time = Convert.ToSingle(value); break; }
                        case 6005: { show_notyet_button = Convert.ToBoolean(value); break; }
                    }
                }
                catch (Exception e)
                {
                    // A conversion failure lands here before the assignment happens, so the field
                    // keeps its previous value. Examples are Convert.ToInt32("abc") throwing
                    // FormatException and a number too large for int throwing OverflowException.
                    // The exception is logged, not rethrown. StackTrace(true) captures file and
                    // line information for the log.
                    var st = new StackTrace(true);
                    // When the index is registered in this instance's index map, the message names
                    // its WeField. If GetWeFieldDic has not yet filled the map, or the index has
                    // no entry, the raw index is logged instead.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    { 
						var w = __fieldIndex_fieldDic[fieldIndex]; 
						CLog.Ex(_tag, $"设置数据错误......field={w}.....value={value}", e, st); 
					}
					else 
					{ 
						CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", e, st); 
					}
                }
            }
        }



        //根据位置index获取新的字段对象,数组按长度新建
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            // For scalar fields this returns the current value, just like the indexer getter. Only
            // the two array fields produce a new object, sized by len1; len2 is not read. Unknown
            // indices return the int 0.
            switch (fieldIndex)
            {
                case 10: { return interact_type; }
                case 11: { return name; }
                case 12: { return tipsText_start; }
                case 13: { return tipsMp3Url_start; }
                case 15: { return isHasCountDown; }
                case 20: { return tipsText_startTime; }
                case 22: { return tipsText_endTime; }
                case 23: { return tipsText; }
                case 24: { return tipsText_sub; }
                case 26: { return helpVideo_url; }
                case 30: { return indexProgressShowColor; }
                case 32: { return getPastState; }
                case 33: { return is_reminder_replay; }
                case 35: { return local_fialCount; }
                case 37: { return module_final_audio_url; }
                case 38: { return is_customization; }
                case 39: { return full_ms; }
                case 40: { return score_id; }
                case 41: { return score_lesson_id; }
                case 42: { return score_name; }
                case 50: { return ms_url; }
                case 53: { return chord_type; }
                case 55: { return remind_url; }
                case 57: { return error_back_ratio; }
                case 59: { return isShowChord; }
                case 61: { return play_url; }
                case 64: { return timeoutShowSkipBtnTime; }
                // GetNewFieldObj(65, 4) returns a string[4] whose elements are all null. With len1
                // left at 0, it returns an empty string array. Neither case changes
                // error_wait_voice_arr.
                case 65: { return new string[len1]; }
                case 66: { return rule; }
                case 120: { return is_show_score_page; }
                case 122: { return diy_chord_arr; }
                case 130: { return video_url; }
                case 131: { return chords; }
                case 132: { return study_time; }
                case 3300: { return isAuditionPlay; }
                case 3326: { return isShowPlayManageClickView; }
                case 3330: { return id; }
                case 6000: { return is_hide; }
                // GetNewFieldObj(6001, 3) returns an int[3] holding 0, 0, 0. relearn_index_arr
                // itself keeps its current value.
                case 6001: { return new int[len1]; }
                case 6002: { return is_skip; }
                case 6003: { return one_chord_finish_data; }
                case 6004: { return skip_time; }
                case 6005: { return show_notyet_button; }
            } return 0;
        }
    }
}
