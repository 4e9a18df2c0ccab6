/*
 * Tests for the protocol layer, each on its own test object: registration of the generated message
 * types, byte and string round trips, a forwarding envelope that carries another serialized
 * message, batch delivery to registered handlers, and a dictionary that keeps keys and values
 * one-to-one. The constructor registers the types before each test, so every test can create
 * messages by type id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AutoCodeWeProto;
using CSUtils;
using CSUtils.WeProtoCore;
using LansaVio;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 001_LansaVio: the protocol layer's jobs.
    /// </summary>
    public class ProtocolTests
    {
        public ProtocolTests()
        {
            Register_U3dFixCommon.RegisterWeProtoType();
        }

        /// <summary>
        /// Collects the prototypes by registering once more with a callback that receives each
        /// registered object as its fifth argument.
        /// </summary>
        static List<WeProto> RegisteredPrototypes()
        {
            var list = new List<WeProto>();
            Register_U3dFixCommon.RegisterWeProtoType((a, b, c, d, obj, tag, f1, f2) => list.Add(obj));
            return list;
        }

        [Fact]
        public void RegisterWeProtoType_RegistersAll63Types_AndGetWeProtoObjGivesNewObjects()
        {
            var prototypes = RegisteredPrototypes();
            // Counting distinct type ids, not list entries, means two prototypes that shared an id
            // would lower the count below 63.
            Assert.Equal(63, prototypes.Select(p => p.m__typeId).Distinct().Count());
            foreach (var proto in prototypes)
            {
                var obj = WeProto.GetWeProtoObj(proto.m__typeId, true);
                Assert.IsType(proto.GetType(), obj);
                // A type id must give a fresh object of the same class, never the registered
                // prototype itself.
                Assert.NotSame(proto, obj);
                if (proto is IIProtocol)
                {
                    // Only IIProtocol messages are checked against ILWeProtoUtils as well.
                    Assert.IsType(proto.GetType(), ILWeProtoUtils.GetWeProtoObj(false, proto.m__typeId));
                }
            }
        }

        [Fact]
        public void EveryRegisteredMessage_FilledWithEveryFieldKind_RoundTripsThroughBytesAndString()
        {
            foreach (var proto in RegisteredPrototypes())
            {
                // Each prototype goes through both serialized forms; a type that fails either one
                // fails the whole test.
                var msg = WeProtoSample.Fill(proto.GetNewObj());

                var bytes = WeProto.SerializableByte(msg, null, false);
                var fromBytes = WeProto.DeSerializationByte(bytes, out bool isList) as WeProto;
                Assert.False(isList);
                WeProtoSample.AssertEqual(msg, fromBytes);

                var text = WeProto.SerializableString(msg, true, null);
                bool isSuccess;
                var fromText = text.DeSerializationString(out isSuccess) as WeProto;
                // Passing the text as the message puts the serialized string in the failure
                // output.
                Assert.True(isSuccess, text);
                WeProtoSample.AssertEqual(msg, fromText);
            }
        }

        [Fact]
        public void DtoForwarding_CarriesAnotherMessage_AndGetSubMsgDecodesIt()
        {
            var login = new Req_Login { playerName = "张三", password = "pw" };
            // The inner login is stored as bytes, so the envelope carries it without knowing its
            // type.
            var fwd = new Dto_Forwarding
            {
                o_taegetPlayerIds = new[] { "p1", "p2" },
                o_originPlayerId = "p0",
                bytes = WeProto.SerializableByte(login, null, true),
            };

            var back = (Dto_Forwarding)WeProto.DeSerializationByte(WeProto.SerializableByte(fwd, null, false), out _);

            // The decoded target ids show the envelope's own fields survive the round trip.
            Assert.Equal(new[] { "p1", "p2" }, back.o_taegetPlayerIds);
            // GetSubMsg decodes the carried bytes back into a Req_Login, type included.
            var sub = Assert.IsType<Req_Login>(back.GetSubMsg());
            Assert.Equal("张三", sub.playerName);
            Assert.Equal("pw", sub.password);
        }

        [Fact]
        public void ReceiveProtoArr_HandsEachMessageToItsHandler_SkipsACorruptEntry()
        {
            var logins = new List<Req_Login>();
            var beats = new List<Req_heartbeat>();
            IIProtocol.RegisterReceivMsgEvent<Req_Login>(false, logins.Add);
            IIProtocol.RegisterReceivMsgEvent<Req_heartbeat>(false, beats.Add);
            // Three entries with a four-byte corrupt one between two valid messages; the call must
            // go past it to reach the heartbeat.
            var batch = new Dto_ProtoArr { frameIndex = 9 };
            batch.AddRange(
                WeProto.SerializableByte(new Req_Login { playerName = "a" }, null, false),
                new byte[] { 1, 2, 3, 4 },
                WeProto.SerializableByte(new Req_heartbeat { o_systemTime = 42 }, null, false));
            var udp = new IPEndPoint(IPAddress.Loopback, 7000);

            byte extendCount = 0;
            ProtoParse.Receive_ProtoArr(false, EConnectType.e02_Udp, batch, null, udp, ref extendCount);

            // Two is one count for each of the two handled messages; the corrupt entry adds
            // nothing.
            Assert.Equal(2, extendCount);
            Assert.Equal("a", Assert.Single(logins).playerName);
            var beat = Assert.Single(beats);
            Assert.Equal(42, beat.o_systemTime);
            // The receive path stamps the endpoint and connect type onto each delivered message.
            Assert.Same(udp, beat.udpAddress);
            Assert.Equal((byte)EConnectType.e02_Udp, beat.ee_connectType);
        }

        [Fact]
        public void ReceiveProtoArr_EmptyBatchAdds100_AndUnhandledTypesAreNotCounted()
        {
            // An empty batch adds 100 to a byte: 160 + 100 = 260, which wraps to 260 - 256 = 4.
            byte extendCount = 160;
            ProtoParse.Receive_ProtoArr(true, EConnectType.e01_Tcp, new Dto_ProtoArr(), null, null, ref extendCount);
            Assert.Equal(4, extendCount);

            var batch = new Dto_ProtoArr();
            // No handler is registered for Resp_TipsView in this test, so its entry is not
            // counted.
            batch.AddRange(WeProto.SerializableByte(new Resp_TipsView(), null, false));
            extendCount = 0;
            ProtoParse.Receive_ProtoArr(true, EConnectType.e01_Tcp, batch, null, null, ref extendCount);
            Assert.Equal(0, extendCount);
        }

        [Fact]
        public void ILDictionaryOnly_KeepsOneToOnePairs()
        {
            var dic = new ILDictionaryOnly<string, int>();
            Assert.True(dic.Add("a", 1));
            Assert.True(dic.Add("b", 2));
            // Add refuses a key already present and a value already present, keeping the first
            // pair.
            Assert.False(dic.Add("a", 3));
            Assert.False(dic.Add("c", 2));
            Assert.Equal(1, dic["a"]);
            Assert.Equal("b", dic[2]);

            // Set moves value 2 from "b" to "a", which drops the pair for "b" and the old value 1
            // of "a".
            Assert.True(dic.Set("a", 2));
            Assert.False(dic.ContainsKey("b"));
            Assert.False(dic.ContainsValue(1));
            Assert.Equal("a", dic.getKey(2));

            // The value-typed indexer writes the pair from the value's side, so "z" maps to 5.
            dic[5] = "z";
            Assert.Equal(5, dic.getValue("z"));
            // A null key is refused rather than stored.
            Assert.False(dic.Set(null, 1));
            Assert.False(dic.ContainsKey(null));
            Assert.True(dic.RemoveValue(5));
            Assert.False(dic.ContainsKey("z"));
            Assert.False(dic.RemoveKey("z"));
        }
    }
}
