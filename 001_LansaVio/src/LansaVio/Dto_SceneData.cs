/*
 * Defines Dto_SceneData, a message type for the CSUtils.WeProtoCore protocol layer. It carries a
 * string tag and a byte array, plus three fields inherited from IIProtocol: ee_connectType,
 * playerClient and udpAddress. GetWeFieldDic builds static AField descriptors once per type and
 * per-instance WeField wrappers, then registers them in the inherited dictionaries by numeric
 * index and by name. The integer indexer and GetNewFieldObj read and write fields by those same
 * indices. InitData resets every field and must call GetWeFieldDic before it writes defaults,
 * because the descriptors stay null until that call.
 */
using System;
using CSUtils;
using CSUtils.BinaryUtils;
using CSUtils.WeProtoCore;
using LansaVio;

//........................................ProtoBuf 描述符 ........................................
// 场景数据

namespace LansaVio
{

    [Serializable]
    [ATitle4(0, 0, 1, 13, "Dto_SceneData")]
    public class Dto_SceneData : IIProtocol
    {
        /// <summary>
        /// Used both as the logging tag in the indexer setter and as the tag passed to ATitle4 in
        /// GetTitle4.
        /// </summary>
        private const string _tag = "Dto_SceneData";
        public static readonly CInt4 m__TypeId = CInt4.Get(0,0,1,13);
        public static readonly string m__TypeTag = "Dto_SceneData";
        /// <summary>
        /// Static, so the first GetTitle4 call on any instance creates it and every later instance
        /// of this type reuses it.
        /// </summary>
        private static ATitle4 _title4;


        #region  场景数据 R-Field 反射信息相关的变量定义
        /// <summary>
        /// The a_* descriptors are static and shared by all instances. They are null until the
        /// first GetWeFieldDic call on any instance of this type.
        /// </summary>
        private static AField a_dataType;
        /// <summary>
        /// The o__* wrappers are per instance and bind this object to the shared descriptor.
        /// GetWeFieldDic creates them.
        /// </summary>
        private WeField o__dataType;
        private static AField a_bytes;
        private WeField o__bytes;
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;

        /// <summary>
        /// 30 is the same index used for dataType in GetWeFieldDic, the indexer and GetNewFieldObj.
        /// A new index has to be added in all four places.
        /// </summary>
        [AField(30, "", "", 10)]
        public string dataType;
        [AField(38, "", "", 10)]
        public byte[] bytes;

        #endregion R-...


        //............................................................... R-标记是否有子对象 R-ProtoBuf方法........................................
        #region R-标记是否有子对象 R-ProtoBuf方法
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj()
        {
            return new Dto_SceneData();
        }
        protected override void ClearData0()
        {
            // A clear resets the object to the same state InitData produces, so pooled or reused
            // objects start from empty values.
            InitData();
        }
        public void InitData()
        {
            // The reset values are an empty string for dataType and null for bytes. After
            // InitData, dataType is never null until it is set again.
            dataType = "";
            bytes = null;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // This call must come before the __defaultValue writes below. On a fresh type the
            // static a_* descriptors are still null, and writing to them would throw.
            GetWeFieldDic();

            // Defaults are stored on the static descriptors, so every instance's InitData writes
            // the same values to the same shared objects.
            a_dataType.__defaultValue = dataType;
            a_bytes.__defaultValue = bytes;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// 获取所有的 标记为1 的子对象
        /// </summary>
        public override System.Collections.Generic.Dictionary<WeProto, int> GetSubWeProtoObjDic(System.Collections.Generic.Dictionary<WeProto, int> dic = null)
        {
            // The class has no child proto objects to register. It returns the caller's dictionary
            // unchanged, or a new empty one when none is given.
            if (dic == null) dic = new System.Collections.Generic.Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// 获取类型信息
        /// </summary>
        /// <returns></returns>
        public override ATitle4 GetTitle4()
        {
            // The static cache means the instance passed as `this` is whichever object called
            // first.
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 1, 13, _tag);
            return _title4;
        }
        #endregion ..............................
        //............................................................... R-Field管理........................................
        #region //............................................................... R-Field管理........................................

        public override System.Collections.Generic.Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns early once this instance has registered its fields. The registration below
            // therefore runs once per instance.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            // Checking only a_dataType works because all five descriptors are assigned together in
            // this block.
            if (a_dataType == null)
            {
                a_dataType = new AField(30, "dataType", "", "", typeof(System.String), EBaseType.sys_String, typeof(System.String), EBaseType.sys_String, typeof(System.String), EBaseType.sys_String, EFieldWeType.none, EMatType.none);
                a_bytes = new AField(38, "bytes", "", "", typeof(System.Byte[]), EBaseType.sys_Byte_Array, typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, EFieldWeType.none, EMatType.none);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, EFieldWeType.none, EMatType.none);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, EFieldWeType.Binary, EMatType.none);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, EFieldWeType.none, EMatType.none);
            }
            // Per-instance guard. Each object gets its own WeField wrappers around the shared
            // descriptors.
            if (o__dataType == null)
            {
                o__dataType = new WeField(this, a_dataType);
                o__bytes = new WeField(this, a_bytes);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // These keys must match the cases in the indexer and GetNewFieldObj. Index lookups and
            // name lookups resolve to the same WeField objects.
            __fieldIndex_fieldDic[30] = o__dataType;
            __fieldIndex_fieldDic[38] = o__bytes;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            __fieldName_fieldDic["dataType"] = o__dataType;
            __fieldName_fieldDic["bytes"] = o__bytes;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }


        public override void GetTableShowData()
        {
         // Ensures the static descriptors exist before their tableShow is read.
         GetWeFieldDic();
         // Only the first descriptor is checked, since all five tableShow values are assigned in
         // one block.
         if (a_dataType.tableShow == null)
          {
           a_dataType.tableShow = new ATableShow(a_dataType);
          a_bytes.tableShow = new ATableShow(a_bytes);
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
                    case 30: return dataType;
                    case 38: return bytes;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    // An unknown index returns a boxed int 0, not null.
                    default: return 0;
                }
            }
            set
            {
                // Conversion or cast failures are caught and logged. The field keeps its previous
                // value and nothing is rethrown to the caller.
                try
                {
                    switch (fieldIndex)
                    {
                        // Convert.ToString turns a null value into an empty string, so dataType
                        // does not become null through the indexer.
                        case 30:   dataType = Convert.ToString(value); break;
                        case 38:   bytes = (byte[])value; break;
                        // For example, the value 7 or the string "7" stores 7. The value 300
                        // throws an OverflowException in Convert.ToByte, which is logged, and
                        // ee_connectType is left unchanged.
                        case 566:  ee_connectType = Convert.ToByte(value); break;
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (System.Net.IPEndPoint)value; break;
                        default: break;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                    // The registered WeField is logged when GetWeFieldDic has already filled the
                    // dictionary. Otherwise the raw index is logged.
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
        /// Returns the current value of the field at that index, using the same cases as the
        /// indexer getter, and 0 for an unknown index. len1 and len2 are not read.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                    case 30: return dataType;
                    case 38: return bytes;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                default: return 0;
            }
        }
        #endregion R-Field管理
    }
}
