/*
 * Keeps a one-to-one map between keys and values in two dictionaries, one for each direction, so
 * lookups work either way. Set is the only method that writes. It rejects null inputs and, when
 * forcing, first drops any pair that shares the new key or the new value, then stores both
 * directions. This keeps the two dictionaries mirror images of each other.
 */
using System.Collections.Generic;

namespace CSUtils
{
    //具备双键

    public class ILDictionaryOnly<TKey,TValue>
    {
        

        public const string _tag = "ILDictionaryOnly<TKey, TValue>字典";

        Dictionary<TKey, TValue> keyDic = new Dictionary<TKey, TValue>();
        Dictionary<TValue, TKey> valueDic = new Dictionary<TValue, TKey>();

        public TValue this[TKey key] 
        { 
            // Both getters use the Dictionary indexer, so a missing key or value throws instead of
            // returning a default.
            get { return keyDic[key]; }
            set { Set(key, value); }
        }
        public TKey this[TValue value0]
        { 
            get { return valueDic[value0]; }
            // Here value is the key being assigned and value0 is the indexed value; both indexer
            // setters force, so they replace any old pairs.
            set { Set(value, value0); }
        }


        public TKey getKey(TValue value)
        {
            return valueDic[value];
        }
        public TValue getValue(TKey key)
        {
            return keyDic[key];
        }


        /// <summary>
        /// Unlike Set, Add does not force by default, so a clash with an existing key or value is
        /// logged and returns false.
        /// </summary>
        public bool Add(TKey key, TValue value,bool isForceAdd=false)
        {
            return Set(key, value, isForceAdd);
        }

        public bool Set(TKey key,TValue  value,bool isForceAdd = true)
        {
            if (key == null)
            {
                CLog.Ex(_tag, $"添加失败.key==null...[{typeof(TKey).Name}, {typeof(TValue).Name}]...isForceAdd={isForceAdd}");
                return false;
            }
            if (value == null)
            {
                CLog.Ex(_tag, $"添加失败.value==null...[{typeof(TKey).Name}, {typeof(TValue).Name}]...isForceAdd={isForceAdd}...key={key}");
                return false;
            }

            // Clearing both clashes keeps the map one-to-one: with (1,"a") and (2,"b") stored, a
            // forced Set(1,"b") removes (1,"a"), then (2,"b"), and leaves only (1,"b").
            if (keyDic.ContainsKey(key))
            {
                if (isForceAdd)
                {
                    this.RemoveKey(key);
                }
                else
                {
                    CLog.Ex(_tag, $"重复添加失败...[{typeof(TKey).Name}, {typeof(TValue).Name}]...isForceAdd={isForceAdd}");
                    return false;
                }
            }
            if (valueDic.ContainsKey(value))
            {
                if (isForceAdd)
                {
                    this.RemoveValue(value);

                }
                else
                {
                    CLog.Ex(_tag, $"重复添加失败....[{typeof(TKey).Name},{typeof(TValue).Name}]...isForceAdd={isForceAdd}");
                    return false;
                }
            }
             
            keyDic[key] = value;
            valueDic[value] = key;

            return true;
        }

        public bool RemoveKey(TKey key)
        {
            if (keyDic.ContainsKey(key))
            {
                // The stored value is read first so that its reverse entry can be dropped as well.
                var value = keyDic[key];
                valueDic.Remove(value);
                keyDic.Remove(key); 

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool RemoveValue(TValue value)
        {
            if (valueDic.ContainsKey(value))
            {
                var key = valueDic[value];
                keyDic.Remove(key);
                valueDic.Remove(value);

                return true;
            }
            else
            {
                return false;
            }
        }


        public bool ContainsKey(TKey key)
        {
            // A null input returns false here and never reaches Dictionary.ContainsKey, which
            // throws on null.
            if (key == null) { return false; }
            return keyDic.ContainsKey(key);
        }

        public bool ContainsValue(TValue value)
        {
            if (value == null) { return false; }
            return valueDic.ContainsKey(value);
        }

        public void Clear()
        {
            keyDic.Clear();
            valueDic.Clear();
        }


    }
}
