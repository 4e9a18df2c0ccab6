/*
 * Holds the initial data for one rhythm game as a WeProto object whose fields can be read and
 * written by a numeric index or found by name, with metadata for each field. The metadata lives in
 * static AField objects that are built once for the whole class. Each instance wraps those in its
 * own WeField objects and registers them in an index dictionary and a name dictionary.
 * GetWeFieldDic builds both layers and has to run before any code touches an a_ field, which is
 * why InitData and GetTableShowData call it first. InitData sets every field to its default and
 * then records those values as the shared AField defaults, and ClearData0 resets through it. The
 * int indexer is the generic access path: its getter boxes the field for an index, and its setter
 * converts incoming objects with System.Convert and logs a failed conversion instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using CSUtils;
using U3dUtils;
using CSUtils.WeProtoCore;






namespace U3dHotfix.IGames
{



/// <summary>
/// 初始化数据_AI
/// </summary>
[Serializable]
[AWeProto(_GAME_ID_GRhythm.Rhythm_AI)]
public class GRhythm1201_InitData : IGInitData 
{

/// <summary>
/// Log tag passed to CLog.Ex when the indexer setter fails to convert or assign a value.
/// </summary>
private const string _tag = "GRhythm1201_InitData";

//-----类型ID(后面四个数字一起构成一个整数ID, 总的编号规则是:  1, eClassType, nEssenceClassType, id)

	/// <summary>
	/// 这个唯一确定某个类型(可放在静态初始化函数里面赋值)
	/// </summary>
    public static readonly CInt4 m__TypeId = CInt4.Get(_GAME_TYPE.IG1, 1,_GAME_ID_GRhythm.Rhythm_AI, 1);
    
    /// <summary>
	/// 这个用于检测。一定要和外面强行定义的对应(可放在静态初始化函数里面赋值)
	///（用类的全名 namespace.calssName）
    /// </summary>
	public static readonly string m__TypeTag = "U3dHotfix.IGames.GRhythm1201_InitData";


	/// <summary>
	/// Both overrides return the static class-wide values, so every instance reports the same id
	/// and tag however it was created.
	/// </summary>
	public override CInt4 m__typeId { get { return m__TypeId; } }
	public override string m__typeTag { get { return m__TypeTag; } }


	/// <summary>
	/// Only isHasCountDown is set here and no other field is touched. InitData is what assigns the
	/// full default set, so a freshly constructed object is not guaranteed to equal a reset one.
	/// </summary>
	public GRhythm1201_InitData() {
		isHasCountDown = true;
	}


//-------创建一个新的相同的对象(赋默认值)
	
	/// <summary>
	/// 创建一个新的相同的对象(会创建一个新的实例对象)
	/// </summary>
	public override WeProto GetNewObj() {
		// The new instance goes through the constructor, so it carries only the constructor's
		// state and none of this object's current field values.
		return new GRhythm1201_InitData();
	}
	
	
	
//-----数据重置 

	protected override void ClearData0() {
		// Resets reuse InitData, so the values a cleared object gets and the defaults recorded in
		// the AField metadata come from one list and cannot drift apart.
		InitData();
	}
	

//-----初始化数据

	/// <summary>
	/// 初始化数据
	/// </summary>
    public void InitData()
    {
					// Fields are assigned before GetWeFieldDic, so the values copied into each
					// __defaultValue below are these defaults and not whatever the object held
					// before. Strings get empty text and numbers get 0, except
					// indexProgressShowColor, isHasCountDown (true), has_notation (1),
					// isShowPlayManageClickView (true) and skip_time (3f).
					interact_type = 0;
					name = "";
					tipsText_start = "";
					tipsMp3Url_start = "";
					isHasCountDown = true;
					tipsText_startTime = 0;
					tipsText_endTime = 0;
					tipsText = "";
					tipsText_sub = "";
					helpVideo_url = "";
					indexProgressShowColor = "888888";
					getPastState = EGetPastState.e0_null;
					is_reminder_replay = false;
					// local_fialCount is an RW field in its metadata, and it is reset here as
					// well, so after ClearData0 the failure count starts again from 0.
					local_fialCount = 0;
					module_final_audio_url = "";
					is_customization = 0;
					full_ms = "";
					score_id = "";
					score_lesson_id = "";
					score_name = "";
					ms = "";
					rule = "";
					key = "";
					copo = 0;
					has_notation = 1;

					isAuditionPlay = false;
					isShowPlayManageClickView = true;
					id = "";
					is_hide = 0;
					// A fresh empty array is made on each call, so after a reset this field no
					// longer refers to any array that was set earlier.
					relearn_index_arr = new int[0];
					is_skip = false;
					one_chord_finish_data = "";
					// skip_time is a float; 3f here is also the value a_skip_time records as its
					// default below.
					skip_time = 3f;
					show_notyet_button = false;

//------
        GetWeFieldDic();//先确定各字段的定义,后面才能赋默认值
		
		// This copy needs the a_ metadata to exist, which the GetWeFieldDic call above makes sure
		// of; without it the first InitData on a never-registered class would throw a
		// NullReferenceException on a null a_ field. The a_ fields are static, so each InitData
		// call on any instance rewrites the class-wide defaults.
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
		a_rule.__defaultValue = rule;
		a_key.__defaultValue = key;
		a_copo.__defaultValue = copo;
		a_has_notation.__defaultValue = has_notation;

		a_isAuditionPlay.__defaultValue = isAuditionPlay;
		a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
		a_id.__defaultValue = id;
		a_is_hide.__defaultValue = is_hide;
		// The stored default is the same array object that this instance's relearn_index_arr now
		// holds. The next InitData call on any instance replaces it with that call's new array.
		a_relearn_index_arr.__defaultValue = relearn_index_arr;
		a_is_skip.__defaultValue = is_skip;
		a_one_chord_finish_data.__defaultValue = one_chord_finish_data;
		a_skip_time.__defaultValue = skip_time;
		a_show_notyet_button.__defaultValue = show_notyet_button;
		
		
		
    }
	
/// <summary>
/// [AI] ms数据
/// </summary>
[AField(_Rhythm_AI._ms, "ms数据", "", AField.R+AField.W+AField.S)]
public string ms;

/// <summary>
/// [AI] 引导语音规则数组
/// </summary>
[AField(_Rhythm_AI._rule, "引导语音规则数组", "", AField.R+AField.W+AField.S)]
public string rule;

/// <summary>
/// [AI] 调
/// </summary>
[AField(_Rhythm_AI._key, "调", "", AField.R+AField.W+AField.S)]
public string key;

/// <summary>
/// [AI] 品级
/// </summary>
[AField(_Rhythm_AI._copo, "品级", "", AField.R+AField.W+AField.S)]
public int copo;

/// <summary>
/// 是否隐藏简谱
/// </summary>
[AField(_Rhythm_AI._has_notation, "是否隐藏简谱", "", AField.R+AField.W+AField.S)]
public int has_notation = 1;


//--------
	
//-----子类WeProto 对象字段遍历索引路径
	
	
	
	/// <summary>
	/// 获取此类下的所以嵌入的 WeProto 对象
	/// 
	/// @ret:dic -- WeProto是实体对象  Int是服务器索引号
	/// </summary>
	public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
		// No nested WeProto objects exist in this class. The method only creates a dictionary when
		// none is passed and returns it unchanged, so a caller that collects across several
		// objects can pass one dictionary through.
		if(dic == null) dic = new Dictionary<WeProto, int>();
	
		
		return dic;
	}

	
	//----- 定义标题信息
	
	
	private static ATitle4 _title4;
		
	/// <summary>
	/// 定义标题信息
	/// </summary>
	public override ATitle4 GetTitle4() {
			
		// _title4 is static, so the first instance that calls this builds the title, and every
		// later call on any instance returns that same object.
		if(_title4 != null) return _title4;
		
        // The game id and the trailing 1 match the last two parts of m__TypeId. The class full
        // name is the same string as m__TypeTag and has to stay the last argument, as the inline
        // note requires.
        _title4 = new ATitle4(this, eClassType_base, essenceClassType_base, _GAME_ID_GRhythm.Rhythm_AI, 1,
		"U3dHotfix.IGames.GRhythm1201_InitData" //(用类的全名 namespace.calssName) //这一项一定要放在最后面
		);
		return _title4;
	}
	
	//----- 所有字段的定义
		
	//AField 这个类的对象会保存起来
	
	//A开头的是为了不与属性名相同
	
	//WeProtoCore.WeField 是对AField的赋值。只能有一份
						
					private static AField a_interact_type;
					/// <summary>
					/// Each field has a pair. The static a_ AField holds the field's metadata once
					/// for the class, and the instance o__ WeField binds that metadata to this
					/// object. GetWeFieldDic fills both and registers the o__ objects by index and
					/// by name.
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
				
					private static AField a_ms;
					private WeField o__ms;
				
					private static AField a_rule;
					private WeField o__rule;
				
					private static AField a_key;
					private WeField o__key;
				
					private static AField a_copo;
					private WeField o__copo;
				
					private static AField a_has_notation;
					private WeField o__has_notation;
				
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
				
				
				
				
	
	
	/// <summary>
	/// 获取当前实体对象的所有成员的反射字段及获取当前对象的成员值接口(在初始化函数后面执行)
	/// @ret: index WeField
	/// </summary>
	//此方法保证只调用一次
	public override Dictionary<int, WeField> GetWeFieldDic() {

        // Once the index dictionary holds any entry, it is returned as it is. Later calls from
        // InitData and GetTableShowData therefore skip all the work below.
        if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
		
				// a_interact_type is the flag for the whole static block: if it exists, all the
				// others are taken to exist. Each AField gets an index constant, the field name, a
				// description, a note, then the same type three times as a System type plus an
				// EBaseType, then an access kind. interact_type, getPastState and local_fialCount
				// use RW, isShowPlayManageClickView and id use P, and the rest use R.
				if (a_interact_type == null) {
					a_interact_type = new AField(_Rhythm_AI._interact_type, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.RW);
				
					a_name = new AField(_Rhythm_AI._name, "name", "互动游戏名字", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_tipsText_start = new AField(_Rhythm_AI._tipsText_start, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					// tipsMp3Url_start and indexProgressShowColor are the only fields given an
					// extra EMatType argument, Mp3 and Columns_2 respectively.
					a_tipsMp3Url_start = new AField(_Rhythm_AI._tipsMp3Url_start, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R, EMatType.Mp3);
				
					a_isHasCountDown = new AField(_Rhythm_AI._isHasCountDown, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.R);
				
					a_tipsText_startTime = new AField(_Rhythm_AI._tipsText_startTime, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					a_tipsText_endTime = new AField(_Rhythm_AI._tipsText_endTime, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					a_tipsText = new AField(_Rhythm_AI._tipsText, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_tipsText_sub = new AField(_Rhythm_AI._tipsText_sub, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_helpVideo_url = new AField(_Rhythm_AI._helpVideo_url, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_indexProgressShowColor = new AField(_Rhythm_AI._indexProgressShowColor, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R, EMatType.Columns_2);
				
					// getPastState is described as EBaseType.INT32_ENUM, and its note lists 0 as
					// not passed and 1 as passed. The indexer setter matches this by converting
					// through int before casting to the enum.
					a_getPastState = new AField(_Rhythm_AI._getPastState, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.INT32_ENUM, typeof(EGetPastState), EBaseType.INT32_ENUM, typeof(EGetPastState), EBaseType.INT32_ENUM, EFieldWeType.RW);
				
					a_is_reminder_replay = new AField(_Rhythm_AI._is_reminder_replay, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.R);
				
					a_local_fialCount = new AField(_Rhythm_AI._local_fialCount, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.RW);
				
					a_module_final_audio_url = new AField(_Rhythm_AI._module_final_audio_url, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_is_customization = new AField(_Rhythm_AI._is_customization, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					a_full_ms = new AField(_Rhythm_AI._full_ms, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_score_id = new AField(_Rhythm_AI._score_id, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_score_lesson_id = new AField(_Rhythm_AI._score_lesson_id, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_score_name = new AField(_Rhythm_AI._score_name, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_ms = new AField(_Rhythm_AI._ms, "ms", "ms数据", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_rule = new AField(_Rhythm_AI._rule, "rule", "引导语音规则数组", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_key = new AField(_Rhythm_AI._key, "key", "调", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_copo = new AField(_Rhythm_AI._copo, "copo", "品级", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					a_has_notation = new AField(_Rhythm_AI._has_notation, "has_notation", "是否隐藏简谱", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					// isAuditionPlay, isShowPlayManageClickView and id take their index constants
					// from _Rhythm instead of _Rhythm_AI. Their numbers must differ from every
					// _Rhythm_AI index, because the dictionaries and switches key on the number
					// alone, and a duplicate case label would not compile.
					a_isAuditionPlay = new AField(_Rhythm._isAuditionPlay, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.R);
				
					a_isShowPlayManageClickView = new AField(_Rhythm._isShowPlayManageClickView, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.P);
				
					a_id = new AField(_Rhythm._id, "id", "服务器要使用的id", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.P);
				
					a_is_hide = new AField(_Rhythm_AI._is_hide, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					// relearn_index_arr is the only array field. Its first type pair is int[] with
					// INT32_ARR, while the two later pairs are int with INT32.
					a_relearn_index_arr = new AField(_Rhythm_AI._relearn_index_arr, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.INT32_ARR, typeof(int), EBaseType.INT32, typeof(int), EBaseType.INT32, EFieldWeType.R);
				
					a_is_skip = new AField(_Rhythm_AI._is_skip, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.R);
				
					a_one_chord_finish_data = new AField(_Rhythm_AI._one_chord_finish_data, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, typeof(string), EBaseType.STRING, EFieldWeType.R);
				
					a_skip_time = new AField(_Rhythm_AI._skip_time, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.FLOAT, typeof(float), EBaseType.FLOAT, typeof(float), EBaseType.FLOAT, EFieldWeType.R);
				
					a_show_notyet_button = new AField(_Rhythm_AI._show_notyet_button, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, typeof(bool), EBaseType.BOOLEAN, EFieldWeType.R);
				
				}

				//---------
				
				if (o__interact_type == null) {
					// The WeField wrappers are created per object and guarded by o__interact_type,
					// just as the static block is guarded by a_interact_type. They must come after
					// that block because each constructor takes its a_ field.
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
					o__ms = new WeField(this, a_ms);
					o__rule = new WeField(this, a_rule);
					o__key = new WeField(this, a_key);
					o__copo = new WeField(this, a_copo);
					o__has_notation = new WeField(this, a_has_notation);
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

				// Registering by index lets the numeric indexes that the indexer uses also reach
				// each WeField. Assigning by key overwrites, so running this again only replaces
				// the same entries.
				__fieldIndex_fieldDic[_Rhythm_AI._interact_type] = o__interact_type;
				
				__fieldIndex_fieldDic[_Rhythm_AI._name] = o__name;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsText_start] = o__tipsText_start;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsMp3Url_start] = o__tipsMp3Url_start;
				
				__fieldIndex_fieldDic[_Rhythm_AI._isHasCountDown] = o__isHasCountDown;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsText_startTime] = o__tipsText_startTime;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsText_endTime] = o__tipsText_endTime;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsText] = o__tipsText;
				
				__fieldIndex_fieldDic[_Rhythm_AI._tipsText_sub] = o__tipsText_sub;
				
				__fieldIndex_fieldDic[_Rhythm_AI._helpVideo_url] = o__helpVideo_url;
				
				__fieldIndex_fieldDic[_Rhythm_AI._indexProgressShowColor] = o__indexProgressShowColor;
				
				__fieldIndex_fieldDic[_Rhythm_AI._getPastState] = o__getPastState;
				
				__fieldIndex_fieldDic[_Rhythm_AI._is_reminder_replay] = o__is_reminder_replay;
				
				__fieldIndex_fieldDic[_Rhythm_AI._local_fialCount] = o__local_fialCount;
				
				__fieldIndex_fieldDic[_Rhythm_AI._module_final_audio_url] = o__module_final_audio_url;
				
				__fieldIndex_fieldDic[_Rhythm_AI._is_customization] = o__is_customization;
				
				__fieldIndex_fieldDic[_Rhythm_AI._full_ms] = o__full_ms;
				
				__fieldIndex_fieldDic[_Rhythm_AI._score_id] = o__score_id;
				
				__fieldIndex_fieldDic[_Rhythm_AI._score_lesson_id] = o__score_lesson_id;
				
				__fieldIndex_fieldDic[_Rhythm_AI._score_name] = o__score_name;
				
				__fieldIndex_fieldDic[_Rhythm_AI._ms] = o__ms;
				
				__fieldIndex_fieldDic[_Rhythm_AI._rule] = o__rule;
				
				__fieldIndex_fieldDic[_Rhythm_AI._key] = o__key;
				
				__fieldIndex_fieldDic[_Rhythm_AI._copo] = o__copo;
				
				__fieldIndex_fieldDic[_Rhythm_AI._has_notation] = o__has_notation;
				
				__fieldIndex_fieldDic[_Rhythm._isAuditionPlay] = o__isAuditionPlay;
				
				__fieldIndex_fieldDic[_Rhythm._isShowPlayManageClickView] = o__isShowPlayManageClickView;
				
				__fieldIndex_fieldDic[_Rhythm._id] = o__id;
				
				__fieldIndex_fieldDic[_Rhythm_AI._is_hide] = o__is_hide;
				
				__fieldIndex_fieldDic[_Rhythm_AI._relearn_index_arr] = o__relearn_index_arr;
				
				__fieldIndex_fieldDic[_Rhythm_AI._is_skip] = o__is_skip;
				
				__fieldIndex_fieldDic[_Rhythm_AI._one_chord_finish_data] = o__one_chord_finish_data;
				
				__fieldIndex_fieldDic[_Rhythm_AI._skip_time] = o__skip_time;
				
				__fieldIndex_fieldDic[_Rhythm_AI._show_notyet_button] = o__show_notyet_button;
				 		
				// The name dictionary keys on literal strings that match the names given to each
				// AField above. Renaming a field means changing both this string and the AField
				// name together.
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
				
				__fieldName_fieldDic["rule"] = o__rule;
				
				__fieldName_fieldDic["key"] = o__key;
				
				__fieldName_fieldDic["copo"] = o__copo;
				
				__fieldName_fieldDic["has_notation"] = o__has_notation;
				
				__fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
				
				__fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
				
				__fieldName_fieldDic["id"] = o__id;
				
				__fieldName_fieldDic["is_hide"] = o__is_hide;
				
				__fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
				
				__fieldName_fieldDic["is_skip"] = o__is_skip;
				
				__fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
				
				__fieldName_fieldDic["skip_time"] = o__skip_time;
				
				__fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;
				 
			// Only the index dictionary is returned; the name dictionary is filled as a side
			// effect.
			return __fieldIndex_fieldDic;
	}


	/// <summary>
	/// 此方法执行一次即可(用来定义各个成员变量的表格显示信息)
	/// </summary>
	public override void GetTableShowData() {
		// Each ATableShow takes its a_ field, so the static metadata has to exist before the block
		// below runs.
		GetWeFieldDic();//确保字段定义已经创建
		
		
				// a_interact_type.tableShow is the flag for the whole block, so display settings
				// are built once per class. Every field gets the same layout, HorizonTopWrite with
				// "0" and "100", so changing how one field looks means editing its own line.
				if (a_interact_type.tableShow == null) {
					a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_name.tableShow = new ATableShow(a_name, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_ms.tableShow = new ATableShow(a_ms, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_rule.tableShow = new ATableShow(a_rule, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_key.tableShow = new ATableShow(a_key, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_copo.tableShow = new ATableShow(a_copo, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_has_notation.tableShow = new ATableShow(a_has_notation, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_id.tableShow = new ATableShow(a_id, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
					a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.HorizonTopWrite, "0", "100", null, 0, "");
				 
				}


	}


//----- 通过字段索引直接读取成员变量值

	/// <summary>
	/// 通过(服务器发过来的)字段索引直接读取成员变量值,成员变量统一遵守首字母小写的规则
	/// </summary>
	public override object this[int fieldIndex] {
		// Each case boxes the current field value. relearn_index_arr is returned as the array
		// object itself, so a caller that writes into it changes this object's data.
		get {
			switch (fieldIndex) {
							case _Rhythm_AI._interact_type: {
								return interact_type;
							}
							case _Rhythm_AI._name: {
								return name;
							}
							case _Rhythm_AI._tipsText_start: {
								return tipsText_start;
							}
							case _Rhythm_AI._tipsMp3Url_start: {
								return tipsMp3Url_start;
							}
							case _Rhythm_AI._isHasCountDown: {
								return isHasCountDown;
							}
							case _Rhythm_AI._tipsText_startTime: {
								return tipsText_startTime;
							}
							case _Rhythm_AI._tipsText_endTime: {
								return tipsText_endTime;
							}
							case _Rhythm_AI._tipsText: {
								return tipsText;
							}
							case _Rhythm_AI._tipsText_sub: {
								return tipsText_sub;
							}
							case _Rhythm_AI._helpVideo_url: {
								return helpVideo_url;
							}
							case _Rhythm_AI._indexProgressShowColor: {
								return indexProgressShowColor;
							}
							case _Rhythm_AI._getPastState: {
								// getPastState is returned boxed as EGetPastState, not as an int,
								// so ToString on the result gives the member name for a declared
								// value.
								return getPastState;
							}
							case _Rhythm_AI._is_reminder_replay: {
								return is_reminder_replay;
							}
							case _Rhythm_AI._local_fialCount: {
								return local_fialCount;
							}
							case _Rhythm_AI._module_final_audio_url: {
								return module_final_audio_url;
							}
							case _Rhythm_AI._is_customization: {
								return is_customization;
							}
							case _Rhythm_AI._full_ms: {
								return full_ms;
							}
							case _Rhythm_AI._score_id: {
								return score_id;
							}
							case _Rhythm_AI._score_lesson_id: {
								return score_lesson_id;
							}
							case _Rhythm_AI._score_name: {
								return score_name;
							}
							case _Rhythm_AI._ms: {
								return ms;
							}
							case _Rhythm_AI._rule: {
								return rule;
							}
							case _Rhythm_AI._key: {
								return key;
							}
							case _Rhythm_AI._copo: {
								return copo;
							}
							case _Rhythm_AI._has_notation: {
								return has_notation;
							}
							case _Rhythm._isAuditionPlay: {
								return isAuditionPlay;
							}
							case _Rhythm._isShowPlayManageClickView: {
								return isShowPlayManageClickView;
							}
							case _Rhythm._id: {
								return id;
							}
							case _Rhythm_AI._is_hide: {
								return is_hide;
							}
							case _Rhythm_AI._relearn_index_arr: {
								return relearn_index_arr;
							}
							case _Rhythm_AI._is_skip: {
								return is_skip;
							}
							case _Rhythm_AI._one_chord_finish_data: {
								return one_chord_finish_data;
							}
							case _Rhythm_AI._skip_time: {
								return skip_time;
							}
							case _Rhythm_AI._show_notyet_button: {
								return show_notyet_button;
							}
				
			}
			// An index that no case handles yields a boxed int 0 instead of null, so callers can
			// always unbox or print the result.
			return 0;//不能为null
		}
		set {
			// The try wraps the whole switch, so a failed conversion for any field is logged and
			// not thrown. The field keeps its previous value because the assignment never happens.
			// An index that matches no case is ignored without any log entry.
			try {
			switch (fieldIndex) {
							case _Rhythm_AI._interact_type: {
								// Convert.ToInt32 rounds fractions to the nearest even number (2.5
								// gives 2, 3.5 gives 4) and turns null into 0. It throws for text
								// such as "abc" or for values outside the int range such as
								// 3000000000L, and the catch below then logs the error.
								interact_type = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._name: {
								// Convert.ToString turns a null object into an empty string, so
								// setting null through here leaves name as "" and not null.
								name = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._tipsText_start: {
								tipsText_start = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._tipsMp3Url_start: {
								tipsMp3Url_start = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._isHasCountDown: {
								// Convert.ToBoolean takes numbers (any non-zero value is true) and
								// "True" or "False" in any letter case. A string such as "1"
								// throws a FormatException, which the catch logs, and
								// isHasCountDown keeps its old value.
								isHasCountDown = Convert.ToBoolean(value);
								break;
							}
							case _Rhythm_AI._tipsText_startTime: {
								tipsText_startTime = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._tipsText_endTime: {
								tipsText_endTime = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._tipsText: {
								tipsText = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._tipsText_sub: {
								tipsText_sub = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._helpVideo_url: {
								helpVideo_url = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._indexProgressShowColor: {
								indexProgressShowColor = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._getPastState: {
								// The value is converted to int and cast without a range check, so
								// an int such as 5 is stored even if EGetPastState declares no
								// member for it.
								getPastState = (EGetPastState)Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._is_reminder_replay: {
								is_reminder_replay = Convert.ToBoolean(value);
								break;
							}
							case _Rhythm_AI._local_fialCount: {
								local_fialCount = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._module_final_audio_url: {
								module_final_audio_url = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._is_customization: {
								is_customization = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._full_ms: {
								full_ms = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._score_id: {
								score_id = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._score_lesson_id: {
								score_lesson_id = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._score_name: {
								score_name = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._ms: {
								ms = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._rule: {
								rule = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._key: {
								key = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._copo: {
								copo = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._has_notation: {
								// has_notation is an int, so any integer passes through; nothing
								// here limits it to 0 or 1.
								has_notation = Convert.ToInt32(value);
								break;
							}
							case _Rhythm._isAuditionPlay: {
								isAuditionPlay = Convert.ToBoolean(value);
								break;
							}
							case _Rhythm._isShowPlayManageClickView: {
								isShowPlayManageClickView = Convert.ToBoolean(value);
								break;
							}
							case _Rhythm._id: {
								id = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._is_hide: {
								is_hide = Convert.ToInt32(value);
								break;
							}
							case _Rhythm_AI._relearn_index_arr: {
								// This is the one case that does not use System.Convert; the array
								// stored is whatever CArray.CopyNewArr<int> returns for the value.
								relearn_index_arr = CArray.CopyNewArr<int>(value);
								break;
							}
							case _Rhythm_AI._is_skip: {
								is_skip = Convert.ToBoolean(value);
								break;
							}
							case _Rhythm_AI._one_chord_finish_data: {
								one_chord_finish_data = Convert.ToString(value);
								break;
							}
							case _Rhythm_AI._skip_time: {
								// Convert.ToSingle takes any numeric or parsable value, so an int
								// 3 arrives as 3f.
								skip_time = Convert.ToSingle(value);
								break;
							}
							case _Rhythm_AI._show_notyet_button: {
								show_notyet_button = Convert.ToBoolean(value);
								break;
							}
				
			}
			}
			catch (Exception e) {
				// The stack trace is captured with file information inside the catch, so the log
				// shows the call chain that led to the failed set.
				StackTrace st = new StackTrace(true);
				// The message names the registered WeField when the index has one. It falls back
				// to the raw index when GetWeFieldDic has not registered it, for example on an
				// object that was never initialised.
				if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
					WeField af = __fieldIndex_fieldDic[fieldIndex];
					CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", af, value), e, st);
				} else {
					CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e, st);
				}
			}
		}
	}

	/// <summary>
	/// 根据字段索引，返回默认的新的对象。这样赋值会生成一个新的对象
	/// </summary>
	public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
		// Scalar fields return their current value, boxed. Only relearn_index_arr gets a newly
		// allocated object, a zero-filled int[len1], and len2 is never read.
		switch (fieldIndex) {
						case _Rhythm_AI._interact_type: {
							return interact_type;
						}
						case _Rhythm_AI._name: {
							return name;
						}
						case _Rhythm_AI._tipsText_start: {
							return tipsText_start;
						}
						case _Rhythm_AI._tipsMp3Url_start: {
							return tipsMp3Url_start;
						}
						case _Rhythm_AI._isHasCountDown: {
							return isHasCountDown;
						}
						case _Rhythm_AI._tipsText_startTime: {
							return tipsText_startTime;
						}
						case _Rhythm_AI._tipsText_endTime: {
							return tipsText_endTime;
						}
						case _Rhythm_AI._tipsText: {
							return tipsText;
						}
						case _Rhythm_AI._tipsText_sub: {
							return tipsText_sub;
						}
						case _Rhythm_AI._helpVideo_url: {
							return helpVideo_url;
						}
						case _Rhythm_AI._indexProgressShowColor: {
							return indexProgressShowColor;
						}
						case _Rhythm_AI._getPastState: {
							return getPastState;
						}
						case _Rhythm_AI._is_reminder_replay: {
							return is_reminder_replay;
						}
						case _Rhythm_AI._local_fialCount: {
							return local_fialCount;
						}
						case _Rhythm_AI._module_final_audio_url: {
							return module_final_audio_url;
						}
						case _Rhythm_AI._is_customization: {
							return is_customization;
						}
						case _Rhythm_AI._full_ms: {
							return full_ms;
						}
						case _Rhythm_AI._score_id: {
							return score_id;
						}
						case _Rhythm_AI._score_lesson_id: {
							return score_lesson_id;
						}
						case _Rhythm_AI._score_name: {
							return score_name;
						}
						case _Rhythm_AI._ms: {
							return ms;
						}
						case _Rhythm_AI._rule: {
							return rule;
						}
						case _Rhythm_AI._key: {
							return key;
						}
						case _Rhythm_AI._copo: {
							return copo;
						}
						case _Rhythm_AI._has_notation: {
							return has_notation;
						}
						case _Rhythm._isAuditionPlay: {
							return isAuditionPlay;
						}
						case _Rhythm._isShowPlayManageClickView: {
							return isShowPlayManageClickView;
						}
						case _Rhythm._id: {
							return id;
						}
						case _Rhythm_AI._is_hide: {
							return is_hide;
						}
						case _Rhythm_AI._relearn_index_arr: {
							// With len1 = 3 this gives {0, 0, 0}. The default len1 of 0 gives an
							// empty array, and a negative len1 throws an OverflowException.
							return new int[len1];
						}
						case _Rhythm_AI._is_skip: {
							return is_skip;
						}
						case _Rhythm_AI._one_chord_finish_data: {
							return one_chord_finish_data;
						}
						case _Rhythm_AI._skip_time: {
							// This returns the current float, so after a set of 2.5 it yields 2.5f
							// and not the default 3f.
							return skip_time;
						}
						case _Rhythm_AI._show_notyet_button: {
							return show_notyet_button;
						}
			
		}
		// Indexes this class does not handle return a boxed 0, the same fallback the indexer
		// getter uses.
		return 0;		
	}

}



}
