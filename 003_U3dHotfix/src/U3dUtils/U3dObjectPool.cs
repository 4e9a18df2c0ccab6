/*
 * A generic keyed pool driven by three caller-supplied hooks. GetObj reuses the most recently
 * returned live object for a key or calls the create hook. SetToDeathList stores returned objects
 * up to maxDeathCount per key and hands any surplus to the destroy hook.
 */
using System;
using System.Collections.Generic;

namespace U3dUtils
{
    /// <summary>
    /// 按 key 分组的对象池
    /// GetObj(key)            死亡列表里有就取出来，没有就 onObjCreateEvent(key) 新建
    /// SetToDeathList(key,o)  用完放回死亡列表(onObjDeathEvent)，超过 maxDeathCount 的直接销毁(onObjDestroyEvent)
    /// </summary>
    public class U3dObjectPool<K, V>
    {
        public Func<K, V> onObjCreateEvent;
        public Action<K, V> onObjDeathEvent;
        public Action<K, V> onObjDestroyEvent;

        /// <summary>
        /// 每个 key 死亡列表里最多留几个
        /// </summary>
        public int maxDeathCount = 20;

        protected readonly Dictionary<K, List<V>> key_deathListDic = new Dictionary<K, List<V>>();

        public virtual V GetObj(K key)
        {
            List<V> deathList;
            if (key_deathListDic.TryGetValue(key, out deathList))
            {
                while (deathList.Count > 0)
                {
                    V obj = deathList[deathList.Count - 1];
                    deathList.RemoveAt(deathList.Count - 1);
                    // 已经被外部销毁的(Unity 里 == null)丢掉
                    if (obj != null && !obj.Equals(null))
                    {
                        return obj;
                    }
                }
            }
            // A create hook must be set, because invoking an unset delegate throws.
            return onObjCreateEvent(key);
        }

        public virtual void SetToDeathList(K key, V obj)
        {
            // Equals(null) is true for a destroyed UnityEngine.Object, so dead objects are neither
            // stored nor passed to the hooks.
            if (obj == null || obj.Equals(null))
            {
                return;
            }
            List<V> deathList;
            if (!key_deathListDic.TryGetValue(key, out deathList))
            {
                deathList = new List<V>();
                key_deathListDic[key] = deathList;
            }
            // A repeat return of the same object is ignored, so the death hook never runs twice
            // for one stored object.
            if (deathList.Contains(obj))
            {
                return;
            }
            // With the default of 20, the 21st returned object for a key goes to the destroy hook,
            // if one is set, and is not kept.
            if (deathList.Count >= maxDeathCount)
            {
                if (onObjDestroyEvent != null)
                {
                    onObjDestroyEvent(key, obj);
                }
                return;
            }
            if (onObjDeathEvent != null)
            {
                onObjDeathEvent(key, obj);
            }
            deathList.Add(obj);
        }
    }
}
