/*
 * A record type with id 10_0_0_1 that holds one asset id and an array of child records, written in
 * the hand-coded pattern the serializer relies on. GetWeFieldDic builds the field entries once,
 * and the integer indexer reads and writes fields by index. InitData resets the values and records
 * them as defaults, so unchanged fields are left out of the binary data. GetSubWeProtoObjDic
 * numbers every reachable child record.
 */
using System;
using System.Collections.Generic;

namespace CSUtils.WeProtoCore
{
    /// <summary>
    /// 一个资源的配置记录组：资源Id + 它的记录数组(打包到 .byte.txt 的一项)
    /// </summary>
    [Serializable]
    [ATitle4(10, 0, 0, 1, "记录组")]
    public class CWeArr : WeProto
    {
        const string _tag = "CWeArr";

        public static readonly CInt4 m__TypeId = CInt4.Get(10, 0, 0, 1);

        public static readonly string m__TypeTag = "记录组";

        public override CInt4 m__typeId
        {
            get { return m__TypeId; }
        }

        public override string m__typeTag
        {
            get { return m__TypeTag; }
        }

        public override WeProto GetNewObj()
        {
            return new CWeArr();
        }

        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets both fields and then records the fresh values as defaults. GetWeFieldDic runs
        /// first because it creates the static entries the defaults are stored on.
        /// </summary>
        public void InitData()
        {
            onlyPath = CInt4.zero;
            weProtoArr = new WeProto[0];

            GetWeFieldDic();
            // The entries are static and shared by all CWeArr instances, so each InitData call
            // replaces the defaults for every instance. An empty array still matches any other
            // empty array in IsDefault.
            a_onlyPath.__defaultValue = onlyPath;
            a_weProtoArr.__defaultValue = weProtoArr;
        }

        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if (dic == null)
                dic = new Dictionary<WeProto, int>();
            for (int i = 0; i < weProtoArr.Length; i++)
            {
                // Null entries and records already numbered are skipped, so a record shared twice
                // keeps its first number and a cycle stops. Numbering is depth-first: [A, B, A]
                // gives A 0, then whatever A's own GetSubWeProtoObjDic adds, then B.
                if (weProtoArr[i] != null && !dic.ContainsKey(weProtoArr[i]))
                {
                    dic[weProtoArr[i]] = dic.Count;
                    weProtoArr[i].GetSubWeProtoObjDic(dic);
                }
            }
            return dic;
        }

        static ATitle4 _title4;

        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;
            _title4 = new ATitle4(this, 10, 0, 0, 1, "记录组", null, null, "");
            return _title4;
        }

        static AField a_onlyPath;
        WeField o__onlyPath;

        static AField a_weProtoArr;
        WeField o__weProtoArr;

        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Once the per-instance tables are filled, later calls return them unchanged.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            if (a_onlyPath == null)
            {
                a_onlyPath = new AField(1, "onlyPath", "资源编号", "", typeof(CInt4), EBaseType.cint4, typeof(CInt4), EBaseType.cint4, typeof(CInt4), EBaseType.cint4, EFieldWeType.Normal);
                a_weProtoArr = new AField(2, "weProtoArr", "记录", "", typeof(WeProto[]), EBaseType.Array, typeof(WeProto), EBaseType.WeProto, typeof(WeProto), EBaseType.WeProto, EFieldWeType.Normal);
            }

            if (o__onlyPath == null)
            {
                o__onlyPath = new WeField(this, a_onlyPath);
                o__weProtoArr = new WeField(this, a_weProtoArr);
            }

            __fieldIndex_fieldDic[1] = o__onlyPath;
            __fieldIndex_fieldDic[2] = o__weProtoArr;

            __fieldName_fieldDic["onlyPath"] = o__onlyPath;
            __fieldName_fieldDic["weProtoArr"] = o__weProtoArr;

            return __fieldIndex_fieldDic;
        }

        public override object this[int fieldIndex]
        {
            get
            {
                switch (fieldIndex)
                {
                    case 1: return this.onlyPath;
                    case 2: return this.weProtoArr;
                    // An unknown index reads as a boxed int 0 rather than null.
                    default: return 0;
                }
            }
            set
            {
                try
                {
                    switch (fieldIndex)
                    {
                        case 1:
                            // A value of the wrong type makes the cast throw; the catch below logs
                            // it and the field keeps its old value.
                            this.onlyPath = (CInt4)value;
                            break;
                        case 2:
                            // CopyNewArr accepts any enumerable, so the object[] that
                            // deserialization produces becomes a WeProto[]; null stays null.
                            this.weProtoArr = CArray.CopyNewArr<WeProto>(value);
                            break;
                    }
                }
                catch (Exception e0)
                {
                    CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e0);
                }
            }
        }

        public override object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 1: return this.onlyPath;
                case 2: return new WeProto[len1];
                default: return 0;
            }
        }

        [AField(1, "资源编号", "", 12)]
        public CInt4 onlyPath;

        [AField(2, "记录", "", 12)]
        public WeProto[] weProtoArr;
    }
}
