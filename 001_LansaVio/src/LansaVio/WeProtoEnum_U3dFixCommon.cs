using CSUtils;
using CSUtils.WeProtoCore;
using AutoCode;

namespace LansaVio
{
    /// <summary>
    /// 枚举类型,手动创建
    /// </summary>
    public enum ERoomType
    {
        /// <summary>
        /// The values are 3, 5 and 9, not a sequence. default(ERoomType) is 0, which names no
        /// member, so an unset m_currRoomType will not match any case here.
        /// </summary>
        Free = 3,
        Moba = 5,
        Mmo = 9

    }

    /// <summary>
    ///游戏结束的类型
    /// </summary>
    public enum E_GameEndType
    {

        /// <summary>
        /// 0  正常游戏
        /// </summary>
        e00_正常游戏 = 0,

        /// <summary>
        /// 1,   匹配不成功,平局
        /// </summary>
        e01_匹配不成功_平局,

        /// <summary>
        ///  2   玩家投降认输   玩家位置胜负
        /// </summary>
        e02_玩家投降认输_玩家位置胜负,


        /// <summary>
        /// 3   boss死亡   玩家位置胜负
        /// </summary>
        e03_boss死亡_玩家位置胜负,





        /// <summary>
        ///  4 游戏结束     数据胜负
        /// </summary>
        e04_游戏结束_数据胜负,

        /// <summary>
        /// 5强制退出     ,   玩家位置胜负
        /// </summary>
        e05_强制退出_玩家位置胜负 = 6,
    }


    /// <summary>
    /// 连接连接类型
    /// </summary>
    public enum EConnectType
    {

        /// <summary>
        /// This has the implicit value 0, so an EConnectType field that was never assigned reads as
        /// e00_null.
        /// </summary>
        e00_null,

        /// <summary>
        /// 1 TCP连接
        /// </summary>
        e01_Tcp = 1,

        /// <summary>
        /// 2 UDP连接,远程使用
        /// </summary>
        e02_Udp = 2,

        /// <summary>
        /// 3 Web连接
        /// </summary>
        e3_Web = 3,
    }
}


namespace LansaVio
{

    /// <summary>
    /// 玩家基类
    /// </summary>
    public interface IPlayerClient
    {
        /// <summary>
        /// 是否电脑玩家
        /// </summary>
        bool m_isComputerPlayer { get; }

        //玩家信息,-----------------------------公共数据

        /// <summary>
        /// 玩家Id
        /// </summary>

        string o_id { get; }

        /// <summary>
        /// 玩家昵称
        /// </summary>
        string o_name { get; }

        /// <summary>
        /// 玩家头像
        /// </summary>
        string o_headPortrait { get; }

        /// <summary>
        /// 玩家的UDP链接地址
        /// </summary>
        System.Net.IPEndPoint m_udpAddress { get; }

        //玩家信息,-----------------------------单场游戏数据,离开后会清除

        /// <summary>
        /// 玩家所属的房间Id,一个玩家只能进入一个房间
        /// </summary>
        ushort m_roomId { get; set; }

        /// <summary>
        /// 当前房间类型
        /// </summary>
        ERoomType m_currRoomType { get; }

        /// <summary>
        /// 是否已经进入了游戏房间
        /// </summary>
        bool m_isEnterRoom
        {
            // This property is get-only on the contract, so callers cannot mark a player as
            // entered through this interface. By contrast, m_roomId above is settable.
            get;
        }

        /// <summary>
        /// 发送消息,消息封装.
        /// </summary>
        /// <param name="msg"></param>
        void Send(IIProtocol msg);

        /// <summary>
        /// 客户端提示信息
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        void SendTipsView(string title, string msg);
    }
}
