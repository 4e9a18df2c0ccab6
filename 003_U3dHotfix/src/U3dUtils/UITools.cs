/*
 * Extension methods that fetch a component T from a child reached by a slash path under a
 * Component or GameObject. The GameObject overload only turns its argument into a Transform and
 * forwards it, so the null check, the inactive test and the logging all live in the Component
 * overload.
 */
using CSUtils;
using UnityEngine;

namespace U3dUtils
{
    public static class UITools
    {
        private const string _tag = "UITools";

        /// <summary>
        /// 按路径 "a/b" 找子物体上的组件 T；路径 "" 是自己。includeInactive=false 时自己隐藏着(activeSelf=false)的物体算找不到(父级隐藏不算：卡片在游戏显示前就建好)
        /// 找不到返回 null(isLog 时写日志)
        /// </summary>
        public static T GetControl<T>(this Component parent, string path = "", bool isLog = true, bool includeInactive = true) where T : Component
        {
            // Unity's overloaded == also treats a destroyed object as null here, so a destroyed
            // parent takes this early return.
            if (parent == null)
            {
                if (isLog)
                {
                    CLog.E(_tag, "GetControl...parent==null...." + path);
                }
                return null;
            }
            var child = string.IsNullOrEmpty(path) ? parent.transform : parent.transform.Find(path);
            if (child != null && !includeInactive && !child.gameObject.activeSelf)
            {
                child = null;
            }
            var control = child == null ? null : child.GetComponent<T>();
            if (control == null && isLog)
            {
                CLog.E(_tag, string.Format("GetControl...没有找到....{0}/{1}...<{2}>", parent.name, path, typeof(T).Name));
            }
            return control;
        }

        public static T GetControl<T>(this GameObject parent, string path = "", bool isLog = true, bool includeInactive = true) where T : Component
        {
            // A null GameObject is passed on as a null Transform, which picks the Component
            // overload, so its null branch logs the path.
            return GetControl<T>(parent == null ? null : parent.transform, path, isLog, includeInactive);
        }
    }
}
