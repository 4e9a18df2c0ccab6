/*
 * Routes incoming messages to their registered handlers. Receive_ProtoArr unpacks a batch whose
 * dtoBytesList holds serialized sub-messages, deserializes each one, and passes it to
 * ReceivedProtocol along with the batch's frame index. ReceivedProtocol stamps the connection
 * context onto the message and looks up its type key in the server or client registry of
 * IIProtocol. It then copies the message into a fresh object, attaches the registered callback and
 * invokes it. Both methods count handled messages through the shared ref byte extendCount.
 */
using System;
using System.Net;
using System.Linq;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;

namespace LansaVio
{
    /// <summary>
    /// 协议路由 以及 验证代码
    /// </summary>
    public class ProtoParse
    {
        private const string tag = "ProtoParse";

        /// <summary>
        /// 接收解析打包的消息
        /// </summary>
        /// <param name="extendCount">当前处理成功消息数量</param>
        public static void Receive_ProtoArr(bool isServer, EConnectType connectType, IIProtocol req, IPlayerClient playerClient, IPEndPoint udpAddress,
            ref byte extendCount)
        {
            // The caller must pass a Dto_ProtoArr, because arr is dereferenced below without a
            // null check.
            Dto_ProtoArr arr = req as Dto_ProtoArr;

            // The whole batch is logged when it asks for logging. Otherwise only a message count
            // is logged, and only for non-empty batches, so an empty batch that does not ask for
            // logging writes nothing.
            if (arr.ee_isShowLog)//消息主体日志
            {
                CLog.I(tag,
                    string.Format("<<<{0}=====收到消息....{1}...{2}",
                        arr.frameIndex,
                        (EConnectType)req.ee_connectType,
                        req),
                    null, false, "0044aa");
            }
            else if (arr.dtoBytesList.Count > 0)
            {
                CLog.I(tag,
                    string.Format("<<<{0}=====收到消息...{1}....msgCount={2}.....{3}",
                        arr.frameIndex,
                        (EConnectType)req.ee_connectType,
                        arr.dtoBytesList.Count,
                        req),
                    null, false, "0044aa");
            }

            for (int i = 0; i < arr.dtoBytesList.Count; i++)
            {
                byte[] protoBytesArr = arr.dtoBytesList[i];
                // A sub-message that fails to deserialize comes back as null; it is logged with
                // its position and the batch tag, and the loop moves on to the next one.
                IIProtocol sub = ILWeProtoUtils.DeSerializationByte(protoBytesArr, false);

                if (sub == null)
                {
                    CLog.Ex(tag,
                        string.Format("消息解析失败..{0}...{1}___{2}",
                            i,
                            arr.m__typeTag,
                            (EConnectType)req.ee_connectType),
                        null);
                }
                else
                {
                    sub.ee_connectType = req.ee_connectType;
                    // Passes the batch frame index as roomCurrFrame and turns off per-message
                    // logging.
                    ReceivedProtocol(isServer,connectType, sub,
                        arr.frameIndex, playerClient, udpAddress,
                        ref extendCount, false);
                    // Clearing sub does not affect the handler, which was given the copy resp0
                    // made inside ReceivedProtocol.
                    sub.Clear();
                }
            }

            ///服务器兼容
            if (arr.dtoBytesList.Count == 0)
            {
                // An empty batch adds 100 to the counter. Because extendCount is a byte the sum
                // wraps past 255: for example, 200 + 100 gives 44.
                extendCount += 100;
            }
        }

        /// <summary>
        /// 处理接收的一条消息
        /// </summary>
        /// <param name="extendCount">继续处理1条消息</param>
        public static void ReceivedProtocol(bool isServer,
            EConnectType connectType, IIProtocol req, uint roomCurrFrame,
            IPlayerClient playerClient, IPEndPoint udpAddress,
            ref byte extendCount, bool isShowLog = true)
        {
            // A null message is only logged with the frame number, and the counter is left
            // unchanged.
            if (req == null)
            {
                CLog.E(tag, string.Format("获取到的resp==null.__.{0}", roomCurrFrame), true);
                return;
            }
            // The connection code, player client and address are set on req before the copy below,
            // so each message takes them from the current call.
            req.ee_connectType = (byte)connectType;
            req.playerClient = playerClient;
            req.udpAddress = udpAddress;

            Dictionary2<int, int, IIProtocol> key1_key2_protocolDic = isServer ? IIProtocol.server_key1_key2_protocolDic : IIProtocol.client_key1_key2_protocolDic;
            // A message whose key has no registered prototype is dropped without logging and is
            // not counted.
            if (key1_key2_protocolDic.ContainsKey(req.m__typeId.c, req.m__typeId.d))
            {
                IIProtocol resp = key1_key2_protocolDic[req.m__typeId.c, req.m__typeId.d];
                // A new object of the same type id is built for each message. The registered
                // prototype itself is therefore never passed to a handler: req's data is copied
                // into resp0, and only the prototype's callback is attached to it.
                IIProtocol resp0 = ILWeProtoUtils.GetWeProtoObj(true, req.m__typeId, true);
                req.CopyTo(resp0, true, false, "");//先内存克隆

                resp.CopyReceviedEventTo(resp0);

                CLog.I(tag,
                    string.Format("{0}=====收到消息234..{1}..{2}",
                        roomCurrFrame,
                        (EConnectType)resp0.ee_connectType,
                        resp0),
                    null, false, "0044aa");

                resp0.ReceivedMsg();

                // Counts one handled message; as a byte, 255 + 1 wraps to 0.
                extendCount++;
            }
        }

    }
}
