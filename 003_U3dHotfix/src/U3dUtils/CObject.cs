/*
 * Schedules a GameObject for destruction after a delay. Null or already destroyed objects are
 * skipped by Unity's null check.
 */
using UnityEngine;

namespace U3dUtils
{
    public static class CObject
    {
        /// <summary>
        /// time 秒后销毁物体
        /// </summary>
        public static void Destroy(GameObject go, float time)
        {
            if (go != null)
            {
                Object.Destroy(go, time);
            }
        }
    }
}
