/*
 * Extension methods that position and scale a GameObject, rounding values to one decimal place.
 */
using System;
using UnityEngine;

public static class GameObjectPanelExtend2 {
    public static void setPositionRound(this GameObject gameObj, Vector2 position) {
        RectTransform rt = gameObj.transform as RectTransform;
        if (rt != null) {
            rt.anchoredPosition = position;
            // This overwrites the unrounded value just set, leaving rounded x and y with z at
            // zero.
            rt.anchoredPosition3D = new Vector3((float)Math.Round(position.x, 1), (float)Math.Round(position.y, 1), 0);
        } else
            gameObj.transform.localPosition = new Vector3((float)Math.Round(position.x, 1), (float)Math.Round(position.y, 1),
                gameObj.transform.localPosition.z);
    }

    public static void setScaleWithSizeRound(this GameObject gameObj, Vector2 size) {
        // Without a SpriteRenderer both stay 1, so the scale resets to one.
        float scaleX = 1, scaleY = 1;
        SpriteRenderer sr = gameObj.GetComponent<SpriteRenderer>();
        if (sr != null) {
            // For example, width 50 on a 200-pixel-wide sprite rect gives 50 / 200 * 100 = 25.
            scaleX = (float)(size.x / sr.sprite.rect.size.x * 100);
            scaleY = (float)(size.y / sr.sprite.rect.size.y * 100);
        }
        Vector3 scale = new Vector3((float)Math.Round(scaleX, 1), (float)Math.Round(scaleY, 1), 1);
        gameObj.transform.localScale = scale;
    }
}
