using System;

namespace CSUtils
{
    public static class CFloat
    {
        /// <summary>
        /// 差的绝对值不大于 eps 算相等；也可写成 a.Equal(b)
        /// </summary>
        public static bool Equal(this float a, float b, float eps = 1e-5f)
        {
            return Math.Abs(a - b) <= eps;
        }
    }
}
