/*
 * Holds the settings for one chord or rhythm interaction, tagged as protocol type 1013, and
 * exposes each field to generic code both by name and by a fixed numeric index. InitData, which
 * ClearData0 also reaches, resets every field, inherited ones included, and then stores those
 * values as defaults in the shared AField descriptors. GetWeFieldDic builds the static descriptors
 * once per type and the WeField wrappers once per instance, then fills the index and name
 * dictionaries. The int indexer and GetNewFieldObj map the same numbers onto fields through
 * switches, so an index must agree in every one of these places.
 */
using System;
using System.Collections.Generic;
using U3dUtils;
using CSUtils;
using CSUtils.WeProtoCore;
using UnityEngine;
using U3dCommon;
using CSXLua;
using static CSUtils.CLog;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// Serializable protocol object whose declared fields carry AField attributes. Most fields in
    /// the maps below are inherited from the IGInitData base, for example interact_type, name and
    /// id. The AWeProto number 1013 matches the third component of m__TypeId and the number passed
    /// to ATitle4.
    /// </summary>
    [Serializable]
	[AWeProto(1013)]
	public class GRhythm1013_InitData: IGInitData
	{
		#region
		/// <summary>
		/// Tag passed to CLog.Ex when the indexer setter fails to convert a value.
		/// </summary>
		private const string _tag = "GRhythm1013_InitData";
		/// <summary>
		/// Four-part type id. GetTitle4 passes the same numbers 1, 1, 1013, 1 to ATitle4, so a
		/// change here needs the same change there.
		/// </summary>
		public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1013, 1);
		/// <summary>
		/// Fully qualified type name kept as a string. GetTitle4 passes the same text to ATitle4.
		/// </summary>
		public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1013_InitData";
		/// <summary>
		/// The instance property returns the static value, so every instance of this class reports
		/// the same id.
		/// </summary>
		public override CInt4 m__typeId
		{
			get
			{
				return m__TypeId;
			}
		}
		
		/// <summary>
		/// Instance accessor for the static type tag, the same for all instances.
		/// </summary>
		public override string m__typeTag
		{
			get
			{
				return m__TypeTag;
			}
		}
		
		/// <summary>
		/// Factory for a blank instance of this exact type. The new object starts from the field
		/// initializers. This method does not call InitData itself.
		/// </summary>
		public override WeProto GetNewObj()
		{
			return new GRhythm1013_InitData();
		}
		#endregion

		#region -- fields --
		/// <summary>
		/// The attribute index 50 must match the AField built in GetWeFieldDic, the dictionary keys
		/// and the case 50 branches of both switches.
		/// </summary>
		[AField(50,"ms_url","",10,eFieldWeType=EFieldWeType.e1_Normal)]
		public string ms_url;

		/// <summary>
		/// The mode numbers 0 to 3 listed in the attribute comment are what the indexer setter
		/// receives. It casts the int straight to ChordGameType. The initializer and InitData both
		/// choose e3_chordRhythmFollow.
		/// </summary>
		[AField(53,"和弦模式","0=单弦弹奏█1=单个和弦弹奏█2=和弦等待█3=和弦节奏",10,eFieldWeType=EFieldWeType.e1_Normal)]
		public ChordGameType chord_type = ChordGameType.e3_chordRhythmFollow;

		/// <summary>
		/// Audio to play after a period with no playing. It is reset to an empty string, not null.
		/// </summary>
		[AField(55,"一段时间没弹之后的提示音频","一段时间没弹之后的提示音频",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public string remind_url;

		/// <summary>
		/// Defaults to 0.5 both here and in InitData. Writes through the indexer go through
		/// Convert.ToSingle, so an int 1 becomes 1.0f.
		/// </summary>
		[AField(57,"和弦走谱练习，回退的错误率","和弦走谱练习，回退的错误率",10,eFieldWeType=EFieldWeType.e1_Normal)]
		public float error_back_ratio = 0.5f;

		/// <summary>
		/// Defaults to true, so the chord diagram stays on unless the data turns it off.
		/// </summary>
		[AField(59,"和弦走谱练习，是否展示和弦图","和弦走谱练习，是否展示和弦图",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public bool isShowChord = true;

		/// <summary>
		/// String field with index 61. Like the other URL strings it is reset to empty, so callers
		/// see "" rather than null when nothing is configured.
		/// </summary>
		[AField(61,"单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图","单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public string play_url;

		/// <summary>
		/// Defaults to 60 in both the initializer and InitData. No unit is given in this code.
		/// </summary>
		[AField(64,"超时显示跳过按钮的时间","和弦走谱练习，是否展示和弦图",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public int timeoutShowSkipBtnTime = 60;

		/// <summary>
		/// Per the attribute comment, slot 0 is the wrong-note sound and slot 1 the tuner sound.
		/// InitData resets it to a zero-length array, so readers must check Length before using
		/// either slot.
		/// </summary>
		[AField(65,"弹错等待音频数组","弹错等待音频数组index0=弹错音, index1=进调音器音",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public string[] error_wait_voice_arr;

		/// <summary>
		/// Jagged array with one outer entry per beat. The inner slot is 0 for before playing, 1
		/// for wrong or missed, and 2 for correct. After InitData the outer array has length 0, and
		/// GetNewFieldObj allocates only the outer level.
		/// </summary>
		[AField(66,"beat强提醒二维数组","第一层对应beat，第二层0=弹之前，1=弹错/没弹，2=弹对",10,eFieldWeType=EFieldWeType.e2_AaJava)]
		public string[][] forced_tips_voice_arr;

		/// <summary>
		/// Carries EMatType.e1_ot_ToMp3Url, the same material type as tipsMp3Url_start. The other
		/// string fields use e0_null, except indexProgressShowColor.
		/// </summary>
		[AField(67,"节奏模式播放的背景","",10,eMatType=EMatType.e1_ot_ToMp3Url)]
		public string bgt_mp3_url;

		/// <summary>
		/// Index 120 starts a second range of indices. Indices do not need to be contiguous, only
		/// unique.
		/// </summary>
		[AField(120,"是否显示评分页","",10)]
		public bool is_show_score_page;

		/// <summary>
		/// Plain string. Whatever parsing it needs happens outside this class.
		/// </summary>
		[AField(122,"和弦数据","",10)]
		public string diy_chord_arr;

		/// <summary>
		/// Background video address, index 130, reset to an empty string.
		/// </summary>
		[AField(130,"背景视频","",10)]
		public string video_url;

		/// <summary>
		/// Chord list kept as one string with index 131. It is separate from diy_chord_arr, index
		/// 122.
		/// </summary>
		[AField(131,"和弦数组","",10)]
		public string chords;

		/// <summary>
		/// Number of times the whole chord group is practised. It defaults to 1 in both the
		/// initializer and InitData.
		/// </summary>
		[AField(132,"和弦数组-整组的练习次数","",10)]
		public int study_time = 1;

		/// <summary>
		/// Audio guidance string, index 133, the last field declared directly in this class.
		/// </summary>
		[AField(133,"音频引导","",10)]
		public string rule;
		#endregion

		#region -- partial code --
		/// <summary>
		/// Clearing routes to InitData. A cleared object therefore holds the same values as a
		/// freshly initialised one, and the shared AField defaults are rewritten as well.
		/// </summary>
		protected override void ClearData0()
		{
			InitData();
		}

		/// <summary>
		/// 初始化数据。
		/// </summary>
		public void InitData()
		{
			// Inherited fields are reset first, then the fields declared in this class, then the
			// local and higher-index inherited ones.
			interact_type=0;
			name="";
			tipsText_start="";
			tipsMp3Url_start="";
			isHasCountDown=false;
			tipsText_startTime=0;
			tipsText_endTime=0;
			tipsText="";
			tipsText_sub="";
			helpVideo_url="";
			// The one inherited string reset to a non-empty value, a six-hex-digit colour.
			indexProgressShowColor="888888";
			// The enum goes back to e0_null, the value the AField default for index 32 will then
			// record.
			getPastState= EGetPastState.e0_null;
			is_reminder_replay=false;
			// The failure counter is cleared here, so any clear or re-init also forgets earlier
			// failures.
			local_fialCount=0;
			module_final_audio_url="";
			is_customization= 0;
			full_ms="";
			score_id="";
			score_lesson_id="";
			score_name="";
			// These values repeat the field initializers above. Change both together, or a fresh
			// GetNewObj instance and a cleared instance will start from different values.
			ms_url="";
			chord_type = ChordGameType.e3_chordRhythmFollow;
			remind_url = ""; 
			error_back_ratio= 0.5f;
			isShowChord= true;
			play_url = "";
			timeoutShowSkipBtnTime = 60;
			// New empty arrays, not null, are created on each reset. Indexer reads of these fields
			// therefore never return null straight after InitData.
			error_wait_voice_arr = new string[0];
			// A zero-length outer array. No inner arrays exist until data is assigned.
			forced_tips_voice_arr = new string[0][];
			bgt_mp3_url = ""; 
			is_show_score_page= false;
			diy_chord_arr="";
			video_url="";
			chords="";
			study_time= 1;
			rule="";
			// Fields from here to the end are inherited ones with indices 3300 and above.
			isAuditionPlay = false;
			isShowPlayManageClickView= true;
			id="";
			is_hide= 0;
			// relearn_index_arr is emptied to a zero-length int array, matching the int element
			// type in its AField.
			relearn_index_arr = new int[0];
			is_skip= false;
			one_chord_finish_data="";
			// skip_time is reset to 3. Its AField declares it as a float, and the setter uses
			// Convert.ToSingle.
			skip_time = 3;
			show_notyet_button= false;
			// GetWeFieldDic has to run before the lines below. It creates the static a_
			// descriptors the first time it runs; without it, the first InitData on a fresh type
			// would dereference null AField fields.
			GetWeFieldDic();
			//生成代码时，自动赋值默认值
			a_interact_type.__defaultValue=(object)this.interact_type;
			// The a_ descriptors are static, so each InitData on any instance overwrites these
			// defaults. Scalar values come out identical each time, but the array defaults end up
			// pointing at the empty arrays of the instance that ran last.
			a_name.__defaultValue=(object)this.name;
			a_tipsText_start.__defaultValue=(object)this.tipsText_start;
			a_tipsMp3Url_start.__defaultValue=(object)this.tipsMp3Url_start;
			a_isHasCountDown.__defaultValue=(object)this.isHasCountDown;
			a_tipsText_startTime.__defaultValue=(object)this.tipsText_startTime;
			a_tipsText_endTime.__defaultValue=(object)this.tipsText_endTime;
			a_tipsText.__defaultValue=(object)this.tipsText;
			a_tipsText_sub.__defaultValue=(object)this.tipsText_sub;
			a_helpVideo_url.__defaultValue=(object)this.helpVideo_url;
			a_indexProgressShowColor.__defaultValue=(object)this.indexProgressShowColor;
			a_getPastState.__defaultValue=(object)this.getPastState;
			a_is_reminder_replay.__defaultValue=(object)this.is_reminder_replay;
			a_local_fialCount.__defaultValue=(object)this.local_fialCount;
			a_module_final_audio_url.__defaultValue=(object)this.module_final_audio_url;
			a_is_customization.__defaultValue=(object)this.is_customization;
			a_full_ms.__defaultValue=(object)this.full_ms;
			a_score_id.__defaultValue=(object)this.score_id;
			a_score_lesson_id.__defaultValue=(object)this.score_lesson_id;
			a_score_name.__defaultValue=(object)this.score_name;
			a_ms_url.__defaultValue=(object)this.ms_url;
			a_chord_type.__defaultValue=(object)this.chord_type;
			a_remind_url.__defaultValue=(object)this.remind_url;
			a_error_back_ratio.__defaultValue=(object)this.error_back_ratio;
			a_isShowChord.__defaultValue=(object)this.isShowChord;
			a_play_url.__defaultValue=(object)this.play_url;
			a_timeoutShowSkipBtnTime.__defaultValue=(object)this.timeoutShowSkipBtnTime;
			// The default stored is this instance's own array object, not a separate copy made
			// here.
			a_error_wait_voice_arr.__defaultValue=(object)this.error_wait_voice_arr;
			a_forced_tips_voice_arr.__defaultValue=(object)this.forced_tips_voice_arr;
			a_bgt_mp3_url.__defaultValue=(object)this.bgt_mp3_url;
			a_is_show_score_page.__defaultValue=(object)this.is_show_score_page;
			a_diy_chord_arr.__defaultValue=(object)this.diy_chord_arr;
			a_video_url.__defaultValue=(object)this.video_url;
			a_chords.__defaultValue=(object)this.chords;
			a_study_time.__defaultValue=(object)this.study_time;
			a_rule.__defaultValue=(object)this.rule;
			a_isAuditionPlay.__defaultValue=(object)this.isAuditionPlay;
			a_isShowPlayManageClickView.__defaultValue=(object)this.isShowPlayManageClickView;
			a_id.__defaultValue=(object)this.id;
			a_is_hide.__defaultValue=(object)this.is_hide;
			a_relearn_index_arr.__defaultValue=(object)this.relearn_index_arr;
			a_is_skip.__defaultValue=(object)this.is_skip;
			a_one_chord_finish_data.__defaultValue=(object)this.one_chord_finish_data;
			a_skip_time.__defaultValue=(object)this.skip_time;
			a_show_notyet_button.__defaultValue=(object)this.show_notyet_button;



		}
		#endregion

		#region -- auto build code --

		/// <summary>
		/// 获取所有的内部数据结构类型。
		/// </summary>
		/// <param name='dic'>
		/// 存储子协议的类型
		/// </param>
		public override Dictionary<WeProto,int> GetSubWeProtoObjDic(Dictionary<WeProto,int> dic=null)
		{
			// A null argument gets a fresh dictionary, so callers may pass nothing and still
			// receive a usable result.
			if(dic==null)
			{
				dic=new Dictionary<WeProto,int>();
			}

			// No field of this class is itself a WeProto, so nothing is added. The caller's
			// dictionary comes back unchanged, or empty if it was created above.
			return dic;
		}

		/// <summary>
		/// ATitle4
		/// </summary>
		private static ATitle4 _title4;
		/// <summary>
		/// 获取自定义属性标签 ATitle4。
		/// </summary>
		public override ATitle4 GetTitle4()
		{
			// The ATitle4 is cached in a static field, so all instances share the one created on
			// the first call.
			if(_title4!=null)
			{
				return _title4;
			}

			// The instance passed here is whichever object first called GetTitle4. Later callers
			// receive that same title object.
			_title4=new ATitle4(this,1,1,1013,1,"U3dHotfix.IGames.GRhythm1013_InitData",null,null,"",1,EFileType.e0_null);
			return _title4;
		}

		// 自定义字段 AField ///////////////////////////////////
		/// <summary>
		/// 字段 AField: interact_type
		/// </summary>
		private static AField a_interact_type;
		/// <summary>
		/// 私有字段: interact_type。name: interact_type , label: 互动游戏类型id;comment:
		/// </summary>
		private WeField o__interact_type;
		
		/// <summary>
		/// 字段 AField: name
		/// </summary>
		private static AField a_name;
		/// <summary>
		/// 私有字段: name。name: name , label: 互动游戏名字;comment:
		/// </summary>
		private WeField o__name;
		
		/// <summary>
		/// 字段 AField: tipsText_start
		/// </summary>
		private static AField a_tipsText_start;
		/// <summary>
		/// 私有字段: tipsText_start。name: tipsText_start , label: 提示文字_开始时显示;comment:
		/// </summary>
		private WeField o__tipsText_start;
		
		/// <summary>
		/// 字段 AField: tipsMp3Url_start
		/// </summary>
		private static AField a_tipsMp3Url_start;
		/// <summary>
		/// 私有字段: tipsMp3Url_start。name: tipsMp3Url_start , label: 提示mp3 url_开始时显示;comment:
		/// </summary>
		private WeField o__tipsMp3Url_start;
		
		/// <summary>
		/// 字段 AField: isHasCountDown
		/// </summary>
		private static AField a_isHasCountDown;
		/// <summary>
		/// 私有字段: isHasCountDown。name: isHasCountDown , label: 互动开始时,是否有3 2 1 倒计时;comment:
		/// </summary>
		private WeField o__isHasCountDown;
		
		/// <summary>
		/// 字段 AField: tipsText_startTime
		/// </summary>
		private static AField a_tipsText_startTime;
		/// <summary>
		/// 私有字段: tipsText_startTime。name: tipsText_startTime , label: 提示文字_游戏过程中的开始显示时间;comment:
		/// </summary>
		private WeField o__tipsText_startTime;
		
		/// <summary>
		/// 字段 AField: tipsText_endTime
		/// </summary>
		private static AField a_tipsText_endTime;
		/// <summary>
		/// 私有字段: tipsText_endTime。name: tipsText_endTime , label: 提示文字_游戏过程中的结束显示时间;comment:
		/// </summary>
		private WeField o__tipsText_endTime;
		
		/// <summary>
		/// 字段 AField: tipsText
		/// </summary>
		private static AField a_tipsText;
		/// <summary>
		/// 私有字段: tipsText。name: tipsText , label: 提示文字_游戏过程中的提示;comment:
		/// </summary>
		private WeField o__tipsText;
		
		/// <summary>
		/// 字段 AField: tipsText_sub
		/// </summary>
		private static AField a_tipsText_sub;
		/// <summary>
		/// 私有字段: tipsText_sub。name: tipsText_sub , label: 提示文字_游戏过程中的二级提示;comment:
		/// </summary>
		private WeField o__tipsText_sub;
		
		/// <summary>
		/// 字段 AField: helpVideo_url
		/// </summary>
		private static AField a_helpVideo_url;
		/// <summary>
		/// 私有字段: helpVideo_url。name: helpVideo_url , label: 查看示范视频;comment:
		/// </summary>
		private WeField o__helpVideo_url;
		
		/// <summary>
		/// 字段 AField: indexProgressShowColor
		/// </summary>
		private static AField a_indexProgressShowColor;
		/// <summary>
		/// 私有字段: indexProgressShowColor。name: indexProgressShowColor , label: 进度条显示的文字颜色;comment:
		/// </summary>
		private WeField o__indexProgressShowColor;
		
		/// <summary>
		/// 字段 AField: getPastState
		/// </summary>
		private static AField a_getPastState;
		/// <summary>
		/// 私有字段: getPastState。name: getPastState , label: 课程完成类型/是否通过;comment: 0=未通过, 1=通过
		/// </summary>
		private WeField o__getPastState;
		
		/// <summary>
		/// 字段 AField: is_reminder_replay
		/// </summary>
		private static AField a_is_reminder_replay;
		/// <summary>
		/// 私有字段: is_reminder_replay。name: is_reminder_replay , label: 互动结束是否在来一次;comment:
		/// </summary>
		private WeField o__is_reminder_replay;
		
		/// <summary>
		/// 字段 AField: local_fialCount
		/// </summary>
		private static AField a_local_fialCount;
		/// <summary>
		/// 私有字段: local_fialCount。name: local_fialCount , label: 互动通过失败次数;comment:
		/// </summary>
		private WeField o__local_fialCount;
		
		/// <summary>
		/// 字段 AField: module_final_audio_url
		/// </summary>
		private static AField a_module_final_audio_url;
		/// <summary>
		/// 私有字段: module_final_audio_url。name: module_final_audio_url , label: 结算页音频;comment:
		/// </summary>
		private WeField o__module_final_audio_url;
		
		/// <summary>
		/// 字段 AField: is_customization
		/// </summary>
		private static AField a_is_customization;
		/// <summary>
		/// 私有字段: is_customization。name: is_customization , label: 课程类型 0=教研 1=AI定制;comment:
		/// </summary>
		private WeField o__is_customization;
		
		/// <summary>
		/// 字段 AField: full_ms
		/// </summary>
		private static AField a_full_ms;
		/// <summary>
		/// 私有字段: full_ms。name: full_ms , label: AI定制整首数据 - 各个分段互动根据site_data取不同分段;comment:
		/// </summary>
		private WeField o__full_ms;
		
		/// <summary>
		/// 字段 AField: score_id
		/// </summary>
		private static AField a_score_id;
		/// <summary>
		/// 私有字段: score_id。name: score_id , label: AI定制 - 曲谱id;comment:
		/// </summary>
		private WeField o__score_id;
		
		/// <summary>
		/// 字段 AField: score_lesson_id
		/// </summary>
		private static AField a_score_lesson_id;
		/// <summary>
		/// 私有字段: score_lesson_id。name: score_lesson_id , label: AI定制 - 曲谱课程id;comment:
		/// </summary>
		private WeField o__score_lesson_id;
		
		/// <summary>
		/// 字段 AField: score_name
		/// </summary>
		private static AField a_score_name;
		/// <summary>
		/// 私有字段: score_name。name: score_name , label: AI定制 - 曲谱名;comment:
		/// </summary>
		private WeField o__score_name;
		
		/// <summary>
		/// 字段 AField: ms_url
		/// </summary>
		private static AField a_ms_url;
		/// <summary>
		/// 私有字段: ms_url。name: ms_url , label: ms_url;comment:
		/// </summary>
		private WeField o__ms_url;
		
		/// <summary>
		/// 字段 AField: chord_type
		/// </summary>
		private static AField a_chord_type;
		/// <summary>
		/// 私有字段: chord_type。name: chord_type , label: 和弦模式;comment: 0=单弦弹奏█1=单个和弦弹奏█2=和弦等待█3=和弦节奏
		/// </summary>
		private WeField o__chord_type;
			
		/// <summary>
		/// 字段 AField: remind_url
		/// </summary>
		private static AField a_remind_url;
		/// <summary>
		/// 私有字段: remind_url。name: remind_url , label: 一段时间没弹之后的提示音频;comment: 一段时间没弹之后的提示音频
		/// </summary>
		private WeField o__remind_url;
			
		/// <summary>
		/// 字段 AField: error_back_ratio
		/// </summary>
		private static AField a_error_back_ratio;
		/// <summary>
		/// 私有字段: error_back_ratio。name: error_back_ratio , label: 和弦走谱练习，回退的错误率;comment: 和弦走谱练习，回退的错误率
		/// </summary>
		private WeField o__error_back_ratio;
			
		/// <summary>
		/// 字段 AField: isShowChord
		/// </summary>
		private static AField a_isShowChord;
		/// <summary>
		/// 私有字段: isShowChord。name: isShowChord , label: 和弦走谱练习，是否展示和弦图;comment: 和弦走谱练习，是否展示和弦图
		/// </summary>
		private WeField o__isShowChord;
			
		/// <summary>
		/// 字段 AField: play_url
		/// </summary>
		private static AField a_play_url;
		/// <summary>
		/// 私有字段: play_url。name: play_url , label: 单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图;comment: 单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图
		/// </summary>
		private WeField o__play_url;
			
		/// <summary>
		/// 字段 AField: timeoutShowSkipBtnTime
		/// </summary>
		private static AField a_timeoutShowSkipBtnTime;
		/// <summary>
		/// 私有字段: timeoutShowSkipBtnTime。name: timeoutShowSkipBtnTime , label: 超时显示跳过按钮的时间;comment: 和弦走谱练习，是否展示和弦图
		/// </summary>
		private WeField o__timeoutShowSkipBtnTime;
			
		/// <summary>
		/// 字段 AField: error_wait_voice_arr
		/// </summary>
		private static AField a_error_wait_voice_arr;
		/// <summary>
		/// 私有字段: error_wait_voice_arr。name: error_wait_voice_arr , label: 弹错等待音频数组;comment: 弹错等待音频数组index0=弹错音, index1=进调音器音
		/// </summary>
		private WeField o__error_wait_voice_arr;
			
		/// <summary>
		/// 字段 AField: forced_tips_voice_arr
		/// </summary>
		private static AField a_forced_tips_voice_arr;
		/// <summary>
		/// 私有字段: forced_tips_voice_arr。name: forced_tips_voice_arr , label: beat强提醒二维数组;comment: 第一层对应beat，第二层0=弹之前，1=弹错/没弹，2=弹对
		/// </summary>
		private WeField o__forced_tips_voice_arr;
			
		/// <summary>
		/// 字段 AField: bgt_mp3_url
		/// </summary>
		private static AField a_bgt_mp3_url;
		/// <summary>
		/// 私有字段: bgt_mp3_url。name: bgt_mp3_url , label: 节奏模式播放的背景;comment:
		/// </summary>
		private WeField o__bgt_mp3_url;
			
		/// <summary>
		/// 字段 AField: is_show_score_page
		/// </summary>
		private static AField a_is_show_score_page;
		/// <summary>
		/// 私有字段: is_show_score_page。name: is_show_score_page , label: 是否显示评分页;comment:
		/// </summary>
		private WeField o__is_show_score_page;
			
		/// <summary>
		/// 字段 AField: diy_chord_arr
		/// </summary>
		private static AField a_diy_chord_arr;
		/// <summary>
		/// 私有字段: diy_chord_arr。name: diy_chord_arr , label: 和弦数据;comment:
		/// </summary>
		private WeField o__diy_chord_arr;
			
		/// <summary>
		/// 字段 AField: video_url
		/// </summary>
		private static AField a_video_url;
		/// <summary>
		/// 私有字段: video_url。name: video_url , label: 背景视频;comment:
		/// </summary>
		private WeField o__video_url;
			
		/// <summary>
		/// 字段 AField: chords
		/// </summary>
		private static AField a_chords;
		/// <summary>
		/// 私有字段: chords。name: chords , label: 和弦数组;comment:
		/// </summary>
		private WeField o__chords;
			
		/// <summary>
		/// 字段 AField: study_time
		/// </summary>
		private static AField a_study_time;
		/// <summary>
		/// 私有字段: study_time。name: study_time , label: 和弦数组-整组的练习次数;comment:
		/// </summary>
		private WeField o__study_time;
			
		/// <summary>
		/// 字段 AField: rule
		/// </summary>
		private static AField a_rule;
		/// <summary>
		/// 私有字段: rule。name: rule , label: 音频引导;comment:
		/// </summary>
		private WeField o__rule;
			
		/// <summary>
		/// 字段 AField: isAuditionPlay
		/// </summary>
		private static AField a_isAuditionPlay;
		/// <summary>
		/// 私有字段: isAuditionPlay。name: isAuditionPlay , label: 是否试听播放;comment:
		/// </summary>
		private WeField o__isAuditionPlay;
			
		/// <summary>
		/// 字段 AField: isShowPlayManageClickView
		/// </summary>
		private static AField a_isShowPlayManageClickView;
		/// <summary>
		/// 私有字段: isShowPlayManageClickView。name: isShowPlayManageClickView , label: 是否显示播放管理器点击视图;comment:
		/// </summary>
		private WeField o__isShowPlayManageClickView;
			
		/// <summary>
		/// 字段 AField: id
		/// </summary>
		private static AField a_id;
		/// <summary>
		/// 私有字段: id。name: id , label: 服务器要使用的id;comment:
		/// </summary>
		private WeField o__id;
			
		/// <summary>
		/// 字段 AField: is_hide
		/// </summary>
		private static AField a_is_hide;
		/// <summary>
		/// 私有字段: is_hide。name: is_hide , label: AI定制 - 是否隐藏互动;comment:
		/// </summary>
		private WeField o__is_hide;
			
		/// <summary>
		/// 字段 AField: relearn_index_arr
		/// </summary>
		private static AField a_relearn_index_arr;
		/// <summary>
		/// 私有字段: relearn_index_arr。name: relearn_index_arr , label: AI定制 - 是否隐藏互动;comment:
		/// </summary>
		private WeField o__relearn_index_arr;
			
		/// <summary>
		/// 字段 AField: is_skip
		/// </summary>
		private static AField a_is_skip;
		/// <summary>
		/// 私有字段: is_skip。name: is_skip , label: AI定制 - 是否显示跳过按钮;comment:
		/// </summary>
		private WeField o__is_skip;
			
		/// <summary>
		/// 字段 AField: one_chord_finish_data
		/// </summary>
		private static AField a_one_chord_finish_data;
		/// <summary>
		/// 私有字段: one_chord_finish_data。name: one_chord_finish_data , label: AI定制 - 和弦学习进度数据;comment:
		/// </summary>
		private WeField o__one_chord_finish_data;
			
		/// <summary>
		/// 字段 AField: skip_time
		/// </summary>
		private static AField a_skip_time;
		/// <summary>
		/// 私有字段: skip_time。name: skip_time , label: AI定制 - 跳过显示时间;comment:
		/// </summary>
		private WeField o__skip_time;
			
		/// <summary>
		/// 字段 AField: show_notyet_button
		/// </summary>
		private static AField a_show_notyet_button;
		/// <summary>
		/// 私有字段: show_notyet_button。name: show_notyet_button , label: AI定制 - 是否显示还不会按钮;comment:
		/// </summary>
		private WeField o__show_notyet_button;
			

		
		/// <summary>
		/// local 存储所有字段 AField 的 序号字段。
		/// </summary>
		public override Dictionary<int,WeField> GetWeFieldDic()
		{
			// The early return keys off the index dictionary only. The name dictionary is filled
			// in the same pass below, so the two stay in step as long as nothing else fills the
			// index dictionary alone.
			if(__fieldIndex_fieldDic.Count>0)
			{
				return __fieldIndex_fieldDic;
			}
			// a_interact_type acts as the flag for this whole block. Every descriptor is assigned
			// together, so testing one is enough to know all exist.
			if(a_interact_type==null)
			{
				// Each AField receives the index, the field name, the label, a comment, then three
				// type and base-type pairs, an EFieldWeType and an EMatType. For scalar fields the
				// three pairs are identical; for arrays the first pair is the array type and the
				// other two the element type.
				a_interact_type=new AField(10,"interact_type","互动游戏类型id","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_name=new AField(11,"name","互动游戏名字","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsText_start=new AField(12,"tipsText_start","提示文字_开始时显示","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsMp3Url_start=new AField(13,"tipsMp3Url_start","提示mp3 url_开始时显示","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e1_ot_ToMp3Url);
				a_isHasCountDown=new AField(15,"isHasCountDown","互动开始时,是否有3 2 1 倒计时","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsText_startTime=new AField(20,"tipsText_startTime","提示文字_游戏过程中的开始显示时间","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsText_endTime=new AField(22,"tipsText_endTime","提示文字_游戏过程中的结束显示时间","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsText=new AField(23,"tipsText","提示文字_游戏过程中的提示","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_tipsText_sub=new AField(24,"tipsText_sub","提示文字_游戏过程中的二级提示","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_helpVideo_url=new AField(26,"helpVideo_url","查看示范视频","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_indexProgressShowColor=new AField(30,"indexProgressShowColor","进度条显示的文字颜色","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e4_ot_KeyStringValue);
				// Enum fields are typed e17_ByteEnum. The indexer setter converts them through
				// Int32 before casting.
				a_getPastState=new AField(32,"getPastState","课程完成类型/是否通过","0=未通过, 1=通过",typeof(EGetPastState),EBaseType.e17_ByteEnum,typeof(EGetPastState),EBaseType.e17_ByteEnum,typeof(EGetPastState),EBaseType.e17_ByteEnum,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_is_reminder_replay=new AField(33,"is_reminder_replay","互动结束是否在来一次","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_local_fialCount=new AField(35,"local_fialCount","互动通过失败次数","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_module_final_audio_url=new AField(37,"module_final_audio_url","结算页音频","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_is_customization=new AField(38,"is_customization","课程类型 0=教研 1=AI定制","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_full_ms=new AField(39,"full_ms","AI定制整首数据 - 各个分段互动根据site_data取不同分段","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_score_id=new AField(40,"score_id","AI定制 - 曲谱id","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_score_lesson_id=new AField(41,"score_lesson_id","AI定制 - 曲谱课程id","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_score_name=new AField(42,"score_name","AI定制 - 曲谱名","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// ms_url and a few other fields are e1_Normal while most fields are e2_AaJava. The
				// attribute on the field declaration must carry the same flag.
				a_ms_url=new AField(50,"ms_url","ms_url","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_chord_type=new AField(53,"chord_type","和弦模式","0=单弦弹奏█1=单个和弦弹奏█2=和弦等待█3=和弦节奏",typeof(ChordGameType),EBaseType.e17_ByteEnum,typeof(ChordGameType),EBaseType.e17_ByteEnum,typeof(ChordGameType),EBaseType.e17_ByteEnum,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_remind_url=new AField(55,"remind_url","一段时间没弹之后的提示音频","一段时间没弹之后的提示音频",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_error_back_ratio=new AField(57,"error_back_ratio","和弦走谱练习，回退的错误率","和弦走谱练习，回退的错误率",typeof(float),EBaseType.e8_Float,typeof(float),EBaseType.e8_Float,typeof(float),EBaseType.e8_Float,EFieldWeType.e1_Normal,EMatType.e0_null);
				a_isShowChord=new AField(59,"isShowChord","和弦走谱练习，是否展示和弦图","和弦走谱练习，是否展示和弦图",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_play_url=new AField(61,"play_url","单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图","单弦弹奏和单个和弦弹奏模式，和弦对应的和弦指法图",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_timeoutShowSkipBtnTime=new AField(64,"timeoutShowSkipBtnTime","超时显示跳过按钮的时间","和弦走谱练习，是否展示和弦图",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// First pair string[] with e18_StringArr1, element pair string. GetNewFieldObj
				// uses this shape to allocate a one-dimensional string array.
				a_error_wait_voice_arr=new AField(65,"error_wait_voice_arr","弹错等待音频数组","弹错等待音频数组index0=弹错音, index1=进调音器音",typeof(string[]),EBaseType.e18_StringArr1,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// First pair string[][] with e19_StringArr2, element pair string, matching the
				// jagged field declared above.
				a_forced_tips_voice_arr=new AField(66,"forced_tips_voice_arr","beat强提醒二维数组","第一层对应beat，第二层0=弹之前，1=弹错/没弹，2=弹对",typeof(string[][]),EBaseType.e19_StringArr2,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_bgt_mp3_url=new AField(67,"bgt_mp3_url","节奏模式播放的背景","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e1_ot_ToMp3Url);
				a_is_show_score_page=new AField(120,"is_show_score_page","是否显示评分页","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_diy_chord_arr=new AField(122,"diy_chord_arr","和弦数据","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_video_url=new AField(130,"video_url","背景视频","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_chords=new AField(131,"chords","和弦数组","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_study_time=new AField(132,"study_time","和弦数组-整组的练习次数","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_rule=new AField(133,"rule","音频引导","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// Indices jump to 3300 here and to 6000 below. Any new field needs a number unused
				// in every map and switch in this class.
				a_isAuditionPlay=new AField(3300,"isAuditionPlay","是否试听播放","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// isShowPlayManageClickView and id are the only fields marked e10_Local.
				a_isShowPlayManageClickView=new AField(3326,"isShowPlayManageClickView","是否显示播放管理器点击视图","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e10_Local,EMatType.e0_null);
				a_id=new AField(3330,"id","服务器要使用的id","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e10_Local,EMatType.e0_null);
				a_is_hide=new AField(6000,"is_hide","AI定制 - 是否隐藏互动","",typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// First pair int[], element pair int. GetNewFieldObj answers index 6001 with a new
				// int array.
				a_relearn_index_arr=new AField(6001,"relearn_index_arr","AI定制 - 是否隐藏互动","",typeof(int[]),EBaseType.e18_StringArr1,typeof(int),EBaseType._6_Int32,typeof(int),EBaseType._6_Int32,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_is_skip=new AField(6002,"is_skip","AI定制 - 是否显示跳过按钮","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_one_chord_finish_data=new AField(6003,"one_chord_finish_data","AI定制 - 和弦学习进度数据","",typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,typeof(string),EBaseType.e12_String,EFieldWeType.e2_AaJava,EMatType.e0_null);
				// skip_time is described as a float, which agrees with Convert.ToSingle in the
				// setter.
				a_skip_time=new AField(6004,"skip_time","AI定制 - 跳过显示时间","",typeof(float),EBaseType.e8_Float,typeof(float),EBaseType.e8_Float,typeof(float),EBaseType.e8_Float,EFieldWeType.e2_AaJava,EMatType.e0_null);
				a_show_notyet_button=new AField(6005,"show_notyet_button","AI定制 - 是否显示还不会按钮","",typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,typeof(bool),EBaseType._1_Bool,EFieldWeType.e2_AaJava,EMatType.e0_null);
			}
			// o__interact_type flags the per-instance wrappers. Unlike the a_ descriptors these
			// are instance fields, so each object builds its own set once.
			if(o__interact_type==null)
			{
				// Each WeField pairs this object with the shared static descriptor for one field.
				o__interact_type=new  WeField(this,a_interact_type);
				o__name=new  WeField(this,a_name);
				o__tipsText_start=new  WeField(this,a_tipsText_start);
				o__tipsMp3Url_start=new  WeField(this,a_tipsMp3Url_start);
				o__isHasCountDown=new  WeField(this,a_isHasCountDown);
				o__tipsText_startTime=new  WeField(this,a_tipsText_startTime);
				o__tipsText_endTime=new  WeField(this,a_tipsText_endTime);
				o__tipsText=new  WeField(this,a_tipsText);
				o__tipsText_sub=new  WeField(this,a_tipsText_sub);
				o__helpVideo_url=new  WeField(this,a_helpVideo_url);
				o__indexProgressShowColor=new  WeField(this,a_indexProgressShowColor);
				o__getPastState=new  WeField(this,a_getPastState);
				o__is_reminder_replay=new  WeField(this,a_is_reminder_replay);
				o__local_fialCount=new  WeField(this,a_local_fialCount);
				o__module_final_audio_url=new  WeField(this,a_module_final_audio_url);
				o__is_customization=new  WeField(this,a_is_customization);
				o__full_ms=new  WeField(this,a_full_ms);
				o__score_id=new  WeField(this,a_score_id);
				o__score_lesson_id=new  WeField(this,a_score_lesson_id);
				o__score_name=new  WeField(this,a_score_name);
				o__ms_url=new  WeField(this,a_ms_url);
				o__chord_type=new  WeField(this,a_chord_type);
				o__remind_url=new  WeField(this,a_remind_url);
				o__error_back_ratio=new  WeField(this,a_error_back_ratio);
				o__isShowChord=new  WeField(this,a_isShowChord);
				o__play_url=new  WeField(this,a_play_url);
				o__timeoutShowSkipBtnTime=new  WeField(this,a_timeoutShowSkipBtnTime);
				o__error_wait_voice_arr=new  WeField(this,a_error_wait_voice_arr);
				o__forced_tips_voice_arr=new  WeField(this,a_forced_tips_voice_arr);
				o__bgt_mp3_url=new  WeField(this,a_bgt_mp3_url);
				o__is_show_score_page=new  WeField(this,a_is_show_score_page);
				o__diy_chord_arr=new  WeField(this,a_diy_chord_arr);
				o__video_url=new  WeField(this,a_video_url);
				o__chords=new  WeField(this,a_chords);
				o__study_time=new  WeField(this,a_study_time);
				o__rule=new  WeField(this,a_rule);
				o__isAuditionPlay=new  WeField(this,a_isAuditionPlay);
				o__isShowPlayManageClickView=new  WeField(this,a_isShowPlayManageClickView);
				o__id=new  WeField(this,a_id);
				o__is_hide=new  WeField(this,a_is_hide);
				o__relearn_index_arr=new  WeField(this,a_relearn_index_arr);
				o__is_skip=new  WeField(this,a_is_skip);
				o__one_chord_finish_data=new  WeField(this,a_one_chord_finish_data);
				o__skip_time=new  WeField(this,a_skip_time);
				o__show_notyet_button=new  WeField(this,a_show_notyet_button);
			}
			// Keys must equal each AField's index and the case labels in both switches. For
			// example, key 53 maps to chord_type here, in the getter, in the setter and in
			// GetNewFieldObj.
			__fieldIndex_fieldDic[10]=o__interact_type;
			__fieldIndex_fieldDic[11]=o__name;
			__fieldIndex_fieldDic[12]=o__tipsText_start;
			__fieldIndex_fieldDic[13]=o__tipsMp3Url_start;
			__fieldIndex_fieldDic[15]=o__isHasCountDown;
			__fieldIndex_fieldDic[20]=o__tipsText_startTime;
			__fieldIndex_fieldDic[22]=o__tipsText_endTime;
			__fieldIndex_fieldDic[23]=o__tipsText;
			__fieldIndex_fieldDic[24]=o__tipsText_sub;
			__fieldIndex_fieldDic[26]=o__helpVideo_url;
			__fieldIndex_fieldDic[30]=o__indexProgressShowColor;
			__fieldIndex_fieldDic[32]=o__getPastState;
			__fieldIndex_fieldDic[33]=o__is_reminder_replay;
			__fieldIndex_fieldDic[35]=o__local_fialCount;
			__fieldIndex_fieldDic[37]=o__module_final_audio_url;
			__fieldIndex_fieldDic[38]=o__is_customization;
			__fieldIndex_fieldDic[39]=o__full_ms;
			__fieldIndex_fieldDic[40]=o__score_id;
			__fieldIndex_fieldDic[41]=o__score_lesson_id;
			__fieldIndex_fieldDic[42]=o__score_name;
			__fieldIndex_fieldDic[50]=o__ms_url;
			__fieldIndex_fieldDic[53]=o__chord_type;
			__fieldIndex_fieldDic[55]=o__remind_url;
			__fieldIndex_fieldDic[57]=o__error_back_ratio;
			__fieldIndex_fieldDic[59]=o__isShowChord;
			__fieldIndex_fieldDic[61]=o__play_url;
			__fieldIndex_fieldDic[64]=o__timeoutShowSkipBtnTime;
			__fieldIndex_fieldDic[65]=o__error_wait_voice_arr;
			__fieldIndex_fieldDic[66]=o__forced_tips_voice_arr;
			__fieldIndex_fieldDic[67]=o__bgt_mp3_url;
			__fieldIndex_fieldDic[120]=o__is_show_score_page;
			__fieldIndex_fieldDic[122]=o__diy_chord_arr;
			__fieldIndex_fieldDic[130]=o__video_url;
			__fieldIndex_fieldDic[131]=o__chords;
			__fieldIndex_fieldDic[132]=o__study_time;
			__fieldIndex_fieldDic[133]=o__rule;
			__fieldIndex_fieldDic[3300]=o__isAuditionPlay;
			__fieldIndex_fieldDic[3326]=o__isShowPlayManageClickView;
			__fieldIndex_fieldDic[3330]=o__id;
			__fieldIndex_fieldDic[6000]=o__is_hide;
			__fieldIndex_fieldDic[6001]=o__relearn_index_arr;
			__fieldIndex_fieldDic[6002]=o__is_skip;
			__fieldIndex_fieldDic[6003]=o__one_chord_finish_data;
			__fieldIndex_fieldDic[6004]=o__skip_time;
			__fieldIndex_fieldDic[6005]=o__show_notyet_button;
			// The name map holds the same WeField objects as the index map, so a lookup by
			// "chord_type" and a lookup by 53 return the same wrapper.
			__fieldName_fieldDic["interact_type"]=o__interact_type;
			__fieldName_fieldDic["name"]=o__name;
			__fieldName_fieldDic["tipsText_start"]=o__tipsText_start;
			__fieldName_fieldDic["tipsMp3Url_start"]=o__tipsMp3Url_start;
			__fieldName_fieldDic["isHasCountDown"]=o__isHasCountDown;
			__fieldName_fieldDic["tipsText_startTime"]=o__tipsText_startTime;
			__fieldName_fieldDic["tipsText_endTime"]=o__tipsText_endTime;
			__fieldName_fieldDic["tipsText"]=o__tipsText;
			__fieldName_fieldDic["tipsText_sub"]=o__tipsText_sub;
			__fieldName_fieldDic["helpVideo_url"]=o__helpVideo_url;
			__fieldName_fieldDic["indexProgressShowColor"]=o__indexProgressShowColor;
			__fieldName_fieldDic["getPastState"]=o__getPastState;
			__fieldName_fieldDic["is_reminder_replay"]=o__is_reminder_replay;
			__fieldName_fieldDic["local_fialCount"]=o__local_fialCount;
			__fieldName_fieldDic["module_final_audio_url"]=o__module_final_audio_url;
			__fieldName_fieldDic["is_customization"]=o__is_customization;
			__fieldName_fieldDic["full_ms"]=o__full_ms;
			__fieldName_fieldDic["score_id"]=o__score_id;
			__fieldName_fieldDic["score_lesson_id"]=o__score_lesson_id;
			__fieldName_fieldDic["score_name"]=o__score_name;
			__fieldName_fieldDic["ms_url"]=o__ms_url;
			__fieldName_fieldDic["chord_type"]=o__chord_type;
			__fieldName_fieldDic["remind_url"]=o__remind_url;
			__fieldName_fieldDic["error_back_ratio"]=o__error_back_ratio;
			__fieldName_fieldDic["isShowChord"]=o__isShowChord;
			__fieldName_fieldDic["play_url"]=o__play_url;
			__fieldName_fieldDic["timeoutShowSkipBtnTime"]=o__timeoutShowSkipBtnTime;
			__fieldName_fieldDic["error_wait_voice_arr"]=o__error_wait_voice_arr;
			__fieldName_fieldDic["forced_tips_voice_arr"]=o__forced_tips_voice_arr;
			__fieldName_fieldDic["bgt_mp3_url"]=o__bgt_mp3_url;
			__fieldName_fieldDic["is_show_score_page"]=o__is_show_score_page;
			__fieldName_fieldDic["diy_chord_arr"]=o__diy_chord_arr;
			__fieldName_fieldDic["video_url"]=o__video_url;
			__fieldName_fieldDic["chords"]=o__chords;
			__fieldName_fieldDic["study_time"]=o__study_time;
			__fieldName_fieldDic["rule"]=o__rule;
			__fieldName_fieldDic["isAuditionPlay"]=o__isAuditionPlay;
			__fieldName_fieldDic["isShowPlayManageClickView"]=o__isShowPlayManageClickView;
			__fieldName_fieldDic["id"]=o__id;
			__fieldName_fieldDic["is_hide"]=o__is_hide;
			__fieldName_fieldDic["relearn_index_arr"]=o__relearn_index_arr;
			__fieldName_fieldDic["is_skip"]=o__is_skip;
			__fieldName_fieldDic["one_chord_finish_data"]=o__one_chord_finish_data;
			__fieldName_fieldDic["skip_time"]=o__skip_time;
			__fieldName_fieldDic["show_notyet_button"]=o__show_notyet_button;


			// Only the index map is returned. The name map is reached through its own field.
			return __fieldIndex_fieldDic;
		}

		/// <summary>
		/// 设置 AField 中的 tableShow 的数据。
		/// </summary>
		public override void GetTableShowData()
		{
			// Called first so that every a_ descriptor exists before its tableShow is read or
			// written.
			GetWeFieldDic();
			// a_interact_type.tableShow flags the block. Display data is attached once per type,
			// not once per instance.
			if(a_interact_type.tableShow==null)
			{
				// Every field gets the same show type and the same two strings, "0" and "100".
				a_interact_type.tableShow=new ATableShow(a_interact_type,EFieldShowType.e3_Online_Lineup,"0","100");
				a_name.tableShow=new ATableShow(a_name,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsText_start.tableShow=new ATableShow(a_tipsText_start,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsMp3Url_start.tableShow=new ATableShow(a_tipsMp3Url_start,EFieldShowType.e3_Online_Lineup,"0","100");
				a_isHasCountDown.tableShow=new ATableShow(a_isHasCountDown,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsText_startTime.tableShow=new ATableShow(a_tipsText_startTime,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsText_endTime.tableShow=new ATableShow(a_tipsText_endTime,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsText.tableShow=new ATableShow(a_tipsText,EFieldShowType.e3_Online_Lineup,"0","100");
				a_tipsText_sub.tableShow=new ATableShow(a_tipsText_sub,EFieldShowType.e3_Online_Lineup,"0","100");
				a_helpVideo_url.tableShow=new ATableShow(a_helpVideo_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_indexProgressShowColor.tableShow=new ATableShow(a_indexProgressShowColor,EFieldShowType.e3_Online_Lineup,"0","100");
				a_getPastState.tableShow=new ATableShow(a_getPastState,EFieldShowType.e3_Online_Lineup,"0","100");
				a_is_reminder_replay.tableShow=new ATableShow(a_is_reminder_replay,EFieldShowType.e3_Online_Lineup,"0","100");
				a_local_fialCount.tableShow=new ATableShow(a_local_fialCount,EFieldShowType.e3_Online_Lineup,"0","100");
				a_module_final_audio_url.tableShow=new ATableShow(a_module_final_audio_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_is_customization.tableShow=new ATableShow(a_is_customization,EFieldShowType.e3_Online_Lineup,"0","100");
				a_full_ms.tableShow=new ATableShow(a_full_ms,EFieldShowType.e3_Online_Lineup,"0","100");
				a_score_id.tableShow=new ATableShow(a_score_id,EFieldShowType.e3_Online_Lineup,"0","100");
				a_score_lesson_id.tableShow=new ATableShow(a_score_lesson_id,EFieldShowType.e3_Online_Lineup,"0","100");
				a_score_name.tableShow=new ATableShow(a_score_name,EFieldShowType.e3_Online_Lineup,"0","100");
				a_ms_url.tableShow=new ATableShow(a_ms_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_chord_type.tableShow=new ATableShow(a_chord_type,EFieldShowType.e3_Online_Lineup,"0","100");
				a_remind_url.tableShow=new ATableShow(a_remind_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_error_back_ratio.tableShow=new ATableShow(a_error_back_ratio,EFieldShowType.e3_Online_Lineup,"0","100");
				a_isShowChord.tableShow=new ATableShow(a_isShowChord,EFieldShowType.e3_Online_Lineup,"0","100");
				a_play_url.tableShow=new ATableShow(a_play_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_timeoutShowSkipBtnTime.tableShow=new ATableShow(a_timeoutShowSkipBtnTime,EFieldShowType.e3_Online_Lineup,"0","100");
				a_error_wait_voice_arr.tableShow=new ATableShow(a_error_wait_voice_arr,EFieldShowType.e3_Online_Lineup,"0","100");
				a_forced_tips_voice_arr.tableShow=new ATableShow(a_forced_tips_voice_arr,EFieldShowType.e3_Online_Lineup,"0","100");
				a_bgt_mp3_url.tableShow=new ATableShow(a_bgt_mp3_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_is_show_score_page.tableShow=new ATableShow(a_is_show_score_page,EFieldShowType.e3_Online_Lineup,"0","100");
				a_diy_chord_arr.tableShow=new ATableShow(a_diy_chord_arr,EFieldShowType.e3_Online_Lineup,"0","100");
				a_video_url.tableShow=new ATableShow(a_video_url,EFieldShowType.e3_Online_Lineup,"0","100");
				a_chords.tableShow=new ATableShow(a_chords,EFieldShowType.e3_Online_Lineup,"0","100");
				a_study_time.tableShow=new ATableShow(a_study_time,EFieldShowType.e3_Online_Lineup,"0","100");
				a_rule.tableShow=new ATableShow(a_rule,EFieldShowType.e3_Online_Lineup,"0","100");
				a_isAuditionPlay.tableShow=new ATableShow(a_isAuditionPlay,EFieldShowType.e3_Online_Lineup,"0","100");
				a_isShowPlayManageClickView.tableShow=new ATableShow(a_isShowPlayManageClickView,EFieldShowType.e3_Online_Lineup,"0","100");
				a_id.tableShow=new ATableShow(a_id,EFieldShowType.e3_Online_Lineup,"0","100");
				a_is_hide.tableShow=new ATableShow(a_is_hide,EFieldShowType.e3_Online_Lineup,"0","100");
				a_relearn_index_arr.tableShow=new ATableShow(a_relearn_index_arr,EFieldShowType.e3_Online_Lineup,"0","100");
				a_is_skip.tableShow=new ATableShow(a_is_skip,EFieldShowType.e3_Online_Lineup,"0","100");
				a_one_chord_finish_data.tableShow=new ATableShow(a_one_chord_finish_data,EFieldShowType.e3_Online_Lineup,"0","100");
				a_skip_time.tableShow=new ATableShow(a_skip_time,EFieldShowType.e3_Online_Lineup,"0","100");
				// Last descriptor in the block. A field added to GetWeFieldDic without a line here
				// is left with a null tableShow.
				a_show_notyet_button.tableShow=new ATableShow(a_show_notyet_button,EFieldShowType.e3_Online_Lineup,"0","100");
			}
		}
		
		/// <summary>
		/// 序号索引器。
		/// </summary>
		public override object this[int fieldIndex]
		{
			// Returns the current value boxed as object. Value types come back as new boxes, and
			// arrays come back as the live array reference.
			get
			{
				// The case labels repeat the index numbers used in GetWeFieldDic.
				switch(fieldIndex)
				{
					case 10:
					{
						return this.interact_type;
					}
					case 11:
					{
						return this.name;
					}
					case 12:
					{
						return this.tipsText_start;
					}
					case 13:
					{
						return this.tipsMp3Url_start;
					}
					case 15:
					{
						return this.isHasCountDown;
					}
					case 20:
					{
						return this.tipsText_startTime;
					}
					case 22:
					{
						return this.tipsText_endTime;
					}
					case 23:
					{
						return this.tipsText;
					}
					case 24:
					{
						return this.tipsText_sub;
					}
					case 26:
					{
						return this.helpVideo_url;
					}
					case 30:
					{
						return this.indexProgressShowColor;
					}
					case 32:
					{
						// The enum is boxed as EGetPastState, not as int, so callers that expect
						// an int must convert.
						return this.getPastState;
					}
					case 33:
					{
						return this.is_reminder_replay;
					}
					case 35:
					{
						return this.local_fialCount;
					}
					case 37:
					{
						return this.module_final_audio_url;
					}
					case 38:
					{
						return this.is_customization;
					}
					case 39:
					{
						return this.full_ms;
					}
					case 40:
					{
						return this.score_id;
					}
					case 41:
					{
						return this.score_lesson_id;
					}
					case 42:
					{
						return this.score_name;
					}
					case 50:
					{
						return this.ms_url;
					}
					case 53:
					{
						// Returns the ChordGameType boxed as that enum type.
						return this.chord_type;
					}
					case 55:
					{
						return this.remind_url;
					}
					case 57:
					{
						return this.error_back_ratio;
					}
					case 59:
					{
						return this.isShowChord;
					}
					case 61:
					{
						return this.play_url;
					}
					case 64:
					{
						return this.timeoutShowSkipBtnTime;
					}
					case 65:
					{
						// Returns the stored array itself, so changing its elements changes this
						// object.
						return this.error_wait_voice_arr;
					}
					case 66:
					{
						return this.forced_tips_voice_arr;
					}
					case 67:
					{
						return this.bgt_mp3_url;
					}
					case 120:
					{
						return this.is_show_score_page;
					}
					case 122:
					{
						return this.diy_chord_arr;
					}
					case 130:
					{
						return this.video_url;
					}
					case 131:
					{
						return this.chords;
					}
					case 132:
					{
						return this.study_time;
					}
					case 133:
					{
						return this.rule;
					}
					case 3300:
					{
						return this.isAuditionPlay;
					}
					case 3326:
					{
						return this.isShowPlayManageClickView;
					}
					case 3330:
					{
						return this.id;
					}
					case 6000:
					{
						return this.is_hide;
					}
					case 6001:
					{
						return this.relearn_index_arr;
					}
					case 6002:
					{
						return this.is_skip;
					}
					case 6003:
					{
						return this.one_chord_finish_data;
					}
					case 6004:
					{
						return this.skip_time;
					}
					case 6005:
					{
						return this.show_notyet_button;
					}
				}
				// An unknown index returns a boxed int 0, not null. A caller cannot tell an
				// unknown index from an int field that holds 0.
				return 0;
			}
			set
			{
				// Conversion errors are caught below and logged. The field then keeps its previous
				// value.
				try
				{
					switch(fieldIndex)
					{
					case 10:
					{
						// Convert.ToInt32 takes numbers, numeric strings and null. For example,
						// 7.6 becomes 8, "12" becomes 12, null becomes 0, and "abc" throws
						// FormatException, which is logged below.
						this.interact_type=Convert.ToInt32(value);
						break;
					}
					case 11:
					{
						// Convert.ToString on a null value yields an empty string, so string
						// fields do not become null through this setter.
						this.name=Convert.ToString(value);
						break;
					}
					case 12:
					{
						this.tipsText_start=Convert.ToString(value);
						break;
					}
					case 13:
					{
						this.tipsMp3Url_start=Convert.ToString(value);
						break;
					}
					case 15:
					{
						// Convert.ToBoolean accepts true or false, the strings "True" and "False",
						// and numbers, where nonzero means true. The string "1" throws
						// FormatException and is logged.
						this.isHasCountDown=Convert.ToBoolean(value);
						break;
					}
					case 20:
					{
						this.tipsText_startTime=Convert.ToInt32(value);
						break;
					}
					case 22:
					{
						this.tipsText_endTime=Convert.ToInt32(value);
						break;
					}
					case 23:
					{
						this.tipsText=Convert.ToString(value);
						break;
					}
					case 24:
					{
						this.tipsText_sub=Convert.ToString(value);
						break;
					}
					case 26:
					{
						this.helpVideo_url=Convert.ToString(value);
						break;
					}
					case 30:
					{
						this.indexProgressShowColor=Convert.ToString(value);
						break;
					}
					case 32:
					{
						// The number is cast without checking that it names a defined member. A
						// value of 1 and a string "1" both end up as (EGetPastState)1.
						this.getPastState=(EGetPastState)Convert.ToInt32(value);
						break;
					}
					case 33:
					{
						this.is_reminder_replay=Convert.ToBoolean(value);
						break;
					}
					case 35:
					{
						this.local_fialCount=Convert.ToInt32(value);
						break;
					}
					case 37:
					{
						this.module_final_audio_url=Convert.ToString(value);
						break;
					}
					case 38:
					{
						this.is_customization=Convert.ToInt32(value);
						break;
					}
					case 39:
					{
						this.full_ms=Convert.ToString(value);
						break;
					}
					case 40:
					{
						this.score_id=Convert.ToString(value);
						break;
					}
					case 41:
					{
						this.score_lesson_id=Convert.ToString(value);
						break;
					}
					case 42:
					{
						this.score_name=Convert.ToString(value);
						break;
					}
					case 50:
					{
						this.ms_url=Convert.ToString(value);
						break;
					}
					case 53:
					{
						// Works like the getPastState case. An int 3 or a string "3" both become
						// (ChordGameType)3.
						this.chord_type=(ChordGameType)Convert.ToInt32(value);
						break;
					}
					case 55:
					{
						this.remind_url=Convert.ToString(value);
						break;
					}
					case 57:
					{
						// Convert.ToSingle parses strings with the current culture, so "0.5"
						// depends on the decimal separator. A double 0.25 becomes 0.25f.
						this.error_back_ratio=Convert.ToSingle(value);
						break;
					}
					case 59:
					{
						this.isShowChord=Convert.ToBoolean(value);
						break;
					}
					case 61:
					{
						this.play_url=Convert.ToString(value);
						break;
					}
					case 64:
					{
						this.timeoutShowSkipBtnTime=Convert.ToInt32(value);
						break;
					}
					case 65:
					{
						// Array values go through CArray.CopyNewArr instead of Convert. The result
						// is assigned to the field as returned.
						this.error_wait_voice_arr=CArray.CopyNewArr<string>(value);
						break;
					}
					case 66:
					{
						// The jagged array uses the two-level CArray.CopyNewArrArr helper.
						this.forced_tips_voice_arr=CArray.CopyNewArrArr<string>(value);
						break;
					}
					case 67:
					{
						this.bgt_mp3_url=Convert.ToString(value);
						break;
					}
					case 120:
					{
						this.is_show_score_page=Convert.ToBoolean(value);
						break;
					}
					case 122:
					{
						this.diy_chord_arr=Convert.ToString(value);
						break;
					}
					case 130:
					{
						this.video_url=Convert.ToString(value);
						break;
					}
					case 131:
					{
						this.chords=Convert.ToString(value);
						break;
					}
					case 132:
					{
						this.study_time=Convert.ToInt32(value);
						break;
					}
					case 133:
					{
						this.rule=Convert.ToString(value);
						break;
					}
					case 3300:
					{
						this.isAuditionPlay=Convert.ToBoolean(value);
						break;
					}
					case 3326:
					{
						this.isShowPlayManageClickView=Convert.ToBoolean(value);
						break;
					}
					case 3330:
					{
						this.id=Convert.ToString(value);
						break;
					}
					case 6000:
					{
						this.is_hide=Convert.ToInt32(value);
						break;
					}
					case 6001:
					{
						// Same path as the string arrays, with int as the element type.
						this.relearn_index_arr=CArray.CopyNewArr<int>(value);
						break;
					}
					case 6002:
					{
						this.is_skip=Convert.ToBoolean(value);
						break;
					}
					case 6003:
					{
						this.one_chord_finish_data=Convert.ToString(value);
						break;
					}
					case 6004:
					{
						// skip_time is stored through Convert.ToSingle, so an int 3 becomes 3.0f.
						this.skip_time=Convert.ToSingle(value);
						break;
					}
					case 6005:
					{
						this.show_notyet_button=Convert.ToBoolean(value);
						// Last case. An index with no case leaves every field unchanged and logs
						// nothing.
						break;
					}
					}
				}
				catch(Exception ex)
				{
					// StackTrace(true) captures the current stack with file and line data when
					// available, and the log call receives it.
					System.Diagnostics.StackTrace st=new System.Diagnostics.StackTrace(true);
					// This lookup succeeds only after GetWeFieldDic has run on this instance.
					// Before that the map is empty, and the message falls back to the raw index.
					if(this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
					{
						WeField sf=this.__fieldIndex_fieldDic[fieldIndex];
						// Logs the WeField together with the rejected value and the exception.
						CSUtils.CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}",sf,value),ex,st,null);
					}
					else
					{
						// Same message shape, but with the numeric index, because no WeField is
						// registered for it yet.
						CSUtils.CLog.Ex(_tag,string.Format("设置数据错误......index={0}.....value={1}",fieldIndex,value),ex,st,null);
					}
				}
			}
		}
		
		/// <summary>
		/// 根据序号，获得对应的一个 new 类型的饿数据对象。流程:AField.fieldIndex-> AField.fieldType-> AField 是 lua table or 数组，还是 java基本类型or类;
		/// len1,len2 一维/二维数组时，才可以复制。
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex,int len1=0,int len2=0)
		{
			// For array fields this allocates a new empty array sized by len1. For every other
			// field it returns the current value boxed, not a new object.
			switch(fieldIndex)
			{
					case 10:
					{
						return this.interact_type;
					}
					case 11:
					{
						return this.name;
					}
					case 12:
					{
						return this.tipsText_start;
					}
					case 13:
					{
						return this.tipsMp3Url_start;
					}
					case 15:
					{
						return this.isHasCountDown;
					}
					case 20:
					{
						return this.tipsText_startTime;
					}
					case 22:
					{
						return this.tipsText_endTime;
					}
					case 23:
					{
						return this.tipsText;
					}
					case 24:
					{
						return this.tipsText_sub;
					}
					case 26:
					{
						return this.helpVideo_url;
					}
					case 30:
					{
						return this.indexProgressShowColor;
					}
					case 32:
					{
						return this.getPastState;
					}
					case 33:
					{
						return this.is_reminder_replay;
					}
					case 35:
					{
						return this.local_fialCount;
					}
					case 37:
					{
						return this.module_final_audio_url;
					}
					case 38:
					{
						return this.is_customization;
					}
					case 39:
					{
						return this.full_ms;
					}
					case 40:
					{
						return this.score_id;
					}
					case 41:
					{
						return this.score_lesson_id;
					}
					case 42:
					{
						return this.score_name;
					}
					case 50:
					{
						return this.ms_url;
					}
					case 53:
					{
						return this.chord_type;
					}
					case 55:
					{
						return this.remind_url;
					}
					case 57:
					{
						return this.error_back_ratio;
					}
					case 59:
					{
						return this.isShowChord;
					}
					case 61:
					{
						return this.play_url;
					}
					case 64:
					{
						return this.timeoutShowSkipBtnTime;
					}
					case 65:
					{
						// new string[len1] holds len1 null entries. For example, len1 = 3 gives
						// three nulls, and a negative len1 throws OverflowException.
						return new string[len1];
					}
					case 66:
					{
						// Only the outer level is allocated, so new string[2][] holds two null
						// inner arrays. len2 is not used here.
						return new string[len1][];
					}
					case 67:
					{
						return this.bgt_mp3_url;
					}
					case 120:
					{
						return this.is_show_score_page;
					}
					case 122:
					{
						return this.diy_chord_arr;
					}
					case 130:
					{
						return this.video_url;
					}
					case 131:
					{
						return this.chords;
					}
					case 132:
					{
						return this.study_time;
					}
					case 133:
					{
						return this.rule;
					}
					case 3300:
					{
						return this.isAuditionPlay;
					}
					case 3326:
					{
						return this.isShowPlayManageClickView;
					}
					case 3330:
					{
						return this.id;
					}
					case 6000:
					{
						return this.is_hide;
					}
					case 6001:
					{
						// new int[len1] is filled with zeros. For example, len1 = 4 gives { 0, 0,
						// 0, 0 }.
						return new int[len1];
					}
					case 6002:
					{
						return this.is_skip;
					}
					case 6003:
					{
						return this.one_chord_finish_data;
					}
					case 6004:
					{
						return this.skip_time;
					}
					case 6005:
					{
						return this.show_notyet_button;
					}
			}
			// Unknown indices return a boxed int 0, the same fallback as the getter.
			return 0;
		}
		#endregion
	}
}
