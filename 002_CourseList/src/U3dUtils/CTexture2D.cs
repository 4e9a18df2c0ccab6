using UnityEngine;

namespace U3dUtils
{
    public static class CTexture2D
    {
        /// <summary>
        /// 截相机画面：相机渲染到 width x height 的图上并读出
        /// </summary>
        public static Texture2D CaptureCamera(Camera camera, int width, int height)
        {
            return CSUtilTools.CaptureCamera(camera, new Rect(0, 0, width, height));
        }
    }
}
