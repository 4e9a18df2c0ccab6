// Stand-in for UnityEditor.EditorApplication: ExecuteMenuItem runs the [MenuItem] method of a menu path, as a
// click on that menu does; Exit closes the windows still open, as the Editor does when it quits (the caller ends the
// process). EditorSession (stand-in only) clears the editor's state when the engine boots.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEditor
{
    public static class EditorApplication
    {
        /// <summary>
        /// Quitting: the windows still open close (the caller ends the process).
        /// </summary>
        public static void Exit(int returnValue)
        {
            EditorWindow.CloseOpen();
        }

        /// <summary>
        /// Looks the path up among the [MenuItem] methods of the project's assemblies (validate functions
        /// aside) and runs it. An exception the menu throws is logged, as the Editor does.
        /// </summary>
        public static bool ExecuteMenuItem(string menuItemPath)
        {
            MethodInfo method = FindMenuItem(menuItemPath);
            if (method == null)
            {
                Debug.LogError("ExecuteMenuItem failed because there is no menu named '" + menuItemPath + "'");
                return false;
            }
            try
            {
                method.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        // The project's script assemblies: the loaded ones compiled against the editor.
        internal static MethodInfo FindMenuItem(string menuItemPath)
        {
            string editorName = typeof(MenuItem).Assembly.GetName().Name;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || !asm.GetReferencedAssemblies().Any(n => n.Name == editorName))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type t in types)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        foreach (MenuItem item in m.GetCustomAttributes<MenuItem>())
                        {
                            if (!item.validate && item.menuItem == menuItemPath)
                            {
                                return m;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }

    internal static class EditorSession
    {
        internal static void Reset()
        {
            EditorWindow.CloseAll();
            Selection.objects = new UnityEngine.Object[0];
        }
    }
}
