/*
 * Defines two message classes for the LansaVio protocol layer. Each carries its own payload fields
 * and three shared connection fields numbered 566 to 568. Each class exposes its fields to the
 * generic WeProto machinery in two ways: through static AField descriptors shared by every
 * instance of the class, and through per-instance WeField wrappers. GetWeFieldDic builds both sets
 * lazily and registers each wrapper under its numeric index and its field name. InitData and
 * GetTableShowData call GetWeFieldDic first, so the descriptors exist before they are used. The
 * int indexer and GetNewFieldObj map those same numbers back to the fields.
 */
using System;
using System.Collections.Generic;

using CSUtils;
using CSUtils.WeProtoCore;
using System.Net;

namespace LansaVio {
    /// <summary>
    /// 玩家在房间等待界面的头像采用什么模型展示，
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 105, "Send_631玩家确定选择", null, null, null, 1, EFileType.ConstMsg)]
    public class Dto_631玩家确定选择 : IIProtocol {

        /// <summary>
        /// Tag passed to CLog.Ex when the indexer setter fails, so log lines can be traced back to
        /// this message class.
        /// </summary>
        const string _tag = "Dto_631玩家确定选择";

        public override CInt4 m__typeId => m__TypeId;

        /// <summary>
        /// Four-part id that must match the ATitle4 attribute and GetTitle4. If these three
        /// disagree, the class is registered under one id and described under another.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 105);

        public override string m__typeTag => m__TypeTag;

        public static readonly string m__TypeTag = "Send_631玩家确定选择";


        /// <summary>
        /// Returns an empty instance of the same class, for callers that need a new message of this
        /// type.
        /// </summary>
        public override WeProto GetNewObj() {
            return new Dto_631玩家确定选择();
        }


        /// <summary>
        /// Clearing goes through InitData, so a cleared message has the same field values as a
        /// freshly reset one.
        /// </summary>
        protected override void ClearData0() {
            InitData();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData() {
            o_playerId = "";
            o_selectType = (byte)0;
            // Index resets to 1, not 0, matching its field initializer. Every other payload field
            // starts at its zero or empty value.
            o_selectIndex = (byte)1;
            o_asetsPathId = CInt4.zero;

            ee_connectType = (byte)0;
            playerClient = null;
            udpAddress = null;
            // Must run before the __defaultValue writes below. On a class's first InitData the
            // static a_ descriptors are still null, and they are only built inside GetWeFieldDic.
            GetWeFieldDic();
            // The descriptors are static, so these writes store one default set shared by every
            // instance. Each InitData writes the same reset values again.
            a_o_playerId.__defaultValue = o_playerId;
            a_o_selectType.__defaultValue = o_selectType;
            a_o_selectIndex.__defaultValue = o_selectIndex;
            a_o_asetsPathId.__defaultValue = o_asetsPathId;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }
        /// <summary>
        /// 获取所有子协议
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            // This message has no nested protocol objects. The given dictionary is returned
            // unchanged, or a new empty one if none was passed.
            if (dic == null) dic = new Dictionary<WeProto, int>();
            return dic;
        }
        /// <summary>
        /// 属性
        /// </summary>
        static ATitle4 _title4 = null;
        public override ATitle4 GetTitle4() {
            // Cached once per class in a static field. The first instance to call this is the one
            // passed to the ATitle4 constructor, and later calls reuse that result.
            if (_title4 != null) return _title4;
            _title4 = new ATitle4(this, 0, 0, 9, 105, "Send_631玩家确定选择", null, null, "", 1, EFileType.ConstMsg);
            return _title4;
        }

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_playerId = null;
        /// <summary>
        /// Per-instance wrapper that binds this object to the shared a_o_playerId descriptor. The
        /// remaining o__ fields follow the same pattern.
        /// </summary>
        WeField o__o_playerId = null;

        [AField(22, "playerId", "", 10)]
        public string o_playerId;



        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_selectType = null;
        WeField o__o_selectType = null;
        /// <summary>
        /// 1=英雄，2=武器，3=技能
        /// </summary>
        [AField(26, "选择类型", "1=英雄，2=武器，3=技能", 10)]
        public byte o_selectType = 0;

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_selectIndex = null;
        WeField o__o_selectIndex = null;

        [AField(28, "Index", "", 10)]
        public byte o_selectIndex = 1;

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_asetsPathId = null;
        WeField o__o_asetsPathId = null;

        [AField(30, "asetsPathId", "", 10)]
        public CInt4 o_asetsPathId;

        static AField a_ee_connectType = null;
        WeField o__ee_connectType = null;

        static AField a_playerClient = null;
        WeField o__playerClient = null;

        static AField a_udpAddress = null;
        WeField o__udpAddress = null;


        /// <summary>
        /// 字段索引对应字段的字典
        /// </summary>
        /// <returns></returns>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            // Returns early once this instance's index dictionary is filled. Any call after the
            // first therefore neither rebuilds nor re-registers fields.
            if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // Static descriptors are built once per class, guarded only by the first one. All
            // seven are created together, so checking one is enough. The index numbers here must
            // match the AField attributes, the indexer cases and GetNewFieldObj.
            if (a_o_playerId == null) {
                a_o_playerId = new AField(22, "o_playerId", "playerId", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, EFieldWeType.Cc, EMatType.None);
                a_o_selectType = new AField(26, "o_selectType", "选择类型", "1=英雄，2=武器，3=技能", typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, EFieldWeType.Cc, EMatType.None);
                a_o_selectIndex = new AField(28, "o_selectIndex", "Index", "", typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, EFieldWeType.Cc, EMatType.None);
                a_o_asetsPathId = new AField(30, "o_asetsPathId", "asetsPathId", "", typeof(CInt4), EBaseType.CInt4, typeof(CInt4), EBaseType.CInt4, typeof(CInt4), EBaseType.CInt4, EFieldWeType.Cc, EMatType.None);

                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, EFieldWeType.Cc, EMatType.None);
                // playerClient is the only field typed EFieldWeType.WeRef; the others use Cc.
                // udpAddress is also tagged EBaseType.WeProto.
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, EFieldWeType.WeRef, EMatType.None);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.WeProto, typeof(IPEndPoint), EBaseType.WeProto, typeof(IPEndPoint), EBaseType.WeProto, EFieldWeType.Cc, EMatType.None);
            }
            // Wrappers are created per instance, once, and share the static descriptors built
            // above.
            if (o__o_playerId == null) {
                o__o_playerId = new WeField(this, a_o_playerId);
                o__o_selectType = new WeField(this, a_o_selectType);
                o__o_selectIndex = new WeField(this, a_o_selectIndex);
                o__o_asetsPathId = new WeField(this, a_o_asetsPathId);

                this.o__ee_connectType = new WeField(this, a_ee_connectType);
                this.o__playerClient = new WeField(this, a_playerClient);
                this.o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Registers each wrapper by numeric index. Payload fields use 22, 26, 28 and 30, and
            // the connection fields use 566 to 568. The indexer setter's error log later looks
            // fields up here.
            __fieldIndex_fieldDic[22] = o__o_playerId;
            __fieldIndex_fieldDic[26] = o__o_selectType;
            __fieldIndex_fieldDic[28] = o__o_selectIndex;
            __fieldIndex_fieldDic[30] = o__o_asetsPathId;

            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            // Same wrappers again, keyed by field name. The a_ descriptors carry the same strings
            // as their second constructor argument.
            __fieldName_fieldDic["o_playerId"] = o__o_playerId;
            __fieldName_fieldDic["o_selectType"] = o__o_selectType;
            __fieldName_fieldDic["o_selectIndex"] = o__o_selectIndex;
            __fieldName_fieldDic["o_asetsPathId"] = o__o_asetsPathId;

            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// 表格显示所有字段
        /// </summary>
        public override void GetTableShowData() {
            // Ensures the static descriptors exist before their tableShow is read. Otherwise
            // a_o_playerId could still be null on a class that has never been initialized.
            GetWeFieldDic();
            // Display settings are attached once per class. Only the first descriptor's tableShow
            // is checked, because all seven are set together.
            if (a_o_playerId.tableShow == null) {
                a_o_playerId.tableShow = new ATableShow(a_o_playerId, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_selectType.tableShow = new ATableShow(a_o_selectType, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_selectIndex.tableShow = new ATableShow(a_o_selectIndex, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_asetsPathId.tableShow = new ATableShow(a_o_asetsPathId, EFieldShowType.TNormal, "0", "100", null, 0, "");

                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.TNormal, "0", "100", null, 0, "");

            }
        }

        public override object this[int fieldIndex] {
            get {
                // Reads a field by its numeric index. Any index not listed returns a boxed int 0
                // rather than throwing, so callers cannot tell an unknown index from a real zero.
                switch (fieldIndex) {
                    case 22: return o_playerId;
                    case 26: return o_selectType;
                    case 28: return o_selectIndex;
                    case 30: return o_asetsPathId;

                    case 566: return this.ee_connectType;
                    case 567: return this.playerClient;
                    case 568: return this.udpAddress;
                    default:
                        break;
                }
                return 0;
            }

            set {
                // Conversion happens per field type. For example, setting index 26 to 300 makes
                // Convert.ToByte throw OverflowException. The catch logs it, and o_selectType
                // keeps its old value. An index not listed is ignored silently.
                try {
                    switch (fieldIndex) {
                        case 22:
                            this.o_playerId = Convert.ToString(value);
                            break;
                        case 26:
                            this.o_selectType = Convert.ToByte(value);
                            break;
                        case 28:
                            this.o_selectIndex = Convert.ToByte(value);
                            break;
                        case 30:
                            this.o_asetsPathId = (CInt4)(value);
                            break;

                        case 566:
                            this.ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            this.playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            this.udpAddress = (IPEndPoint)value;
                            break;
                    }
                } catch (Exception ex) {
                    // Captures the current stack with file info so the log shows where the bad set
                    // came from.
                    var st = new System.Diagnostics.StackTrace(true);
                    // Logs the registered WeField when it is known. If GetWeFieldDic has not yet
                    // run on this instance, the dictionary is empty and only the raw index is
                    // logged.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField field = __fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, st);

                    } else {
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, st);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the field's current value for the index, not a new object; len1 and len2 are not
        /// used. Unknown indices give a boxed int 0, as in the getter.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 22: return o_playerId;
                case 26: return o_selectType;
                case 28: return o_selectIndex;
                case 30: return o_asetsPathId;

                case 566: return this.ee_connectType;
                case 567: return this.playerClient;
                case 568: return this.udpAddress;
                default:
                    break;
            }
            return 0;
        }

    }


    /// <summary>
    /// Same descriptor and indexer pattern as the class above, with id (0,0,9,130). Its payload
    /// holds the inviting player's name and portrait byte, a server player id and a room id.
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 130, "Req_510邀请好友加入队伍", null, null, null, 1, EFileType.ConstMsg)]
    public class Req_510邀请好友加入队伍 : IIProtocol {

        /// <summary>
        /// Also used as the title text in GetTitle4, so renaming it changes both the log tag and
        /// the registered title.
        /// </summary>
        const string _tag = "Req_510邀请好友加入队伍";

        public override CInt4 m__typeId => m__TypeId;

        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 130);

        public override string m__typeTag => m__TypeTag;

        public static readonly string m__TypeTag = "Req_510邀请好友加入队伍";


        public override WeProto GetNewObj() {
            return new Req_510邀请好友加入队伍();
        }


        protected override void ClearData0() {
            InitData();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData() {
            // Every payload field returns to its zero or empty value here. The connection fields
            // are cleared as in the other class.
            o_originPlayerName = "";
            o_originPlayerHeadPortrait = (byte)0;
            o_serverPlayerId = (int)0;
            o_roomId = (ushort)0;
            ee_connectType = (byte)0;
            playerClient = null;
            udpAddress = null;
            // Must precede the __defaultValue writes, because the static descriptors of this class
            // are created only inside GetWeFieldDic.
            GetWeFieldDic();
            a_o_originPlayerName.__defaultValue = o_originPlayerName;
            a_o_originPlayerHeadPortrait.__defaultValue = o_originPlayerHeadPortrait;
            a_o_serverPlayerId.__defaultValue = o_serverPlayerId;
            a_o_roomId.__defaultValue = o_roomId;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }
        /// <summary>
        /// 获取所有子协议
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            // No nested protocol objects, so the dictionary comes back unchanged or freshly
            // created when null.
            if (dic == null) dic = new Dictionary<WeProto, int>();
            return dic;
        }
        /// <summary>
        /// 属性
        /// </summary>
        static ATitle4 _title4 = null;
        public override ATitle4 GetTitle4() {
            if (_title4 != null) return _title4;
            // Uses _tag where the first class repeats the literal. The string is the same, so the
            // title still matches the ATitle4 attribute.
            _title4 = new ATitle4(this, 0, 0, 9, 130, _tag, null, null, "", 1, EFileType.ConstMsg);
            return _title4;
        }

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_originPlayerName = null;
        WeField o__o_originPlayerName = null;

        [AField(24, "", "", 10)]
        public string o_originPlayerName = "";


        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_originPlayerHeadPortrait = null;
        WeField o__o_originPlayerHeadPortrait = null;

        [AField(26, "", "", 10)]
        public byte o_originPlayerHeadPortrait = 0;

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_serverPlayerId = null;
        WeField o__o_serverPlayerId = null;

        [AField(28, "", "", 10)]
        public int o_serverPlayerId = 0;

        /// <summary>
        /// 基础字段协议说明
        /// </summary>
        static AField a_o_roomId = null;
        WeField o__o_roomId = null;

        [AField(30, "", "", 10)]
        public ushort o_roomId = 0;

        /// <summary>
        /// This class has its own static descriptors for 566 to 568, separate from those of the
        /// first class, even though the numbers and names match.
        /// </summary>
        static AField a_ee_connectType = null;
        WeField o__ee_connectType = null;

        static AField a_playerClient = null;
        WeField o__playerClient = null;

        static AField a_udpAddress = null;
        WeField o__udpAddress = null;

        /// <summary>
        /// 字段索引对应字段的字典
        /// </summary>
        /// <returns></returns>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            // Early return once this instance has registered its fields, so the block runs at most
            // once per object.
            if (__fieldIndex_fieldDic.Count > 0) return __fieldIndex_fieldDic;
            // Guarded by the first descriptor only; all seven are built in the same block. Field
            // 24 here holds the name, where the first class uses 22.
            if (a_o_originPlayerName == null) {
                a_o_originPlayerName = new AField(24, "o_originPlayerName", "", "", typeof(String), EBaseType.String, typeof(String), EBaseType.String, typeof(String), EBaseType.String, EFieldWeType.Cc, EMatType.None);
                a_o_originPlayerHeadPortrait = new AField(26, "o_originPlayerHeadPortrait", "", "", typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, EFieldWeType.Cc, EMatType.None);
                // serverPlayerId is described as Int32 and roomId as UInt16. The setter's
                // Convert.ToInt32 and Convert.ToUInt16 calls must keep matching these types.
                a_o_serverPlayerId = new AField(28, "o_serverPlayerId", "", "", typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, typeof(int), EBaseType.Int32, EFieldWeType.Cc, EMatType.None);
                a_o_roomId = new AField(30, "o_roomId", "", "", typeof(UInt16), EBaseType.UInt16, typeof(UInt16), EBaseType.UInt16, typeof(UInt16), EBaseType.UInt16, EFieldWeType.Cc, EMatType.None);

                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, typeof(Byte), EBaseType.UInt8, EFieldWeType.Cc, EMatType.None);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, typeof(IPlayerClient), EBaseType.WeProto, EFieldWeType.WeRef, EMatType.None);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.WeProto, typeof(IPEndPoint), EBaseType.WeProto, typeof(IPEndPoint), EBaseType.WeProto, EFieldWeType.Cc, EMatType.None);
            }
            // Per-instance wrappers, built once and bound to the shared descriptors.
            if (o__o_originPlayerName == null) {
                o__o_originPlayerName = new WeField(this, a_o_originPlayerName);
                o__o_originPlayerHeadPortrait = new WeField(this, a_o_originPlayerHeadPortrait);
                o__o_serverPlayerId = new WeField(this, a_o_serverPlayerId);
                o__o_roomId = new WeField(this, a_o_roomId);

                this.o__ee_connectType = new WeField(this, a_ee_connectType);
                this.o__playerClient = new WeField(this, a_playerClient);
                this.o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Index keys must match the indexer cases. Reusing 26, 28 and 30 is safe because each
            // class has its own dictionary.
            __fieldIndex_fieldDic[24] = o__o_originPlayerName;
            __fieldIndex_fieldDic[26] = o__o_originPlayerHeadPortrait;
            __fieldIndex_fieldDic[28] = o__o_serverPlayerId;
            __fieldIndex_fieldDic[30] = o__o_roomId;

            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;

            // Name keys equal the field names given to the descriptors above.
            __fieldName_fieldDic["o_originPlayerName"] = o__o_originPlayerName;
            __fieldName_fieldDic["o_originPlayerHeadPortrait"] = o__o_originPlayerHeadPortrait;
            __fieldName_fieldDic["o_serverPlayerId"] = o__o_serverPlayerId;
            __fieldName_fieldDic["o_roomId"] = o__o_roomId;

            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// 表格显示所有字段
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            // Display settings are attached once per class, keyed on the first descriptor.
            if (a_o_originPlayerName.tableShow == null) {
                a_o_originPlayerName.tableShow = new ATableShow(a_o_originPlayerName, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_originPlayerHeadPortrait.tableShow = new ATableShow(a_o_originPlayerHeadPortrait, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_serverPlayerId.tableShow = new ATableShow(a_o_serverPlayerId, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.TNormal, "0", "100", null, 0, "");

                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.TNormal, "0", "100", null, 0, "");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.TNormal, "0", "100", null, 0, "");

            }
        }

        public override object this[int fieldIndex] {
            get {
                switch (fieldIndex) {
                    case 24: return o_originPlayerName;
                    case 26: return o_originPlayerHeadPortrait;
                    case 28: return o_serverPlayerId;
                    case 30: return o_roomId;

                    case 566: return this.ee_connectType;
                    case 567: return this.playerClient;
                    case 568: return this.udpAddress;
                    default:
                        break;
                }
                // Unlisted indices return a boxed int 0, just as in the first class.
                return 0;
            }

            set {
                try {
                    // Each case converts to the field's declared type. For example, setting index
                    // 30 to 70000 makes Convert.ToUInt16 overflow. The error is logged and
                    // o_roomId is left unchanged.
                    switch (fieldIndex) {
                        case 24:
                            this.o_originPlayerName = Convert.ToString(value);
                            break;
                        case 26:
                            this.o_originPlayerHeadPortrait = Convert.ToByte(value);
                            break;
                        case 28:
                            // Convert.ToInt32 also accepts strings and other numeric types, so
                            // values arriving as text or as a long are converted if they fit.
                            this.o_serverPlayerId = Convert.ToInt32(value);
                            break;
                        case 30:
                            this.o_roomId = Convert.ToUInt16(value);
                            break;

                        case 566:
                            this.ee_connectType = Convert.ToByte(value);
                            break;
                        case 567:
                            this.playerClient = (IPlayerClient)value;
                            break;
                        case 568:
                            this.udpAddress = (IPEndPoint)value;
                            break;
                    }
                } catch (Exception ex) {
                    // Stack trace with file info is attached to the log entry.
                    var st = new System.Diagnostics.StackTrace(true);
                    // Falls back to logging the raw index when this instance's dictionary does not
                    // hold it.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)) {
                        WeField field = __fieldIndex_fieldDic[fieldIndex];
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, st);

                    } else {
                        CSUtils.CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, st);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the current value stored at the index. Unknown indices yield a boxed int 0, and
        /// the length arguments are ignored.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch (fieldIndex) {
                case 24: return o_originPlayerName;
                case 26: return o_originPlayerHeadPortrait;
                case 28: return o_serverPlayerId;
                case 30: return o_roomId;

                case 566: return this.ee_connectType;
                case 567: return this.playerClient;
                case 568: return this.udpAddress;
                default:
                    break;
            }
            return 0;
        }

    }

}
