using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace U3dUtils
{
    /// <summary>
    /// GameObject 的界面辅助(cocos 风格)：找子物体、显示、位置、大小、颜色、父子关系
    /// 位置和大小对 RectTransform 用 anchoredPosition/sizeDelta，否则用 localPosition/localScale
    /// </summary>
    public static class PanelExtends
    {
        /// <summary>
        /// 按路径 "a/b" 找子物体，找不到返回 null
        /// </summary>
        public static GameObject getChildByName(this GameObject go, string path)
        {
            var child = go.transform.Find(path);
            return child == null ? null : child.gameObject;
        }

        public static GameObject getParent(this GameObject go)
        {
            var parent = go.transform.parent;
            return parent == null ? null : parent.gameObject;
        }

        public static void setVisible(this GameObject go, bool isVisible)
        {
            go.SetActive(isVisible);
        }

        public static void setPosition(this GameObject go, Vector2 position)
        {
            var rt = go.transform as RectTransform;
            if (rt != null)
            {
                rt.anchoredPosition = position;
            }
            else
            {
                go.transform.localPosition = new Vector3(position.x, position.y, go.transform.localPosition.z);
            }
        }

        public static void setPosition(this GameObject go, float x, float y)
        {
            setPosition(go, new Vector2(x, y));
        }

        public static void setPositionX(this GameObject go, float x)
        {
            setPosition(go, new Vector2(x, getPosition(go).y));
        }

        public static void setPositionY(this GameObject go, float y)
        {
            setPosition(go, new Vector2(getPosition(go).x, y));
        }

        public static Vector2 getPosition(this GameObject go)
        {
            var rt = go.transform as RectTransform;
            return rt != null ? rt.anchoredPosition : (Vector2)go.transform.localPosition;
        }

        public static void setContentSize(this GameObject go, Vector2 size)
        {
            ((RectTransform)go.transform).sizeDelta = size;
        }

        public static void setContentSizeX(this GameObject go, float x)
        {
            var rt = (RectTransform)go.transform;
            rt.sizeDelta = new Vector2(x, rt.sizeDelta.y);
        }

        public static void setContentSizeY(this GameObject go, float y)
        {
            var rt = (RectTransform)go.transform;
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, y);
        }

        public static Vector2 getContentSize(this GameObject go)
        {
            return ((RectTransform)go.transform).sizeDelta;
        }

        public static void setScale(this GameObject go, float scale)
        {
            go.transform.localScale = new Vector3(scale, scale, scale);
        }

        /// <summary>
        /// 设置物体上 Graphic(Image/Text...) 或 SpriteRenderer 的颜色
        /// </summary>
        public static void setColor(this GameObject go, Color color)
        {
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null)
            {
                graphic.color = color;
            }
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                sr.color = color;
            }
        }

        public static Color getColor(this GameObject go)
        {
            var graphic = go.GetComponent<Graphic>();
            if (graphic != null)
            {
                return graphic.color;
            }
            var sr = go.GetComponent<SpriteRenderer>();
            return sr != null ? sr.color : Color.white;
        }

        public static void setAlpha(this GameObject go, float alpha)
        {
            var color = getColor(go);
            color.a = alpha;
            setColor(go, color);
        }

        /// <summary>
        /// 自己和所有子孙的透明度
        /// </summary>
        public static void setAlphaAll(this GameObject go, float alpha)
        {
            setAlpha(go, alpha);
            foreach (var child in getChildren(go))
            {
                setAlphaAll(child, alpha);
            }
        }

        public static void setParent(this GameObject go, GameObject parent)
        {
            go.transform.SetParent(parent == null ? null : parent.transform, false);
        }

        public static void addChild(this GameObject go, GameObject child)
        {
            child.transform.SetParent(go.transform, false);
        }

        public static GameObject[] getChildren(this GameObject go)
        {
            var list = new List<GameObject>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                list.Add(go.transform.GetChild(i).gameObject);
            }
            return list.ToArray();
        }

        public static int getChildrenCount(this GameObject go)
        {
            return go.transform.childCount;
        }

        public static void removeAllChildren(this GameObject go)
        {
            foreach (var child in getChildren(go))
            {
                Object.Destroy(child);
            }
        }

        public static void setRotation(this GameObject go, Vector3 eulerAngles)
        {
            go.transform.localEulerAngles = eulerAngles;
        }

        /// <summary>
        /// 文字按 fontSize 字号排版时的宽度(不改 Text 本身的字号)
        /// </summary>
        public static float GetPreferredWidthForFontSize(Text text, int fontSize)
        {
            int oldSize = text.fontSize;
            text.fontSize = fontSize;
            float width = text.preferredWidth;
            text.fontSize = oldSize;
            return width;
        }
    }
}
