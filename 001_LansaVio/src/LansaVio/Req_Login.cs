/*
 * Describes a login request that carries a player name and password, plus slots for connection
 * type, player client and UDP endpoint, as a protocol message whose fields can be read and written
 * by numeric index. Field metadata (AField) is built once per type in static slots, and each
 * instance wraps it in its own WeField entries keyed by index and by name. GetWeFieldDic must run
 * before anything touches the static metadata, which is why InitData, GetTableShowData and the
 * reset path call it first. The indexer and GetNewFieldObj map the same indices 11, 13, 566, 567
 * and 568 to fields.
 */
using System;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;

namespace LansaVio {


    /// <summary>
    /// <para>姓名、手机号，多种登录方式</para>
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 1, 4, "账号密码登录Req", null, null, null, 1)]
    public class Req_Login: IIProtocol {
        /// <summary>
        /// Tag passed to CLog when the indexer setter fails to convert a value.
        /// </summary>
        private const string _tag = "Req_Login";
        /// <summary>
        /// Type id 0,0,1,4 repeats the numbers in the class attribute and in GetTitle4, so all
        /// three must be changed together.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 1, 4) ;
        public static readonly string m__TypeTag = "账号密码登录Req";
        private static ATitle4 _title4;
        
        /// <summary>
        /// <para>姓名</para>
        /// </summary>
        [AField(11, "姓名", "", 10)]
        public string playerName;
        /// <summary>
        /// Static metadata shared by every Req_Login instance; it stays null until the first
        /// GetWeFieldDic call, so reading it earlier throws NullReferenceException.
        /// </summary>
        private static AField a_playerName;
        /// <summary>
        /// Per-instance wrapper that binds this object to the shared metadata.
        /// </summary>
        private WeField o__playerName;

        /// <summary>
        /// <para>密码</para>
        /// </summary>
        [AField(13, "密码", "", 10)]
        public string password;
        private static AField a_password;
        private WeField o__password;

        /// <summary>
        /// The connect type, player client and UDP address entries describe fields that this class
        /// assigns but does not declare, under indices 566, 567 and 568.
        /// </summary>
        private static AField a_ee_connectType;
        private WeField o__ee_connectType;

        private static AField a_playerClient;
        private WeField o__playerClient;

        private static AField a_udpAddress;
        private WeField o__udpAddress;
        public override CInt4 m__typeId { get { return m__TypeId; } }

        public override string m__typeTag { get { return m__TypeTag; } }

        /// <summary>
        /// Factory that returns a fresh, empty instance of the same message type.
        /// </summary>
        public override WeProto GetNewObj() {
            return new Req_Login();
        }
        protected override void ClearData0() {
            InitData();
        }
        /// <summary>
        /// Resets values to empty strings, zero and nulls, then records them as defaults on the
        /// static metadata. GetWeFieldDic runs first because the a_ fields are null until it builds
        /// them. Since the metadata is static, each call rewrites the defaults for all instances.
        /// </summary>
        public void InitData() {

            playerName = "";
            password = "";
            ee_connectType = 0;
            playerClient = null;
            udpAddress = null;
            GetWeFieldDic();
            a_playerName.__defaultValue = playerName;
            a_password.__defaultValue = password;
            a_ee_connectType.__defaultValue = ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
        }

        /// <summary>
        /// No field holds a nested protocol object, so the dictionary comes back with nothing
        /// added; a null argument yields a new empty dictionary.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null) {
            if (dic == null) {
                dic = new Dictionary<WeProto, int>();
            }
            return dic;
        }

        /// <summary>
        /// Cached in a static field, so the instance from the first call is the one passed to the
        /// ATitle4 constructor, and later calls reuse that result.
        /// </summary>
        public override ATitle4 GetTitle4() {
            if (_title4 != null) {
                return _title4;
            }
            _title4 = new ATitle4(this, 0, 0, 1, 4, "账号密码登录Req", null, null, "", 1);

            return _title4;
        }

        /// <summary>
        /// Builds the index and name lookups once per instance: a non-empty index dictionary is
        /// returned at once. Static metadata is created only when missing, and wrappers only when
        /// this instance has none.
        /// </summary>
        public override Dictionary<int, WeField> GetWeFieldDic() {
            if (__fieldIndex_fieldDic.Count > 0) {
                return __fieldIndex_fieldDic;
            }

            // Checking only the first slot is enough because all five are assigned together.
            if (a_playerName == null) {
                a_playerName = new AField(11, "playerName", "姓名", "", typeof(string), EBaseType.EType_String, typeof(string), EBaseType.EType_String, typeof(string), EBaseType.EType_String, EFieldWeType.System, EMatType.Default);
                a_password = new AField(13, "password", "密码", "", typeof(string), EBaseType.EType_String, typeof(string), EBaseType.EType_String, typeof(string), EBaseType.EType_String, EFieldWeType.System, EMatType.Default);
                a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.EType_UInt8, typeof(Byte), EBaseType.EType_UInt8, typeof(Byte), EBaseType.EType_UInt8, EFieldWeType.System, EMatType.Default);
                a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.EType_Object, typeof(IPlayerClient), EBaseType.EType_Object, typeof(IPlayerClient), EBaseType.EType_Object, EFieldWeType.Object, EMatType.Default);
                a_udpAddress = new AField(568, "udpAddress", "", "", typeof(System.Net.IPEndPoint), EBaseType.EType_Object, typeof(System.Net.IPEndPoint), EBaseType.EType_Object, typeof(System.Net.IPEndPoint), EBaseType.EType_Object, EFieldWeType.System, EMatType.Default);
            }
            if (o__playerName == null) {
                o__playerName = new WeField(this, a_playerName);
                o__password = new WeField(this, a_password);
                o__ee_connectType = new WeField(this, a_ee_connectType);
                o__playerClient = new WeField(this, a_playerClient);
                o__udpAddress = new WeField(this, a_udpAddress);
            }

            // These indices must match the switch cases in the indexer and GetNewFieldObj; for
            // example, 13 is password in all three.
            __fieldIndex_fieldDic[11] = o__playerName;
            __fieldIndex_fieldDic[13] = o__password;
            __fieldIndex_fieldDic[566] = o__ee_connectType;
            __fieldIndex_fieldDic[567] = o__playerClient;
            __fieldIndex_fieldDic[568] = o__udpAddress;
            __fieldName_fieldDic["playerName"] = o__playerName;
            __fieldName_fieldDic["password"] = o__password;
            __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            __fieldName_fieldDic["playerClient"] = o__playerClient;
            __fieldName_fieldDic["udpAddress"] = o__udpAddress;
            return __fieldIndex_fieldDic;
        }

        /// <summary>
        /// Calls GetWeFieldDic first so the static metadata exists before its display settings are
        /// filled in, which happens once per type.
        /// </summary>
        public override void GetTableShowData() {
            GetWeFieldDic();
            if (a_playerName.tableShow == null) {
                a_playerName.tableShow = new ATableShow(a_playerName, EFieldShowType.eImage, "0", "100");
                a_password.tableShow = new ATableShow(a_password, EFieldShowType.eImage, "0", "100");
                a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.eImage, "0", "100");
                a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.eImage, "0", "100");
                a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.eImage, "0", "100");
            }
        }
        /// <summary>
        /// An unknown index reads as a boxed int 0, not null.
        /// </summary>
        public override Object this[int fieldIndex] {
            get {
                switch(fieldIndex) {
                    case 11:
  					return playerName;
  				
  					case 13:
  					return password;
  				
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
            // Unknown indices are ignored. A conversion failure is caught and logged and leaves
            // the field unchanged; for example, 300 passed for index 566 overflows Convert.ToByte.
            // A null value gives an empty string for name and password and 0 for the byte.
            set {
				try {
                switch(fieldIndex) {
  			
  					case 11:
  					this.playerName = Convert.ToString(value);
  					break;
  				
  					case 13:
  					this.password = Convert.ToString(value);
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
				// StackTrace(true) captures file and line details, where available, for the log
				// entry.
				System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
				// Names the field when GetWeFieldDic has registered it; otherwise only the raw
				// index is logged.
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
        /// Returns the field's current value, not a new object; the length arguments are ignored,
        /// and an unknown index gives 0.
        /// </summary>
        public override Object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0) {
            switch(fieldIndex) {
                case 11:
                return this.playerName;
                
  				
  					case 13:
                return this.password;
                
  				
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
        

    }

}
