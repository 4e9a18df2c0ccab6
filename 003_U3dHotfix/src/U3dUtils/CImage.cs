using UnityEngine;

namespace U3dUtils
{
    public static class CImage
    {
        /// <summary>
        /// 把 size(图片/视频的宽高)等比缩放到 UI 屏幕：isFit 时整个放进屏幕(可能留边)，否则铺满屏幕(多出的裁掉)
        /// </summary>
        public static Vector2 GetUIFullScreenSize(this Vector2 size, bool isFit = true)
        {
            Vector2 screenSize = CCanvas.uiScreenSize;
            if (size.x <= 0 || size.y <= 0)
            {
                return screenSize;
            }
            float scaleX = screenSize.x / size.x;
            float scaleY = screenSize.y / size.y;
            float scale = isFit ? Mathf.Min(scaleX, scaleY) : Mathf.Max(scaleX, scaleY);
            return size * scale;
        }
    }
}
