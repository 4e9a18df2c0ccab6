/*
 * Base of the json node tree. It defines the indexers, Add, Count, type tests and value getters,
 * with defaults that log or return empty values and that subclasses override. Members that must
 * see through a lazy node go through Target. Value equality, hashing, string concatenation and
 * implicit conversions to and from string, int, float, double and bool live here, so nodes can be
 * compared and assigned like plain values.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using CSUtils;

namespace CSimpleJSON
{
    /// <summary>
    /// json 节点基类：对象、数组、值(字符串/数字/布尔/null)，以及取不存在的键时得到的"待建"节点
    /// 读不存在的键不抛异常：得到的节点 == null，给它赋值时才在父节点上建出这个键
    /// == 和 != 比较的是值：node == 2、node == false、node == "x"
    /// </summary>
    public abstract class JSONNode
    {
        const string _tag = "JSONNode";

        /// <summary>
        /// 实际节点：待建节点建好后是建出的节点，其余是自己
        /// </summary>
        internal virtual JSONNode Target
        {
            get { return this; }
        }

        //---------------------------索引器---------------------------

        /// <summary>
        /// 对象按键取值；键不存在或值是 null 时返回待建节点，给它赋值会建出这个键
        /// </summary>
        public virtual JSONNode this[string key]
        {
            // Gives a detached lazy node (no parent), so chained reads on a value never throw, and
            // writes through it build a node that is attached nowhere.
            get { return new JSONLazy(null, null); }
            set { CLog.E(_tag, "不是对象，不能按键赋值......key=" + key + "....." + this); }
        }

        /// <summary>
        /// 数组按下标取值；对象取第 i 个子节点；越界返回待建节点
        /// </summary>
        public virtual JSONNode this[int index]
        {
            get { return new JSONLazy(null, null); }
            set { CLog.E(_tag, "不是数组，不能按下标赋值......index=" + index + "....." + this); }
        }

        /// <summary>
        /// 数组加到末尾
        /// </summary>
        public virtual void Add(JSONNode item)
        {
            CLog.E(_tag, "不是数组，不能Add....." + this);
        }

        public virtual bool ContainsKey(string key)
        {
            return false;
        }

        /// <summary>
        /// 子节点个数：对象是键数，数组是元素数，其余是0
        /// </summary>
        public virtual int Count
        {
            get { return 0; }
        }

        //---------------------------类型---------------------------

        /// <summary>
        /// json null 或 不存在的键
        /// </summary>
        public virtual bool IsNull
        {
            get { return false; }
        }

        public bool IsObject
        {
            // Target makes a built lazy node report the kind of its real node.
            get { return Target is JSONObject; }
        }

        public bool IsArray
        {
            get { return Target is JSONArray; }
        }

        /// <summary>
        /// 是数组时返回数组，否则 null
        /// </summary>
        public JSONArray AsArray
        {
            get { return Target as JSONArray; }
        }

        /// <summary>
        /// 是对象时返回对象，否则 null
        /// </summary>
        public JSONObject AsObject
        {
            get { return Target as JSONObject; }
        }

        //---------------------------取值---------------------------

        /// <summary>
        /// 值的文本：字符串原文、数字文本、true/false；null、不存在、对象、数组是 ""
        /// </summary>
        public virtual string Value
        {
            get { return ""; }
        }

        /// <summary>
        /// 同 Value，但对象和数组给出 json 文本
        /// </summary>
        public string AsStr
        {
            get
            {
                var t = Target;
                if (t is JSONObject || t is JSONArray)
                {
                    return t.ToString();
                }
                return t.Value;
            }
        }

        /// <summary>
        /// 数字，或可解析成数字的字符串("12")，取整时向0截断；其余是0
        /// </summary>
        public int AsInt
        {
            get { return (int)AsDouble; }
        }

        public float AsFloat
        {
            get { return (float)AsDouble; }
        }

        public double AsDouble
        {
            get
            {
                double d;
                return TryGetDouble(out d) ? d : 0;
            }
        }

        /// <summary>
        /// 布尔；数字非0为 true；字符串 "true"/"false" 或数字文本；其余是 false
        /// </summary>
        public bool AsBool
        {
            get
            {
                bool b;
                // A failed TryGetBool gives false, whatever it left in b.
                return TryGetBool(out b) && b;
            }
        }

        internal virtual bool TryGetDouble(out double d)
        {
            d = 0;
            return false;
        }

        internal virtual bool TryGetBool(out bool b)
        {
            b = false;
            return false;
        }

        //---------------------------文本---------------------------

        /// <summary>
        /// 紧凑的 json 文本，字符串带引号
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Target makes a built lazy node write its real node; an unbuilt one writes "null".
            Target.Write(sb, null, 0);
            return sb.ToString();
        }

        /// <summary>
        /// 换行缩进的 json 文本，每层缩进一个 indent
        /// </summary>
        public string ToString(string indent)
        {
            var sb = new StringBuilder();
            // A null indent becomes "", so ToString(null) still breaks lines, just with no leading
            // spaces; only ToString() is compact.
            Target.Write(sb, indent ?? "", 0);
            return sb.ToString();
        }

        /// <summary>
        /// 同 JSON.Parse
        /// </summary>
        public static JSONNode Parse(string text)
        {
            return JSONParser.Parse(text);
        }

        /// <summary>
        /// indent == null 时紧凑输出
        /// </summary>
        internal abstract void Write(StringBuilder sb, string indent, int level);

        internal abstract JSONNode Clone();

        /// <summary>
        /// 存进对象/数组的节点：null 和未建的待建节点存成 json null，建好的待建节点存建出的节点
        /// </summary>
        internal static JSONNode ToStored(JSONNode value)
        {
            if (value is null)
            {
                return JSONValue.Null;
            }
            // Containers store the real node in place of a built lazy wrapper, and json null in
            // place of an unbuilt one or a null value. Because of this, JSONObject and JSONArray
            // never hold lazy nodes, and their Write and Clone need no unwrapping.
            var t = value.Target;
            return t.IsNull ? JSONValue.Null : t;
        }

        internal static void WriteIndent(StringBuilder sb, string indent, int level)
        {
            // Example: indent "  " at level 2 appends a newline and four spaces.
            sb.Append('\n');
            for (int i = 0; i < level; i++)
            {
                sb.Append(indent);
            }
        }

        //---------------------------比较---------------------------

        /// <summary>
        /// 按值比较：null 等于 json null 和不存在的键；与字符串、数字、布尔比较值；两个对象/数组只在是同一个时相等
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            // `is null` is used instead of `== null` throughout these classes, because `==` on a
            // JSONNode would call this operator again.
            JSONNode ta = a is null ? null : a.Target;
            var bNode = b as JSONNode;
            object tb = bNode is null ? b : bNode.Target;
            // This also covers both sides being null, and a node compared with itself.
            if (ReferenceEquals(ta, tb))
            {
                return true;
            }
            bool aNull = ta is null || ta.IsNull;
            // A non-node b counts as null only when it is a null reference.
            bool bNull = tb is null || (tb is JSONNode && ((JSONNode)tb).IsNull);
            if (aNull || bNull)
            {
                // null == missing key and json null == null are true; null compared with any real
                // value is false.
                return aNull && bNull;
            }
            var va = ta as JSONValue;
            if (va is null)
            {
                // Objects and arrays are equal only by reference, as the check above shows; equal
                // contents do not count.
                return false;
            }
            var vb = tb as JSONValue;
            if (vb is not null)
            {
                return va.ValueEquals(vb.ToObject());
            }
            // A non-null bNode here is an object or array while a is a value, which is unequal.
            // Otherwise the raw value is compared: node == 2 calls ValueEquals(2).
            return bNode is null && va.ValueEquals(tb);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // Equals follows ==, so nodes used as dictionary or set keys match by value.
            return this == obj;
        }

        /// <summary>
        /// 相等的值哈希必须相同：值节点统一返回0，对象/数组按引用
        /// </summary>
        public override int GetHashCode()
        {
            var t = Target;
            if (t is JSONObject || t is JSONArray)
            {
                // RuntimeHelpers.GetHashCode gives the identity hash, which fits the reference
                // equality objects and arrays use.
                return RuntimeHelpers.GetHashCode(t);
            }
            // Every value node, and every null or unbuilt lazy node, hashes to 0, so any two nodes
            // that == treats as equal always share a hash.
            return 0;
        }

        //---------------------------字符串拼接---------------------------

        /// <summary>
        /// 拼接的是值(同字符串转换)，不是带引号的 json 文本
        /// </summary>
        public static string operator +(string s, JSONNode node)
        {
            // The string conversion gives null for a missing node, which concatenates as nothing:
            // "id=" + missing gives "id=". A string value "abc" gives "id=abc", without quotes.
            return s + (string)node;
        }

        public static string operator +(JSONNode node, string s)
        {
            return (string)node + s;
        }

        //---------------------------类型转换---------------------------

        public static implicit operator JSONNode(string s)
        {
            // A null string becomes json null, not an empty string.
            return s == null ? JSONValue.CreateNull() : new JSONValue(s);
        }

        public static implicit operator JSONNode(int n)
        {
            // Invariant culture keeps the number text the same whatever the thread's culture is.
            return JSONValue.CreateNumber(n, n.ToString(CultureInfo.InvariantCulture));
        }

        public static implicit operator JSONNode(float n)
        {
            // The "R" text round-trips the float, and parsing that text gives a double that
            // matches it: 0.1f → "0.1" → 0.1, not (double)0.1f = 0.100000001490116.
            var text = n.ToString("R", CultureInfo.InvariantCulture);
            return JSONValue.CreateNumber(double.Parse(text, CultureInfo.InvariantCulture), text);
        }

        public static implicit operator JSONNode(double n)
        {
            return JSONValue.CreateNumber(n, n.ToString("R", CultureInfo.InvariantCulture));
        }

        public static implicit operator JSONNode(bool b)
        {
            return new JSONValue(b);
        }

        /// <summary>
        /// null、json null、不存在的键 → null；对象/数组 → json 文本；其余 → Value
        /// </summary>
        public static implicit operator string(JSONNode node)
        {
            // IsNull covers json null and unbuilt lazy nodes alike.
            if (node is null || node.IsNull)
            {
                return null;
            }
            return node.AsStr;
        }

        public static implicit operator int(JSONNode node)
        {
            return node is null ? 0 : node.AsInt;
        }

        public static implicit operator float(JSONNode node)
        {
            return node is null ? 0 : node.AsFloat;
        }

        public static implicit operator double(JSONNode node)
        {
            return node is null ? 0 : node.AsDouble;
        }

        public static implicit operator bool(JSONNode node)
        {
            return node is not null && node.AsBool;
        }
    }
}
