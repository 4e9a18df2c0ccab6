/*
 * Registers the game's network message types by calling a registrar callback once per type. The
 * parameterless overload runs two full passes: first with WeProto's own registrar, then with the
 * reflection-based one from ILWeProtoUtils. Each call passes four integers, a new instance of the
 * message class, a text label and two null delegates. The inline comments group the entries by the
 * third integer: 1 common, 2 social, 3 room and matching, 4 scene, 5 in-game, 8 team and 9 Moba.
 * One configuration template entry under 10, 4, 22 closes the list.
 */
using System;
using CSUtils;
using UnityEngine;
using AutoCode;
using AutoCodeConfig;
using M3ExcelToConfig;
using LansaVio;
using CSUtils.WeProtoCore;

namespace AutoCodeWeProto
{
    /// <summary>
    /// 数据类型,手动创建
    /// 类型注册 RegisterWeProtoType
    /// </summary>
    public class Register_U3dFixCommon
    {

        /// <summary>
        /// 类型注册
        /// </summary>
        public static void RegisterWeProtoType()
        {
            //a,内部注册
            RegisterWeProtoType(WeProto.RegisterWeProtoType);

            //b,反射注册
            RegisterWeProtoType(ILWeProtoUtils.RegisterWeProtoType);

        }

        /// <summary>
        /// 类型注册
        /// </summary>
        public static void RegisterWeProtoType(Action<int, int, int, int,
            WeProto, string,
            Func<object>, Func<object>> onRegisterWeProtoType)
        {
            // This runs once per callback, so the parameterless overload writes this log line
            // twice, once before each registration pass.
            CLog.i("AutoCodeWeProto", $"WeProto数据类型注册..........{nameof(Register_U3dFixCommon)}");

            //协议类型
            onRegisterWeProtoType(0, 0, 1, 0, new Dto_ProtoArr(), "Dto_FrameData.帧数据", null, null);

            //公共
            onRegisterWeProtoType(0, 0, 1, 1, new Req_heartbeat(), "心跳Req", null, null);
            // The heartbeat request and response take fourth values 1 and 2 under third value 1,
            // and value 3 is skipped, so fourth values need not be consecutive.
            onRegisterWeProtoType(0, 0, 1, 2, new Resp_heartbeat(), "心跳Resp", null, null);
            onRegisterWeProtoType(0, 0, 1, 4,
                 new Req_Login(), "账号密码登录Req", null, null); ;
            onRegisterWeProtoType(0, 0, 1, 5,
                 new Resp_Login(), "登录Resp", null, null); ;
            onRegisterWeProtoType(0, 0, 1, 6,
                 new Req_IdLogin(), "玩家Id登录Req", null, null); ;
            // Every registration here passes null for both Func<object> arguments, so the
            // registrar gets only the instance built on this line.
            onRegisterWeProtoType(0, 0, 1, 7,
                 new Resp_TipsView(), "CTipsViewResp", null, null); ;
            onRegisterWeProtoType(0, 0, 1, 8,
                 new Dto_Forwarding(), "消息转发", null, null);
            onRegisterWeProtoType(0, 0, 1, 9,
                new Msg_008_请求创建组队房间(), "Msg_008_请求创建组队房间", null, null);
            onRegisterWeProtoType(0, 0, 1, 10,
                new Msg_010_请求加入队伍(), "Msg_010_请求加入队伍", null, null);
            // The label is free text that this method never checks; here and for the entry at 14
            // it is a short placeholder string rather than a type name.
            onRegisterWeProtoType(0, 0, 1, 11,
         new Sync_PlayerInfo(), "ss", null, null);

            onRegisterWeProtoType(0, 0, 1, 12,
                new Msg_012_同意加入队伍(), "Msg_012_同意加入队伍", null, null);

            onRegisterWeProtoType(0, 0, 1, 13,
                new Dto_SceneData(), "Dto_SceneData", null, null);
            onRegisterWeProtoType(0, 0, 1, 14,
              new Msg_003_PlayerData(), "ssss", null, null);

            // Sync_Vote takes 54 under third value 1, and CGameRoomEndResp also takes 54 under
            // third value 3. Entries therefore differ only by the full four-number combination,
            // never by the fourth value alone.
            onRegisterWeProtoType(0, 0, 1, 54,
         new Sync_Vote(), "投票Sync_Vote", null, null);

            //关系链.SocialChainOp.
            onRegisterWeProtoType(0, 0, 2, 10,
                new Req_申请添加好友(), "申请添加好友", null, null);
            onRegisterWeProtoType(0, 0, 2, 11,
                new Resp_回复添加好友(), "回复添加好友", null, null);

            onRegisterWeProtoType(0, 0, 2, 13,
                new STC013_收到好友消息(), "收到好友消息", null, null);
            onRegisterWeProtoType(0, 0, 2, 15,
                new Req_发送好友是否在线(), "发送好友是否在线", null, null);
            onRegisterWeProtoType(0, 0, 2, 17,
                new Resp_回复好友是否在线(), "回复好友是否在线", null, null);

            onRegisterWeProtoType(0, 0, 2, 50,
                new STC050_附近的玩家(), "附近的玩家", null, null);



            //房间:MsgRoomOp
            onRegisterWeProtoType(0, 0, 3, 1,
                new Req_RoomVote(), "房间投票Req", null, null);
            onRegisterWeProtoType(0, 0, 3, 3,
                new Resp_RoomVote(), "房间投票Resp", null, null);
            onRegisterWeProtoType(0, 0, 3, 5,
                new Req_RecoverFrame(), "请求恢复帧数据.Req_RecoverFrame", null, null);
            onRegisterWeProtoType(0, 0, 3, 6,
                new Resp_RecoverFrame(), "请求恢复帧数据.Resp_RecoverFrame", null, null);

            // The matching requests and responses sit in adjacent pairs spaced apart: single 9/10,
            // team 13/14, and cancel 21/22.
            onRegisterWeProtoType(0, 0, 3, 9,
                new Req_500SingleMatching(), "单人匹配.Req", null, null);
            onRegisterWeProtoType(0, 0, 3, 10,
                new Resp_SingleMatching(), "单人匹配.Resp", null, null);
            onRegisterWeProtoType(0, 0, 3, 13,
                new Req_501TeamMatching(), "组队匹配_邀请其他玩家.Req", null, null);
            onRegisterWeProtoType(0, 0, 3, 14,
                new Resp_501TeamMatching(), "组队匹配_邀请其他玩家.Resp", null, null);

            onRegisterWeProtoType(0, 0, 3, 21,
                new Req_503CancelMatching(), "取消匹配.CCancelMatchingReq", null, null);
            onRegisterWeProtoType(0, 0, 3, 22,
                new Resp_503CancelMatching(), "取消匹配Resp", null, null);

            //重连仅限于net或应用，无论是否游戏中
            onRegisterWeProtoType(0, 0, 3, 35,
                new Req_DisconnectionAndReconnection(), "断线重连", null, null);
            onRegisterWeProtoType(0, 0, 3, 36,
                new Resp_DisconnectionAndReconnection(), "断线重连Resp", null, null);

            onRegisterWeProtoType(0, 0, 3, 45,
                 new Req_SetServerPlayer(), "指定服务器玩家", null, null);
            onRegisterWeProtoType(0, 0, 3, 46,
                 new Resp_SetServerPlayer(), "指定服务器玩家Resp", null, null);
            onRegisterWeProtoType(0, 0, 3, 48,
                new Resp_EnterGameRoom(), "进入游戏房间Resp", null, null);

            onRegisterWeProtoType(0, 0, 3, 51,
                new Req_ForceQuitGame(), "强制退出游戏", null, null);
            // Each request and its response sit on adjacent fourth values here: force quit at
            // 51/52 and room end at 53/54.
            onRegisterWeProtoType(0, 0, 3, 52,
             new CForceQuitGameResp(), "强制退出游戏Resp", null, null);
            onRegisterWeProtoType(0, 0, 3, 53,
                new Req_GameRoomEnd(), "游戏房间结束", null, null);
            onRegisterWeProtoType(0, 0, 3, 54,
                new CGameRoomEndResp(), "游戏房间结束Resp", null, null);


            //场景同步:BSceneOp. 
            onRegisterWeProtoType(0, 0, 4, 16,
                  new Sync_EnterScene(), "进入场景", null, null);


            //房间:Msg_MobaOp. 游戏房间.进入游戏房间.游戏中
            onRegisterWeProtoType(0, 0, 5, 11,
              new Send_540强制退出游戏(), "Send_540强制退出游戏", null, null);
            // Third value 5 holds in-game send messages at 11, 12 and 15, which are separate from
            // the force-quit and room-end entries registered under third value 3.
            onRegisterWeProtoType(0, 0, 5, 12,
                new Send_550投降信息(), "Send_550投降信息", null, null);
            onRegisterWeProtoType(0, 0, 5, 15,
              new Send_560游戏房间结束(), "Send_560游戏房间结束", null, null);


            //房间:Msg_MobaOp. 游戏房间.进入游戏房间.组队
            onRegisterWeProtoType(0, 0, 8, 14,
                new Msg_014_收到队伍消息(), "Msg_014_收到队伍消息", null, null);
            // Team messages under third value 8 use 14, 16 and 26.
            onRegisterWeProtoType(0, 0, 8, 16,
                new Msg_016_退出或解散队伍(), "Msg_016_退出或解散队伍", null, null);
            onRegisterWeProtoType(0, 0, 8, 26,
              new Msg_026_解散房间(), "Msg_026_解散房间", null, null);


            //房间:Msg_MobaOp. 游戏房间.进入游戏房间.Moba
            onRegisterWeProtoType(0, 0, 9, 2,
                new Resp_505EnterMobaRoom(), "Send_505进入Moba房间Resp", null, null);

            onRegisterWeProtoType(0, 0, 9, 3,
                new Req_508请求创建组队房间(), "Send_508请求创建组队房间Req", null, null);
            // The Moba team-room request and response are not adjacent: the request is at 3 and
            // the response at 10 under third value 9.
            onRegisterWeProtoType(0, 0, 9, 10,
                new Resp_508请求创建组队房间(), "Send_508请求创建组队房间Resp", null, null);

            onRegisterWeProtoType(0, 0, 9, 15,
                new Req_516退出或解散队伍(), "Send_516退出或解散队伍Req", null, null);

            // The exit request is at 15 and its response at 17, two values apart.
            onRegisterWeProtoType(0, 0, 9, 17,
                new Resp_516退出队伍(), "Send_516退出队伍Resp", null, null);

            onRegisterWeProtoType(0, 0, 9, 20,
                new Resp_526解散房间(), "Send_526解散房间Resp", null, null);

            onRegisterWeProtoType(0, 0, 9, 30,
              new Req_640EnterBattleScene(), "进入匹配场景Req", null, null);
            onRegisterWeProtoType(0, 0, 9, 33,
                  new Resp_640EnterBattleScene(), "进入匹配场景Resp", null, null);

            // Player information moves into the 100 range: request 100, response 101, then
            // selection 102 and confirmation 105.
            onRegisterWeProtoType(0, 0, 9, 100,
                   new Req_610玩家信息(), "Send_610玩家信息Req", null, null);

            onRegisterWeProtoType(0, 0, 9, 101,
                  new Resp_610玩家信息(), "Send_610玩家信息Resp", null, null);

            onRegisterWeProtoType(0, 0, 9, 102,
                 new Dto_630玩家选择(), "Send_630玩家选择", null, null);

            onRegisterWeProtoType(0, 0, 9, 105,
                 new Dto_631玩家确定选择(), "Send_631玩家确定选择", null, null);

            onRegisterWeProtoType(0, 0, 9, 130,
                 new Req_510邀请好友加入队伍(), "Req_510邀请好友加入队伍", null, null);

            onRegisterWeProtoType(0, 0, 9, 131,
                 new Resp_512邀请好友加入队伍(), "Resp_512邀请好友加入队伍", null, null);

            // This is the highest fourth value in the list, 172, and after it only the template
            // entry under 10, 4, 22 remains before the method ends.
            onRegisterWeProtoType(0, 0, 9, 172,
                new Send_514收到队伍消息(), "Send_514收到队伍消息", null, null);

            //模板.Cfg物体
            onRegisterWeProtoType(10, 4, 22, 5,
                 new Template_Prefab(), "模板.Cfg物体", null, null);


        }

    }
}
