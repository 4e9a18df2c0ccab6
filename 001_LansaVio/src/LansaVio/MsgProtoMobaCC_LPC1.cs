/*
 * Holds three message classes that expose their data through numeric field indices, so generic
 * code can read, write, describe and create field values without knowing the concrete type. In
 * each class, GetWeFieldDic builds static AField descriptors once per class and per-instance
 * WeField wrappers, then registers each wrapper under both its index and its name. InitData resets
 * the values and then records them as descriptor defaults, which only works after GetWeFieldDic
 * has created the descriptors. The indexer, GetNewFieldObj and the dictionaries all switch on the
 * same index numbers, and indices 566, 567 and 568 appear with the same meaning in all three
 * classes.
 */
namespace LansaVio {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;
    using CSUtils;
    using CSUtils.WeProtoCore;

    /// <summary>
    /// Carries a ushort room id, an int elapsed time, three string arrays, a byte array and a
    /// position byte, plus the three fields at indices 566-568 that every class here shares; its
    /// type id is 0,0,9,2.
    /// </summary>
    [Serializable] // 进入房间回复
    [ATitle4(0, 0, 9, 2, "Send_505进入Moba房间Resp", null, null, null, 1, EFileType.无)]
    public class Resp_505EnterMobaRoom : IIProtocol {
        /// <summary>
        /// Used only as the log tag when the indexer setter catches a conversion error.
        /// </summary>
        const string _tag = "Resp_505EnterMobaRoom";
        /// <summary>
        /// Shared by all instances of this class; GetTitle4 fills it on the first call and returns
        /// it on every later one.
        /// </summary>
        static ATitle4 _title4;
        /// <summary>
        /// The instance property m__typeId returns this same object, so looking the id up by type
        /// or by instance gives identical results.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 2);
        public static readonly string m__TypeTag = "Send_505进入Moba房间Resp";

        /// <summary>
        /// Each a_ descriptor is static and shared by every instance, created once in
        /// GetWeFieldDic; the paired o__ field is the per-instance WeField that wraps it.
        /// </summary>
        static AField a_o_roomId;
        private WeField o__o_roomId;

        /// <summary>
        /// The index 21 here must match the key in GetWeFieldDic and the case labels in the indexer
        /// and GetNewFieldObj; changing one without the others breaks lookup by index.
        /// </summary>
        [AField(21, "roomId", "", 10)]
        public ushort o_roomId;

        static AField a_gameCurrTime;
        private WeField o__gameCurrTime;

        [AField(23, "已用时间", "", 10)]
        public int gameCurrTime;

        static AField a_playerIdArr;
        private WeField o__playerIdArr;

        [AField(26, "玩家IDArr", "", 10)]
        public string[] playerIdArr;

        static AField a_factionArr;
        private WeField o__factionArr;

        /// <summary>
        /// InitData resets this to null, while the three string arrays are reset to empty arrays,
        /// so readers of factionArr must handle null.
        /// </summary>
        [AField(27, "方阵类型", "", 10)]
        public byte[] factionArr;

        static AField a_playerNameArr;
        private WeField o__playerNameArr;

        [AField(29, "Names", "", 10)]
        public string[] playerNameArr;

        static AField a_headPortraitArr;
        private WeField o__headPortraitArr;

        [AField(32, "头像", "", 10)]
        public string[] headPortraitArr;

        static AField a_servPlayerPos;
        private WeField o__servPlayerPos;

        [AField(34, "Serv位置", "", 10)]
        public byte servPlayerPos;

        /// <summary>
        /// These three descriptors have no attributed field in this class; the indexer reads and
        /// writes ee_connectType, playerClient and udpAddress directly by name.
        /// </summary>
        static AField a_ee_connectType;
        private WeField o__ee_connectType;

        static AField a_playerClient;
        private WeField o__playerClient;

        static AField a_udpAddress;
        private WeField o__udpAddress;

        /// <summary>
        /// Returns the static id, so every instance of this class reports the same type id.
        /// </summary>
        public override CInt4 m__typeId {
            get {
                return m__TypeId;
            }
        }

        public override string m__typeTag {
            get {
                return m__TypeTag;
            }
        }

        /// <summary>
        /// Returns a fresh instance of this same concrete type, so code holding only a WeProto can
        /// create another of its kind.
        /// </summary>
        public override WeProto GetNewObj() {
            return new Resp_505EnterMobaRoom();
        }

        /// <summary>
        /// Clearing goes through InitData, so a cleared object holds exactly the values recorded as
        /// field defaults.
        /// </summary>
        protected override void ClearData0() {
            InitData();
        }

        /// <summary>
        /// Resets every value to zero, empty or null, then copies those values into the static
        /// descriptors as their defaults.
        /// </summary>
        public void InitData() {
            this.o_roomId = 0;
            this.gameCurrTime = 0;
            this.playerIdArr = new string[0];
            this.factionArr = null;
            this.playerNameArr = new string[0];
            this.headPortraitArr = new string[0];
            this.servPlayerPos = 0;
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;
            // Must run before the default assignments below: on a class whose descriptors have not
            // yet been built, a_o_roomId and the rest are null and the next line would throw
            // NullReferenceException.
            GetWeFieldDic();
            // Defaults come from the values just reset, so each is 0, an empty array or null;
            // because the descriptors are static, every instance writes the same values into the
            // same objects.
            Resp_505EnterMobaRoom.a_o_roomId.__defaultValue =  this.o_roomId;
            Resp_505EnterMobaRoom.a_gameCurrTime.__defaultValue =  this.gameCurrTime;
            Resp_505EnterMobaRoom.a_playerIdArr.__defaultValue =  this.playerIdArr;
            Resp_505EnterMobaRoom.a_factionArr.__defaultValue =  this.factionArr;
            Resp_505EnterMobaRoom.a_playerNameArr.__defaultValue =  this.playerNameArr;
            Resp_505EnterMobaRoom.a_headPortraitArr.__defaultValue =  this.headPortraitArr;
            Resp_505EnterMobaRoom.a_servPlayerPos.__defaultValue =  this.servPlayerPos;
            Resp_505EnterMobaRoom.a_ee_connectType.__defaultValue =  this.ee_connectType;
            Resp_505EnterMobaRoom.a_playerClient.__defaultValue =  this.playerClient;
            Resp_505EnterMobaRoom.a_udpAddress.__defaultValue =  this.udpAddress;
        }


        /// <summary>
        /// No nested WeProto objects are registered for this class, so it returns the passed
        /// dictionary unchanged, or a new empty one when none is given.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }


        /// <summary>
        /// The first call builds the title with the calling instance and caches it statically;
        /// later calls from any instance return that cached object.
        /// </summary>
        public override ATitle4 GetTitle4() {
            if (_title4 != null) {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 9, 2, "Send_505进入Moba房间Resp", null, null, "", 1, EFileType.无);
            return _title4;
        }

        /// <summary>
        /// Builds the index and name lookup tables for this instance and returns the index table.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            // Once the index table has entries it is returned as is, so registration happens at
            // most once per instance and later calls cost one count check.
            if (this.__fieldIndex_fieldDic.Count > 0) {
                return this.__fieldIndex_fieldDic;
            }
            // One null check guards all ten descriptors because they are always created together;
            // after the first instance of the class runs this block, later instances skip it.
            if (a_o_roomId == null) {
                a_o_roomId = new AField(21, "o_roomId", "roomId", "", typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16, EFieldWeType.非repeated成员, EMatType.No);
                a_gameCurrTime = new AField(23, "gameCurrTime", "已用时间", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.非repeated成员, EMatType.No);
                // For the string-array fields the whole type is recorded as string[] with a
                // repeated-string base type, and the element type is recorded separately as
                // string.
                a_playerIdArr = new AField(26, "playerIdArr", "玩家IDArr", "", typeof(string[]), EBaseType.reapteString, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.非repeated成员, EMatType.No);
                a_factionArr = new AField(27, "factionArr", "方阵类型", "", typeof(byte[]), EBaseType.repeatByte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.非repeated成员, EMatType.No);
                a_playerNameArr = new AField(29, "playerNameArr", "Names", "", typeof(string[]), EBaseType.reapteString, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.非repeated成员, EMatType.No);
                a_headPortraitArr = new AField(32, "headPortraitArr", "头像", "", typeof(string[]), EBaseType.reapteString, typeof(string), EBaseType.String, typeof(string), EBaseType.String, EFieldWeType.非repeated成员, EMatType.No);
                a_servPlayerPos = new AField(34, "servPlayerPos", "Serv位置", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.非repeated成员, EMatType.No);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.非repeated成员, EMatType.No);
                // playerClient is the only descriptor here flagged repeateObj; udpAddress is also
                // a protoObj but is flagged 非repeated成员.
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, EFieldWeType.repeateObj, EMatType.No);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, EFieldWeType.非repeated成员, EMatType.No);
            }
            // Wrappers are per instance and are bound to this object, created once per instance
            // when the first wrapper is still null.
            if (o__o_roomId == null) {
                this.o__o_roomId = new WeField(this, a_o_roomId);
                this.o__gameCurrTime = new WeField(this, a_gameCurrTime);
                this.o__playerIdArr = new WeField(this, a_playerIdArr);
                this.o__factionArr = new WeField(this, a_factionArr);
                this.o__playerNameArr = new WeField(this, a_playerNameArr);
                this.o__headPortraitArr = new WeField(this, a_headPortraitArr);
                this.o__servPlayerPos = new WeField(this, a_servPlayerPos);
                this.o__ee_connectType = new WeField(this, a_ee_connectType);
                this.o__playerClient = new WeField(this, a_playerClient);
                this.o__udpAddress = new WeField(this, a_udpAddress);
            }
            // The same WeField is stored under its index and under its name, so lookups by either
            // key return one shared object.
            this.__fieldIndex_fieldDic[21] = this.o__o_roomId;
            this.__fieldIndex_fieldDic[23] = this.o__gameCurrTime;
            this.__fieldIndex_fieldDic[26] = this.o__playerIdArr;
            this.__fieldIndex_fieldDic[27] = this.o__factionArr;
            this.__fieldIndex_fieldDic[29] = this.o__playerNameArr;
            this.__fieldIndex_fieldDic[32] = this.o__headPortraitArr;
            this.__fieldIndex_fieldDic[34] = this.o__servPlayerPos;
            this.__fieldIndex_fieldDic[566] = this.o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = this.o__playerClient;
            this.__fieldIndex_fieldDic[568] = this.o__udpAddress;
            this.__fieldName_fieldDic["o_roomId"] = this.o__o_roomId;
            this.__fieldName_fieldDic["gameCurrTime"] = this.o__gameCurrTime;
            this.__fieldName_fieldDic["playerIdArr"] = this.o__playerIdArr;
            this.__fieldName_fieldDic["factionArr"] = this.o__factionArr;
            this.__fieldName_fieldDic["playerNameArr"] = this.o__playerNameArr;
            this.__fieldName_fieldDic["headPortraitArr"] = this.o__headPortraitArr;
            this.__fieldName_fieldDic["servPlayerPos"] = this.o__servPlayerPos;
            this.__fieldName_fieldDic["ee_connectType"] = this.o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = this.o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = this.o__udpAddress;
            return this.__fieldIndex_fieldDic;
        }

        /// <summary>
        /// Ensures the descriptors exist, then gives each one an ATableShow entry; since tableShow
        /// lives on the static descriptor, this is set once per class.
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            // Checking only a_o_roomId works because all ten entries are assigned together in this
            // block.
            if (a_o_roomId.tableShow == null) {
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Data, "0", "100", null, 0, "");
                a_gameCurrTime.tableShow = new ATableShow(a_gameCurrTime, EFieldShowType.Data, "0", "100", null, 0, "");
                a_playerIdArr.tableShow = new ATableShow(a_playerIdArr, EFieldShowType.Data, "0", "100", null, 0, "");
                a_factionArr.tableShow = new ATableShow(a_factionArr, EFieldShowType.Data, "0", "100", null, 0, "");
                a_playerNameArr.tableShow = new ATableShow(a_playerNameArr, EFieldShowType.Data, "0", "100", null, 0, "");
                a_headPortraitArr.tableShow = new ATableShow(a_headPortraitArr, EFieldShowType.Data, "0", "100", null, 0, "");
                a_servPlayerPos.tableShow = new ATableShow(a_servPlayerPos, EFieldShowType.Data, "0", "100", null, 0, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Data, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Data, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Data, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Getter maps an index to the current value, boxing value types.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 21: return o_roomId;
                    case 23: return gameCurrTime;
                    case 26: return playerIdArr;
                    case 27: return factionArr;
                    case 29: return playerNameArr;
                    case 32: return headPortraitArr;
                    case 34: return servPlayerPos;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    default: {
                        // An unknown index returns boxed int 0 rather than null, so this[99] and
                        // this[21] on a freshly reset object both yield 0 and cannot be told apart
                        // by value.
                        return 0;
                    }
                }
            }
            // Writes by index, converting the value to the field's type; an index with no case
            // leaves the object unchanged and raises nothing.
            set {
                try {
                    switch (fieldIndex) {
                        // Convert.ToUInt16 throws for values outside 0..65535, e.g. this[21] =
                        // 70000 raises OverflowException; the catch below logs it and o_roomId
                        // keeps its old value.
                        case 21: this.o_roomId = Convert.ToUInt16(value);
                            break;
                        case 23: this.gameCurrTime = Convert.ToInt32(value);
                            break;
                        // Goes through CArray.CopyNewArr instead of a cast; factionArr and the
                        // object fields below are assigned by plain cast.
                        case 26: this.playerIdArr = CArray.CopyNewArr<string>(value);
                            break;
                        // A value that is not a byte[] throws InvalidCastException, which is
                        // caught and logged; null passes the cast and stores null.
                        case 27: this.factionArr = ((byte[]) (value));
                            break;
                        case 29: this.playerNameArr = CArray.CopyNewArr<string>(value);
                            break;
                        case 32: this.headPortraitArr = CArray.CopyNewArr<string>(value);
                            break;
                        case 34: this.servPlayerPos = Convert.ToByte(value);
                            break;
                        case 566: this.ee_connectType = Convert.ToByte(value);
                            break;
                        case 567: this.playerClient = ((IPlayerClient) (value));
                            break;
                        case 568: this.udpAddress = ((IPEndPoint) (value));
                            break;
                    }
                } catch (Exception ex) {
                    // The stack trace is taken inside the handler with file information enabled,
                    // so the log shows where the failing set was called from.
                    StackTrace st = new StackTrace(true);
                    // The table may still be empty if GetWeFieldDic has not run on this instance,
                    // in which case the message falls back to the raw index instead of the
                    // WeField.
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField f = this.__fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st, null);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st, null);
                    }
                }
            }
        }


        /// <summary>
        /// Used to obtain a container or value for a field by index: the three string-array fields
        /// get a new array sized len1, and every other index gets its current value.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 21: return o_roomId;
                case 23: return gameCurrTime;
                // With len1 = 3 this returns a string[3] whose slots are all null; with the
                // default len1 = 0 it returns an empty array.
                case 26: return new string[len1];
                // Unlike the string arrays, this returns the current factionArr, which may be
                // null, and does not use len1.
                case 27: return factionArr;
                case 29: return new string[len1];
                case 32: return new string[len1];
                case 34: return servPlayerPos;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
                default: {
                    // As in the indexer getter, an unknown index yields boxed int 0.
                    return 0;
                }
            }
        }
    }
/// <summary>
/// Carries only the three shared fields at indices 566-568; its type id is 0,0,9,3, distinct from
/// both reply classes.
/// </summary>
[Serializable] // 请求创建组队房间
    [ATitle4(0, 0, 9, 3, "Send_508请求创建组队房间Req", null, null, null, 1, EFileType.无)]
    public class Req_508请求创建组队房间 : IIProtocol {
        /// <summary>
        /// Log tag used by the indexer setter when a conversion or cast fails.
        /// </summary>
        const string _tag = "Req_508请求创建组队房间";
        /// <summary>
        /// Static per class, so this class caches a title separate from the other two.
        /// </summary>
        static ATitle4 _title4;
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 3);
        public static readonly string m__TypeTag = "Send_508请求创建组队房间Req";

        static AField a_ee_connectType;
        private WeField o__ee_connectType;

        static AField a_playerClient;
        private WeField o__playerClient;
        static AField a_udpAddress;
        private WeField o__udpAddress;

        public override CInt4 m__typeId {
            get {
                return m__TypeId;
            }
        }

        public override string m__typeTag {
            get {
                return m__TypeTag;
            }
        }

        /// <summary>
        /// Returns a new blank instance of this type for code that holds only a WeProto.
        /// </summary>
        public override WeProto GetNewObj() {
            return new Req_508请求创建组队房间();
        }

        protected override void ClearData0() {
            InitData();
        }

        /// <summary>
        /// Same order as in the other classes: reset the values, build the descriptors, then record
        /// the reset values as defaults.
        /// </summary>
        public void InitData() {
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;
            // Creates the static descriptors on first use; without this call the default
            // assignments below would dereference null.
            GetWeFieldDic();
            Req_508请求创建组队房间.a_ee_connectType.__defaultValue = this.ee_connectType;

            Req_508请求创建组队房间.a_playerClient.__defaultValue = this.playerClient;

            Req_508请求创建组队房间.a_udpAddress.__defaultValue = this.udpAddress;
        }


        /// <summary>
        /// Registers no nested objects and returns the given or a new empty dictionary.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }


        /// <summary>
        /// First caller's instance is captured in the cached title; later calls return the cached
        /// object.
        /// </summary>
        public override ATitle4 GetTitle4() {
            if (_title4 != null) {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 9, 3, "Send_508请求创建组队房间Req", null, null, "", 1, EFileType.无);
            return _title4;
        }

        /// <summary>
        /// Same two-stage build as in the other classes, here with three entries under indices 566,
        /// 567 and 568.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            if (this.__fieldIndex_fieldDic.Count > 0) {
                return this.__fieldIndex_fieldDic;
            }
            // The three descriptors are created together, so checking one of them covers all.
            if (a_ee_connectType == null) {
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.非repeated成员, EMatType.No);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, EFieldWeType.repeateObj, EMatType.No);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, EFieldWeType.非repeated成员, EMatType.No);
            }
            if (o__ee_connectType == null) {
                this.o__ee_connectType = new WeField(this, a_ee_connectType);
                this.o__playerClient = new WeField(this, a_playerClient);
                this.o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Each wrapper is stored under its index and its name, so both tables share the same
            // objects.
            this.__fieldIndex_fieldDic[566] = this.o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = this.o__playerClient;
            this.__fieldIndex_fieldDic[568] = this.o__udpAddress;
            this.__fieldName_fieldDic["ee_connectType"] = this.o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = this.o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = this.o__udpAddress;
            return this.__fieldIndex_fieldDic;
        }

        /// <summary>
        /// Attaches table-display entries to the static descriptors once per class, after making
        /// sure they exist.
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            if (a_ee_connectType.tableShow == null) {
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Data, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Data, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Data, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Only 566, 567 and 568 are mapped; any other index reads as boxed int 0.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    default: {
                        return 0;
                    }
                }
            }
            // Indices other than 566-568 are ignored on write.
            set {
                try {
                    switch (fieldIndex) {
                        // Convert.ToByte throws OverflowException for values above 255 or below 0,
                        // e.g. 300; the catch logs it and ee_connectType is left as it was.
                        case 566: this.ee_connectType = Convert.ToByte(value);
                            break;
                        // The casts throw InvalidCastException for a value of the wrong type,
                        // which is caught and logged; null is stored without error.
                        case 567: this.playerClient = ((IPlayerClient) (value));
                            break;
                        case 568: this.udpAddress = ((IPEndPoint) (value));
                            break;
                    }
                } catch (Exception ex) {
                    // Captures the current stack with file information for the log entry.
                    StackTrace st = new StackTrace(true);
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField f = this.__fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st, null);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st, null);
                    }
                }
            }
        }


        /// <summary>
        /// No array fields exist here, so each index returns its current value and len1 and len2
        /// play no part.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
                default: {
                    return 0;
                }
            }
        }
    }
/// <summary>
/// Carries a ushort room id at index 20, plus the shared fields 566-568; its type id is 0,0,9,10.
/// </summary>
[Serializable] // 创建组队房间回复
    [ATitle4(0, 0, 9, 10, "Send_508请求创建组队房间Resp", null, null, null, 1, EFileType.无)]
    public class Resp_508请求创建组队房间 : IIProtocol {
        /// <summary>
        /// Log tag for the indexer setter's error messages.
        /// </summary>
        const string _tag = "Resp_508请求创建组队房间";
        static ATitle4 _title4;
        /// <summary>
        /// Returned by m__typeId so every instance of this class reports 0,0,9,10.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 10);
        public static readonly string m__TypeTag = "Send_508请求创建组队房间Resp";

        static AField a_o_roomId;
        private WeField o__o_roomId;

        /// <summary>
        /// Index 20 belongs to this class only; the room id in the 505 reply uses 21, so the same
        /// field name maps to different indices in the two replies.
        /// </summary>
        [AField(20, "", "", 10)]
        public ushort o_roomId;

        static AField a_ee_connectType;
        private WeField o__ee_connectType;

        static AField a_playerClient;
        private WeField o__playerClient;

        static AField a_udpAddress;
        private WeField o__udpAddress;

        public override CInt4 m__typeId {
            get {
                return m__TypeId;
            }
        }

        public override string m__typeTag {
            get {
                return m__TypeTag;
            }
        }

        /// <summary>
        /// Creates a new blank instance of this type.
        /// </summary>
        public override WeProto GetNewObj() {
            return new Resp_508请求创建组队房间();
        }

        /// <summary>
        /// Clearing delegates to InitData, so a cleared object holds the recorded defaults.
        /// </summary>
        protected override void ClearData0() {
            InitData();
        }

        /// <summary>
        /// Resets the four values, then records them as the static descriptors' defaults.
        /// </summary>
        public void InitData() {
            this.o_roomId = 0;
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;
            // Must come before the assignments below, since it is what creates the static
            // descriptors.
            GetWeFieldDic();
            Resp_508请求创建组队房间.a_o_roomId.__defaultValue = this.o_roomId;
            Resp_508请求创建组队房间.a_ee_connectType.__defaultValue = this.ee_connectType;

            Resp_508请求创建组队房间.a_playerClient.__defaultValue = this.playerClient;

            Resp_508请求创建组队房间.a_udpAddress.__defaultValue = this.udpAddress;
        }


        /// <summary>
        /// No nested objects are registered; returns the given or a new empty dictionary.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }


        /// <summary>
        /// The title is built from the first calling instance and cached for all later calls.
        /// </summary>
        public override ATitle4 GetTitle4() {
            if (_title4 != null) {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 9, 10, "Send_508请求创建组队房间Resp", null, null, "", 1, EFileType.无);
            return _title4;
        }

        /// <summary>
        /// Returns early once populated; otherwise creates the descriptors and wrappers and fills
        /// both tables.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            if (this.__fieldIndex_fieldDic.Count > 0) {
                return this.__fieldIndex_fieldDic;
            }
            // One null check covers all four descriptors because they are created together.
            if (a_o_roomId == null) {
                a_o_roomId = new AField(20, "o_roomId", "", "", typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16, EFieldWeType.非repeated成员, EMatType.No);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.非repeated成员, EMatType.No);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, typeof(IPlayerClient), EBaseType.protoObj, EFieldWeType.repeateObj, EMatType.No);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, typeof(IPEndPoint), EBaseType.protoObj, EFieldWeType.非repeated成员, EMatType.No);
            }
            // Per-instance wrappers are created once, the first time this instance builds its
            // tables.
            if (o__o_roomId == null) {
                this.o__o_roomId = new WeField(this, a_o_roomId);
                this.o__ee_connectType = new WeField(this, a_ee_connectType);
                this.o__playerClient = new WeField(this, a_playerClient);
                this.o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Keys here must stay in step with the indexer and GetNewFieldObj case labels.
            this.__fieldIndex_fieldDic[20] = this.o__o_roomId;
            this.__fieldIndex_fieldDic[566] = this.o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = this.o__playerClient;
            this.__fieldIndex_fieldDic[568] = this.o__udpAddress;
            this.__fieldName_fieldDic["o_roomId"] = this.o__o_roomId;
            this.__fieldName_fieldDic["ee_connectType"] = this.o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = this.o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = this.o__udpAddress;
            return this.__fieldIndex_fieldDic;
        }

        /// <summary>
        /// Sets each descriptor's ATableShow once per class, after GetWeFieldDic guarantees they
        /// exist.
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            if (a_o_roomId.tableShow == null) {
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Data, "0", "100", null, 0, "");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Data, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Data, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Data, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Unknown indices read as boxed int 0, the same as a reset o_roomId at index 20.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 20: return o_roomId;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    default: {
                        return 0;
                    }
                }
            }
            // Writes by index with conversion; a failure is logged and the field keeps its old
            // value.
            set {
                try {
                    switch (fieldIndex) {
                        // Convert.ToUInt16(-1) throws OverflowException, which the catch below
                        // logs along with the value.
                        case 20: this.o_roomId = Convert.ToUInt16(value);
                            break;
                        case 566: this.ee_connectType = Convert.ToByte(value);
                            break;
                        case 567: this.playerClient = ((IPlayerClient) (value));
                            break;
                        case 568: this.udpAddress = ((IPEndPoint) (value));
                            break;
                    }
                } catch (Exception ex) {
                    // Captures the caller's stack with file information for the log.
                    StackTrace st = new StackTrace(true);
                    // Logs the WeField if this instance's table is filled, otherwise the raw
                    // index.
                    if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField f = this.__fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", f, value), ex, st, null);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st, null);
                    }
                }
            }
        }


        /// <summary>
        /// Every index returns its current value; this class has no array fields, so len1 and len2
        /// play no part.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 20: return o_roomId;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
                default: {
                    // An unknown index yields boxed int 0, matching the indexer getter.
                    return 0;
                }
            }
        }
    }
}
