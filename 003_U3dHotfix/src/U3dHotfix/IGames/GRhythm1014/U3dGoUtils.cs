/*
 * Extension that clones an image node under the name "imageNode", which ChordCardTool.Init also
 * registers a pool under, and assigns it the given sprite.
 */
using UnityEngine;
using CSUtils;
using U3dUtils;
using com.jaltavex.common;

namespace U3dHotfix.IGames.GRhythm1014
{
    public static class U3dGoUtils
    {
        /// <summary>
        /// 复制图片节点并设置精灵图
        /// </summary>
        public static GameObject CreateWithSpriteNode(this GameObject gameObj, Sprite sprite)
        {
            GameObject imageNode = gameObj.clone(true, "imageNode");
            imageNode.setSprite(sprite, true);
            return imageNode;
        }
    }
}
