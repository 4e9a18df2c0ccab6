/*
 * Defines a serializable WeProto message type, id 0,0,1,10, carrying the field ii at index 11 plus
 * three connection members inherited from the base class. Per-type AField descriptors are static
 * and shared. GetWeFieldDic creates them on first use, wraps them in WeField objects bound to this
 * instance, and registers those by index and by name. InitData calls it before writing defaults.
 * The indexer and GetNewFieldObj map the same four indices to members for generic reading, writing
 * and value creation.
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
    /// Type id 0,0,1,10 is repeated in this attribute, in m__TypeId and in GetTitle4, and the three
    /// must be kept equal.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 1, 10, "Msg_010_请求加入队伍", null, null, null, 1, default(EFileType))]
    public class Msg_010_请求加入队伍 : IIProtocol
    {
        const string _tag = "Msg_010_请求加入队伍";
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 10);
        public static readonly string m__TypeTag = "Msg_010_请求加入队伍";
        /// <summary>
        /// Index 11 must agree with the AField in GetWeFieldDic, the dictionary keys and the switch
        /// cases below.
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
            return new Msg_010_请求加入队伍();
        }

        /// <summary>
        /// Clearing delegates to InitData, so both paths produce the same values.
        /// </summary>
        protected override void ClearData0()
        {
            this.InitData();
        }

        /// <summary>
        /// Resets ii and the inherited members and records each as its descriptor's default. The
        /// GetWeFieldDic call is required first, because on first use the static a_ descriptors are
        /// null.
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
        /// Adds no entries and returns the caller's dictionary, or a new empty one when null is
        /// passed.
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
        /// Shared across instances. It is built once around the first calling instance and reused
        /// by every later GetTitle4 call.
        /// </summary>
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 1, 10, _tag, null, null, "", 1, default(EFileType));
            return _title4;
        }

        /// <summary>
        /// Static a_ descriptors hold per-type metadata, while o__ wrappers belong to each
        /// instance. Both are created lazily in GetWeFieldDic.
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
            // A non-empty instance dictionary means registration already ran, so it is returned
            // directly.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }
            // All four descriptors are created together, which is why a_ii alone serves as the
            // check.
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

            // Fields are registered by both index and name. Any field added must appear in both
            // dictionaries.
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
            // Makes sure the descriptors exist, then attaches display settings once per type.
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
        /// For an unknown index, the getter returns a boxed int 0 rather than null.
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
                // Errors from conversions or casts are caught and logged, and the field keeps its
                // old value. For example, passing 300 for index 566 makes Convert.ToByte throw
                // OverflowException.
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
                        // A null passes the cast. A different type throws InvalidCastException and
                        // ends up in the log.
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
                    // The message includes the registered WeField if there is one, and otherwise
                    // the plain index.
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
        /// Returns current member values for known indices and a boxed 0 otherwise. No new object
        /// is created here.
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
