/*
 * Exercises the CSimpleJSON library the way its callers use it: parsing text into JSONNode trees,
 * writing them back compact or indented, building and cloning objects, indexing through missing
 * keys, converting and comparing values, and filling record fields with CopyToWeProto. Each test
 * works only on the nodes and records it parses or builds itself, so the tests share no state and
 * can run in any order.
 */
using CSimpleJSON;
using CSUtils;
using LansaVio;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 001_LansaVio: CSimpleJSON, the app's own JSON library, as its callers use it.
    /// </summary>
    public class CSimpleJsonTests
    {
        [Fact]
        public void ParseBuildToString_RoundTripsNestedDataEscapesAndUnicode()
        {
            const string text = " {\"name\":\"a\\\"b\\\\c\\n\\u4e2d/\\/\",\"n\":-1.50,\"ok\":true,\"none\":null,"
                + "\"list\":[1,[2,{\"x\":\"中\"}],{}],\"obj\":{\"k\":[]}} ";
            var node = JSON.Parse(text);

            Assert.True(node.IsObject);
            Assert.Equal("a\"b\\c\n中//", (string)node["name"]);
            Assert.Equal(-1.5, node["n"].AsDouble);
            Assert.Equal("中", (string)node["list"][1][1]["x"]);
            // Keys keep the order they have in the text, and the compact output below relies on
            // that order.
            Assert.Equal(new[] { "name", "n", "ok", "none", "list", "obj" }, node.AsObject.AllKeys());
            // [int] on an object gives the i-th child
            Assert.Equal(-1.5, node[1].AsDouble);

            const string compact = "{\"name\":\"a\\\"b\\\\c\\n中//\",\"n\":-1.50,\"ok\":true,\"none\":null,"
                + "\"list\":[1,[2,{\"x\":\"中\"}],{}],\"obj\":{\"k\":[]}}";
            // Compact output keeps -1.50 as written, not as -1.5, writes the decoded character
            // itself rather than its escape, writes both slashes unescaped, and drops the outer
            // whitespace.
            Assert.Equal(compact, node.ToString());
            // Parsing the indented form and writing it compact again gives the same text, so the
            // indent adds only whitespace.
            Assert.Equal(compact, JSONNode.Parse(node.ToString("  ")).ToString());
            // A tab inside a string is written as the \t escape.
            Assert.Equal("\"x\\ty\"", ((JSONNode)"x\ty").ToString());
            // Indented output puts each array element and each member on its own line, writes ": "
            // after a key, and writes an empty object as {}.
            Assert.Equal("{\n  \"a\": [\n    1,\n    \"s\"\n  ],\n  \"b\": {}\n}", JSON.Parse("{\"a\":[1,\"s\"],\"b\":{}}").ToString("  "));

            // Index 5 on the empty array appends rather than padding to six elements: "first"
            // lands at index 0, Add puts false at index 1, and [0] then overwrites "first".
            // Setting "i" a second time keeps its first position, and 0.1f is written as 0.1.
            var built = new JSONObject();
            built["i"] = 3;
            built["f"] = 0.1f;
            built["arr"] = new JSONArray();
            built["arr"][5] = "first";
            built["arr"].Add(false);
            built["arr"][0] = "replaced";
            built["i"] = 4;
            Assert.Equal("{\"i\":4,\"f\":0.1,\"arr\":[\"replaced\",false]}", built.ToString());

            // JSON.Clone copies deeply: changing the clone's array and adding a key to the clone
            // leave built unchanged.
            var clone = JSON.Clone(built);
            clone["arr"][1] = true;
            clone["new"] = 1;
            Assert.Equal("{\"i\":4,\"f\":0.1,\"arr\":[\"replaced\",false]}", built.ToString());
            Assert.Equal("{\"i\":4,\"f\":0.1,\"arr\":[\"replaced\",true],\"new\":1}", clone.ToString());

            // A bare string parses as a top-level value. An unterminated object, text after the
            // value and empty text each give null; the cast to object makes the check on the
            // reference itself.
            Assert.True(JSON.Parse("\"top\"") == "top");
            Assert.Null((object)JSON.Parse("{\"a\":1"));
            Assert.Null((object)JSON.Parse("[1,2] x"));
            Assert.Null((object)JSON.Parse(""));
        }

        [Fact]
        public void MissingKeys_CompareEqualToNull_ChainWithoutThrowing_AndAssignmentCreatesThem()
        {
            var node = JSON.Parse("{\"a\":{\"b\":[1]},\"z\":null,\"s\":\"text\"}");

            // Indexing a missing key, or indexing into a node that is missing, gives a placeholder
            // instead of throwing, so the whole chain is evaluated.
            var missing = node["nope"]["b"][0]["c"];
            // The placeholder, a JSON null, a key read on a string node and an out-of-range array
            // index all compare equal to null through the node's == operator; an existing object
            // does not.
            Assert.True(missing == null);
            Assert.True(node["z"] == null);
            Assert.True(node["s"]["x"] == null);
            Assert.True(node["a"]["b"][9] == null);
            Assert.False(node["a"] == null);
            // Read as a value, the placeholder gives null by cast but "" from AsStr, 0 from AsInt
            // and Count, and null from AsArray.
            Assert.Null((string)missing);
            Assert.Equal("", missing.AsStr);
            Assert.Equal(0, missing.AsInt);
            Assert.Equal(0, missing.Count);
            Assert.Null(node["nope"].AsArray);
            // ContainsKey tells a missing key apart from a key that is present with a null value.
            Assert.False(node.ContainsKey("nope"));
            Assert.True(node.ContainsKey("z"));

            // assignment through a missing key creates it, along with the missing parents
            node["data"]["isLevelTest"] = true;
            // A placeholder kept in a variable still attaches to its parent on its first write.
            // Both x and y end up under m, so the second write reuses the object the first one
            // created.
            var later = node["m"];
            later["x"] = 1;
            later["y"] = 2;
            // Writing through a missing array index creates an array holding one object. Writing a
            // key into the JSON null under z replaces it with an object in z's place, while the
            // new keys follow in the order they were written.
            node["list"][0]["k"] = "v";
            node["z"]["w"] = 1;
            Assert.Equal("{\"a\":{\"b\":[1]},\"z\":{\"w\":1},\"s\":\"text\",\"data\":{\"isLevelTest\":true},"
                + "\"m\":{\"x\":1,\"y\":2},\"list\":[{\"k\":\"v\"}]}", node.ToString());

            // a missing node stored under a key is stored as null
            var copy = new JSONObject();
            copy["id"] = node["nope"];
            copy["s"] = (string)null;
            // FieldCopyTo copies node's field s under the new name text. For the missing field
            // nope it adds no key at all, as the expected text shows.
            JSON.FieldCopyTo(node, "s", copy, "text");
            JSON.FieldCopyTo(node, "nope", copy, "nope");
            Assert.Equal("{\"id\":null,\"s\":null,\"text\":\"text\"}", copy.ToString());
        }

        [Fact]
        public void NumbersAsStrings_AndComparisonsWithValues()
        {
            var node = JSON.Parse("{\"n\":\"12\",\"two\":2,\"off\":false,\"one\":1,\"s\":\"x\",\"f\":\"1.5\",\"bad\":\"abc\",\"o\":{}}");

            // Strings holding numbers convert: "12" gives 12 by AsInt and by cast, "1.5" gives
            // 1.5f, and AsInt on "1.5" gives 1. Text that is not a number gives 0, and the number
            // 1 reads as true.
            Assert.Equal(12, node["n"].AsInt);
            Assert.Equal(12, (int)node["n"]);
            Assert.Equal(1.5f, node["f"].AsFloat);
            Assert.Equal(1, node["f"].AsInt);
            Assert.Equal(0, node["bad"].AsInt);
            Assert.True(node["one"].AsBool);

            // Comparing with a value goes by value across types: the number 2 equals the int 2,
            // the string "2" and the parsed 2.0, and the string "12" equals 12.
            Assert.True(node["two"] == 2);
            Assert.True(node["two"] != 3);
            Assert.True(node["n"] == 12);
            Assert.True(node["two"] == "2");
            Assert.True(node["off"] == false);
            Assert.True(node["one"] == true);
            Assert.True(node["s"] == "x");
            Assert.True(node["s"] != "y");
            Assert.True(node["two"] == JSON.Parse("2.0"));
            // A missing key does not equal false. An empty object is not null, and it is not equal
            // to a separately parsed empty object either.
            Assert.False(node["nope"] == false);
            Assert.False(node["o"] == null);
            Assert.False(node["o"] == JSON.Parse("{}"));
        }

        [Fact]
        public void Conversions_ToAndFromValues_AndStringConcatenation()
        {
            // Implicit conversions build nodes from string, int, float, double and bool; in the
            // array, 2.5f and 0.1 are written with no extra digits.
            JSONNode s = "a b";
            JSONNode i = 7;
            JSONNode f = 2.5f;
            JSONNode d = 0.1;
            JSONNode b = true;
            Assert.Equal("[\"a b\",7,2.5,0.1,true]", Build(s, i, f, d, b));

            var node = JSON.Parse("{\"s\":\"v\",\"n\":3,\"b\":\"true\",\"o\":{\"k\":[1,\"x\"]}}");
            // The conversions back read the node's value, so the number 3 gives 3, 3f and 3.0, and
            // the string "true" gives true.
            string str = node["s"];
            int n = node["n"];
            float fl = node["n"];
            double db = node["n"];
            bool bo = node["b"];
            Assert.Equal("v", str);
            Assert.Equal(3, n);
            Assert.Equal(3f, fl);
            Assert.Equal(3.0, db);
            Assert.True(bo);
            Assert.Equal("3", (string)node["n"]);
            Assert.Equal(3f, (float)node["n"]);
            // Value gives the raw string, while ToString gives the quoted JSON.
            Assert.Equal("v", node["s"].Value);
            Assert.Equal("\"v\"", node["s"].ToString());

            // object: Value is empty, AsStr and the string conversion give its JSON text
            Assert.Equal("", node["o"].Value);
            Assert.Equal("{\"k\":[1,\"x\"]}", node["o"].AsStr);
            Assert.Equal("{\"k\":[1,\"x\"]}", (string)node["o"]);
            // AsArray on an object gives null, not an empty array.
            Assert.Null(node["o"].AsArray);
            Assert.True(node["o"]["k"].IsArray);

            // + concatenates the value, not the quoted JSON text
            Assert.Equal("id=v-3", "id=" + node["s"] + "-" + node["n"]);
            Assert.Equal("v/", node["s"] + "/");
            // A missing node adds nothing to a concatenation.
            Assert.Equal("x", "x" + node["nope"]);
        }

        /// <summary>
        /// Adds the nodes to a new JSONArray in argument order and returns its compact text.
        /// </summary>
        static string Build(params JSONNode[] items)
        {
            var arr = new JSONArray();
            foreach (var item in items)
            {
                arr.Add(item);
            }
            return arr.ToString();
        }

        [Fact]
        public void CopyToWeProto_FillsRecordFieldsByDeclaredType()
        {
            var json = JSON.Parse(@"{
                ""playerId"": ""p1"",
                ""loginState"": ""12"",
                ""o_isStart"": true,
                ""o_double"": 2.5,
                ""o_long"": 12345678901,
                ""o_chDatas"": [""a"", 1, {""k"": ""v""}],
                ""o_playerLevels"": [[1, 2.5], [], [3]],
                ""o_isStartArr"": [true, 0, ""false""],
                ""o_isShowId"": ""1_2_3_4"",
                ""o_chData"": {""x"": [1, 2]},
                ""oLogin"": {""playerId"": ""inner"", ""loginState"": 7},
                ""o_LoginRespArr"": [{""playerId"": ""a0""}, {""playerId"": ""a1""}],
                ""o_int"": ""abc"",
                ""o_byte"": null,
                ""unknown"": 1
            }");
            // o_byte is set beforehand so that the JSON null can be seen to leave it unchanged.
            var msg = new Resp_Login();
            msg.o_byte = 9;

            // CopyToWeProto matches JSON keys to the record's fields and converts each value to
            // the field's type. The extra key unknown is expected not to throw.
            JSON.CopyToWeProto(json, msg);

            Assert.Equal("p1", msg.playerId);
            // The string "12" fills the int field loginState with 12.
            Assert.Equal(12, msg.loginState);
            Assert.True(msg.o_isStart);
            Assert.Equal(2.5, msg.o_double);
            Assert.Equal(12345678901L, msg.o_long);
            // A string array takes each element's string form: the number as its digits and the
            // object as its compact JSON.
            Assert.Equal(new[] { "a", "1", "{\"k\":\"v\"}" }, msg.o_chDatas);
            // A float[][] gets one inner array per element, and [] gives an empty one.
            Assert.Equal(new[] { new[] { 1f, 2.5f }, new float[0], new[] { 3f } }, msg.o_playerLevels);
            // Bools convert element by element; 0 and the string "false" both give false.
            Assert.Equal(new[] { true, false, false }, msg.o_isStartArr);
            // The underscore-separated string "1_2_3_4" fills o_isShowId with the value of
            // CInt4.Get(1, 2, 3, 4).
            Assert.Equal(CInt4.Get(1, 2, 3, 4), msg.o_isShowId);
            // An object copied into a string field becomes its compact JSON text.
            Assert.Equal("{\"x\":[1,2]}", msg.o_chData);
            // A nested object fills a nested record field by field, and an array of objects fills
            // an array of records in order.
            Assert.Equal("inner", msg.oLogin.playerId);
            Assert.Equal(7, msg.oLogin.loginState);
            Assert.Equal(new[] { "a0", "a1" }, System.Array.ConvertAll(msg.o_LoginRespArr, r => r.playerId));
            // a value of the wrong type is left to the record's indexer, which logs it and keeps the field
            Assert.Equal(0, msg.o_int);
            // null counts as absent
            Assert.Equal(9, msg.o_byte);

            // An enum field takes either its number (5 gives Moba) or its name as a string. The
            // second copy into the same record overwrites the first.
            var req = new Req_500SingleMatching();
            JSON.CopyToWeProto(JSON.Parse("{\"roomType\":5}"), req);
            Assert.Equal(ERoomType.Moba, req.roomType);
            JSON.CopyToWeProto(JSON.Parse("{\"roomType\":\"Mmo\"}"), req);
            Assert.Equal(ERoomType.Mmo, req.roomType);
        }
    }
}
