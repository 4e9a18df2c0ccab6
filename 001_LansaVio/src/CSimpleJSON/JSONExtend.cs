/*
 * Converts a json array to int[] item by item with AsInt, so null or non-numeric items become 0
 * and 3.9 becomes 3.
 */
namespace CSimpleJSON
{
    public static class JSONExtend
    {
        /// <summary>
        /// 每项取整数(AsInt)；null 返回 null
        /// </summary>
        public static int[] jsonArrToIntArr(this JSONArray arr)
        {
            if (arr is null)
            {
                return null;
            }
            var intArr = new int[arr.Count];
            for (int i = 0; i < intArr.Length; i++)
            {
                intArr[i] = arr[i].AsInt;
            }
            return intArr;
        }
    }
}
