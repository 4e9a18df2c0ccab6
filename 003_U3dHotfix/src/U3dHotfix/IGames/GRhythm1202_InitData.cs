/*
 * Holds the start-up settings of the 1202 rhythm interaction as a WeProto record, so generic code
 * can reset, read, write and list each setting by numeric index or by name. Static AField
 * descriptors describe each setting once for the whole type. Each instance wraps those descriptors
 * in its own WeField objects and registers them in the inherited index and name dictionaries.
 * InitData resets the values and copies them onto the descriptors as defaults, and it has to call
 * GetWeFieldDic first because the descriptors stay null until that method runs. The integer
 * indexer and GetNewFieldObj switch on the same indexes that GetWeFieldDic registers, so a new
 * setting has to be added to InitData, GetWeFieldDic, GetTableShowData and both switch blocks
 * together.
 */
namespace U3dHotfix.IGames
{
    using System;
    using CSUtils;
    using CSUtils.WeProtoCore;
    using System.Collections.Generic;

    /// <summary>
    /// The proto number 1202 in this attribute is also the third component of m__TypeId and the
    /// fourth argument given to ATitle4 in GetTitle4, so all three have to change together if the
    /// number ever changes.
    /// </summary>
    [Serializable][AWeProto(1202)]
    public class GRhythm1202_InitData: IGInitData
    {
        /// <summary>
        /// Log category used only by the catch block of the indexer setter, when an incoming value
        /// cannot be converted to a field's type.
        /// </summary>
        private const string _tag = "GRhythm1202_InitData";
        /// <summary>
        /// Built once per type from the four integers 1, 1, 1202 and 1. The instance property
        /// m__typeId returns this same static object, so every instance reports an identical id.
        /// GetTitle4 passes the same four numbers to ATitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1202, 1);
        /// <summary>
        /// A literal copy of the namespace plus class name, repeated in the ATitle4 call below.
        /// Renaming the class or moving it to another namespace does not update this string, so it
        /// has to be edited by hand to stay equal to the real type name.
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1202_InitData";

        /// <summary>
        /// Exposes the shared static id through the overridden base member, so code that holds only
        /// an IGInitData reference still gets this type's id without knowing the concrete class.
        /// </summary>
        public override CInt4 m__typeId
        {
            get { return m__TypeId; }
        }
        
        /// <summary>
        /// Instance access to the static type tag, mirroring m__typeId, so callers typed as the
        /// base class can read the full type name string.
        /// </summary>
        public override string m__typeTag
        {
            get { return m__TypeTag; }
        }
    
        /// <summary>
        /// Factory for a blank object of the same proto type. It returns a brand new instance
        /// rather than a copy, so none of the current object's values carry over. Only the field
        /// initialisers declared in this class run at this point, for example isShowChord = true,
        /// timeoutShowSkipBtnTime = 60, study_time = 1 and pass_rate = 0.8f, until InitData or
        /// ClearData0 is called.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GRhythm1202_InitData();
        }
        
        /// <summary>
        /// Hook through which the base class clears the record. It hands all the work to InitData,
        /// so clearing and an explicit InitData call leave the object in the same state.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }
        
        /// <summary>
        /// Puts every setting back to its default and then records those defaults on the shared
        /// AField descriptors. String settings become empty strings rather than null, and
        /// relearn_index_arr becomes a zero-length array, so code reading lengths right after a
        /// reset needs no null checks. The values chosen here match the field initialisers where
        /// both exist, so a fresh object and a reset object agree.
        /// </summary>
        public void InitData()
        {
            interact_type = 0;
            name = "";
            tipsText_start = "";
            tipsMp3Url_start = "";
            isHasCountDown = false;
            tipsText_startTime = 0;
            tipsText_endTime = 0;
            tipsText = "";
            tipsText_sub = "";
            helpVideo_url = "";
            // The one string that does not reset to empty: a six-character colour string.
            // GetWeFieldDic gives this field the Color16 material type.
            indexProgressShowColor = "888888";
            // The enum resets to its e0_null member. The descriptor hint lists 0 as not passed and
            // 1 as passed.
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
        
            ms = "";
            // Resets to true, the same as the field initialiser, so a reset object still shows the
            // chord chart by default. The next line likewise restores the initialiser value of 60.
            isShowChord = true;
            timeoutShowSkipBtnTime = 60;
            rule = "";
            is_show_score_page = false;
            diy_chord_arr = "";
            video_url = "";
            // study_time resets to 1, not 0. The label reads as the practice count for the whole
            // chord group.
            study_time = 1;
            musicScore_track = 0;
            musicScore_headNum = 0;
            // Resets to 48, matching the field initialiser. The label describes it as the beat
            // width used when drawing the score.
            musicScore_baseNoteWidth = 48;
            bgt_video_url = "";
            mute = 0;
            video_adapt = 0;
            // Resets to the Mode_VideoExplain member. The mode descriptor hint lists video
            // explanation as option 0, recognition as 1 and voice explanation as 2.
            mode = GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode.Mode_VideoExplain;
            repeatCount = 0;
            duration_play_index = "";
            duration_highlight_index = "";
            is_recognization = false;
            is_open_metronome = false;
            ms_data_list = "";
            once_again_audio_url = "";
            // Resets to 4, matching the initialiser. repeatCount on the line before resets to 0,
            // so the two repeat settings start from different values.
            repeatCount_of_measure = 4;
            // Resets to 0.8f, the same value as the field initialiser. The descriptor types this
            // field as Float.
            pass_rate = 0.8f;
            isAuditionPlay = false;
            isShowPlayManageClickView = true;
            id = "";
            is_hide = 0;
            // Allocates a new empty array on each reset instead of sharing one array object
            // between instances, so writing into one object's array cannot change another
            // object's.
            relearn_index_arr = new int[]{};
            is_skip = false;
            one_chord_finish_data = "";
            // The integer literal 3 is widened to float here, because GetWeFieldDic declares
            // skip_time as Float. The stored value is 3.0f.
            skip_time = 3;
            show_notyet_button = false;
            
            // This call must come before the __defaultValue assignments. The a_ descriptors are
            // static fields that stay null until GetWeFieldDic creates them, so on the first reset
            // of this type every line below would throw NullReferenceException without it.
            GetWeFieldDic();
            // The descriptors are static, so these defaults are shared by all instances. Each
            // InitData call overwrites them with the same constants. The exception is
            // relearn_index_arr: its default becomes whichever empty array the most recent call
            // allocated.
            a_interact_type.__defaultValue = interact_type;
            a_name.__defaultValue = name;
            a_tipsText_start.__defaultValue = tipsText_start;
            a_tipsMp3Url_start.__defaultValue = tipsMp3Url_start;
            a_isHasCountDown.__defaultValue = isHasCountDown;
            a_tipsText_startTime.__defaultValue = tipsText_startTime;
            a_tipsText_endTime.__defaultValue = tipsText_endTime;
            a_tipsText.__defaultValue = tipsText;
            a_tipsText_sub.__defaultValue = tipsText_sub;
            a_helpVideo_url.__defaultValue = helpVideo_url;
            a_indexProgressShowColor.__defaultValue = indexProgressShowColor;
            a_getPastState.__defaultValue = getPastState;
            a_is_reminder_replay.__defaultValue = is_reminder_replay;
            a_local_fialCount.__defaultValue = local_fialCount;
            a_module_final_audio_url.__defaultValue = module_final_audio_url;
            a_is_customization.__defaultValue = is_customization;
            a_full_ms.__defaultValue = full_ms;
            a_score_id.__defaultValue = score_id;
            a_score_lesson_id.__defaultValue = score_lesson_id;
            a_score_name.__defaultValue = score_name;
        
            a_ms.__defaultValue = ms;
            a_isShowChord.__defaultValue = isShowChord;
            a_timeoutShowSkipBtnTime.__defaultValue = timeoutShowSkipBtnTime;
            a_rule.__defaultValue = rule;
            a_is_show_score_page.__defaultValue = is_show_score_page;
            a_diy_chord_arr.__defaultValue = diy_chord_arr;
            a_video_url.__defaultValue = video_url;
            a_study_time.__defaultValue = study_time;
            a_musicScore_track.__defaultValue = musicScore_track;
            a_musicScore_headNum.__defaultValue = musicScore_headNum;
            a_musicScore_baseNoteWidth.__defaultValue = musicScore_baseNoteWidth;
            a_bgt_video_url.__defaultValue = bgt_video_url;
            a_mute.__defaultValue = mute;
            a_video_adapt.__defaultValue = video_adapt;
            a_mode.__defaultValue = mode;
            a_repeatCount.__defaultValue = repeatCount;
            a_duration_play_index.__defaultValue = duration_play_index;
            a_duration_highlight_index.__defaultValue = duration_highlight_index;
            a_is_recognization.__defaultValue = is_recognization;
            a_is_open_metronome.__defaultValue = is_open_metronome;
            a_ms_data_list.__defaultValue = ms_data_list;
            a_once_again_audio_url.__defaultValue = once_again_audio_url;
            a_repeatCount_of_measure.__defaultValue = repeatCount_of_measure;
            a_pass_rate.__defaultValue = pass_rate;
            a_isAuditionPlay.__defaultValue = isAuditionPlay;
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue = id;
            a_is_hide.__defaultValue = is_hide;
            a_relearn_index_arr.__defaultValue = relearn_index_arr;
            a_is_skip.__defaultValue = is_skip;
            a_one_chord_finish_data.__defaultValue = one_chord_finish_data;
            a_skip_time.__defaultValue = skip_time;
            a_show_notyet_button.__defaultValue = show_notyet_button;
        }
        
        /// <summary>
        /// Reports nested WeProto objects owned by this record together with an int per object.
        /// This type adds no entries. It only guarantees a non-null result: null in gives a new
        /// empty dictionary, and an existing dictionary is returned unchanged. That lets a caller
        /// pass one dictionary along a chain of objects to collect their children.
        /// </summary>
        public override Dictionary<WeProto,int> GetSubWeProtoObjDic(Dictionary<WeProto,int> dic = null)
        {
            if(dic == null)
                dic = new Dictionary<WeProto, int>();
            return dic;
        }
        
        /// <summary>
        /// Type-wide cache of the title. It is static, so every instance shares the one ATitle4
        /// built on the first call.
        /// </summary>
        private static ATitle4 _title4;
        /// <summary>
        /// Builds the title lazily on first call and returns the cached one afterwards. The owner
        /// argument is whichever instance called first, so later callers get a title built from
        /// that first object, not from themselves. The integers 1, 1, 1202 and 1 repeat the
        /// components of m__TypeId. The type name string repeats m__TypeTag. The trailing arguments
        /// mark the type as Client and the file type as Common.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Once built, the title is never rebuilt. Changing the arguments below has no effect
            // on an ATitle4 object that already exists.
            if (_title4 != null) return _title4;
            _title4 = new ATitle4(this,1,1,1202,
                1,"U3dHotfix.IGames.GRhythm1202_InitData",null,null,"",(int)EFieldWeType.Client
                ,EFileType.Common
            );
            return _title4;
        }
        
        
        /// <summary>
        /// Each setting has a pair of fields. The static AField describes the setting for the whole
        /// type and is created once in GetWeFieldDic. The instance WeField binds that description
        /// to this object. Changes to a static half, such as its __defaultValue or tableShow, are
        /// seen by every instance.
        /// </summary>
        private static AField a_interact_type;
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

        private static AField a_ms;
        private WeField o__ms;
        
        /// <summary>
        /// The index 50 in this attribute is the same key that ms uses in GetWeFieldDic, the
        /// indexer and GetNewFieldObj. This file builds the runtime AField for the field separately
        /// in GetWeFieldDic instead of reading the attribute, so the index, name and EFieldWeType
        /// have to be kept in step in both places by hand.
        /// </summary>
        [AField(50,"ms","",10,eFieldWeType = EFieldWeType.Client)]
        public string ms;
        
        private static AField a_isShowChord;
        private WeField o__isShowChord;
        
        /// <summary>
        /// Labelled as whether chord charts are shown during chord-score practice. It is
        /// initialised to true, so a new object shows them until a value arrives through the
        /// indexer.
        /// </summary>
        [AField(51,"和弦走谱练习，是否展示和弦图","和弦走谱练习，是否展示和弦图",10,eFieldWeType = EFieldWeType.Save)]
        public bool isShowChord=true;
        
        private static AField a_timeoutShowSkipBtnTime;
        private WeField o__timeoutShowSkipBtnTime;
        
        /// <summary>
        /// Labelled as the time after which a skip button appears on timeout. The default is 60
        /// here and in InitData. No unit is stated in this code.
        /// </summary>
        [AField(52,"超时显示跳过按钮的时间","和弦走谱练习，是否展示和弦图",10,eFieldWeType = EFieldWeType.Save)]
        public int timeoutShowSkipBtnTime=60;
        
        private static AField a_rule;
        private WeField o__rule;
        
        /// <summary>
        /// Labelled as audio guidance. It is held as free text, and InitData resets it to an empty
        /// string.
        /// </summary>
        [AField(53,"音频引导","",10)]
        public string rule;
        
        private static AField a_is_show_score_page;
        private WeField o__is_show_score_page;
        
        /// <summary>
        /// Labelled as whether the score page is shown. It has no initialiser, so it starts false,
        /// as InitData also sets it.
        /// </summary>
        [AField(54,"是否显示评分页","",10)]
        public bool is_show_score_page;
    
        
        private static AField a_diy_chord_arr;
        private WeField o__diy_chord_arr;
        
        /// <summary>
        /// Labelled as chord data. Despite the _arr suffix it is a plain string, so any array
        /// structure is carried inside the text, and the setter stores whatever Convert.ToString
        /// produces.
        /// </summary>
        [AField(55,"和弦数据","",10)]
        public string diy_chord_arr;
        
        private static AField a_video_url;
        private WeField o__video_url;
        
        /// <summary>
        /// Labelled as background video. bgt_video_url below carries the same label, yet the two
        /// are separate fields with separate indexes, 56 and 62.
        /// </summary>
        [AField(56,"背景视频","",10)]
        public string video_url;
        
        private static AField a_study_time;
        private WeField o__study_time;
        
        /// <summary>
        /// Labelled as the practice count for the whole chord group. It defaults to 1, so one pass
        /// is the starting value.
        /// </summary>
        [AField(57,"和弦数组-整组的练习次数","",10)]
        public int study_time=1;
        
        private static AField a_musicScore_track;
        private WeField o__musicScore_track;
        
        /// <summary>
        /// Labelled as the track used when drawing the score. It defaults to 0 and is stored as a
        /// plain int with no range check in the setter.
        /// </summary>
        [AField(59,"绘制曲谱的轨道","",10)]
        public int musicScore_track=0;
        
        private static AField a_musicScore_headNum;
        private WeField o__musicScore_headNum;
        
        /// <summary>
        /// Labelled as the number of rest measures added at the start of the score. It defaults to
        /// 0, so no rests are added unless configured.
        /// </summary>
        [AField(60,"曲谱开始位置添加的休止符小节个数","",10)]
        public int musicScore_headNum=0;
        
        private static AField a_musicScore_baseNoteWidth;
        private WeField o__musicScore_baseNoteWidth;
        
        /// <summary>
        /// Labelled as the beat width used when drawing the score. It defaults to 48 both here and
        /// in InitData.
        /// </summary>
        [AField(61,"绘制曲谱beat宽度","",10)]
        public int musicScore_baseNoteWidth=48;
        
        private static AField a_bgt_video_url;
        private WeField o__bgt_video_url;
        
        /// <summary>
        /// Labelled as background video, like video_url. It resets to an empty string.
        /// </summary>
        [AField(62,"背景视频","",10)]
        public string bgt_video_url;
        
        private static AField a_mute;
        private WeField o__mute;
        
        /// <summary>
        /// Labelled as whether the video is muted, but typed int rather than bool. Because the
        /// setter uses Convert.ToInt32, an incoming true is stored as 1 and false as 0.
        /// </summary>
        [AField(63,"视频是否静音","",10)]
        public int mute=0;
        
        private static AField a_video_adapt;
        private WeField o__video_adapt;
        
        /// <summary>
        /// The hint lists 0 as short-edge fit, 1 as long-edge fit and 5 as stretch to full screen.
        /// The setter casts any integer to EVideoAdapt without checking it, so a value such as 3 is
        /// stored as is.
        /// </summary>
        [AField(64,"课内视频适配方式","0=短边适配█  1=长边适配█ 5=拉伸全屏适配",10)]
        public EVideoAdapt video_adapt;
        
        private static AField a_mode;
        private WeField o__mode;
        
        /// <summary>
        /// The hint lists 0 as video explanation, 1 as recognition and 2 as voice explanation. The
        /// setter casts the converted integer without checking that it names a member.
        /// </summary>
        [AField(65,"运行模式","0=视频讲解  1=识别  2=语音讲解",10)]
        public GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode mode;
        
        private static AField a_repeatCount;
        private WeField o__repeatCount;
        
        /// <summary>
        /// Labelled as the total number of demonstration or practice repeats. It defaults to 0,
        /// unlike the per-play measure count below, which defaults to 4.
        /// </summary>
        [AField(66,"示范或练习重复次数 - 总次数","",10)]
        public int repeatCount=0;
        
        private static AField a_duration_play_index;
        private WeField o__duration_play_index;
        
        /// <summary>
        /// Labelled as playing certain measures from a given time in the video. It is kept as a
        /// string, so any time-to-measure pairs are encoded inside the text.
        /// </summary>
        [AField(68,"视频某时间开始播放某些小节","",10)]
        public string duration_play_index;
        
        private static AField a_duration_highlight_index;
        private WeField o__duration_highlight_index;
        
        /// <summary>
        /// Labelled as jumping to a given measure at a given video time and highlighting a beat.
        /// Like duration_play_index it is kept as text.
        /// </summary>
        [AField(69,"视频某时间跳转特定小节并高亮beat","",10)]
        public string duration_highlight_index;
        
        private static AField a_is_recognization;
        private WeField o__is_recognization;
        
        /// <summary>
        /// The explicit false equals the C# default. It is labelled as whether recognition is
        /// included.
        /// </summary>
        [AField(70,"是否带识别","",10)]
        public bool is_recognization=false;
        
        private static AField a_is_open_metronome;
        private WeField o__is_open_metronome;
        
        /// <summary>
        /// Labelled as whether the metronome is on. It starts false and resets to false.
        /// </summary>
        [AField(71,"是否开启节拍器","",10)]
        public bool is_open_metronome;
        
        private static AField a_ms_data_list;
        private WeField o__ms_data_list;
        
        /// <summary>
        /// Labelled as the preview rhythm array, held as a string and reset to empty.
        /// </summary>
        [AField(72,"预览-节奏数组","",10)]
        public string ms_data_list;
        
        private static AField a_once_again_audio_url;
        private WeField o__once_again_audio_url;
        
        /// <summary>
        /// Labelled as the voice clip for trying again. It is reset to empty.
        /// </summary>
        [AField(73,"再来一次语音","",10)]
        public string once_again_audio_url;
        
        private static AField a_repeatCount_of_measure;
        private WeField o__repeatCount_of_measure;
        
        /// <summary>
        /// Labelled as the number of measure plays per demonstration or practice pass. It defaults
        /// to 4.
        /// </summary>
        [AField(74,"示范或练习重复次数 - 每次播放小节次数","",10)]
        public int repeatCount_of_measure=4;
        
        private static AField a_pass_rate;
        private WeField o__pass_rate;
        
        /// <summary>
        /// Labelled as the practice pass rate. It defaults to 0.8f, and the setter parses incoming
        /// values with Convert.ToSingle.
        /// </summary>
        [AField(75,"护弦练习及格率","",10)]
        public float pass_rate=0.8f;
        
        /// <summary>
        /// The remaining pairs use indexes far above the 10 to 75 range: 3300, 3326, 3330 and 6000
        /// to 6005. The gaps are harmless because every lookup goes through dictionaries and switch
        /// statements, never through arrays sized by index.
        /// </summary>
        private static AField a_isAuditionPlay;
        private WeField o__isAuditionPlay;
        
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;
        
        private static AField a_id;
        private WeField o__id;
        
        private static AField a_is_hide;
        private WeField o__is_hide;
        
        /// <summary>
        /// The only array-valued setting. Its descriptor is typed ArrayLong1 with int elements, and
        /// GetNewFieldObj allocates a sized array for it instead of returning the current value.
        /// </summary>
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
        
        /// <summary>
        /// Returns the inherited index-to-WeField map and fills the name-to-WeField map at the same
        /// time. It works in three stages: create the static descriptors once per type, create this
        /// object's WeField wrappers once per object, then register the wrappers under both index
        /// and name. InitData and GetTableShowData both call it to make sure the descriptors exist.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty index map is the only marker that the work is done, so repeat calls
            // return the same dictionary object at once. If the map were cleared, the next call
            // would skip the two creation stages because of their own null checks and only
            // re-register the existing wrappers.
            if(__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }
            // a_interact_type serves as the marker for the whole group, because every descriptor
            // is created together in this block. A descriptor created anywhere else would not be
            // covered by this check.
            if (a_interact_type == null) 
            {
                // Arguments for each descriptor: field index, field name, label, hint text, then
                // three type and base-type pairs, the EFieldWeType category and the EMatType. For
                // scalar fields the three pairs are identical. For example, interact_type gets
                // index 10, int/Int three times, and category Client.
                a_interact_type = new AField(10,"interact_type","互动游戏类型id","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Client,EMatType.None);
                a_name = new AField(11,"name","互动游戏名字","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_tipsText_start = new AField(12,"tipsText_start","提示文字_开始时显示","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                // Among the descriptors created here, only this one uses EMatType.URL.
                // helpVideo_url, module_final_audio_url and the video fields are plain strings
                // with EMatType.None.
                a_tipsMp3Url_start = new AField(13,"tipsMp3Url_start","提示mp3 url_开始时显示","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.URL);
                // Labelled as whether a 3-2-1 countdown runs when the interaction starts.
                a_isHasCountDown = new AField(15,"isHasCountDown","互动开始时,是否有3 2 1 倒计时","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_tipsText_startTime = new AField(20,"tipsText_startTime","提示文字_游戏过程中的开始显示时间","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_tipsText_endTime = new AField(22,"tipsText_endTime","提示文字_游戏过程中的结束显示时间","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_tipsText = new AField(23,"tipsText","提示文字_游戏过程中的提示","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_tipsText_sub = new AField(24,"tipsText_sub","提示文字_游戏过程中的二级提示","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_helpVideo_url = new AField(26,"helpVideo_url","查看示范视频","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                // The only descriptor given a colour material type, passed through the named
                // argument eMatType. This is why indexProgressShowColor resets to a colour string
                // rather than an empty one.
                a_indexProgressShowColor = new AField(30,"indexProgressShowColor","进度条显示的文字颜色","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,eMatType:EMatType.Color16);
                // An enum descriptor, with Enum as the base type in all three pairs. Its hint
                // gives 0 as not passed and 1 as passed, and its category is Client rather than
                // Save.
                a_getPastState = new AField(32,"getPastState","课程完成类型/是否通过","0=未通过, 1=通过",typeof(EGetPastState),EBaseType.Enum,typeof(EGetPastState),EBaseType.Enum,typeof(EGetPastState),EBaseType.Enum,EFieldWeType.Client,EMatType.None);
                a_is_reminder_replay = new AField(33,"is_reminder_replay","互动结束是否在来一次","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                // Labelled as the count of failed attempts. Like interact_type, getPastState and
                // ms, it is categorised Client.
                a_local_fialCount = new AField(35,"local_fialCount","互动通过失败次数","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Client,EMatType.None);
                a_module_final_audio_url = new AField(37,"module_final_audio_url","结算页音频","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                // Labelled as the course type, with 0 and 1 as the two values. It is stored as an
                // int, not an enum, so the setter accepts any integer.
                a_is_customization = new AField(38,"is_customization","课程类型 0=教研 1=AI定制","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                // Labelled as the whole-piece data for AI-customised courses. The label says each
                // segment interaction picks its segment using site_data.
                a_full_ms = new AField(39,"full_ms","AI定制整首数据 - 各个分段互动根据site_data取不同分段","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_score_id = new AField(40,"score_id","AI定制 - 曲谱id","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_score_lesson_id = new AField(41,"score_lesson_id","AI定制 - 曲谱课程id","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_score_name = new AField(42,"score_name","AI定制 - 曲谱名","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
        
                // The label and name of this descriptor are both "ms". Its Client category matches
                // the eFieldWeType given in the attribute above the ms field.
                a_ms = new AField(50,"ms","ms","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Client,EMatType.None);
                a_isShowChord = new AField(51,"isShowChord","和弦走谱练习，是否展示和弦图","和弦走谱练习，是否展示和弦图",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_timeoutShowSkipBtnTime = new AField(52,"timeoutShowSkipBtnTime","超时显示跳过按钮的时间","和弦走谱练习，是否展示和弦图",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_rule = new AField(53,"rule","音频引导","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_is_show_score_page = new AField(54,"is_show_score_page","是否显示评分页","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_diy_chord_arr = new AField(55,"diy_chord_arr","和弦数据","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_video_url = new AField(56,"video_url","背景视频","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_study_time = new AField(57,"study_time","和弦数组-整组的练习次数","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_musicScore_track = new AField(59,"musicScore_track","绘制曲谱的轨道","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_musicScore_headNum = new AField(60,"musicScore_headNum","曲谱开始位置添加的休止符小节个数","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_musicScore_baseNoteWidth = new AField(61,"musicScore_baseNoteWidth","绘制曲谱beat宽度","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_bgt_video_url = new AField(62,"bgt_video_url","背景视频","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_mute = new AField(63,"mute","视频是否静音","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                // An enum descriptor using EVideoAdapt for all three pairs. The hint repeats the
                // adaptation options shown on the field attribute.
                a_video_adapt = new AField(64,"video_adapt","课内视频适配方式","0=短边适配█  1=长边适配█ 5=拉伸全屏适配",typeof(EVideoAdapt),EBaseType.Enum,typeof(EVideoAdapt),EBaseType.Enum,typeof(EVideoAdapt),EBaseType.Enum,EFieldWeType.Save,EMatType.None);
                // The mode enum type is nested inside GRhythm1202_ScoreRhythmStaticUI, so this
                // data class depends on that UI type for its field type.
                a_mode = new AField(65,"mode","运行模式","0=视频讲解  1=识别  2=语音讲解",typeof(GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode),EBaseType.Enum,typeof(GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode),EBaseType.Enum,typeof(GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode),EBaseType.Enum,EFieldWeType.Save,EMatType.None);
                a_repeatCount = new AField(66,"repeatCount","示范或练习重复次数 - 总次数","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_duration_play_index = new AField(68,"duration_play_index","视频某时间开始播放某些小节","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_duration_highlight_index = new AField(69,"duration_highlight_index","视频某时间跳转特定小节并高亮beat","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_is_recognization = new AField(70,"is_recognization","是否带识别","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_is_open_metronome = new AField(71,"is_open_metronome","是否开启节拍器","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_ms_data_list = new AField(72,"ms_data_list","预览-节奏数组","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_once_again_audio_url = new AField(73,"once_again_audio_url","再来一次语音","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                a_repeatCount_of_measure = new AField(74,"repeatCount_of_measure","示范或练习重复次数 - 每次播放小节次数","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_pass_rate = new AField(75,"pass_rate","护弦练习及格率","",typeof(float),EBaseType.Float,typeof(float),EBaseType.Float,typeof(float),EBaseType.Float,EFieldWeType.Save,EMatType.None);
                // Index 3300 starts the block of higher indexes. The descriptor is labelled as
                // whether audition playback is on.
                a_isAuditionPlay = new AField(3300,"isAuditionPlay","是否试听播放","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                // This descriptor and the id descriptor on the next line are the only two
                // categorised Cmp. All the others here are Save or Client.
                a_isShowPlayManageClickView = new AField(3326,"isShowPlayManageClickView","是否显示播放管理器点击视图","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Cmp,EMatType.None);
                a_id = new AField(3330,"id","服务器要使用的id","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Cmp,EMatType.None);
                // is_hide is an int, not a bool, so hiding is decided by the stored number rather
                // than true/false.
                a_is_hide = new AField(6000,"is_hide","AI定制 - 是否隐藏互动","",typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                // Unlike every scalar descriptor, the first type pair here is the array type int[]
                // with ArrayLong1, and the other two pairs give the element type int.
                a_relearn_index_arr = new AField(6001,"relearn_index_arr","AI定制 - 是否隐藏互动","",typeof(int[]),EBaseType.ArrayLong1,typeof(int),EBaseType.Int,typeof(int),EBaseType.Int,EFieldWeType.Save,EMatType.None);
                a_is_skip = new AField(6002,"is_skip","AI定制 - 是否显示跳过按钮","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
                a_one_chord_finish_data = new AField(6003,"one_chord_finish_data","AI定制 - 和弦学习进度数据","",typeof(string),EBaseType.String,typeof(string),EBaseType.String,typeof(string),EBaseType.String,EFieldWeType.Save,EMatType.None);
                // Declared Float, which is why InitData's integer 3 and the setter's
                // Convert.ToSingle both produce a float.
                a_skip_time = new AField(6004,"skip_time","AI定制 - 跳过显示时间","",typeof(float),EBaseType.Float,typeof(float),EBaseType.Float,typeof(float),EBaseType.Float,EFieldWeType.Save,EMatType.None);
                a_show_notyet_button = new AField(6005,"show_notyet_button","AI定制 - 是否显示还不会按钮","",typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,typeof(bool),EBaseType.Boolean,EFieldWeType.Save,EMatType.None);
            }
            // Wrappers belong to each instance, so a second object runs this block for itself even
            // though the static descriptors already exist. Each WeField receives this object and
            // its shared descriptor, and o__interact_type serves as the marker for the whole
            // group.
            if(o__interact_type  == null)
            {
                o__interact_type = new WeField(this,a_interact_type);
                o__name = new WeField(this,a_name);
                o__tipsText_start = new WeField(this,a_tipsText_start);
                o__tipsMp3Url_start = new WeField(this,a_tipsMp3Url_start);
                o__isHasCountDown = new WeField(this,a_isHasCountDown);
                o__tipsText_startTime = new WeField(this,a_tipsText_startTime);
                o__tipsText_endTime = new WeField(this,a_tipsText_endTime);
                o__tipsText = new WeField(this,a_tipsText);
                o__tipsText_sub = new WeField(this,a_tipsText_sub);
                o__helpVideo_url = new WeField(this,a_helpVideo_url);
                o__indexProgressShowColor = new WeField(this,a_indexProgressShowColor);
                o__getPastState = new WeField(this,a_getPastState);
                o__is_reminder_replay = new WeField(this,a_is_reminder_replay);
                o__local_fialCount = new WeField(this,a_local_fialCount);
                o__module_final_audio_url = new WeField(this,a_module_final_audio_url);
                o__is_customization = new WeField(this,a_is_customization);
                o__full_ms = new WeField(this,a_full_ms);
                o__score_id = new WeField(this,a_score_id);
                o__score_lesson_id = new WeField(this,a_score_lesson_id);
                o__score_name = new WeField(this,a_score_name);
        
                o__ms = new WeField(this,a_ms);
                o__isShowChord = new WeField(this,a_isShowChord);
                o__timeoutShowSkipBtnTime = new WeField(this,a_timeoutShowSkipBtnTime);
                o__rule = new WeField(this,a_rule);
                o__is_show_score_page = new WeField(this,a_is_show_score_page);
                o__diy_chord_arr = new WeField(this,a_diy_chord_arr);
                o__video_url = new WeField(this,a_video_url);
                o__study_time = new WeField(this,a_study_time);
                o__musicScore_track = new WeField(this,a_musicScore_track);
                o__musicScore_headNum = new WeField(this,a_musicScore_headNum);
                o__musicScore_baseNoteWidth = new WeField(this,a_musicScore_baseNoteWidth);
                o__bgt_video_url = new WeField(this,a_bgt_video_url);
                o__mute = new WeField(this,a_mute);
                o__video_adapt = new WeField(this,a_video_adapt);
                o__mode = new WeField(this,a_mode);
                o__repeatCount = new WeField(this,a_repeatCount);
                o__duration_play_index = new WeField(this,a_duration_play_index);
                o__duration_highlight_index = new WeField(this,a_duration_highlight_index);
                o__is_recognization = new WeField(this,a_is_recognization);
                o__is_open_metronome = new WeField(this,a_is_open_metronome);
                o__ms_data_list = new WeField(this,a_ms_data_list);
                o__once_again_audio_url = new WeField(this,a_once_again_audio_url);
                o__repeatCount_of_measure = new WeField(this,a_repeatCount_of_measure);
                o__pass_rate = new WeField(this,a_pass_rate);
                o__isAuditionPlay = new WeField(this,a_isAuditionPlay);
                o__isShowPlayManageClickView = new WeField(this,a_isShowPlayManageClickView);
                o__id = new WeField(this,a_id);
                o__is_hide = new WeField(this,a_is_hide);
                o__relearn_index_arr = new WeField(this,a_relearn_index_arr);
                o__is_skip = new WeField(this,a_is_skip);
                o__one_chord_finish_data = new WeField(this,a_one_chord_finish_data);
                o__skip_time = new WeField(this,a_skip_time);
                o__show_notyet_button = new WeField(this,a_show_notyet_button);
            }
             // Indexer assignment overwrites an existing key instead of throwing, so re-running
             // this registration is harmless. These keys have to match the switch cases in the
             // indexer and in GetNewFieldObj: an index registered here but missing there would
             // read back as 0 and ignore writes.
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
        
             __fieldIndex_fieldDic[50] = o__ms;
             __fieldIndex_fieldDic[51] = o__isShowChord;
             __fieldIndex_fieldDic[52] = o__timeoutShowSkipBtnTime;
             __fieldIndex_fieldDic[53] = o__rule;
             __fieldIndex_fieldDic[54] = o__is_show_score_page;
             __fieldIndex_fieldDic[55] = o__diy_chord_arr;
             __fieldIndex_fieldDic[56] = o__video_url;
             __fieldIndex_fieldDic[57] = o__study_time;
             __fieldIndex_fieldDic[59] = o__musicScore_track;
             __fieldIndex_fieldDic[60] = o__musicScore_headNum;
             __fieldIndex_fieldDic[61] = o__musicScore_baseNoteWidth;
             __fieldIndex_fieldDic[62] = o__bgt_video_url;
             __fieldIndex_fieldDic[63] = o__mute;
             __fieldIndex_fieldDic[64] = o__video_adapt;
             __fieldIndex_fieldDic[65] = o__mode;
             __fieldIndex_fieldDic[66] = o__repeatCount;
             __fieldIndex_fieldDic[68] = o__duration_play_index;
             __fieldIndex_fieldDic[69] = o__duration_highlight_index;
             __fieldIndex_fieldDic[70] = o__is_recognization;
             __fieldIndex_fieldDic[71] = o__is_open_metronome;
             __fieldIndex_fieldDic[72] = o__ms_data_list;
             __fieldIndex_fieldDic[73] = o__once_again_audio_url;
             __fieldIndex_fieldDic[74] = o__repeatCount_of_measure;
             __fieldIndex_fieldDic[75] = o__pass_rate;
             __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
             __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
             __fieldIndex_fieldDic[3330] = o__id;
             __fieldIndex_fieldDic[6000] = o__is_hide;
             __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
             __fieldIndex_fieldDic[6002] = o__is_skip;
             __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
             __fieldIndex_fieldDic[6004] = o__skip_time;
             __fieldIndex_fieldDic[6005] = o__show_notyet_button;
             // Name keys are the same strings passed as the name argument to each AField. This
             // allows lookup by name to reach the same WeField objects as lookup by index.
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
        
             __fieldName_fieldDic["ms"] = o__ms;
             __fieldName_fieldDic["isShowChord"] = o__isShowChord;
             __fieldName_fieldDic["timeoutShowSkipBtnTime"] = o__timeoutShowSkipBtnTime;
             __fieldName_fieldDic["rule"] = o__rule;
             __fieldName_fieldDic["is_show_score_page"] = o__is_show_score_page;
             __fieldName_fieldDic["diy_chord_arr"] = o__diy_chord_arr;
             __fieldName_fieldDic["video_url"] = o__video_url;
             __fieldName_fieldDic["study_time"] = o__study_time;
             __fieldName_fieldDic["musicScore_track"] = o__musicScore_track;
             __fieldName_fieldDic["musicScore_headNum"] = o__musicScore_headNum;
             __fieldName_fieldDic["musicScore_baseNoteWidth"] = o__musicScore_baseNoteWidth;
             __fieldName_fieldDic["bgt_video_url"] = o__bgt_video_url;
             __fieldName_fieldDic["mute"] = o__mute;
             __fieldName_fieldDic["video_adapt"] = o__video_adapt;
             __fieldName_fieldDic["mode"] = o__mode;
             __fieldName_fieldDic["repeatCount"] = o__repeatCount;
             __fieldName_fieldDic["duration_play_index"] = o__duration_play_index;
             __fieldName_fieldDic["duration_highlight_index"] = o__duration_highlight_index;
             __fieldName_fieldDic["is_recognization"] = o__is_recognization;
             __fieldName_fieldDic["is_open_metronome"] = o__is_open_metronome;
             __fieldName_fieldDic["ms_data_list"] = o__ms_data_list;
             __fieldName_fieldDic["once_again_audio_url"] = o__once_again_audio_url;
             __fieldName_fieldDic["repeatCount_of_measure"] = o__repeatCount_of_measure;
             __fieldName_fieldDic["pass_rate"] = o__pass_rate;
             __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
             __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
             __fieldName_fieldDic["id"] = o__id;
             __fieldName_fieldDic["is_hide"] = o__is_hide;
             __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
             __fieldName_fieldDic["is_skip"] = o__is_skip;
             __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
             __fieldName_fieldDic["skip_time"] = o__skip_time;
             __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;

            // Only the index map is returned. The name map is filled as a side effect and is
            // reached through the inherited field.
            return __fieldIndex_fieldDic;
        }
        
        /// <summary>
        /// Attaches table display settings to each static descriptor, once per type. It calls
        /// GetWeFieldDic first because the descriptors may still be null. After that, a non-null
        /// tableShow on a_interact_type skips the whole block on later calls. Every field gets
        /// EFieldShowType.Show with the same two strings, "0" and "100".
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            // Because tableShow lives on the shared static descriptor, the first instance to call
            // this method sets it for all instances of the type.
            if(a_interact_type.tableShow == null)
            {
                a_interact_type.tableShow = new ATableShow(a_interact_type,EFieldShowType.Show, "0", "100");
                a_name.tableShow = new ATableShow(a_name,EFieldShowType.Show, "0", "100");
                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start,EFieldShowType.Show, "0", "100");
                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start,EFieldShowType.Show, "0", "100");
                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown,EFieldShowType.Show, "0", "100");
                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime,EFieldShowType.Show, "0", "100");
                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime,EFieldShowType.Show, "0", "100");
                a_tipsText.tableShow = new ATableShow(a_tipsText,EFieldShowType.Show, "0", "100");
                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub,EFieldShowType.Show, "0", "100");
                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url,EFieldShowType.Show, "0", "100");
                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor,EFieldShowType.Show, "0", "100");
                a_getPastState.tableShow = new ATableShow(a_getPastState,EFieldShowType.Show, "0", "100");
                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay,EFieldShowType.Show, "0", "100");
                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount,EFieldShowType.Show, "0", "100");
                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url,EFieldShowType.Show, "0", "100");
                a_is_customization.tableShow = new ATableShow(a_is_customization,EFieldShowType.Show, "0", "100");
                a_full_ms.tableShow = new ATableShow(a_full_ms,EFieldShowType.Show, "0", "100");
                a_score_id.tableShow = new ATableShow(a_score_id,EFieldShowType.Show, "0", "100");
                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id,EFieldShowType.Show, "0", "100");
                a_score_name.tableShow = new ATableShow(a_score_name,EFieldShowType.Show, "0", "100");
        
                a_ms.tableShow = new ATableShow(a_ms,EFieldShowType.Show, "0", "100");
                a_isShowChord.tableShow = new ATableShow(a_isShowChord,EFieldShowType.Show, "0", "100");
                a_timeoutShowSkipBtnTime.tableShow = new ATableShow(a_timeoutShowSkipBtnTime,EFieldShowType.Show, "0", "100");
                a_rule.tableShow = new ATableShow(a_rule,EFieldShowType.Show, "0", "100");
                a_is_show_score_page.tableShow = new ATableShow(a_is_show_score_page,EFieldShowType.Show, "0", "100");
                a_diy_chord_arr.tableShow = new ATableShow(a_diy_chord_arr,EFieldShowType.Show, "0", "100");
                a_video_url.tableShow = new ATableShow(a_video_url,EFieldShowType.Show, "0", "100");
                a_study_time.tableShow = new ATableShow(a_study_time,EFieldShowType.Show, "0", "100");
                a_musicScore_track.tableShow = new ATableShow(a_musicScore_track,EFieldShowType.Show, "0", "100");
                a_musicScore_headNum.tableShow = new ATableShow(a_musicScore_headNum,EFieldShowType.Show, "0", "100");
                a_musicScore_baseNoteWidth.tableShow = new ATableShow(a_musicScore_baseNoteWidth,EFieldShowType.Show, "0", "100");
                a_bgt_video_url.tableShow = new ATableShow(a_bgt_video_url,EFieldShowType.Show, "0", "100");
                a_mute.tableShow = new ATableShow(a_mute,EFieldShowType.Show, "0", "100");
                a_video_adapt.tableShow = new ATableShow(a_video_adapt,EFieldShowType.Show, "0", "100");
                a_mode.tableShow = new ATableShow(a_mode,EFieldShowType.Show, "0", "100");
                a_repeatCount.tableShow = new ATableShow(a_repeatCount,EFieldShowType.Show, "0", "100");
                a_duration_play_index.tableShow = new ATableShow(a_duration_play_index,EFieldShowType.Show, "0", "100");
                a_duration_highlight_index.tableShow = new ATableShow(a_duration_highlight_index,EFieldShowType.Show, "0", "100");
                a_is_recognization.tableShow = new ATableShow(a_is_recognization,EFieldShowType.Show, "0", "100");
                a_is_open_metronome.tableShow = new ATableShow(a_is_open_metronome,EFieldShowType.Show, "0", "100");
                a_ms_data_list.tableShow = new ATableShow(a_ms_data_list,EFieldShowType.Show, "0", "100");
                a_once_again_audio_url.tableShow = new ATableShow(a_once_again_audio_url,EFieldShowType.Show, "0", "100");
                a_repeatCount_of_measure.tableShow = new ATableShow(a_repeatCount_of_measure,EFieldShowType.Show, "0", "100");
                a_pass_rate.tableShow = new ATableShow(a_pass_rate,EFieldShowType.Show, "0", "100");
                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay,EFieldShowType.Show, "0", "100");
                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView,EFieldShowType.Show, "0", "100");
                a_id.tableShow = new ATableShow(a_id,EFieldShowType.Show, "0", "100");
                a_is_hide.tableShow = new ATableShow(a_is_hide,EFieldShowType.Show, "0", "100");
                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr,EFieldShowType.Show, "0", "100");
                a_is_skip.tableShow = new ATableShow(a_is_skip,EFieldShowType.Show, "0", "100");
                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data,EFieldShowType.Show, "0", "100");
                a_skip_time.tableShow = new ATableShow(a_skip_time,EFieldShowType.Show, "0", "100");
                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button,EFieldShowType.Show, "0", "100");
             }
        }
        
        /// <summary>
        /// Reads a setting by its numeric index, boxing value types. For example, this[65] returns
        /// the mode enum boxed as its enum type.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 10:
                        return interact_type;
                    case 11:
                        return name;
                    case 12:
                        return tipsText_start;
                    case 13:
                        return tipsMp3Url_start;
                    case 15:
                        return isHasCountDown;
                    case 20:
                        return tipsText_startTime;
                    case 22:
                        return tipsText_endTime;
                    case 23:
                        return tipsText;
                    case 24:
                        return tipsText_sub;
                    case 26:
                        return helpVideo_url;
                    case 30:
                        return indexProgressShowColor;
                    case 32:
                        return getPastState;
                    case 33:
                        return is_reminder_replay;
                    case 35:
                        return local_fialCount;
                    case 37:
                        return module_final_audio_url;
                    case 38:
                        return is_customization;
                    case 39:
                        return full_ms;
                    case 40:
                        return score_id;
                    case 41:
                        return score_lesson_id;
                    case 42:
                        return score_name;
        
                    case 50:
                        return ms;
                    case 51:
                        return isShowChord;
                    case 52:
                        return timeoutShowSkipBtnTime;
                    case 53:
                        return rule;
                    case 54:
                        return is_show_score_page;
                    case 55:
                        return diy_chord_arr;
                    case 56:
                        return video_url;
                    case 57:
                        return study_time;
                    case 59:
                        return musicScore_track;
                    case 60:
                        return musicScore_headNum;
                    case 61:
                        return musicScore_baseNoteWidth;
                    case 62:
                        return bgt_video_url;
                    case 63:
                        return mute;
                    case 64:
                        return video_adapt;
                    case 65:
                        return mode;
                    case 66:
                        return repeatCount;
                    case 68:
                        return duration_play_index;
                    case 69:
                        return duration_highlight_index;
                    case 70:
                        return is_recognization;
                    case 71:
                        return is_open_metronome;
                    case 72:
                        return ms_data_list;
                    case 73:
                        return once_again_audio_url;
                    case 74:
                        return repeatCount_of_measure;
                    case 75:
                        return pass_rate;
                    case 3300:
                        return isAuditionPlay;
                    case 3326:
                        return isShowPlayManageClickView;
                    case 3330:
                        return id;
                    case 6000:
                        return is_hide;
                    case 6001:
                        return relearn_index_arr;
                    case 6002:
                        return is_skip;
                    case 6003:
                        return one_chord_finish_data;
                    case 6004:
                        return skip_time;
                    case 6005:
                        return show_notyet_button;
                }
                // Unknown indexes, such as 14 or 58, return a boxed int 0 rather than null. A
                // caller therefore cannot tell a missing index from an int setting whose value is
                // 0.
                return 0;
            }
            // Writes a setting by index, converting the incoming object with System.Convert to the
            // field's type. An index with no case falls through the switch and is ignored without
            // any log.
            set
            {
               // Every conversion runs inside this try, so a bad value never escapes to the caller
               // as an exception. The target field keeps its previous value, because the
               // assignment happens only after the conversion returns.
               try
               {
                switch (fieldIndex)
                {
                    case 10:
                        // Convert.ToInt32 accepts boxed numbers, numeric strings and booleans. For
                        // example, 7L gives 7, "12" gives 12, true gives 1, 2.5 gives 2 and 3.5
                        // gives 4 (round half to even), and null gives 0. "abc" throws
                        // FormatException, which the catch below logs.
                        interact_type = Convert.ToInt32(value);
                        break;
                    case 11:
                        // Convert.ToString turns null into an empty string, so string settings
                        // written through the indexer never become null. Numbers are formatted
                        // with the current culture.
                        name = Convert.ToString(value);
                        break;
                    case 12:
                        tipsText_start = Convert.ToString(value);
                        break;
                    case 13:
                        tipsMp3Url_start = Convert.ToString(value);
                        break;
                    case 15:
                        // Convert.ToBoolean accepts bools, numbers (any non-zero number gives
                        // true) and the strings "True" or "False" in any letter case. Null gives
                        // false, while "1" or "yes" throws FormatException and is logged.
                        isHasCountDown = Convert.ToBoolean(value);
                        break;
                    case 20:
                        tipsText_startTime = Convert.ToInt32(value);
                        break;
                    case 22:
                        tipsText_endTime = Convert.ToInt32(value);
                        break;
                    case 23:
                        tipsText = Convert.ToString(value);
                        break;
                    case 24:
                        tipsText_sub = Convert.ToString(value);
                        break;
                    case 26:
                        helpVideo_url = Convert.ToString(value);
                        break;
                    case 30:
                        indexProgressShowColor = Convert.ToString(value);
                        break;
                    case 32:
                        // Enums pass through Convert.ToInt32 and then a cast, so a member name
                        // such as "e0_null" throws FormatException, while any integer, defined or
                        // not, is stored.
                        getPastState = (EGetPastState)Convert.ToInt32(value);
                        break;
                    case 33:
                        is_reminder_replay = Convert.ToBoolean(value);
                        break;
                    case 35:
                        local_fialCount = Convert.ToInt32(value);
                        break;
                    case 37:
                        module_final_audio_url = Convert.ToString(value);
                        break;
                    case 38:
                        is_customization = Convert.ToInt32(value);
                        break;
                    case 39:
                        full_ms = Convert.ToString(value);
                        break;
                    case 40:
                        score_id = Convert.ToString(value);
                        break;
                    case 41:
                        score_lesson_id = Convert.ToString(value);
                        break;
                    case 42:
                        score_name = Convert.ToString(value);
                        break;
        
                    case 50:
                        ms = Convert.ToString(value);
                        break;
                    case 51:
                        isShowChord = Convert.ToBoolean(value);
                        break;
                    case 52:
                        timeoutShowSkipBtnTime = Convert.ToInt32(value);
                        break;
                    case 53:
                        rule = Convert.ToString(value);
                        break;
                    case 54:
                        is_show_score_page = Convert.ToBoolean(value);
                        break;
                    case 55:
                        diy_chord_arr = Convert.ToString(value);
                        break;
                    case 56:
                        video_url = Convert.ToString(value);
                        break;
                    case 57:
                        study_time = Convert.ToInt32(value);
                        break;
                    case 59:
                        musicScore_track = Convert.ToInt32(value);
                        break;
                    case 60:
                        musicScore_headNum = Convert.ToInt32(value);
                        break;
                    case 61:
                        musicScore_baseNoteWidth = Convert.ToInt32(value);
                        break;
                    case 62:
                        bgt_video_url = Convert.ToString(value);
                        break;
                    case 63:
                        mute = Convert.ToInt32(value);
                        break;
                    case 64:
                        // The same integer-then-cast path as getPastState. A numeric string such
                        // as "5" becomes the enum value 5.
                        video_adapt = (EVideoAdapt)Convert.ToInt32(value);
                        break;
                    case 65:
                        // Mode values also go through the integer cast with no range check, so 3
                        // is stored even though the hint lists only 0 to 2.
                        mode = (GRhythm1202_ScoreRhythmStaticUI.GRhythm1202_Mode)Convert.ToInt32(value);
                        break;
                    case 66:
                        repeatCount = Convert.ToInt32(value);
                        break;
                    case 68:
                        duration_play_index = Convert.ToString(value);
                        break;
                    case 69:
                        duration_highlight_index = Convert.ToString(value);
                        break;
                    case 70:
                        is_recognization = Convert.ToBoolean(value);
                        break;
                    case 71:
                        is_open_metronome = Convert.ToBoolean(value);
                        break;
                    case 72:
                        ms_data_list = Convert.ToString(value);
                        break;
                    case 73:
                        once_again_audio_url = Convert.ToString(value);
                        break;
                    case 74:
                        repeatCount_of_measure = Convert.ToInt32(value);
                        break;
                    case 75:
                        // Convert.ToSingle parses strings with the current culture, so "0.75" may
                        // fail, and be logged, on a system whose decimal separator is a comma.
                        pass_rate = Convert.ToSingle(value);
                        break;
                    case 3300:
                        isAuditionPlay = Convert.ToBoolean(value);
                        break;
                    case 3326:
                        isShowPlayManageClickView = Convert.ToBoolean(value);
                        break;
                    case 3330:
                        id = Convert.ToString(value);
                        break;
                    case 6000:
                        is_hide = Convert.ToInt32(value);
                        break;
                    case 6001:
                        // Unlike the scalar cases, the array is assigned through the
                        // CopyNewArr<int> extension rather than System.Convert. Any exception it
                        // raises is handled by the same catch.
                        relearn_index_arr = value.CopyNewArr<int>();
                        break;
                    case 6002:
                        is_skip = Convert.ToBoolean(value);
                        break;
                    case 6003:
                        one_chord_finish_data = Convert.ToString(value);
                        break;
                    case 6004:
                        // Float conversion, as for pass_rate. A boxed int 3 becomes 3.0f.
                        skip_time = Convert.ToSingle(value);
                        break;
                    case 6005:
                        show_notyet_button = Convert.ToBoolean(value);
                        break;
                     }
               }
               catch(Exception  ex)
               {
                    // Passing true captures file and line information, so the log records where
                    // this failing write was called from, in addition to the exception's own
                    // trace.
                    var st = new System.Diagnostics.StackTrace(true);
                    // An unknown index never throws, so this check fails only when the map has no
                    // entry for a known index, for example when a write fails before GetWeFieldDic
                    // has filled the map on this instance. The log then shows the bare index
                    // instead of the WeField.
                    if(this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        var field = this.__fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag,String.Format("设置数据错误......field={0}.....value={1}",field,value),ex,st);
                    }else
                    {
                        CLog.Ex(_tag,String.Format("设置数据错误......index={0}.....value={1}",fieldIndex,value),ex,st);
                    }
               }
            }
        }

        /// <summary>
        /// Returns an object for a field's value. For every scalar and string index it returns the
        /// current value, just as the indexer getter does. Only index 6001 creates something new.
        /// len2 is not used by any case here.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1=0, int len2=0)
        {
              switch (fieldIndex)
              {
                    case 10:
                        return interact_type;
                    case 11:
                        return name;
                    case 12:
                        return tipsText_start;
                    case 13:
                        return tipsMp3Url_start;
                    case 15:
                        return isHasCountDown;
                    case 20:
                        return tipsText_startTime;
                    case 22:
                        return tipsText_endTime;
                    case 23:
                        return tipsText;
                    case 24:
                        return tipsText_sub;
                    case 26:
                        return helpVideo_url;
                    case 30:
                        return indexProgressShowColor;
                    case 32:
                        return getPastState;
                    case 33:
                        return is_reminder_replay;
                    case 35:
                        return local_fialCount;
                    case 37:
                        return module_final_audio_url;
                    case 38:
                        return is_customization;
                    case 39:
                        return full_ms;
                    case 40:
                        return score_id;
                    case 41:
                        return score_lesson_id;
                    case 42:
                        return score_name;
        
                    case 50:
                        return ms;
                    case 51:
                        return isShowChord;
                    case 52:
                        return timeoutShowSkipBtnTime;
                    case 53:
                        return rule;
                    case 54:
                        return is_show_score_page;
                    case 55:
                        return diy_chord_arr;
                    case 56:
                        return video_url;
                    case 57:
                        return study_time;
                    case 59:
                        return musicScore_track;
                    case 60:
                        return musicScore_headNum;
                    case 61:
                        return musicScore_baseNoteWidth;
                    case 62:
                        return bgt_video_url;
                    case 63:
                        return mute;
                    case 64:
                        return video_adapt;
                    case 65:
                        return mode;
                    case 66:
                        return repeatCount;
                    case 68:
                        return duration_play_index;
                    case 69:
                        return duration_highlight_index;
                    case 70:
                        return is_recognization;
                    case 71:
                        return is_open_metronome;
                    case 72:
                        return ms_data_list;
                    case 73:
                        return once_again_audio_url;
                    case 74:
                        return repeatCount_of_measure;
                    case 75:
                        return pass_rate;
                    case 3300:
                        return isAuditionPlay;
                    case 3326:
                        return isShowPlayManageClickView;
                    case 3330:
                        return id;
                    case 6000:
                        return is_hide;
                    case 6001:
                        // Returns a new zero-filled int array of length len1 without touching
                        // relearn_index_arr. For example, GetNewFieldObj(6001, 5) returns int[5].
                        // len1 = 0 gives an empty array, and a negative len1 throws
                        // OverflowException.
                        return new int[len1];
                    case 6002:
                        return is_skip;
                    case 6003:
                        return one_chord_finish_data;
                    case 6004:
                        return skip_time;
                     case 6005:
                        return show_notyet_button;
                 }
                 // As in the indexer getter, an unknown index returns a boxed int 0 rather than
                 // null.
                 return 0;
        }
    }
}
