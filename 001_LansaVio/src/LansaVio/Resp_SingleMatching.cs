/*
 * Defines the response message type for matching, id 0,0,3,10, carrying a status byte, a room id,
 * a start countdown, the room type, three string arrays of player ids, names and head portraits, a
 * server player id, and the same three connection fields as the request. It follows the request's
 * pattern. InitData resets values and records them as defaults in static AField descriptors, and
 * GetWeFieldDic lazily builds descriptors per type and WeField wrappers per instance, mapping them
 * by index and name. The indexer and GetNewFieldObj switch over the same eleven indexes. The array
 * fields differ: the setter routes them through CArray.CopyNewArr, and GetNewFieldObj allocates
 * them with a caller-given length.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Net;

namespace LansaVio
{
    /// <summary>
    /// 匹配.Resp
    /// </summary>
    [ATitle4(0,0,3,10,"单人匹配.Resp",null,null,null)]
    [Serializable]
    public class Resp_SingleMatching : IIProtocol
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
        /// </summary>
        const string _tag="Resp_SingleMatching";
        /// <summary>
        /// The id differs from the request's only in its last number; it is repeated in the ATitle4
        /// attribute and in GetTitle4, so change all three together.
        /// </summary>
        public static readonly CInt4 m__TypeId=CInt4.Get(0,0,3,10);
        public static readonly string m__TypeTag="单人匹配.Resp";
        /// <summary>
        /// Instance access to the static id, so code that holds only a WeProto reference can read
        /// the id of the concrete message.
        /// </summary>
        public override  CInt4 m__typeId
        {
            get
            {
                return m__TypeId;
            }
        }
        public override  string m__typeTag
        {
            get
            {
                return m__TypeTag;
            }
        }
        /// <summary>
        /// Factory for a blank instance; until InitData runs, its three arrays and servPlayerId are
        /// null, since they have no field initializers.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Resp_SingleMatching();
        }

        /// <summary>
        /// Title built lazily by GetTitle4 and then shared by every instance of the type.
        /// </summary>
        static ATitle4 _title4;


        /// <summary>
        /// Clearing an instance re-runs InitData, so cleared and freshly initialised messages hold
        /// identical values.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets every field, giving the arrays zero-length instances instead of null, so Length
        /// reads 0 after a reset rather than throwing; GetWeFieldDic must run before the a_ writes
        /// below because it creates the static descriptors.
        /// </summary>
        public void InitData()
        {

            state=0;
            roomId=0;
            roomStartCountdown=0;
            roomType=ERoomType.Free;
            playerIdArr=new string[0];
            playerNameArr=new string[0];
            playerHeadPortraitArr=new string[0];
            servPlayerId="";
            ee_connectType=0;
            playerClient=null;
            udpAddress=null;

            GetWeFieldDic();
            a_state.__defaultValue=state;
            a_roomId.__defaultValue=roomId;
            a_roomStartCountdown.__defaultValue=roomStartCountdown;
            a_roomType.__defaultValue=roomType;
            // The default recorded for each array is the exact empty array this instance has just
            // received; because the descriptors are static, the next InitData on any instance
            // replaces it.
            a_playerIdArr.__defaultValue=playerIdArr;
            a_playerNameArr.__defaultValue=playerNameArr;
            a_playerHeadPortraitArr.__defaultValue=playerHeadPortraitArr;
            a_servPlayerId.__defaultValue=servPlayerId;
            a_ee_connectType.__defaultValue=ee_connectType;
            a_playerClient.__defaultValue=playerClient;
            a_udpAddress.__defaultValue=udpAddress;

        }

        #region ProtoInfo
        /// <summary>
        /// Indexes 11, 13, 16, 20, 32, 33, 34 and 40 on these attributes are the keys used by
        /// GetWeFieldDic, the indexer and GetNewFieldObj; index 20 means roomType in both messages,
        /// but 11 is state here and gamePackageName in the request.
        /// </summary>
        [AField(11, "状态", "", 10)]
        public byte state;
        [AField(13, "房间Id", "", 10)]
        public ushort roomId;
        [AField(16, "倒计时", "", 10)]
        public byte roomStartCountdown;
        [AField(20, "roomType", "", 10)]
        public ERoomType roomType;
        [AField(32, "playerIds", "", 10)]
        public string[] playerIdArr;
        [AField(33, "名字", "", 10)]
        public string[] playerNameArr;
        [AField(34, "头像", "", 10)]
        public string[] playerHeadPortraitArr;
        [AField(40, "serverId", "", 10)]
        public string servPlayerId;


        /// <summary>
        /// No field of this message is itself a WeProto, so the caller's dictionary, or a new empty
        /// one when null is passed, comes back unchanged.
        /// </summary>
        public override Dictionary<WeProto,int> GetSubWeProtoObjDic(Dictionary<WeProto,int> dic=null)
        {
            if(dic==null)
            {
                dic=new Dictionary<WeProto, int>();
            }
            return dic;
        }
        /// <summary>
        /// Builds the title on the first call, passing the calling instance, and hands that same
        /// object to every later caller.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if(_title4!=null)
            {
                return _title4;
            }
            _title4=new ATitle4(this,0,0,3,10,"单人匹配.Resp",null,null,"");
            return _title4;
        }
        #endregion
        /// <summary>
        /// Returns the per-instance index-to-field map, filling it only once: as soon as it holds
        /// any entry, it is returned as is.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }
            if (a_state == null)
            {
                a_state=new AField(11, "state", "状态", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_roomId=new AField(13, "roomId", "房间Id", "", typeof(ushort), EBaseType.UInt16,typeof(ushort), EBaseType.UInt16,typeof(ushort), EBaseType.UInt16,EFieldWeType.OneParam,EMatType.Null);
                a_roomStartCountdown=new AField(16, "roomStartCountdown", "倒计时", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_roomType=new AField(20, "roomType", "roomType", "Free◙Moba◙Mmo◙", typeof(ERoomType), EBaseType.EnumInt32,typeof(ERoomType), EBaseType.EnumInt32,typeof(ERoomType), EBaseType.EnumInt32,EFieldWeType.OneParam,EMatType.Null);
                // The array descriptors record string[] as the declared type with EBaseType.Array
                // and string as the element and storage type, whereas each scalar field repeats
                // one type three times.
                a_playerIdArr=new AField(32, "playerIdArr", "playerIds", "", typeof(string[]), EBaseType.Array,typeof(string), EBaseType.String,typeof(string), EBaseType.String,EFieldWeType.OneParam,EMatType.Null);
                a_playerNameArr=new AField(33, "playerNameArr", "名字", "", typeof(string[]), EBaseType.Array,typeof(string), EBaseType.String,typeof(string), EBaseType.String,EFieldWeType.OneParam,EMatType.Null);
                a_playerHeadPortraitArr=new AField(34, "playerHeadPortraitArr", "头像", "", typeof(string[]), EBaseType.Array,typeof(string), EBaseType.String,typeof(string), EBaseType.String,EFieldWeType.OneParam,EMatType.Null);
                a_servPlayerId=new AField(40, "servPlayerId", "serverId", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,EFieldWeType.OneParam,EMatType.Null);
                a_ee_connectType=new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_playerClient=new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object,typeof(IPlayerClient), EBaseType.Object,typeof(IPlayerClient), EBaseType.Object,EFieldWeType.EasySerialize,EMatType.Null);
                a_udpAddress=new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object,typeof(IPEndPoint), EBaseType.Object,typeof(IPEndPoint), EBaseType.Object,EFieldWeType.OneParam,EMatType.Null);
            }
            // Wrappers bind this instance to the shared descriptors and are created once per
            // instance.
            if(o__state==null)
            {
                o__state=new WeField(this, a_state);
                o__roomId=new WeField(this, a_roomId);
                o__roomStartCountdown=new WeField(this, a_roomStartCountdown);
                o__roomType=new WeField(this, a_roomType);
                o__playerIdArr=new WeField(this, a_playerIdArr);
                o__playerNameArr=new WeField(this, a_playerNameArr);
                o__playerHeadPortraitArr=new WeField(this, a_playerHeadPortraitArr);
                o__servPlayerId=new WeField(this, a_servPlayerId);
                o__ee_connectType=new WeField(this, a_ee_connectType);
                o__playerClient=new WeField(this, a_playerClient);
                o__udpAddress=new WeField(this, a_udpAddress);
            }

            // Both maps point at the same WeField objects, so index 13 and the name roomId reach
            // one object.
            __fieldIndex_fieldDic[11]=o__state;
            __fieldIndex_fieldDic[13]=o__roomId;
            __fieldIndex_fieldDic[16]=o__roomStartCountdown;
            __fieldIndex_fieldDic[20]=o__roomType;
            __fieldIndex_fieldDic[32]=o__playerIdArr;
            __fieldIndex_fieldDic[33]=o__playerNameArr;
            __fieldIndex_fieldDic[34]=o__playerHeadPortraitArr;
            __fieldIndex_fieldDic[40]=o__servPlayerId;
            __fieldIndex_fieldDic[566]=o__ee_connectType;
            __fieldIndex_fieldDic[567]=o__playerClient;
            __fieldIndex_fieldDic[568]=o__udpAddress;

            __fieldName_fieldDic["state"]=o__state;
            __fieldName_fieldDic["roomId"]=o__roomId;
            __fieldName_fieldDic["roomStartCountdown"]=o__roomStartCountdown;
            __fieldName_fieldDic["roomType"]=o__roomType;
            __fieldName_fieldDic["playerIdArr"]=o__playerIdArr;
            __fieldName_fieldDic["playerNameArr"]=o__playerNameArr;
            __fieldName_fieldDic["playerHeadPortraitArr"]=o__playerHeadPortraitArr;
            __fieldName_fieldDic["servPlayerId"]=o__servPlayerId;
            __fieldName_fieldDic["ee_connectType"]=o__ee_connectType;
            __fieldName_fieldDic["playerClient"]=o__playerClient;
            __fieldName_fieldDic["udpAddress"]=o__udpAddress;
            return __fieldIndex_fieldDic;
        }
        static AField a_state;
        WeField o__state;
        static AField a_roomId;
        WeField o__roomId;
        static AField a_roomStartCountdown;
        WeField o__roomStartCountdown;
        static AField a_roomType;
        WeField o__roomType;
        static AField a_playerIdArr;
        WeField o__playerIdArr;
        static AField a_playerNameArr;
        WeField o__playerNameArr;
        static AField a_playerHeadPortraitArr;
        WeField o__playerHeadPortraitArr;
        static AField a_servPlayerId;
        WeField o__servPlayerId;
        static AField a_ee_connectType;
        WeField o__ee_connectType;
        static AField a_playerClient;
        WeField o__playerClient;
        static AField a_udpAddress;
        WeField o__udpAddress;

        /// <summary>
        /// Calls GetWeFieldDic first so the descriptors exist, then attaches grid-column display
        /// settings once per type; the null check on a_state stands in for all eleven.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            if (a_state.tableShow == null)
            {
                a_state.tableShow=new ATableShow(a_state,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_roomId.tableShow=new ATableShow(a_roomId,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_roomStartCountdown.tableShow=new ATableShow(a_roomStartCountdown,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_roomType.tableShow=new ATableShow(a_roomType,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_playerIdArr.tableShow=new ATableShow(a_playerIdArr,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_playerNameArr.tableShow=new ATableShow(a_playerNameArr,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_playerHeadPortraitArr.tableShow=new ATableShow(a_playerHeadPortraitArr,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_servPlayerId.tableShow=new ATableShow(a_servPlayerId,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_ee_connectType.tableShow=new ATableShow(a_ee_connectType,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_playerClient.tableShow=new ATableShow(a_playerClient,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_udpAddress.tableShow=new ATableShow(a_udpAddress,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Reads a field by index; the array cases return the field's own array, so writing to its
        /// elements changes this message, and an unknown index returns a boxed int 0.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch(fieldIndex)
                {
                    
                    case 11: return state;
                    case 13: return roomId;
                    case 16: return roomStartCountdown;
                    case 20: return roomType;
                    case 32: return playerIdArr;
                    case 33: return playerNameArr;
                    case 34: return playerHeadPortraitArr;
                    case 40: return servPlayerId;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    
                    default: return 0;
                }
            }
            // Conversion errors are caught and logged and leave the field as it was: for example,
            // 70000 for index 13 makes Convert.ToUInt16 throw OverflowException, and roomId keeps
            // its old value. An unknown index changes nothing.
            set
            {
                try
                {
                    switch (fieldIndex)
                    {
                        case 11: state =Convert.ToByte(value); break;
                        case 13: roomId =Convert.ToUInt16(value); break;
                        case 16: roomStartCountdown =Convert.ToByte(value); break;
                        // Any Int32 is accepted and cast, including numbers that match no
                        // ERoomType member.
                        case 20: roomType =(ERoomType)Convert.ToInt32(value); break;
                        // Array values go through CArray.CopyNewArr<string> instead of a cast; any
                        // exception it raises is logged like the other conversion errors.
                        case 32: playerIdArr =CArray.CopyNewArr<string>(value); break;
                        case 33: playerNameArr =CArray.CopyNewArr<string>(value); break;
                        case 34: playerHeadPortraitArr =CArray.CopyNewArr<string>(value); break;
                        case 40: servPlayerId =Convert.ToString(value); break;
                        case 566: ee_connectType =Convert.ToByte(value); break;
                        // A null value gives a null field; an object of another type throws
                        // InvalidCastException, which is logged.
                        case 567: playerClient =(IPlayerClient)value; break;
                        case 568: udpAddress =(IPEndPoint)value; break;
                    }
                }
                catch (Exception err)
                {
                    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    // The field map is still empty if GetWeFieldDic has not run, in which case the
                    // log names the raw index instead of the field.
                    if(__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField field=__fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag,$"设置数据错误......field={field}.....value={value}",err, stackTrace);
                    }
                    else
                    {
                        CSUtils.CLog.Ex(_tag,$"设置数据错误......index={fieldIndex}.....value={value}",err, stackTrace);
                    }
                }
            }
        }
        /// <summary>
        /// Scalar indexes return the current value, but the three array indexes return a fresh
        /// string array of length len1 with every slot null, so a len1 of 3 gives three nulls. len2
        /// is not used, and a negative len1 throws OverflowException.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                
                case 11: return state;
                case 13: return roomId;
                case 16: return roomStartCountdown;
                case 20: return roomType;
                case 32: return new string[len1];
                case 33: return new string[len1];
                case 34: return new string[len1];
                case 40: return servPlayerId;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
                
                default: return 0;
            }
        }

    }// end
}
