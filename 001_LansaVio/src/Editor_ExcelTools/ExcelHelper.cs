/*
 * Loads .xlsx and .csv files into WeCfg_Library objects whose WeCfg_Table rows are plain string
 * arrays, and writes such libraries back to .xlsx. LoadExcel picks the reader by file extension.
 * The xlsx path turns every cell into text through CellText, while LoadCsv splits the file with a
 * small quote-aware state machine. Both leave out tables with no text, so positions in tableList
 * count only non-empty sheets. SaveExcel merges into an existing workbook, replacing sheets by
 * name and keeping all others.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CSUtils;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Editor_ExcelTools
{
    /// <summary>
    /// 表格文件的种类：excel 配置表(.xlsx)、csv 配置表(.csv)、EnumExcel 物体配置表(.xlsx，每行一个资源的配置)
    /// </summary>
    public enum EWeFileType
    {
        excel = 0,
        csv = 1,
        EnumExcel = 2,
    }

    /// <summary>
    /// 配置表生成什么：cs(代码和txt数据)、txt(txt数据)、bytes(二进制数据)
    /// </summary>
    public enum ExcelWe_GenType
    {
        cs = 0,
        txt = 1,
        bytes = 2,
    }

    /// <summary>
    /// 一个表格文件：它的各个表(有内容的工作表)
    /// </summary>
    public class WeCfg_Library
    {
        public string filePath;

        public List<WeCfg_Table> tableList = new List<WeCfg_Table>();
    }

    /// <summary>
    /// 一个工作表：格子的文字，按行
    /// </summary>
    public class WeCfg_Table
    {
        public string TableName;

        public List<string[]> rowList = new List<string[]>();

        public int rowCount
        {
            get { return rowList.Count; }
        }

        /// <summary>
        /// 格子(行, 列，从0起)的文字；表外为 ""
        /// </summary>
        public string GetValue(int row, int col)
        {
            // Null cells also read as "", so callers need no bounds or null checks, and rows may
            // have different lengths.
            if (row < 0 || row >= rowList.Count)
            {
                return "";
            }
            var cells = rowList[row];
            if (col < 0 || col >= cells.Length)
            {
                return "";
            }
            return cells[col] ?? "";
        }

        public void SetValue(int row, int col, string value)
        {
            // Grows the table with empty rows and the row with null cells as needed. Array.Resize
            // makes a new array, so it is stored back into rowList before the write; the gaps read
            // as "" through GetValue.
            while (rowList.Count <= row)
            {
                rowList.Add(new string[0]);
            }
            var cells = rowList[row];
            if (cells.Length <= col)
            {
                Array.Resize(ref cells, col + 1);
                rowList[row] = cells;
            }
            cells[col] = value;
        }
    }

    /// <summary>
    /// 读写表格文件：.xlsx(NPOI)；读 .csv(UTF8，逗号分开，双引号括起含逗号、引号、换行的格子)
    /// 读的时候没有内容的工作表不算表(报错)
    /// </summary>
    public static class ExcelHelper
    {
        const string _tag = "ExcelHelper";

        public static WeCfg_Library LoadExcel(string path)
        {
            // The extension check ignores case, so "A.CSV" also takes the CSV path.
            if (path.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                return LoadCsv(path);
            }
            var lib = new WeCfg_Library { filePath = path };
            // FileShare.ReadWrite lets the file open even while another process holds it open for
            // writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var workbook = new XSSFWorkbook(fs);
                for (int s = 0; s < workbook.NumberOfSheets; s++)
                {
                    var sheet = workbook.GetSheetAt(s);
                    var table = new WeCfg_Table { TableName = sheet.SheetName };
                    bool hasValue = false;
                    // Every row index up to LastRowNum gets an entry, an empty array when the
                    // sheet has no row there, so rowList index r stays sheet row r+1.
                    for (int r = 0; r <= sheet.LastRowNum; r++)
                    {
                        var row = sheet.GetRow(r);
                        // NPOI's LastCellNum is one past the last cell index and -1 for a row
                        // without cells, so it serves directly as the array length.
                        var cells = new string[row == null || row.LastCellNum < 0 ? 0 : row.LastCellNum];
                        for (int c = 0; c < cells.Length; c++)
                        {
                            cells[c] = CellText(row.GetCell(c));
                            hasValue |= cells[c].Length > 0;
                        }
                        table.rowList.Add(cells);
                    }
                    // Counts only sheets where some cell produced non-empty text, so a sheet of
                    // formulas that all evaluate to "" is dropped as well.
                    if (hasValue)
                    {
                        lib.tableList.Add(table);
                    }
                    else
                    {
                        CLog.E(_tag, string.Format("空表......{0}......{1}", path, sheet.SheetName));
                    }
                }
            }
            return lib;
        }

        static string CellText(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            // A formula is read through its cached result, which is the value stored when the file
            // was last saved; nothing is recalculated.
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.String:
                    return cell.StringCellValue ?? "";
                case CellType.Numeric:
                    // The "R" format keeps enough digits to round-trip the double and ignores
                    // Excel's display format: 3 gives "3", 0.1 gives "0.1", and a date comes out
                    // as its serial number.
                    return cell.NumericCellValue.ToString("R", CultureInfo.InvariantCulture);
                case CellType.Boolean:
                    return cell.BooleanCellValue ? "true" : "false";
                // Blank and error cells read as "".
                default:
                    return "";
            }
        }

        /// <summary>
        /// 写 .xlsx，每个格子写成文字；目录不在就建。文件已在时只换掉(或加上) lib 里的表，别的表原样留着
        /// </summary>
        public static void SaveExcel(string path, WeCfg_Library lib)
        {
            var dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            XSSFWorkbook workbook;
            // The existing workbook is read fully before the FileMode.Create stream below
            // truncates the same file.
            if (File.Exists(path))
            {
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    workbook = new XSSFWorkbook(fs);
                }
            }
            else
            {
                workbook = new XSSFWorkbook();
            }
            foreach (var table in lib.tableList)
            {
                // A sheet with the same name is removed and recreated at its old position through
                // SetSheetOrder; sheets with new names are appended at the end.
                int index = workbook.GetSheetIndex(table.TableName);
                if (index >= 0)
                {
                    workbook.RemoveSheetAt(index);
                }
                var sheet = workbook.CreateSheet(table.TableName);
                if (index >= 0)
                {
                    workbook.SetSheetOrder(table.TableName, index);
                }
                for (int r = 0; r < table.rowList.Count; r++)
                {
                    var row = sheet.CreateRow(r);
                    var cells = table.rowList[r];
                    for (int c = 0; c < cells.Length; c++)
                    {
                        // Empty and null cells create no cell. Every other value is written as a
                        // string cell, so numbers saved here are read back through the String
                        // branch of CellText.
                        if (!string.IsNullOrEmpty(cells[c]))
                        {
                            row.CreateCell(c).SetCellValue(cells[c]);
                        }
                    }
                }
            }
            using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs, false);
            }
        }

        static WeCfg_Library LoadCsv(string path)
        {
            var lib = new WeCfg_Library { filePath = path };
            // A CSV file gives at most one table, named after the file without its extension.
            var table = new WeCfg_Table { TableName = Path.GetFileNameWithoutExtension(path) };
            var text = File.ReadAllText(path, Encoding.UTF8);
            var cells = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            bool hasValue = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    // Inside quotes, a doubled quote stands for one literal quote and a single
                    // quote ends the quoting; commas, CR and LF are kept as cell text.
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (ch == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(ch);
                    }
                    continue;
                }
                switch (ch)
                {
                    // A quote outside quoting opens it even in the middle of a cell, so ab"c,d"e
                    // reads as the single cell abc,de.
                    case '"':
                        quoted = true;
                        break;
                    case ',':
                        cells.Add(cell.ToString());
                        cell.Clear();
                        break;
                    // CR outside quotes is dropped, so CRLF and LF line endings give the same
                    // rows.
                    case '\r':
                        break;
                    case '\n':
                        cells.Add(cell.ToString());
                        cell.Clear();
                        table.rowList.Add(cells.ToArray());
                        cells.Clear();
                        break;
                    default:
                        cell.Append(ch);
                        break;
                }
                // Any character outside quotes other than a comma, CR or LF marks the file as
                // having content. An opening quote counts too, so a file holding only "" still
                // makes a table.
                hasValue |= ch != ',' && ch != '\r' && ch != '\n';
            }
            // Adds a last row that has no trailing newline. After a final newline both cell and
            // cells are empty, so no extra empty row is added.
            if (cell.Length > 0 || cells.Count > 0)
            {
                cells.Add(cell.ToString());
                table.rowList.Add(cells.ToArray());
            }
            // An empty CSV is not logged, unlike an empty xlsx sheet; the library simply has no
            // tables.
            if (hasValue)
            {
                lib.tableList.Add(table);
            }
            return lib;
        }
    }
}
