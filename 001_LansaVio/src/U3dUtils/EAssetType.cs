/*
 * Defines asset kinds and maps types to them. EAssetType numbers the kinds, and CObjType gives
 * each kind except None the name used as a folder name. AssetBundleUtils.GetType classifies a
 * Unity type into a kind by testing base types in a fixed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 资源类型
    /// </summary>
    public enum EAssetType
    {
        None = 0,
        GameObject = 1,
        ScriptableObject = 2,
        Sprite = 3,
        Txt = 4,
        TextData = 5,
        SubItem = 6,
    }

    /// <summary>
    /// 物体类别：资源Id(a_b_c_d)的第二段 b 是它的资源类型(EAssetType)，类别名用作目录名
    /// </summary>
    public static class CObjType
    {
        /// <summary>
        /// Keys are the enum's int values; None has no entry.
        /// </summary>
        public static Dictionary<int, string> type_typeStrDic = new Dictionary<int, string>
        {
            { (int)EAssetType.GameObject, "GameObject" },
            { (int)EAssetType.ScriptableObject, "ScriptableObject" },
            { (int)EAssetType.Sprite, "Sprite" },
            { (int)EAssetType.Txt, "Txt" },
            { (int)EAssetType.TextData, "TextData" },
            { (int)EAssetType.SubItem, "SubItem" },
        };
    }

    public static class AssetBundleUtils
    {
        /// <summary>
        /// Unity 类型 → 资源类型
        /// </summary>
        public static EAssetType GetType(Type type)
        {
            if (type == null)
            {
                return EAssetType.None;
            }
            // Order matters: Component types count as GameObject and Texture types as Sprite, and
            // ScriptableObject is only tested after those. For example, a Texture2D gives Sprite.
            // TextData and SubItem are never returned here.
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
            {
                return EAssetType.GameObject;
            }
            if (typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type))
            {
                return EAssetType.Sprite;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return EAssetType.ScriptableObject;
            }
            if (typeof(TextAsset).IsAssignableFrom(type))
            {
                return EAssetType.Txt;
            }
            return EAssetType.None;
        }
    }
}
