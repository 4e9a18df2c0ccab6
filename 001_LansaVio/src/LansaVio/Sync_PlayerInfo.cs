/*
 * Defines Sync_PlayerInfo, a protocol message with an integer player index and a player name
 * string, plus ee_connectType, playerClient and udpAddress inherited from IIProtocol. Reads and
 * writes by numeric index go through the integer indexer, whose cases must match the WeField
 * entries that GetWeFieldDic registers by index and by name. The AField descriptors are static and
 * built on the first GetWeFieldDic call, so InitData calls it before storing defaults. Unlike the
 * other message types, its type tag and title tag is "ss" while its logging tag is the class name.
 */
using System;
using CSUtils;
using CSUtils.BinaryUtils;
using CSUtils.WeProtoCore;
using LansaVio;

//........................................ProtoBuf 描述符 ........................................
// 游戏玩家Sync_PlayerInfo类

namespace LansaVio
{

    [Serializable]
    [ATitle4(0, 0, 1, 11, "ss")]
    public class Sync_PlayerInfo : IIProtocol
    {
        /// <summary>
        /// Used only for logging in the setter. GetTitle4 uses m__TypeTag ("ss") instead.
        /// </summary>
        private const string _tag = "Sync_PlayerInfo";
        public static readonly CInt4 m__TypeId = CInt4.Get(0,0,1,11);
        /// <summary>
        /// Returned through m__typeTag and passed to ATitle4, so "ss" is the tag this type is known
        /// by in those places.
        /// </summary>
        public static readonly string m__TypeTag = "ss";
        private static ATitle4 _title4;


        #region  游戏玩家 R-Field 反射信息相关的变量定义
        /// <summary>
        /// These five static descriptors are assigned together in GetWeFieldDic and are null until
        /// it first runs.
        /// </summary>
        private static AField a_o_playerIndex;
        /// <summary>
        /// The per-instance WeField wrappers bind this object to the shared descriptors.
        /// </summary>
        private WeField o__o_playerIndex;
        private static AField a_o_PlayerName;
        private WeField o__o_PlayerName;
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;
        private static AField a_playerClient;
        private WeField o__playerClient;
        private static AField a_udpAddress;
        private WeField o__udpAddress;

        /// <summary>
        /// Index 11 here matches the case in the indexer, GetWeFieldDic and GetNewFieldObj.
        /// </summary>
        [AField(11, "", "", 10)]
        public int o_playerIndex;
        /// <summary>
        /// Index 13 is used for o_PlayerName in the same four places and must change everywhere at
        /// once.
        /// </summary>
        [AField(13, "", "", 10)]
        public string o_PlayerName;

        #endregion R-...


        //............................................................... R-标记是否有子对象 R-ProtoBuf方法........................................
        #region R-标记是否有子对象 R-ProtoBuf方法
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj()
        {
            return new Sync_PlayerInfo();
        }
        protected override void ClearData0()
        {
            // Clearing restores the InitData state: index 0, an empty name and null references.
            InitData();
        }
        public void InitData()
        {
            o_playerIndex = 0;
            // The name resets to an empty string, not null.
            o_PlayerName = "";
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            // Builds the descriptors if needed. The __defaultValue writes below would fail on a
            // null descriptor without it.
            GetWeFieldDic();

            // The defaults go to static descriptors and are shared by all Sync_PlayerInfo
            // instances.
            a_o_playerIndex.__defaultValue = o_playerIndex;
            a_o_PlayerName.__defaultValue = o_PlayerName;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// 获取所有的 标记为1 的子对象
        /// </summary>
        public override System.Collections.Generic.Dictionary<WeProto, int> GetSubWeProtoObjDic(System.Collections.Generic.Dictionary<WeProto, int> dic = null)
        {
            // Reports no children. The caller's dictionary is returned as given, or a new empty
            // one is created.
            if (dic == null) dic = new System.Collections.Generic.Dictionary<WeProto, int>();
            return dic;
        }

        /// <summary>
        /// 获取类型信息
        /// </summary>
        /// <returns></returns>
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            // Passes m__TypeTag, so the cached title carries "ss" rather than _tag.
            _title4 = new ATitle4(this, 0, 0, 1, 11, m__TypeTag);
            return _title4;
        }
        #endregion ..............................
        //............................................................... R-Field管理........................................
        #region //............................................................... R-Field管理........................................

        public override System.Collections.Generic.Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns the already filled dictionary so registration happens once per instance.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            // One null check covers all five descriptors because they are created in one block.
            if (a_o_playerIndex == null)
            {
                a_o_playerIndex = new AField(11, "o_playerIndex", "", "", typeof(System.Int32), EBaseType.sys_Int32, typeof(System.Int32), EBaseType.sys_Int32, typeof(System.Int32), EBaseType.sys_Int32, EFieldWeType.none, EMatType.none);
                a_o_PlayerName = new AField(13, "o_PlayerName", "", "", typeof(System.String), EBaseType.sys_String, typeof(System.String), EBaseType.sys_String, typeof(System.String), EBaseType.sys_String, EFieldWeType.none, EMatType.none);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, typeof(System.Byte), EBaseType.sys_Byte, EFieldWeType.none, EMatType.none);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, typeof(IPlayerClient), EBaseType.model_Proto, EFieldWeType.Binary, EMatType.none);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, typeof(System.Net.IPEndPoint), EBaseType.model_Proto, EFieldWeType.none, EMatType.none);
            }
            if (o__o_playerIndex == null)
            {
                o__o_playerIndex = new WeField(this, a_o_playerIndex);
                o__o_PlayerName = new WeField(this, a_o_PlayerName);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Keys 11, 13 and 566 to 568 mirror the indexer cases. Name keys give a second route
            // to the same WeField objects.
            __fieldIndex_fieldDic[11] = o__o_playerIndex;
            __fieldIndex_fieldDic[13] = o__o_PlayerName;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            __fieldName_fieldDic["o_playerIndex"] = o__o_playerIndex;
            __fieldName_fieldDic["o_PlayerName"] = o__o_PlayerName;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }


        public override void GetTableShowData()
        {
         GetWeFieldDic();
         // Checks only the first descriptor. All five get their ATableShow together, once per
         // type.
         if (a_o_playerIndex.tableShow == null)
          {
           a_o_playerIndex.tableShow = new ATableShow(a_o_playerIndex);
          a_o_PlayerName.tableShow = new ATableShow(a_o_PlayerName);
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
                    case 11: return o_playerIndex;
                    case 13: return o_PlayerName;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    // Falls back to a boxed 0 for any index not listed above.
                    default: return 0;
                }
            }
            set
            {
                try
                {
                    switch (fieldIndex)
                    {
                        // Convert.ToInt32 accepts an int or a numeric string, and null gives 0.
                        // For example, "3" stores 3, while "abc" throws FormatException, which is
                        // logged below and leaves o_playerIndex unchanged.
                        case 11:   o_playerIndex = Convert.ToInt32(value); break;
                        // Convert.ToString maps a null value to an empty string, keeping the name
                        // non-null.
                        case 13:   o_PlayerName = Convert.ToString(value); break;
                        case 566:  ee_connectType = Convert.ToByte(value); break;
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (System.Net.IPEndPoint)value; break;
                        default: break;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
                    // The log names the registered WeField when one exists. Otherwise, for example
                    // when GetWeFieldDic has not yet filled the dictionary, it logs the raw index.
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
        /// Hands back the field's current value, not a fresh instance. len1 and len2 are not used,
        /// and unknown indices return 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                    case 11: return o_playerIndex;
                    case 13: return o_PlayerName;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                default: return 0;
            }
        }
        #endregion R-Field管理
    }
}
