/*
 * Defines a request and response message pair for entering a matched battle scene; both classes
 * derive from room-vote request and response bases and expose their fields to a generic message
 * framework by number and by name. In each class, GetWeFieldDic lazily builds static AField
 * descriptors shared by every instance, plus per-instance WeField wrappers, and registers both in
 * the index and name dictionaries. InitData, GetTableShowData and the indexer's error logging all
 * depend on that registration having run. Field values are read and written by numeric index
 * through the indexer and GetNewFieldObj, so every index must appear consistently in GetWeFieldDic
 * and in each switch.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.Collections.Generic;

using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio
{
    /// <summary>进入匹配场景Req</summary>
    [Serializable][ATitle4((byte)0,(byte)0,(byte)9,(byte)30,"进入匹配场景Req")]
    public class Req_640EnterBattleScene : II_RoomVoteReq<Req_640EnterBattleScene,Resp_640EnterBattleScene>
    {
        /// <summary>
        /// Source tag passed to CLog.Ex when the indexer setter fails to assign a value.
        /// </summary>
        private const string _tag="Req_640EnterBattleScene";
        /// <summary>
        /// The id bytes 0,0,9,30 must match both the ATitle4 attribute on the class and the values
        /// used in GetTitle4; the response uses 0,0,9,33 instead.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get((byte)0,(byte)0,(byte)9,(byte)30);
        public static readonly string m__TypeTag = "进入匹配场景Req";
        /// <summary>
        /// Instance overrides return the static values, so code holding only a base reference still
        /// gets this class's own id and tag.
        /// </summary>
        public override CInt4 m__typeId{ get{ return m__TypeId; } }
        public override string m__typeTag{ get{ return m__TypeTag; } }

        /// <summary>
        /// Returns a fresh instance of this exact type, so code holding only a WeProto can create
        /// another message of the same kind.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Req_640EnterBattleScene();
        }

        /// <summary>
        /// Clearing delegates to InitData, so a cleared message and a newly initialized one hold
        /// the same defaults.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        public  void InitData()
        {
            // The request's fields are not declared in this class, so they come from the base
            // type; here each one is reset to zero, empty string or null.
            e_voteId = 0;
            e_playerId = "";
            e_voteResult = 0;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            
            // Must run before the next lines because the a_* descriptors are only created inside
            // GetWeFieldDic; without it, the first InitData call would dereference null
            // descriptors.
            GetWeFieldDic();
            // __defaultValue is stored on the static descriptor and so is shared by all instances;
            // since the values above are constants, each call writes the same defaults again.
            a_e_voteId.__defaultValue = e_voteId;
            a_e_playerId.__defaultValue = e_playerId;
            a_e_voteResult.__defaultValue = e_voteResult;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// This message has no nested WeProto fields to register, so it returns the caller's
        /// dictionary unchanged, or a new empty one when null is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if(dic==null)
            {
                dic = new Dictionary<WeProto, int>();
            }

            return dic;
        }



        /// <summary>
        /// Static cache, so one ATitle4 serves all instances of the request.
        /// </summary>
        private static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }
            // Built on the first call, using whichever instance made that call; every later call
            // returns the same object.
            _title4 = new ATitle4(this, 0, 0, 9, 30, "进入匹配场景Req");
            return _title4;
        }







        /// <summary>
        /// Each field has a pair: an a_ descriptor shared by the class, and an o__ wrapper that
        /// binds that descriptor to one instance.
        /// </summary>
        private static AField a_e_voteId;
        private WeField o__e_voteId;

        private static AField a_e_playerId;
        private WeField o__e_playerId;

        private static AField a_e_voteResult;
        private WeField o__e_voteResult;

        private static AField a_ee_connectType;
        private WeField o__ee_connectType;

        private static AField a_playerClient;
        private WeField o__playerClient;

        private static AField a_udpAddress;
        private WeField o__udpAddress;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once the index dictionary holds entries, registration has already run for it, so
            // repeated calls return at once without rebuilding.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }

            // All six descriptors are created together, so checking only the first one is enough
            // to tell whether they exist.
            if (a_e_voteId == null)
            {
                // The first argument is the field index that the indexer and GetNewFieldObj switch
                // on: 20, 22 and 26 for the vote fields, 566 to 568 for the connection fields.
                a_e_voteId = new AField(20, "e_voteId", "投票Id", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_e_playerId = new AField(22, "e_playerId", "playerId", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String);
                a_e_voteResult = new AField(26, "e_voteResult", "投票结果", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                // Unlike the other fields, playerClient passes an extra EFieldWeType argument to
                // its descriptor.
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.WeEx_385);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object);
            }
            // The wrappers take this instance, so they are built per instance even when the static
            // descriptors already exist.
            if (o__e_voteId == null)
            {
                o__e_voteId = new WeField(this, a_e_voteId);
                o__e_playerId = new WeField(this, a_e_playerId);
                o__e_voteResult = new WeField(this, a_e_voteResult);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Both maps point at the same WeField objects, so a field looked up by index or by
            // name is the same wrapper.
            __fieldIndex_fieldDic[20] = o__e_voteId;
            __fieldIndex_fieldDic[22] = o__e_playerId;
            __fieldIndex_fieldDic[26] = o__e_voteResult;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            __fieldName_fieldDic["e_voteId"] = o__e_voteId;
            __fieldName_fieldDic["e_playerId"] = o__e_playerId;
            __fieldName_fieldDic["e_voteResult"] = o__e_voteResult;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;


            return __fieldIndex_fieldDic;
        }


        /// <summary>
        /// GetWeFieldDic runs first because the tableShow settings are attached to the static
        /// descriptors, which it creates; the null check on the first field guards all six, since
        /// they are set together.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            if (a_e_voteId.tableShow == null)
            {
                a_e_voteId.tableShow = new ATableShow(a_e_voteId, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_e_playerId.tableShow = new ATableShow(a_e_playerId, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_e_voteResult.tableShow = new ATableShow(a_e_voteResult, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Append, "0", "100", null, 0x00, "");
            }
        }

        /// <summary>
        /// Reads a field by index and returns it boxed; an unknown index such as 21 returns a boxed
        /// int 0, not null, which differs from a zero byte field only by its runtime type.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 20:
                        return e_voteId;
                    case 22:
                        return e_playerId;
                    case 26:
                        return e_voteResult;
                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                }
                return 0;
            }
            set
            {
                bool isSuccess = false;
                WeField weField;
                try
                {
                    // An index that matches no case is ignored without an exception or a log
                    // entry; values of other numeric types are converted, e.g. int 5 becomes byte
                    // 5.
                    switch (fieldIndex)
                    {
                        case 20:
                            // Convert.ToByte turns null into 0 but throws OverflowException for
                            // out-of-range input such as 300; the catch below logs it, and
                            // e_voteId keeps its old value.
                            e_voteId = Convert.ToByte(value);
                            break;
                        case 22:
                            // Convert.ToString turns a null object into an empty string, so
                            // e_playerId is never set to null through this path.
                            e_playerId = Convert.ToString(value);
                            break;
                        case 26:
                            e_voteResult = Convert.ToByte(value);
                            break;
                        case 566:
                            ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            // Direct casts accept null but throw InvalidCastException for any
                            // other type; that is caught and logged below.
                            playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            udpAddress = (IPEndPoint)value;
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The stack trace, captured with file and line information, is logged together
                    // with the exception, so the log shows where the failing assignment was made.
                    StackTrace st = new StackTrace(true);
                    // The index dictionary may still be empty if GetWeFieldDic never ran on this
                    // instance; in that case the raw index is logged instead of the field.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        weField = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={weField}.....value={value}", e, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", e, st);
                    }
                }
            }
        }

        /// <summary>
        /// For every known index this returns the field's current value, and len1 and len2 are not
        /// used; an unknown index again yields a boxed int 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 20:
                    return e_voteId;
                case 22:
                    return e_playerId;
                case 26:
                    return e_voteResult;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
            }
            return 0;
        }
    }


    /// <summary>进入匹配场景Resp</summary>
    [Serializable][ATitle4((byte)0,(byte)0,(byte)9,(byte)33,"进入匹配场景Resp")]
    public class Resp_640EnterBattleScene : II_RoomVoteResp<Req_640EnterBattleScene,Resp_640EnterBattleScene>
    {
        /// <summary>
        /// Log tag for failed assignments in the response's indexer setter.
        /// </summary>
        private const string _tag="Resp_640EnterBattleScene";
        /// <summary>
        /// The response id is 0,0,9,33 and must match the class attribute and GetTitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get((byte)0,(byte)0,(byte)9,(byte)33);
        public static readonly string m__TypeTag = "进入匹配场景Resp";
        public override CInt4 m__typeId{ get{ return m__TypeId; } }
        public override string m__typeTag{ get{ return m__TypeTag; } }

        /// <summary>
        /// Fresh response instance of this exact type for code that holds only a WeProto.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Resp_640EnterBattleScene();
        }

        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Adds the room fields declared below to the inherited vote fields; resetting them
        /// together keeps a cleared response consistent.
        /// </summary>
        public  void InitData()
        {
            e_voteId = 0;
            o_playerNumber = 0;
            // e_playerIds defaults to a new empty array while e_voteResults defaults to null; each
            // InitData call stores the new array as the shared default, replacing the previous
            // one.
            e_playerIds = new string[0];
            o_roomId = 0;
            o_serverPlayerIndex = 0;
            e_voteResults = null;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            
            // Must come before the default assignments for the same reason as in the request: the
            // a_* descriptors are created inside GetWeFieldDic.
            GetWeFieldDic();
            a_e_voteId.__defaultValue = e_voteId;
            a_o_playerNumber.__defaultValue = o_playerNumber;
            a_e_playerIds.__defaultValue = e_playerIds;
            a_o_roomId.__defaultValue = o_roomId;
            a_o_serverPlayerIndex.__defaultValue = o_serverPlayerIndex;
            a_e_voteResults.__defaultValue = e_voteResults;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// No nested WeProto fields exist here either, so the dictionary comes back unchanged, or
        /// new and empty when none is passed.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if(dic==null)
            {
                dic = new Dictionary<WeProto, int>();
            }

            return dic;
        }



        /// <summary>
        /// One ATitle4 per response class, built on first use by whichever instance calls first.
        /// </summary>
        private static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
            {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 9, 33, "进入匹配场景Resp");
            return _title4;
        }







		/// <summary>
		/// Only these three fields are declared in the response; their attribute numbers 23, 25 and
		/// 27 match the indexes used in GetWeFieldDic and in both switches.
		/// </summary>
		[AField(23, "", "", (byte)10)]
		public byte o_playerNumber;
		[AField(25, "", "", (byte)10)]
		public UInt16 o_roomId;
		[AField(27, "", "", (byte)10)]
		public byte o_serverPlayerIndex;
        /// <summary>
        /// Same pairing as in the request: a static descriptor per field plus a wrapper per
        /// instance.
        /// </summary>
        private static AField a_e_voteId;
        private WeField o__e_voteId;

        private static AField a_o_playerNumber;
        private WeField o__o_playerNumber;

        private static AField a_e_playerIds;
        private WeField o__e_playerIds;

        private static AField a_o_roomId;
        private WeField o__o_roomId;

        private static AField a_o_serverPlayerIndex;
        private WeField o__o_serverPlayerIndex;

        private static AField a_e_voteResults;
        private WeField o__e_voteResults;

        private static AField a_ee_connectType;
        private WeField o__ee_connectType;

        private static AField a_playerClient;
        private WeField o__playerClient;

        private static AField a_udpAddress;
        private WeField o__udpAddress;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Early return once registered, so the nine descriptors and wrappers are set up only
            // once per dictionary.
            if (__fieldIndex_fieldDic.Count > 0)
            {
                return __fieldIndex_fieldDic;
            }

            // Indexes 20, 23, 24, 25, 27 and 28 are used here; 22 and 26 from the request are
            // absent, because the response carries player ids and vote results as arrays.
            if (a_e_voteId == null)
            {
                a_e_voteId = new AField(20, "e_voteId", "投票Id", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_o_playerNumber = new AField(23, "o_playerNumber", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                // e_playerIds is described as a StringArray whose elements are strings;
                // e_voteResults below is described as BytesAsArray with byte elements.
                a_e_playerIds = new AField(24, "e_playerIds", "playerIds", "", typeof(string[]), EBaseType.StringArray, typeof(string), EBaseType.String, typeof(string), EBaseType.String);
                a_o_roomId = new AField(25, "o_roomId", "", "", typeof(UInt16), EBaseType.UInt16, typeof(UInt16), EBaseType.UInt16, typeof(UInt16), EBaseType.UInt16);
                a_o_serverPlayerIndex = new AField(27, "o_serverPlayerIndex", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_e_voteResults = new AField(28, "e_voteResults", "投票结果", "", typeof(byte[]), EBaseType.BytesAsArray, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient), EBaseType.Object, EFieldWeType.WeEx_385);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object);
            }
            if (o__e_voteId == null)
            {
                o__e_voteId = new WeField(this, a_e_voteId);
                o__o_playerNumber = new WeField(this, a_o_playerNumber);
                o__e_playerIds = new WeField(this, a_e_playerIds);
                o__o_roomId = new WeField(this, a_o_roomId);
                o__o_serverPlayerIndex = new WeField(this, a_o_serverPlayerIndex);
                o__e_voteResults = new WeField(this, a_e_voteResults);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Index and name maps share the same nine wrappers.
            __fieldIndex_fieldDic[20] = o__e_voteId;
            __fieldIndex_fieldDic[23] = o__o_playerNumber;
            __fieldIndex_fieldDic[24] = o__e_playerIds;
            __fieldIndex_fieldDic[25] = o__o_roomId;
            __fieldIndex_fieldDic[27] = o__o_serverPlayerIndex;
            __fieldIndex_fieldDic[28] = o__e_voteResults;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            __fieldName_fieldDic["e_voteId"] = o__e_voteId;
            __fieldName_fieldDic["o_playerNumber"] = o__o_playerNumber;
            __fieldName_fieldDic["e_playerIds"] = o__e_playerIds;
            __fieldName_fieldDic["o_roomId"] = o__o_roomId;
            __fieldName_fieldDic["o_serverPlayerIndex"] = o__o_serverPlayerIndex;
            __fieldName_fieldDic["e_voteResults"] = o__e_voteResults;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;


            return __fieldIndex_fieldDic;
        }


        /// <summary>
        /// Descriptors must exist before their tableShow is set; the guard on the first field
        /// covers all nine, since they are assigned together.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            if (a_e_voteId.tableShow == null)
            {
                a_e_voteId.tableShow = new ATableShow(a_e_voteId, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_o_playerNumber.tableShow = new ATableShow(a_o_playerNumber, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_e_playerIds.tableShow = new ATableShow(a_e_playerIds, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_o_serverPlayerIndex.tableShow = new ATableShow(a_o_serverPlayerIndex, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_e_voteResults.tableShow = new ATableShow(a_e_voteResults, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Append, "0", "100", null, 0x00, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Append, "0", "100", null, 0x00, "");
            }
        }

        /// <summary>
        /// Same read rule as the request: a boxed value for each known index, and a boxed int 0 for
        /// any other index.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 20:
                        return e_voteId;
                    case 23:
                        return o_playerNumber;
                    case 24:
                        return e_playerIds;
                    case 25:
                        return o_roomId;
                    case 27:
                        return o_serverPlayerIndex;
                    case 28:
                        return e_voteResults;
                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                }
                return 0;
            }
            set
            {
                bool isSuccess = false;
                WeField weField;
                try
                {
                    // An unmatched index changes nothing and logs nothing; conversion and cast
                    // failures fall into the catch below.
                    switch (fieldIndex)
                    {
                        case 20:
                            e_voteId = Convert.ToByte(value);
                            break;
                        case 23:
                            o_playerNumber = Convert.ToByte(value);
                            break;
                        case 24:
                            // The player ids go through CArray.CopyNewArr rather than a cast,
                            // while e_voteResults at index 28 stores the given byte[] reference
                            // directly.
                            e_playerIds = CArray.CopyNewArr<string>(value);
                            break;
                        case 25:
                            // Convert.ToUInt16 throws OverflowException for values such as 70000
                            // or -1; the exception is logged and o_roomId keeps its old value.
                            o_roomId = Convert.ToUInt16(value);
                            break;
                        case 27:
                            o_serverPlayerIndex = Convert.ToByte(value);
                            break;
                        case 28:
                            // A null value is accepted, but any other type, such as int[], throws
                            // InvalidCastException, which is caught and logged.
                            e_voteResults = (byte[])value;
                            break;
                        case 566:
                            ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            udpAddress = (IPEndPoint)value;
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The captured trace goes to CLog.Ex with the exception; if the index is not
                    // registered, the raw index is logged instead.
                    StackTrace st = new StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        weField = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, $"设置数据错误......field={weField}.....value={value}", e, st);
                    }
                    else
                    {
                        CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", e, st);
                    }
                }
            }
        }

        /// <summary>
        /// Only index 24 uses len1: it returns a new string array of that length, e.g. len1 = 3
        /// gives three null entries, and a negative len1 throws OverflowException. len2 is never
        /// used.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 20:
                    return e_voteId;
                case 23:
                    return o_playerNumber;
                case 24:
                    return new string[len1];
                case 25:
                    return o_roomId;
                case 27:
                    return o_serverPlayerIndex;
                case 28:
                    // Unlike index 24, this returns the current e_voteResults reference, which may
                    // be null, not a new array.
                    return e_voteResults;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
            }
            // Unknown indexes return a boxed int 0, the same as in the indexer getter.
            return 0;
        }
    }



}
