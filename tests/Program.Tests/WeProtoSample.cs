/*
 * Builds test records with a non-default value in each field it knows how to fill, and compares
 * two records deeply. Fill walks the record's field table and asks Sample for a value of each
 * field's declared type. It passes the field key as a seed, so values differ between fields.
 * Sample recurses into arrays and nested records until depth runs out. AssertEqual and AssertValue
 * walk the same table on both records in step, descending into records and arrays and comparing
 * everything else with Equals.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using CSUtils;
using CSUtils.WeProtoCore;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Fills every serializable field of a record with a non-default value of its declared type,
    /// and compares two records field by field.
    /// </summary>
    static class WeProtoSample
    {
        public static T Fill<T>(T obj, int depth = 2) where T : WeProto
        {
            // ToArray copies the table before the loop writes through the indexer.
            foreach (var kv in obj.GetWeFieldDic().ToArray())
            {
                var value = Sample(kv.Value.aField.fieldType, depth, kv.Key);
                // A null sample leaves the field at its default.
                if (value != null)
                {
                    obj[kv.Key] = value;
                }
            }
            return obj;
        }

        static object Sample(Type t, int depth, int seed)
        {
            // bool, float and double are tested before IsPrimitive, which would give them
            // whole-number values.
            if (t == typeof(bool)) return true;
            if (t == typeof(string)) return "值" + seed;
            if (t.IsEnum) return Enum.GetValues(t).Cast<object>().Last();
            if (t == typeof(float)) return 1.25f + seed;
            if (t == typeof(double)) return -2.5 - seed;
            if (t == typeof(CInt4)) return CInt4.Get(1, 2, 3, seed);
            if (t == typeof(IPEndPoint)) return new IPEndPoint(IPAddress.Loopback, 9000 + seed);
            // For a non-negative key, seed % 100 + 1 stays within 1 to 100, so it fits byte and
            // sbyte: key 7 gives 8, key 250 gives 51.
            if (t.IsPrimitive) return Convert.ChangeType(seed % 100 + 1, t);
            if (t.IsArray)
            {
                var elem = t.GetElementType();
                // Two elements while depth remains, otherwise none; with Fill's default of 2, an
                // int[][] field is two by two, and a third level would be empty.
                var arr = Array.CreateInstance(elem, depth > 0 ? 2 : 0);
                for (int i = 0; i < arr.Length; i++)
                {
                    arr.SetValue(Sample(elem, depth - 1, seed + i), i);
                }
                return arr;
            }
            if (t.IsSubclassOf(typeof(WeProto)) && !t.IsAbstract)
            {
                // Records nest only while depth remains; past that the field stays null.
                return depth > 0 ? Fill(WeProto.GetNewObj(t), depth - 1) : null;
            }
            return null;
        }

        public static void AssertEqual(WeProto expected, WeProto actual)
        {
            Assert.NotNull(actual);
            Assert.Equal(expected.GetType(), actual.GetType());
            foreach (var kv in expected.GetWeFieldDic())
            {
                var type = kv.Value.aField.fieldType;
                // Fields declared as an interface type are not compared.
                if (type.IsInterface)
                {
                    continue;
                }
                AssertValue(expected[kv.Key], actual[kv.Key], expected + "." + kv.Value);
            }
        }

        static void AssertValue(object expected, object actual, string path)
        {
            if (expected is WeProto)
            {
                AssertEqual((WeProto)expected, actual as WeProto);
                return;
            }
            if (expected is Array)
            {
                var e = (Array)expected;
                var a = actual as Array;
                Assert.True(a != null && a.Length == e.Length, path);
                for (int i = 0; i < e.Length; i++)
                {
                    AssertValue(e.GetValue(i), a.GetValue(i), path + "[" + i + "]");
                }
                return;
            }
            // The static Equals also counts two nulls as equal.
            Assert.True(Equals(expected, actual), path + ": " + expected + " != " + actual);
        }
    }
}
