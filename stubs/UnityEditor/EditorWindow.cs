// Stand-in for UnityEditor.EditorWindow, EditorGUILayout and EditorGUI: a window is an object whose OnGUI runs
// when the window is drawn; nothing is drawn. Click(label) (stand-in only) draws the window once with a mouse
// click on the control showing that label (see UnityEngine/GUI.cs), as a user's click does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public class EditorWindow : ScriptableObject
    {
        private static readonly List<EditorWindow> s_open = new List<EditorWindow>();

        public string titleContent { get; set; }

        /// <summary>
        /// The window GetWindow last gave (it focuses the window), null when it has closed.
        /// </summary>
        public static EditorWindow focusedWindow { get; private set; }

        public static EditorWindow GetWindow(Type t)
        {
            return GetWindow(t, false, null);
        }

        public static EditorWindow GetWindow(Type t, bool utility, string title)
        {
            foreach (EditorWindow w in s_open)
            {
                if (w != null && t.IsInstanceOfType(w))
                {
                    return focusedWindow = w;
                }
            }
            EditorWindow window = (EditorWindow)CreateInstance(t);
            window.name = t.Name;
            window.titleContent = title ?? t.Name;
            s_open.Add(window);
            window.Call("OnEnable");
            return focusedWindow = window;
        }

        public static T GetWindow<T>() where T : EditorWindow
        {
            return (T)GetWindow(typeof(T));
        }

        public static bool HasOpenInstances<T>() where T : EditorWindow
        {
            return s_open.Exists(w => w is T);
        }

        public void Show()
        {
            if (!s_open.Contains(this))
            {
                s_open.Add(this);
            }
        }

        public void Repaint()
        {
        }

        public void Close()
        {
            if (s_open.Remove(this))
            {
                if (focusedWindow == this)
                {
                    focusedWindow = null;
                }
                Call("OnDisable");
                Call("OnDestroy");
                DestroyImmediate(this);
            }
        }

        /// <summary>
        /// Stand-in only: draws the window once with a click on the control labelled label. False when
        /// no control of this pass showed that label.
        /// </summary>
        public bool Click(string label)
        {
            GUI.s_clickLabel = label;
            GUI.changed = false;
            try
            {
                Call("OnGUI");
            }
            finally
            {
                label = GUI.s_clickLabel;
                GUI.s_clickLabel = null;
            }
            return label == null;
        }

        private void Call(string message)
        {
            for (Type t = GetType(); t != null && t != typeof(EditorWindow); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException, this);
                    }
                    return;
                }
            }
        }

        // Quitting closes each open window (OnDisable, OnDestroy run).
        internal static void CloseOpen()
        {
            foreach (EditorWindow w in s_open.ToArray())
            {
                w.Close();
            }
        }

        // A new editor session starts with no window open.
        internal static void CloseAll()
        {
            s_open.Clear();
            focusedWindow = null;
        }
    }

    public static class EditorGUILayout
    {
        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static string TextField(string label, string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }
    }

    public static class EditorGUI
    {
        private static readonly Stack<bool> s_changeChecks = new Stack<bool>();

        public static void BeginChangeCheck()
        {
            s_changeChecks.Push(GUI.changed);
            GUI.changed = false;
        }

        public static bool EndChangeCheck()
        {
            bool changed = GUI.changed;
            GUI.changed = (s_changeChecks.Count > 0 && s_changeChecks.Pop()) || changed;
            return changed;
        }
    }
}
