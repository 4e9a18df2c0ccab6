/*
 * Extension helpers for WeProto. They gather a whole object graph into one dictionary that serves
 * as a visited set. They also read a bool field with a fallback and forward string deserialization
 * to WeProto. The two collectors share the dictionary that is passed in and returned, so nested
 * arrays and each object's children all land in the same set.
 */
using System.Collections.Generic;

namespace CSUtils.WeProtoCore
{
    public static class WeProtoExtend
    {
        /// <summary>
        /// 把数组里的对象及其子对象收进 dic(已在 dic 里的不再展开，互相引用时不会死循环)
        /// </summary>
        public static Dictionary<WeProto, int> WeArrToDic(this WeProto[] arr, Dictionary<WeProto, int> dic)
        {
            // A null dic is replaced by a new one and returned, so callers can pass null and keep
            // the result.
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }
            if (arr == null)
            {
                return dic;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != null && !dic.ContainsKey(arr[i]))
                {
                    // The object is marked before GetSubWeProtoObjDic descends into it, so a child
                    // that points back finds itself already a key and stops. The value 1 is only a
                    // marker.
                    dic[arr[i]] = 1;
                    arr[i].GetSubWeProtoObjDic(dic);
                }
            }
            return dic;
        }

        public static Dictionary<WeProto, int> WeArrArrToDic(this WeProto[][] arr, Dictionary<WeProto, int> dic)
        {
            if (dic == null)
            {
                dic = new Dictionary<WeProto, int>();
            }
            if (arr == null)
            {
                return dic;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                // A null inner array is fine here: the extension call passes null into WeArrToDic,
                // which returns dic unchanged.
                arr[i].WeArrToDic(dic);
            }
            return dic;
        }

        /// <summary>
        /// 按字段名读 bool；对象为 null、没有这个字段或值不是 bool 时返回 def
        /// </summary>
        public static bool AsBool(this WeProto weProto, string fieldName, bool def)
        {
            if (weProto == null)
            {
                return def;
            }
            var v = weProto[fieldName];
            // `is bool` is false for null and for any other type, so a missing field or an int
            // value both give def.
            return v is bool ? (bool)v : def;
        }

        /// <summary>
        /// 字符串形式 还原成 对象 或 对象数组
        /// </summary>
        public static object DeSerializationString(this string str, out bool isSuccess)
        {
            return WeProto.DeSerializationString(str, out isSuccess);
        }
    }
}
