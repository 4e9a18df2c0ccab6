// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutOption), as editor windows use it: each
// control returns its value at once and nothing is drawn. A click that a run queues with
// UnityEditor.EditorWindow.Click(label) is answered, during that OnGUI pass, by the first control showing that
// label (a button returns true, a toggle flips, a toolbar selects that tab), as a mouse click would.
using System;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;

        internal GUILayoutOption(string kind, float value)
        {
            this.kind = kind;
            this.value = value;
        }
    }

    public static class GUI
    {
        // Set by a control whose value the user changed in this pass.
        public static bool changed { get; set; }

        // The label of the queued click; null when none is waiting.
        internal static string s_clickLabel;

        internal static bool TakeClick(string label)
        {
            if (s_clickLabel == null || label != s_clickLabel)
            {
                return false;
            }
            s_clickLabel = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption("width", width);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption("height", height);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            if (!GUI.TakeClick(text))
            {
                return false;
            }
            GUI.changed = true;
            return true;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            if (!GUI.TakeClick(text))
            {
                return value;
            }
            GUI.changed = true;
            return !value;
        }

        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
        {
            for (int i = 0; i < texts.Length; i++)
            {
                if (GUI.TakeClick(texts[i]))
                {
                    if (i != selected)
                    {
                        GUI.changed = true;
                    }
                    return i;
                }
            }
            return selected;
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
