/*
 * An immutable leaf node of the JSON tree that holds a string, a number, a bool or null. The
 * parser builds these through the public constructors, CreateNumber and the shared Null instance.
 * After that, the node converts itself to text, double, bool or a plain C# object, compares itself
 * with C# values, and writes itself as JSON. No field changes after construction, so Clone hands
 * back the same instance.
 */
using System;
using System.Globalization;
using System.Text;

namespace CSimpleJSON
{
    /// <summary>
    /// 值节点：字符串、数字、布尔、null；创建后不再改变，可以共用
    /// </summary>
    internal sealed class JSONValue : JSONNode
    {
        enum EKind
        {
            Null,
            String,
            Number,
            Bool,
        }

        /// <summary>
        /// Every null shares this node, because the parameterless constructor is private and is
        /// called only here.
        /// </summary>
        public static readonly JSONValue Null = new JSONValue();

        readonly EKind kind;
        /// <summary>
        /// 字符串的原文，或数字的文本(解析来的保留原样)
        /// </summary>
        readonly string text;
        readonly double number;
        readonly bool boolean;

        JSONValue()
        {
            kind = EKind.Null;
        }

        public JSONValue(string s)
        {
            kind = EKind.String;
            text = s;
        }

        public JSONValue(bool b)
        {
            kind = EKind.Bool;
            boolean = b;
        }

        /// <summary>
        /// Private, so numbers can only be made through CreateNumber, which turns NaN and
        /// infinities into null.
        /// </summary>
        JSONValue(double d, string text)
        {
            kind = EKind.Number;
            number = d;
            this.text = text;
        }

        public static JSONValue CreateNull()
        {
            return Null;
        }

        /// <summary>
        /// NaN、无穷 json 里写不出，当 null
        /// </summary>
        public static JSONValue CreateNumber(double d, string text)
        {
            // For example, CreateNumber(double.NaN, "NaN") returns the shared null node, which
            // Write then emits as null.
            if (double.IsNaN(d) || double.IsInfinity(d))
            {
                return Null;
            }
            return new JSONValue(d, text);
        }

        public override bool IsNull
        {
            get { return kind == EKind.Null; }
        }

        public override string Value
        {
            get
            {
                switch (kind)
                {
                    case EKind.String:
                    case EKind.Number:
                        // A number gives back its stored text, not a reformatted double, so a
                        // parsed "1e2" reads back as "1e2" rather than "100".
                        return text;
                    case EKind.Bool:
                        return boolean ? "true" : "false";
                }
                return "";
            }
        }

        internal override bool TryGetDouble(out double d)
        {
            switch (kind)
            {
                case EKind.Number:
                    d = number;
                    return true;
                case EKind.Bool:
                    d = boolean ? 1 : 0;
                    return true;
                case EKind.String:
                    // A string converts only if its whole text parses as an invariant-culture
                    // float: "3.5" gives 3.5, while "abc" fails and leaves d at 0.
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            }
            d = 0;
            return false;
        }

        internal override bool TryGetBool(out bool b)
        {
            switch (kind)
            {
                case EKind.Bool:
                    b = boolean;
                    return true;
                case EKind.Number:
                    b = number != 0;
                    return true;
                case EKind.String:
                    // Tries True/False in any case first, then falls back to the numeric rule: "0"
                    // gives false, "2.5" gives true, and "yes" fails.
                    if (bool.TryParse(text.Trim(), out b))
                    {
                        return true;
                    }
                    double d;
                    if (TryGetDouble(out d))
                    {
                        b = d != 0;
                        return true;
                    }
                    break;
            }
            b = false;
            return false;
        }

        /// <summary>
        /// 对应的 C# 值：string、double、bool 或 null
        /// </summary>
        internal object ToObject()
        {
            switch (kind)
            {
                case EKind.String:
                    return text;
                case EKind.Number:
                    return number;
                case EKind.Bool:
                    return boolean;
            }
            return null;
        }

        /// <summary>
        /// 与 C# 值比较：数字按数值("12" == 12)，布尔按 AsBool 规则(0 == false)，字符串按文本
        /// </summary>
        internal bool ValueEquals(object other)
        {
            // A null node matches only a null argument, and a null argument matches only a null
            // node.
            if (kind == EKind.Null || other == null)
            {
                return kind == EKind.Null && other == null;
            }
            var s = other as string;
            if (s != null)
            {
                double d;
                // A numeric string is compared by value against a number node, so "12.0" equals a
                // node read from 12. Otherwise the texts must match exactly, so a bool node equals
                // "true" but not "True".
                if (kind == EKind.Number && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return number == d;
                }
                return Value == s;
            }
            if (other is bool)
            {
                bool b;
                // Goes through TryGetBool, so a number node 0 or a string node "false" both equal
                // false.
                return TryGetBool(out b) && b == (bool)other;
            }
            if (IsNumber(other))
            {
                double d;
                // Any CLR numeric type is widened to double, so a node 12 equals (byte)12 and 12m
                // alike.
                return TryGetDouble(out d) && d == Convert.ToDouble(other, CultureInfo.InvariantCulture);
            }
            return false;
        }

        static bool IsNumber(object o)
        {
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    // An enum reports the type code of its underlying integer, so this check keeps
                    // enums from ever comparing as numbers.
                    return !(o is Enum);
            }
            return false;
        }

        /// <summary>
        /// A leaf writes on one line, so indent and level are not used here.
        /// </summary>
        internal override void Write(StringBuilder sb, string indent, int level)
        {
            switch (kind)
            {
                case EKind.String:
                    JSONParser.WriteString(sb, text);
                    break;
                case EKind.Number:
                    sb.Append(text);
                    break;
                case EKind.Bool:
                    sb.Append(boolean ? "true" : "false");
                    break;
                default:
                    sb.Append("null");
                    break;
            }
        }

        internal override JSONNode Clone()
        {
            return this;
        }
    }
}
