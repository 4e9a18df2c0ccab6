/*
 * Defines a response message with the same five numbered fields as its request counterpart, under
 * its own type id (0, 0, 9, 17). Static AField metadata is created once per class and per-instance
 * WeField wrappers once per object. Both are registered in an index map and a name map that the
 * rest of the protocol layer uses for lookup. Reads and writes go through the int indexer, which
 * converts values to the declared field types and swallows conversion errors after logging them.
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
  /// 离队通知
  /// </summary>
  [Serializable]
  [ATitle4(0, 0, 9, 17, "Send_516退出队伍Resp", null, null, null, 1, EFileType.Req)]
  public class Resp_516退出队伍 : IIProtocol
  {
    private const string _tag = "Resp_516退出队伍";
    //------------------
    public static readonly CInt4 m__TypeId = CInt4.Get(0, 0, 9, 17);
    /// <summary>
    /// The id and tag must equal the values in the ATitle4 attribute and in GetTitle4, or the
    /// message kind is described inconsistently.
    /// </summary>
    public static readonly string m__TypeTag = "Send_516退出队伍Resp";
    //----------------
    public override CInt4 m__typeId { get { return m__TypeId; } }
    public override string m__typeTag { get { return m__TypeTag; } }
    
    [AField(21, "", "", 10)]
    public UInt16 o_roomId = 0;	//中间服务器房间id。
    /// <summary>
    /// Shared by all instances, so a __defaultValue written here applies class-wide.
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

    /// <summary>
    /// Lets the protocol layer create an empty instance of this type without naming the class.
    /// </summary>
    public override WeProto GetNewObj(){ return new Resp_516退出队伍(); }

    //清空数据
    protected override void ClearData0(){ InitData(); }


    /// <summary>
    /// Reset runs in this order on purpose: fields first, then GetWeFieldDic so the static metadata
    /// exists, then the defaults are copied onto it. Writing __defaultValue before that call would
    /// dereference null on first use.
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
    /// This message has no child protocol objects to report. A null argument gets a new empty
    /// dictionary.
    /// </summary>
    public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
    {
      if (dic == null) { dic = new Dictionary<WeProto, int>(); }
      return dic;
    }
    
    public override ATitle4 GetTitle4()
    {
      // The title is built once from whichever instance asks first and then reused.
      if (_title4 != null) { return _title4; }
      _title4 = new ATitle4(this, 0, 0, 9, 17, "Send_516退出队伍Resp", null, null, "", 1, EFileType.Req);
      return _title4;
    }
    private static ATitle4 _title4 = null;

    public override Dictionary<int, WeField> GetWeFieldDic()
    {
      // Skips every step once this instance's index map is filled.
      if (__fieldIndex_fieldDic.Count > 0) { return __fieldIndex_fieldDic; }
      //1.-------------------------
      if (a_o_roomId == null)
      {
      // Metadata is created only on the first call for the class. Later instances reuse it.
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
      // The numeric keys must equal the AField ids above and the indexer cases.
      __fieldIndex_fieldDic[23] = o__o_playerId;
      __fieldIndex_fieldDic[566] = o__ee_connectType;
      __fieldIndex_fieldDic[567] = o__playerClient;
      __fieldIndex_fieldDic[568] = o__udpAddress;
      //4.-------------------------
      __fieldName_fieldDic["o_roomId"] = o__o_roomId;
      // The name keys are the field names passed to AField, so lookups by name and by index return
      // the same wrapper.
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
      // The tableShow of o_roomId serves as the flag for all five fields, since they are assigned
      // together.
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
          // Returns the stored value boxed in its own type, such as UInt16 for 21 and String for
          // 23.
          case 21: return o_roomId;
          case 23: return o_playerId;
          case 566: return ee_connectType;
          case 567: return playerClient;
          case 568: return udpAddress;
        }
        // An unrecognised index falls through to a boxed int 0.
        return 0;
      }
      set
      {
        bool isOK = false;
        try
        {
          switch (fieldIndex)
          {
            case 21:
              // A value such as 70000 exceeds UInt16 and throws OverflowException. The catch logs
              // it and o_roomId is left unchanged.
              this.o_roomId = Convert.ToUInt16(value); break;
            case 23:
              this.o_playerId = Convert.ToString(value); break;
            case 566:
              this.ee_connectType = Convert.ToByte(value); break;
            case 567:
              // A wrong type fails the cast and is logged, while null clears the reference.
              this.playerClient = (IPlayerClient)value; break;
            case 568:
              this.udpAddress = (IPEndPoint)value; break;
          }
        }
        catch(Exception ex)
        {
          StackTrace trace = new StackTrace(true);
          // A field wrapper is used in the log only when the index map already contains this
          // index.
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
    /// Hands back the existing field value, not a freshly built object. len1 and len2 are ignored,
    /// and unknown indexes return a boxed int 0.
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
