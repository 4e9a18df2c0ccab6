/*
 * Holds a json array as a list that never contains null references or lazy wrappers, because every
 * write passes through ToStored. Reads past the end, or of a json-null slot, return a lazy node
 * tied to this array, so assigning into it appends or fills that slot.
 */
using System.Collections.Generic;
using System.Text;

namespace CSimpleJSON
{
    /// <summary>
    /// json 数组：下标赋值越界时加到末尾
    /// </summary>
    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> m_list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_list.Count)
                {
                    // Index -1 means a later assignment appends: with 2 items, arr[5]["a"] = 1
                    // appends {"a":1} at index 2.
                    return new JSONLazy(this, null);
                }
                var v = m_list[index];
                // Keeping the index lets an assignment replace the null slot: for [1,null],
                // arr[1]["a"] = 2 gives [1,{"a":2}].
                return v.IsNull ? new JSONLazy(this, null, index) : v;
            }
            set
            {
                if (index < 0 || index >= m_list.Count)
                {
                    // Out-of-range writes, negative ones included, append instead of growing the
                    // list or throwing: arr[10] = x on 2 items lands at index 2.
                    Add(value);
                    return;
                }
                m_list[index] = ToStored(value);
            }
        }

        public override void Add(JSONNode item)
        {
            m_list.Add(ToStored(item));
        }

        public override int Count
        {
            get { return m_list.Count; }
        }

        internal override void Write(StringBuilder sb, string indent, int level)
        {
            if (m_list.Count == 0)
            {
                sb.Append("[]");
                return;
            }
            sb.Append('[');
            for (int i = 0; i < m_list.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                if (indent != null)
                {
                    // With an indent, each element starts a new line one level deeper, and the
                    // closing bracket returns to this level.
                    WriteIndent(sb, indent, level + 1);
                }
                m_list[i].Write(sb, indent, level + 1);
            }
            if (indent != null)
            {
                WriteIndent(sb, indent, level);
            }
            sb.Append(']');
        }

        internal override JSONNode Clone()
        {
            var a = new JSONArray();
            for (int i = 0; i < m_list.Count; i++)
            {
                // Each element clones itself, so nested objects and arrays are copied, not shared.
                a.m_list.Add(m_list[i].Clone());
            }
            return a;
        }
    }
}
