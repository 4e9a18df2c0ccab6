using U3dHotfix.IGames;
using UnityEngine;

/// <summary>
/// CSVideoPlayer 的画面适配：EVideoAdapt 在 IGames 里，这部分随 IGames 一起编译(还不在 Program.csproj 里)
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
        rt.sizeDelta = new Vector2(parameter.videoShowSize.x, parameter.videoShowSize.x * texture.height / texture.width);
    }
}
