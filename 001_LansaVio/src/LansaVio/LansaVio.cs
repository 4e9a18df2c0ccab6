/*
 * Defines two message types, a player-data message and a vote-sync message, that plug into the
 * WeProto protocol framework through the IIProtocol base. Each class keeps static AField
 * descriptors shared by all its instances, and per-instance WeField wrappers. GetWeFieldDic builds
 * both lazily and registers them by numeric field index and by name. InitData and GetTableShowData
 * call GetWeFieldDic first, because the static descriptors they write to stay null until that
 * call. The indexer and GetNewFieldObj give generic read and write access by the same indexes: 11,
 * 566, 567 and 568, plus 13 in the vote message.
 */
using System.Net;
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio {
    /// <summary>
    /// The four numbers and the tag in this attribute are repeated in GetTitle4 and m__TypeId, so
    /// changing one without the others leaves the type described by different ids.
    /// </summary>
    [Serializable][ATitle4(0,0,1,14,"ssss",null,null,null,1)]
    public class Msg_003_PlayerData : IIProtocol {
        /// <summary>
        /// Tag passed to CLog.Ex when a field write through the indexer fails.
        /// </summary>
        const string _tag = "Msg_003_PlayerData";
        /// <summary>
        /// GetTitle4 fills this on its first call, and because it is static, one title serves every
        /// object of this class.
        /// </summary>
        static ATitle4 _title4 = null;
        /// <summary>
        /// Each a_ field is a static descriptor created once per class, while each o__ field is a
        /// per-object WeField that pairs this instance with the matching descriptor.
        /// </summary>
        static AField a_ii;
        WeField o__ii;
        static AField a_ee_connectType;
        WeField o__ee_connectType;
        static AField a_playerClient;
        WeField o__playerClient;
        static AField a_udpAddress;
        WeField o__udpAddress;
        /// <summary>
        /// Index 11 here must match the case labels in the indexer, GetNewFieldObj and the keys
        /// written in GetWeFieldDic.
        /// </summary>
        [AField(11,"","玩家唯一ID",10)] public int ii ;	
        public override CInt4 m__typeId {get{return m__TypeId;}}        
        public override string m__typeTag {get{return m__TypeTag;}}	
        public override WeProto GetNewObj() {return new Msg_003_PlayerData();}
        /// <summary>
        /// Clearing an object only resets it through InitData, so every field returns to the values
        /// set there.
        /// </summary>
        protected override void ClearData0(){
            InitData();
        }	
        /// <summary>
        /// Resets fields to zero or null, then copies those values into the descriptors as their
        /// defaults. GetWeFieldDic must run before the copies, because on the first call a_ii and
        /// the other descriptors are still null and the assignments would throw
        /// NullReferenceException.
        /// </summary>
        public void InitData(){
            ii	 = 0; 
            ee_connectType = 0;
            playerClient = null; 
            udpAddress = null; 
            GetWeFieldDic();
                a_ii.__defaultValue = ii;
                a_ee_connectType.__defaultValue = ee_connectType;
                a_playerClient.__defaultValue = playerClient;
                a_udpAddress.__defaultValue = udpAddress;
        }
        
        /// <summary>
        /// The message holds no nested protocol objects, so it adds nothing: a passed dictionary
        /// comes back unchanged, and null yields a new empty one.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null){
            if(dic == null)
                dic = new Dictionary<WeProto, int>();
            return dic;
        }	
        /// <summary>
        /// The first call builds the title from this instance and stores it in the static field;
        /// later calls from any instance return that same object.
        /// </summary>
        public override ATitle4 GetTitle4(){
            if(_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 1, 14, "ssss", null, null, "", 1);
            return _title4;
        }
        
        /// <summary>
        /// Returns early once the index dictionary has entries, so the work below runs only while
        /// it is empty.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic(){
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;
            // The descriptors are static, so only the first object of this class to get here
            // creates them and later objects reuse them. Index 566 is described as the connection
            // type, where 0 is socket and 1 is udp.
            if(a_ii == null){
                a_ii = new AField(11,"ii","玩家唯一ID","",typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,EFieldWeType.Normal,EMatType.None);
                a_ee_connectType = new AField(566,"ee_connectType","网络连接类型0=socket，1=udp","",typeof(byte), EBaseType.U8,typeof(byte), EBaseType.U8,typeof(byte), EBaseType.U8,EFieldWeType.Normal,EMatType.None);
                // playerClient is the only field flagged SendNotSet; the others are Normal.
                a_playerClient = new AField(567,"playerClient","游戏玩家对线","",typeof(IPlayerClient), EBaseType.Ref,typeof(IPlayerClient), EBaseType.Ref,typeof(IPlayerClient), EBaseType.Ref,EFieldWeType.SendNotSet,EMatType.None);
                a_udpAddress = new AField(568,"udpAddress","","",typeof(IPEndPoint), EBaseType.Ref,typeof(IPEndPoint), EBaseType.Ref,typeof(IPEndPoint), EBaseType.Ref,EFieldWeType.Normal,EMatType.None);
            }
            // The wrappers are per object, built once and bound to this instance.
            if(o__ii == null){
                o__ii = new WeField(this, a_ii);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Registration by index and by name stores the same wrapper objects, so either lookup
            // reaches the same field.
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
        /// <summary>
        /// Attaches display settings to each static descriptor once per class; the check on a_ii
        /// stands for all four because they are set together.
        /// </summary>
        public override void GetTableShowData(){
            GetWeFieldDic();
            if(a_ii.tableShow == null){
                a_ii.tableShow = new ATableShow(a_ii, EFieldShowType.All, "0","100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.All, "0","100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.All, "0","100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.All, "0","100");
            }
        }
        
        public override object this[int fieldIndex]{
            get{
                switch(fieldIndex){
                    case 11: return ii;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                }
                // An unknown index yields a boxed int 0 rather than null or an error, so callers
                // can't tell it apart from a real zero in ii.
                return 0;
                
            }
            // Writes convert the value to the field's type; an index with no case is ignored
            // silently, with no log.
            set{
                try{
                    switch(fieldIndex){
                        // Convert.ToInt32 accepts numeric types and numeric strings, so "42"
                        // stores 42, and null gives 0.
                        case 11: ii = Convert.ToInt32(value); break;
                        // A value outside 0 to 255, such as 300, throws OverflowException, which
                        // is caught below, and the field keeps its old value.
                        case 566: ee_connectType = Convert.ToByte(value); break;
                        // A reference cast passes null through, so null clears the field; an
                        // object of another type throws InvalidCastException, caught below.
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (IPEndPoint)value; break;
                    }
                }catch (Exception __pt_cs_e){		
                    var __pt_cs_st = new System.Diagnostics.StackTrace (true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
                        WeField __pt_cs_gf = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}",__pt_cs_gf, value), __pt_cs_e, __pt_cs_st);
                    }else
                        CLog.Ex(_tag,string.Format("设置数据错误......index={0}.....value={1}",fieldIndex, value), __pt_cs_e, __pt_cs_st);
                }
            }
        }
        /// <summary>
        /// Returns the field's current value, as the getter does; len1 and len2 are not used, and
        /// an unknown index gives 0.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0){
            switch(fieldIndex){
                case 11: return ii;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
            }
            return 0;
        }	
        /// <summary>
        /// Static readonly, so these are set once during type initialization, before any instance
        /// exists.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 14);
        public static readonly string m__TypeTag = "ssss";
    }


    /// <summary>
    /// Same layout as the player-data message, with one added int field at index 13; indexes 566 to
    /// 568 carry the same names and descriptions as there.
    /// </summary>
    [Serializable][ATitle4(0,0,1,54,"投票Sync_Vote",null,null,null,1)]
    public class Sync_Vote : IIProtocol {
        const string _tag = "Sync_Vote";
        static ATitle4 _title4 = null;
        static AField a_o_voteId;
        WeField o__o_voteId;
        static AField a_o_isTrue;
        WeField o__o_isTrue;
        static AField a_ee_connectType;
        WeField o__ee_connectType;
        static AField a_playerClient;
        WeField o__playerClient;
        static AField a_udpAddress;
        WeField o__udpAddress;
        /// <summary>
        /// Index 11 means a different field here than in the player-data message, since each class
        /// maps its indexes in its own switch and GetWeFieldDic.
        /// </summary>
        [AField(11,"o_voteId(测试注释自动生成文件)","<ref>ð _REF_MSGID_No002_CheckSyn</ref>",10)] public int o_voteId ;
        /// <summary>
        /// Its description gives 1 for true and 0 for false.
        /// </summary>
        [AField(13,"o_isTrue(测试注释自动生成文件)","1 true,0 false",10)] public int o_isTrue ;	
        public override CInt4 m__typeId {get{return m__TypeId;}}        
        public override string m__typeTag {get{return m__TypeTag;}}	
        public override WeProto GetNewObj() {return new Sync_Vote();}
        protected override void ClearData0(){
            InitData();
        }	
        /// <summary>
        /// Same order rule as in the player-data message: GetWeFieldDic must fill the static
        /// descriptors before their defaults are set.
        /// </summary>
        public void InitData(){
            o_voteId	 = 0; 
            o_isTrue	 = 0; 
            ee_connectType = 0;
            playerClient = null; 
            udpAddress = null; 
            GetWeFieldDic();
                a_o_voteId.__defaultValue = o_voteId;
                a_o_isTrue.__defaultValue = o_isTrue;
                a_ee_connectType.__defaultValue = ee_connectType;
                a_playerClient.__defaultValue = playerClient;
                a_udpAddress.__defaultValue = udpAddress;
        }
        
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null){
            if(dic == null)
                dic = new Dictionary<WeProto, int>();
            return dic;
        }	
        public override ATitle4 GetTitle4(){
            if(_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 0, 0, 1, 54, "投票Sync_Vote", null, null, "", 1);
            return _title4;
        }
        
        public override Dictionary<int, WeField> GetWeFieldDic(){
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;
            // An object reaches this point only while its index dictionary is empty; this null
            // check then keeps the shared descriptors from being rebuilt by later objects.
            if(a_o_voteId == null){
                a_o_voteId = new AField(11,"o_voteId","o_voteId(测试注释自动生成文件)","<ref>ð _REF_MSGID_No002_CheckSyn</ref>",typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,EFieldWeType.Normal,EMatType.None);
                a_o_isTrue = new AField(13,"o_isTrue","o_isTrue(测试注释自动生成文件)","1 true,0 false",typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,typeof(int), EBaseType.I32,EFieldWeType.Normal,EMatType.None);
                a_ee_connectType = new AField(566,"ee_connectType","网络连接类型0=socket，1=udp","",typeof(byte), EBaseType.U8,typeof(byte), EBaseType.U8,typeof(byte), EBaseType.U8,EFieldWeType.Normal,EMatType.None);
                a_playerClient = new AField(567,"playerClient","游戏玩家对线","",typeof(IPlayerClient), EBaseType.Ref,typeof(IPlayerClient), EBaseType.Ref,typeof(IPlayerClient), EBaseType.Ref,EFieldWeType.SendNotSet,EMatType.None);
                a_udpAddress = new AField(568,"udpAddress","","",typeof(IPEndPoint), EBaseType.Ref,typeof(IPEndPoint), EBaseType.Ref,typeof(IPEndPoint), EBaseType.Ref,EFieldWeType.Normal,EMatType.None);
            }
            if(o__o_voteId == null){
                o__o_voteId = new WeField(this, a_o_voteId);
                o__o_isTrue = new WeField(this, a_o_isTrue);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }
            // Index 13 adds a fifth entry. An index added here also needs a case in the indexer
            // and in GetNewFieldObj, or reads give 0 and writes are dropped.
            __fieldIndex_fieldDic[11] = o__o_voteId;
            __fieldIndex_fieldDic[13] = o__o_isTrue;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            
            __fieldName_fieldDic["o_voteId"] = o__o_voteId;
            __fieldName_fieldDic["o_isTrue"] = o__o_isTrue;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            
            return __fieldIndex_fieldDic;
        }
        public override void GetTableShowData(){
            GetWeFieldDic();
            if(a_o_voteId.tableShow == null){
                a_o_voteId.tableShow = new ATableShow(a_o_voteId, EFieldShowType.All, "0","100");
                a_o_isTrue.tableShow = new ATableShow(a_o_isTrue, EFieldShowType.All, "0","100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.All, "0","100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.All, "0","100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.All, "0","100");
            }
        }
        
        public override object this[int fieldIndex]{
            get{
                switch(fieldIndex){
                    case 11: return o_voteId;
                    case 13: return o_isTrue;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                }
                // As in the other message, an unknown index returns 0.
                return 0;
                
            }
            set{
                try{
                    switch(fieldIndex){
                        case 11: o_voteId = Convert.ToInt32(value); break;
                        // Convert.ToInt32 maps a bool true to 1 and false to 0, so boolean input
                        // fits the field's stated meaning.
                        case 13: o_isTrue = Convert.ToInt32(value); break;
                        case 566: ee_connectType = Convert.ToByte(value); break;
                        case 567: playerClient = (IPlayerClient)value; break;
                        case 568: udpAddress = (IPEndPoint)value; break;
                    }
                }catch (Exception __pt_cs_e){		
                    var __pt_cs_st = new System.Diagnostics.StackTrace (true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
                        WeField __pt_cs_gf = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag,string.Format("设置数据错误......field={0}.....value={1}",__pt_cs_gf, value), __pt_cs_e, __pt_cs_st);
                    }else
                        CLog.Ex(_tag,string.Format("设置数据错误......index={0}.....value={1}",fieldIndex, value), __pt_cs_e, __pt_cs_st);
                }
            }
        }
        /// <summary>
        /// Returns current values, not new instances, for every listed index.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0){
            switch(fieldIndex){
                case 11: return o_voteId;
                case 13: return o_isTrue;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
            }
            return 0;
        }	
        /// <summary>
        /// These match the attribute and GetTitle4 for this class.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 54);
        public static readonly string m__TypeTag = "投票Sync_Vote";
    }

} // end namespace
