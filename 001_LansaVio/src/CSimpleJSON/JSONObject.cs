/*
 * Holds a json object as a key list, which keeps order, plus a dictionary for lookup. The key
 * setter keeps both in step and adds to the list only for new keys. Reads of missing keys or
 * json-null values return a lazy node tied to this object, so assigning into the result creates or
 * fills that key. Index access turns a position into a key through the list and then uses the key
 * indexer.
 */
using System.Collections.Generic;
using System.Text;
using CSUtils;

namespace CSimpleJSON
{
    /// <summary>
    /// json 对象：键按加入顺序保存，重新赋值的键位置不变
    /// </summary>
    public class JSONObject : JSONNode
    {
        const string _tag = "JSONObject";

        /// <summary>
        /// m_keys and m_dic always hold the same keys; Count, index access and Write rely on the
        /// list.
        /// </summary>
        readonly List<string> m_keys = new List<string>();
        readonly Dictionary<string, JSONNode> m_dic = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode v;
                // A key holding json null is also returned as a lazy node, even though ContainsKey
                // is true for it.
                if (key != null && m_dic.TryGetValue(key, out v) && !v.IsNull)
                {
                    return v;
                }
                // A null key gets a detached lazy node, so writes through it never reach this
                // object and never reach the null-key error below.
                return new JSONLazy(key == null ? null : this, key);
            }
            set
            {
                if (key == null)
                {
                    CLog.E(_tag, "键为null，不能赋值....." + value);
                    return;
                }
                if (!m_dic.ContainsKey(key))
                {
                    // Reassigning keeps the key's position: on {"a":1,"b":2}, setting a = 3 gives
                    // {"a":3,"b":2}.
                    m_keys.Add(key);
                }
                m_dic[key] = ToStored(value);
            }
        }

        /// <summary>
        /// 第 index 个键的值
        /// </summary>
        public override JSONNode this[int index]
        {
            get
            {
                if (index < 0 || index >= m_keys.Count)
                {
                    return new JSONLazy(null, null);
                }
                // Going through the key getter means a json-null value returns a lazy node that
                // attaches by key.
                return this[m_keys[index]];
            }
            set
            {
                if (index < 0 || index >= m_keys.Count)
                {
                    // Unlike arrays there is no append here, because an out-of-range position has
                    // no key to write.
                    CLog.E(_tag, "下标越界，不能赋值......index=" + index + "....count=" + m_keys.Count);
                    return;
                }
                this[m_keys[index]] = value;
            }
        }

        public override bool ContainsKey(string key)
        {
            return key != null && m_dic.ContainsKey(key);
        }

        public override int Count
        {
            get { return m_keys.Count; }
        }

        /// <summary>
        /// 所有键，按加入顺序
        /// </summary>
        public string[] AllKeys()
        {
            // Returns a copy, so the caller can change this object while looping over the keys.
            return m_keys.ToArray();
        }

        internal override void Write(StringBuilder sb, string indent, int level)
        {
            if (m_keys.Count == 0)
            {
                sb.Append("{}");
                return;
            }
            sb.Append('{');
            for (int i = 0; i < m_keys.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                if (indent != null)
                {
                    WriteIndent(sb, indent, level + 1);
                }
                JSONParser.WriteString(sb, m_keys[i]);
                sb.Append(indent != null ? ": " : ":");
                m_dic[m_keys[i]].Write(sb, indent, level + 1);
            }
            if (indent != null)
            {
                WriteIndent(sb, indent, level);
            }
            sb.Append('}');
        }

        internal override JSONNode Clone()
        {
            var o = new JSONObject();
            for (int i = 0; i < m_keys.Count; i++)
            {
                // The setter passes each cloned child through ToStored, and key order is kept.
                o[m_keys[i]] = m_dic[m_keys[i]].Clone();
            }
            return o;
        }
    }
}
