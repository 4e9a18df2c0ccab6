// Stand-in for the host app's scene manager (AIMusic.AISceneManager): no Unity scenes are loaded; it keeps the stack of
// opened scenes with their parameters ("a=1&b=2" or a dictionary), so the current scene and its parameters can be read
// and BackScene returns.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AIMusic
{
    public class AISceneManager : MonoBehaviour
    {
        private sealed class SceneEntry
        {
            internal string name;
            internal Dictionary<string, string> paramsDict;
        }

        private static AISceneManager s_instance;
        private readonly List<SceneEntry> m_stack = new List<SceneEntry>();

        public Dictionary<string, string> currentParamsDict = new Dictionary<string, string>();

        /// <summary>The object the app hands over before opening a scene it comes back from (the score view).</summary>
        public GameObject jumpParentObj;

        /// <summary>The scene opened last (empty before any).</summary>
        public string currentSceneName
        {
            get { return m_stack.Count > 0 ? m_stack[m_stack.Count - 1].name : ""; }
        }

        // The same object as U3dSingleton<AISceneManager>.Instance: whichever is asked first makes it.
        public static AISceneManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = FindObjectOfType<AISceneManager>();
                    if (s_instance == null)
                    {
                        GameObject go = new GameObject("AISceneManager");
                        DontDestroyOnLoad(go);
                        s_instance = go.AddComponent<AISceneManager>();
                    }
                }
                return s_instance;
            }
        }

        public static void LoadScene(string sceneName)
        {
            Instance.Open(sceneName, "");
        }

        public void Open(string sceneName, string query)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(query))
            {
                foreach (string pair in query.Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        dict[pair.Substring(0, eq)] = pair.Substring(eq + 1);
                    }
                }
            }
            Debug.Log("AISceneManager.Open " + sceneName + " " + query);
            m_stack.Add(new SceneEntry { name = sceneName, paramsDict = dict });
            currentParamsDict = dict;
        }

        /// <summary>
        /// Opens a scene with its parameters; the two flags are the host's loading options, only
        /// recorded here (no scene is loaded).
        /// </summary>
        public void Open(string sceneName, Dictionary<string, string> paramsDict, bool flag1 = false, bool flag2 = false)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>(paramsDict);
            Debug.Log("AISceneManager.Open " + sceneName + " " + string.Join("&", dict.Select(e => e.Key + "=" + e.Value)) + " " + flag1 + " " + flag2);
            m_stack.Add(new SceneEntry { name = sceneName, paramsDict = dict });
            currentParamsDict = dict;
        }

        public void BackScene()
        {
            if (m_stack.Count > 0)
            {
                m_stack.RemoveAt(m_stack.Count - 1);
            }
            SceneEntry top = m_stack.Count > 0 ? m_stack[m_stack.Count - 1] : null;
            currentParamsDict = top != null ? top.paramsDict : new Dictionary<string, string>();
            Debug.Log("AISceneManager.BackScene to " + (top != null ? top.name : ""));
        }

        public string GetParams(string key)
        {
            string value;
            return currentParamsDict.TryGetValue(key, out value) ? value : "";
        }
    }
}
