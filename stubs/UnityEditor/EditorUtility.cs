// Stand-in for UnityEditor.EditorUtility: a dialog prints one line and answers its OK button, as no one is
// there to click.
using UnityEngine;

namespace UnityEditor
{
    public static class EditorUtility
    {
        public static bool DisplayDialog(string title, string message, string ok)
        {
            return DisplayDialog(title, message, ok, "");
        }

        public static bool DisplayDialog(string title, string message, string ok, string cancel)
        {
            Debug.Log("[Dialog] " + title + ": " + message.Trim() + " [" + ok + "]");
            return true;
        }
    }
}
