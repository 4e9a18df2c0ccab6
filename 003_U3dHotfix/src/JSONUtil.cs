using CSimpleJSON;

public static class JSONUtil
{
    /// <summary>
    /// json 数组的每项取整数(AsInt)；null 返回 null
    /// </summary>
    public static int[] ConvertIntArr(JSONArray arr)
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
