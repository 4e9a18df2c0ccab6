/*
 * Downloads images with UnityWebRequest on the ImageLoaderRunner object, turns the bytes into a
 * centered Sprite and puts it on the given Image. Sprites are cached by url in a dictionary shared
 * across calls, so a cached url is applied at once without starting a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CSUtils;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 网络图片加载：下载后生成 Sprite 设到 Image 上，同一地址只下载一次
/// </summary>
public class ImageLoader : Singleton<ImageLoader>
{
    private const string _tag = "ImageLoader";

    readonly Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();

    /// <summary>
    /// isSetNativeSize：按图片原尺寸设置 Image 大小；onLoaded：设置完成后回调
    /// </summary>
    public void LoadImage(string url, Image image, bool isSetNativeSize = false, Action onLoaded = null, bool isCache = true, bool isLog = true)
    {
        if (string.IsNullOrEmpty(url) || image == null)
        {
            return;
        }
        Sprite sprite;
        // A cached sprite that Unity has destroyed reads as null, so it is downloaded again.
        if (spriteDic.TryGetValue(url, out sprite) && sprite != null)
        {
            SetSprite(image, sprite, isSetNativeSize, onLoaded);
            return;
        }
        ImageLoaderRunner.Instance.StartCoroutine(Load(url, image, isSetNativeSize, onLoaded, isCache, isLog));
    }

    IEnumerator Load(string url, Image image, bool isSetNativeSize, Action onLoaded, bool isCache, bool isLog)
    {
        using (var req = UnityWebRequest.Get(url))
        {
            yield return req.SendWebRequest();
            if (req.result != UnityWebRequest.Result.Success)
            {
                // On failure the Image is left unchanged and onLoaded is not called.
                if (isLog)
                {
                    CLog.E(_tag, "图片下载失败...." + url + "..." + req.error);
                }
                yield break;
            }
            // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
            var tex = new Texture2D(2, 2);
            tex.LoadImage(req.downloadHandler.data);
            var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            // With isCache false, the sprite is used once and the next call downloads it again.
            if (isCache)
            {
                spriteDic[url] = sprite;
            }
            // The Image may have been destroyed during the download, and Unity's null check skips
            // it in that case.
            if (image != null)
            {
                SetSprite(image, sprite, isSetNativeSize, onLoaded);
            }
        }
    }

    static void SetSprite(Image image, Sprite sprite, bool isSetNativeSize, Action onLoaded)
    {
        image.sprite = sprite;
        if (isSetNativeSize)
        {
            image.SetNativeSize();
        }
        if (onLoaded != null)
        {
            onLoaded();
        }
    }
}

public class ImageLoaderRunner : U3dSingleton<ImageLoaderRunner>
{
}
