/*
 * Turns JSON text into JSONNode trees and writes strings back as quoted JSON text. Parse skips a
 * leading BOM, then ParseValue looks at the first non-space character and hands off to
 * ParseObject, ParseArray, ParseString, ParseNumber or ReadWord. Objects and arrays call back into
 * ParseValue for their nested values. Every helper shares one cursor passed by ref, so each one
 * consumes its own token and leaves pos just past it. A syntax error is thrown as ParseException
 * carrying the cursor, is caught only in Parse, is logged with the text around it, and becomes a
 * null result.
 */
using System;
using System.Globalization;
using System.Text;
using CSUtils;

namespace CSimpleJSON
{
    /// <summary>
    /// json 文本 ↔ 节点：递归下降解析，字符串转义输出
    /// </summary>
    internal static class JSONParser
    {
        const string _tag = "JSONParser";

        /// <summary>
        /// Kept private to the parser so that Parse catches only syntax errors; the position is
        /// appended to the message text.
        /// </summary>
        class ParseException : Exception
        {
            public ParseException(string msg, int pos)
                : base(msg + "...位置=" + pos)
            {
            }
        }

        /// <summary>
        /// 顶层可以是任意 json 值；空文本返回 null；格式错误写日志并返回 null
        /// </summary>
        public static JSONNode Parse(string text)
        {
            // Null and "" both give null without a log entry, which is the same result a syntax
            // error gives.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            int pos = 0;
            try
            {
                // 文件开头可能带 BOM
                if (text[0] == '\uFEFF')
                {
                    pos = 1;
                }
                var node = ParseValue(text, ref pos);
                // Only whitespace may follow the top-level value: for "1 2" the number stops at
                // pos 1, the space is skipped, and the "2" at pos 2 raises the extra-characters
                // error.
                SkipSpace(text, ref pos);
                if (pos < text.Length)
                {
                    throw new ParseException("结尾有多余的字符", pos);
                }
                return node;
            }
            catch (ParseException ex)
            {
                // pos is the cursor the helpers advanced by ref, so the snippet shows the text
                // around where parsing stopped, not where the top-level value began.
                CLog.E(_tag, "json解析错误......" + ex.Message + "....." + Snippet(text, pos));
                return null;
            }
        }

        static string Snippet(string text, int pos)
        {
            // Takes up to 40 characters on each side of pos, clipped to the text: for pos 10 in a
            // 100-character text, start is 0 and end is 50, so characters 0 to 49 are shown.
            int start = Math.Max(0, pos - 40);
            int end = Math.Min(text.Length, pos + 40);
            return text.Substring(start, end - start);
        }

        static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
            {
                pos++;
            }
        }

        static JSONNode ParseValue(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length)
            {
                throw new ParseException("文本意外结束", pos);
            }
            char c = s[pos];
            switch (c)
            {
                case '{':
                    return ParseObject(s, ref pos);
                case '[':
                    return ParseArray(s, ref pos);
                case '"':
                    return new JSONValue(ParseString(s, ref pos));
                // The first letter only picks the literal; ReadWord then checks the whole word, so
                // "tru" or "trap" fails there rather than here.
                case 't':
                    ReadWord(s, ref pos, "true");
                    return new JSONValue(true);
                case 'f':
                    ReadWord(s, ref pos, "false");
                    return new JSONValue(false);
                case 'n':
                    ReadWord(s, ref pos, "null");
                    return JSONValue.Null;
            }
            // A number has to start with a minus sign or a digit, so "+1" and ".5" end up as
            // unrecognized characters.
            if (c == '-' || (c >= '0' && c <= '9'))
            {
                return ParseNumber(s, ref pos);
            }
            throw new ParseException("无法识别的字符 '" + c + "'", pos);
        }

        static JSONObject ParseObject(string s, ref int pos)
        {
            var obj = new JSONObject();
            pos++;
            SkipSpace(s, ref pos);
            if (pos < s.Length && s[pos] == '}')
            {
                pos++;
                return obj;
            }
            while (true)
            {
                SkipSpace(s, ref pos);
                // A trailing comma also lands here: in {"a":1,} the loop continues and finds '}'
                // where a key's opening quote should be.
                if (pos >= s.Length || s[pos] != '"')
                {
                    throw new ParseException("对象的键要用双引号", pos);
                }
                string key = ParseString(s, ref pos);
                SkipSpace(s, ref pos);
                Expect(s, ref pos, ':');
                obj[key] = ParseValue(s, ref pos);
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ',')
                {
                    pos++;
                    continue;
                }
                // Anything other than a comma or '}' after a value is an error, e.g. the missing
                // comma in {"a":1 "b":2}.
                Expect(s, ref pos, '}');
                return obj;
            }
        }

        static JSONArray ParseArray(string s, ref int pos)
        {
            var arr = new JSONArray();
            pos++;
            SkipSpace(s, ref pos);
            if (pos < s.Length && s[pos] == ']')
            {
                pos++;
                return arr;
            }
            while (true)
            {
                // A trailing comma such as [1,] comes back here, and ParseValue throws on the ']',
                // so empty slots are never accepted.
                arr.Add(ParseValue(s, ref pos));
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ',')
                {
                    pos++;
                    continue;
                }
                Expect(s, ref pos, ']');
                return arr;
            }
        }

        static void Expect(string s, ref int pos, char c)
        {
            if (pos >= s.Length || s[pos] != c)
            {
                throw new ParseException("这里应是 '" + c + "'", pos);
            }
            pos++;
        }

        static void ReadWord(string s, ref int pos, string word)
        {
            // Nothing checks what follows the word, so "nullx" accepts null here and leaves the x
            // for the caller's next check to reject.
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0)
            {
                throw new ParseException("无法识别的值，应是 " + word, pos);
            }
            pos += word.Length;
        }

        static JSONNode ParseNumber(string s, ref int pos)
        {
            // Collects the longest run of characters that can appear in a number and lets
            // double.TryParse judge it. "1e5" passes, while "1-2" is gathered whole and rejected
            // at the position of its first character.
            int start = pos;
            while (pos < s.Length)
            {
                char c = s[pos];
                if ((c >= '0' && c <= '9') || c == '-' || c == '+' || c == '.' || c == 'e' || c == 'E')
                {
                    pos++;
                    continue;
                }
                break;
            }
            string text = s.Substring(start, pos - start);
            double d;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                throw new ParseException("数字格式错误 " + text, start);
            }
            // The source text is stored next to the double so the node writes back exactly what
            // was read, e.g. "1.50" stays "1.50" instead of becoming 1.5.
            return JSONValue.CreateNumber(d, text);
        }

        /// <summary>
        /// pos 指向开头的引号，返回后指向结尾引号之后
        /// </summary>
        static string ParseString(string s, ref int pos)
        {
            // start remembers the opening quote for the unterminated-string error. runStart marks
            // where the current stretch of plain characters begins, so that stretch can be copied
            // in one piece.
            int start = pos;
            pos++;
            // The builder is created only at the first backslash; a string with no escapes comes
            // back as a single Substring of the input.
            StringBuilder sb = null;
            int runStart = pos;
            while (pos < s.Length)
            {
                char c = s[pos];
                if (c == '"')
                {
                    string str;
                    if (sb == null)
                    {
                        str = s.Substring(runStart, pos - runStart);
                    }
                    else
                    {
                        sb.Append(s, runStart, pos - runStart);
                        str = sb.ToString();
                    }
                    pos++;
                    return str;
                }
                if (c != '\\')
                {
                    pos++;
                    continue;
                }
                if (sb == null)
                {
                    sb = new StringBuilder();
                }
                // Flushes the plain stretch before the backslash so the decoded character is
                // appended in the right order.
                sb.Append(s, runStart, pos - runStart);
                pos++;
                // A backslash as the last character leaves the loop, and it is reported as a
                // string with no closing quote.
                if (pos >= s.Length)
                {
                    break;
                }
                char e = s[pos];
                switch (e)
                {
                    case '"':
                    case '\\':
                    case '/':
                        sb.Append(e);
                        break;
                    case 'b':
                        sb.Append('\b');
                        break;
                    case 'f':
                        sb.Append('\f');
                        break;
                    case 'n':
                        sb.Append('\n');
                        break;
                    case 'r':
                        sb.Append('\r');
                        break;
                    case 't':
                        sb.Append('\t');
                        break;
                    case 'u':
                        int code;
                        if (pos + 4 >= s.Length || !int.TryParse(s.Substring(pos + 1, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
                        {
                            throw new ParseException("\\u 后应是4位十六进制数", pos);
                        }
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default:
                        throw new ParseException("无法识别的转义 \\" + e, pos);
                }
                // Steps past the escape's last character and starts a new plain stretch right
                // after it.
                pos++;
                runStart = pos;
            }
            throw new ParseException("字符串没有结束的引号", start);
        }

        /// <summary>
        /// 带引号输出字符串：转义引号、反斜杠和控制字符，其余字符(含中文)原样输出
        /// </summary>
        public static void WriteString(StringBuilder sb, string s)
        {
            // What this writes, ParseString reads back as the same string; '/' and non-ASCII
            // characters are written without escaping.
            sb.Append('"');
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case '"':
                        sb.Append("\\\"");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\t':
                        sb.Append("\\t");
                        break;
                    case '\b':
                        sb.Append("\\b");
                        break;
                    case '\f':
                        sb.Append("\\f");
                        break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
