/*
 * Chooses the background color for an instrument: plain black when isGuitar is true, otherwise a
 * fixed color built once from a hex string through CColor.SetColor.
 */
using U3dUtils;
using UnityEngine;

namespace U3dHotfix.IGames
{
    public class IGameTools
    {
        public static Color GetBgColor(bool isGuitar)
        {
            Color color;
            if (isGuitar)
            {
                color = color_guitar_bg;
            }
            else
            {
                color = color_ukulele_bg;
            }
            return color;
        }
        public static Color color_ukulele_bg { get; } = CColor.SetColor(Color.black, "371A65");
        public static Color color_guitar_bg { get; } = Color.black;
    }
}
