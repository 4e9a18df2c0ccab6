/*
 * Adds the bgAdaptVideoWidth_sizeColor layout to CSVideoPlayer by implementing its partial
 * AdaptVideoSize, which the first-frame event calls with the video texture.
 */
using UnityEngine;

/// <summary>
/// 播放器的画面适配方式(parameter.videoAdapt)；课程数据里的适配方式是 U3dHotfix.IGames.EVideoAdapt
/// </summary>
public enum EVideoAdapt
{
    //背景按视频宽度适配，其余区域填颜色
    bgAdaptVideoWidth_sizeColor = 6,
}

/// <summary>
/// CSVideoPlayer 的画面适配
/// </summary>
public partial class CSVideoPlayer
{
    public partial class Parameter
    {
        public EVideoAdapt videoAdapt;
    }

    /// <summary>
    /// bgAdaptVideoWidth_sizeColor：节点(底色)取 videoShowSize，画面宽取 videoShowSize.x、高按视频宽高比
    /// </summary>
    partial void AdaptVideoSize(Texture texture)
    {
        if (parameter.videoAdapt != EVideoAdapt.bgAdaptVideoWidth_sizeColor)
        {
            return;
        }
        (transform as RectTransform).sizeDelta = parameter.videoShowSize;
        var rt = m_rawImage.rectTransform;
        rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 0.5f);
        // Example: videoShowSize (1920, 1080) with a 640x480 texture gives a 1920x1440 image
        // centred on the node, so the height can exceed the node.
        rt.sizeDelta = new Vector2(parameter.videoShowSize.x, parameter.videoShowSize.x * texture.height / texture.width);
    }
}
