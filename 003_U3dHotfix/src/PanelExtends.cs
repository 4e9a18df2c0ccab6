/*
 * Gathers cocos-style helpers for building and adjusting UI GameObjects from code. Lookups go
 * through Transform.Find, and getOrNewChild and newChild let callers such as the chord and alert
 * panels create any node they need on demand. Position helpers use anchoredPosition for
 * RectTransforms and localPosition otherwise, while size and anchor helpers cast straight to
 * RectTransform. Colour, alpha and sprite helpers write to whichever Graphic, Image or
 * SpriteRenderer the object carries and do nothing when there is none.
 */
using System.Collections.Generic;
using U3dUtils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameObject 的界面辅助(cocos 风格)：找子物体、显示、位置、大小、锚点、颜色、图片、父子关系、克隆和销毁
/// 既是扩展方法 go.setPositionX(x)，也可以静态调用 PanelExtends.setPositionX(go, x)
/// 位置和大小对 RectTransform 用 anchoredPosition/sizeDelta，否则用 localPosition/localScale
/// 颜色和图片作用在物体上的 Graphic(Image/Text...) 或 SpriteRenderer
/// </summary>
public static class PanelExtends
{
    //------------------------------查找和父子关系------------------------------

    /// <summary>
    /// 按路径 "a/b" 找子物体，找不到返回 null
    /// </summary>
    public static GameObject getChildByName(this GameObject go, string path)
    {
        // Find walks one level per '/' segment through direct children only, so "a/b" means child
        // a, then its child b; inactive children are found too.
        var child = go.transform.Find(path);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// 按名字取子物体，没有就新建一个(代码自己搭的界面节点)
    /// </summary>
    internal static GameObject getOrNewChild(GameObject parent, string name)
    {
        var child = parent.getChildByName(name);
        // An existing child is reused, so calling this twice with one name gives the same node;
        // with duplicate names the first match is returned.
        return child != null ? child : newChild(parent, name);
    }

    /// <summary>
    /// 新建一个带 RectTransform 的子物体
    /// </summary>
    internal static GameObject newChild(GameObject parent, string name)
    {
        var child = new GameObject(name, typeof(RectTransform));
        // worldPositionStays false keeps the new node's local defaults under the parent instead of
        // compensating for the parent's transform.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    public static GameObject getParent(this GameObject go)
    {
        var parent = go.transform.parent;
        return parent == null ? null : parent.gameObject;
    }

    public static void setParent(this GameObject go, GameObject parent)
    {
        // A null parent moves the object to the scene root.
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
        // Children are copied to an array first; Destroy is deferred to the end of the frame, so
        // they still count in childCount until then.
        foreach (var child in getChildren(go))
        {
            Object.Destroy(child);
        }
    }

    /// <summary>
    /// 从父节点上移除并销毁
    /// </summary>
    public static void removeFromParent(this GameObject go)
    {
        // Detaching first removes the object from its parent's children at once, before the
        // deferred Destroy takes effect.
        go.transform.SetParent(null, false);
        Object.Destroy(go);
    }

    public static void destroy(this GameObject go)
    {
        Object.Destroy(go);
    }

    /// <summary>
    /// 销毁这个组件(物体保留)
    /// </summary>
    public static void destroy(this Component component)
    {
        Object.Destroy(component);
    }

    /// <summary>
    /// 克隆：isFromPool 时先从 ObjectPool 里名为 poolName 的池取(取出的物体显示出来)，池里没有才复制 original
    /// 复制出来的在根节点下，调用方自己 setParent
    /// </summary>
    public static T clone<T>(this T original, bool isFromPool = false, string poolName = "") where T : Object
    {
        // Pooling needs both the flag and a non-empty pool name. Otherwise, or when the pool
        // returns null, a fresh copy is made. Only GameObjects from the pool are reactivated;
        // other object types are returned as they come.
        if (isFromPool && !string.IsNullOrEmpty(poolName))
        {
            T obj = ObjectPool.getInstance().popPool<T>(poolName);
            if (obj != null)
            {
                var go = obj as GameObject;
                if (go != null)
                {
                    go.SetActive(true);
                }
                return obj;
            }
        }
        return Object.Instantiate(original);
    }

    //------------------------------显示------------------------------

    public static void setVisible(this GameObject go, bool isVisible)
    {
        go.SetActive(isVisible);
    }

    public static bool isVisible(this GameObject go)
    {
        return go.activeSelf;
    }

    //------------------------------位置、缩放、旋转------------------------------

    public static void setPosition(this GameObject go, Vector2 position)
    {
        var rt = go.transform as RectTransform;
        if (rt != null)
        {
            rt.anchoredPosition = position;
        }
        else
        {
            // Objects without a RectTransform keep their z.
            go.transform.localPosition = new Vector3(position.x, position.y, go.transform.localPosition.z);
        }
    }

    public static void setPosition(this GameObject go, float x, float y)
    {
        setPosition(go, new Vector2(x, y));
    }

    public static void setPositionX(this GameObject go, float x)
    {
        // Only one axis changes; the other is read back through getPosition, so the same
        // RectTransform-or-local rule applies.
        setPosition(go, new Vector2(x, getPosition(go).y));
    }

    public static void setPositionY(this GameObject go, float y)
    {
        setPosition(go, new Vector2(getPosition(go).x, y));
    }

    public static void setPositionZ(this GameObject go, float z)
    {
        // z always goes to localPosition, also for RectTransforms.
        var pos = go.transform.localPosition;
        go.transform.localPosition = new Vector3(pos.x, pos.y, z);
    }

    /// <summary>
    /// 上下拉伸的 RectTransform：底边离父节点底边 bottom
    /// </summary>
    public static void setPositionOffsetBottom(this GameObject go, float bottom)
    {
        var rt = (RectTransform)go.transform;
        // The explicit cast throws for a plain Transform; only offsetMin.y changes, so the left
        // edge is kept.
        rt.offsetMin = new Vector2(rt.offsetMin.x, bottom);
    }

    /// <summary>
    /// 上下拉伸的 RectTransform：顶边离父节点顶边 top
    /// </summary>
    public static void setPositionOffsetTop(this GameObject go, float top)
    {
        var rt = (RectTransform)go.transform;
        // offsetMax.y counts upward from the top anchor, so top 20 becomes -20 and moves the top
        // edge down inside the parent.
        rt.offsetMax = new Vector2(rt.offsetMax.x, -top);
    }

    public static Vector2 getPosition(this GameObject go)
    {
        var rt = go.transform as RectTransform;
        return rt != null ? rt.anchoredPosition : (Vector2)go.transform.localPosition;
    }

    public static void setScale(this GameObject go, float scale)
    {
        // The scale is uniform on all three axes, z included.
        go.transform.localScale = new Vector3(scale, scale, scale);
    }

    public static void setScale(this GameObject go, float scaleX, float scaleY)
    {
        go.transform.localScale = new Vector3(scaleX, scaleY, go.transform.localScale.z);
    }

    /// <summary>
    /// 按 SpriteRenderer 图片的像素大小(100 像素一个单位)缩放到 size；没有图片时缩放为 1
    /// </summary>
    public static void setScaleWithSize(this GameObject go, Vector2 size)
    {
        float scaleX = 1, scaleY = 1;
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null)
        {
            // Example: a size of (1,1) with a 200-pixel-wide sprite gives 1/200*100 = 0.5, making
            // a 2-unit sprite 1 unit wide.
            scaleX = size.x / sr.sprite.rect.size.x * 100;
            scaleY = size.y / sr.sprite.rect.size.y * 100;
        }
        go.transform.localScale = new Vector3(scaleX, scaleY, 1);
    }

    public static void setRotation(this GameObject go, Vector3 eulerAngles)
    {
        go.transform.localEulerAngles = eulerAngles;
    }

    //------------------------------大小、锚点------------------------------

    public static void setContentSize(this GameObject go, Vector2 size)
    {
        ((RectTransform)go.transform).sizeDelta = size;
    }

    public static void setContentSize(this GameObject go, float width, float height)
    {
        setContentSize(go, new Vector2(width, height));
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
        // sizeDelta equals the shown size only when anchorMin and anchorMax coincide; use
        // getContentRectSize for stretched rects.
        return ((RectTransform)go.transform).sizeDelta;
    }

    /// <summary>
    /// 实际显示的宽高(rect.size，锚点拉伸时与 sizeDelta 不同)
    /// </summary>
    public static Vector2 getContentRectSize(this GameObject go)
    {
        return ((RectTransform)go.transform).rect.size;
    }

    /// <summary>
    /// child 的实际显示宽高(child 按在 go 里的排版)
    /// </summary>
    public static Vector2 getContentRectSize(this GameObject go, GameObject child)
    {
        return getContentRectSize(child);
    }

    public static void setPivot(this GameObject go, Vector2 pivot)
    {
        ((RectTransform)go.transform).pivot = pivot;
    }

    /// <summary>
    /// 锚点和轴心一起设置
    /// </summary>
    public static void setAnchorPoint(this GameObject go, Vector2 point)
    {
        // With the pivot equal to the anchor, anchoredPosition measures from the same point on
        // parent and child, so (0.5,0.5) with position (0,0) centres the node.
        setAnchorsPoint(go, point);
        setPivot(go, point);
    }

    /// <summary>
    /// anchorMin = anchorMax = point
    /// </summary>
    public static void setAnchorsPoint(this GameObject go, Vector2 point)
    {
        var rt = (RectTransform)go.transform;
        rt.anchorMin = point;
        rt.anchorMax = point;
    }

    //------------------------------颜色、透明度、图片------------------------------

    public static void setColor(this GameObject go, Color color)
    {
        var graphic = go.GetComponent<Graphic>();
        if (graphic != null)
        {
            // Both components are set when an object has both; with neither, nothing changes.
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
        // Graphic wins when both are present; with neither, white is returned.
        return sr != null ? sr.color : Color.white;
    }

    /// <summary>
    /// 自己和所有子孙的颜色
    /// </summary>
    public static void setColorAll(this GameObject go, Color color)
    {
        setColor(go, color);
        foreach (var child in getChildren(go))
        {
            // Recurses depth-first, so every descendant gets the same colour.
            setColorAll(child, color);
        }
    }

    public static void setAlpha(this GameObject go, float alpha)
    {
        // Only alpha changes; on an object with neither component the read falls back to white and
        // the write does nothing.
        var color = getColor(go);
        color.a = alpha;
        setColor(go, color);
    }

    public static void setOpacity(this GameObject go, float opacity)
    {
        // Takes the same 0..1 value as setAlpha.
        setAlpha(go, opacity);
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

    /// <summary>
    /// 换图；isNativeSize 时 Image 按图片原始大小
    /// </summary>
    public static void setSprite(this GameObject go, Sprite sprite, bool isNativeSize = false)
    {
        var image = go.GetComponent<Image>();
        if (image != null)
        {
            image.sprite = sprite;
            if (isNativeSize)
            {
                // SetNativeSize uses the sprite just assigned, so it must follow the assignment.
                image.SetNativeSize();
            }
        }
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            sr.sprite = sprite;
        }
    }

    /// <summary>
    /// 物体上 Image 或 SpriteRenderer 的图片
    /// </summary>
    public static Sprite getSprite(this GameObject go)
    {
        var image = go.GetComponent<Image>();
        if (image != null)
        {
            // Image is checked first, so an object with both components returns the Image sprite
            // even when that sprite is null.
            return image.sprite;
        }
        var sr = go.GetComponent<SpriteRenderer>();
        return sr != null ? sr.sprite : null;
    }

    //------------------------------文字------------------------------

    /// <summary>
    /// 文字按 fontSize 字号排版时的宽度(不改 Text 本身的字号)
    /// </summary>
    public static float GetPreferredWidthForFontSize(Text text, int fontSize)
    {
        int oldSize = text.fontSize;
        // preferredWidth is computed from the Text's current settings, so the size is swapped in,
        // the width measured and the old size restored.
        text.fontSize = fontSize;
        float width = text.preferredWidth;
        text.fontSize = oldSize;
        return width;
    }
}
