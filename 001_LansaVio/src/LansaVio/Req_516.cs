/*
 * Describes one request message as five numbered fields and exposes them to a generic protocol
 * layer by index and by name. GetWeFieldDic builds the static AField metadata once per class and
 * the WeField wrappers for each instance, then fills the index and name dictionaries. InitData and
 * GetTableShowData depend on that step having run. Values move in and out through the int indexer,
 * which converts them to each field's declared type and logs bad input instead of throwing. The
 * field numbers 21, 23, 566, 567 and 568 must agree across the attributes, GetWeFieldDic, the
 * indexer and GetNewFieldObj.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

using CSUtils;
using CSUtils.Tools;
using CSUtils.WeProtoCore;
using Org.Json;


namespace LansaVio
{
  /// <summary>
  /// 退出或解散队伍
  /// </summary>
  [Serializable]
  [ATitle4(0, 0, 9, 15, "Send_516退出或解散队伍Req", null, null, null, 1, EFileType.Req)]
  public class Req_516退出或解散队伍 : IIProtocol
  {
    private const string _tag = "Req_516退出或解散队伍";
    //------------------
    public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 15);
    /// <summary>
    /// The id and tag must match the numbers and text in the ATitle4 attribute and in GetTitle4,
    /// because all three describe the same message kind (0, 0, 9, 15).
    /// </summary>
    public static readonly string m__TypeTag = "Send_516退出或解散队伍Req";
    //----------------
    public override CInt4 m__typeId { get { return m__TypeId; } }
    public override string m__typeTag { get { return m__TypeTag; } }
    
    [AField(21, "", "", 10)]
    public UInt16 o_roomId = 0;	//中间服务器房间id。
    /// <summary>
    /// AField metadata is static, so every instance shares it. Only the WeField wrappers are per
    /// instance.
    /// </summary>
    private static AField a_o_roomId = null;
    private WeField o__o_roomId = null;

    [AField(23, "", "", 10)]
    public String o_playerId;	//退出玩家id
    private static AField a_o_playerId = null;
    private WeField o__o_playerId = null;
    
    /// <summary>
    /// 用于与网关服务器保持连接的参数。
    /// </summary>
    private static AField a_ee_connectType = null;
    private WeField o__ee_connectType = null;

     /// <summary>
    /// 游戏玩家对线。
    /// </summary>
    private static AField a_playerClient = null;
    private WeField o__playerClient = null;

    /// <summary>
    /// 玩家udp地址
    /// </summary>
    private static AField a_udpAddress = null;
    private WeField o__udpAddress = null;

    public override WeProto GetNewObj(){ return new Req_516退出或解散队伍(); }

    //清空数据
    protected override void ClearData0(){ InitData(); }


    /// <summary>
    /// GetWeFieldDic must run before the __defaultValue writes, because the static AField objects
    /// stay null until it first builds them. On a fresh class the writes would otherwise throw a
    /// NullReferenceException.
    /// </summary>
    public void InitData()
    {
      this.o_roomId = 0;
      this.o_playerId = "";
      this.ee_connectType = 0;
      this.playerClient = null;
      this.udpAddress = null;
      this.GetWeFieldDic();
      a_o_roomId.__defaultValue = this.o_roomId;
      a_o_playerId.__defaultValue = this.o_playerId;
      a_ee_connectType.__defaultValue = this.ee_connectType;
      a_playerClient.__defaultValue = this.playerClient;
      a_udpAddress.__defaultValue = this.udpAddress;
    }

    /// <summary>
    /// This message holds no nested protocol objects. It returns the given dictionary unchanged, or
    /// a new empty one when null is passed.
    /// </summary>
    public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
    {
      if (dic == null) { dic = new Dictionary<WeProto, int>(); }
      return dic;
    }
    
    public override ATitle4 GetTitle4()
    {
      // The title is cached statically, so the one built for the first instance that asks is
      // returned to all later callers.
      if (_title4 != null) { return _title4; }
      _title4 = new ATitle4(this, 0, 0, 9, 15, "Send_516退出或解散队伍Req", null, null, "", 1, EFileType.Req);
      return _title4;
    }
    private static ATitle4 _title4 = null;

    public override Dictionary<int, WeField> GetWeFieldDic()
    {
      // A non-empty index map means this instance was already set up, so all build steps are
      // skipped.
      if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }
      //1.-------------------------
      if (a_o_roomId == null)
      {
      // These objects are built once per class. Their ids and names must match the AField
      // attributes and the indexer cases.
      a_o_roomId = new AField(21, "o_roomId", "", "", typeof(System.UInt16), EBaseType.eUInt16, typeof(System.UInt16), EBaseType.eUInt16, typeof(System.UInt16), EBaseType.eUInt16, EFieldWeType.单个, EMatType.Normal);
      a_o_playerId = new AField(23, "o_playerId", "", "", typeof(System.String), EBaseType.eString, typeof(System.String), EBaseType.eString, typeof(System.String), EBaseType.eString, EFieldWeType.单个, EMatType.Normal);
      a_ee_connectType = new AField(566, "ee_connectType", "", "", typeof(System.Byte), EBaseType.eByte, typeof(System.Byte), EBaseType.eByte, typeof(System.Byte), EBaseType.eByte, EFieldWeType.单个, EMatType.Normal);
      a_playerClient = new AField(567, "playerClient", "游戏玩家对线", "", typeof(IPlayerClient), EBaseType.eClass, typeof(IPlayerClient), EBaseType.eClass, typeof(IPlayerClient), EBaseType.eClass, EFieldWeType.Socket对象, EMatType.Normal);
      a_udpAddress = new AField(568, "udpAddress", "", "", typeof(IPEndPoint), EBaseType.eClass, typeof(IPEndPoint), EBaseType.eClass, typeof(IPEndPoint), EBaseType.eClass, EFieldWeType.单个, EMatType.Normal);
      }
      //2.-------------------------
      if (o__o_roomId == null)
      {
      o__o_roomId = new WeField(this, a_o_roomId);
      o__o_playerId = new WeField(this, a_o_playerId);
      o__ee_connectType = new WeField(this, a_ee_connectType);
      o__playerClient = new WeField(this, a_playerClient);
      o__udpAddress = new WeField(this, a_udpAddress);
      }
      //3.-------------------------
      __fieldIndex_fieldDic[21] = o__o_roomId;
      // Both dictionaries point at the same WeField objects, so a lookup by index or by name
      // reaches one wrapper.
      __fieldIndex_fieldDic[23] = o__o_playerId;
      __fieldIndex_fieldDic[566] = o__ee_connectType;
      __fieldIndex_fieldDic[567] = o__playerClient;
      __fieldIndex_fieldDic[568] = o__udpAddress;
      //4.-------------------------
      __fieldName_fieldDic["o_roomId"] = o__o_roomId;
      __fieldName_fieldDic["o_playerId"] = o__o_playerId;
      __fieldName_fieldDic["ee_connectType"] = o__ee_connectType;
      __fieldName_fieldDic["playerClient"] = o__playerClient;
      __fieldName_fieldDic["udpAddress"] = o__udpAddress;
      //5.-------------------------
      return __fieldIndex_fieldDic;
    }

    public override void GetTableShowData()
    {
      GetWeFieldDic();
      // The o_roomId entry guards all five. Once its tableShow is set, the others were set in the
      // same pass.
      if (a_o_roomId.tableShow == null)
      {
      a_o_roomId.tableShow = new ATableShow(a_o_roomId, EFieldShowType.Normal, "0", "100", null, 0x0, "");
      a_o_playerId.tableShow = new ATableShow(a_o_playerId, EFieldShowType.Normal, "0", "100", null, 0x0, "");
      a_ee_connectType.tableShow = new ATableShow(a_ee_connectType, EFieldShowType.Normal, "0", "100", null, 0x0, "");
      a_playerClient.tableShow = new ATableShow(a_playerClient, EFieldShowType.Normal, "0", "100", null, 0x0, "");
      a_udpAddress.tableShow = new ATableShow(a_udpAddress, EFieldShowType.Normal, "0", "100", null, 0x0, "");
      }
    }

    public override object this[int fieldIndex]
    {
      get
      {
        switch (fieldIndex)
        {
          case 21: return o_roomId;
          case 23: return o_playerId;
          case 566: return ee_connectType;
          case 567: return playerClient;
          case 568: return udpAddress;
        }
        // An index with no case yields a boxed int 0, not null.
        return 0;
      }
      set
      {
        bool isOK = false;
        try
        {
          // An index with no case changes nothing and logs nothing.
          switch (fieldIndex)
          {
            case 21:
              // Convert.ToUInt16 throws OverflowException outside 0 to 65535. Setting 70000 is
              // therefore caught below, and o_roomId keeps its old value.
              this.o_roomId = Convert.ToUInt16(value); break;
            case 23:
              this.o_playerId = Convert.ToString(value); break;
            case 566:
              this.ee_connectType = Convert.ToByte(value); break;
            case 567:
              // A value of the wrong type throws InvalidCastException and is logged. Null is
              // accepted and clears the field.
              this.playerClient = (IPlayerClient)value; break;
            case 568:
              this.udpAddress = (IPEndPoint)value; break;
          }
        }
        catch(Exception ex)
        {
          StackTrace trace = new StackTrace(true);
          // The index map may still be empty if GetWeFieldDic has not run, so the raw index is
          // logged in that case.
          if(__fieldIndex_fieldDic.ContainsKey(fieldIndex))
          {
            WeField field = __fieldIndex_fieldDic[fieldIndex];
            CLog.Ex(_tag, $"设置数据错误......field={field}.....value={value}", ex, trace);
          }
          else
          {
            CLog.Ex(_tag, $"设置数据错误......index={fieldIndex}.....value={value}", ex, trace);
          }
        }
      }
    }

    /// <summary>
    /// Returns the field's current value, not a new object. The length parameters are unused.
    /// </summary>
    public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
    {
      switch (fieldIndex)
      {
        case 21: return this.o_roomId;
        case 23: return this.o_playerId;
        case 566: return this.ee_connectType;
        case 567: return this.playerClient;
        case 568: return this.udpAddress;
      }
      return 0;
    }
  }
}
