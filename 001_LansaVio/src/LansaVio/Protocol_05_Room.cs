/*
 * Declares generic base shapes for room vote messages. The request carries one vote id, a player
 * id and a result byte; the response carries a vote id plus arrays of player ids and of result
 * bytes. The self-referencing type parameters let a subclass name its own concrete type and the
 * paired message type, as used by onVoteSuccess_InitRespData. Codes 254 and 255 mark failure and
 * success.
 */
using System;
using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio {
    public class Protocol_05_Room {
    }

    public class II_RoomVoteReq<TSubReq, TResp> : IIProtocol where TSubReq : II_RoomVoteReq<TSubReq, TResp>, new() {
        public const byte e000_null = 0;

        /// <summary>
        /// 投票不通过。
        /// </summary>
        public const byte e254_fail = 254;
        /// <summary>
        /// 投票通过。
        /// </summary>
        public const byte e255_success = 255;


        [AField(20, "投票Id", "", 10)]
        public byte e_voteId;


        [AField(22, "playerId", "", 10)]
        public string e_playerId;

        [AField(26, "投票结果", "", 10)]
        public byte e_voteResult;

        public Action<TSubReq, TResp> onVoteSuccess_InitRespData;
    }


    public class II_RoomVoteResp<TReq, TSubResp> : IIProtocol where TSubResp : II_RoomVoteResp<TReq, TSubResp>, new() {
        [AField(20, "投票Id", "", 10)]
        public byte e_voteId;



        [AField(24, "playerIds", "", 10)]
        public string[] e_playerIds;

        [AField(28, "投票结果", "", 10)]
        public byte[] e_voteResults;
    }
}
