// Stand-in for UnityEngine.UI's layout components: settings as data, plus a plain size estimate for ContentSizeFitter and LayoutUtility.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout;
        public float minWidth = -1f;
        public float minHeight = -1f;
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
        public float flexibleWidth = -1f;
        public float flexibleHeight = -1f;
        public int layoutPriority = 1;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;

        internal List<RectTransform> LayoutChildren()
        {
            var list = new List<RectTransform>();
            foreach (Transform t in transform.m_children)
            {
                LayoutElement le = t.gameObject.FindComponent<LayoutElement>();
                if (t.gameObject.activeInHierarchy && (le == null || !le.ignoreLayout))
                {
                    list.Add((RectTransform)t);
                }
            }
            return list;
        }

        internal abstract float Size(int axis, bool preferred);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
        public bool childControlWidth = true;
        public bool childControlHeight = true;
        public bool childScaleWidth;
        public bool childScaleHeight;

        internal abstract int MainAxis { get; }

        // Along the main axis the children and the spacing add up; across it the largest child counts.
        internal override float Size(int axis, bool preferred)
        {
            List<RectTransform> kids = LayoutChildren();
            float total = 0f;
            foreach (RectTransform k in kids)
            {
                // childControlWidth/Height and childScaleWidth/Height are ignored here; in Unity
                // an uncontrolled child counts with its sizeDelta, and scaled children are
                // multiplied by their local scale.
                float s = preferred ? LayoutUtility.GetPreferredSize(k, axis) : LayoutUtility.GetMinSize(k, axis);
                total = axis == MainAxis ? total + s : Math.Max(total, s);
            }
            if (axis == MainAxis && kids.Count > 1)
            {
                total += spacing * (kids.Count - 1);
            }
            return total + (axis == 0 ? padding.horizontal : padding.vertical);
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override int MainAxis
        {
            get { return 0; }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft,
            UpperRight,
            LowerLeft,
            LowerRight,
        }

        public enum Axis
        {
            Horizontal,
            Vertical,
        }

        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount,
        }

        public Corner startCorner;
        public Axis startAxis;
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;

        internal override float Size(int axis, bool preferred)
        {
            int n = LayoutChildren().Count;
            int count = Math.Max(1, constraintCount);
            int cols;
            if (constraint == Constraint.FixedColumnCount)
            {
                cols = count;
            }
            else if (constraint == Constraint.FixedRowCount)
            {
                cols = (n + count - 1) / count;
            }
            else
            {
                // Unlike Unity, the preferred flag and the current width are ignored: 5 children
                // give 3 columns and 2 rows on every call, while Unity takes one column for the
                // minimum width and derives the rows from the width the group has.
                cols = (int)Math.Ceiling(Math.Sqrt(n));
            }
            cols = Math.Max(1, cols);
            int rows = Math.Max(1, (n + cols - 1) / cols);
            int cells = axis == 0 ? cols : rows;
            if (n == 0)
            {
                cells = 0;
            }
            float size = cells == 0 ? 0f : (cellSize[axis] + spacing[axis]) * cells - spacing[axis];
            return size + (axis == 0 ? padding.horizontal : padding.vertical);
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize,
        }

        public FitMode horizontalFit;
        public FitMode verticalFit;

        internal void Fit()
        {
            // Runs only through ForceRebuildLayoutImmediate; Unity's fitter refits on its own
            // whenever its layout is rebuilt.
            RectTransform rt = (RectTransform)transform;
            FitAxis(rt, 0, horizontalFit);
            FitAxis(rt, 1, verticalFit);
        }

        private static void FitAxis(RectTransform rt, int axis, FitMode mode)
        {
            if (mode == FitMode.Unconstrained)
            {
                return;
            }
            float size = mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
    }

    public static class LayoutRebuilder
    {
        // Applies every enabled ContentSizeFitter in the subtree, children first. Children are not moved.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null)
            {
                return;
            }
            foreach (Transform child in layoutRoot.m_children.ToArray())
            {
                ForceRebuildLayoutImmediate((RectTransform)child);
            }
            ContentSizeFitter fitter = layoutRoot.gameObject.FindComponent<ContentSizeFitter>();
            if (fitter != null && fitter.enabled)
            {
                fitter.Fit();
            }
        }

        /// <summary>
        /// Nothing is queued, unlike Unity, which rebuilds the marked layout at the next canvas
        /// update.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect)
        {
        }
    }

    // Sizes come from a LayoutElement, else a Text, a layout group or an Image's sprite; the
    // preferred size of anything else is its sizeDelta, its minimum 0.
    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis)
        {
            GameObject go = rect.gameObject;
            LayoutElement le = go.FindComponent<LayoutElement>();
            if (le != null && le.enabled && !le.ignoreLayout)
            {
                float v = axis == 0 ? le.minWidth : le.minHeight;
                if (v >= 0f)
                {
                    return v;
                }
            }
            LayoutGroup group = go.FindComponent<LayoutGroup>();
            if (group != null && group.enabled)
            {
                return group.Size(axis, false);
            }
            return 0f;
        }

        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            GameObject go = rect.gameObject;
            float min = GetMinSize(rect, axis);
            LayoutElement le = go.FindComponent<LayoutElement>();
            if (le != null && le.enabled && !le.ignoreLayout)
            {
                float v = axis == 0 ? le.preferredWidth : le.preferredHeight;
                if (v >= 0f)
                {
                    return Math.Max(v, min);
                }
            }
            Text text = go.FindComponent<Text>();
            if (text != null && text.enabled)
            {
                return Math.Max(axis == 0 ? text.preferredWidth : text.preferredHeight, min);
            }
            LayoutGroup group = go.FindComponent<LayoutGroup>();
            if (group != null && group.enabled)
            {
                return Math.Max(group.Size(axis, true), min);
            }
            Image image = go.FindComponent<Image>();
            if (image != null && image.enabled && image.overrideSprite != null)
            {
                return Math.Max(axis == 0 ? image.preferredWidth : image.preferredHeight, min);
            }
            return Math.Max(rect.sizeDelta[axis], min);
        }

        public static float GetMinWidth(RectTransform rect)
        {
            return GetMinSize(rect, 0);
        }

        public static float GetMinHeight(RectTransform rect)
        {
            return GetMinSize(rect, 1);
        }

        public static float GetPreferredWidth(RectTransform rect)
        {
            return GetPreferredSize(rect, 0);
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            return GetPreferredSize(rect, 1);
        }
    }
}
