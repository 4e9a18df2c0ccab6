/*
 * Works out aspect-preserving sizes against the UI coordinate space from CCanvas and applies them
 * to Images.
 */
using UnityEngine;
using UnityEngine.UI;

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
            // A zero or negative side would make the scale divide by zero, so the whole UI screen
            // size is returned instead.
            if (size.x <= 0 || size.y <= 0)
            {
                return screenSize;
            }
            float scaleX = screenSize.x / size.x;
            float scaleY = screenSize.y / size.y;
            // Example with a 1334×750 UI screen and a 1000×1000 image: the scales are 1.334 and
            // 0.75. Fit takes 0.75 and gives 750×750; fill takes 1.334 and gives 1334×1334.
            float scale = isFit ? Mathf.Min(scaleX, scaleY) : Mathf.Max(scaleX, scaleY);
            return size * scale;
        }

        /// <summary>
        /// 图片按自己的宽高(没有图时按屏幕)等比缩放到 UI 屏幕：isFull 时铺满(多出的裁掉)，否则整个放进屏幕；
        /// isCenter 时锚点、轴心放到父物体中心并居中
        /// </summary>
        public static void UIFullScreenAdapter(Image image, bool isFull, bool isCenter)
        {
            RectTransform rt = image.rectTransform;
            Vector2 size = image.sprite != null ? image.sprite.rect.size : CCanvas.uiScreenSize;
            if (isCenter)
            {
                rt.anchorMin = rt.anchorMax = rt.pivot = new Vector2(0.5f, 0.5f);
                rt.anchoredPosition = Vector2.zero;
            }
            // isFull is negated because the extension's flag means fit inside the screen.
            rt.sizeDelta = size.GetUIFullScreenSize(!isFull);
        }
    }
}
