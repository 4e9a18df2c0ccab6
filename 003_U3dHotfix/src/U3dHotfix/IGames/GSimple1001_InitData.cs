/*
 * Defines a serializable interaction-setup record, protocol type 1001, whose fields are each
 * reached by a fixed integer index and by a name, and which can form a tree through parent and
 * child links. GetWeFieldDic builds static AField descriptors once per type and wraps them in
 * per-instance WeField objects. The int indexer and GetNewFieldObj read, write and allocate values
 * by those same indexes, so a new field needs a matching entry in each of these places. InitData
 * resets the registered fields and stores the reset values as descriptor defaults. CalcIsGetPast
 * rolls child pass states up into the parent, and LocalSave and LocalRead keep the root record as
 * a JSON text file on the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSimpleJSON;
using CSUtils;
using CSUtils.WeProtoCore;
using ATitle4 = CSUtils.ATitle4;
using EFileType = CSUtils.EFileType;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace U3dHotfix.IGames
{
    #region GSimple1001_InitData

    /// <summary>
    /// 测试-组 - 互动初始化数据-简易-moc
    /// </summary>
    [AWeProto(1001)]
    [Serializable]
    public class GSimple1001_InitData : IGInitData
    {
        /// <summary>
        /// Log tag that the indexer setter passes to CLog.Ex when a value cannot be converted into
        /// a field.
        /// </summary>
        private const string _tag = "GSimple1001_InitData";
        /// <summary>
        /// Same number as the AWeProto attribute, the third part of m__TypeId and the third numeric
        /// argument of the ATitle4 built in GetTitle4. All of these have to change together.
        /// </summary>
        public const int TYPE_CODE = 1001;
        /// <summary>
        /// 协议类型id
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1001, 1);
        /// <summary>
        /// Every instance returns the one static id, so reading the type id allocates nothing.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }

        /// <summary>
        /// 协议类型标签
        /// </summary>
        public static readonly string m__TypeTag = "U3dHotfix.IGames.GSimple1001_InitData";

        /// <summary>
        /// Matches the type-name string that GetTitle4 passes to ATitle4.
        /// </summary>
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Hands the protocol layer a blank instance of this exact type. It is a new object and
        /// carries none of this instance's values.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GSimple1001_InitData();
        }

        /// <summary>
        /// Filled by the first GetTitle4 call and then shared by every instance.
        /// </summary>
        private static ATitle4 _title4;

        /// <summary>
        /// 互动类型id
        /// </summary>
        private static AField a_interact_type;

        /// <summary>
        /// Each field below comes as a pair. The static a_ descriptor (index, name, types, default)
        /// is shared by all instances. The o__ WeField is made per instance in GetWeFieldDic and
        /// binds that descriptor to this object.
        /// </summary>
        private WeField o__interact_type;

        /// <summary>
        /// 互动名字
        /// </summary>
        private static AField a_name;

        /// <summary>
        /// Bound to a_name in GetWeFieldDic and registered under index 11 and the key "name".
        /// </summary>
        private WeField o__name;

        /// <summary>
        /// 提示文字_开始时显示
        /// </summary>
        private static AField a_tipsText_start;

        private WeField o__tipsText_start;

        /// <summary>
        /// 提示mp3 url_开始时显示
        /// </summary>
        private static AField a_tipsMp3Url_start;

        private WeField o__tipsMp3Url_start;

        /// <summary>
        /// 互动开始时,是否有3 2 1 倒计时
        /// </summary>
        private static AField a_isHasCountDown;

        private WeField o__isHasCountDown;

        /// <summary>
        /// 提示文字_游戏过程中的开始显示时间
        /// </summary>
        private static AField a_tipsText_startTime;

        private WeField o__tipsText_startTime;


        /// <summary>
        /// 提示文字_游戏过程中的结束显示时间
        /// </summary>
        private static AField a_tipsText_endTime;

        private WeField o__tipsText_endTime;


        /// <summary>
        /// 提示文字_游戏过程中的提示
        /// </summary>
        private static AField a_tipsText;

        private WeField o__tipsText;


        /// <summary>
        /// 提示文字_游戏过程中的二级提示
        /// </summary>
        private static AField a_tipsText_sub;

        private WeField o__tipsText_sub;


        /// <summary>
        /// 查看示范视频
        /// </summary>
        private static AField a_helpVideo_url;

        private WeField o__helpVideo_url;


        /// <summary>
        /// 进度条显示的文字颜色
        /// </summary>
        private static AField a_indexProgressShowColor;

        private WeField o__indexProgressShowColor;


        /// <summary>
        /// 课程完成类型/是否通过
        /// </summary>
        private static AField a_getPastState;

        /// <summary>
        /// Wraps a_getPastState. CalcIsGetPast reads that value on each child and writes it on the
        /// parent.
        /// </summary>
        private WeField o__getPastState;


        /// <summary>
        /// 互动结束是否在来一次
        /// </summary>
        private static AField a_is_reminder_replay;

        private WeField o__is_reminder_replay;


        /// <summary>
        /// 互动通过失败次数
        /// </summary>
        private static AField a_local_fialCount;

        private WeField o__local_fialCount;


        /// <summary>
        /// 结算页音频
        /// </summary>
        private static AField a_module_final_audio_url;

        private WeField o__module_final_audio_url;


        /// <summary>
        /// 课程类型 0=教研 1=AI定制
        /// </summary>
        private static AField a_is_customization;

        private WeField o__is_customization;


        /// <summary>
        /// AI定制整首数据 - 各个分段互动根据site_data取不同分段
        /// </summary>
        private static AField a_full_ms;

        /// <summary>
        /// Wraps a_full_ms, index 39, a plain string in the indexer like the other text fields.
        /// </summary>
        private WeField o__full_ms;


        /// <summary>
        /// AI定制 - 曲谱id
        /// </summary>
        private static AField a_score_id;

        private WeField o__score_id;

        /// <summary>
        /// AI定制 - 曲谱课程id
        /// </summary>
        private static AField a_score_lesson_id;

        private WeField o__score_lesson_id;

        /// <summary>
        /// AI定制 - 曲谱名
        /// </summary>
        private static AField a_score_name;

        private WeField o__score_name;

        /// <summary>
        /// 互动数据Url
        /// </summary>
        private static AField a_interact_data_url;

        /// <summary>
        /// The public interact_data_url below carries its own AField attribute; its index 52 and
        /// label are repeated in the a_interact_data_url descriptor built in GetWeFieldDic.
        /// </summary>
        private WeField o__interact_data_url;
        /// <summary>
        /// Index 52 here must stay equal to the index used for this field in the descriptor, in
        /// both field dictionaries and in the indexer cases.
        /// </summary>
        [AField(52, "互动数据Url", "填写url 下面的数据都不用写", 10)]
        public string interact_data_url;


        /// <summary>
        /// 是否是课程列表面板
        /// </summary>
        private static AField a_isRootListView;

        private WeField o__isRootListView;
        /// <summary>
        /// EFieldWeType.en_10 here is the same kind given to a_isRootListView in GetWeFieldDic.
        /// </summary>
        [AField(60, "是否是课程列表面板", "控制显示课程列表的样式", 10, eFieldWeType = EFieldWeType.en_10)]
        public bool isRootListView;

        /// <summary>
        /// 互动游戏Json数据数组
        /// </summary>
        private static AField a_modules;

        /// <summary>
        /// Wraps a_modules, which the descriptor lists as a string array with string elements.
        /// </summary>
        private WeField o__modules;
        [AField(65, "互动游戏Json数据数组", "", 10)]
        public string[] modules;
        /// <summary>
        /// subJsonArr has no descriptor or index, and InitData does not reset it, so the indexer,
        /// the field dictionaries and ClearData0 never reach it.
        /// </summary>
        public JSONNode[] subJsonArr;

        /// <summary>
        /// 课程加上播放的索引位置
        /// </summary>
        private static AField a_start_paly_index;

        /// <summary>
        /// Wraps a_start_paly_index, index 66, converted with Convert.ToInt32 by the indexer
        /// setter.
        /// </summary>
        private WeField o__start_paly_index;

        /// <summary>
        /// Starts at -1 from the initializer, and InitData sets -1 again, so a new record and a
        /// cleared record hold the same value.
        /// </summary>
        [AField(66, "课程加上播放的索引位置", "", 10)]
        public int start_paly_index = -1;


        /// <summary>
        /// Created once per instance and never replaced by InitData, so a cleared record keeps
        /// whatever this array already holds. It has no field index.
        /// </summary>
        public JSONArray moduleArr = new JSONArray();

        /// <summary>
        /// 进入互动提示mp3
        /// </summary>
        private static AField a_enterIGManage_tipsMp3url;

        private WeField o__enterIGManage_tipsMp3url;
        [AField(75, "进入互动提示mp3", "", 10, eMatType = EMatType.en_1)]
        public string enterIGManage_tipsMp3url;


        /// <summary>
        /// 离开互动提示mp3
        /// </summary>
        private static AField a_leaveIGManage_tipsMp3url;

        private WeField o__leaveIGManage_tipsMp3url;
        [AField(76, "离开互动提示mp3", "", 10, eMatType = EMatType.en_1)]
        public string leaveIGManage_tipsMp3url;


        /// <summary>
        /// 是否每天检测声音校准
        /// </summary>
        private static AField a_isEveryDaySoundCalibration;

        private WeField o__isEveryDaySoundCalibration;
        [AField(80, "是否每天检测声音校准", "", 10)]
        public bool isEveryDaySoundCalibration;


        /// <summary>
        /// 当前选择的课程索引
        /// </summary>
        private static AField a_currIndex;

        private WeField o__currIndex;
        /// <summary>
        /// currIndex is the value LocalSave prints in its log lines, read from the root record.
        /// </summary>
        [AField(85, "当前选择的课程索引", "", 10, eFieldWeType = EFieldWeType.en_1)]
        public int currIndex;


        /// <summary>
        /// 解锁课程进度索引
        /// </summary>
        private static AField a_unlockProgress;

        private WeField o__unlockProgress;
        [AField(86, "解锁课程进度索引", "", 10, eFieldWeType = EFieldWeType.en_1)]
        public int unlockProgress;

        /// <summary>
        /// Neither of these two fields has a descriptor, so they sit outside the indexer and the
        /// field dictionaries. igManageIsEnd is set by CalcIsGetPast.
        /// </summary>
        public int igManageLevel;
        /// <summary>
        /// Becomes true only when CalcIsGetPast finds at least one child that counts as passed, not
        /// passed or progressed; otherwise it is left false.
        /// </summary>
        public bool igManageIsEnd;

        /// <summary>
        /// 素材列表
        /// </summary>
        private static AField a_materials;

        private WeField o__materials;
        /// <summary>
        /// The descriptor pairs EFieldWeType.en_10 with EMatType.en_6, and the indexer and
        /// GetNewFieldObj treat it as a string array of index 1070.
        /// </summary>
        [AField(1070, "素材列表", "", 10, eFieldWeType = EFieldWeType.en_10, eMatType = EMatType.en_6)]
        public string[] materials;


        /// <summary>
        /// 设置数据完成回调
        /// </summary>
        private static AField a_onSetDataCallback;

        private WeField o__onSetDataCallback;
        /// <summary>
        /// The indexer assigns this with a direct cast, so a value of another delegate type throws
        /// InvalidCastException, which the setter catches and logs. A null value clears it.
        /// </summary>
        [AField(1565, "设置数据完成回调", "", 10, eFieldWeType = EFieldWeType.en_10)]
        public Action<bool, InteractGameBase> onSetDataCallback; //设置数据是否完成, 创建的互动游戏对象


        /// <summary>
        /// 父数据
        /// </summary>
        private static AField a_parentData;

        private WeField o__parentData;
        /// <summary>
        /// LocalSave and LocalRead treat a null value as "this is the root". GetSubWeProtoObjDic
        /// follows this link upward.
        /// </summary>
        [AField(1567, "父数据", "", 10, eFieldWeType = EFieldWeType.en_10)]
        public GSimple1001_InitData parentData;


        /// <summary>
        /// 子数据列表
        /// </summary>
        private static AField a_subInitDataArr;

        private WeField o__subInitDataArr;
        /// <summary>
        /// The element type is the base IGInitData, so children need not be GSimple1001_InitData.
        /// CalcIsGetPast reads each child's getPastState, is_customization and is_hide.
        /// </summary>
        [AField(1568, "子数据列表", "", 10, eFieldWeType = EFieldWeType.en_10)]
        public IGInitData[] subInitDataArr;

        /// <summary>
        /// 是否试听播放
        /// </summary>
        private static AField a_isAuditionPlay;

        /// <summary>
        /// Wraps a_isAuditionPlay, index 3300, a bool reset to false by InitData.
        /// </summary>
        private WeField o__isAuditionPlay;


        /// <summary>
        /// 是否显示播放管理器点击视图
        /// </summary>
        private static AField a_isShowPlayManageClickView;

        /// <summary>
        /// Wraps a_isShowPlayManageClickView. It is one of the bools InitData resets to true
        /// instead of false.
        /// </summary>
        private WeField o__isShowPlayManageClickView;


        /// <summary>
        /// 服务器要使用的id
        /// </summary>
        private static AField a_id;

        /// <summary>
        /// Wraps a_id. GetPath reads the id to name the save file and can overwrite it.
        /// </summary>
        private WeField o__id;


        /// <summary>
        /// AI定制 - 是否隐藏互动
        /// </summary>
        private static AField a_is_hide;

        private WeField o__is_hide;


        /// <summary>
        /// AI定制 - 是否隐藏互动
        /// </summary>
        private static AField a_relearn_index_arr;

        /// <summary>
        /// Wraps a_relearn_index_arr, an int array of index 6001 that InitData resets to an empty
        /// array.
        /// </summary>
        private WeField o__relearn_index_arr;


        /// <summary>
        /// AI定制 - 是否显示跳过按钮
        /// </summary>
        private static AField a_is_skip;

        private WeField o__is_skip;


        /// <summary>
        /// AI定制 - 和弦学习进度数据
        /// </summary>
        private static AField a_one_chord_finish_data;

        private WeField o__one_chord_finish_data;


        /// <summary>
        /// AI定制 - 跳过显示时间
        /// </summary>
        private static AField a_skip_time;

        /// <summary>
        /// Wraps a_skip_time, the only float field here. InitData resets it to 3 and the setter
        /// converts with Convert.ToSingle.
        /// </summary>
        private WeField o__skip_time;


        /// <summary>
        /// AI定制 - 是否显示还不会按钮
        /// </summary>
        private static AField a_show_notyet_button;

        private WeField o__show_notyet_button;

        /// <summary>
        /// 重置所有字段
        /// </summary>
        protected override void ClearData0()
        {
            // Reset is routed to InitData, so clearing and first initialization run through the
            // same code.
            InitData();
        }
        /// <summary>
        /// Puts every registered field back to its starting value, makes sure the descriptors and
        /// wrappers exist, then records those starting values on the shared descriptors as
        /// defaults.
        /// </summary>
        public void InitData()
        {
            // Many of these names, such as interact_type, name and getPastState, are not declared
            // in this class, so they come from a base type. They are still registered here under
            // their own indexes.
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
            // The only text field reset to a non-empty constant; every other string becomes "".
            indexProgressShowColor = "888888";
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
            interact_data_url = "";
            isRootListView = false;
            // Arrays are reset to new empty arrays instead of null, so a cleared record reports
            // Length 0. CalcIsGetPast then takes its no-children path for subInitDataArr.
            modules = new string[0];
            start_paly_index = -1;
            enterIGManage_tipsMp3url = "";
            leaveIGManage_tipsMp3url = "";
            isEveryDaySoundCalibration = false;
            currIndex = 0;
            unlockProgress = 0;
            materials = new string[0];
            // Clearing the callback, the parent and the children detaches this record from any
            // tree. After a reset, LocalSave on it writes its own file instead of walking to a
            // former root.
            onSetDataCallback = null;
            parentData = null;
            subInitDataArr = new IGInitData[0];
            isAuditionPlay = false;
            // Defaults that are not zero, false or empty: this true, start_paly_index -1 and
            // skip_time 3.
            isShowPlayManageClickView = true;
            id = "";
            is_hide = 0;
            relearn_index_arr = new int[0];
            is_skip = false;
            one_chord_finish_data = "";
            skip_time = 3f;
            show_notyet_button = false;
            // Must run before the a_ writes below. On the first instance of the type the static
            // descriptors are still null until GetWeFieldDic builds them.
            GetWeFieldDic();

            // The descriptors are static, so each write sets the default seen by every instance,
            // and the latest InitData call wins. For array fields the default is the reference to
            // this instance's fresh empty array.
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
            a_interact_data_url.__defaultValue = interact_data_url;
            a_isRootListView.__defaultValue = isRootListView;
            a_modules.__defaultValue = modules;
            a_start_paly_index.__defaultValue = start_paly_index;
            a_enterIGManage_tipsMp3url.__defaultValue = enterIGManage_tipsMp3url;
            a_leaveIGManage_tipsMp3url.__defaultValue = leaveIGManage_tipsMp3url;
            a_isEveryDaySoundCalibration.__defaultValue = isEveryDaySoundCalibration;
            a_currIndex.__defaultValue = currIndex;
            a_unlockProgress.__defaultValue = unlockProgress;
            a_materials.__defaultValue = materials;
            a_onSetDataCallback.__defaultValue = onSetDataCallback;
            a_parentData.__defaultValue = parentData;
            a_subInitDataArr.__defaultValue = subInitDataArr;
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
        /// Collects the WeProto objects this record links to into one dictionary, with 1 as the
        /// value for each key.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // A null argument starts a new dictionary. Passing one in lets nested calls add to the
            // same map.
            if (dic == null) dic = new Dictionary<WeProto, int>();
            if (parentData != null)
            {
                // Dictionary keys make an object that is reached twice appear once. Writing with
                // the indexer overwrites instead of throwing on a duplicate.
                dic[parentData] = 1;
                // Recurses up the parent chain. For child → p → root, a call on the child adds p,
                // then root, then whatever root's own call adds.
                parentData.GetSubWeProtoObjDic(dic);
            }
            if (subInitDataArr != null)
            {
                // Children are added through the WeArrToDic extension and land in the same
                // dictionary.
                subInitDataArr.WeArrToDic(dic);
            }
            return dic;
        }
        /// <summary>
        /// Returns the type's title record and builds it on first use.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Cached in a static field, so every instance after the first gets the same object.
            if (_title4 != null) return _title4;
            // Built with the instance that made the first call. The numbers and the type-name
            // string match m__TypeId and m__TypeTag.
            _title4 = new ATitle4(this, 1, 1, 1001, 1, "U3dHotfix.IGames.GSimple1001_InitData", null, null, "", 1, EFileType.en_cs);
            return _title4;
        }

        /// <summary>
        /// Builds, once per instance, the index and name maps of the field wrappers, and returns
        /// the index map.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Fast path: after one full run the inherited index dictionary holds entries, so later
            // calls return at once without touching the name map.
            if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // Only the first descriptor is checked, because the whole block creates every
            // descriptor together. After the first instance of the type runs it, all of them are
            // non-null for every later instance.
            if (a_interact_type == null)
            {
                // Argument order as used throughout: index, name, label, note, then three type and
                // base-type pairs, then EFieldWeType and an optional EMatType. For scalar fields
                // the three pairs are the same; arrays and delegates put their element or argument
                // types in the second and third pairs.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_1);
                a_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2, EMatType.en_1);
                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2, EMatType.en_4);
                // Listed with EBaseType.Short, while the indexer setter goes through
                // Convert.ToInt32 and a cast to EGetPastState.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.Short, typeof(EGetPastState), EBaseType.Short, typeof(EGetPastState), EBaseType.Short, EFieldWeType.en_1);
                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_1);
                a_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_interact_data_url = new AField(52, "interact_data_url", "互动数据Url", "填写url 下面的数据都不用写", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_isRootListView = new AField(60, "isRootListView", "是否是课程列表面板", "控制显示课程列表的样式", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_10);
                // Array descriptor: the outer type is string[] with EBaseType.Array, and the
                // element type is string in the following pairs.
                a_modules = new AField(65, "modules", "互动游戏Json数据数组", "", typeof(string[]), EBaseType.Array, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_start_paly_index = new AField(66, "start_paly_index", "课程加上播放的索引位置", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_enterIGManage_tipsMp3url = new AField(75, "enterIGManage_tipsMp3url", "进入互动提示mp3", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2, EMatType.en_1);
                a_leaveIGManage_tipsMp3url = new AField(76, "leaveIGManage_tipsMp3url", "离开互动提示mp3", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2, EMatType.en_1);
                a_isEveryDaySoundCalibration = new AField(80, "isEveryDaySoundCalibration", "是否每天检测声音校准", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
                a_currIndex = new AField(85, "currIndex", "当前选择的课程索引", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_1);
                a_unlockProgress = new AField(86, "unlockProgress", "解锁课程进度索引", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_1);
                a_materials = new AField(1070, "materials", "素材列表", "", typeof(string[]), EBaseType.Array, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_10, EMatType.en_6);
                // Delegate descriptor: the second and third pairs hold the two generic arguments,
                // bool and InteractGameBase.
                a_onSetDataCallback = new AField(1565, "onSetDataCallback", "设置数据完成回调", "", typeof(Action<bool, InteractGameBase>), EBaseType.ActionBool2, typeof(bool), EBaseType.Bool, typeof(InteractGameBase), EBaseType.Obj, EFieldWeType.en_10);
                // parentData and subInitDataArr are the only descriptors with EBaseType.WeProto,
                // as element or whole type.
                a_parentData = new AField(1567, "parentData", "父数据", "", typeof(GSimple1001_InitData), EBaseType.WeProto, typeof(GSimple1001_InitData), EBaseType.WeProto, typeof(GSimple1001_InitData), EBaseType.WeProto, EFieldWeType.en_10);
                a_subInitDataArr = new AField(1568, "subInitDataArr", "子数据列表", "", typeof(IGInitData[]), EBaseType.Array, typeof(IGInitData), EBaseType.WeProto, typeof(IGInitData), EBaseType.WeProto, EFieldWeType.en_10);
                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_10);
                a_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_10);
                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.Array, typeof(int), EBaseType.Int, typeof(int), EBaseType.Int, EFieldWeType.en_2);
                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.en_2);
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, typeof(float), EBaseType.Float, EFieldWeType.en_2);
                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.en_2);
            }
            // The per-instance wrappers are guarded by the first wrapper only; the block creates
            // all of them together, binding each to this object and its static descriptor.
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
                o__interact_data_url = new WeField(this, a_interact_data_url);
                o__isRootListView = new WeField(this, a_isRootListView);
                o__modules = new WeField(this, a_modules);
                o__start_paly_index = new WeField(this, a_start_paly_index);
                o__enterIGManage_tipsMp3url = new WeField(this, a_enterIGManage_tipsMp3url);
                o__leaveIGManage_tipsMp3url = new WeField(this, a_leaveIGManage_tipsMp3url);
                o__isEveryDaySoundCalibration = new WeField(this, a_isEveryDaySoundCalibration);
                o__currIndex = new WeField(this, a_currIndex);
                o__unlockProgress = new WeField(this, a_unlockProgress);
                o__materials = new WeField(this, a_materials);
                o__onSetDataCallback = new WeField(this, a_onSetDataCallback);
                o__parentData = new WeField(this, a_parentData);
                o__subInitDataArr = new WeField(this, a_subInitDataArr);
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

            // These keys must equal the descriptor indexes and the indexer case labels. A mismatch
            // would send a lookup by number to the wrong field.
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
            __fieldIndex_fieldDic[52] = o__interact_data_url;
            __fieldIndex_fieldDic[60] = o__isRootListView;
            __fieldIndex_fieldDic[65] = o__modules;
            __fieldIndex_fieldDic[66] = o__start_paly_index;
            __fieldIndex_fieldDic[75] = o__enterIGManage_tipsMp3url;
            __fieldIndex_fieldDic[76] = o__leaveIGManage_tipsMp3url;
            __fieldIndex_fieldDic[80] = o__isEveryDaySoundCalibration;
            __fieldIndex_fieldDic[85] = o__currIndex;
            __fieldIndex_fieldDic[86] = o__unlockProgress;
            __fieldIndex_fieldDic[1070] = o__materials;
            __fieldIndex_fieldDic[1565] = o__onSetDataCallback;
            __fieldIndex_fieldDic[1567] = o__parentData;
            __fieldIndex_fieldDic[1568] = o__subInitDataArr;
            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;
            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;
            __fieldIndex_fieldDic[3330] = o__id;
            __fieldIndex_fieldDic[6000] = o__is_hide;
            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;
            __fieldIndex_fieldDic[6002] = o__is_skip;
            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;
            __fieldIndex_fieldDic[6004] = o__skip_time;
            __fieldIndex_fieldDic[6005] = o__show_notyet_button;

            // The name keys repeat the name argument of each descriptor, so a lookup by name and a
            // lookup by index reach the same WeField.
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
            __fieldName_fieldDic["interact_data_url"] = o__interact_data_url;
            __fieldName_fieldDic["isRootListView"] = o__isRootListView;
            __fieldName_fieldDic["modules"] = o__modules;
            __fieldName_fieldDic["start_paly_index"] = o__start_paly_index;
            __fieldName_fieldDic["enterIGManage_tipsMp3url"] = o__enterIGManage_tipsMp3url;
            __fieldName_fieldDic["leaveIGManage_tipsMp3url"] = o__leaveIGManage_tipsMp3url;
            __fieldName_fieldDic["isEveryDaySoundCalibration"] = o__isEveryDaySoundCalibration;
            __fieldName_fieldDic["currIndex"] = o__currIndex;
            __fieldName_fieldDic["unlockProgress"] = o__unlockProgress;
            __fieldName_fieldDic["materials"] = o__materials;
            __fieldName_fieldDic["onSetDataCallback"] = o__onSetDataCallback;
            __fieldName_fieldDic["parentData"] = o__parentData;
            __fieldName_fieldDic["subInitDataArr"] = o__subInitDataArr;
            __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;
            __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;
            __fieldName_fieldDic["id"] = o__id;
            __fieldName_fieldDic["is_hide"] = o__is_hide;
            __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;
            __fieldName_fieldDic["is_skip"] = o__is_skip;
            __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;
            __fieldName_fieldDic["skip_time"] = o__skip_time;
            __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;
            // The name map is filled as a side effect; only the index map is returned.
            return __fieldIndex_fieldDic;
        }
        /// <summary>
        /// Attaches an ATableShow to each descriptor. Because the descriptors are static, this
        /// happens once per type, guarded by the first descriptor.
        /// </summary>
        public override void GetTableShowData()
        {
            // Builds the descriptors first; without this the a_ fields could still be null on the
            // first call.
            GetWeFieldDic();
            if (a_interact_type.tableShow == null)
            {
                // Every field gets the same EFieldShowType.en_3 and the same "0" and "100"
                // arguments.
                a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.en_3, "0", "100");
                a_name.tableShow = new ATableShow(a_name, EFieldShowType.en_3, "0", "100");
                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.en_3, "0", "100");
                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.en_3, "0", "100");
                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.en_3, "0", "100");
                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.en_3, "0", "100");
                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.en_3, "0", "100");
                a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.en_3, "0", "100");
                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.en_3, "0", "100");
                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.en_3, "0", "100");
                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.en_3, "0", "100");
                a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.en_3, "0", "100");
                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.en_3, "0", "100");
                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.en_3, "0", "100");
                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.en_3, "0", "100");
                a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.en_3, "0", "100");
                a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.en_3, "0", "100");
                a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.en_3, "0", "100");
                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.en_3, "0", "100");
                a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.en_3, "0", "100");
                a_interact_data_url.tableShow = new ATableShow(a_interact_data_url, EFieldShowType.en_3, "0", "100");
                a_isRootListView.tableShow = new ATableShow(a_isRootListView, EFieldShowType.en_3, "0", "100");
                a_modules.tableShow = new ATableShow(a_modules, EFieldShowType.en_3, "0", "100");
                a_start_paly_index.tableShow = new ATableShow(a_start_paly_index, EFieldShowType.en_3, "0", "100");
                a_enterIGManage_tipsMp3url.tableShow = new ATableShow(a_enterIGManage_tipsMp3url, EFieldShowType.en_3, "0", "100");
                a_leaveIGManage_tipsMp3url.tableShow = new ATableShow(a_leaveIGManage_tipsMp3url, EFieldShowType.en_3, "0", "100");
                a_isEveryDaySoundCalibration.tableShow = new ATableShow(a_isEveryDaySoundCalibration, EFieldShowType.en_3, "0", "100");
                a_currIndex.tableShow = new ATableShow(a_currIndex, EFieldShowType.en_3, "0", "100");
                a_unlockProgress.tableShow = new ATableShow(a_unlockProgress, EFieldShowType.en_3, "0", "100");
                a_materials.tableShow = new ATableShow(a_materials, EFieldShowType.en_3, "0", "100");
                a_onSetDataCallback.tableShow = new ATableShow(a_onSetDataCallback, EFieldShowType.en_3, "0", "100");
                a_parentData.tableShow = new ATableShow(a_parentData, EFieldShowType.en_3, "0", "100");
                a_subInitDataArr.tableShow = new ATableShow(a_subInitDataArr, EFieldShowType.en_3, "0", "100");
                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.en_3, "0", "100");
                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.en_3, "0", "100");
                a_id.tableShow = new ATableShow(a_id, EFieldShowType.en_3, "0", "100");
                a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.en_3, "0", "100");
                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.en_3, "0", "100");
                a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.en_3, "0", "100");
                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.en_3, "0", "100");
                a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.en_3, "0", "100");
                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.en_3, "0", "100");
            }
        }

        /// <summary>
        /// Reads and writes field values by their registered index. Serializers and editors can
        /// then move values without naming fields.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                // The getter returns array and object fields by reference, so changing a returned
                // array changes this record.
                switch (fieldIndex)
                {
                    case 10: return interact_type;
                    case 11: return name;
                    case 12: return tipsText_start;
                    case 13: return tipsMp3Url_start;
                    case 15: return isHasCountDown;
                    case 20: return tipsText_startTime;
                    case 22: return tipsText_endTime;
                    case 23: return tipsText;
                    case 24: return tipsText_sub;
                    case 26: return helpVideo_url;
                    case 30: return indexProgressShowColor;
                    case 32: return getPastState;
                    case 33: return is_reminder_replay;
                    case 35: return local_fialCount;
                    case 37: return module_final_audio_url;
                    case 38: return is_customization;
                    case 39: return full_ms;
                    case 40: return score_id;
                    case 41: return score_lesson_id;
                    case 42: return score_name;
                    case 52: return interact_data_url;
                    case 60: return isRootListView;
                    case 65: return modules;
                    case 66: return start_paly_index;
                    case 75: return enterIGManage_tipsMp3url;
                    case 76: return leaveIGManage_tipsMp3url;
                    case 80: return isEveryDaySoundCalibration;
                    case 85: return currIndex;
                    case 86: return unlockProgress;
                    case 1070: return materials;
                    case 1565: return onSetDataCallback;
                    case 1567: return parentData;
                    case 1568: return subInitDataArr;
                    case 3300: return isAuditionPlay;
                    case 3326: return isShowPlayManageClickView;
                    case 3330: return id;
                    case 6000: return is_hide;
                    case 6001: return relearn_index_arr;
                    case 6002: return is_skip;
                    case 6003: return one_chord_finish_data;
                    case 6004: return skip_time;
                    case 6005: return show_notyet_button;
                }
                // An unknown index yields a boxed int 0, not null. A caller cannot tell it apart
                // from an int field whose value is 0.
                return 0;
            }
            set
            {
                // Conversion errors are caught below, and the field keeps its old value. An
                // unknown index matches no case and is ignored without an error.
                try
                {
                    switch (fieldIndex)
                    { 
                    case 10:
                        // Convert.ToInt32 turns the string "12" into 12 and a null object into 0,
                        // rounds the double 3.6 to 4, and throws FormatException on "abc".
                        interact_type = Convert.ToInt32(value);
                        break;
                    case 11:
                        // Convert.ToString of a null object gives an empty string, so a text field
                        // never becomes null through this setter.
                        name = Convert.ToString(value);
                        break;
                    case 12:
                        tipsText_start = Convert.ToString(value);
                        break;
                    case 13:
                        tipsMp3Url_start = Convert.ToString(value);
                        break;
                    case 15:
                        // Convert.ToBoolean accepts true and "True" and numbers (non-zero is
                        // true). The string "1" throws FormatException and is logged.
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
                        // Any integer is accepted and cast, including numbers that no
                        // EGetPastState member names.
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
                    case 52:
                        interact_data_url = Convert.ToString(value);
                        break;
                    case 60:
                        isRootListView = Convert.ToBoolean(value);
                        break;
                    case 65:
                        // Array fields are taken through the CopyNewArr<T> extension, not assigned
                        // with a direct cast.
                        modules = value.CopyNewArr<string>();
                        break;
                    case 66:
                        start_paly_index = Convert.ToInt32(value);
                        break;
                    case 75:
                        enterIGManage_tipsMp3url = Convert.ToString(value);
                        break;
                    case 76:
                        leaveIGManage_tipsMp3url = Convert.ToString(value);
                        break;
                    case 80:
                        isEveryDaySoundCalibration = Convert.ToBoolean(value);
                        break;
                    case 85:
                        currIndex = Convert.ToInt32(value);
                        break;
                    case 86:
                        unlockProgress = Convert.ToInt32(value);
                        break;
                    case 1070:
                        materials = value.CopyNewArr<string>();
                        break;
                    case 1565:
                        // Direct casts: a wrong object type throws InvalidCastException and lands
                        // in the catch block, while null is stored as null.
                        onSetDataCallback = (Action<bool, InteractGameBase>)value;
                        break;
                    case 1567:
                        // Setting the parent through the indexer changes where LocalSave writes
                        // and whether LocalRead returns null.
                        parentData = (GSimple1001_InitData)value;
                        break;
                    case 1568:
                        subInitDataArr = value.CopyNewArr<IGInitData>();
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
                        relearn_index_arr = value.CopyNewArr<int>();
                        break;
                    case 6002:
                        is_skip = Convert.ToBoolean(value);
                        break;
                    case 6003:
                        one_chord_finish_data = Convert.ToString(value);
                        break;
                    case 6004:
                        // Convert.ToSingle turns the string "2.5" into 2.5f under the current
                        // culture's number format.
                        skip_time = Convert.ToSingle(value);
                        break;
                    case 6005:
                        show_notyet_button = Convert.ToBoolean(value);
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Captures the call stack with file and line information, so the log shows
                    // where the bad value came from.
                    StackTrace st = new StackTrace(true);
                    // A registered index is logged by its WeField; otherwise the raw number is
                    // logged. The second branch is reached when a known index fails to convert
                    // before GetWeFieldDic has filled the map.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        var field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
                    }
                }
            }
        }

        /// <summary>
        /// Gives a deserializer an object to fill for a field. Array fields get a new array of
        /// length len1, index 1567 gets a new blank record, and every other field returns its
        /// current value.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 10: return interact_type;
                case 11: return name;
                case 12: return tipsText_start;
                case 13: return tipsMp3Url_start;
                case 15: return isHasCountDown;
                case 20: return tipsText_startTime;
                case 22: return tipsText_endTime;
                case 23: return tipsText;
                case 24: return tipsText_sub;
                case 26: return helpVideo_url;
                case 30: return indexProgressShowColor;
                case 32: return getPastState;
                case 33: return is_reminder_replay;
                case 35: return local_fialCount;
                case 37: return module_final_audio_url;
                case 38: return is_customization;
                case 39: return full_ms;
                case 40: return score_id;
                case 41: return score_lesson_id;
                case 42: return score_name;
                case 52: return interact_data_url;
                case 60: return isRootListView;
                // Example: GetNewFieldObj(65, 3) returns a new string[3] whose three entries are
                // null, ready to be filled and then assigned through the indexer.
                case 65: return new string[len1];
                case 66: return start_paly_index;
                case 75: return enterIGManage_tipsMp3url;
                case 76: return leaveIGManage_tipsMp3url;
                case 80: return isEveryDaySoundCalibration;
                case 85: return currIndex;
                case 86: return unlockProgress;
                case 1070: return new string[len1];
                case 1565: return onSetDataCallback;
                // A new instance is returned whatever len1 is, and this record's own parentData is
                // not changed.
                case 1567: return new GSimple1001_InitData();
                case 1568: return new IGInitData[len1];
                case 3300: return isAuditionPlay;
                case 3326: return isShowPlayManageClickView;
                case 3330: return id;
                case 6000: return is_hide;
                case 6001: return new int[len1];
                case 6002: return is_skip;
                case 6003: return one_chord_finish_data;
                case 6004: return skip_time;
                case 6005: return show_notyet_button;
            }
            // An unknown index yields a boxed int 0, the same as the indexer getter.
            return 0;
        }

        /// <summary>
        /// Empty override: no extra step runs before this type is serialized.
        /// </summary>
        public override void SerializeData()
        {

        }

        /// <summary>
        /// Empty override: no extra step runs after this type is deserialized.
        /// </summary>
        public override void DeSerializationData()
        {

        }

        /// <summary>
        /// Builds the path of the local save file from the id and the current user, and may assign
        /// the id as a side effect.
        /// </summary>
        private string GetPath()
        {
            if (string.IsNullOrEmpty(id))
            {
                // The fallback is written into id itself, so the next call and the serialized
                // record carry the same value.
                id = "testID_sjdifjisjd8575878786fdsf";
            }
            string newId = id;
            // Longer ids are placed in a subfolder named by their first eight characters. For
            // example, "abcdefghij" becomes "abcdefgh/abcdefghij", while "abc" stays "abc".
            if (id.Length > 8)
            {
                newId = id.Substring(0, 8) + "/" + id;
            }
            // Result: <persistentDataPath>/lesson_loacl_data/<TELPHONE>/<newId>.txt. This depends
            // on Singleton<UserHelper>.Instance being available when it is called.
            string filePath = Application.persistentDataPath + "/lesson_loacl_data/" + Singleton<UserHelper>.Instance.TELPHONE + "/" + newId + ".txt";
            return filePath;
        }

        /// <summary>
        /// Saves the tree to one file, always written from its root record, so saving from any
        /// child rewrites the whole course file.
        /// </summary>
        public void LocalSave()
        {
            var p = this;
            // Walks parentData links until it finds a record with no parent; that record is the
            // root.
            while (p.parentData != null)
            {
                p = p.parentData;
            }
            // A child hands off to the root: the root first recalculates its pass state from its
            // children, then saves itself. The root's parent is null, so that nested call takes
            // the direct path below.
            if (p != this)
            {
                Debug.Log(string.Format("保存课程数据......currIndex={0}.", p.currIndex));
                p.CalcIsGetPast();
                p.LocalSave();
                return;
            }

            // The file name comes from the root's id. Every record in one tree therefore shares a
            // single file.
            string filePath = GetPath();
            if (filePath == null) return;
            Debug.Log(string.Format("保存课程数据......currIndex={0}.....{1}", currIndex, filePath));
            // The whole root record is turned into a JSON string and written over any earlier file
            // at that path.
            var jsonStr = WeProto.SerializableString(this, true, null);
            CFile.WriteAllText(filePath, jsonStr);
        }

        /// <summary>
        /// Loads a saved record for a root. A child returns null at once, and this instance is
        /// never changed; a new deserialized record is returned.
        /// </summary>
        public GSimple1001_InitData LocalRead()
        {
            if (this.parentData != null) return null;

            // GetPath may set a fallback id on this record before the path is built.
            var filePath = GetPath();
            if (filePath == null) return null;
            Debug.Log("读取.课程数据......." + filePath);
            var jsonStr = CFile.ReadAllText(filePath);
            // Deserializes into a new GSimple1001_InitData; the caller decides what to copy from
            // it.
            var simpleData = WeProto.DeSerializationString<GSimple1001_InitData>(jsonStr);
            return simpleData;
        }

        /// <summary>
        /// Sets this record's pass state from its children and returns it. Children are evaluated
        /// first, so nested trees roll up from the leaves.
        /// </summary>
        public override EGetPastState CalcIsGetPast()
        {
            // Cleared first, and set true only when at least one child counts toward the result.
            igManageIsEnd = false;
            if (subInitDataArr != null && subInitDataArr.Length > 0)
            {
                int progressLen = 0;
                int notPastLen = 0;
                // Counts children that show progress and ordinary children that failed. Custom
                // children that are not hidden and did not pass count in neither total.
                for (int i = 0; i < subInitDataArr.Length; i++)
                {
                    var initData = subInitDataArr[i];
                    // The recursive call lets a child with its own children update its
                    // getPastState before it is read here.
                    initData.CalcIsGetPast();
                    switch (initData.getPastState)
                    {
                    case EGetPastState.e0_null:
                    case EGetPastState.e2_learning:
                        // A custom hidden child counts as progress even when it has no result yet
                        // or is still learning.
                        if (initData.is_customization == 1 && initData.is_hide == 1)
                        {
                            progressLen++;
                        }
                        break;
                    case EGetPastState.e1_getPast:
                        progressLen++;
                        break;
                    // A failed ordinary child adds to notPastLen. A failed custom child counts as
                    // progress only when hidden, and otherwise is ignored.
                    case EGetPastState.e2_noGetPast:
                        if (initData.is_customization == 1)
                        {
                            if (initData.is_hide == 1)
                            {
                                progressLen++;
                            }
                        }
                        else
                        {
                            notPastLen++;
                        }
                        break;
                    }
                }
                igManageIsEnd = true;
                // Example: three children that all passed give progressLen 3, equal to Length, so
                // the record becomes passed.
                if (progressLen == subInitDataArr.Length)
                {
                    getPastState = EGetPastState.e1_getPast;
                }
                else if (progressLen + notPastLen > 0)
                {
                    getPastState = EGetPastState.e2_noGetPast;
                }
                else
                {
                    // With no counted child, for example every child still learning, igManageIsEnd
                    // goes back to false and getPastState keeps its previous value.
                    igManageIsEnd = false;
                }
            }
            // With a null or empty child array, the current getPastState is returned unchanged and
            // igManageIsEnd stays false.
            return getPastState;
        }
    }
    #endregion
}
