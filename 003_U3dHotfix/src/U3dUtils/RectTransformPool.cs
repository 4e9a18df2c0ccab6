/*
 * Specializes the keyed object pool for UI by wiring the create, death and destroy hooks. Pooled
 * RectTransforms are cloned from named children of registered template parents, hidden when
 * returned, and destroyed when the pool is full. Returned objects can be parked under a shared
 * pool parent. GetObj can prefill the death list in batches before taking one object and showing
 * it. A static helper also collects sprites from a hierarchy by object name.
 */
using System.Collections.Generic;
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// RectTransform 对象池，key 是预制体名
    /// 没有设置 onObjCreateEvent 时，按 key 在 RegisterAddChild 注册的模板父节点下找同名子物体克隆
    /// 死亡的物体隐藏后挂到 poolParent 下
    /// </summary>
    public class RectTransformPool : U3dObjectPool<string, RectTransform>
    {
        private const string _tag = "RectTransformPool";

        private Transform _poolParent;
        private readonly List<Transform> templateParentList = new List<Transform>();

        public RectTransformPool()
        {
            onObjCreateEvent = CreateFromTemplate;
            onObjDeathEvent = (key, rt) => rt.gameObject.SetActive(false);
            onObjDestroyEvent = (key, rt) => {
                if (rt != null)
                {
                    Object.Destroy(rt.gameObject);
                }
            };
        }

        /// <summary>
        /// 池里物体的父节点，没设置时自动建一个
        /// </summary>
        public Transform poolParent
        {
            get
            {
                // Built on demand with a RectTransform and named after the tag. If it is
                // destroyed, Unity's null check makes the next access build a new one.
                if (_poolParent == null)
                {
                    _poolParent = new GameObject(_tag, typeof(RectTransform)).transform;
                }
                return _poolParent;
            }
            set { _poolParent = value; }
        }

        /// <summary>
        /// 注册模板父节点：它下面的子物体按名字做预制体
        /// </summary>
        public void RegisterAddChild(Transform templateParent)
        {
            if (templateParent != null && !templateParentList.Contains(templateParent))
            {
                templateParentList.Add(templateParent);
            }
        }

        /// <summary>
        /// 把一个已有的物体放进池里(死亡列表)，下次 GetObj(key) 就取它
        /// </summary>
        public void CheckAdd(string key, RectTransform rt)
        {
            SetToDeathList(key, rt, true);
        }

        public override RectTransform GetObj(string key)
        {
            return GetObj(key, 1);
        }

        /// <summary>
        /// 取一个物体(显示)；池里没有时一次建 batchCreateNumber 个，多的放进死亡列表
        /// </summary>
        public RectTransform GetObj(string key, int batchCreateNumber)
        {
            List<RectTransform> deathList;
            // A list holding only destroyed entries counts as not empty here, so no batch is made.
            // The base then discards those entries and creates a single object.
            bool isEmpty = !key_deathListDic.TryGetValue(key, out deathList) || deathList.Count == 0;
            if (isEmpty)
            {
                // Starts at 1 because the base call below supplies the last object. A batch of 5
                // parks 4 extras, the base pops one of them, and 3 are left. A batch of 1 or less
                // skips this loop and lets the base create directly.
                for (int i = 1; i < batchCreateNumber; i++)
                {
                    var extra = onObjCreateEvent(key);
                    if (extra != null)
                    {
                        SetToDeathList(key, extra, true);
                    }
                }
            }
            var rt = base.GetObj(key);
            if (rt != null)
            {
                // The death hook hides objects, so they are reactivated on the way out.
                rt.gameObject.SetActive(true);
            }
            return rt;
        }

        /// <summary>
        /// 回收：隐藏，isToPoolParent 时挂回 poolParent
        /// </summary>
        public void SetToDeathList(string key, RectTransform rt, bool isToPoolParent)
        {
            if (rt == null)
            {
                return;
            }
            if (isToPoolParent)
            {
                // Reparenting happens before the base call. An object the base rejects as a
                // duplicate, or destroys at capacity, still ends up under poolParent first.
                rt.SetParent(poolParent, false);
            }
            SetToDeathList(key, rt);
        }

        RectTransform CreateFromTemplate(string key)
        {
            for (int i = 0; i < templateParentList.Count; i++)
            {
                var templateParent = templateParentList[i];
                if (templateParent == null)
                {
                    continue;
                }
                // Parents are searched in registration order and the first match wins.
                // Transform.Find matches a child name or a slash path below that parent.
                var template = templateParent.Find(key) as RectTransform;
                if (template != null)
                {
                    var rt = Object.Instantiate(template, poolParent, false);
                    // Renaming drops Unity's "(Clone)" suffix, so the object's name equals its
                    // pool key.
                    rt.name = key;
                    return rt;
                }
            }
            CLog.E(_tag, "没有找到预制体......" + key);
            return null;
        }

        /// <summary>
        /// 把 parent 下子物体上的图片(SpriteRenderer/Image)按子物体名收进字典，已有的名字不覆盖
        /// </summary>
        public static void CheckAddChildSprite(Transform parent, Dictionary<string, Sprite> spriteName_spriteDic)
        {
            if (parent == null)
            {
                return;
            }
            // Inactive objects and the parent itself are included. SpriteRenderers are added
            // before Images, so on a name clash the SpriteRenderer's sprite is kept.
            foreach (var sr in parent.GetComponentsInChildren<SpriteRenderer>(true))
            {
                AddSprite(sr.name, sr.sprite, spriteName_spriteDic);
            }
            foreach (var image in parent.GetComponentsInChildren<UnityEngine.UI.Image>(true))
            {
                AddSprite(image.name, image.sprite, spriteName_spriteDic);
            }
        }

        static void AddSprite(string name, Sprite sprite, Dictionary<string, Sprite> spriteName_spriteDic)
        {
            if (sprite != null && !spriteName_spriteDic.ContainsKey(name))
            {
                spriteName_spriteDic[name] = sprite;
            }
        }
    }
}
