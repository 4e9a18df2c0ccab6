/*
 * Computes a jump arc as a straight start-to-end line plus a parabolic lift whose height scales
 * with horizontal distance. It also samples that arc into a point array at a fixed horizontal
 * speed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace U3dUtils
{
    /// <summary>
    /// 跳跃弧线：从 start 到 end 的抛物线，最高点比两端连线高 highRatio * 水平距离(highRatio 为负时向下)
    /// </summary>
    public static class CVector3
    {
        /// <summary>
        /// 弧线上的采样间隔(秒)
        /// </summary>
        public const float cJumpStepTime = 1f / 60;

        /// <summary>
        /// 进度 rate(0 起跳，1 落地)时在弧线上的位置
        /// </summary>
        public static Vector3 RoleJumpCurrPos(Vector3 startPos, Vector3 endPos, float rate, float highRatio)
        {
            Vector3 pos = startPos + (endPos - startPos) * rate;
            float high = Mathf.Abs(endPos.x - startPos.x) * highRatio;
            // 4·h·r·(1−r) is 0 at both ends and h at r = 0.5. Start (0,0,0), end (10,0,0) and
            // highRatio 0.5 give h = 5, so y is 5 mid-jump.
            pos.y += 4 * high * rate * (1 - rate);
            return pos;
        }

        /// <summary>
        /// 以每秒 speed 的水平速度跳过去，每 cJumpStepTime 秒取一个弧线上的点；isAddEnd 时最后加上落地点
        /// </summary>
        public static Vector3[] RoleJump_FixedSpeed(Vector3 startPos, Vector3 endPos, float speed, float highRatio, bool isAddEnd)
        {
            float dis = Mathf.Abs(endPos.x - startPos.x);
            // dis 10 at speed 5 takes 2 s, which is 120 samples at 1/60 s. Rates run 0 to 119/120,
            // so the landing point appears only with isAddEnd. A speed of 0 or less, or zero
            // distance, yields a single sample at the start.
            int count = speed <= 0 ? 1 : Mathf.Max(1, Mathf.CeilToInt(dis / speed / cJumpStepTime));
            var list = new List<Vector3>();
            for (int i = 0; i < count; i++)
            {
                list.Add(RoleJumpCurrPos(startPos, endPos, (float)i / count, highRatio));
            }
            if (isAddEnd)
            {
                list.Add(endPos);
            }
            return list.ToArray();
        }
    }
}
