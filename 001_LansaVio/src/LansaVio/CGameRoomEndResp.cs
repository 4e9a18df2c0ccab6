/*
 * Carries a single room id along with three inherited fields, and describes them to the CSUtils
 * protocol layer by field index (13, 566, 567, 568). Field metadata is static and built once per
 * class, while each instance holds its own WeField wrappers in index and name dictionaries.
 * GetWeFieldDic builds that state and must run before InitData or GetTableShowData touch the
 * static metadata. The indexer reads and writes fields by index, and its setter logs conversion
 * failures instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using LansaVio;
using CSUtils;
using CSUtils.ObjPool;
using CSUtils.WeProtoCore;
namespace LansaVio
{
 /// <summary>
 /// The type id 0,0,3,54 appears in the attribute, in m__TypeId and in GetTitle4, and all three
 /// must stay in agreement.
 /// </summary>
 [System.Serializable]
 [CSUtils.ATitle4(0, 0, 3, 54, "游戏房间结束Resp", null, null, null, (byte)1, EFileType.CS)]
 public class CGameRoomEndResp : IIProtocol
 {
  /// <summary>
  /// 房间Id
  /// </summary>
  [CSUtils.AField(13, "房间Id", "", (byte)10)]
  public short o_roomId;

  /// <summary>
  /// A single shared ATitle4, created on the first call to GetTitle4.
  /// </summary>
  static ATitle4 _title4;
  const string _tag = "CGameRoomEndResp";


  public override CInt4 m__typeId { get { return m__TypeId; } }
  public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 3, 54);
  public override string m__typeTag { get { return m__TypeTag; } }
  public static readonly string m__TypeTag = "游戏房间结束Resp";

  /// <summary>
  /// Produces a blank instance of the same type.
  /// </summary>
  public override WeProto GetNewObj() { return new CGameRoomEndResp(); }

  /// <summary>
  /// Clearing delegates to InitData, so a cleared object and a fresh one hold identical values.
  /// </summary>
  protected override void ClearData0()
  {
   this.InitData();
  }

  public void InitData()
  {
   this.o_roomId = (short)0;
   this.ee_connectType = (byte)0;
   this.playerClient = null;
   this.udpAddress = null;

   // This call guarantees the static a_* metadata exists before defaults are written to it; on a
   // first InitData those fields would otherwise be null. The recorded defaults are 0, 0, null and
   // null.
   this.GetWeFieldDic();
   a_o_roomId.__defaultValue = this.o_roomId;
   a_ee_connectType.__defaultValue = this.ee_connectType;
   a_playerClient.__defaultValue = this.playerClient;
   a_udpAddress.__defaultValue = this.udpAddress;
  }

  /// <summary>
  /// No fields are added, so the returned dictionary is either the caller's own or a new empty one.
  /// </summary>
  public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
  {
   if (dic == null) dic = new Dictionary<WeProto, int>();
   return dic;
  }

  public override ATitle4 GetTitle4()
  {
   if (_title4 != null) return _title4;
   _title4 = new ATitle4(this, 0, 0, 3, 54, "游戏房间结束Resp", null, null, "", (byte)1, EFileType.CS);
   return _title4;
  }

  /// <summary>
  /// Static AField holds metadata shared across the class; the instance WeField wraps that metadata
  /// for this object.
  /// </summary>
  static AField a_o_roomId;
  WeField o__o_roomId;
  static AField a_ee_connectType;
  WeField o__ee_connectType;
  static AField a_playerClient;
  WeField o__playerClient;
  static AField a_udpAddress;
  WeField o__udpAddress;

  public override Dictionary<int, WeField> GetWeFieldDic()
  {
   // A non-empty index dictionary means registration is already done, so this instance returns it
   // immediately.
   if (this.__fieldIndex_fieldDic.Count > 0) return this.__fieldIndex_fieldDic;
   // All four AFields are created together, which is why checking only a_o_roomId is enough.
   if (a_o_roomId == null)
   {
    a_o_roomId = new AField(13, "o_roomId", "房间Id", "", typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, typeof(short), EBaseType.Short, EFieldWeType.Normal_Base, EMatType.Null); a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, typeof(byte), EBaseType.Byte, EFieldWeType.Normal_Base, EMatType.Null); a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.I_Protocol, typeof(IPlayerClient), EBaseType.I_Protocol, typeof(IPlayerClient), EBaseType.I_Protocol, EFieldWeType.Protocol_Ref, EMatType.Null); a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.I_Protocol, typeof(IPEndPoint), EBaseType.I_Protocol, typeof(IPEndPoint), EBaseType.I_Protocol, EFieldWeType.Normal_Base, EMatType.Null);
   }
   if (o__o_roomId == null)
   {
    o__o_roomId = new WeField(this, a_o_roomId); o__ee_connectType = new WeField(this, a_ee_connectType); o__playerClient = new WeField(this, a_playerClient); o__udpAddress = new WeField(this, a_udpAddress);
   }

   // The same WeField is stored under its index and under its name, so both lookups agree.
   this.__fieldIndex_fieldDic[13] = o__o_roomId; this.__fieldIndex_fieldDic[566] = o__ee_connectType; this.__fieldIndex_fieldDic[567] = o__playerClient; this.__fieldIndex_fieldDic[568] = o__udpAddress;
   this.__fieldName_fieldDic["o_roomId"] = o__o_roomId; this.__fieldName_fieldDic["ee_connectType"] = o__ee_connectType; this.__fieldName_fieldDic["playerClient"] = o__playerClient; this.__fieldName_fieldDic["udpAddress"] = o__udpAddress;
   return this.__fieldIndex_fieldDic;
  }

  public override void GetTableShowData()
  {
   this.GetWeFieldDic();
   // The display settings are static, so the first instance to call this sets them for every
   // instance.
   if (a_o_roomId.tableShow == null)
   {
    a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Show, "0", "100", null, 0, ""); a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Show, "0", "100", null, 0, ""); a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Show, "0", "100", null, 0, ""); a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Show, "0", "100", null, 0, "");
   }
  }


  public override object this[int fieldIndex]
  {
   get
   {
    switch (fieldIndex)
    {
     case 13: return this.o_roomId;
     case 566: return this.ee_connectType;
     case 567: return this.playerClient;
     case 568: return this.udpAddress;
    }
    // An unknown index yields a boxed int 0, which looks identical to room id 0.
    return 0;
   }
   set
   {
    bool ret = false; WeField field = null;
    try
    {
     switch (fieldIndex)
     {
      // For example, setting index 13 to 40000 overflows short, and the exception is caught below
      // with o_roomId left unchanged. A wrong-typed object for index 567 or 568 fails its cast the
      // same way. An index with no case is ignored silently.
      case 13: this.o_roomId = System.Convert.ToInt16(value); break; case 566: this.ee_connectType = System.Convert.ToByte(value); break; case 567: this.playerClient = (IPlayerClient)value; break; case 568: this.udpAddress = (IPEndPoint)value; break;
     }
    }
    catch (Exception ee)
    {
     var st = new StackTrace(true);
     // If the dictionaries have not been built yet, the log falls back to reporting the bare
     // index.
     if (this.__fieldIndex_fieldDic.ContainsKey(fieldIndex))
     {
      field = this.__fieldIndex_fieldDic[fieldIndex];
      CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ee, st);
     }
     else
     {
      CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ee, st);
     }
    }
   }
  }

  /// <summary>
  /// Returns the field's current value, or a boxed 0 for an unknown index.
  /// </summary>
  public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
  {
   switch (fieldIndex)
   {
    case 13: return this.o_roomId;
    case 566: return this.ee_connectType;
    case 567: return this.playerClient;
    case 568: return this.udpAddress;
   }
   return 0;
  }
 }
}
