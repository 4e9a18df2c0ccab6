/*
 * Config record type with three fields (onlyPath, o_constant, o_explain) and a fixed type id and
 * tag, giving the WeProto framework field metadata, default values, table display settings and
 * access by field index. The AField metadata is static and built once per process, while the
 * WeField wrappers belong to each instance. GetWeFieldDic builds both and fills the base class's
 * index and name dictionaries, and InitData and GetTableShowData call it first because the static
 * metadata stays null until then. Field indexes 1, 2 and 3 mean the same field in the attribute
 * declarations, the dictionaries, the indexer and GetNewFieldObj.
 */
using System;
using CSUtils;
using CSUtils.WeProtoCore;
using System.Collections.Generic;

namespace M3ExcelToConfig
{
 

    

    [Serializable]
    [ATitle4(10,4,22,5,"模板.Cfg物体")]
    public class Template_Prefab : WeProto
    {
        const string _tag = "Template_Prefab";

        /// <summary>
        /// One id shared by all instances; it matches the values in the class attribute and in
        /// GetTitle4.
        /// </summary>
        public static readonly CInt4 m__TypeId = CInt4.Get(10,4,22,5);

        public static readonly String m__TypeTag = "模板.Cfg物体";


        public override CInt4 m__typeId
        {
            
            get
            {
                return m__TypeId;
            }
        }

        public override String m__typeTag
        {
            get
            {
                return m__TypeTag;
            }
        }



        /// <summary>
        /// Returns a blank instance, which lets a registry hand out new objects from a single
        /// registered prototype.
        /// </summary>
        public override WeProto GetNewObj()
        {
            Template_Prefab pt = new Template_Prefab();
            
            return pt;
        }



        protected override void ClearData0()
        {
            InitData();
        }

        /// <summary>
        /// Resets the fields, then records those values as the defaults in the static metadata
        /// shared by every instance.
        /// </summary>
        public void InitData()
        {
            onlyPath = CInt4.zero;

            o_constant = "";

            o_explain = "";

            GetWeFieldDic();
            a_onlyPath.__defaultValue = onlyPath;
            a_o_constant.__defaultValue = o_constant;
            a_o_explain.__defaultValue = o_explain;

        }




        /// <summary>
        /// The type has no nested WeProto fields, so the result is the caller's dictionary
        /// unchanged or a new empty one.
        /// </summary>
        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)
        {
            if(dic == null)
                dic = new Dictionary<WeProto, int>();
     
            return dic;
        }

        /// <summary>
        /// Cached per type, not per instance, so it keeps the instance that first asked for it.
        /// </summary>
        static ATitle4 _title4;
        public override ATitle4 GetTitle4()
        {
            if (_title4 != null)
                return _title4;

            _title4 = new ATitle4(this,10,4,22,5,"模板.Cfg物体", null, null, "");
            return _title4;

    }










        /// <summary>
        /// Static metadata paired with a per-instance wrapper for each field.
        /// </summary>
        static AField a_onlyPath;
        WeField o__onlyPath;

        static AField a_o_constant;
        WeField o__o_constant;

        static AField a_o_explain;
        WeField o__o_explain;


        public override Dictionary<int, WeField> GetWeFieldDic()
        {
            // Returns early once this instance's dictionary has been filled.
            if (__fieldIndex_fieldDic.Count > 0)
                return __fieldIndex_fieldDic;

            // The metadata for all three fields is created together, once for the whole type.
            if (a_onlyPath == null)
            {
                a_onlyPath = new AField(1, "onlyPath", "物体编号", "1,19,1,0", typeof(CInt4), EBaseType.cint4, typeof(CInt4), EBaseType.cint4, typeof(CInt4), EBaseType.cint4, EFieldWeType.Normal);

                a_o_constant = new AField(2, "o_constant", "常量", "", typeof(string), EBaseType.str, typeof(string), EBaseType.str, typeof(string), EBaseType.str, EFieldWeType.Normal);

                a_o_explain = new AField(3, "o_explain", "解释/n", "", typeof(string), EBaseType.str, typeof(string), EBaseType.str, typeof(string), EBaseType.str, EFieldWeType.Normal);


            }


            // The wrappers are created once per instance and bound to this object.
            if (o__onlyPath == null)
            {
                o__onlyPath = new WeField(this, a_onlyPath);

                o__o_constant = new WeField(this, a_o_constant);

                o__o_explain = new WeField(this, a_o_explain);


            }

            // These keys must stay in step with the cases of the indexer and GetNewFieldObj.
            __fieldIndex_fieldDic[1] = o__onlyPath;
            __fieldIndex_fieldDic[2] = o__o_constant;
            __fieldIndex_fieldDic[3] = o__o_explain;

            __fieldName_fieldDic["onlyPath"] = o__onlyPath;
            __fieldName_fieldDic["o_constant"] = o__o_constant;
            __fieldName_fieldDic["o_explain"] = o__o_explain;


            return __fieldIndex_fieldDic;
        }


        public override void GetTableShowData()
        {
            GetWeFieldDic();

            // Display settings are created once, on the shared metadata.
            if (a_onlyPath.tableShow == null)
            {
                a_onlyPath.tableShow = new ATableShow(a_onlyPath, EFieldShowType.normal, "0", "100", null);
                a_o_constant.tableShow = new ATableShow(a_o_constant, EFieldShowType.normal, "0", "100", null);
                a_o_explain.tableShow = new ATableShow(a_o_explain, EFieldShowType.normal, "0", "100", null);


            }


        }

        public override object this[int fieldIndex]

        {
            get
            {
                // An unknown index returns a boxed int 0, not null.
                switch (fieldIndex)
                {
                    case 1: return this.onlyPath;
                    case 2: return this.o_constant;
                    case 3: return this.o_explain;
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
                            // A value that is not a CInt4 throws InvalidCastException, which the
                            // catch below logs, leaving the field unchanged.
                            this.onlyPath = (CInt4)value;
                            break;
                        case 2:
                            // Convert.ToString turns null into an empty string and any other value
                            // into its text.
                            this.o_constant = Convert.ToString(value);
                            break;
                        case 3:
                            this.o_explain = Convert.ToString(value);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception e0)
                {
                    var trace = new System.Diagnostics.StackTrace(true);

                    // Logs the field's wrapper when the index is known and the raw index
                    // otherwise, with the stack trace taken at the point of failure.
                    if (__fieldIndex_fieldDic.ContainsKey(fieldIndex))
                    {
                        WeField fi = __fieldIndex_fieldDic[fieldIndex];

                        CLog.Ex(_tag, string.Format("设置数据错误......field={0}.....value={1}", fi, value), e0, trace);
                    }
                    else
                        CLog.Ex(_tag, string.Format("设置数据错误......index={0}.....value={1}", fieldIndex, value), e0, trace);
                }
            }
        }

        /// <summary>
        /// Returns the current field values rather than new objects; the length arguments are not
        /// used.
        /// </summary>
        public override Object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)
        {
            switch (fieldIndex)
            {
                case 1:
                    return this.onlyPath;
                case 2:
                    return this.o_constant;
                case 3:
                    return this.o_explain;
                default:
                    return 0;
            }
        }

        public Template_Prefab()
        {

        }


        [AField(1,"物体编号", "1,19,1,0",14)]
        public CInt4 onlyPath { get; protected set; }

        [AField(2,"常量", "",12)]
        public string o_constant;

        [AField(3,"解释/n", "",12)]
        public string o_explain;
    }
}
