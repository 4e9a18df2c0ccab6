/*
 * Defines the request message type for matching, identified by the four-part id 0,0,3,9 and its
 * tag, and exposes its seven fields to the CSUtils.WeProtoCore framework by numeric index and by
 * name. InitData resets every field and, through GetWeFieldDic, records those reset values as each
 * field's default in static AField descriptors that all instances share. GetWeFieldDic builds the
 * descriptors once per type and the WeField wrappers once per instance, then fills the index and
 * name maps. The indexer and GetNewFieldObj read and write fields by those same indexes, so an
 * index added to one switch needs matching entries in all of them.
 */
using System;
using System.Collections.Generic;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Net;

namespace LansaVio
{
    /// <summary>
    /// 匹配.Req
    /// </summary>
    [ATitle4(0,0,3,9,"单人匹配.Req",null,null,null)]
    [Serializable]
    public class Req_500SingleMatching : IIProtocol
    {
        /// <summary>
        /// Log tag passed to CLog.Ex when the indexer setter fails to convert a value.
        /// </summary>
        const string _tag="Req_500SingleMatching";
        /// <summary>
        /// The same four numbers are repeated in the ATitle4 attribute and in GetTitle4, so a
        /// change here should be made in all three places.
        /// </summary>
        public static readonly CInt4 m__TypeId=CInt4.Get(0,0,3,9);
        public static readonly string m__TypeTag="单人匹配.Req";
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
        /// Factory for a blank instance of this same message type; the field initializers already
        /// give it syncTime 50 and roomPlayerMaxNumber 10 before any InitData call.
        /// </summary>
        public override WeProto GetNewObj()
        {
            return new Req_500SingleMatching();
        }

        /// <summary>
        /// Title built lazily by GetTitle4 and then shared by every instance of the type.
        /// </summary>
        static ATitle4 _title4;


        /// <summary>
        /// Clearing an instance re-runs InitData, so a cleared message and a freshly initialised
        /// one hold identical values.
        /// </summary>
        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets each field, then calls GetWeFieldDic before writing __defaultValue, because the
        /// static a_ descriptors stay null until that call creates them; without it the first write
        /// would throw a NullReferenceException.
        /// </summary>
        public void InitData()
        {

            gamePackageName="";
            // These match the field initializers, 50 and 10, so a reset message equals a new one.
            syncTime=50;
            roomPlayerMaxNumber=10;
            roomType=ERoomType.Free;
            ee_connectType=0;
            playerClient=null;
            udpAddress=null;

            GetWeFieldDic();
            // The descriptors are static, so these defaults are shared by all instances and each
            // InitData call overwrites them with the values it has just set.
            a_gamePackageName.__defaultValue=gamePackageName;
            a_syncTime.__defaultValue=syncTime;
            a_roomPlayerMaxNumber.__defaultValue=roomPlayerMaxNumber;
            a_roomType.__defaultValue=roomType;
            a_ee_connectType.__defaultValue=ee_connectType;
            a_playerClient.__defaultValue=playerClient;
            a_udpAddress.__defaultValue=udpAddress;

        }

        #region ProtoInfo
        /// <summary>
        /// The first number in each AField attribute, 11, 14, 17 and 20, is the index used as a key
        /// in GetWeFieldDic, the indexer and GetNewFieldObj.
        /// </summary>
        [AField(11, "包名", "", 10)]
        public string gamePackageName;
        [AField(14, "", "", 10)]
        public byte syncTime=50;
        [AField(17, "maxNumber", "", 10)]
        public byte roomPlayerMaxNumber=10;
        [AField(20, "roomType", "", 10)]
        public ERoomType roomType;


        /// <summary>
        /// No field of this message is itself a WeProto, so nothing is added; the caller's
        /// dictionary, or a new empty one when null is passed, comes back unchanged.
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
        /// Builds the title on the first call, passing the calling instance, and returns that same
        /// object on every later call from any instance.
        /// </summary>
        public override ATitle4 GetTitle4()
        {
            if(_title4!=null)
            {
                return _title4;
            }
            _title4=new ATitle4(this,0,0,3,9,"单人匹配.Req",null,null,"");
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
            // Each descriptor carries the index, name, display label, declared, element and
            // storage types and a serialize mode; playerClient is the only one marked
            // EasySerialize, the rest use OneParam.
            if (a_gamePackageName == null)
            {
                a_gamePackageName=new AField(11, "gamePackageName", "包名", "", typeof(string), EBaseType.String,typeof(string), EBaseType.String,typeof(string), EBaseType.String,EFieldWeType.OneParam,EMatType.Null);
                a_syncTime=new AField(14, "syncTime", "", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_roomPlayerMaxNumber=new AField(17, "roomPlayerMaxNumber", "maxNumber", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_roomType=new AField(20, "roomType", "roomType", "Free◙Moba◙Mmo◙", typeof(ERoomType), EBaseType.EnumInt32,typeof(ERoomType), EBaseType.EnumInt32,typeof(ERoomType), EBaseType.EnumInt32,EFieldWeType.OneParam,EMatType.Null);
                a_ee_connectType=new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,typeof(byte), EBaseType.Byte,EFieldWeType.OneParam,EMatType.Null);
                a_playerClient=new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.Object,typeof(IPlayerClient), EBaseType.Object,typeof(IPlayerClient), EBaseType.Object,EFieldWeType.EasySerialize,EMatType.Null);
                a_udpAddress=new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.Object,typeof(IPEndPoint), EBaseType.Object,typeof(IPEndPoint), EBaseType.Object,EFieldWeType.OneParam,EMatType.Null);
            }
            // Wrappers bind this instance to the shared descriptors and are created once per
            // instance.
            if(o__gamePackageName==null)
            {
                o__gamePackageName=new WeField(this, a_gamePackageName);
                o__syncTime=new WeField(this, a_syncTime);
                o__roomPlayerMaxNumber=new WeField(this, a_roomPlayerMaxNumber);
                o__roomType=new WeField(this, a_roomType);
                o__ee_connectType=new WeField(this, a_ee_connectType);
                o__playerClient=new WeField(this, a_playerClient);
                o__udpAddress=new WeField(this, a_udpAddress);
            }

            // Both maps point at the same WeField objects, so looking up index 14 or the name
            // syncTime yields one object.
            __fieldIndex_fieldDic[11]=o__gamePackageName;
            __fieldIndex_fieldDic[14]=o__syncTime;
            __fieldIndex_fieldDic[17]=o__roomPlayerMaxNumber;
            __fieldIndex_fieldDic[20]=o__roomType;
            __fieldIndex_fieldDic[566]=o__ee_connectType;
            __fieldIndex_fieldDic[567]=o__playerClient;
            __fieldIndex_fieldDic[568]=o__udpAddress;

            __fieldName_fieldDic["gamePackageName"]=o__gamePackageName;
            __fieldName_fieldDic["syncTime"]=o__syncTime;
            __fieldName_fieldDic["roomPlayerMaxNumber"]=o__roomPlayerMaxNumber;
            __fieldName_fieldDic["roomType"]=o__roomType;
            __fieldName_fieldDic["ee_connectType"]=o__ee_connectType;
            __fieldName_fieldDic["playerClient"]=o__playerClient;
            __fieldName_fieldDic["udpAddress"]=o__udpAddress;
            return __fieldIndex_fieldDic;
        }
        static AField a_gamePackageName;
        WeField o__gamePackageName;
        static AField a_syncTime;
        WeField o__syncTime;
        static AField a_roomPlayerMaxNumber;
        WeField o__roomPlayerMaxNumber;
        static AField a_roomType;
        WeField o__roomType;
        static AField a_ee_connectType;
        WeField o__ee_connectType;
        static AField a_playerClient;
        WeField o__playerClient;
        static AField a_udpAddress;
        WeField o__udpAddress;

        /// <summary>
        /// Calls GetWeFieldDic first so the descriptors exist, then attaches grid-column display
        /// settings once per type; the null check on the first descriptor stands in for all seven.
        /// </summary>
        public override void GetTableShowData()
        {
            GetWeFieldDic();
            if (a_gamePackageName.tableShow == null)
            {
                a_gamePackageName.tableShow=new ATableShow(a_gamePackageName,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_syncTime.tableShow=new ATableShow(a_syncTime,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_roomPlayerMaxNumber.tableShow=new ATableShow(a_roomPlayerMaxNumber,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_roomType.tableShow=new ATableShow(a_roomType,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_ee_connectType.tableShow=new ATableShow(a_ee_connectType,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_playerClient.tableShow=new ATableShow(a_playerClient,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
                a_udpAddress.tableShow=new ATableShow(a_udpAddress,EFieldShowType.DataGridViewColumn, "0", "100", null, 0, "");
            }
        }

        /// <summary>
        /// Reads a field by index; an unknown index returns a boxed int 0 rather than null or an
        /// exception.
        /// </summary>
        public override object this[int fieldIndex]
        {
            get
            {
                switch(fieldIndex)
                {
                    
                    case 11: return gamePackageName;
                    case 14: return syncTime;
                    case 17: return roomPlayerMaxNumber;
                    case 20: return roomType;
                    case 566: return ee_connectType;
                    case 567: return playerClient;
                    case 568: return udpAddress;
                    
                    default: return 0;
                }
            }
            // Converts the incoming object with Convert: a value of "50" for index 14 parses to
            // syncTime 50, while 300 throws OverflowException, which is caught and logged, leaving
            // syncTime unchanged. An unknown index changes nothing.
            set
            {
                try
                {
                    switch (fieldIndex)
                    {
                        case 11: gamePackageName =Convert.ToString(value); break;
                        case 14: syncTime =Convert.ToByte(value); break;
                        case 17: roomPlayerMaxNumber =Convert.ToByte(value); break;
                        // Any Int32 is accepted and cast, including numbers that match no
                        // ERoomType member.
                        case 20: roomType =(ERoomType)Convert.ToInt32(value); break;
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
        /// For this message every known index returns the field's current value and len1 and len2
        /// are not used; unknown indexes return 0, as in the getter.
        /// </summary>
        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                
                case 11: return gamePackageName;
                case 14: return syncTime;
                case 17: return roomPlayerMaxNumber;
                case 20: return roomType;
                case 566: return ee_connectType;
                case 567: return playerClient;
                case 568: return udpAddress;
                
                default: return 0;
            }
        }

    }// end
}
