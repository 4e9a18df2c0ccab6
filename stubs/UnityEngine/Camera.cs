// Stand-in for UnityEngine.Camera: cameras as data; Render draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Camera.main returns the lowest-depth match, because allCameras sorts by depth. current is
    /// always null and Render does nothing.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public Color backgroundColor = Color.black;

        // The first enabled camera tagged "MainCamera" in an active GameObject.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Only set while a camera renders, which never happens here.
        public static Camera current
        {
            get { return null; }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (GameObject go in EngineLoop.AllGameObjects())
                {
                    if (!go.m_destroyed && go.activeInHierarchy)
                    {
                        foreach (Component c in go.m_components)
                        {
                            Camera cam = c as Camera;
                            if (cam != null && cam.enabled)
                            {
                                list.Add(cam);
                            }
                        }
                    }
                }
                list.Sort((a, b) => a.depth.CompareTo(b.depth));
                return list.ToArray();
            }
        }

        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        public int pixelWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        public int pixelHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        public void Render()
        {
        }
    }
}
