/*
 * Static UTF-8 text-file helpers that report failures through CLog instead of throwing.
 * ReadAllText returns null for a null, empty or missing path and for any read exception, so
 * callers must tell null (failure) apart from "" (an empty file). Both WriteAllText overloads end
 * in the same body, and the short one supplies UTF-8 without a byte-order mark. Writing creates
 * the parent folder first, and DeleteFile does nothing for a missing file.
 */
using System;
using System.IO;
using System.Text;

namespace CSUtils
{
    /// <summary>
    /// 文本文件读写(UTF8)：写的时候目录不在就建；读不到返回 null 并写日志
    /// </summary>
    public static class CFile
    {
        private const string _tag = "CFile";

        public static string ReadAllText(string path, string logTag = "")
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                CLog.E(_tag, logTag + "..ReadAllText...文件不存在......" + path);
                return null;
            }
            try
            {
                // File.ReadAllText honours a BOM and otherwise reads UTF-8; a file removed between
                // the Exists check and this call lands in the catch.
                return File.ReadAllText(path);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, logTag + "..ReadAllText...读取失败......" + path, ex);
                return null;
            }
        }

        public static void WriteAllText(string path, string text, string logTag = "")
        {
            WriteAllText(path, text, new UTF8Encoding(false), logTag);
        }

        public static void WriteAllText(string path, string text, Encoding encoding, string logTag = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                CLog.E(_tag, logTag + "..WriteAllText...路径为空");
                return;
            }
            try
            {
                var dir = Path.GetDirectoryName(path);
                // A bare name such as "a.txt" has an empty directory part and is written relative
                // to the current directory, so CreateDirectory is skipped.
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // A null text writes an empty file instead of failing.
                File.WriteAllText(path, text ?? "", encoding);
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, logTag + "..WriteAllText...写入失败......" + path, ex);
            }
        }

        /// <summary>
        /// 删除文件；不存在时什么也不做
        /// </summary>
        public static void DeleteFile(string path, string logTag = "")
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                CLog.Ex(_tag, logTag + "..DeleteFile...删除失败......" + path, ex);
            }
        }
    }
}
