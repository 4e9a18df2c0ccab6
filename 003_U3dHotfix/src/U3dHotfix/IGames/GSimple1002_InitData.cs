/*
 * Holds, resets and exposes by number the setup data of a game registered as type 1002. It wraps a
 * nested game's own init data in sub_initData and adds a few flags for autoplay, background
 * clicks, the exit icon and the play/pause button. Static AField descriptors give each field an
 * index, name, types and text mode, and per-instance WeField wrappers tie those descriptors to one
 * object. GetWeFieldDic creates both and fills the index and name lookup tables; callers then read
 * and write any field through the int indexer, get objects to fill through GetNewFieldObj, and
 * collect nested objects through GetSubWeProtoObjDic. InitData depends on GetWeFieldDic running
 * before it stamps the reset values as each descriptor's default, because the descriptors are only
 * created there.
 */
using CSUtils;
using CSUtils.WeProtoCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace U3dHotfix.IGames
{
    /// <summary>
    /// The 1002 in AWeProto matches the third part of m__TypeId and of the ATitle4 built in
    /// GetTitle4, so a change to the type number has to be made in all three places to stay
    /// consistent.
    /// </summary>
    [Serializable]
    [AWeProto(1002)]
    public class GSimple1002_InitData : IGInitData
    {
        //=====================================================
        #region//静态变量
        private const string _tag = "GSimple1002_InitData";
        /// <summary>
        /// Cached type description shared by every instance of this class; it stays null until the
        /// first GetTitle4 call builds it and is reused from then on.
        /// </summary>
        private static ATitle4 _title4;

        /// <summary>
        /// 子游戏类型
        /// </summary>
        [AField(50, "子游戏类型", "", 10, eFieldWeType = EFieldWeType.except)]
        public int sub_typeId;

        /// <summary>
        /// 激活互动脚本时,初始化结束时子互动是否自动播放
        /// </summary>
        [AField(52, "初始化结束_子游戏是否播放", "", 10, eFieldWeType = EFieldWeType.except)]
        public bool initEnd_subIGIsPlay;
        /// <summary>
        /// 底部背景/(父类按钮)是否能点击
        /// </summary>
        [AField(53, "底部背景/(父类按钮)是否能点击", "", 10, eFieldWeType = EFieldWeType.except)]
        public bool parentBtnIsCanClick = true;

        /// <summary>
        /// 退出按钮图标是否是叉
        /// </summary>
        [AField(54, "退出按钮图标是否是叉", "", 10, eFieldWeType = EFieldWeType.except)]
        public bool isShowBackCloseBtn;
        /// <summary>
        /// 是否显示播放暂停按钮
        /// </summary>
        [AField(55, "是否显示播放暂停按钮", "", 10, eFieldWeType = EFieldWeType.except)]
        public bool isShowPlayPauseBtn = true;

        /// <summary>
        /// 子互动初始化数据
        /// </summary>
        [AField(58, "子游戏初始化数据", "", 10)]
        public IGInitData sub_initData;

        #endregion

        //=====================================================
        #region//自动生成
        public override CInt4 m__typeId { get { return m__TypeId; } }
        /// <summary>
        /// Instance-level view of the static m__TypeTag, whose string is the full
        /// namespace-qualified class name and also the name passed to ATitle4 in GetTitle4.
        /// </summary>
        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Factory that returns a fresh instance, whose own fields start at their initializer
        /// values: parentBtnIsCanClick and isShowPlayPauseBtn true, the other own fields zero,
        /// false or null.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new GSimple1002_InitData();
        }
        /// <summary>
        /// Clearing is delegated to InitData, so the reset values and the descriptor defaults are
        /// kept in one method and cannot drift apart between the two paths.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }
        /// <summary>
        /// 更加简单的数据清理方式
        /// </summary>
        public void InitData()
        {
            #region//初始化成员变量
            // The six own fields go back to the same values as their field initializers, so after
            // a reset they match a newly created object.
            sub_typeId = 0;
            initEnd_subIGIsPlay = false;
            parentBtnIsCanClick = true;
            isShowBackCloseBtn = false;
            isShowPlayPauseBtn = true;
            // Dropping the nested data only releases the reference held here; this method does not
            // clear the child object itself.
            sub_initData = null;
            #endregion

            #region//初始化父类成员变量
            // Inherited fields are reset here as well, so InitData alone returns the whole object,
            // not just this class's additions, to its starting state.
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
            // The progress text colour is the only string reset to a non-empty value; its
            // descriptor is also the only one built with EMatType.默认颜色.
            indexProgressShowColor = "888888";
            // The enum goes back to its e0_null member rather than to a pass or fail state.
            getPastState = EGetPastState.e0_null;
            is_reminder_replay = false;
            local_fialCount = 0;
            module_final_audio_url = "";
            is_customization = 0;
            full_ms = "";
            score_id = "";
            score_lesson_id = "";
            score_name = "";
            isAuditionPlay = false;
            isShowPlayManageClickView = true;
            id = "";
            is_hide = 0;
            // An empty array rather than null, so code that reads relearn_index_arr after a reset
            // can take its Length without a null check; a new array object is created on every
            // call.
            relearn_index_arr = new int[] { };
            is_skip = false;
            one_chord_finish_data = "";
            // skip_time is the only number reset to something other than zero: 3 as a float, which
            // then also becomes the default recorded on a_skip_time.
            skip_time = 3f;
            show_notyet_button = false;
            #endregion
            // Has to come before the default block: the static a_* descriptors are only created
            // inside GetWeFieldDic, so on the first InitData in the process they would still be
            // null and the next assignment would throw a NullReferenceException.
            GetWeFieldDic();
            #region//初始化字段数据
            // Each descriptor records the value just reset as its default. The descriptors are
            // static, so every instance that runs InitData writes the same values into the same
            // shared objects.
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
            // The own fields' defaults are recorded in index order between the inherited ones,
            // following the same 10 to 6005 numbering used by the tables and the indexer.
            a_sub_typeId.__defaultValue = sub_typeId;
            a_initEnd_subIGIsPlay.__defaultValue = initEnd_subIGIsPlay;
            a_parentBtnIsCanClick.__defaultValue = parentBtnIsCanClick;
            a_isShowBackCloseBtn.__defaultValue = isShowBackCloseBtn;
            a_isShowPlayPauseBtn.__defaultValue = isShowPlayPauseBtn;
            a_sub_initData.__defaultValue = sub_initData;
            a_isAuditionPlay.__defaultValue = isAuditionPlay;
            a_isShowPlayManageClickView.__defaultValue = isShowPlayManageClickView;
            a_id.__defaultValue = id;
            a_is_hide.__defaultValue = is_hide;
            a_relearn_index_arr.__defaultValue = relearn_index_arr;
            a_is_skip.__defaultValue = is_skip;
            a_one_chord_finish_data.__defaultValue = one_chord_finish_data;
            a_skip_time.__defaultValue = skip_time;
            a_show_notyet_button.__defaultValue = show_notyet_button;
            #endregion
        }

        /// <summary>
        /// 获取该对象的所有 子对象 所包含的 WeProto 对象
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            // A caller can pass its own dictionary so that results from several objects collect in
            // one map; without one, a new empty map is started here.
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }
            // With no nested data nothing is added, and the map comes back unchanged, which means
            // empty when it was created in this call.
            if (sub_initData != null)
            {
                // The objects themselves are the keys and the value is always 1, so the map works
                // as a set: adding the same child twice still leaves one entry.
                dic[sub_initData] = 1;
                // The same map is handed down, so anything the child's own GetSubWeProtoObjDic
                // adds for its nested objects ends up in the one result returned here.
                sub_initData.GetSubWeProtoObjDic(dic);
            }

            // Returns the map that was passed in, not a copy, when the caller supplied one.
            return dic;
        }

        /// <summary>
        /// 类型信息
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            // Lazy cache: after the first build every call returns the same static ATitle4,
            // whichever instance asks.
            if (_title4 != null)
            {
                return _title4;
            }
            // The numbers 1, 1, 1002, 1 repeat the parts of m__TypeId and the string repeats
            // m__TypeTag; this is the instance that triggered the first call, and the remaining
            // arguments are passed as given.
            _title4 = new ATitle4(this, 1, 1, 1002, 1, "U3dHotfix.IGames.GSimple1002_InitData", null, null, "", 1, 0);
            return _title4;
        }
        #region//字段成员

        #region//字段信息

        /// <summary>
        /// 互动游戏类型id
        /// </summary>
        private static AField a_interact_type;
        /// <summary>
        /// The a_* descriptors are static and shared by all instances, while the o__* wrappers such
        /// as this one belong to a single object; GetWeFieldDic fills both sets.
        /// </summary>
        private WeField o__interact_type;

        /// <summary>
        /// 互动游戏名字
        /// </summary>
        private static AField a_name;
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
        /// AI定制整首数据
        /// </summary>
        private static AField a_full_ms;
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
        /// <summary>
        /// Inherited fields stop at index 42 here; the own fields that follow start at 50, leaving
        /// gaps that no table entry or indexer case uses.
        /// </summary>
        private WeField o__score_name;

        /// <summary>
        /// 子游戏类型
        /// </summary>
        private static AField a_sub_typeId;
        /// <summary>
        ///  子游戏类型
        /// </summary>
        private WeField o__sub_typeId;

        /// <summary>
        /// 初始化结束时子游戏是否播放
        /// </summary>
        private static AField a_initEnd_subIGIsPlay;
        /// <summary>
        ///  初始化结束时子游戏是否播放
        /// </summary>
        private WeField o__initEnd_subIGIsPlay;
        /// <summary>
        /// 父类按钮是否可以点击_: 底部背景是否能点击
        /// </summary>
        private static AField a_parentBtnIsCanClick;
        /// <summary>
        ///  父类按钮是否可以点击_: 底部背景是否能点击
        /// </summary>
        private WeField o__parentBtnIsCanClick;
        /// <summary>
        /// 退出按钮图标是否是叉
        /// </summary>
        private static AField a_isShowBackCloseBtn;
        /// <summary>
        ///  退出按钮图标是否是叉
        /// </summary>
        private WeField o__isShowBackCloseBtn;
        /// <summary>
        /// 是否显示播放暂停按钮
        /// </summary>
        private static AField a_isShowPlayPauseBtn;
        /// <summary>
        ///  是否显示播放暂停按钮
        /// </summary>
        private WeField o__isShowPlayPauseBtn;
        /// <summary>
        /// 子游戏初始化数据
        /// </summary>
        private static AField a_sub_initData;
        /// <summary>
        ///  子游戏初始化数据
        /// </summary>
        private WeField o__sub_initData;

        /// <summary>
        /// 是否试听播放
        /// </summary>
        private static AField a_isAuditionPlay;
        /// <summary>
        /// From here on the fields use the 3300 and 6000 ranges rather than the low numbers above;
        /// the lookup tables and the indexer key on these numbers, not on declaration order.
        /// </summary>
        private WeField o__isAuditionPlay;

        /// <summary>
        /// 是否显示播放管理器点击视图
        /// </summary>
        private static AField a_isShowPlayManageClickView;
        private WeField o__isShowPlayManageClickView;

        /// <summary>
        /// 服务器要使用的id
        /// </summary>
        private static AField a_id;
        private WeField o__id;

        /// <summary>
        /// AI定制 - 是否隐藏互动
        /// </summary>
        private static AField a_is_hide;
        private WeField o__is_hide;

        /// <summary>
        /// AI定制 - 重学索引
        /// </summary>
        private static AField a_relearn_index_arr;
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
        private WeField o__skip_time;

        /// <summary>
        /// AI定制 - 是否显示还不会按钮
        /// </summary>
        private static AField a_show_notyet_button;
        private WeField o__show_notyet_button;

        #endregion
        #endregion

        #region//成员变量
        /// <summary>
        /// Builds the descriptors, the per-instance wrappers and both lookup tables on first use
        /// and returns the index table; InitData and GetTableShowData call it first for that
        /// reason.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns early once the index table has entries, so the setup below runs only on the
            // first call; an empty table is the only signal that setup has not yet happened.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }

            #region//生成字段对象
            // Only a_interact_type is tested: all descriptors are created together in this block,
            // so its being non-null stands for all of them. They are static, so the block runs
            // once for the class, not once per object.
            if (a_interact_type == null)
            {
                // The first argument is the field index used as the key in the index table and in
                // the indexer switches; the second is the field name used as the key in the name
                // table; then come a description, an extra note, three type and EBaseType pairs
                // that are identical for scalar fields, an EFieldWeType and an EMatType.
                a_interact_type = new AField(10, "interact_type", "互动游戏类型id", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.except, EMatType.无默认);

                a_name = new AField(11, "name", "互动游戏名字", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_tipsText_start = new AField(12, "tipsText_start", "提示文字_开始时显示", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                // tipsMp3Url_start is the only descriptor built with EMatType.空字符; all others use
                // 无默认 except the progress colour.
                a_tipsMp3Url_start = new AField(13, "tipsMp3Url_start", "提示mp3 url_开始时显示", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.空字符);

                a_isHasCountDown = new AField(15, "isHasCountDown", "互动开始时,是否有3 2 1 倒计时", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.文本key, EMatType.无默认);

                a_tipsText_startTime = new AField(20, "tipsText_startTime", "提示文字_游戏过程中的开始显示时间", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.文本key, EMatType.无默认);

                a_tipsText_endTime = new AField(22, "tipsText_endTime", "提示文字_游戏过程中的结束显示时间", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.文本key, EMatType.无默认);

                a_tipsText = new AField(23, "tipsText", "提示文字_游戏过程中的提示", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_tipsText_sub = new AField(24, "tipsText_sub", "提示文字_游戏过程中的二级提示", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_helpVideo_url = new AField(26, "helpVideo_url", "查看示范视频", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_indexProgressShowColor = new AField(30, "indexProgressShowColor", "进度条显示的文字颜色", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.默认颜色);

                // getPastState is the only descriptor with a non-empty fourth argument, holding
                // the value note, and it is typed 类型EnumNum, matching the int-then-enum conversion
                // the indexer setter uses for it.
                a_getPastState = new AField(32, "getPastState", "课程完成类型/是否通过", "0=未通过, 1=通过", typeof(EGetPastState), EBaseType.类型EnumNum, typeof(EGetPastState), EBaseType.类型EnumNum, typeof(EGetPastState), EBaseType.类型EnumNum, EFieldWeType.except, EMatType.无默认);

                a_is_reminder_replay = new AField(33, "is_reminder_replay", "互动结束是否在来一次", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.文本key, EMatType.无默认);

                a_local_fialCount = new AField(35, "local_fialCount", "互动通过失败次数", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.except, EMatType.无默认);

                a_module_final_audio_url = new AField(37, "module_final_audio_url", "结算页音频", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_is_customization = new AField(38, "is_customization", "课程类型 0=教研 1=AI定制", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.文本key, EMatType.无默认);

                a_full_ms = new AField(39, "full_ms", "AI定制整首数据 - 各个分段互动根据site_data取不同分段", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_score_id = new AField(40, "score_id", "AI定制 - 曲谱id", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_score_lesson_id = new AField(41, "score_lesson_id", "AI定制 - 曲谱课程id", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                a_score_name = new AField(42, "score_name", "AI定制 - 曲谱名", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                // The indexes of the own fields here, 50 to 58, equal the numbers in the AField
                // attributes on their declarations, so renumbering one without the other leaves
                // the two out of step.
                a_sub_typeId = new AField(50, "sub_typeId", "子游戏类型", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.except, EMatType.无默认);

                a_initEnd_subIGIsPlay = new AField(52, "initEnd_subIGIsPlay", "初始化结束_子游戏是否播放", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.except, EMatType.无默认);

                a_parentBtnIsCanClick = new AField(53, "parentBtnIsCanClick", "底部背景/(父类按钮)是否能点击", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.except, EMatType.无默认);

                a_isShowBackCloseBtn = new AField(54, "isShowBackCloseBtn", "退出按钮图标是否是叉", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.except, EMatType.无默认);

                a_isShowPlayPauseBtn = new AField(55, "isShowPlayPauseBtn", "是否显示播放暂停按钮", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.except, EMatType.无默认);

                // The nested data is described as IGInitData with 类型WeProto in all three type
                // positions; it is the only object-valued field and the same one
                // GetSubWeProtoObjDic descends into.
                a_sub_initData = new AField(58, "sub_initData", "子游戏初始化数据", "", typeof(IGInitData), EBaseType.类型WeProto, typeof(IGInitData), EBaseType.类型WeProto, typeof(IGInitData), EBaseType.类型WeProto, EFieldWeType.文本key, EMatType.无默认);

                a_isAuditionPlay = new AField(3300, "isAuditionPlay", "是否试听播放", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.文本key, EMatType.无默认);

                // isShowPlayManageClickView and id are the only two descriptors marked
                // EFieldWeType.忽略文本.
                a_isShowPlayManageClickView = new AField(3326, "isShowPlayManageClickView", "是否显示播放管理器点击视图", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.忽略文本, EMatType.无默认);

                a_id = new AField(3330, "id", "服务器要使用的id", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.忽略文本, EMatType.无默认);

                a_is_hide = new AField(6000, "is_hide", "AI定制 - 是否隐藏互动", "", typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.文本key, EMatType.无默认);

                // The array field is the one descriptor whose first pair differs from the rest:
                // int[] with 类型TListNum for the field, then int with 类型Int for its elements.
                a_relearn_index_arr = new AField(6001, "relearn_index_arr", "AI定制 - 是否隐藏互动", "", typeof(int[]), EBaseType.类型TListNum, typeof(int), EBaseType.类型Int, typeof(int), EBaseType.类型Int, EFieldWeType.文本key, EMatType.无默认);

                a_is_skip = new AField(6002, "is_skip", "AI定制 - 是否显示跳过按钮", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.文本key, EMatType.无默认);

                a_one_chord_finish_data = new AField(6003, "one_chord_finish_data", "AI定制 - 和弦学习进度数据", "", typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, typeof(string), EBaseType.类型String, EFieldWeType.文本key, EMatType.无默认);

                // skip_time is the only float field, and its setter case uses Convert.ToSingle to
                // match.
                a_skip_time = new AField(6004, "skip_time", "AI定制 - 跳过显示时间", "", typeof(float), EBaseType.类型Float, typeof(float), EBaseType.类型Float, typeof(float), EBaseType.类型Float, EFieldWeType.文本key, EMatType.无默认);

                a_show_notyet_button = new AField(6005, "show_notyet_button", "AI定制 - 是否显示还不会按钮", "", typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, typeof(bool), EBaseType.类型bool, EFieldWeType.文本key, EMatType.无默认);

            }
            #endregion
            #region//成员变量信息对象
            // Per-instance wrappers are built once, guarded by the first one; each is created with
            // this and its static descriptor, tying the shared field description to this object.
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

                o__sub_typeId = new WeField(this, a_sub_typeId);

                o__initEnd_subIGIsPlay = new WeField(this, a_initEnd_subIGIsPlay);

                o__parentBtnIsCanClick = new WeField(this, a_parentBtnIsCanClick);

                o__isShowBackCloseBtn = new WeField(this, a_isShowBackCloseBtn);

                o__isShowPlayPauseBtn = new WeField(this, a_isShowPlayPauseBtn);
                o__sub_initData = new WeField(this, a_sub_initData);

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
            #endregion
            #region//添加字段索引

            // Index table: every key equals the first argument of the matching AField, and the
            // indexer get, set and GetNewFieldObj switch on the same numbers. An index added here
            // without matching cases there reads back as 0 and is ignored on write.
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

            __fieldIndex_fieldDic[50] = o__sub_typeId;

            __fieldIndex_fieldDic[52] = o__initEnd_subIGIsPlay;

            __fieldIndex_fieldDic[53] = o__parentBtnIsCanClick;

            __fieldIndex_fieldDic[54] = o__isShowBackCloseBtn;

            __fieldIndex_fieldDic[55] = o__isShowPlayPauseBtn;
            // Field 58 is registered like the others, so the nested data can be reached through
            // the table, the indexer and GetSubWeProtoObjDic by the same number.
            __fieldIndex_fieldDic[58] = o__sub_initData;

            __fieldIndex_fieldDic[3300] = o__isAuditionPlay;

            __fieldIndex_fieldDic[3326] = o__isShowPlayManageClickView;

            __fieldIndex_fieldDic[3330] = o__id;

            __fieldIndex_fieldDic[6000] = o__is_hide;

            __fieldIndex_fieldDic[6001] = o__relearn_index_arr;

            __fieldIndex_fieldDic[6002] = o__is_skip;

            __fieldIndex_fieldDic[6003] = o__one_chord_finish_data;

            __fieldIndex_fieldDic[6004] = o__skip_time;

            __fieldIndex_fieldDic[6005] = o__show_notyet_button;

            #endregion
            #region//添加字段名称
            // Name table: keys are the field names exactly as spelled in code and as passed as the
            // descriptors' second argument, each mapped to the same wrapper object as in the index
            // table.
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

            __fieldName_fieldDic["sub_typeId"] = o__sub_typeId;

            __fieldName_fieldDic["initEnd_subIGIsPlay"] = o__initEnd_subIGIsPlay;

            __fieldName_fieldDic["parentBtnIsCanClick"] = o__parentBtnIsCanClick;

            __fieldName_fieldDic["isShowBackCloseBtn"] = o__isShowBackCloseBtn;

            __fieldName_fieldDic["isShowPlayPauseBtn"] = o__isShowPlayPauseBtn;
            __fieldName_fieldDic["sub_initData"] = o__sub_initData;

            __fieldName_fieldDic["isAuditionPlay"] = o__isAuditionPlay;

            __fieldName_fieldDic["isShowPlayManageClickView"] = o__isShowPlayManageClickView;

            __fieldName_fieldDic["id"] = o__id;

            __fieldName_fieldDic["is_hide"] = o__is_hide;

            __fieldName_fieldDic["relearn_index_arr"] = o__relearn_index_arr;

            __fieldName_fieldDic["is_skip"] = o__is_skip;

            __fieldName_fieldDic["one_chord_finish_data"] = o__one_chord_finish_data;

            __fieldName_fieldDic["skip_time"] = o__skip_time;

            __fieldName_fieldDic["show_notyet_button"] = o__show_notyet_button;

            #endregion

            // Only the index table is returned; the name table is filled as a side effect of the
            // same first call.
            return __fieldIndex_fieldDic;
        }
        /// <summary>
        /// Attaches table display settings to every descriptor, once for the whole class.
        /// </summary>
        public override void GetTableShowData()
        {
            // Makes sure the descriptors exist before tableShow is touched; in a fresh process
            // they would otherwise still be null here.
            GetWeFieldDic();
            // Guarded by the first descriptor's tableShow, so the settings are built only once;
            // every field gets the same show mode and the same "0" and "100" arguments.
            if (a_interact_type.tableShow == null)
            {
                a_interact_type.tableShow = new ATableShow(a_interact_type, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_name.tableShow = new ATableShow(a_name, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsText_start.tableShow = new ATableShow(a_tipsText_start, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsMp3Url_start.tableShow = new ATableShow(a_tipsMp3Url_start, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_isHasCountDown.tableShow = new ATableShow(a_isHasCountDown, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsText_startTime.tableShow = new ATableShow(a_tipsText_startTime, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsText_endTime.tableShow = new ATableShow(a_tipsText_endTime, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsText.tableShow = new ATableShow(a_tipsText, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_tipsText_sub.tableShow = new ATableShow(a_tipsText_sub, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_helpVideo_url.tableShow = new ATableShow(a_helpVideo_url, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_indexProgressShowColor.tableShow = new ATableShow(a_indexProgressShowColor, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_getPastState.tableShow = new ATableShow(a_getPastState, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_is_reminder_replay.tableShow = new ATableShow(a_is_reminder_replay, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_local_fialCount.tableShow = new ATableShow(a_local_fialCount, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_module_final_audio_url.tableShow = new ATableShow(a_module_final_audio_url, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_is_customization.tableShow = new ATableShow(a_is_customization, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_full_ms.tableShow = new ATableShow(a_full_ms, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_score_id.tableShow = new ATableShow(a_score_id, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_score_lesson_id.tableShow = new ATableShow(a_score_lesson_id, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_score_name.tableShow = new ATableShow(a_score_name, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_sub_typeId.tableShow = new ATableShow(a_sub_typeId, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_initEnd_subIGIsPlay.tableShow = new ATableShow(a_initEnd_subIGIsPlay, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_parentBtnIsCanClick.tableShow = new ATableShow(a_parentBtnIsCanClick, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_isShowBackCloseBtn.tableShow = new ATableShow(a_isShowBackCloseBtn, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_isShowPlayPauseBtn.tableShow = new ATableShow(a_isShowPlayPauseBtn, EFieldShowType.显示中文描述, "0", "100", null, 0, "");
                a_sub_initData.tableShow = new ATableShow(a_sub_initData, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_isAuditionPlay.tableShow = new ATableShow(a_isAuditionPlay, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_isShowPlayManageClickView.tableShow = new ATableShow(a_isShowPlayManageClickView, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_id.tableShow = new ATableShow(a_id, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_is_hide.tableShow = new ATableShow(a_is_hide, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_relearn_index_arr.tableShow = new ATableShow(a_relearn_index_arr, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_is_skip.tableShow = new ATableShow(a_is_skip, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_one_chord_finish_data.tableShow = new ATableShow(a_one_chord_finish_data, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_skip_time.tableShow = new ATableShow(a_skip_time, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

                a_show_notyet_button.tableShow = new ATableShow(a_show_notyet_button, EFieldShowType.显示中文描述, "0", "100", null, 0, "");

            }
        }
        /// <summary>
        /// 属性访问器
        /// </summary>
        public override object this[int fieldIndex]
        {
            // Reads a field by its index and returns it boxed; value-type fields come back as
            // copies, while sub_initData and relearn_index_arr come back as the live objects.
            get
            {
                switch (fieldIndex)
                {
                    // Cases run in ascending index order, matching the tables, and each returns
                    // the field directly with no conversion.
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
                        return sub_typeId;

                    case 52:
                        return initEnd_subIGIsPlay;

                    case 53:
                        return parentBtnIsCanClick;

                    case 54:
                        return isShowBackCloseBtn;

                    case 55:
                        return isShowPlayPauseBtn;

                    // The nested data is returned as the object itself, so changes made through
                    // the result change this object's child.
                    case 58:
                        return sub_initData;

                    case 3300:
                        return isAuditionPlay;

                    case 3326:
                        return isShowPlayManageClickView;

                    case 3330:
                        return id;

                    case 6000:
                        return is_hide;

                    // The array is returned as is, so writing into its elements changes this
                    // object's data.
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


                // An index with no case returns a boxed int 0, not null, so a caller cannot tell
                // an unknown index from an int field that holds 0.
                return 0;
            }
            // Writes a field by its index, converting the incoming object to the field's type
            // first.
            set
            {
                // Any conversion or cast failure is caught below and logged; the field then keeps
                // its previous value, because the assignment only happens after the conversion
                // succeeds.
                try
                {
                    // An index with no case falls through the switch and changes nothing, and no
                    // log entry is written for it.
                    switch (fieldIndex)
                    {

                        case 10:
                            // Convert.ToInt32 accepts numeric strings and other number types; a
                            // double is rounded to the nearest integer with halves going to even,
                            // so 2.5 stores 2 and 3.5 stores 4, and null stores 0.
                            interact_type = Convert.ToInt32(value);/*int*/
                            break;

                        case 11:
                            // Convert.ToString turns null into an empty string and any other
                            // object into its string form, so the int 12 is stored as "12".
                            name = Convert.ToString(value);/*string*/
                            break;

                        case 12:
                            tipsText_start = Convert.ToString(value);/*string*/
                            break;

                        case 13:
                            tipsMp3Url_start = Convert.ToString(value);/*string*/
                            break;

                        case 15:
                            // Convert.ToBoolean takes bools, numbers (non-zero gives true) and the
                            // strings "True" or "False" in any letter case; a string such as "1"
                            // throws a FormatException and ends up in the catch.
                            isHasCountDown = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 20:
                            tipsText_startTime = Convert.ToInt32(value);/*int*/
                            break;

                        case 22:
                            tipsText_endTime = Convert.ToInt32(value);/*int*/
                            break;

                        case 23:
                            tipsText = Convert.ToString(value);/*string*/
                            break;

                        case 24:
                            tipsText_sub = Convert.ToString(value);/*string*/
                            break;

                        case 26:
                            helpVideo_url = Convert.ToString(value);/*string*/
                            break;

                        case 30:
                            indexProgressShowColor = Convert.ToString(value);/*string*/
                            break;

                        case 32:
                            // The number is cast to the enum without a range check, so an int with
                            // no named EGetPastState member is stored as it is.
                            getPastState = (EGetPastState)Convert.ToInt32(value);/*EGetPastState*/
                            break;

                        case 33:
                            is_reminder_replay = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 35:
                            local_fialCount = Convert.ToInt32(value);/*int*/
                            break;

                        case 37:
                            module_final_audio_url = Convert.ToString(value);/*string*/
                            break;

                        case 38:
                            is_customization = Convert.ToInt32(value);/*int*/
                            break;

                        case 39:
                            full_ms = Convert.ToString(value);/*string*/
                            break;

                        case 40:
                            score_id = Convert.ToString(value);/*string*/
                            break;

                        case 41:
                            score_lesson_id = Convert.ToString(value);/*string*/
                            break;

                        case 42:
                            score_name = Convert.ToString(value);/*string*/
                            break;

                        case 50:
                            sub_typeId = Convert.ToInt32(value);/*int*/
                            break;

                        case 52:
                            initEnd_subIGIsPlay = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 53:
                            parentBtnIsCanClick = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 54:
                            isShowBackCloseBtn = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 55:
                            isShowPlayPauseBtn = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 58:
                            // A direct cast, not a conversion: null clears the nested data, and an
                            // object that is not an IGInitData throws an InvalidCastException,
                            // which the catch logs.
                            sub_initData = (IGInitData)value;/*IGInitData*/
                            break;

                        case 3300:
                            isAuditionPlay = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 3326:
                            isShowPlayManageClickView = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 3330:
                            id = Convert.ToString(value);/*string*/
                            break;

                        case 6000:
                            is_hide = Convert.ToInt32(value);/*int*/
                            break;

                        case 6001:
                            // The only case that goes through a CArray helper instead of Convert
                            // or a plain cast.
                            relearn_index_arr = CArray.CopyNewArr<int>(value);/*int[]*/
                            break;

                        case 6002:
                            is_skip = Convert.ToBoolean(value);/*bool*/
                            break;

                        case 6003:
                            one_chord_finish_data = Convert.ToString(value);/*string*/
                            break;

                        case 6004:
                            // Convert.ToSingle narrows a double to the nearest float, so 0.1 is
                            // stored as the closest float value; null stores 0.
                            skip_time = Convert.ToSingle(value);/*float*/
                            break;

                        case 6005:
                            show_notyet_button = Convert.ToBoolean(value);/*bool*/
                            break;

                    }
                }
                catch (Exception ex5)
                {
                    // StackTrace(true) asks for file and line information where symbols are
                    // available, so the log shows where the failing write came from.
                    StackTrace _st6 = new StackTrace(true);
                    // When the index is in the table, the registered WeField is put in the
                    // message; before GetWeFieldDic has run, or for an unregistered index, only
                    // the raw number is logged.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField _sdInfo = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", _sdInfo, value), ex5, _st6);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex5, _st6);
                    }
                }
            }
        }


        /// <summary>
        /// Returns an object to fill for one field: for the array field a new int[len1], so len1 =
        /// 3 gives {0, 0, 0}; for every other field the current value, boxed, and for sub_initData
        /// the current reference, which may be null. len2 is not used.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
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
                    return sub_typeId;

                case 52:
                    return initEnd_subIGIsPlay;

                case 53:
                    return parentBtnIsCanClick;

                case 54:
                    return isShowBackCloseBtn;

                case 55:
                    return isShowPlayPauseBtn;

                // The nested data is returned as is rather than as a new object, so a null child
                // stays null here.
                case 58:
                    return sub_initData;

                case 3300:
                    return isAuditionPlay;

                case 3326:
                    return isShowPlayManageClickView;

                case 3330:
                    return id;

                case 6000:
                    return is_hide;

                // The array field alone gets a new object of the requested length; a negative len1
                // makes the array creation throw an OverflowException.
                case 6001:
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
            // Unknown indexes return a boxed int 0, the same as in the indexer getter.
            return 0;
        }
        #endregion
        #endregion

        #region//静态变量
        /// <summary>
        /// The new modifier hides a base class member of the same name; the parts 1, 1, 1002, 1
        /// match the AWeProto number and the GetTitle4 arguments, and m__typeId returns this value.
        /// </summary>
        public new static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 1002, 1);
        /// <summary>
        /// Equal to the full namespace-qualified class name; renaming or moving the class without
        /// updating this string leaves the tag naming the old location.
        /// </summary>
        public new static readonly string m__TypeTag = "U3dHotfix.IGames.GSimple1002_InitData";
        #endregion

    }
}
