/*
 * Static forwarders to the global PanelExtends helpers. The global:: prefix is required: inside
 * U3dUtils the bare name binds to this class, and the calls would recurse into themselves.
 */
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 热更里的静态写法 PanelExtends.getChildByName(go, path)(文件在 namespace 里 using U3dUtils 时用到的是这个类)
    /// 实现都在全局的 PanelExtends(那里是 GameObject 的扩展方法)
    /// </summary>
    public static class PanelExtends
    {
        public static GameObject getChildByName(GameObject go, string path)
        {
            return global::PanelExtends.getChildByName(go, path);
        }

        public static Vector2 getPosition(GameObject go)
        {
            return global::PanelExtends.getPosition(go);
        }

        public static void setPositionOffsetTop(GameObject go, float top)
        {
            global::PanelExtends.setPositionOffsetTop(go, top);
        }

        public static void setContentSizeY(GameObject go, float y)
        {
            global::PanelExtends.setContentSizeY(go, y);
        }
    }
}
