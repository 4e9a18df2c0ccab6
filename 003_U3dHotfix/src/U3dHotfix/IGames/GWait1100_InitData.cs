/*
 * Holds the configuration record for interaction type 1100 and lets other code read and write each
 * setting by field number or by field name. Every setting has two parts. One is a static AField
 * descriptor, shared by the whole class. The other is a WeField wrapper that binds this instance
 * to that descriptor. GetWeFieldDic builds both lazily and fills the number and name dictionaries.
 * InitData writes every default and then copies those values into the shared descriptors, so it
 * has to reach GetWeFieldDic before it touches any descriptor. The indexer setter converts loosely
 * typed input with System.Convert and logs failures instead of throwing.
 */
using CSUtils;
using CSXLua;
using CSUtils.WeProtoCore;
using System;
using System.Collections.Generic;
using U3dUtils;
using System.Diagnostics;
using U3dHotfix.Games;
using U3dFixCommon;
using U3dHotfix.ProtocolBuffers.CSharp;
using UnityEngine;
using BMusic;
using DG.Tweening;
using UnityCommon;
 namespace U3dHotfix.IGames{


	/*---------------------------
	|
	 |
	|
		 |
		|
		 |
		|


		 注意！！！
			此文件由工具自动生成
			严禁手动修改

        |

		 |
		|
			 |
			|
			 |
		|
	 |
	|
	 --------------------------  */

	/// <summary>
	/// 互动1
	/// </summary>
	[Serializable]
	[AWeProto(1100)]
	public class GWait1100_InitData :  IGInitData
	{

        #region 标题注解信息和实例信息


        /// <summary>
        /// The body is empty, so a new object holds only its field initializers and type defaults.
        /// Nothing here builds the descriptors or wrappers; they stay null until InitData,
        /// GetWeFieldDic or GetTableShowData is called on some instance.
        /// </summary>
        public GWait1100_InitData() {

		}

        /// <summary>
        /// type == 1
        /// </summary>
        public readonly static CInt4 m__TypeId = CInt4.Get(1, 1, 1100, 1);
        /// <summary>
        /// The same string is passed as the type name to ATitle4 in GetTitle4. If the class is
        /// renamed or moved, both copies must change together, or the tag and the title will
        /// disagree.
        /// </summary>
        public readonly static string m__TypeTag = "U3dHotfix.IGames.GWait1100_InitData";
		/// <summary>
		/// The instance accessors return the static values, so every object of this class reports
		/// the same id and tag. The id's four parts are 1, 1, 1100 and 1, and they repeat the
		/// AWeProto(1100) attribute and the numbers handed to ATitle4.
		/// </summary>
		public override CInt4 m__typeId{ get{ return m__TypeId; } }
		public override string m__typeTag{ get{ return m__TypeTag; } }
		/// <summary>
		/// Returns a fresh object through the base type. Its values are only the field initializers
		/// until InitData or the indexer sets them. For example, margin_h is 68 and
		/// musicScore_baseNoteWidth is 48, while video_url is still null.
		/// </summary>
		public override WeProto GetNewObj(){ return new GWait1100_InitData(); }

		#endregion




		#region 反射功能

		/// <summary>
		/// 静态初始化数据
		/// </summary>
		protected override void ClearData0() {
			// Clearing goes through InitData. A cleared object therefore ends with the same values
			// as a newly defaulted one, and the class-wide descriptor defaults are written again
			// from it.
			InitData();
		}


		#region 普通字段区域

		#region 静态数据（也就是AField）
		/// <summary>
		/// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
		/// </summary>
		private const string _tag = "GWait1100_InitData";
		/// <summary>
		/// GetTitle4 fills this once per class. Because it is static, every instance shares it, and
		/// it keeps a reference to the instance that first built it.
		/// </summary>
		private static ATitle4 _title4;

		/// <summary>
		/// 互动游戏类型id(可以是LessonPlayType, 也可以是扩展需求)
		/// </summary>
		private static AField a_interact_type;
		/// <summary>
		/// 互动游戏类型id(可以是LessonPlayType, 也可以是扩展需求)
		/// </summary>
		private WeField o__interact_type;

		/// <summary>
		/// 互动游戏名字
		/// </summary>
		private static AField a_name;
		/// <summary>
		/// 互动游戏名字
		/// </summary>
		private WeField o__name;

		/// <summary>
		/// 提示文字_开始时显示
		/// </summary>
		private static AField a_tipsText_start;
		/// <summary>
		/// 提示文字_开始时显示
		/// </summary>
		private WeField o__tipsText_start;

		/// <summary>
		/// 提示mp3 url_开始时显示
		/// </summary>
		private static AField a_tipsMp3Url_start;
		/// <summary>
		/// 提示mp3 url_开始时显示
		/// </summary>
		private WeField o__tipsMp3Url_start;

		/// <summary>
		/// 互动开始时,是否有3 2 1 倒计时
		/// </summary>
		private static AField a_isHasCountDown;
		/// <summary>
		/// 互动开始时,是否有3 2 1 倒计时
		/// </summary>
		private WeField o__isHasCountDown;

		/// <summary>
		/// 提示文字_游戏过程中的开始显示时间
		/// </summary>
		private static AField a_tipsText_startTime;
		/// <summary>
		/// 提示文字_游戏过程中的开始显示时间
		/// </summary>
		private WeField o__tipsText_startTime;

		/// <summary>
		/// 提示文字_游戏过程中的结束显示时间
		/// </summary>
		private static AField a_tipsText_endTime;
		/// <summary>
		/// 提示文字_游戏过程中的结束显示时间
		/// </summary>
		private WeField o__tipsText_endTime;

		/// <summary>
		/// 提示文字_游戏过程中的提示
		/// </summary>
		private static AField a_tipsText;
		/// <summary>
		/// 提示文字_游戏过程中的提示
		/// </summary>
		private WeField o__tipsText;

		/// <summary>
		/// 提示文字_游戏过程中的二级提示
		/// </summary>
		private static AField a_tipsText_sub;
		/// <summary>
		/// 提示文字_游戏过程中的二级提示
		/// </summary>
		private WeField o__tipsText_sub;

		/// <summary>
		/// 查看示范视频
		/// </summary>
		private static AField a_helpVideo_url;
		/// <summary>
		/// 查看示范视频
		/// </summary>
		private WeField o__helpVideo_url;

		/// <summary>
		/// 进度条显示的文字颜色
		/// </summary>
		private static AField a_indexProgressShowColor;
		/// <summary>
		/// 进度条显示的文字颜色
		/// </summary>
		private WeField o__indexProgressShowColor;

		/// <summary>
		/// 课程完成类型/是否通过
		/// </summary>
		private static AField a_getPastState;
		/// <summary>
		/// 课程完成类型/是否通过
		/// </summary>
		private WeField o__getPastState;

		/// <summary>
		/// 互动结束是否在来一次
		/// </summary>
		private static AField a_is_reminder_replay;
		/// <summary>
		/// 互动结束是否在来一次
		/// </summary>
		private WeField o__is_reminder_replay;

		/// <summary>
		/// 互动通过失败次数
		/// </summary>
		private static AField a_local_fialCount;
		/// <summary>
		/// 互动通过失败次数
		/// </summary>
		private WeField o__local_fialCount;

		/// <summary>
		/// 结算页音频
		/// </summary>
		private static AField a_module_final_audio_url;
		/// <summary>
		/// 结算页音频
		/// </summary>
		private WeField o__module_final_audio_url;

		/// <summary>
		/// 课程类型 0=教研 1=AI定制
		/// </summary>
		private static AField a_is_customization;
		/// <summary>
		/// 课程类型 0=教研 1=AI定制
		/// </summary>
		private WeField o__is_customization;

		/// <summary>
		/// AI定制整首数据 - 各个分段互动根据site_data取不同分段
		/// </summary>
		private static AField a_full_ms;
		/// <summary>
		/// AI定制整首数据 - 各个分段互动根据site_data取不同分段
		/// </summary>
		private WeField o__full_ms;

		/// <summary>
		/// AI定制 - 曲谱id
		/// </summary>
		private static AField a_score_id;
		/// <summary>
		/// AI定制 - 曲谱id
		/// </summary>
		private WeField o__score_id;

		/// <summary>
		/// AI定制 - 曲谱课程id
		/// </summary>
		private static AField a_score_lesson_id;
		/// <summary>
		/// AI定制 - 曲谱课程id
		/// </summary>
		private WeField o__score_lesson_id;

		/// <summary>
		/// AI定制 - 曲谱名
		/// </summary>
		private static AField a_score_name;
		/// <summary>
		/// AI定制 - 曲谱名
		/// </summary>
		private WeField o__score_name;

		/// <summary>
		/// 视频路径
		/// </summary>
		private static AField a_video_url;
		/// <summary>
		/// 视频路径
		/// </summary>
		private WeField o__video_url;

		/// <summary>
		/// 视频路径数组
		/// </summary>
		private static AField a_video_url_arr;
		/// <summary>
		/// 视频路径数组
		/// </summary>
		private WeField o__video_url_arr;

		/// <summary>
		/// 视频字幕(可以是*.srt 或者字幕内容)
		/// </summary>
		private static AField a_video_subtitle;
		/// <summary>
		/// 视频字幕(可以是*.srt 或者字幕内容)
		/// </summary>
		private WeField o__video_subtitle;

		/// <summary>
		/// 课内视频适配方式
		/// </summary>
		private static AField a_video_adapt;
		/// <summary>
		/// 课内视频适配方式
		/// </summary>
		private WeField o__video_adapt;

		/// <summary>
		/// 视频背景颜色
		/// </summary>
		private static AField a_bg_color;
		/// <summary>
		/// 视频背景颜色
		/// </summary>
		private WeField o__bg_color;

		/// <summary>
		/// 和弦位置
		/// </summary>
		private static AField a_pos_left_or_right;
		/// <summary>
		/// 和弦位置
		/// </summary>
		private WeField o__pos_left_or_right;

		/// <summary>
		/// 和弦水平边距
		/// </summary>
		private static AField a_margin_h;
		/// <summary>
		/// 和弦水平边距
		/// </summary>
		private WeField o__margin_h;

		/// <summary>
		/// 和弦垂直边距
		/// </summary>
		private static AField a_margin_v;
		/// <summary>
		/// 和弦垂直边距
		/// </summary>
		private WeField o__margin_v;

		/// <summary>
		/// 和弦数组
		/// </summary>
		private static AField a_chords;
		/// <summary>
		/// 和弦数组
		/// </summary>
		private WeField o__chords;

		/// <summary>
		/// 和弦数组
		/// </summary>
		private static AField a_chordDataArr;
		/// <summary>
		/// 和弦数组
		/// </summary>
		private WeField o__chordDataArr;

		/// <summary>
        /// 音频引导
        /// </summary>
        private static AField a_rule;
		/// <summary>
		/// 音频引导
		/// </summary>
		private WeField o__rule;

		/// <summary>
		/// 模式 0==视频讲解, 1==语音引导讲解, 2==互动总结
		/// </summary>
		private static AField a_mode;
		/// <summary>
		/// 模式 0==视频讲解, 1==语音引导讲解, 2==互动总结
		/// </summary>
		private WeField o__mode;

		/// <summary>
		/// 视频是否静音
		/// </summary>
		private static AField a_mute;
		/// <summary>
		/// 视频是否静音
		/// </summary>
		private WeField o__mute;

		/// <summary>
		/// 和弦数据
		/// </summary>
		private static AField a_chords_switch;
		/// <summary>
		/// 和弦数据
		/// </summary>
		private WeField o__chords_switch;

		/// <summary>
		/// 节奏数据
		/// </summary>
		private static AField a_ms_data_list;
		/// <summary>
		/// 节奏数据
		/// </summary>
		private WeField o__ms_data_list;

		/// <summary>
		/// 绘制曲谱的轨道
		/// </summary>
		private static AField a_musicScore_track;
		/// <summary>
		/// 绘制曲谱的轨道
		/// </summary>
		private WeField o__musicScore_track;

		/// <summary>
		/// 曲谱开始位置添加的休止符小节个数
		/// </summary>
		private static AField a_musicScore_headNum;
		/// <summary>
		/// 曲谱开始位置添加的休止符小节个数
		/// </summary>
		private WeField o__musicScore_headNum;

		/// <summary>
		/// 绘制曲谱beat宽度
		/// </summary>
		private static AField a_musicScore_baseNoteWidth;
		/// <summary>
		/// 绘制曲谱beat宽度
		/// </summary>
		private WeField o__musicScore_baseNoteWidth;

		/// <summary>
		/// 是否试听播放
		/// </summary>
		private static AField a_isAuditionPlay;
		/// <summary>
		/// 是否试听播放
		/// </summary>
		private WeField o__isAuditionPlay;

		/// <summary>
		/// 是否显示播放管理器点击视图
		/// </summary>
		private static AField a_isShowPlayManageClickView;
		/// <summary>
		/// 是否显示播放管理器点击视图
		/// </summary>
		private WeField o__isShowPlayManageClickView;

		/// <summary>
		/// 服务器要使用的id
		/// </summary>
		private static AField a_id;
		/// <summary>
		/// 服务器要使用的id
		/// </summary>
		private WeField o__id;

		/// <summary>
		/// AI定制 - 是否隐藏互动
		/// </summary>
		private static AField a_is_hide;
		/// <summary>
		/// AI定制 - 是否隐藏互动
		/// </summary>
		private WeField o__is_hide;

		/// <summary>
		/// AI定制 - 是否隐藏互动
		/// </summary>
		private static AField a_relearn_index_arr;
		/// <summary>
		/// AI定制 - 是否隐藏互动
		/// </summary>
		private WeField o__relearn_index_arr;

		/// <summary>
		/// AI定制 - 是否显示跳过按钮
		/// </summary>
		private static AField a_is_skip;
		/// <summary>
		/// AI定制 - 是否显示跳过按钮
		/// </summary>
		private WeField o__is_skip;

		/// <summary>
		/// AI定制 - 和弦学习进度数据
		/// </summary>
		private static AField a_one_chord_finish_data;
		/// <summary>
		/// AI定制 - 和弦学习进度数据
		/// </summary>
		private WeField o__one_chord_finish_data;

		/// <summary>
		/// AI定制 - 跳过显示时间
		/// </summary>
		private static AField a_skip_time;
		/// <summary>
		/// AI定制 - 跳过显示时间
		/// </summary>
		private WeField o__skip_time;

		/// <summary>
		/// AI定制 - 是否显示还不会按钮
		/// </summary>
		private static AField a_show_notyet_button;
		/// <summary>
		/// AI定制 - 是否显示还不会按钮
		/// </summary>
		private WeField o__show_notyet_button;
        #endregion


        #region 普通字段区域定义


        /// <summary>
        /// 视频路径
        /// </summary>		
        [AField(50, "视频路径", "", 10, eFieldWeType = EFieldWeType.FirstCls_共享, eMatType = EMatType.File路径)]
		public string video_url; //string

        /// <summary>
        /// 视频路径数组
        /// </summary>		
        [AField(54, "视频路径数组", "一个视频播放器,可以播放多段视频", 10, eMatType = EMatType.File路径)]
		public string[] video_url_arr; //string

        /// <summary>
        /// 视频字幕(可以是*.srt 或者字幕内容)
        /// </summary>		
        [AField(60, "视频字幕(可以是*.srt 或者字幕内容)", "", 10, eFieldWeType = EFieldWeType.FirstCls_共享, eMatType = EMatType.File路径)]
		public string video_subtitle; //string

		/// <summary>
		/// 课内视频适配方式
		/// </summary>
		[AField(65, "课内视频适配方式", "0=短边适配█  1=长边适配█ 5=拉伸全屏适配", 10)]
		public EVideoAdapt video_adapt;//EVideoAdapt: int

		/// <summary>
		/// 视频背景颜色
		/// </summary>
		[AField(69, "视频背景颜色", "", 10, eMatType = EMatType.颜色)]
		public string bg_color; //string

		/// <summary>
		/// 和弦位置
		/// </summary>
		[AField(70, "和弦位置", "", 10)]
		public int pos_left_or_right = 1;//int

		/// <summary>
		/// 和弦水平边距
		/// </summary>
		[AField(71, "和弦水平边距", "", 10)]
		public float margin_h = 68f;//float

		  /// <summary>
		  /// 和弦垂直边距
		  /// </summary>
		[AField(72, "和弦垂直边距", "", 10)]
		public float margin_v = 64f;//float

        /// <summary>
        /// 和弦数组
        /// </summary>		
        [AField(73, "和弦数组", "", 10)]
		public string chords; //string

		/// <summary>
		/// 和弦数组
		/// </summary>
		[AField(74, "和弦数组", "", 10)]
		public string chordDataArr; //string

        /// <summary>
        /// 音频引导
        /// </summary>		
        [AField(75, "音频引导", "", 10)]
		public string rule; //string

		/// <summary>
		/// 模式 0==视频讲解, 1==语音引导讲解, 2==互动总结
		/// </summary>
		[AField(77, "模式 0==视频讲解, 1==语音引导讲解, 2==互动总结", "", 10)]
		public int mode = 0;//int

		/// <summary>
		/// 视频是否静音
		/// </summary>
		[AField(78, "视频是否静音", "", 10)]
		public int mute = 0;//int

		/// <summary>
		/// 和弦数据
		/// </summary>
		[AField(79, "和弦数据", "", 10)]
		public string chords_switch; //string

		/// <summary>
		/// 节奏数据
		/// </summary>
		[AField(80, "节奏数据", "", 10)]
		public string ms_data_list; //string

		  /// <summary>
		 /// 绘制曲谱的轨道
		 /// </summary>
		[AField(81, "绘制曲谱的轨道", "", 10)]
		public int musicScore_track = 0;//int

		  /// <summary>
		 /// 曲谱开始位置添加的休止符小节个数
		 /// </summary>
		[AField(82, "曲谱开始位置添加的休止符小节个数", "", 10)]
		public int musicScore_headNum = 0;//int

		  /// <summary>
		 /// 绘制曲谱beat宽度
		 /// </summary>
		[AField(83, "绘制曲谱beat宽度", "", 10)]
		public int musicScore_baseNoteWidth = 48;//int

        #endregion



        /// <summary>
        /// 初始化默认值
        /// </summary>
		public void InitData(){
            #region 具体赋值


            // Most settings start at 0, false, an empty string, an empty array or the e0 enum
            // member. The exceptions are indexProgressShowColor "888888", pos_left_or_right 1,
            // margin_h 68, margin_v 64, musicScore_baseNoteWidth 48, skip_time 3 and
            // isShowPlayManageClickView true.
            this.interact_type = (int)0;//int
			// String settings become empty strings rather than null. After InitData they can be
			// compared or measured without a null check. Before InitData, the public string fields
			// without an initializer, such as video_url, chords and rule, are still null.
			this.name = ""; //
			this.tipsText_start = ""; //string
			this.tipsMp3Url_start = ""; //string
			this.isHasCountDown = false;//bool
			this.tipsText_startTime = (int)0;//int
			this.tipsText_endTime = (int)0;//int
			this.tipsText = ""; //string
			this.tipsText_sub = ""; //string
			this.helpVideo_url = ""; //string
			// This is the only non-empty string default. Its descriptor marks it as a colour value
			// with EMatType.颜色, as it does for bg_color.
			this.indexProgressShowColor = "888888"; //string
			// Enum settings default to their e0 member. The indexer later stores any integer for
			// them, because it casts the converted Int32 without a range check.
			this.getPastState = EGetPastState.e0_null;//EGetPastState: int
			this.is_reminder_replay = false;//bool
			// Reset to 0 along with every other setting, so ClearData0 also clears this count on
			// the instance.
			this.local_fialCount = (int)0;//int
			this.module_final_audio_url = "";//string
			this.is_customization = (int)0;//int
			this.full_ms = "";//string
			this.score_id = "";//string
			this.score_lesson_id = "";//string
			this.score_name = "";//string
			this.video_url = "";//string
			// The empty array is created fresh on each call. A reader that checks Length after
			// InitData sees 0 rather than hitting a null reference.
			this.video_url_arr = new string[0];
			this.video_subtitle = "";//string
			this.video_adapt = EVideoAdapt.e0_短边适配;//EVideoAdapt: int
			this.bg_color = "";//string
			// These numbers repeat the initializers on the public fields: 1, 68f and 64f here, and
			// 48 for musicScore_baseNoteWidth below. The same default lives in two places, and
			// changing one without the other makes a new object and a cleared one differ.
			this.pos_left_or_right = (int)1;//int
			this.margin_h = (float)68f;//float
			this.margin_v = (float)64f;//float
			this.chords = "";//string
			this.chordDataArr = "";//string
			this.rule = "";//string
			this.mode = (int)0;//int
			this.mute = (int)0;//int
			this.chords_switch = "";//string
			this.ms_data_list = "";//string
			this.musicScore_track = (int)0;//int
			this.musicScore_headNum = (int)0;//int
			this.musicScore_baseNoteWidth = (int)48;//int
			this.isAuditionPlay = false;//bool
			// The only bool setting whose default is true; the other six bools start false.
			this.isShowPlayManageClickView = true;//bool
			this.id = "";//string
			this.is_hide = (int)0;//int
			// The Int32 counterpart of video_url_arr's empty default. Its descriptor declares it
			// System.Int32[] with EBaseType.Arr.
			this.relearn_index_arr = new int[0];
			this.is_skip = false;//bool
			this.one_chord_finish_data = "";//string
			// Float default of 3. The descriptor declares System.Single with EBaseType.F32, and
			// the setter narrows any incoming number with Convert.ToSingle.
			this.skip_time = (float)3f;//float
			this.show_notyet_button = false;//bool

            #endregion


            #region 给Af 赋初值


            // This call must come first. On the first use in the process the static descriptors
            // are still null, and GetWeFieldDic is what creates them. Moving the copies below
            // ahead of it would throw a NullReferenceException at a_interact_type.
            GetWeFieldDic();
			// Copies each value just assigned into the class-wide descriptor as its default. The
			// descriptors are static, so every call from any instance overwrites the same
			// defaults. Because the values come from the literal assignments above, the numbers
			// written are the same each time.
			a_interact_type.__defaultValue = this.interact_type;
			a_name.__defaultValue = this.name;
			a_tipsText_start.__defaultValue = this.tipsText_start;
			a_tipsMp3Url_start.__defaultValue = this.tipsMp3Url_start;
			a_isHasCountDown.__defaultValue = this.isHasCountDown;
			a_tipsText_startTime.__defaultValue = this.tipsText_startTime;
			a_tipsText_endTime.__defaultValue = this.tipsText_endTime;
			a_tipsText.__defaultValue = this.tipsText;
			a_tipsText_sub.__defaultValue = this.tipsText_sub;
			a_helpVideo_url.__defaultValue = this.helpVideo_url;
			a_indexProgressShowColor.__defaultValue = this.indexProgressShowColor;
			a_getPastState.__defaultValue = this.getPastState;
			a_is_reminder_replay.__defaultValue = this.is_reminder_replay;
			a_local_fialCount.__defaultValue = this.local_fialCount;
			a_module_final_audio_url.__defaultValue = this.module_final_audio_url;
			a_is_customization.__defaultValue = this.is_customization;
			a_full_ms.__defaultValue = this.full_ms;
			a_score_id.__defaultValue = this.score_id;
			a_score_lesson_id.__defaultValue = this.score_lesson_id;
			a_score_name.__defaultValue = this.score_name;
			a_video_url.__defaultValue = this.video_url;
			// For the two array settings, the descriptor receives the empty array that was just
			// created for this instance.
			a_video_url_arr.__defaultValue = this.video_url_arr;
			a_video_subtitle.__defaultValue = this.video_subtitle;
			a_video_adapt.__defaultValue = this.video_adapt;
			a_bg_color.__defaultValue = this.bg_color;
			a_pos_left_or_right.__defaultValue = this.pos_left_or_right;
			a_margin_h.__defaultValue = this.margin_h;
			a_margin_v.__defaultValue = this.margin_v;
			a_chords.__defaultValue = this.chords;
			a_chordDataArr.__defaultValue = this.chordDataArr;
			a_rule.__defaultValue = this.rule;
			a_mode.__defaultValue = this.mode;
			a_mute.__defaultValue = this.mute;
			a_chords_switch.__defaultValue = this.chords_switch;
			a_ms_data_list.__defaultValue = this.ms_data_list;
			a_musicScore_track.__defaultValue = this.musicScore_track;
			a_musicScore_headNum.__defaultValue = this.musicScore_headNum;
			a_musicScore_baseNoteWidth.__defaultValue = this.musicScore_baseNoteWidth;
			a_isAuditionPlay.__defaultValue = this.isAuditionPlay;
			a_isShowPlayManageClickView.__defaultValue = this.isShowPlayManageClickView;
			a_id.__defaultValue = this.id;
			a_is_hide.__defaultValue = this.is_hide;
			a_relearn_index_arr.__defaultValue = this.relearn_index_arr;
			a_is_skip.__defaultValue = this.is_skip;
			a_one_chord_finish_data.__defaultValue = this.one_chord_finish_data;
			a_skip_time.__defaultValue = this.skip_time;
			// The 47 settings appear in field-number order in every list in this file. Those lists
			// are the default assignments, these copies, the descriptors, the wrappers, both
			// dictionaries, the table settings, the getter, the setter and GetNewFieldObj. A new
			// setting needs an entry in each of them.
			a_show_notyet_button.__defaultValue = this.show_notyet_button;


            #endregion


        }


		/// <summary>
		/// None of the 47 settings is itself a WeProto; they are ints, floats, bools, strings,
		/// enums and two arrays. Nothing is added here. The caller's dictionary comes back
		/// unchanged, or a new empty one is returned when null was passed.
		/// </summary>
		public override Dictionary<WeProto,int> GetSubWeProtoObjDic( Dictionary<WeProto, int> dic = null ) {
			if (dic == null) {
				// Allocated only when the caller passed nothing, so a caller that threads one
				// dictionary through many records keeps its own instance.
				dic = new Dictionary<WeProto, int> ();
			}



			return dic;
		}



		/// <summary>
		/// 普通字段区域--决定数据模板和数据的具体关系
		/// </summary>
		/// <returns>The title4.</returns>
		public override ATitle4 GetTitle4() {
			// Once built, the cached title is returned to every later caller from any instance,
			// without being checked against the calling object.
			if (_title4 != null) {
				return _title4;
			}

			// The four numbers repeat m__TypeId, and the string repeats m__TypeTag. The remaining
			// arguments are two nulls, an empty string, 1 and EFileType.cs脚本文件, and they are
			// passed as they stand. The first argument is whichever instance reached this line
			// first.
			_title4 = new ATitle4 (
				this,
				1, 1, 1100, 1,
				"U3dHotfix.IGames.GWait1100_InitData",
				null,
				null,
				"",
				1,
				EFileType.cs脚本文件
			);
			return _title4;
		}


		/// <summary>
		/// 获取WeField的字典
		/// </summary>
		/// <returns>The we field dic.</returns>
		public override Dictionary<int,WeField> GetWeFieldDic() {
			// Each instance fills its dictionaries only once. As soon as the number-keyed
			// dictionary has any entry, it is returned straight away, and the name-keyed one is
			// not checked. This early return makes the repeated calls from InitData and
			// GetTableShowData cheap.
			if (__fieldIndex_fieldDic.Count > 0) {
				return __fieldIndex_fieldDic;
			}

			// The descriptors are created once per class, and the check looks only at
			// a_interact_type. Every other descriptor is assumed to exist whenever that one does,
			// so a new descriptor must be added inside this block. Each call passes the field
			// number, the field name, a title and a hint. Three type and EBaseType pairs follow;
			// they match for plain values. EFieldWeType and an optional EMatType come last.
			if (a_interact_type == null) {
				a_interact_type = new AField(10 , "interact_type", "互动游戏类型id", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.FirstCls_共享);
				a_name = new AField(11 , "name", "互动游戏名字", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_tipsText_start = new AField(12 , "tipsText_start", "提示文字_开始时显示", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				// EMatType.File路径 is given to tipsMp3Url_start, video_url, video_url_arr and
				// video_subtitle. EMatType.颜色 is given to indexProgressShowColor and bg_color. All
				// other descriptors omit the EMatType argument.
				a_tipsMp3Url_start = new AField(13 , "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2, EMatType.File路径);
				a_isHasCountDown = new AField(15 , "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_2);
				a_tipsText_startTime = new AField(20 , "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_tipsText_endTime = new AField(22 , "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_tipsText = new AField(23 , "tipsText", "提示文字_游戏过程中的提示", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_tipsText_sub = new AField(24 , "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_helpVideo_url = new AField(26 , "helpVideo_url", "查看示范视频", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_indexProgressShowColor = new AField(30 , "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2, EMatType.颜色);
				// Only this descriptor and video_adapt's carry a non-empty hint, and both hints
				// list enum values. Both are EBaseType.Enum, and the setter stores them by
				// converting to Int32 and casting.
				a_getPastState = new AField(32 , "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum, typeof(EGetPastState), EBaseType.Enum, EFieldWeType.FirstCls_共享);
				a_is_reminder_replay = new AField(33 , "is_reminder_replay", "互动结束是否在来一次", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_2);
				// Five settings use EFieldWeType.FirstCls_共享: interact_type, getPastState,
				// local_fialCount, video_url and video_subtitle. Two use V_10:
				// isShowPlayManageClickView and id. The rest use V_2. The value is passed straight
				// to AField.
				a_local_fialCount = new AField(35 , "local_fialCount", "互动通过失败次数", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.FirstCls_共享);
				a_module_final_audio_url = new AField(37 , "module_final_audio_url", "结算页音频", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_is_customization = new AField(38 , "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_full_ms = new AField(39 , "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_score_id = new AField(40 , "score_id", "AI定制 - 曲谱id", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_score_lesson_id = new AField(41 , "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_score_name = new AField(42 , "score_name", "AI定制 - 曲谱名", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				// Numbers 50 to 83 also appear in the AField attributes on the public fields.
				// Whatever number is used here must agree with the attribute, with the dictionary
				// keys below and with the indexer cases, or lookups by that number miss.
				a_video_url = new AField(50 , "video_url", "视频路径", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.FirstCls_共享, EMatType.File路径);
				// For the array settings, the first pair is the array type with EBaseType.Arr, and
				// the next two pairs repeat the element type and its kind. This call uses String
				// and Str推荐ASCII; relearn_index_arr uses Int32 and I32.
				a_video_url_arr = new AField(54 , "video_url_arr", "视频路径数组", "一个视频播放器,可以播放多段视频", typeof(System.String[]),  EBaseType.Arr, typeof(System.String),  EBaseType.Str推荐ASCII, typeof(String),  EBaseType.Str推荐ASCII, 
					EFieldWeType.V_2, EMatType.File路径);
				a_video_subtitle = new AField(60 , "video_subtitle", "视频字幕(可以是*.srt 或者字幕内容)", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.FirstCls_共享, EMatType.File路径);
				// The hint lists 0, 1 and 5, but the setter casts any Int32 to EVideoAdapt. A
				// stored 3 is kept as (EVideoAdapt)3.
				a_video_adapt = new AField(65 , "video_adapt", "课内视频适配方式", "0=短边适配█  1=长边适配█ 5=拉伸全屏适配", typeof(EVideoAdapt), EBaseType.Enum, typeof(EVideoAdapt), EBaseType.Enum, typeof(EVideoAdapt), EBaseType.Enum, EFieldWeType.V_2);
				a_bg_color = new AField(69 , "bg_color", "视频背景颜色", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2, EMatType.颜色);
				a_pos_left_or_right = new AField(70 , "pos_left_or_right", "和弦位置", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_margin_h = new AField(71 , "margin_h", "和弦水平边距", "", typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, EFieldWeType.V_2);
				a_margin_v = new AField(72 , "margin_v", "和弦垂直边距", "", typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, EFieldWeType.V_2);
				a_chords = new AField(73 , "chords", "和弦数组", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_chordDataArr = new AField(74 , "chordDataArr", "和弦数组", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_rule = new AField(75 , "rule", "音频引导", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				// The title lists what 0, 1 and 2 mean, but the setting is a plain Int32, so
				// nothing here limits it to those three values.
				a_mode = new AField(77 , "mode", "模式 0==视频讲解, 1==语音引导讲解, 2==互动总结", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_mute = new AField(78 , "mute", "视频是否静音", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_chords_switch = new AField(79 , "chords_switch", "和弦数据", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_ms_data_list = new AField(80 , "ms_data_list", "节奏数据", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_musicScore_track = new AField(81 , "musicScore_track", "绘制曲谱的轨道", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_musicScore_headNum = new AField(82 , "musicScore_headNum", "曲谱开始位置添加的休止符小节个数", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_musicScore_baseNoteWidth = new AField(83 , "musicScore_baseNoteWidth", "绘制曲谱beat宽度", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				// Numbering jumps from 83 to 3300, 3326 and 3330, and then to 6000–6005. A new
				// setting needs a number not taken anywhere in these lists.
				a_isAuditionPlay = new AField(3300 , "isAuditionPlay", "是否试听播放", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_2);
				a_isShowPlayManageClickView = new AField(3326 , "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_10);
				a_id = new AField(3330 , "id", "服务器要使用的id", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_10);
				a_is_hide = new AField(6000 , "is_hide", "AI定制 - 是否隐藏互动", "", typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, typeof(System.Int32), EBaseType.I32, EFieldWeType.V_2);
				a_relearn_index_arr = new AField(6001 , "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(System.Int32[]),  EBaseType.Arr, typeof(System.Int32),  EBaseType.I32, typeof(Int32),  EBaseType.I32, 
					EFieldWeType.V_2);
				a_is_skip = new AField(6002 , "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_2);
				a_one_chord_finish_data = new AField(6003 , "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, typeof(System.String), EBaseType.Str推荐ASCII, EFieldWeType.V_2);
				a_skip_time = new AField(6004 , "skip_time", "AI定制 - 跳过显示时间", "", typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, typeof(System.Single), EBaseType.F32, EFieldWeType.V_2);
				a_show_notyet_button = new AField(6005 , "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, typeof(System.Boolean), EBaseType.Bool, EFieldWeType.V_2);
			}

			// Wrappers belong to one instance and are created once, and the check looks only at
			// o__interact_type. Each wrapper ties this object to the class-wide descriptor of the
			// same setting.
			if (o__interact_type == null) {
				o__interact_type = new WeField (this, a_interact_type);
				o__name = new WeField (this, a_name);
				o__tipsText_start = new WeField (this, a_tipsText_start);
				o__tipsMp3Url_start = new WeField (this, a_tipsMp3Url_start);
				o__isHasCountDown = new WeField (this, a_isHasCountDown);
				o__tipsText_startTime = new WeField (this, a_tipsText_startTime);
				o__tipsText_endTime = new WeField (this, a_tipsText_endTime);
				o__tipsText = new WeField (this, a_tipsText);
				o__tipsText_sub = new WeField (this, a_tipsText_sub);
				o__helpVideo_url = new WeField (this, a_helpVideo_url);
				o__indexProgressShowColor = new WeField (this, a_indexProgressShowColor);
				o__getPastState = new WeField (this, a_getPastState);
				o__is_reminder_replay = new WeField (this, a_is_reminder_replay);
				o__local_fialCount = new WeField (this, a_local_fialCount);
				o__module_final_audio_url = new WeField (this, a_module_final_audio_url);
				o__is_customization = new WeField (this, a_is_customization);
				o__full_ms = new WeField (this, a_full_ms);
				o__score_id = new WeField (this, a_score_id);
				o__score_lesson_id = new WeField (this, a_score_lesson_id);
				o__score_name = new WeField (this, a_score_name);
				o__video_url = new WeField (this, a_video_url);
				o__video_url_arr = new WeField (this, a_video_url_arr);
				o__video_subtitle = new WeField (this, a_video_subtitle);
				o__video_adapt = new WeField (this, a_video_adapt);
				o__bg_color = new WeField (this, a_bg_color);
				o__pos_left_or_right = new WeField (this, a_pos_left_or_right);
				o__margin_h = new WeField (this, a_margin_h);
				o__margin_v = new WeField (this, a_margin_v);
				o__chords = new WeField (this, a_chords);
				o__chordDataArr = new WeField (this, a_chordDataArr);
				o__rule = new WeField (this, a_rule);
				o__mode = new WeField (this, a_mode);
				o__mute = new WeField (this, a_mute);
				o__chords_switch = new WeField (this, a_chords_switch);
				o__ms_data_list = new WeField (this, a_ms_data_list);
				o__musicScore_track = new WeField (this, a_musicScore_track);
				o__musicScore_headNum = new WeField (this, a_musicScore_headNum);
				o__musicScore_baseNoteWidth = new WeField (this, a_musicScore_baseNoteWidth);
				o__isAuditionPlay = new WeField (this, a_isAuditionPlay);
				o__isShowPlayManageClickView = new WeField (this, a_isShowPlayManageClickView);
				o__id = new WeField (this, a_id);
				o__is_hide = new WeField (this, a_is_hide);
				o__relearn_index_arr = new WeField (this, a_relearn_index_arr);
				o__is_skip = new WeField (this, a_is_skip);
				o__one_chord_finish_data = new WeField (this, a_one_chord_finish_data);
				o__skip_time = new WeField (this, a_skip_time);
				o__show_notyet_button = new WeField (this, a_show_notyet_button);
			}

			// The keys are the descriptor field numbers and must equal the indexer and
			// GetNewFieldObj cases. If a number is registered here but has no case there, reading
			// it returns 0 and writing to it is silently dropped.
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
			__fieldIndex_fieldDic[50] = o__video_url;
			__fieldIndex_fieldDic[54] = o__video_url_arr;
			__fieldIndex_fieldDic[60] = o__video_subtitle;
			__fieldIndex_fieldDic[65] = o__video_adapt;
			__fieldIndex_fieldDic[69] = o__bg_color;
			__fieldIndex_fieldDic[70] = o__pos_left_or_right;
			__fieldIndex_fieldDic[71] = o__margin_h;
			__fieldIndex_fieldDic[72] = o__margin_v;
			__fieldIndex_fieldDic[73] = o__chords;
			__fieldIndex_fieldDic[74] = o__chordDataArr;
			__fieldIndex_fieldDic[75] = o__rule;
			__fieldIndex_fieldDic[77] = o__mode;
			__fieldIndex_fieldDic[78] = o__mute;
			__fieldIndex_fieldDic[79] = o__chords_switch;
			__fieldIndex_fieldDic[80] = o__ms_data_list;
			__fieldIndex_fieldDic[81] = o__musicScore_track;
			__fieldIndex_fieldDic[82] = o__musicScore_headNum;
			__fieldIndex_fieldDic[83] = o__musicScore_baseNoteWidth;
			__fieldIndex_fieldDic[3300] = o__isAuditionPlay;
			__fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
			__fieldIndex_fieldDic[3330] = o__id;
			__fieldIndex_fieldDic[6000] = o__is_hide;
			__fieldIndex_fieldDic[6001] = o__relearn_index_arr;
			__fieldIndex_fieldDic[6002] = o__is_skip;
			__fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
			__fieldIndex_fieldDic[6004] = o__skip_time;
			__fieldIndex_fieldDic[6005] = o__show_notyet_button;

			// The keys are the exact names given to the descriptors, case included. A lookup must
			// use that spelling, for example "local_fialCount" and "chordDataArr".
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
			__fieldName_fieldDic["video_url"] = o__video_url;
			__fieldName_fieldDic["video_url_arr"] = o__video_url_arr;
			__fieldName_fieldDic["video_subtitle"] = o__video_subtitle;
			__fieldName_fieldDic["video_adapt"] = o__video_adapt;
			__fieldName_fieldDic["bg_color"] = o__bg_color;
			__fieldName_fieldDic["pos_left_or_right"] = o__pos_left_or_right;
			__fieldName_fieldDic["margin_h"] = o__margin_h;
			__fieldName_fieldDic["margin_v"] = o__margin_v;
			__fieldName_fieldDic["chords"] = o__chords;
			__fieldName_fieldDic["chordDataArr"] = o__chordDataArr;
			__fieldName_fieldDic["rule"] = o__rule;
			__fieldName_fieldDic["mode"] = o__mode;
			__fieldName_fieldDic["mute"] = o__mute;
			__fieldName_fieldDic["chords_switch"] = o__chords_switch;
			__fieldName_fieldDic["ms_data_list"] = o__ms_data_list;
			__fieldName_fieldDic["musicScore_track"] = o__musicScore_track;
			__fieldName_fieldDic["musicScore_headNum"] = o__musicScore_headNum;
			__fieldName_fieldDic["musicScore_baseNoteWidth"] = o__musicScore_baseNoteWidth;
			__fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
			__fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
			__fieldName_fieldDic["id"] = o__id;
			__fieldName_fieldDic["is_hide"] = o__is_hide;
			__fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
			__fieldName_fieldDic["is_skip"] = o__is_skip;
			__fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
			__fieldName_fieldDic["skip_time"] = o__skip_time;
			__fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;


            // Only the number-keyed dictionary is returned. The name-keyed one is filled as a side
            // effect.
            return __fieldIndex_fieldDic;
		}


		/// <summary>
		/// Attaches table display settings to the class-wide descriptors. GetWeFieldDic runs first
		/// because, early in the process, the descriptors may not exist yet and the assignments
		/// below would fail on null.
		/// </summary>
		public override void GetTableShowData() {
			
			// 给工具表格用的 
			// 以下是表格显示数据
			GetWeFieldDic();
			// The check looks only at the first descriptor's tableShow, so the settings are
			// attached once per class however many instances call this. Every setting gets the
			// same arguments: EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null and
			// an empty string. To give one setting different table behaviour, change its line
			// below.
			if (a_interact_type.tableShow == null) {
			a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_name.tableShow = new ATableShow(a_name, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_video_url.tableShow = new ATableShow(a_video_url, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			// The array settings receive the same table arguments as the scalar ones; nothing here
			// treats them differently.
			a_video_url_arr.tableShow = new ATableShow(a_video_url_arr, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_video_subtitle.tableShow = new ATableShow(a_video_subtitle, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_video_adapt.tableShow = new ATableShow(a_video_adapt, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_bg_color.tableShow = new ATableShow(a_bg_color, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_pos_left_or_right.tableShow = new ATableShow(a_pos_left_or_right, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_margin_h.tableShow = new ATableShow(a_margin_h, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_margin_v.tableShow = new ATableShow(a_margin_v, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_chords.tableShow = new ATableShow(a_chords, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_chordDataArr.tableShow = new ATableShow(a_chordDataArr, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_rule.tableShow = new ATableShow(a_rule, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_mode.tableShow = new ATableShow(a_mode, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_mute.tableShow = new ATableShow(a_mute, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_chords_switch.tableShow = new ATableShow(a_chords_switch, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_ms_data_list.tableShow = new ATableShow(a_ms_data_list, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_musicScore_track.tableShow = new ATableShow(a_musicScore_track, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_musicScore_headNum.tableShow = new ATableShow(a_musicScore_headNum, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_musicScore_baseNoteWidth.tableShow = new ATableShow(a_musicScore_baseNoteWidth, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_id.tableShow = new ATableShow(a_id, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.表格展示访问都可以, "0", "100", null, EFileCopyType.Null, "");
			}
		}



		#endregion

		#endregion



		/// <summary>
		/// 获取数值
		/// </summary>
		/// <value>The <see cref="CSharp.WeProto"/>.</value>
		public override object this[int fieldIndex] {
			// Returns a setting by field number, boxed as object. A caller must unbox to the exact
			// type: a boxed float from 71 or 72 unboxed as double throws InvalidCastException. An
			// unknown number falls through to return 0, which cannot be told apart from an int
			// setting that holds 0.
			get {
                switch (fieldIndex) {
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
                        // Returns the enum value itself, boxed as EGetPastState, not its integer.
                        // Code that unboxes straight to int fails here and at case 65.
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
                    case 50:
                        return this.video_url;
                    case 54:
                        // Returns the array object the instance holds, so a caller that changes
                        // its elements changes this setting directly.
                        return this.video_url_arr;
                    case 60:
                        return this.video_subtitle;
                    case 65:
                        return this.video_adapt;
                    case 69:
                        return this.bg_color;
                    case 70:
                        return this.pos_left_or_right;
                    case 71:
                        return this.margin_h;
                    case 72:
                        return this.margin_v;
                    case 73:
                        return this.chords;
                    case 74:
                        return this.chordDataArr;
                    case 75:
                        return this.rule;
                    case 77:
                        return this.mode;
                    case 78:
                        return this.mute;
                    case 79:
                        return this.chords_switch;
                    case 80:
                        return this.ms_data_list;
                    case 81:
                        return this.musicScore_track;
                    case 82:
                        return this.musicScore_headNum;
                    case 83:
                        return this.musicScore_baseNoteWidth;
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
                // Boxed int 0, whatever type the caller expected.
                return 0;
			}

			// Writes a setting by field number from a loosely typed value, converted with
			// System.Convert. Strings are parsed, so "12" becomes 12. Doubles round to even, so
			// 2.5 becomes 2 and 3.7 becomes 4. A null value gives 0, false, 0f or an empty string.
			// An unknown number matches no case and is silently ignored.
			set {
                try
                {
                    switch (fieldIndex)
                    {
                        case 10:
                            // Convert.ToInt32 throws OverflowException for a value outside the
                            // Int32 range, such as 3000000000L. The catch below handles it, and
                            // the field keeps its old value.
                            this.interact_type = System.Convert.ToInt32(value);
                            break;
                        case 11:
                            // Numbers and other objects become their string form using the current
                            // culture, and a null value becomes an empty string rather than null.
                            this.name = System.Convert.ToString(value);
                            break;
                        case 12:
                            this.tipsText_start = System.Convert.ToString(value);
                            break;
                        case 13:
                            this.tipsMp3Url_start = System.Convert.ToString(value);
                            break;
                        case 15:
                            // Convert.ToBoolean accepts bools, any number (nonzero is true) and
                            // the strings "True" or "False" in any case. A string such as "1"
                            // throws FormatException and ends in the catch below.
                            this.isHasCountDown = System.Convert.ToBoolean(value);
                            break;
                        case 20:
                            this.tipsText_startTime = System.Convert.ToInt32(value);
                            break;
                        case 22:
                            this.tipsText_endTime = System.Convert.ToInt32(value);
                            break;
                        case 23:
                            this.tipsText = System.Convert.ToString(value);
                            break;
                        case 24:
                            this.tipsText_sub = System.Convert.ToString(value);
                            break;
                        case 26:
                            this.helpVideo_url = System.Convert.ToString(value);
                            break;
                        case 30:
                            this.indexProgressShowColor = System.Convert.ToString(value);
                            break;
                        case 32:
                            // The cast keeps any integer, even one that names no EGetPastState
                            // member, so 7 is stored as (EGetPastState)7.
                            this.getPastState = (EGetPastState)System.Convert.ToInt32(value);
                            break;
                        case 33:
                            this.is_reminder_replay = System.Convert.ToBoolean(value);
                            break;
                        case 35:
                            this.local_fialCount = System.Convert.ToInt32(value);
                            break;
                        case 37:
                            this.module_final_audio_url = System.Convert.ToString(value);
                            break;
                        case 38:
                            this.is_customization = System.Convert.ToInt32(value);
                            break;
                        case 39:
                            this.full_ms = System.Convert.ToString(value);
                            break;
                        case 40:
                            this.score_id = System.Convert.ToString(value);
                            break;
                        case 41:
                            this.score_lesson_id = System.Convert.ToString(value);
                            break;
                        case 42:
                            this.score_name = System.Convert.ToString(value);
                            break;
                        case 50:
                            this.video_url = System.Convert.ToString(value);
                            break;
                        case 54:
                            // Array settings do not go through System.Convert. The value goes to
                            // CSUtils.CArray.CopyNewArr with element type String, and its result
                            // replaces the field.
                            this.video_url_arr = CSUtils.CArray.CopyNewArr<System.String>(value);
                            break;
                        case 60:
                            this.video_subtitle = System.Convert.ToString(value);
                            break;
                        case 65:
                            // Converted and cast like getPastState, so integers outside the hint's
                            // 0, 1 and 5 are stored as they are.
                            this.video_adapt = (EVideoAdapt)System.Convert.ToInt32(value);
                            break;
                        case 69:
                            this.bg_color = System.Convert.ToString(value);
                            break;
                        case 70:
                            this.pos_left_or_right = System.Convert.ToInt32(value);
                            break;
                        case 71:
                            // Convert.ToSingle narrows a double to float, and it parses strings
                            // with the current thread's culture.
                            this.margin_h = System.Convert.ToSingle(value);
                            break;
                        case 72:
                            this.margin_v = System.Convert.ToSingle(value);
                            break;
                        case 73:
                            this.chords = System.Convert.ToString(value);
                            break;
                        case 74:
                            this.chordDataArr = System.Convert.ToString(value);
                            break;
                        case 75:
                            this.rule = System.Convert.ToString(value);
                            break;
                        case 77:
                            this.mode = System.Convert.ToInt32(value);
                            break;
                        case 78:
                            this.mute = System.Convert.ToInt32(value);
                            break;
                        case 79:
                            this.chords_switch = System.Convert.ToString(value);
                            break;
                        case 80:
                            this.ms_data_list = System.Convert.ToString(value);
                            break;
                        case 81:
                            this.musicScore_track = System.Convert.ToInt32(value);
                            break;
                        case 82:
                            this.musicScore_headNum = System.Convert.ToInt32(value);
                            break;
                        case 83:
                            this.musicScore_baseNoteWidth = System.Convert.ToInt32(value);
                            break;
                        case 3300:
                            this.isAuditionPlay = System.Convert.ToBoolean(value);
                            break;
                        case 3326:
                            this.isShowPlayManageClickView = System.Convert.ToBoolean(value);
                            break;
                        case 3330:
                            this.id = System.Convert.ToString(value);
                            break;
                        case 6000:
                            this.is_hide = System.Convert.ToInt32(value);
                            break;
                        case 6001:
                            // Same path as video_url_arr, using the Int32 element type.
                            this.relearn_index_arr = CSUtils.CArray.CopyNewArr<System.Int32>(value);
                            break;
                        case 6002:
                            this.is_skip = System.Convert.ToBoolean(value);
                            break;
                        case 6003:
                            this.one_chord_finish_data = System.Convert.ToString(value);
                            break;
                        case 6004:
                            // Stored as float even when the source is an int or a string such as
                            // "3".
                            this.skip_time = System.Convert.ToSingle(value);
                            break;
                        case 6005:
                            this.show_notyet_button = System.Convert.ToBoolean(value);
                            break;
                    }
                } catch (Exception ex)
                {
                    // Any conversion failure in the switch lands here, so the setter never throws
                    // to its caller. The field keeps its previous value, because each assignment
                    // runs only after its conversion succeeds. The stack trace is captured with
                    // file information at this point.
                    var st = new StackTrace(true);
                    // The log names the field's wrapper once this instance's dictionary has been
                    // filled by GetWeFieldDic. Before that, only the raw number is logged.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        var field = __fieldIndex_fieldDic[fieldIndex];
                        // For example, writing "abc" to field 20 fails in Convert.ToInt32. The
                        // message is then formatted with the tipsText_startTime wrapper and the
                        // value "abc".
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, st);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
                    }
                }

			}
		}



		/// <summary>
		/// For the two array settings, 54 and 6001, returns a new array of len1 elements; the
		/// String one holds nulls and the Int32 one holds zeros. len2 is never read. Every other
		/// number returns the current value boxed, like the getter, and an unknown number returns
		/// 0. A negative len1 makes the array allocation throw OverflowException.
		/// </summary>
		public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
			switch (fieldIndex) {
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
                case 50:
                    return this.video_url;
                case 54:
                    // With the default len1 of 0 this is an empty array, the same shape InitData
                    // uses as the default.
                    return new System.String[len1];
                case 60:
                    return this.video_subtitle;
                case 65:
                    return this.video_adapt;
                case 69:
                    return this.bg_color;
                case 70:
                    return this.pos_left_or_right;
                case 71:
                    return this.margin_h;
                case 72:
                    return this.margin_v;
                case 73:
                    return this.chords;
                case 74:
                    return this.chordDataArr;
                case 75:
                    return this.rule;
                case 77:
                    return this.mode;
                case 78:
                    return this.mute;
                case 79:
                    return this.chords_switch;
                case 80:
                    return this.ms_data_list;
                case 81:
                    return this.musicScore_track;
                case 82:
                    return this.musicScore_headNum;
                case 83:
                    return this.musicScore_baseNoteWidth;
                case 3300:
                    return this.isAuditionPlay;
                case 3326:
                    return this.isShowPlayManageClickView;
                case 3330:
                    return this.id;
                case 6000:
                    return this.is_hide;
                case 6001:
                    return new System.Int32[len1];
                case 6002:
                    return this.is_skip;
                case 6003:
                    return this.one_chord_finish_data;
                case 6004:
                    return this.skip_time;
                case 6005:
                    return this.show_notyet_button;
            }
            // An unknown number returns boxed int 0 here as well, so this method and the getter
            // give the same answer for a number that is not a setting.
            return 0;
		}
	}
}
