/*
 * Wraps Time.realtimeSinceStartup, which keeps counting when timeScale is zero.
 */
using UnityEngine;

namespace CSUtils
{
    public static class CTimeUtil
    {
        /// <summary>
        /// 启动以来的秒数(不受 timeScale 影响)，用来算两次事件的间隔
        /// </summary>
        public static float GetCurrTime()
        {
            return Time.realtimeSinceStartup;
        }
    }
}
