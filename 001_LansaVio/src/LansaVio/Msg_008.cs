/*
 * Defines a serializable WeProto message type, id 0,0,1,9, whose only own field is ii at index 11,
 * alongside three connection members inherited from the base class. GetWeFieldDic builds static
 * AField descriptors once per type and wraps them in per-instance WeField objects registered by
 * index and by name. InitData relies on that call having run. The indexer and GetNewFieldObj use
 * the same four indices so generic code can read, write and produce field values.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Diagnostics;
using CSUtils;
using CSUtils.WeProtoCore;
namespace LansaVio
{
    /// <summary>
    /// Type id 0,0,1,9 is repeated in this attribute, in m__TypeId and in GetTitle4, so all three
    /// must stay equal.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 1, 9, "Msg_008_请求创建组队房间", null, null, null, 1, default(EFileType))]
    public class Msg_008_请求创建组队房间 : IIProtocol
    {
        const string _tag = "Msg_008_请求创建组队房间";
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 9);
        public static readonly string m__TypeTag = "Msg_008_请求创建组队房间";
        /// <summary>
        /// Index 11 must match the AField in GetWeFieldDic, the dictionary keys and the cases in
        /// the indexer and GetNewFieldObj.
        /// </summary>
        [AField(11, "", "", EFieldMlType.WO)]
        public int ii;

        public override CInt4 m__typeId
        {
            get
            {
                return m__TypeId;
            }
        }
        public override string m__typeTag
        {
            get
            {
                return m__TypeTag;
            }
        }

        public override WeProto GetNewObj()
        {
            return new Msg_008_请求创建组队房间();
        }

        /// <summary>
        /// Base-class clearing hook that resets through InitData, so cleared and freshly
        /// initialized objects match.
        /// </summary>
        protected override void ClearData0()
        {
            this.InitData();
        }

        /// <summary>
        /// Resets ii and the inherited members, then stores each value as its descriptor's default.
        /// GetWeFieldDic must run first because the static a_ descriptors stay null until it does,
        /// and the __defaultValue writes would otherwise throw NullReferenceException.
        /// </summary>
        public void InitData()
        {
            this.ii = 0;
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;

            this.GetWeFieldDic();

            a_ii.__defaultValue = ii;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }
        
        /// <summary>
        /// Returns the caller's dictionary, or a new empty one for null, without adding entries.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }

            return dic;
        }

        /// <summary>
        /// Static. It is built on the first GetTitle4 call from whichever instance calls, and later
        /// calls return the same object, titled with _tag.
        /// </summary>
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 1, 9, _tag, null, null, "", 1, default(EFileType));
            return _title4;
        }

        /// <summary>
        /// Static descriptors are shared across instances, while the o__ wrappers belong to this
        /// object. Both are filled lazily by GetWeFieldDic.
        /// </summary>
        private static AField a_ii = null;
        private WeField o__ii = null;
        private static AField a_ee_connectType = null;
        private WeField o__ee_connectType = null;
        private static AField a_playerClient = null;
        private WeField o__playerClient = null;
        private static AField a_udpAddress = null;
        private WeField o__udpAddress = null;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns early once this instance has registered its fields, so the work below runs
            // once per instance.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }
            // The static descriptors are tested through a_ii alone because all four are created
            // together.
            if (a_ii == null)
            {
                a_ii = new AField(11, "ii", "", "", typeof(int), (EBaseType)(6), typeof(int), (EBaseType)(6), typeof(int), (EBaseType)(6), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), (EBaseType)(3), typeof(byte), (EBaseType)(3), typeof(byte), (EBaseType)(3), EFieldWeType.WZ_AInt06, EMatType.Normal);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), (EBaseType)(20), typeof(IPlayerClient), (EBaseType)(20), typeof(IPlayerClient), (EBaseType)(20), EFieldWeType.Nothing, EMatType.Normal);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), (EBaseType)(20), typeof(System.Net.IPEndPoint), (EBaseType)(20), typeof(System.Net.IPEndPoint), (EBaseType)(20), EFieldWeType.WZ_AInt06, EMatType.Normal);
            }

            if (o__ii == null)
            {
                o__ii = new WeField(this, a_ii);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // The index and name dictionaries must list the same four fields.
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
            // Ensures the descriptors exist, then sets display data once per type. The result is
            // shared by all instances.
            this.GetWeFieldDic();

            if (a_ii.tableShow == null)
            {
                a_ii.tableShow = new ATableShow(a_ii, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.NamePlus, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.NamePlus, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// The getter reads members by index and returns a boxed int 0, not null, for an unknown
        /// index.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                case 11:
                    return ii;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
                default:
                    break;
                }
                return 0;
            }
            set
            {
                // Failed conversions are logged rather than thrown and leave the field unchanged.
                // For example, the string "abc" for index 11 makes Convert.ToInt32 throw
                // FormatException, and 300 for index 566 overflows Convert.ToByte.
                try
                {
                    switch (fieldIndex)
                    {
                    case 11:
                        ii = Convert.ToInt32(value);
                        break;
                    case 566:
                        ee_connectType = Convert.ToByte(value);
                        break;
                    case 567:
                        // A null passes the cast, while an object of another type throws
                        // InvalidCastException, which the catch logs.
                        playerClient = (IPlayerClient)value;
                        break;
                    case 568:
                        udpAddress = (System.Net.IPEndPoint)value;
                        break;
                    default:
                        break;
                    }
                }
                catch (Exception ex)
                {
                    StackTrace st = new StackTrace(true);
                    // Logs the WeField when the index is registered, and the raw index otherwise.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField field = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", field, value), ex, st, null);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st, null);
                    }
                }
            }
        }
        
        /// <summary>
        /// Creates no new object for any index: known indices return the member's current value,
        /// and unknown ones return a boxed 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
            case 11:
                return ii;
            case 566:
                return ee_connectType;
            case 567:
                return playerClient;
            case 568:
                return udpAddress;
            default:
                break;
            }
            return 0;
        }

    }
}
