/*
 * A serializable message type, registered under id 11101, that carries boolean play-control flags
 * through the WeProto framework. Field metadata (AField) lives in static members shared by every
 * instance and is built once, while each instance lazily creates WeField wrappers in GetWeFieldDic
 * and registers them in the index and name dictionaries. InitData resets the flags and records
 * them as defaults, so it calls GetWeFieldDic first to guarantee the metadata exists. The int
 * indexer and GetNewFieldObj map field indexes 20, 22, 25, 26 and 28 to the flags; callType and
 * isStartPosPlay have no index and appear in none of these maps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;
using UnityEngine;

namespace U3dHotfix.IGames
{
    [Serializable]
    [AWeProto(11101)]
    public class IGPlayData : WeProto
    {
        private const string _tag = "IGPlayData";

        /// <summary>
        /// The four numbers here match the ones passed to ATitle4 in GetTitle4, so both describe
        /// the same type identity.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(1, 1, 11101, 1);
        public static readonly string m__TypeTag = "U3dHotfix.IGames.IGPlayData";

        public override CInt4 m__typeId
        {
            get { return m__TypeId; }
        }

        public override string m__typeTag
        {
            get { return m__TypeTag; }
        }

        public override WeProto GetNewObj()
        {
            return new IGPlayData();
        }

        /// <summary>
        /// Clearing means returning every indexed flag to false through InitData.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }


        #region 定义数据

        /// <summary>
        /// Static cache shared by all instances; GetTitle4 builds it on its first call.
        /// </summary>
        private static ATitle4 _title4;

        [AField(20, "是否mono触发的事件", "app进入后台会触发暂停播放事件", 10)]
        public bool appIsBackRun;
        /// <summary>
        /// Static metadata shared across instances; it stays null until the first GetWeFieldDic
        /// call constructs it.
        /// </summary>
        private static AField a_appIsBackRun;

        /// <summary>
        /// Per-instance wrapper binding this object to the shared metadata, created lazily in
        /// GetWeFieldDic.
        /// </summary>
        private WeField o__appIsBackRun;


        [AField(22, "是否强制调用方法", "", 10, eFieldWeType = EFieldWeType.BitField)]
        public bool isFarceCall;

        private static AField a_isFarceCall;

        private WeField o__isFarceCall;

        [AField(25, "是否重新播放", "", 10, eFieldWeType = EFieldWeType.BitField)]
        public bool isReplay;

        private static AField a_isReplay;

        private WeField o__isReplay;

        [AField(26, "是否仅调用子游戏", "", 10)]
        public bool isOnlySubGame;

        private static AField a_isOnlySubGame;

        private WeField o__isOnlySubGame;

        public string callType;

        [AField(28, "是否重置开始提示语音", "", 10)]
        public bool isResetStartTipsAudio;

        private static AField a_isResetStartTipsAudio;

        private WeField o__isResetStartTipsAudio;
        
        public bool isStartPosPlay;
        
        public void InitData()
        {
            appIsBackRun = false;
            isFarceCall = false;
            isReplay = false;
            isOnlySubGame = false;
            isResetStartTipsAudio = false;

            // Must run before the default assignments below, since the static AField members are
            // null until GetWeFieldDic constructs them; on a fresh type the next line would
            // otherwise throw.
            GetWeFieldDic();
            a_appIsBackRun.__defaultValue = appIsBackRun;
            a_isFarceCall.__defaultValue = isFarceCall;
            a_isReplay.__defaultValue = isReplay;
            a_isOnlySubGame.__defaultValue = isOnlySubGame;
            a_isResetStartTipsAudio.__defaultValue = isResetStartTipsAudio;
        }

        /// <summary>
        /// This type holds no nested WeProto objects, so nothing is added: the caller's dictionary
        /// comes back unchanged, or a new empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
                dic = new Dictionary<WeProto, int>();

            return dic;
        }

        /// <summary>
        /// Lazily cached; the instance making the first call is the one handed to the constructor,
        /// and every later call returns that same object.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;

            _title4 = new ATitle4(this, 1, 1, 11101, 1, m__TypeTag);
            return _title4;
        }

        /// <summary>
        ///     获取字段操作对象
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once the index dictionary has entries, registration has already happened, so
            // repeated calls skip the work below.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            // Testing one member is enough because all five are assigned together in this block.
            if (a_appIsBackRun == null)
            {
                a_appIsBackRun = new AField(20, "appIsBackRun", "是否mono触发的事件", "app进入后台会触发暂停播放事件", typeof(bool),
                    EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool);
                a_isFarceCall = new AField(22, "isFarceCall", "是否强制调用方法", "", typeof(bool), EBaseType.Bool, typeof(bool),
                    EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.BitField);
                a_isReplay = new AField(25, "isReplay", "是否重新播放", "", typeof(bool), EBaseType.Bool, typeof(bool),
                    EBaseType.Bool, typeof(bool), EBaseType.Bool, EFieldWeType.BitField);
                a_isOnlySubGame = new AField(26, "isOnlySubGame", "是否仅调用子游戏", "", typeof(bool), EBaseType.Bool, typeof(bool),
                    EBaseType.Bool, typeof(bool), EBaseType.Bool);
                a_isResetStartTipsAudio = new AField(28, "isResetStartTipsAudio", "是否重置开始提示语音", "", typeof(bool),
                    EBaseType.Bool, typeof(bool), EBaseType.Bool, typeof(bool), EBaseType.Bool);
            }

            // Same single check as above: the five wrappers are always created together.
            if (o__appIsBackRun == null)
            {
                o__appIsBackRun = new WeField(this, a_appIsBackRun);
                o__isFarceCall = new WeField(this, a_isFarceCall);
                o__isReplay = new WeField(this, a_isReplay);
                o__isOnlySubGame = new WeField(this, a_isOnlySubGame);
                o__isResetStartTipsAudio = new WeField(this, a_isResetStartTipsAudio);
            }

            // Keys must equal the index given to each AField constructor and the cases in the
            // indexer and GetNewFieldObj; a new field needs an entry in all of them.
            __fieldIndex_fieldDic[20] = o__appIsBackRun;
            __fieldIndex_fieldDic[22] = o__isFarceCall;
            __fieldIndex_fieldDic[25] = o__isReplay;
            __fieldIndex_fieldDic[26] = o__isOnlySubGame;
            __fieldIndex_fieldDic[28] = o__isResetStartTipsAudio;

            __fieldName_fieldDic["appIsBackRun"] = o__appIsBackRun;
            __fieldName_fieldDic["isFarceCall"] = o__isFarceCall;
            __fieldName_fieldDic["isReplay"] = o__isReplay;
            __fieldName_fieldDic["isOnlySubGame"] = o__isOnlySubGame;
            __fieldName_fieldDic["isResetStartTipsAudio"] = o__isResetStartTipsAudio;
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        ///     获取数据表格显示的数据结构
        /// </summary>
        public override void GetTableShowData()
        {
            // Ensures the static metadata exists before table-show objects are attached to it.
            GetWeFieldDic();

            // The five table-show objects are created together once, so checking the first
            // suffices.
            if (a_appIsBackRun.tableShow == null)
            {
                a_appIsBackRun.tableShow = new ATableShow(a_appIsBackRun);
                a_isFarceCall.tableShow = new ATableShow(a_isFarceCall);
                a_isReplay.tableShow = new ATableShow(a_isReplay);
                a_isOnlySubGame.tableShow = new ATableShow(a_isOnlySubGame);
                a_isResetStartTipsAudio.tableShow = new ATableShow(a_isResetStartTipsAudio);
            }
        }

        public override object this[int fieldIndex]
        {
            get
            {
                // An unknown index falls through and returns a boxed int 0, not a bool or null.
                switch (fieldIndex)
                {
                    case 20:
                        return appIsBackRun;
                    case 22:
                        return isFarceCall;
                    case 25:
                        return isReplay;
                    case 26:
                        return isOnlySubGame;
                    case 28:
                        return isResetStartTipsAudio;
                }

                return 0;
            }
            set
            {
                // Convert.ToBoolean accepts bools, numbers (nonzero is true) and the strings
                // "True"/"False", and turns null into false; a string such as "1" throws
                // FormatException, which is caught below and leaves the flag at its previous
                // value. Unknown indexes are ignored without any error.
                try
                {
                    switch (fieldIndex)
                    {
                        case 20:
                            appIsBackRun = Convert.ToBoolean(value);
                            break;
                        case 22:
                            isFarceCall = Convert.ToBoolean(value);
                            break;
                        case 25:
                            isReplay = Convert.ToBoolean(value);
                            break;
                        case 26:
                            isOnlySubGame = Convert.ToBoolean(value);
                            break;
                        case 28:
                            isResetStartTipsAudio = Convert.ToBoolean(value);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    // Captures the setter's own call stack with file information so the log shows
                    // where the bad value came from.
                    var stackTrace = new StackTrace(true);
                    // The WeField is only available after GetWeFieldDic has registered it;
                    // otherwise the message falls back to the raw index.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        var weField = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex("IGPlayData",
                            string.Format("设置数据错误......field={0}.....value={1}", weField, value),
                            exception, stackTrace);
                    }
                    else
                    {
                        CLog.Ex("IGPlayData",
                            string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value),
                            exception, stackTrace);
                    }
                }
            }
        }

        /// <summary>
        ///     获取长度的种类--变长字段-分配新的字段
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            // These fixed-size bool fields need no allocation, so the lengths are ignored and the
            // current value is returned; an unknown index yields 0 as in the indexer.
            switch (fieldIndex)
            {
                case 20:
                    return appIsBackRun;
                case 22:
                    return isFarceCall;
                case 25:
                    return isReplay;
                case 26:
                    return isOnlySubGame;
                case 28:
                    return isResetStartTipsAudio;
            }

            return 0;
        }
        
        #endregion
    }
}
