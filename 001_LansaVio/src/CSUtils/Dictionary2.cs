/*
 * Dictionary keyed by a pair of values, stored as a tuple so both parts take part in equality and
 * hashing. Reading a missing pair throws KeyNotFoundException; setting adds or replaces.
 */
using System.Collections.Generic;

namespace CSUtils
{
    /// <summary>
    /// 双键字典 [key1,key2]
    /// </summary>
    public class Dictionary2<TKey1, TKey2, TValue>
    {
        Dictionary<(TKey1, TKey2), TValue> dic = new Dictionary<(TKey1, TKey2), TValue>();

        public TValue this[TKey1 key1, TKey2 key2]
        {
            get { return dic[(key1, key2)]; }
            set { dic[(key1, key2)] = value; }
        }

        public bool ContainsKey(TKey1 key1, TKey2 key2)
        {
            return dic.ContainsKey((key1, key2));
        }
    }
}
