/*
 * A four-part id a_b_c_d with value equality, used as a dictionary key and as the prefix of asset
 * and data names. The constructor is private, so instances come only from the Get overloads.
 * Get(string) parses the text form back, and strId caches the text through CInt4NameUtils.
 */
using System;

namespace CSUtils
{
    /// <summary>
    /// 四段类型Id a_b_c_d：按值相等，可作字典键，可为null
    /// </summary>
    [Serializable]
    public class CInt4
    {
        /// <summary>
        /// Shared empty id returned by Get(). isNull compares by value, so any 0_0_0_0 counts as
        /// empty, not just this instance.
        /// </summary>
        public static readonly CInt4 zero = new CInt4(0, 0, 0, 0);

        public readonly int a;
        public readonly int b;
        public readonly int c;
        public readonly int d;

        CInt4(int a, int b, int c, int d)
        {
            this.a = a;
            this.b = b;
            this.c = c;
            this.d = d;
        }

        public static CInt4 Get(int a, int b, int c, int d)
        {
            return new CInt4(a, b, c, d);
        }

        /// <summary>
        /// 第四段(版本号)取 1
        /// </summary>
        public static CInt4 Get(int a, int b, int c)
        {
            return new CInt4(a, b, c, 1);
        }

        /// <summary>
        /// 空Id 0_0_0_0
        /// </summary>
        public static CInt4 Get()
        {
            return zero;
        }

        public int Int0
        {
            get { return a; }
        }

        public int Int1
        {
            get { return b; }
        }

        public int Int2
        {
            get { return c; }
        }

        public int Int3
        {
            get { return d; }
        }

        /// <summary>
        /// 名字 "a_b_c_d" 或 "a_b_c_d_名称"，前四段不是整数时返回null
        /// </summary>
        public static CInt4 Get(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            // Parts after the fourth are ignored: "3_1_7_2_hero" gives 3_1_7_2, while "3_1_7" or a
            // non-numeric part gives null.
            var arr = name.Split('_');
            if (arr.Length < 4)
            {
                return null;
            }
            int a, b, c, d;
            if (int.TryParse(arr[0], out a) && int.TryParse(arr[1], out b) && int.TryParse(arr[2], out c) && int.TryParse(arr[3], out d))
            {
                return new CInt4(a, b, c, d);
            }
            return null;
        }

        /// <summary>
        /// 排序号：按 a、b、c、d 依次比较的次序(a 8位、b 16位、c 24位、d 16位)
        /// </summary>
        public long orderId
        {
            // Each part is masked to its width before shifting, so 10_0_0_1 gives (10 << 56) | 1.
            // The ordering holds only while every part is non-negative and fits its width; a below
            // 128 keeps the sign bit clear.
            get { return ((long)(a & 0xFF) << 56) | ((long)(b & 0xFFFF) << 40) | ((long)(c & 0xFFFFFF) << 16) | (long)(d & 0xFFFF); }
        }

        /// <summary>
        /// 字符串Id "a_b_c_d"：资源名、.txtData 文件名的前缀，CInt4.Get(strId) 还原
        /// </summary>
        public string strId
        {
            get { return CInt4NameUtils.GetName(this); }
        }

        /// <summary>
        /// 名字，同 strId
        /// </summary>
        public string name
        {
            get { return CInt4NameUtils.GetName(this); }
        }

        public override bool Equals(object obj)
        {
            var o = obj as CInt4;
            // Equality uses the four parts only, matching GetHashCode, so equal ids from separate
            // Get calls find the same dictionary entry.
            return !ReferenceEquals(o, null) && o.a == a && o.b == b && o.c == c && o.d == d;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(a, b, c, d);
        }

        public static bool operator ==(CInt4 x, CInt4 y)
        {
            // Null is checked first, so two nulls compare equal and a null never becomes the
            // receiver of Equals.
            if (ReferenceEquals(x, null))
            {
                return ReferenceEquals(y, null);
            }
            return x.Equals(y);
        }

        public static bool operator !=(CInt4 x, CInt4 y)
        {
            return !(x == y);
        }

        public override string ToString()
        {
            return a + "_" + b + "_" + c + "_" + d;
        }
    }

    public static class CInt4_Extend
    {
        /// <summary>
        /// null 或 0_0_0_0 都算空
        /// </summary>
        public static bool isNull(this CInt4 v)
        {
            return v == null || v == CInt4.zero;
        }
    }
}
