/*
 * Adds an editor menu command that, for each selected object carrying both a RectTransform and a
 * SpriteRenderer, resets its scale to one and resizes the sprite to the rect's size.
 */
namespace U3dHotfix.IGames.Editor
{
    using UnityEngine;
    using UnityEditor;

    public class Editor_ImageToSprite
    {
        [MenuItem("GameObject/..Rect精灵匹配", false, 0)]
        static void _SetRect()
        {
            foreach (var selem in Selection.gameObjects)
            {
                SetRect(selem);
            }
        }

        public static void SetRect(GameObject go)
        {
            var rect1 = go.GetComponent<RectTransform>();
            var sr1 = go.GetComponent<SpriteRenderer>();

            if (rect1 != null && sr1 != null)
            {
                sr1.transform.localScale = Vector3.one;
                if (sr1.drawMode == SpriteDrawMode.Simple)
                {
                    // SpriteRenderer.size only affects drawing in Sliced or Tiled mode, so Simple
                    // is switched to Sliced and Tiled is left as it is.
                    sr1.drawMode = SpriteDrawMode.Sliced;
                }

                sr1.size = rect1.rect.size;
            }
        }
    }
}
