/*
 * Writes WeProto records out as spreadsheet tables. Callers first feed records through
 * ExCfgWeProto.WeTypeAdd, which groups them by runtime type into WeTypeTable entries kept in a
 * static dictionary. GenerateExcel then turns each entry into a WeCfg_Table, with header rows
 * taken from the first record of that type and one data row per added record, and saves them all
 * through ExcelHelper.SaveExcel. GenerateExcel does not clear the dictionary, so earlier records
 * are written again by later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSUtils;
using CSUtils.WeProtoCore;

namespace Editor_ExcelTools
{
    /// <summary>
    /// 记录写成表格：先把记录按类型收进 ExCfgWeProto(每个类型一个表)，再 GenerateExcel 写出(表的格式见 CfgLibrary)
    /// </summary>
    public static class WeCfg_WeProtoToExcel
    {
        const string _tag = "WeCfg_WeProtoToExcel";

        /// <summary>
        /// 一个类型的表：表名、行Id → 记录(按加入的次序)
        /// </summary>
        public class WeTypeTable
        {
            public string tableName;
            /// <summary>
            /// The first record added for its type; its field list, type Id and tag shape the
            /// header rows.
            /// </summary>
            public WeProto template;
            /// <summary>
            /// A list, so a repeated id is kept as a separate row.
            /// </summary>
            public List<KeyValuePair<string, WeProto>> id_objList = new List<KeyValuePair<string, WeProto>>();
        }

        public static class ExCfgWeProto
        {
            public static Dictionary<Type, WeTypeTable> weType_tableDic = new Dictionary<Type, WeTypeTable>();

            /// <summary>
            /// 加一个记录到它类型的表；tableName 为空时表名是类型名
            /// </summary>
            public static void WeTypeAdd(string tableName, string id, WeProto obj)
            {
                var type = obj.GetType();
                WeTypeTable table;
                if (!weType_tableDic.TryGetValue(type, out table))
                {
                    // The name is fixed by the first add for a type, and later names for that type
                    // are ignored. For example, adding a Foo with "" and then with Bar gives a
                    // table named Foo.
                    table = new WeTypeTable { tableName = string.IsNullOrEmpty(tableName) ? type.Name : tableName, template = obj };
                    weType_tableDic[type] = table;
                }
                table.id_objList.Add(new KeyValuePair<string, WeProto>(id, obj));
            }
        }

        /// <summary>
        /// 写出收进来的所有表(文件里别的表留着，见 ExcelHelper.SaveExcel)。文件已在而 isForceCoverage=false 时不写，报错。
        /// A 列是行Id：物体配置表(EnumExcel)为资源Id onlyPath，其他为 id；与 A 列同名的字段不再写一列
        /// </summary>
        public static void GenerateExcel(string path, bool isForceCoverage, EWeFileType fileType)
        {
            if (File.Exists(path) && !isForceCoverage)
            {
                CLog.E(_tag, "文件已存在，没有覆盖......" + path);
                return;
            }
            // Column 0 holds the row key: onlyPath of type CInt4 for EnumExcel files, otherwise id
            // of type string. A record field with that name is filtered out so it is not written
            // twice.
            var keyName = fileType == EWeFileType.EnumExcel ? "onlyPath" : "id";
            var keyType = fileType == EWeFileType.EnumExcel ? "CInt4" : "string";
            var keyLabel = fileType == EWeFileType.EnumExcel ? "资源编号" : "编号";

            var lib = new WeCfg_Library { filePath = path };
            foreach (var weTable in ExCfgWeProto.weType_tableDic.Values)
            {
                var table = new WeCfg_Table { TableName = weTable.tableName };
                var fields = weTable.template.GetAFieldArr().Where(f => f.aField.fieldName != keyName).ToArray();

                // The title row holds the type Id in column 0 and the tag in column 1.
                table.SetValue(CfgTable.rowTitle, 0, weTable.template.m__typeId.ToString());
                table.SetValue(CfgTable.rowTitle, 1, weTable.template.m__typeTag);
                table.SetValue(CfgTable.rowFieldName, 0, keyName);
                table.SetValue(CfgTable.rowFieldType, 0, keyType);
                table.SetValue(CfgTable.rowLabel, 0, keyLabel);
                // Record fields sit one column to the right because column 0 holds the key. For
                // example, the 2nd kept field goes to column 2.
                for (int c = 0; c < fields.Length; c++)
                {
                    var af = fields[c].aField;
                    table.SetValue(CfgTable.rowFieldName, c + 1, af.fieldName);
                    table.SetValue(CfgTable.rowFieldType, c + 1, CBaseType.GetCSClassName(af.fieldType));
                    table.SetValue(CfgTable.rowLabel, c + 1, af.chineseName);
                }

                // Data starts at rowDataStart, with one row per record in the order they were
                // added.
                int r = CfgTable.rowDataStart;
                foreach (var kv in weTable.id_objList)
                {
                    table.SetValue(r, 0, kv.Key);
                    for (int c = 0; c < fields.Length; c++)
                    {
                        // Values are read through the record's indexer by the field's own index,
                        // not its column, so dropping the key field does not shift them.
                        table.SetValue(r, c + 1, CfgValue.ToCell(kv.Value[fields[c].index]));
                    }
                    r++;
                }
                lib.tableList.Add(table);
            }
            ExcelHelper.SaveExcel(path, lib);
            CLog.i(_tag, string.Format("生成表格......{0}......{1}个表", path, lib.tableList.Count));
        }
    }
}
