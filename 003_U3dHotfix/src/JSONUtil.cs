using CSimpleJSON;

public static class JSONUtil
{
    /// <summary>
    /// json 数组的每项取整数(AsInt)；null 返回 null
    /// </summary>
    public static int[] ConvertIntArr(JSONArray arr)
    {
        return arr.jsonArrToIntArr();
    }
}
