/*
 * Describes a heartbeat response that carries a 32-bit system time plus slots for connection type,
 * player client and UDP endpoint, readable and writable by numeric field index. It follows the
 * same scheme as the login request: static per-type AField metadata created lazily, per-instance
 * WeField wrappers registered by index and name, and a switch-based indexer that logs conversion
 * errors. GetWeFieldDic has to run before the static metadata is used, which is why InitData and
 * GetTableShowData call it first. It also overrides ee_isShowLog to return false.
 */
using System;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;

namespace LansaVio {


    /// <summary>
    /// <para>系统时间</para>
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 1, 2, "心跳Resp", null, null, null, 1)]
    public class Resp_heartbeat: IIProtocol {
        /// <summary>
        /// Log tag used on the indexer setter's error path.
        /// </summary>
        private const string _tag = "Resp_heartbeat";
        /// <summary>
        /// Type id 0,0,1,2 must stay equal to the numbers in the class attribute and in GetTitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 2) ;
        public static readonly string m__TypeTag = "心跳Resp";
        private static ATitle4 _title4;
        
        /// <summary>
        /// <para>系统时间</para>
        /// </summary>
        [AField(11, "系统时间", "", 10)]
        public Int32 o_systemTime;
        /// <summary>
        /// Shared by all instances and null until the first GetWeFieldDic call. Index 11 here is
        /// independent of index 11 in other message types, because each type keeps its own
        /// metadata.
        /// </summary>
        private static AField a_o_systemTime;
        private WeField o__o_systemTime;

        private static AField a_ee_connectType;
        private WeField o__ee_connectType;

        private static AField a_playerClient;
        private WeField o__playerClient;

        private static AField a_udpAddress;
        private WeField o__udpAddress;
        public override CInt4 m__typeId { get { return m__TypeId; } }

        public override string m__typeTag { get { return m__TypeTag; } }

        public override WeProto GetNewObj() {
            return new Resp_heartbeat();
        }
        protected override void ClearData0() {
            InitData();
        }
        /// <summary>
        /// Zeroes the time and connection type and clears the references, then stores these values
        /// as defaults on the static metadata once GetWeFieldDic has created it.
        /// </summary>
        public void InitData() {

            o_systemTime = 0;
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            GetWeFieldDic();
            a_o_systemTime.__defaultValue = o_systemTime;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// There is nothing nested to report; a null input yields a new empty dictionary.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }

        /// <summary>
        /// Static cache, created on the first call with that caller as owner.
        /// </summary>
        public override ATitle4 GetTitle4() {
            if (_title4 != null) {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 1, 2, "心跳Resp", null, null, "", 1);

            return _title4;
        }

        /// <summary>
        /// Returns early once this instance's index dictionary is filled. Otherwise it creates any
        /// missing metadata and wrappers, then registers four fields by index and by name.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            if (__fieldIndex_fieldDic.Count > 0) {
                return __fieldIndex_fieldDic;
            }

            if (a_o_systemTime == null) {
                // Declared as Int32 in all three type slots, which matches Convert.ToInt32 in the
                // setter.
                a_o_systemTime = new AField(11, "o_systemTime", "系统时间", "", typeof(Int32), EBaseType.EType_Int32, typeof(Int32), EBaseType.EType_Int32, typeof(Int32), EBaseType.EType_Int32, EFieldWeType.System, EMatType.Default);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.EType_UInt8, typeof(Byte), EBaseType.EType_UInt8, typeof(Byte), EBaseType.EType_UInt8, EFieldWeType.System, EMatType.Default);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.EType_Object, typeof(IPlayerClient), EBaseType.EType_Object, typeof(IPlayerClient), EBaseType.EType_Object, EFieldWeType.Object, EMatType.Default);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.EType_Object, typeof(System.Net.IPEndPoint), EBaseType.EType_Object, typeof(System.Net.IPEndPoint), EBaseType.EType_Object, EFieldWeType.System, EMatType.Default);
            }
            if (o__o_systemTime == null) {
                o__o_systemTime = new WeField(this, a_o_systemTime);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // These keys must match the cases in the indexer and in GetNewFieldObj.
            __fieldIndex_fieldDic[11] = o__o_systemTime;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            __fieldName_fieldDic["o_systemTime"] = o__o_systemTime;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// Makes sure the metadata exists, then assigns display settings once per type.
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            if (a_o_systemTime.tableShow == null) {
                a_o_systemTime.tableShow = new ATableShow(a_o_systemTime, EFieldShowType.eImage, "0", "100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.eImage, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.eImage, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.eImage, "0", "100");
            }
        }
        /// <summary>
        /// An unknown index reads as a boxed 0.
        /// </summary>
        public override Object this[int fieldIndex] {
            get {
                switch(fieldIndex) {
                    case 11:
  					return o_systemTime;
  				
  					case 566:
  					return ee_connectType;
  				
  					case 567:
  					return playerClient;
  				
  					case 568:
  					return udpAddress;
  				

                    default:
                        return 0 ;
                }
            }
            // Convert.ToInt32 accepts strings and other numerics; for example, "42" becomes 42 and
            // null becomes 0. Values outside the Int32 range or unparsable strings throw, get
            // logged, and leave o_systemTime unchanged. A wrong type for 567 or 568 fails the cast
            // and is handled the same way, and unknown indices are ignored.
            set {
				try {
                switch(fieldIndex) {
  			
  					case 11:
  					this.o_systemTime = Convert.ToInt32(value);
  					break;
  				
  					case 566:
  					this.ee_connectType = Convert.ToByte(value);
  					break;
  				
  					case 567:
  					this.playerClient = (IPlayerClient)value;
  					break;
  				
  					case 568:
  					this.udpAddress = (System.Net.IPEndPoint)value;
  					break;
  				
                }
			} catch(Exception ex) {
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
				// Falls back to logging the raw index when no field is registered for it.
				if(__fieldIndex_fieldDic.ContainsKey(fieldIndex)){
					WeField weFi = __fieldIndex_fieldDic[fieldIndex];
					CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", weFi, value), ex, st);
				} else {
					CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex, st);
				}
			}
            }
        }
        /// <summary>
        /// Returns current values, with o_systemTime boxed; the length arguments are unused and an
        /// unknown index gives 0.
        /// </summary>
        public override Object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch(fieldIndex) {
                case 11:
                return this.o_systemTime;
  				
  					case 566:
                return this.ee_connectType;
  				
  					case 567:
                return this.playerClient;
                
  				
  					case 568:
                return this.udpAddress;
                
  				

                default:
                    return 0 ;
            }
        }
        

        /// <summary>
        /// Overridden to return false for this message type.
        /// </summary>
        public override bool ee_isShowLog { get {return false;} }
    }

}
