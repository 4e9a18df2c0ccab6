/*
 * Parses hex colour strings through Unity's ColorUtility, falling back to a given default.
 */
using UnityEngine;

namespace U3dUtils
{
    public static class CColor
    {
        /// <summary>
        /// 十六进制颜色("9E43ED"、"#9E43EDFF")转 Color；为空或不是颜色时用 defColor
        /// </summary>
        public static Color SetColor(Color defColor, string hex)
        {
            if (string.IsNullOrEmpty(hex))
            {
                return defColor;
            }
            Color color;
            // A missing '#' is added because TryParseHtmlString expects one; a failed parse also
            // returns defColor.
            if (ColorUtility.TryParseHtmlString(hex.StartsWith("#") ? hex : "#" + hex, out color))
            {
                return color;
            }
            return defColor;
        }
    }
}
