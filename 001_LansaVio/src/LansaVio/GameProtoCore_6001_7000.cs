/*
 * Defines three protocol message classes on IIProtocol: a request and response pair with type ids
 * (0,0,9,100) and (0,0,9,101), and a selection message with id (0,0,9,102). All three follow the
 * same pattern. Each class keeps static AField descriptors that are created once and shared by all
 * its instances. Each instance wraps those descriptors in its own WeField objects and registers
 * them by field index and by member name. InitData must call GetWeFieldDic before it records
 * defaults on the descriptors, and GetTableShowData also calls it first. The int indexer reads and
 * writes fields by index, and it logs conversion failures instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using System.Net.Sockets;
using CSUtils;
using CSUtils.WeProtoCore;

using U3dUtils.CCNet;
        

namespace LansaVio
{
    ///  charge  id=[0-9][0-99][100-109]

    /// <summary>
    /// id = [6001-7001) 
    /// range[0-9][0-99][100-109]
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 100, 
        title:"Send_610玩家信息Req"
    )]
    public class Req_610玩家信息 : IIProtocol
    {
        /// <summary>
        /// Tag that CLog.Ex receives from the indexer setter, so conversion failures logged there
        /// name this class.
        /// </summary>
        private const string _tag = "Req_610玩家信息";
            
        /// <summary>
        /// This value matches the ATitle4 attribute above and the title that GetTitle4 builds,
        /// (0,0,9,100). It takes the first slot of the 100-109 range, and the response class uses
        /// 101.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 100);
        public static readonly string m__TypeTag = "Send_610玩家信息Req";
        /// <summary>
        /// The overrides only return the static values, so every instance of the class reports the
        /// same id and tag.
        /// </summary>
        public override CInt4 m__typeId { get {return m__TypeId;} }
		public override string m__typeTag { get {return m__TypeTag;} }

        /// <summary>
        /// Factory that returns a fresh empty instance of this class, so code holding only a
        /// WeProto can create another object of the same message type.
        /// </summary>
        public override WeProto GetNewObj()
        {
             return new Req_610玩家信息();
        }

        /// <summary>
        /// Clearing goes through InitData, so a cleared message holds the same values as a newly
        /// initialised one.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        #region  init/read/write
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData()
        {
            // The connection fields are reset to 0 or null before those values are recorded as the
            // descriptor defaults below.
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;
            // Must run before the next lines, because GetWeFieldDic creates the static a_*
            // descriptors on first use; without this call they could still be null here.
            GetWeFieldDic();
            // Defaults are stored on the static descriptors, so every instance of this class
            // shares them. The byte is boxed to object first.
            a_ee_connectType.__defaultValue = (object)ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
		
        }

        /// <summary>
        /// This message has no nested protocol objects, so nothing is added. A null argument yields
        /// a new empty dictionary, and a supplied dictionary comes back unchanged.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null){dic = new Dictionary<WeProto, int>();}
            
			return dic;
		}
        #endregion
        #region  fieldType id
        /// <summary>
        /// Cached once per class. The first GetTitle4 call builds it with that caller as the
        /// instance, and every later call returns the same object.
        /// </summary>
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) return _title4;
            _title4 = new ATitle4(this, 0, 0, 9, 100, title: "Send_610玩家信息Req");
            return _title4;
        }
        #endregion
        #region fields[566,+2]
        /// <summary>
        /// Each field pairs a static AField descriptor, shared by all instances, with a
        /// per-instance WeField that binds the descriptor to this object.
        /// </summary>
        static AField a_ee_connectType;
        WeField o__ee_connectType;
		
        static AField a_playerClient;
        WeField o__playerClient;
		
        static AField a_udpAddress;
        WeField o__udpAddress;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // A non-empty index dictionary means this instance is already registered, so later
            // calls return it at once without rebuilding anything.
            if (this.__fieldIndex_fieldDic.Count > 0)
            {
                return this.__fieldIndex_fieldDic;
            }
// The three descriptors are created together, so checking the first one shows whether all exist.
// Indices 566-568 are the connection-field block that all three classes here use.
if(a_ee_connectType == null)
{
 a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, EFieldWeType._noEnum, EMatType._0);
    // Of the three fields, only playerClient is marked EFieldWeType._10; ee_connectType and
    // udpAddress use _noEnum.
    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, EFieldWeType. _10, EMatType._0);
    a_udpAddress = new AField(568, "udpAddress", "", "", typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, EFieldWeType._noEnum, EMatType._0);
}
// Wrappers belong to the instance, so each new object builds its own even when the static
// descriptors already exist.
if(o__ee_connectType == null)
{
 o__ee_connectType = new WeField(this, a_ee_connectType);
        o__playerClient = new WeField(this, a_playerClient);
        o__udpAddress = new WeField(this, a_udpAddress);
}
 // Each WeField is registered twice, by numeric index here and by member name below, so either key
 // reaches the same wrapper.
 this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;

           this. __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
             return this.__fieldIndex_fieldDic;
        }
		
		/// <summary>
		/// Attaches display metadata to the shared descriptors once per class. GetWeFieldDic runs
		/// first so the descriptors are not null.
		/// </summary>
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// Only the first descriptor is checked, because all three receive their ATableShow
			// together, each with EFieldShowType.Client and the bounds "0" and "100".
			if (a_ee_connectType.tableShow == null)
			{
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Client, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Client, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Client, "0", "100");
			}
		}

        /// <summary>
        /// Gets and sets fields by the numeric indices registered in GetWeFieldDic.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get 
            {
                    switch(fieldIndex){
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
// An unknown index returns a boxed int 0 rather than null or an exception.
default: return 0;
                }
            }
			// An index with no matching case is ignored silently. A value that fails conversion is
			// caught and logged, and the field keeps its old value.
			set{
				bool setSuccess = false;
                try
                {
					switch(fieldIndex){
case 566:
// Convert.ToByte accepts numbers and numeric strings: 3 or "3" gives 3, null gives 0, and 300
// throws an OverflowException that the catch block logs.
ee_connectType = Convert.ToByte(value);
					break;
				case 567:
// A value of another type throws InvalidCastException, which is logged below. Null is accepted and
// clears the reference.
playerClient = (IPlayerClient)value;
					break;
				case 568:
udpAddress = (System.Net.IPEndPoint)value;
					break;
					}
				}
                catch (Exception ex)
                {
					// Captures the current stack with file information, so the log shows where the
					// bad assignment came from.
					System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(true);
                    // Logs the registered WeField when the index is known, and otherwise the raw
                    // index, for example when GetWeFieldDic has not yet filled the dictionary.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField wf = __fieldIndex_fieldDic[fieldIndex];
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", wf, value), ex,ss);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex,ss);
                    }
                }
			}

        }
                #region addLog
        #endregion
        #endregion
        #region fieldsCode


        #region  region_get_new_empty_content
        /// <summary>
        /// 根据字段名获取一个新对象用于给data赋值
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <param name="len1"></param>
        /// <param name="len2"></param>
        /// <returns></returns>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            // Returns the field's current value under the same index mapping as the indexer
            // getter, including 0 for unknown indices. len1 and len2 are not used here.
            switch(fieldIndex){
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
default: return 0;
            }
        }
		#endregion
		
		#endregion
    }
    /// <summary>
    /// id = [6001-7001) 
    /// range[0-9][0-99][100-109]
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 101, 
        title:"Send_610玩家信息Resp"
    )]
    public class Resp_610玩家信息 : IIProtocol
    {
        private const string _tag = "Resp_610玩家信息";
            
        /// <summary>
        /// Differs from the request only in the last id part, 101 instead of 100. The fields, their
        /// indices 566-568 and their defaults are the same.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 101);
        public static readonly string m__TypeTag = "Send_610玩家信息Resp";
        public override CInt4 m__typeId { get {return m__TypeId;} }
		public override string m__typeTag { get {return m__TypeTag;} }

        public override WeProto GetNewObj()
        {
             return new Resp_610玩家信息();
        }

        protected override void ClearData0()
        {
            InitData();
        }

        #region  init/read/write
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData()
        {
            this.ee_connectType = 0;
            this.playerClient = null;
            this.udpAddress = null;
            GetWeFieldDic();
            a_ee_connectType.__defaultValue = (object)ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
		
        }

        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null){dic = new Dictionary<WeProto, int>();}
            
			return dic;
		}
        #endregion
        #region  fieldType id
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) return _title4;
            _title4 = new ATitle4(this, 0, 0, 9, 101, title: "Send_610玩家信息Resp");
            return _title4;
        }
        #endregion
        #region fields[566,+2]
        /// <summary>
        /// Static fields belong to the class that declares them, so the request and the response
        /// each build their own AField objects for the same indices.
        /// </summary>
        static AField a_ee_connectType;
        WeField o__ee_connectType;
		
        static AField a_playerClient;
        WeField o__playerClient;
		
        static AField a_udpAddress;
        WeField o__udpAddress;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            if (this.__fieldIndex_fieldDic.Count > 0)
            {
                return this.__fieldIndex_fieldDic;
            }
// Same single-check creation as the request class, but it fills this class's own descriptors, so
// the request's descriptors being set does not skip this block.
if(a_ee_connectType == null)
{
 a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, EFieldWeType._noEnum, EMatType._0);
    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, EFieldWeType. _10, EMatType._0);
    a_udpAddress = new AField(568, "udpAddress", "", "", typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, EFieldWeType._noEnum, EMatType._0);
}
if(o__ee_connectType == null)
{
 o__ee_connectType = new WeField(this, a_ee_connectType);
        o__playerClient = new WeField(this, a_playerClient);
        o__udpAddress = new WeField(this, a_udpAddress);
}
 this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;

           this. __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
             return this.__fieldIndex_fieldDic;
        }
		
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			if (a_ee_connectType.tableShow == null)
			{
				a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Client, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Client, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Client, "0", "100");
			}
		}

        public override object this[int fieldIndex]
        {
            get 
            {
                    switch(fieldIndex){
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
default: return 0;
                }
            }
			set{
				bool setSuccess = false;
                try
                {
					switch(fieldIndex){
case 566:
// Same byte conversion as the request: 0-255 is stored, and any larger value is logged and
// skipped.
ee_connectType = Convert.ToByte(value);
					break;
				case 567:
playerClient = (IPlayerClient)value;
					break;
				case 568:
udpAddress = (System.Net.IPEndPoint)value;
					break;
					}
				}
                catch (Exception ex)
                {
					System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField wf = __fieldIndex_fieldDic[fieldIndex];
                        // The log names the field through its WeField when the dictionary already
                        // holds the index.
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", wf, value), ex,ss);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex,ss);
                    }
                }
			}

        }
                #region addLog
        #endregion
        #endregion
        #region fieldsCode


        #region  region_get_new_empty_content
        /// <summary>
        /// 根据字段名获取一个新对象用于给data赋值
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <param name="len1"></param>
        /// <param name="len2"></param>
        /// <returns></returns>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch(fieldIndex){
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
default: return 0;
            }
        }
		#endregion
		
		#endregion
    }
    /// <summary>
    /// id = [6001-7001) 
    /// range[0-9][0-99][100-109]
    /// </summary>
    [Serializable]
    [ATitle4(0, 0, 9, 102, 
        title:"Send_630玩家选择"
    )]
    public class Dto_630玩家选择 : IIProtocol
    {
        private const string _tag = "Dto_630玩家选择";
            
        /// <summary>
        /// Third id in the range, (0,0,9,102), shared with the attribute and GetTitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 102);
        public static readonly string m__TypeTag = "Send_630玩家选择";
        public override CInt4 m__typeId { get {return m__TypeId;} }
		public override string m__typeTag { get {return m__TypeTag;} }

        public override WeProto GetNewObj()
        {
             return new Dto_630玩家选择();
        }

        protected override void ClearData0()
        {
            InitData();
        }

        #region  init/read/write
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData()
        {
            // Besides the connection fields, resets the selection data to an empty playerId, type
            // 0, index 1 and CInt4.zero for the asset path.
            this.o_playerId = "";
this.o_selectType = 0;
// o_selectIndex resets to 1, matching its field initializer, so 1 is the default recorded on its
// descriptor below.
this.o_selectIndex = 1;
this.o_asetsPathId = CInt4.zero;
this.ee_connectType = 0;
this.playerClient = null;
this.udpAddress = null;
            GetWeFieldDic();
            a_o_playerId.__defaultValue = o_playerId;
            a_o_selectType.__defaultValue = (object)o_selectType;
            a_o_selectIndex.__defaultValue = (object)o_selectIndex;
            // The default stored for the asset path is the CInt4.zero value assigned above.
            a_o_asetsPathId.__defaultValue = o_asetsPathId;
  a_ee_connectType.__defaultValue = (object)ee_connectType;
            a_playerClient.__defaultValue = playerClient;
            a_udpAddress.__defaultValue = udpAddress;
		
        }

        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
		{
			if(dic == null){dic = new Dictionary<WeProto, int>();}
            
			return dic;
		}
        #endregion
        #region  fieldType id
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null) return _title4;
            _title4 = new ATitle4(this, 0, 0, 9, 102, title: "Send_630玩家选择");
            return _title4;
        }
        #endregion
        #region fields[22,+8]
        /// <summary>
        /// The [AField] attribute index 22 below matches the index the runtime descriptor uses in
        /// GetWeFieldDic.
        /// </summary>
        static AField a_o_playerId;
        WeField o__o_playerId;
        /// <summary>
        /// playerId
        /// </summary>
        [AField(22, "playerId", "", 10)]
        public string o_playerId;

					
        /// <summary>
        /// The documented values are 1=hero, 2=weapon and 3=skill, so the default 0 is none of
        /// them.
        /// </summary>
        static AField a_o_selectType;
        WeField o__o_selectType;
        /// <summary>
        /// 选择类型
        /// 1=英雄，2=武器，3=技能
        /// </summary>
        [AField(26, "选择类型", "1=英雄，2=武器，3=技能", 10)]
        public byte o_selectType=0;

					
        static AField a_o_selectIndex;
        WeField o__o_selectIndex;
        /// <summary>
        /// index
        /// </summary>
        [AField(28, "index", "", 10)]
        public byte o_selectIndex=1;

					
        static AField a_o_asetsPathId;
        WeField o__o_asetsPathId;
        /// <summary>
        /// asetsPathId
        /// </summary>
        [AField(30, "asetsPathId", "", 10)]
        public CInt4 o_asetsPathId;
		
        static AField a_ee_connectType;
        WeField o__ee_connectType;
		
        static AField a_playerClient;
        WeField o__playerClient;
		
        static AField a_udpAddress;
        WeField o__udpAddress;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            if (this.__fieldIndex_fieldDic.Count > 0)
            {
                return this.__fieldIndex_fieldDic;
            }
// Seven descriptors are created under the single check on a_o_playerId. Selection fields use
// indices 22, 26, 28 and 30, and the connection fields keep 566-568.
if(a_o_playerId == null)
{
 a_o_playerId = new AField(22, "o_playerId", "playerId", "", typeof (string), EBaseType.STRING, typeof (string), EBaseType.STRING, typeof (string), EBaseType.STRING, EFieldWeType._noEnum, EMatType._0);
    a_o_selectType = new AField(26, "o_selectType", "选择类型", "1=英雄，2=武器，3=技能", typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, EFieldWeType._noEnum, EMatType._0);
    a_o_selectIndex = new AField(28, "o_selectIndex", "index", "", typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, EFieldWeType._noEnum, EMatType._0);
    // The asset path is described as EBaseType.I4 with the same CInt4 type that the type ids use.
    a_o_asetsPathId = new AField(30, "o_asetsPathId", "asetsPathId", "", typeof (CInt4), EBaseType.I4, typeof (CInt4), EBaseType.I4, typeof (CInt4), EBaseType.I4, EFieldWeType._noEnum, EMatType._0);
a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, typeof (byte), EBaseType.BYTE, EFieldWeType._noEnum, EMatType._0);
    a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, typeof (IPlayerClient), EBaseType.OBJ, EFieldWeType. _10, EMatType._0);
    a_udpAddress = new AField(568, "udpAddress", "", "", typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, typeof (System.Net.IPEndPoint), EBaseType.OBJ, EFieldWeType._noEnum, EMatType._0);
}
if(o__o_playerId == null)
{
 o__o_playerId = new WeField(this, a_o_playerId);
        o__o_selectType = new WeField(this, a_o_selectType);
        o__o_selectIndex = new WeField(this, a_o_selectIndex);
        o__o_asetsPathId = new WeField(this, a_o_asetsPathId);
 o__ee_connectType = new WeField(this, a_ee_connectType);
        o__playerClient = new WeField(this, a_playerClient);
        o__udpAddress = new WeField(this, a_udpAddress);
}
 // Index keys follow the attribute indices. The name keys below use the o_-prefixed member names,
 // not the display names given in the [AField] attributes.
 this.__fieldIndex_fieldDic[22] = o__o_playerId;
            this.__fieldIndex_fieldDic[26] = o__o_selectType;
            this.__fieldIndex_fieldDic[28] = o__o_selectIndex;
            this.__fieldIndex_fieldDic[30] = o__o_asetsPathId;
this.__fieldIndex_fieldDic[566] = o__ee_connectType;
            this.__fieldIndex_fieldDic[567] = o__playerClient;
            this.__fieldIndex_fieldDic[568] = o__udpAddress;

           this. __fieldName_fieldDic["o_playerId"] = o__o_playerId;
            this.__fieldName_fieldDic["o_selectType"] = o__o_selectType;
            this.__fieldName_fieldDic["o_selectIndex"] = o__o_selectIndex;
            this.__fieldName_fieldDic["o_asetsPathId"] = o__o_asetsPathId;
this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
            this.__fieldName_fieldDic["playerClient"] = o__playerClient;
            this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
             return this.__fieldIndex_fieldDic;
        }
		
		public override void GetTableShowData()
		{
			GetWeFieldDic();
			// As in the other classes, the first descriptor's tableShow decides for all seven,
			// since they are assigned together.
			if (a_o_playerId.tableShow == null)
			{
				a_o_playerId.tableShow = new ATableShow(a_o_playerId, EFieldShowType.Client, "0", "100");
				a_o_selectType.tableShow = new ATableShow(a_o_selectType, EFieldShowType.Client, "0", "100");
				a_o_selectIndex.tableShow = new ATableShow(a_o_selectIndex, EFieldShowType.Client, "0", "100");
				a_o_asetsPathId.tableShow = new ATableShow(a_o_asetsPathId, EFieldShowType.Client, "0", "100");
	a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Client, "0", "100");
				a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Client, "0", "100");
				a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Client, "0", "100");
			}
		}

        public override object this[int fieldIndex]
        {
            get 
            {
                    // Setting index 26 to the int 2 stores byte 2 in o_selectType, and a later get
                    // of 26 returns that byte boxed.
                    switch(fieldIndex){
case 22:
return o_playerId;
case 26:
return o_selectType;
case 28:
return o_selectIndex;
case 30:
return o_asetsPathId;
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
default: return 0;
                }
            }
			set{
				bool setSuccess = false;
                try
                {
					switch(fieldIndex){
case 22:
// Convert.ToString turns any value into text: 42 becomes "42", and null becomes an empty string.
o_playerId = Convert.ToString(value);
					break;
				case 26:
o_selectType = Convert.ToByte(value);
					break;
				case 28:
// Same byte conversion as o_selectType: 0-255 is stored, and a larger value is logged with the
// field left unchanged.
o_selectIndex = Convert.ToByte(value);
					break;
				case 30:
// Direct cast, so a value that is not a CInt4 throws and is logged by the catch block.
o_asetsPathId = (CInt4)value;
					break;
				case 566:
ee_connectType = Convert.ToByte(value);
					break;
				case 567:
playerClient = (IPlayerClient)value;
					break;
				case 568:
udpAddress = (System.Net.IPEndPoint)value;
					break;
					}
				}
                catch (Exception ex)
                {
					System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace(true);
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField wf = __fieldIndex_fieldDic[fieldIndex];
                        // The WeField passed to the formatted message identifies which of the
                        // seven fields rejected the value.
                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", wf, value), ex,ss);
                    }
                    else
                    {
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), ex,ss);
                    }
                }
			}

        }
                #region addLog
        #endregion
        #endregion
        #region fieldsCode


        #region  region_get_new_empty_content
        /// <summary>
        /// 根据字段名获取一个新对象用于给data赋值
        /// </summary>
        /// <param name="fieldIndex"></param>
        /// <param name="len1"></param>
        /// <param name="len2"></param>
        /// <returns></returns>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            // Covers all seven indices, matching the indexer getter case for case.
            switch(fieldIndex){
case 22:
return o_playerId;
case 26:
return o_selectType;
case 28:
return o_selectIndex;
case 30:
return o_asetsPathId;
case 566:
return ee_connectType;
case 567:
return playerClient;
case 568:
return udpAddress;
default: return 0;
            }
        }
		#endregion
		
		#endregion
    }
}
