/*
 * Maps numeric art ids to their names. The ids have gaps (8 to 23 and 26 to 31 are absent), so
 * reading a missing id such as 8 with the indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace U3dUtils
{
    public static class CGameArt
    {
        public static Dictionary<int, string> artId_nameDic = new Dictionary<int, string>()
        {
            { 0, "U3dCore" },
            { 1, "Art01" },
            { 2, "Art02_LowPoly" },
            { 3, "Art03_Effect" },
            { 4, "Art04_Effect" },
            { 5, "Art05_Cartoon" },
            { 6, "Art06_Seabed" },
            { 7, "Art07_2D" },
            { 24, "Art24_Scene" },
            { 25, "Art25_Night" },
            { 32, "Art32_Role" },
            { 33, "Art33_moba" },
            { 34, "Art34_Animal" },
            { 35, "Art35_mmo" },
        };
    }
}
