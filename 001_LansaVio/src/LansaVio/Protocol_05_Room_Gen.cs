/*
 * Two generated message classes, each implementing the WeProto field-reflection contract by hand.
 * Fields are described by static AField descriptors that all instances share and are wrapped by
 * per-instance WeField objects. The indexer, GetNewFieldObj and both field dictionaries all use
 * the same integer field indices. Besides each class's own fields, indices 566 to 568 expose the
 * connection code, player client and UDP address inherited from IIProtocol. Each class's static
 * m__TypeId supplies the key used for IIProtocol registration and ProtoParse routing. The two
 * classes follow one pattern and differ only in fields, indices and type id.
 */
namespace LansaVio {
    using CSUtils;
    using CSUtils.WeProtoCore;
    using System;
    using System.Net;
    using System.Collections.Generic;

    /// <summary>
    /// Carries a room id, a player name, a head-portrait byte and a server player id. Its type id
    /// (0, 0, 9, 131) is repeated in the attribute, in GetTitle4 and in m__TypeId.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 131, "Resp_512邀请好友加入队伍")]
    public class Resp_512邀请好友加入队伍 : IIProtocol {
        const string _tag = "Resp_512邀请好友加入队伍";
        /// <summary>
        /// Because _title4 is static, the title built on the first GetTitle4 call is shared by
        /// every instance and keeps a reference to the instance that first asked for it.
        /// </summary>
        static ATitle4 _title4;

        [AField(20, "", "", 10)]
        public ushort o_roomId = 0;
        /// <summary>
        /// Every field follows the same pattern: the public value, a static AField descriptor
        /// shared by all instances, and a per-instance WeField wrapper created in GetWeFieldDic.
        /// </summary>
        static AField a_o_roomId;
        WeField o__o_roomId;

        [AField(24, "", "", 10)]
        public string o_playerName = "";
        static AField a_o_playerName;
        WeField o__o_playerName;

        [AField(26, "", "", 10)]
        public byte o_playerHeadPortrait = 0;
        static AField a_o_playerHeadPortrait;
        WeField o__o_playerHeadPortrait;

        [AField(28, "", "", 10)]
        public int o_serverPlayerId = 0;
        static AField a_o_serverPlayerId;
        WeField o__o_serverPlayerId;

        /// <summary>
        /// The three inherited IIProtocol members get their own static descriptors here, so this
        /// class can expose them through its own field maps and indexer.
        /// </summary>
        static AField a_ee_connectType;
        WeField o__ee_connectType;

        static AField a_playerClient;
        WeField o__playerClient;

        static AField a_udpAddress;
        WeField o__udpAddress;

        /// <summary>
        /// The instance accessors return the static type key; the IIProtocol registries read its c
        /// and d members from here.
        /// </summary>
        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj() {
            return new Resp_512邀请好友加入队伍();
        }

        /// <summary>
        /// Clearing resets every field through InitData, so a cleared object holds the same values
        /// as a freshly constructed one.
        /// </summary>
        protected override void ClearData0() {
            InitData();
        }

        public void InitData() {
            o_roomId = 0;
            o_playerName = "";
            o_playerHeadPortrait = 0;
            o_serverPlayerId = 0;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;

            // GetWeFieldDic must run before the next lines so the static descriptors exist. The
            // just-reset values are then recorded as each descriptor's default, which rewrites the
            // shared descriptors with the same values on every call.
            GetWeFieldDic();
            a_o_roomId.__defaultValue = o_roomId;
            a_o_playerName.__defaultValue = o_playerName;
            a_o_playerHeadPortrait.__defaultValue = o_playerHeadPortrait;
            a_o_serverPlayerId.__defaultValue = o_serverPlayerId;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// This class has no nested WeProto members, so the given dictionary, or a new empty one,
        /// is returned unchanged.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) { dic = new Dictionary<WeProto, int>(); }
            return dic;
        }

        public override ATitle4 GetTitle4() {
            if (_title4 != null) { return _title4; }
            _title4 = new ATitle4(this, 0, 0, 9, 131, _tag, null, null, "");
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic() {
            // Returns early once the index map is filled, so the descriptors, wrappers and both
            // maps are built only once per instance; the check looks only at the index map.
            if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }

            // The static descriptors are created on the first call across all instances, tested
            // through a_o_roomId alone. Each field is given the same type and base-type pair three
            // times.
            if (a_o_roomId == null) {
                a_o_roomId = new AField(20, "o_roomId", "", "", typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16, typeof(ushort), EBaseType.UInt16);
                a_o_playerName = new AField(24, "o_playerName", "", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String);
                a_o_playerHeadPortrait = new AField(26, "o_playerHeadPortrait", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_o_serverPlayerId = new AField(28, "o_serverPlayerId", "", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                // playerClient is the only descriptor built with EFieldWeType.Onlysave, matching
                // the attribute on IIProtocol.playerClient.
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient),  EBaseType.Object, typeof(IPlayerClient),  EBaseType.Object, EFieldWeType.Onlysave);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object);
            } if (o__o_roomId == null) {
                o__o_roomId = new WeField(this, a_o_roomId);
                o__o_playerName = new WeField(this, a_o_playerName);
                o__o_playerHeadPortrait = new WeField(this, a_o_playerHeadPortrait);
                o__o_serverPlayerId = new WeField(this, a_o_serverPlayerId);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // The index keys match the AField indices and the indexer cases, and the name keys
            // match the member names, so a lookup by index or by name reaches the same WeField.
            __fieldIndex_fieldDic[(int)20] = o__o_roomId;
            __fieldIndex_fieldDic[(int)24] = o__o_playerName;
            __fieldIndex_fieldDic[(int)26] = o__o_playerHeadPortrait;
            __fieldIndex_fieldDic[(int)28] = o__o_serverPlayerId;
            __fieldIndex_fieldDic[(int)566] = o__ee_connectType;
            __fieldIndex_fieldDic[(int)567] = o__playerClient;
            __fieldIndex_fieldDic[(int)568] = o__udpAddress;

            __fieldName_fieldDic["o_roomId"] = o__o_roomId;
            __fieldName_fieldDic["o_playerName"] = o__o_playerName;
            __fieldName_fieldDic["o_playerHeadPortrait"] = o__o_playerHeadPortrait;
            __fieldName_fieldDic["o_serverPlayerId"] = o__o_serverPlayerId;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData() {
            GetWeFieldDic();
            // Display settings are attached to the static descriptors only once, on the first call
            // from any instance. Every field gets the same Normal style and the same two string
            // arguments.
            if (a_o_roomId.tableShow == null) {
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Normal, "0", "100");
                a_o_playerName.tableShow = new ATableShow(a_o_playerName, EFieldShowType.Normal, "0", "100");
                a_o_playerHeadPortrait.tableShow = new ATableShow(a_o_playerHeadPortrait, EFieldShowType.Normal, "0", "100");
                a_o_serverPlayerId.tableShow = new ATableShow(a_o_serverPlayerId, EFieldShowType.Normal, "0", "100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Normal, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Normal, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Normal, "0", "100");
            }
        }

        /// <summary>
        /// Reads a field by index. An unknown index returns a boxed int 0 instead of throwing; for
        /// example, this[99] gives 0.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 20:
                        return o_roomId;
                    case 24:
                        return o_playerName;
                    case 26:
                        return o_playerHeadPortrait;
                    case 28:
                        return o_serverPlayerId;
                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                }
                return 0;
            }
            set {
                // The numeric and string cases go through Convert. A long 70000 for index 20 is
                // outside the ushort range, so it throws OverflowException, which is caught and
                // logged and leaves o_roomId unchanged. A null for index 24 becomes an empty
                // string. The object cases use plain casts, so a value of the wrong type throws
                // InvalidCastException, which is also caught. An unknown index is ignored.
                try {
                    switch (fieldIndex) {
                        case 20:
                            o_roomId = Convert.ToUInt16(value);
                            break;
                        case 24:
                            o_playerName = Convert.ToString(value);
                            break;
                        case 26:
                            o_playerHeadPortrait = Convert.ToByte(value);
                            break;
                        case 28:
                            o_serverPlayerId = Convert.ToInt32(value);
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
                } catch (Exception ex) {
                    // The stack trace is captured inside the catch. It is logged with the WeField
                    // wrapper if the index map already holds one, which is only after
                    // GetWeFieldDic has run, and otherwise with the raw index.
                    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField weField = __fieldIndex_fieldDic[fieldIndex];
                            CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", weField, value), ex, stackTrace);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// For this class it returns the current value at each index, the same as the getter, and 0
        /// for an unknown index.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 20:
                    return o_roomId;
                case 24:
                    return o_playerName;
                case 26:
                    return o_playerHeadPortrait;
                case 28:
                    return o_serverPlayerId;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
            }
            return 0;
        }

        /// <summary>
        /// The static type key (0, 0, 9, 131); RegisterReceivMsgEvent and ReceivedProtocol read it
        /// through m__typeId to register and route this message.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 131);
        public static readonly string m__TypeTag = "Resp_512邀请好友加入队伍";
    }

    /// <summary>
    /// Carries a room id, a player id and a text message. It follows the same pattern as
    /// Resp_512邀请好友加入队伍, but with field indices 21, 23 and 25 and type id (0, 0, 9, 172). Here
    /// o_roomId is an int, whereas in the other class it is a ushort.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 172, "Send_514收到队伍消息")]
    public class Send_514收到队伍消息 : IIProtocol {
        const string _tag = "Send_514收到队伍消息";
        /// <summary>
        /// This class has its own static title and descriptors, separate from Resp_512邀请好友加入队伍's,
        /// because static fields belong to each class.
        /// </summary>
        static ATitle4 _title4;

        [AField(21, "", "", 10)]
        public int o_roomId = 0;
        static AField a_o_roomId;
        WeField o__o_roomId;

        [AField(23, "", "", 10)]
        public int o_playerId = 0;
        static AField a_o_playerId;
        WeField o__o_playerId;

        [AField(25, "", "", 10)]
        public string o_msg = "";
        static AField a_o_msg;
        WeField o__o_msg;

        static AField a_ee_connectType;
        WeField o__ee_connectType;

        static AField a_playerClient;
        WeField o__playerClient;

        static AField a_udpAddress;
        WeField o__udpAddress;

        public override CInt4 m__typeId { get { return m__TypeId; } }
        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj() {
            return new Send_514收到队伍消息();
        }

        protected override void ClearData0() {
            InitData();
        }

        /// <summary>
        /// Resets all six fields, including the three inherited connection fields, to the same
        /// values as the field initializers.
        /// </summary>
        public void InitData() {
            o_roomId = 0;
            o_playerId = 0;
            o_msg = "";
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;

            GetWeFieldDic();
            a_o_roomId.__defaultValue = o_roomId;
            a_o_playerId.__defaultValue = o_playerId;
            a_o_msg.__defaultValue = o_msg;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) { dic = new Dictionary<WeProto, int>(); }
            return dic;
        }

        public override ATitle4 GetTitle4() {
            if (_title4 != null) { return _title4; }
            _title4 = new ATitle4(this, 0, 0, 9, 172, _tag, null, null, "");
            return _title4;
        }

        public override Dictionary<int, WeField> GetWeFieldDic() {
            // As in the other class, the map is built once per instance. The static descriptors
            // below are created once for this class, with a_o_roomId as the only test.
            if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }

            if (a_o_roomId == null) {
                a_o_roomId = new AField(21, "o_roomId", "", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32);
                a_o_playerId = new AField(23, "o_playerId", "", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32);
                a_o_msg = new AField(25, "o_msg", "", "", typeof(string), EBaseType.String, typeof(string), EBaseType.String, typeof(string), EBaseType.String);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object, typeof(IPlayerClient),  EBaseType.Object, typeof(IPlayerClient),  EBaseType.Object, EFieldWeType.Onlysave);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object, typeof(IPEndPoint), EBaseType.Object);
            } if (o__o_roomId == null) {
                o__o_roomId = new WeField(this, a_o_roomId);
                o__o_playerId = new WeField(this, a_o_playerId);
                o__o_msg = new WeField(this, a_o_msg);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // Indices 21, 23 and 25 are specific to this class; 566 to 568 repeat the indices
            // declared on IIProtocol's members.
            __fieldIndex_fieldDic[(int)21] = o__o_roomId;
            __fieldIndex_fieldDic[(int)23] = o__o_playerId;
            __fieldIndex_fieldDic[(int)25] = o__o_msg;
            __fieldIndex_fieldDic[(int)566] = o__ee_connectType;
            __fieldIndex_fieldDic[(int)567] = o__playerClient;
            __fieldIndex_fieldDic[(int)568] = o__udpAddress;

            __fieldName_fieldDic["o_roomId"] = o__o_roomId;
            __fieldName_fieldDic["o_playerId"] = o__o_playerId;
            __fieldName_fieldDic["o_msg"] = o__o_msg;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        public override void GetTableShowData() {
            GetWeFieldDic();
            if (a_o_roomId.tableShow == null) {
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Normal, "0", "100");
                a_o_playerId.tableShow = new ATableShow(a_o_playerId, EFieldShowType.Normal, "0", "100");
                a_o_msg.tableShow = new ATableShow(a_o_msg, EFieldShowType.Normal, "0", "100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Normal, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Normal, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Normal, "0", "100");
            }
        }

        /// <summary>
        /// Follows the same read rules as the other class: an unknown index gives a boxed 0.
        /// </summary>
        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 21:
                        return o_roomId;
                    case 23:
                        return o_playerId;
                    case 25:
                        return o_msg;
                    case 566:
                        return ee_connectType;
                    case 567:
                        return playerClient;
                    case 568:
                        return udpAddress;
                }
                return 0;
            }
            set {
                // Convert.ToInt32 turns the string "12" for index 21 into 12. The string "abc"
                // throws FormatException, which is caught and logged and leaves o_roomId as it
                // was.
                try {
                    switch (fieldIndex) {
                        case 21:
                            o_roomId = Convert.ToInt32(value);
                            break;
                        case 23:
                            o_playerId = Convert.ToInt32(value);
                            break;
                        case 25:
                            o_msg = Convert.ToString(value);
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
                } catch (Exception ex) {
                    // The log message names the WeField wrapper when the map holds this index, and
                    // otherwise names the raw index.
                    System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField weField = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", weField, value), ex, stackTrace);
                    } else {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, stackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current value at each index, as the getter does, and 0 for an unknown index.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 21:
                    return o_roomId;
                case 23:
                    return o_playerId;
                case 25:
                    return o_msg;
                case 566:
                    return ee_connectType;
                case 567:
                    return playerClient;
                case 568:
                    return udpAddress;
            }
            return 0;
        }

        /// <summary>
        /// The static type key (0, 0, 9, 172) used to register and route this message; it must
        /// differ from the other class's key, or one registration replaces the other in the
        /// IIProtocol registries.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 172);
        public static readonly string m__TypeTag = "Send_514收到队伍消息";
    }

}
