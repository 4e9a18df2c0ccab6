/*
 * Keeps named lists of cloned Unity objects behind a lazily created shared instance. createPool
 * clones a template into a list, popPool takes entries from the end, and clearPool destroys what
 * is left and forgets the name. Popped objects are not reactivated, so callers must enable
 * GameObjects themselves.
 */
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 按名字分组的物体池：createPool 按模板预先克隆 count 个(隐藏)，popPool 取出一个(池空了返回 null)，clearPool 销毁该组并移除
    /// </summary>
    public class ObjectPool
    {
        private const string _tag = "ObjectPool";

        private static ObjectPool _instance;

        readonly Dictionary<string, List<Object>> poolDic = new Dictionary<string, List<Object>>();

        public static ObjectPool getInstance()
        {
            if (_instance == null)
            {
                _instance = new ObjectPool();
            }
            return _instance;
        }

        public void createPool<T>(string poolName, int count, T template) where T : Object
        {
            List<Object> pool;
            // Calling again with an existing name appends more clones rather than replacing the
            // list.
            if (!poolDic.TryGetValue(poolName, out pool))
            {
                pool = new List<Object>();
                poolDic[poolName] = pool;
            }
            for (int i = 0; i < count; i++)
            {
                var obj = Object.Instantiate(template);
                var go = obj as GameObject;
                // Only GameObject templates are hidden. When T is a component, its cloned object
                // keeps whatever active state the template had.
                if (go != null)
                {
                    go.SetActive(false);
                }
                pool.Add(obj);
            }
        }

        /// <summary>
        /// 从池里取出一个(已被销毁的跳过)；没有这个池或池空了返回 null
        /// </summary>
        public T popPool<T>(string poolName) where T : Object
        {
            List<Object> pool;
            if (!poolDic.TryGetValue(poolName, out pool))
            {
                return null;
            }
            while (pool.Count > 0)
            {
                // An entry that is destroyed or is not a T makes the cast null. It is removed
                // anyway and the loop moves on, so that entry is lost from the pool.
                var obj = pool[pool.Count - 1] as T;
                pool.RemoveAt(pool.Count - 1);
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }

        public void clearPool(string poolName)
        {
            List<Object> pool;
            if (!poolDic.TryGetValue(poolName, out pool))
            {
                return;
            }
            foreach (var obj in pool)
            {
                if (obj != null)
                {
                    Object.Destroy(obj);
                }
            }
            poolDic.Remove(poolName);
        }
    }
}
