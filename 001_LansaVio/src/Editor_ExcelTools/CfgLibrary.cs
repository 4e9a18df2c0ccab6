/*
 * Turns the rows of a loaded spreadsheet into typed records. CfgLibrary.Init wraps each
 * WeCfg_Table in a CfgTable keyed by its position. CfgTable.Init reads the type Id in A1, finds
 * the WeProto subclass with the matching ATitle4 attribute, and reads the field name, type and
 * label rows. Each later row becomes a CfgRowData whose record fields are filled from its cells
 * through CfgValue.FromCell. For object-config files, ReadExcel then drops tables without a record
 * type and rows whose Id is not an asset Id. CfgValue.ToCell produces the matching cell text for
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CSUtils;
using CSUtils.WeProtoCore;

namespace Editor_ExcelTools
{
    /// <summary>
    /// 表格文件读成记录：每个表一个 CfgTable(按表的次序 0,1,2…)
    ///
    /// 表的格式(记录表，WeCfg_WeProtoToExcel 也这样写)：
    ///   第1行：A = 记录类型Id a_b_c_d(别的表这里是表的说明)，B = 类型名称
    ///   第2行：字段名       第3行：字段类型(int、float、string、CInt4、int[] …)       第4行：字段中文名
    ///   第5行起：一行一个记录，A 列是这一行的Id(物体配置表里是资源Id onlyPath)
    /// 格子的写法见 CfgValue
    /// </summary>
    public class CfgLibrary
    {
        const string _tag = "CfgLibrary";

        public WeCfg_Library library;

        public Dictionary<int, CfgTable> tableIndex_exTableDic = new Dictionary<int, CfgTable>();

        /// <summary>
        /// 读表格文件。EnumExcel(物体配置表)：不是记录表的表、Id 不是资源Id的行 都报错并跳过
        /// </summary>
        public static CfgLibrary ReadExcel(string path, EWeFileType fileType)
        {
            var cfg = new CfgLibrary();
            // A missing file is logged and gives a library with no tables instead of throwing.
            if (!System.IO.File.Exists(path))
            {
                CLog.E(_tag, "表格文件不存在......" + path);
                return cfg;
            }
            cfg.Init(ExcelHelper.LoadExcel(path));
            if (fileType == EWeFileType.EnumExcel)
            {
                cfg.KeepAssetRecords();
            }
            return cfg;
        }

        public CfgLibrary Init(WeCfg_Library xls)
        {
            library = xls;
            // Keys run 0..n-1 in tableList order, and tableList holds only the sheets ExcelHelper
            // found non-empty, so a key need not match the sheet's position in the workbook.
            tableIndex_exTableDic.Clear();
            for (int i = 0; i < xls.tableList.Count; i++)
            {
                tableIndex_exTableDic[i] = new CfgTable().Init(xls.tableList[i]);
            }
            return this;
        }

        /// <summary>
        /// Keeps only record tables, and within them only rows whose Id parses as a CInt4. The
        /// surviving tables are then renumbered through dic.Count, so the keys stay gapless from 0
        /// even when tables are dropped.
        /// </summary>
        void KeepAssetRecords()
        {
            var dic = new Dictionary<int, CfgTable>();
            foreach (var kv in tableIndex_exTableDic)
            {
                var table = kv.Value;
                if (table.weType == null)
                {
                    CLog.E(_tag, string.Format("不是记录表......{0}......A1={1}", table.TableName, table.table.GetValue(0, 0)));
                    continue;
                }
                // Values is copied to an array first because rows are removed from the same
                // dictionary inside this loop.
                foreach (var rowData in table.allId_rowDataDic.Values.ToArray())
                {
                    if (rowData.onlyPath.isNull())
                    {
                        CLog.E(_tag, string.Format("资源Id错误......{0}......第{1}行......'{2}'", table.TableName, rowData.row + 1, rowData.id));
                        table.allId_rowDataDic.Remove(rowData.id);
                    }
                }
                dic[dic.Count] = table;
            }
            tableIndex_exTableDic = dic;
        }
    }

    /// <summary>
    /// 一个表：类型Id、各列(字段名、类型、中文名)、各行记录(按行Id)
    /// </summary>
    public class CfgTable
    {
        const string _tag = "CfgTable";

        public const int rowTitle = 0;
        public const int rowFieldName = 1;
        public const int rowFieldType = 2;
        public const int rowLabel = 3;
        public const int rowDataStart = 4;

        public WeCfg_Table table;

        public string TableName
        {
            get { return table.TableName; }
        }

        /// <summary>
        /// 记录类型Id(第1行A列)；不是Id的为null
        /// </summary>
        public CInt4 typeId;

        public string typeTag;

        /// <summary>
        /// 记录类型的原型(见 FindRecordType)；没有时为null，行里就没有记录对象
        /// </summary>
        public WeProto weType;

        public string[] fieldNames = new string[0];
        public string[] fieldTypes = new string[0];
        public string[] labels = new string[0];

        /// <summary>
        /// 行Id → 行
        /// </summary>
        public Dictionary<string, CfgRowData> allId_rowDataDic = new Dictionary<string, CfgRowData>();

        public CfgTable Init(WeCfg_Table table)
        {
            this.table = table;
            // When A1 is not an a_b_c_d Id, typeId.isNull() holds and the lookup below is skipped,
            // so weType stays null and no row gets a record object.
            typeId = CInt4.Get(table.GetValue(rowTitle, 0));
            typeTag = table.GetValue(rowTitle, 1);
            if (!typeId.isNull())
            {
                weType = FindRecordType(typeId);
            }
            // The column count comes from the field-name row alone: cells to the right of its last
            // cell are never read into fields, and a sheet with fewer than two rows has no
            // columns.
            int colCount = table.rowList.Count > rowFieldName ? table.rowList[rowFieldName].Length : 0;
            fieldNames = Enumerable.Range(0, colCount).Select(c => table.GetValue(rowFieldName, c).Trim()).ToArray();
            fieldTypes = Enumerable.Range(0, colCount).Select(c => table.GetValue(rowFieldType, c).Trim()).ToArray();
            labels = Enumerable.Range(0, colCount).Select(c => table.GetValue(rowLabel, c)).ToArray();

            for (int r = rowDataStart; r < table.rowCount; r++)
            {
                var id = table.GetValue(r, 0).Trim();
                // A row with no cells or only blank cells is skipped before the duplicate check,
                // so spacer rows never collide on the Id "".
                if (table.rowList[r].All(string.IsNullOrWhiteSpace))
                {
                    continue;
                }
                // The first row with a given Id wins; later ones are logged with their 1-based
                // sheet row and dropped. This includes a second non-blank row whose A cell is
                // empty.
                if (allId_rowDataDic.ContainsKey(id))
                {
                    CLog.E(_tag, string.Format("行Id重复......{0}......第{1}行......'{2}'", TableName, r + 1, id));
                    continue;
                }
                // onlyPath is parsed for every table, but only KeepAssetRecords acts on it.
                var rowData = new CfgRowData { id = id, row = r, onlyPath = CInt4.Get(id) };
                if (weType != null)
                {
                    rowData.weObj = NewRecord(r);
                }
                allId_rowDataDic[id] = rowData;
            }
            return this;
        }

        /// <summary>
        /// 类型Id的记录类型：编译进来的、标着 [ATitle4(a,b,c,d)] 的记录类(代码还没编译进来时为null)，新建一个作原型
        /// </summary>
        public static WeProto FindRecordType(CInt4 id)
        {
            var weAssembly = typeof(WeProto).Assembly;
            var weName = weAssembly.GetName().Name;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Scans only non-dynamic assemblies that are WeProto's own or that reference it by
                // name, which keeps unrelated assemblies out of GetTypes.
                if (asm.IsDynamic || (asm != weAssembly && !asm.GetReferencedAssemblies().Any(n => n.Name == weName)))
                {
                    continue;
                }
                foreach (var t in asm.GetTypes())
                {
                    if (!t.IsSubclassOf(typeof(WeProto)) || t.IsAbstract)
                    {
                        continue;
                    }
                    var title = (ATitle4)Attribute.GetCustomAttribute(t, typeof(ATitle4), false);
                    // The first concrete subclass found whose ATitle4 Id equals id is used;
                    // NewRecord asks this instance for a fresh object for each row.
                    if (title != null && title.typeId == id)
                    {
                        return WeProto.GetNewObj(t);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 按列名写字段；A 列(行Id)没有同名字段时不算错；格子写法不对的报错，字段保留默认值
        /// </summary>
        WeProto NewRecord(int r)
        {
            // Each row gets a new object, so any field that no column names keeps the value it
            // starts with.
            var obj = weType.GetNewObj();
            for (int c = 0; c < fieldNames.Length; c++)
            {
                // Columns with a blank name are skipped, so a sheet can carry unnamed note
                // columns.
                if (fieldNames[c].Length == 0)
                {
                    continue;
                }
                var field = obj.GetWeField(fieldNames[c]);
                if (field == null)
                {
                    // Column A holds the row Id and often has no matching field, so a missing
                    // field is reported only for the columns after it.
                    if (c > 0)
                    {
                        CLog.E(_tag, string.Format("没有字段......{0}......{1}", TableName, fieldNames[c]));
                    }
                    continue;
                }
                var text = table.GetValue(r, c);
                try
                {
                    // Converts the cell to the field's declared type. Any exception from FromCell
                    // is logged with the 1-based row and column, and the field keeps its default.
                    field.value = CfgValue.FromCell(text, field.aField.fieldType);
                }
                catch (Exception ex)
                {
                    CLog.E(_tag, string.Format("数据错误......{0}......第{1}行第{2}列......{3}='{4}'......{5}", TableName, r + 1, c + 1, fieldNames[c], text, ex.Message));
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// 表里的一行
    /// </summary>
    public class CfgRowData
    {
        public string id;

        /// <summary>
        /// 行Id作为资源Id；不是Id的为null
        /// </summary>
        public CInt4 onlyPath;

        /// <summary>
        /// 这一行的记录；表的记录类型还没编译进来时为null
        /// </summary>
        public WeProto weObj;

        /// <summary>
        /// 在表里的行号(从0起)
        /// </summary>
        public int row;
    }

    /// <summary>
    /// 格子的写法：数字(不分区域的写法)、true/false、枚举名、CInt4 a_b_c_d、byte[] Base64；
    /// 数组各项用 | 分开，二维数组各行用 ; 分开；子记录和记录数组写成 WeProto 的字符串形式；空格子是默认值
    /// </summary>
    public static class CfgValue
    {
        /// <summary>
        /// Produces the text that FromCell reads back for the same type: int[] {1,2,3} becomes
        /// "1|2|3", and an int[][] holding {1,2} and {3} becomes "1|2;3". Bools are written in
        /// lowercase, enums by name and numbers in the invariant culture. byte[] becomes Base64 and
        /// records become WeProto's string form; both are checked before the general Array branch.
        /// </summary>
        public static string ToCell(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is string)
            {
                return (string)value;
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is Enum)
            {
                return value.ToString();
            }
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            if (value is byte[])
            {
                return Convert.ToBase64String((byte[])value);
            }
            if (value is WeProto || value is WeProto[])
            {
                return WeProto.SerializableString(value);
            }
            var arr = value as Array;
            if (arr != null)
            {
                var sep = arr.GetType().GetElementType().IsArray ? ";" : "|";
                // Elements are converted recursively, so a null inside an array becomes an empty
                // item: string[] {"a", null} gives "a|".
                return string.Join(sep, arr.Cast<object>().Select(ToCell));
            }
            return value.ToString();
        }

        public static object FromCell(string text, Type type)
        {
            // A null cell counts as empty. Strings come back untrimmed; every other type is read
            // from the trimmed text.
            text = text ?? "";
            if (type == typeof(string))
            {
                return text;
            }
            var t = text.Trim();
            // Plain arrays split on '|', or on ';' when their elements are themselves arrays, and
            // each part is converted recursively. As int[], "1|2|3" gives {1,2,3}, "" gives an
            // empty array, and "1||3" gives {1,0,3} because the empty part falls to the default
            // below. byte[] and record arrays are handled by later branches.
            if (type.IsArray && type != typeof(byte[]) && !typeof(WeProto).IsAssignableFrom(type.GetElementType()))
            {
                var elemType = type.GetElementType();
                var parts = t.Length == 0 ? new string[0] : t.Split(elemType.IsArray ? ';' : '|');
                var arr = Array.CreateInstance(elemType, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    arr.SetValue(FromCell(parts[i], elemType), i);
                }
                return arr;
            }
            if (t.Length == 0)
            {
                // An empty cell gives CInt4.zero for Ids, an empty byte[], the zero default for
                // other value types (0, false, enum value 0) and null for other reference types.
                if (type == typeof(CInt4))
                {
                    return CInt4.zero;
                }
                if (type == typeof(byte[]))
                {
                    return new byte[0];
                }
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(bool))
            {
                // "1" and "0" are accepted as well as bool.Parse's case-insensitive True/False;
                // any other text throws FormatException.
                return t == "1" || (t != "0" && bool.Parse(t));
            }
            if (type.IsEnum)
            {
                // Case is ignored when matching a member name, and Enum.Parse also accepts the
                // numeric value written as text.
                return Enum.Parse(type, t, true);
            }
            if (type == typeof(CInt4))
            {
                var id = CInt4.Get(t);
                // A malformed Id in a field cell throws, unlike A1 and row Ids, and NewRecord
                // reports it as a data error.
                if (id == null)
                {
                    throw new FormatException("不是 a_b_c_d");
                }
                return id;
            }
            if (type == typeof(byte[]))
            {
                return Convert.FromBase64String(t);
            }
            if (typeof(WeProto).IsAssignableFrom(type) || (type.IsArray && typeof(WeProto).IsAssignableFrom(type.GetElementType())))
            {
                bool isSuccess;
                var obj = WeProto.DeSerializationString(t, out isSuccess);
                if (!isSuccess)
                {
                    throw new FormatException("不是记录的字符串形式");
                }
                return obj;
            }
            // All other types, such as int, long and float, go through Convert.ChangeType with the
            // invariant culture, so "1.5" reads the same whatever the machine's locale.
            return Convert.ChangeType(t, type, CultureInfo.InvariantCulture);
        }
    }
}
