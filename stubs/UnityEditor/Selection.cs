// Stand-in for UnityEditor.Selection: the objects selected in the Editor, set by a run or a test.
using System.Linq;
using UnityEngine;

namespace UnityEditor
{
    /// <summary>
    /// Keeps the selection in one static array; its getters leave out entries equal to null.
    /// </summary>
    public static class Selection
    {
        private static Object[] s_objects = new Object[0];

        public static Object[] objects
        {
            get { return s_objects.Where(o => o != null).ToArray(); }
            set { s_objects = value ?? new Object[0]; }
        }

        public static Object activeObject
        {
            get { return objects.FirstOrDefault(); }
            set { objects = value == null ? new Object[0] : new[] { value }; }
        }

        public static GameObject activeGameObject
        {
            get { return gameObjects.FirstOrDefault(); }
            set { activeObject = value; }
        }

        public static GameObject[] gameObjects
        {
            get { return objects.OfType<GameObject>().ToArray(); }
        }
    }
}
