using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 按名字分组的物体池：createPool 按模板预先克隆 count 个(隐藏)，clearPool 销毁该组并移除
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
            if (!poolDic.TryGetValue(poolName, out pool))
            {
                pool = new List<Object>();
                poolDic[poolName] = pool;
            }
            for (int i = 0; i < count; i++)
            {
                var obj = Object.Instantiate(template);
                var go = obj as GameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
                pool.Add(obj);
            }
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
