/*
 * Turns spreadsheet config files into WeProto record classes and data files.
 * ExcelFileExpotCSWeProto loads each file through CfgLibrary and walks its tables. For each table
 * it may first emit C# source from GenCode. It then serialises the rows as txt or bytes, but only
 * when the table's record type is already loaded (weType set). GenCode builds the class text with
 * a StringBuilder: FindType maps each column's type spelling to a System.Type, and EBaseTypeCode,
 * DefaultCode and SetCode turn that type into code fragments. Fields are numbered 1, 2, 3… in the
 * order of the non-empty column names, and one set of numbers is used everywhere in the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CSUtils;
using CSUtils.WeProtoCore;

namespace Editor_ExcelTools
{
    /// <summary>
    /// 配置表生成记录类的代码和数据(表的格式见 CfgLibrary)：
    /// cs    → 每个表一个记录类 &lt;表名&gt;.cs(M3ExcelToConfig 命名空间，基类 ExcelCfgBase，字段按列的次序编号 1,2,3…；
    ///         编辑器加载脚本时([InitializeOnLoad])注册类型，表的行也就能作资源的配置(.txtData))，再生成 txt；
    /// txt   → &lt;表名&gt;.txt：表里的记录数组(WeProto 字符串形式)；
    /// bytes → &lt;表名&gt;.bytes：表里的记录数组(WeProto 二进制)。
    /// 数据要用记录类型：表的类型Id的记录类还没编译进来时报错，不生成数据。
    /// 生成到 codeDir 下、与表格文件在 srcDir 下相同的子目录；codeDir 为空时生成在表格文件旁边
    /// </summary>
    public static class WeCfg_ExcelToWeProto
    {
        const string _tag = "WeCfg_ExcelToWeProto";

        /// <summary>
        /// Output for a file goes to its own folder, or under codeDir at the same relative path the
        /// file has under srcDir. For example, srcDir cfg with file cfg/ui/a.xlsx and codeDir out
        /// gives out/ui. In cs mode, a txt is still written after the code when the record type is
        /// loaded, because only bytes mode takes the binary branch.
        /// </summary>
        public static void ExcelFileExpotCSWeProto(string srcDir, string[] filePathArr, string codeDir, EWeFileType fileType, ExcelWe_GenType genType)
        {
            for (int i = 0; i < filePathArr.Length; i++)
            {
                var filePath = filePathArr[i];
                var outDir = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(codeDir))
                {
                    // With srcDir empty, rel is "" and every file lands directly in codeDir. A
                    // file sitting right in srcDir gives ".", which is mapped to "" so no "."
                    // segment is combined.
                    var rel = string.IsNullOrEmpty(srcDir) ? "" : Path.GetRelativePath(srcDir, outDir);
                    outDir = Path.GetFullPath(Path.Combine(codeDir, rel == "." ? "" : rel));
                }
                // Each file gets a fresh CfgLibrary, so tables from one file never mix with
                // another's.
                var cfg = new CfgLibrary().Init(ExcelHelper.LoadExcel(filePath));
                // A file with no tables logs an error and the loop goes on to the next file,
                // skipping that file's completion log.
                if (cfg.tableIndex_exTableDic.Count == 0)
                {
                    CLog.E(_tag, "没有表......" + filePath);
                    continue;
                }
                foreach (var table in cfg.tableIndex_exTableDic.Values)
                {
                    // The type Id is pasted into the generated attribute and registration, so
                    // without it neither code nor data is produced for the table.
                    if (table.typeId.isNull())
                    {
                        CLog.E(_tag, string.Format("表没有类型Id......{0}......{1}", filePath, table.TableName));
                        continue;
                    }
                    if (genType == ExcelWe_GenType.cs)
                    {
                        var code = GenCode(table);
                        // GenCode returns null on an unknown column type. Then no .cs is written,
                        // but the data step below still runs for this table.
                        if (code != null)
                        {
                            CFile.WriteAllText(Path.Combine(outDir, table.TableName + ".cs"), code, "生成代码");
                        }
                    }
                    if (table.weType == null)
                    {
                        CLog.E(_tag, string.Format("记录类还没编译进来，没有生成数据......{0}......{1}", table.TableName, table.typeId));
                        continue;
                    }
                    // Rows are sorted by sheet row number rather than taken in dictionary order.
                    // For example, rows 7, 5, 6 are written as 5, 6, 7.
                    var records = table.allId_rowDataDic.Values.OrderBy(n => n.row).Select(n => n.weObj).ToArray();
                    if (genType == ExcelWe_GenType.bytes)
                    {
                        var path = Path.Combine(outDir, table.TableName + ".bytes");
                        // File.WriteAllBytes does not create missing folders, so the folder is
                        // made first. CreateDirectory does nothing when it already exists.
                        Directory.CreateDirectory(outDir);
                        File.WriteAllBytes(path, WeProto.SerializableByte(records, null, false));
                    }
                    else
                    {
                        // Reached in both txt and cs modes; the string form is written with its
                        // second argument set to true.
                        CFile.WriteAllText(Path.Combine(outDir, table.TableName + ".txt"), WeProto.SerializableString(records, true), "生成数据");
                    }
                }
                // Logged once per file, even when some of its tables were skipped.
                CLog.i(_tag, string.Format("生成完成......{0}......{1}", filePath, genType));
            }
        }

        //---------------------------------- 代码 ----------------------------------

        class CodeField
        {
            /// <summary>
            /// 1-based field number counted over kept columns only. The same number appears in
            /// [AField], the indexer cases, GetNewFieldObj and the field dictionary.
            /// </summary>
            public int index;
            public string name;
            public string label;
            /// <summary>
            /// Result of FindType. It drives every per-type fragment: the default value, the setter
            /// conversion and the EBaseType names.
            /// </summary>
            public Type type;
            /// <summary>
            /// C# spelling from CBaseType.GetCSClassName, used in field declarations and
            /// typeof(...).
            /// </summary>
            public string typeName;
        }

        /// <summary>
        /// 记录类的代码；有列的类型不认识时报错返回null
        /// </summary>
        static string GenCode(CfgTable table)
        {
            var fields = new List<CodeField>();
            for (int c = 0; c < table.fieldNames.Length; c++)
            {
                // Columns with an empty name are dropped and take no number, so column position
                // and field index can differ. For example, names id, "", hp give id=1 and hp=2.
                if (table.fieldNames[c].Length == 0)
                {
                    continue;
                }
                // fieldTypes and labels are read at the same position c, so they must be at least
                // as long as fieldNames.
                var type = FindType(table.fieldTypes[c]);
                if (type == null)
                {
                    CLog.E(_tag, string.Format("不认识的类型......{0}......{1}:'{2}'", table.TableName, table.fieldNames[c], table.fieldTypes[c]));
                    // One unknown type aborts the whole class; no partial code is returned.
                    return null;
                }
                fields.Add(new CodeField { index = fields.Count + 1, name = table.fieldNames[c], label = table.labels[c], type = type, typeName = CBaseType.GetCSClassName(type) });
            }

            var id = table.typeId;
            // The four parts of the type Id, for example 1,2,3,4, go into the attribute,
            // m__TypeId, the registration call and GetTitle4, so they all come from this one
            // string.
            var ids = string.Format("{0},{1},{2},{3}", id.a, id.b, id.c, id.d);
            var cls = table.TableName;
            var tag = table.typeTag;
            var sb = new StringBuilder();
            sb.Append("//------------------------------------------------------------------\n");
            sb.Append("//-----------当前代码为自动生成.-----请勿修改-----------------------\n");
            sb.Append("//------------------------------------------------------------------\n");
            sb.Append("using System;\nusing CSUtils;\nusing CSUtils.WeProtoCore;\nusing System.Collections.Generic;\n\n");
            sb.Append("namespace M3ExcelToConfig\n{\n");
            // Inside AppendFormat, doubled braces {{ }} come out as single braces, while plain
            // Append strings use single braces directly. Under UNITY_EDITOR, InitializeOnLoad
            // makes the editor run the static constructor on load, which registers the type.
            sb.AppendFormat("#if UNITY_EDITOR\n    [UnityEditor.InitializeOnLoad]\n#endif\n    [Serializable]\n    [ATitle4({0},\"{1}\")]\n    public class {2} : ExcelCfgBase\n    {{\n", ids, tag, cls);
            sb.AppendFormat("        const string _tag = \"{0}\";\n\n", cls);
            sb.AppendFormat("        public static readonly CInt4 m__TypeId = CInt4.Get({0});\n\n", ids);
            sb.AppendFormat("        public static readonly String m__TypeTag = \"{0}\";\n\n", tag);
            // Registration creates an instance with the parameterless constructor, so that
            // constructor must stay public and argument-free.
            sb.AppendFormat("        static {0}()\n        {{\n            WeProto.RegisterWeProtoType({1}, new {0}(), m__TypeTag, null, null);\n        }}\n\n", cls, ids);
            sb.Append("        public override CInt4 m__typeId\n        {\n            get\n            {\n                return m__TypeId;\n            }\n        }\n\n");
            sb.Append("        public override String m__typeTag\n        {\n            get\n            {\n                return m__TypeTag;\n            }\n        }\n\n");
            sb.AppendFormat("        public override WeProto GetNewObj()\n        {{\n            {0} pt = new {0}();\n            return pt;\n        }}\n\n", cls);
            // A cleared record is reset through InitData, so it gets the same defaults the
            // generated code assigns there.
            sb.Append("        protected override void ClearData0()\n        {\n            InitData();\n        }\n\n");

            sb.Append("        public void InitData()\n        {\n");
            foreach (var f in fields)
            {
                // Order matters. Fields first get DefaultCode values; GetWeFieldDic then creates
                // the static a_ fields; only after that can each a_ field take the value as
                // __defaultValue, since a_ may still be null before the call.
                sb.AppendFormat("            {0} = {1};\n", f.name, DefaultCode(f));
            }
            sb.Append("\n            GetWeFieldDic();\n");
            foreach (var f in fields)
            {
                sb.AppendFormat("            a_{0}.__defaultValue = {0};\n", f.name);
            }
            sb.Append("        }\n\n");

            // The generated class declares no sub-objects: the passed dictionary comes back
            // unchanged, or a new empty one when none is passed.
            sb.Append("        public override Dictionary<WeProto, int> GetSubWeProtoObjDic(Dictionary<WeProto, int> dic = null)\n        {\n");
            sb.Append("            if(dic == null)\n                dic = new Dictionary<WeProto, int>();\n            return dic;\n        }\n\n");

            // _title4 is static and built on the first GetTitle4 call, so later instances reuse
            // the one built with the first caller's this.
            sb.Append("        static ATitle4 _title4;\n");
            sb.AppendFormat("        public override ATitle4 GetTitle4()\n        {{\n            if (_title4 != null)\n                return _title4;\n\n            _title4 = new ATitle4(this,{0},\"{1}\", null, null, \"\");\n            return _title4;\n        }}\n\n", ids, tag);

            foreach (var f in fields)
            {
                // Per field, a static AField shared by the class and an instance WeField that
                // wraps it.
                sb.AppendFormat("        static AField a_{0};\n        WeField o__{0};\n\n", f.name);
            }

            sb.Append("        public override Dictionary<int, WeField> GetWeFieldDic()\n        {\n");
            // Once the dictionary has entries it is returned as is, so the build below runs only
            // on the first call.
            sb.Append("            if (__fieldIndex_fieldDic.Count > 0)\n                return __fieldIndex_fieldDic;\n\n");
            // The a_ and o__ members are set as a group, so checking the first one is enough. The
            // guard avoids indexing fields[0] on an empty list while generating.
            if (fields.Count > 0)
            {
                sb.AppendFormat("            if (a_{0} == null)\n            {{\n", fields[0].name);
                foreach (var f in fields)
                {
                    var e = EBaseTypeCode(f.type);
                    // For an array, the element type fills the sub-type slots; for a scalar, the
                    // type itself is repeated. For example, int[] gives EBaseType.Array then
                    // typeof(int)/Int32, and int gives Int32 then typeof(int)/Int32.
                    var sub = f.type.IsArray ? f.type.GetElementType() : f.type;
                    var esub = EBaseTypeCode(sub);
                    sb.AppendFormat("                a_{0} = new AField({1}, \"{0}\", \"{2}\", \"\", typeof({3}), EBaseType.{4}, typeof({5}), EBaseType.{6}, typeof({5}), EBaseType.{6}, EFieldWeType.Normal);\n",
                        f.name, f.index, f.label, f.typeName, e, CBaseType.GetCSClassName(sub), esub);
                }
                sb.Append("            }\n\n");
                sb.AppendFormat("            if (o__{0} == null)\n            {{\n", fields[0].name);
                foreach (var f in fields)
                {
                    sb.AppendFormat("                o__{0} = new WeField(this, a_{0});\n", f.name);
                }
                sb.Append("            }\n\n");
            }
            foreach (var f in fields)
            {
                // Lookups by number and by name point to the same WeField objects.
                sb.AppendFormat("            __fieldIndex_fieldDic[{0}] = o__{1};\n", f.index, f.name);
            }
            foreach (var f in fields)
            {
                sb.AppendFormat("            __fieldName_fieldDic[\"{0}\"] = o__{0};\n", f.name);
            }
            sb.Append("\n            return __fieldIndex_fieldDic;\n        }\n\n");

            sb.Append("        public override void GetTableShowData()\n        {\n            GetWeFieldDic();\n\n");
            if (fields.Count > 0)
            {
                // Display data is built once, detected through the first field. Every column gets
                // normal display with the same fixed "0" and "100" arguments.
                sb.AppendFormat("            if (a_{0}.tableShow == null)\n            {{\n", fields[0].name);
                foreach (var f in fields)
                {
                    sb.AppendFormat("                a_{0}.tableShow = new ATableShow(a_{0}, EFieldShowType.normal, \"0\", \"100\", null);\n", f.name);
                }
                sb.Append("            }\n");
            }
            sb.Append("        }\n\n");

            // The getter returns the field with that number. The setter converts the object with
            // SetCode's expression and logs a failed conversion through CLog.Ex instead of
            // throwing.
            sb.Append("        public override object this[int fieldIndex]\n        {\n            get\n            {\n                switch (fieldIndex)\n                {\n");
            foreach (var f in fields)
            {
                sb.AppendFormat("                    case {0}: return this.{1};\n", f.index, f.name);
            }
            sb.Append("                    default: return 0;\n                }\n            }\n            set\n            {\n                try\n                {\n                    switch (fieldIndex)\n                    {\n");
            foreach (var f in fields)
            {
                sb.AppendFormat("                        case {0}:\n                            this.{1} = {2};\n                            break;\n", f.index, f.name, SetCode(f));
            }
            sb.Append("                        default:\n                            break;\n                    }\n                }\n");
            sb.Append("                catch (Exception e0)\n                {\n                    CLog.Ex(_tag, string.Format(\"设置数据错误......index={0}.....value={1}\", fieldIndex, value), e0);\n                }\n            }\n        }\n\n");

            // An array field gets a new array of length len1; a scalar field returns its current
            // value.
            sb.Append("        public override Object GetNewFieldObj(int fieldIndex, int len1 = 0, int len2 = 0)\n        {\n            switch (fieldIndex)\n            {\n");
            foreach (var f in fields)
            {
                if (f.type.IsArray)
                {
                    sb.AppendFormat("                case {0}:\n                    return new {1}[len1];\n", f.index, CBaseType.GetCSClassName(f.type.GetElementType()));
                }
                else
                {
                    sb.AppendFormat("                case {0}:\n                    return this.{1};\n", f.index, f.name);
                }
            }
            sb.Append("                default:\n                    return 0;\n            }\n        }\n\n");

            sb.AppendFormat("        public {0}()\n        {{\n        }}\n\n", cls);
            foreach (var f in fields)
            {
                // The index in [AField] is the same number used in the cases and dictionaries
                // above.
                sb.AppendFormat("        [AField({0},\"{1}\", \"\",12)]\n        public {2} {3};\n\n", f.index, f.label, f.typeName, f.name);
            }
            sb.Append("    }\n}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Only C# keyword spellings are listed; names such as Int32 or System.String are not found
        /// and make GenCode fail.
        /// </summary>
        static readonly Dictionary<string, Type> s_keywordTypeDic = new Dictionary<string, Type>
        {
            { "bool", typeof(bool) }, { "byte", typeof(byte) }, { "short", typeof(short) }, { "int", typeof(int) },
            { "long", typeof(long) }, { "float", typeof(float) }, { "double", typeof(double) }, { "string", typeof(string) },
        };

        /// <summary>
        /// 类型写法 → 类型：关键字、CInt4(可带命名空间)、以及它们的数组 T[]
        /// </summary>
        static Type FindType(string name)
        {
            // Array spellings recurse on the element after trimming. For example, int[] gives
            // int[], and int[][] gives a jagged int[][]. An unknown element makes the whole result
            // null.
            if (name.EndsWith("[]"))
            {
                var elem = FindType(name.Substring(0, name.Length - 2).Trim());
                return elem == null ? null : elem.MakeArrayType();
            }
            Type type;
            if (s_keywordTypeDic.TryGetValue(name, out type))
            {
                return type;
            }
            // CInt4 is accepted by its short name or by its full name with namespace.
            if (name == "CInt4" || name == typeof(CInt4).FullName)
            {
                return typeof(CInt4);
            }
            return null;
        }

        /// <summary>
        /// Gives the EBaseType member name written into generated code. Arrays are tested first;
        /// the final fallback is reached only by CInt4, since FindType returns nothing else
        /// unlisted.
        /// </summary>
        static string EBaseTypeCode(Type t)
        {
            if (t.IsArray) return "Array";
            if (t == typeof(bool)) return "Boolean";
            if (t == typeof(byte)) return "Byte";
            if (t == typeof(short)) return "Int16";
            if (t == typeof(int)) return "Int32";
            if (t == typeof(long)) return "Int64";
            if (t == typeof(float)) return "Float";
            if (t == typeof(double)) return "Double";
            if (t == typeof(string)) return "String";
            return "CInt4";
        }

        static string DefaultCode(CodeField f)
        {
            // The literal 0 also suits float and double, because an int constant converts to them
            // implicitly.
            if (f.type.IsArray) return "new " + CBaseType.GetCSClassName(f.type.GetElementType()) + "[0]";
            if (f.type == typeof(string)) return "\"\"";
            if (f.type == typeof(CInt4)) return "CInt4.zero";
            if (f.type == typeof(bool)) return "false";
            return "0";
        }

        static string SetCode(CodeField f)
        {
            // Conversion expression for the indexer setter. The last line is reached only for
            // double, since every other type FindType can return is matched above.
            if (f.type.IsArray) return "CArray.CopyNewArr<" + CBaseType.GetCSClassName(f.type.GetElementType()) + ">(value)";
            if (f.type == typeof(string)) return "Convert.ToString(value)";
            if (f.type == typeof(CInt4)) return "(CInt4)value";
            if (f.type == typeof(bool)) return "Convert.ToBoolean(value)";
            if (f.type == typeof(byte)) return "Convert.ToByte(value)";
            if (f.type == typeof(short)) return "Convert.ToInt16(value)";
            if (f.type == typeof(int)) return "Convert.ToInt32(value)";
            if (f.type == typeof(long)) return "Convert.ToInt64(value)";
            if (f.type == typeof(float)) return "Convert.ToSingle(value)";
            return "Convert.ToDouble(value)";
        }
    }
}
