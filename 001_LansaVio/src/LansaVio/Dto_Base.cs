/*
 * Defines the base message type for the networking layer. Each IIProtocol subclass carries its own
 * receive callback. RegisterReceivMsgEvent places one prototype instance per type key into a
 * static server-side or client-side registry. ProtoParse later matches incoming messages against
 * that registry, copies the prototype's callback onto a fresh instance, and calls ReceivedMsg to
 * invoke it. Both registries are static and shared by every instance, so a type must be registered
 * before its messages arrive. TConnectType lists the byte codes stored in ee_connectType.
 */
using System;
using System.Net;
using CSUtils;
using CSUtils.WeProtoCore;

namespace LansaVio {
    /// <summary>
    /// 数据传输对象
    /// </summary>
    public class IIProtocol : WeProto {
        public const string tag = "数据传输对象";
        /// <summary>
        /// Static registry of server-side prototypes keyed by the pair m__typeId.c, m__typeId.d.
        /// RegisterReceivMsgEvent fills it when isServer is true, and ProtoParse.ReceivedProtocol
        /// reads it.
        /// </summary>
        public static Dictionary2<int, int, IIProtocol> server_key1_key2_protocolDic = new Dictionary2<int, int, IIProtocol>();//服务端 的协议
        /// <summary>
        /// Client-side counterpart of the server registry, with the same key pair;
        /// RegisterReceivMsgEvent fills it when isServer is false.
        /// </summary>
        public static Dictionary2<int, int, IIProtocol> client_key1_key2_protocolDic = new Dictionary2<int, int, IIProtocol>();//客户端 的协议

        public const string cSendColor = "6644aa";//发送用该颜色
        public const string cRecevColor = "0044aa";//接收用该颜色

        /// <summary>
        /// 数据转发所有玩家(通用)
        /// </summary>
        public const byte ee_Dto未知消息转发 = 255;
        /// <summary>
        /// Indices 566, 567 and 568 on these three members are the same indices the generated
        /// subclasses use in GetWeFieldDic and in their indexers, so they must stay in step.
        /// </summary>
        [AField(567, "游戏玩家对线", "", 10, eFieldWeType = EFieldWeType.Onlysave)]
        public IPlayerClient playerClient { get; set; }///游戏玩家对线
        [AField(568, "", "", 10)]
        public IPEndPoint udpAddress { get; set; }

        /// <summary>
        /// Holds one of the TConnectType codes (0 to 3); ProtoParse.ReceivedProtocol overwrites it
        /// with the cast EConnectType on every received message.
        /// </summary>
        [AField(566, "", "", 10)]
        public byte ee_connectType = 0;

        /// <summary>
        /// On registered prototypes this is a wrapper that casts back to the concrete type. It is
        /// shared by reference with each received copy, not rebuilt for each one.
        /// </summary>
        public System.Action<IIProtocol> __onReceivedMsgEvent;

        public virtual bool ee_isShowLog { get { return true; } }

        protected override void ClearData() {
            base.ClearData();
        }

        /// <summary>
        /// 将本对象的 接收事件 拷贝给目标协议对象
        /// </summary>
        /// <param name="target"></param>
        public void CopyReceviedEventTo(IIProtocol target) {
            // Assigns the same delegate reference, so the target invokes the handler that was
            // registered for this prototype.
            target.__onReceivedMsgEvent = __onReceivedMsgEvent;
        }

        /// <summary>
        /// 消息入口
        /// </summary>
        public void ReceivedMsg() {
            // A message without a callback is only logged as an error and then dropped.
            if (__onReceivedMsgEvent != null) {
                __onReceivedMsgEvent(this);
            } else {
                CLog.Ex(tag, "超级错误.....onReceivedMsgEvent..", null);
            }
        }

        /// <summary>
        /// 注册 消息入口。
        /// </summary>
        /// <typeparam name="T">通讯协议类，须自定义ID类型 含key1 key2</typeparam>
        /// <param name="isServer">注册为服务端按服务端函数调用</param>
        /// <param name="action">处理事件</param>
        public static T RegisterReceivMsgEvent<T>(bool isServer, Action<T> action) where T : IIProtocol, new() {
            T t = new T();
            // Wraps the typed handler so it can be stored as Action<IIProtocol>; because the cast
            // uses as, the handler receives the object as T or as null.
            t.__onReceivedMsgEvent = (dto) => {
                T dto1 = dto as T;
                action(dto1);
            };
            if (isServer) {///服务端按服务端函数调用
                // A duplicate key is only logged as an error. The assignment below still replaces
                // the earlier prototype, so registering the same type twice leaves the second
                // handler in place.
                if (server_key1_key2_protocolDic.ContainsKey(t.m__typeId.c, t.m__typeId.d)) {
                    CLog.Ee(tag, string.Format("Server.注册错误.....不能重复注册...{0}", t), true);
                } else {
                    CLog.i(tag, string.Format("Server.注册.....{0}", t), true);
                }
                server_key1_key2_protocolDic[t.m__typeId.c, t.m__typeId.d] = t;
            } else {///客户端按客户端函数调用
                if (client_key1_key2_protocolDic.ContainsKey(t.m__typeId.c, t.m__typeId.d)) {
                    CLog.Ee(tag, string.Format("client.注册错误.....不能重复注册....{0}", t), true);
                } else {
                    CLog.i(tag, string.Format("client.注册.....{0}", t), true);
                }
                client_key1_key2_protocolDic[t.m__typeId.c, t.m__typeId.d] = t;
            }

            return t;
        }
    }

    public class TConnectType {
        public const byte e00_null = 0;
        public const byte e01_Tcp = 1;
        public const byte e02_Udp = 2;
        public const byte e3_Web = 3;
    }


    /// <summary>
    /// 同场地非登录RPC请求数据 包含
    /// </summary>
    public abstract class Dto_Data : IIProtocol {
    }

}
