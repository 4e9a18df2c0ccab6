/*
 * Passes the URL and target Image to the shared ImageLoader. When loading finishes, it gives the
 * Image's current sprite to the optional callback, which is skipped when null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace U3dUtils
{
    public static class CLoadImage
    {
        /// <summary>
        /// 下载网络图片设到 image 上，设置后回调 onLoaded(图片)
        /// </summary>
        public static void LoadImage(string url, Image image, Action<Sprite> onLoaded = null)
        {
            Singleton<ImageLoader>.Instance.LoadImage(url, image, false, () => {
                if (onLoaded != null)
                {
                    onLoaded(image.sprite);
                }
            });
        }
    }
}
