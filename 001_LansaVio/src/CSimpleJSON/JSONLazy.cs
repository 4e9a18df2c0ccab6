/*
 * Stands in for a node that does not exist yet and becomes a real object or array on its first
 * write. Attach stores the new node in real, then writes it into the parent by key, by index or by
 * Add. When the parent is itself lazy, that write runs the parent's own Attach, so one assignment
 * builds a whole chain of missing levels. After that, every member forwards to real.
 */
using System.Text;

namespace CSimpleJSON
{
    /// <summary>
    /// 待建节点：取不存在的键(或值为 null、数组越界)时返回
    /// 没赋值前 == null、IsNull、Count=0、输出 "null"；
    /// 按键赋值时建成对象、按下标赋值或 Add 时建成数组，并挂到父节点上，之后所有操作转给建出的节点
    /// </summary>
    internal sealed class JSONLazy : JSONNode
    {
        readonly JSONNode parent;
        /// <summary>
        /// 父节点上的键；为 null 时按 index 放进父数组，index &lt; 0 加到末尾
        /// </summary>
        readonly string key;
        readonly int index;
        /// <summary>
        /// Null until the first write; only Attach sets it, and nothing resets it.
        /// </summary>
        JSONNode real;

        /// <summary>
        /// parent 为 null 时赋值不会挂到任何地方
        /// </summary>
        public JSONLazy(JSONNode parent, string key, int index = -1)
        {
            this.parent = parent;
            this.key = key;
            this.index = index;
        }

        internal override JSONNode Target
        {
            get { return real is null ? this : real; }
        }

        void Attach(JSONNode node)
        {
            real = node;
            if (parent is null)
            {
                return;
            }
            if (key != null)
            {
                // Example: root is an empty JSONObject and root["a"]["b"]["c"] = 1 runs. root["a"]
                // is lazy L1 on root, and L1["b"] is lazy L2 on L1. L2's write attaches a new
                // object by setting L1["b"], which attaches L1's object by setting root["a"]. The
                // result is {"a":{"b":{"c":1}}}.
                parent[key] = node;
            }
            else if (index >= 0)
            {
                // An index is passed only for a json-null slot of an array, so this replaces that
                // slot.
                parent[index] = node;
            }
            else
            {
                // Index -1 comes from out-of-range reads, so the new node is appended.
                parent.Add(node);
            }
        }

        public override JSONNode this[string key]
        {
            // Reading through an unbuilt node gives another lazy node whose parent is this one;
            // that link is what lets deep writes build every level.
            get { return real is null ? new JSONLazy(this, key) : real[key]; }
            set
            {
                if (real is null)
                {
                    Attach(new JSONObject());
                }
                real[key] = value;
            }
        }

        public override JSONNode this[int index]
        {
            // The child gets index -1, so writing through it makes this node an array and appends.
            get { return real is null ? new JSONLazy(this, null) : real[index]; }
            set
            {
                if (real is null)
                {
                    Attach(new JSONArray());
                }
                real[index] = value;
            }
        }

        public override void Add(JSONNode item)
        {
            if (real is null)
            {
                Attach(new JSONArray());
            }
            real.Add(item);
        }

        public override bool ContainsKey(string key)
        {
            return real is not null && real.ContainsKey(key);
        }

        public override int Count
        {
            get { return real is null ? 0 : real.Count; }
        }

        public override bool IsNull
        {
            get { return real is null || real.IsNull; }
        }

        public override string Value
        {
            get { return real is null ? "" : real.Value; }
        }

        internal override bool TryGetDouble(out double d)
        {
            if (real is null)
            {
                d = 0;
                return false;
            }
            return real.TryGetDouble(out d);
        }

        internal override bool TryGetBool(out bool b)
        {
            if (real is null)
            {
                b = false;
                return false;
            }
            return real.TryGetBool(out b);
        }

        internal override void Write(StringBuilder sb, string indent, int level)
        {
            if (real is null)
            {
                sb.Append("null");
                return;
            }
            real.Write(sb, indent, level);
        }

        internal override JSONNode Clone()
        {
            // An unbuilt node clones to json null, the same thing ToStored would store for it.
            return real is null ? JSONValue.Null : real.Clone();
        }
    }
}
