/*
 * Logs a start message, builds an eight-element int array and then logs that array's length, 8.
 */
using CSUtils;
namespace ILComm
{
    public class ILTestUtils
    {
        private const string _tag = "ILTestUtils";
        public static void TestArr()
        {
            CLog.i(_tag, "TestArr..测试数组开始......");
            int[] intArr = new int[] {4, 88, 4, 56, 56, 54, 222, 22};
            CLog.i(_tag, $"TestArr..测试数组结束......{intArr.Length}");
        }
    }
}
