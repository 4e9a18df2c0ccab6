/*
 * Checks how the record serializer and its registries treat unknown type ids, corrupt input,
 * wrongly typed values, nulls, empty arrays, shared and self references, arrays of records and
 * deep copies. Each test goes through the public encode and decode calls on bytes or text and
 * inspects what comes back. The record types must be registered first, which the constructor does
 * for every test.
 */
using System.Collections.Generic;
using AutoCodeWeProto;
using CSUtils;
using CSUtils.WeProtoCore;
using LansaVio;
using M3ExcelToConfig;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The rules and error paths the record serializer and registries rest on.
    /// </summary>
    public class WeProtoRulesTests
    {
        public WeProtoRulesTests()
        {
            // xUnit makes a new instance for each test, so registration runs before each one.
            Register_U3dFixCommon.RegisterWeProtoType();
        }

        [Fact]
        public void UnknownTypeId_GivesNull_InTheRegistriesAndWhenDecoding()
        {
            var unknown = CInt4.Get(0, 0, 77, 77);
            // Both registries give null for an id with no registered type, and the IL one also
            // gives null for a null id.
            Assert.Null(WeProto.GetWeProtoObj(unknown, true));
            Assert.Null(ILWeProtoUtils.GetWeProtoObj(false, unknown));
            Assert.Null(ILWeProtoUtils.GetWeProtoObj(false, null));

            var bytes = WeProto.SerializableByte(new Req_Login(), null, false);
            // Bytes 3 and 7 are set to the 77s of the unknown id, and the test expects decoding to
            // give null rather than throw.
            bytes[3] = 77;
            bytes[7] = 77;
            Assert.Null(WeProto.DeSerializationByte(bytes, out _));
            // The text form names the same unknown id in $type and must also clear the success
            // flag.
            Assert.Null(WeProto.DeSerializationString("{\"$type\":\"0_0_77_77\"}", out bool isSuccess));
            Assert.False(isSuccess);
        }

        [Fact]
        public void CorruptOrEmptyInput_GivesNull()
        {
            var bytes = WeProto.SerializableByte(new Req_Login { playerName = "abc" }, null, false);
            // Dropping the last two bytes cuts the record short.
            Assert.Null(WeProto.DeSerializationByte(bytes[..(bytes.Length - 2)], out _));
            Assert.Null(WeProto.DeSerializationByte(null, out _));
            Assert.Null(WeProto.DeSerializationByte(new byte[0], out _));
            // Malformed text and empty text both give null and clear the success flag.
            Assert.Null(WeProto.DeSerializationString("{not json", out bool ok1));
            Assert.False(ok1);
            Assert.Null(WeProto.DeSerializationString("", out bool ok2));
            Assert.False(ok2);
        }

        [Fact]
        public void ValueOfTheWrongType_IsLoggedByTheSetter_AndTheFieldKeepsItsValue()
        {
            var text = "{\"$type\":\"0_0_1_1\",\"o_systemTime\":\"abc\",\"ee_connectType\":2}";
            // o_systemTime gets a string where a number is expected. It stays 0, while
            // ee_connectType still takes 2, so one bad value does not stop the rest.
            var beat = WeProto.DeSerializationString<Req_heartbeat>(text);
            Assert.Equal(0, beat.o_systemTime);
            Assert.Equal(2, beat.ee_connectType);

            var login = new Resp_Login();
            // The test pairs index 25 with o_isShowId; the string is refused and the field keeps
            // the shared CInt4.zero instance.
            login[25] = "not a CInt4";
            Assert.Same(CInt4.zero, login.o_isShowId);
        }

        [Fact]
        public void DecodingIntoTheWrongClass_ThroughILWeProtoUtils_GivesNull()
        {
            var bytes = WeProto.SerializableByte(new Template_Prefab(), null, false);
            Assert.IsType<Template_Prefab>(WeProto.DeSerializationByte(bytes, out _));
            Assert.Null(ILWeProtoUtils.DeSerializationByte(bytes, false));
        }

        [Fact]
        public void EmptyAndNullValues_RoundTripByTheSettersRules()
        {
            // Covers a null string, a null array, an empty array and an array holding a null.
            var login = new Resp_Login { playerId = null, o_chDatas = null, o_isStartArr = new bool[0], o_isShowIdArr = new CInt4[] { null, CInt4.zero } };
            var back = (Resp_Login)WeProto.DeSerializationByte(WeProto.SerializableByte(login, null, false), out _);

            // A null string comes back empty, while a null array stays null.
            Assert.Equal("", back.playerId);
            Assert.Null(back.o_chDatas);
            Assert.Empty(back.o_isStartArr);
            Assert.Equal(new CInt4[] { null, CInt4.zero }, back.o_isShowIdArr);
            Assert.Null(back.oLogin);
        }

        [Fact]
        public void NestedObjects_SharedAndSelfReferences_StayOneObject()
        {
            var inner = new Req_IdLogin();
            // inner is shared by a field and an array slot, and oLogin points back at the record
            // itself.
            var login = new Resp_Login { oIdLogin = inner, o_IdLoginReqArr = new[] { new[] { inner, null } } };
            login.oLogin = login;

            // Here, where reference sharing must survive, the byte form is written with the third
            // argument true.
            var fromBytes = (Resp_Login)WeProto.DeSerializationByte(WeProto.SerializableByte(login, null, true), out _);
            var fromText = WeProto.DeSerializationString<Resp_Login>(WeProto.SerializableString(login));

            foreach (var back in new[] { fromBytes, fromText })
            {
                // Identity, not equality: the self reference must decode to the same object, and
                // the shared inner to one instance.
                Assert.Same(back, back.oLogin);
                Assert.Same(back.oIdLogin, back.o_IdLoginReqArr[0][0]);
                Assert.Null(back.o_IdLoginReqArr[0][1]);
            }
        }

        [Fact]
        public void ArraysOfRecords_DecodeAsArrays()
        {
            var arr = new WeProto[] { new Req_Login { playerName = "a" }, new Template_Prefab { o_constant = "c" } };

            // isList reports that the bytes held an array rather than one record.
            var fromBytes = WeProto.DeSerializationByte(WeProto.SerializableByte(arr, null, false), out bool isList);
            bool isSuccess;
            // The text form starts from a List, but the test expects an array back.
            var fromText = WeProto.SerializableString(new List<WeProto>(arr), true).DeSerializationString(out isSuccess);

            Assert.True(isList);
            Assert.True(isSuccess);
            foreach (var back in new[] { (WeProto[])fromBytes, (WeProto[])fromText })
            {
                Assert.Equal("a", ((Req_Login)back[0]).playerName);
                Assert.Equal("c", ((Template_Prefab)back[1]).o_constant);
            }
            // For array bytes, the test expects the IL path to give the first element's type.
            Assert.IsType<Req_Login>(ILWeProtoUtils.DeSerializationByte(WeProto.SerializableByte(arr, null, false), false));
        }

        [Fact]
        public void CopyTo_DeepCopiesNestedObjectsAndArrays()
        {
            var login = new Resp_Login { oIdLogin = new Req_IdLogin(), o_chDatas = new[] { "x" } };
            var copy = new Resp_Login();

            // With these arguments, the test expects nested records and arrays to be new instances
            // with equal contents.
            login.CopyTo(copy, true, false, "");

            Assert.NotSame(login.oIdLogin, copy.oIdLogin);
            Assert.NotSame(login.o_chDatas, copy.o_chDatas);
            Assert.Equal(new[] { "x" }, copy.o_chDatas);
        }
    }
}
