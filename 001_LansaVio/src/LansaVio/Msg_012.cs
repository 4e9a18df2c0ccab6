/*
 * Defines Msg_012_同意加入队伍, a protocol message whose only own field is the integer ii; it also
 * carries ee_connectType, playerClient and udpAddress inherited from IIProtocol. Field access runs
 * through numeric indices: GetWeFieldDic registers one WeField per index and name, the indexer
 * switches on the same indices, and InitData resets values and records them as descriptor
 * defaults. The static AField descriptors are shared by every instance and only exist after the
 * first GetWeFieldDic call. Because of that, InitData, GetTableShowData and the setter's error
 * path all depend on that call having run.
 */
using System;
using CSUtils;
using CSUtils.BinaryUtils;
using CSUtils.WeProtoCore;
using LansaVio;

namespace LansaVio
{

    [Serializable]
    [ATitle4(0, 0, 1, 12, "Msg_012_同意加入队伍")]
    public class Msg_012_同意加入队伍 : IIProtocol
    {
        /// <summary>
        /// Used as the logging tag in the setter's error path and as the tag passed to ATitle4 in
        /// GetTitle4.
        /// </summary>
        private const string _tag = "Msg_012_同意加入队伍";
        public static readonly CInt4 m__TypeId = CInt4.Get(0,0,1,12);
        public static readonly string m__TypeTag = "Msg_012_同意加入队伍";
        private static ATitle4 _title4;


        #region  R-Field 反射信息相关的变量定义
        /// <summary>
        /// The static descriptors are created together in GetWeFieldDic and are null before then.
        /// </summary>
        private static AField a_ii;
        private WeField o__ii;
        /// <summary>
        /// ee_connectType is assigned in this class but declared in IIProtocol. Index 566 is used
        /// for it here and in the other message types as well.
        /// </summary>
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;

        /// <summary>
        /// Index 11 is scoped to this type. Sync_PlayerInfo also uses 11 for a different field.
        /// </summary>
        [AField(11, "", "", 10)]
        public int ii;

        #endregion R-...


        //............................................................... R-标记是否有子对象 R-ProtoBuf方法........................................
        #region R-标记是否有子对象 R-ProtoBuf方法
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj()
        {
            return new Msg_012_同意加入队伍();
        }
        protected override void ClearData0()
        {
            // Reset on clear goes through InitData, so the cleared state and the initial state are
            // the same.
            InitData();
        }
        public void InitData()
        {
            ii = 0;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // Must run before the __defaultValue writes, since the static a_* fields may still be
            // null on first use of this type.
            GetWeFieldDic();

            // ii's default is recorded as a boxed 0 on the shared descriptor, so every instance
            // reports the same default.
            a_ii.__defaultValue = ii;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// 获取所有的 标记为1 的子对象
        /// </summary>
        public override System.Collections.Generic.Dictionary<WeProto, int> GetSubWeProtoObjDic(System.Collections.Generic.Dictionary<WeProto, int> dic = null)
        {
            // Adds no entries because this type holds no child proto objects. It returns the
            // passed dictionary or a new empty one.
            if (dic == null) dic = new System.Collections.Generic.Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// 获取类型信息
        /// </summary>
        /// <returns></returns>
        public override ATitle4 GetTitle4()
        {
            // The title is built lazily and cached statically, so it is shared across instances.
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 1, 12, _tag);
            return _title4;
        }
        #endregion ..............................
        //............................................................... R-Field管理........................................
        #region //............................................................... R-Field管理........................................

        public override System.Collections.Generic.Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once this instance's index dictionary is filled, it is returned without rebuilding.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            if (a_ii == null)
            {
                a_ii = new AField(11, "ii", "", "", typeof(System.Int32), EBaseType.sys_Int32, typeof(System.Int32), EBaseType.sys_Int32, typeof(System.Int32), EBaseType.sys_Int32, EFieldWeType.none, EMatType.none);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, EFieldWeType.none, EMatType.none);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, EFieldWeType.Binary, EMatType.none);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, EFieldWeType.none, EMatType.none);
            }
            // The wrappers are per instance. A second object of this type gets its own WeField
            // objects around the same static descriptors.
            if (o__ii == null)
            {
                o__ii = new WeField(this, a_ii);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // The four index keys here are the only ones the indexer handles. Any other index
            // falls to the default case.
            __fieldIndex_fieldDic[11] = o__ii;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            __fieldName_fieldDic["ii"] = o__ii;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }


        public override void GetTableShowData()
        {
         // Ensures the descriptors exist before their tableShow is checked.
         GetWeFieldDic();
         if (a_ii.tableShow == null)
          {
           a_ii.tableShow = new ATableShow(a_ii);
          a_ee_connectType.tableShow = new ATableShow(a_ee_connectType);
           a_playerClient.tableShow = new ATableShow(a_playerClient);
           a_udpAddress.tableShow = new ATableShow(a_udpAddress);
           }
        }

        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 11: return ii;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    // An unrecognized index yields a boxed 0, so callers cannot tell it apart from
                    // ii being 0.
                    default: return 0;
                }
            }
            set
            {
                try
                {
                    switch (fieldIndex)
                    {
                        // Convert.ToInt32 accepts numeric strings: "42" stores 42. A null value
                        // stores 0. A non-numeric string throws, and the catch below logs it and
                        // leaves ii unchanged.
                        case 11:   ii = Convert.ToInt32(value); break;
                        case 566:  ee_connectType = Convert.ToByte(value); break;
                        // A plain cast: null is accepted, and an object that does not implement
                        // IPlayerClient throws InvalidCastException, which is caught and logged.
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (System.Net.IPEndPoint)value; break;
                        default: break;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                    // If GetWeFieldDic has not run on this instance, the dictionary is empty and
                    // the log falls back to the numeric index.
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
        /// Returns the field's current value for that index, not a newly built object. len1 and
        /// len2 are ignored and unknown indices give 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                    case 11: return ii;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                default: return 0;
            }
        }
        #endregion R-Field管理
    }
}
