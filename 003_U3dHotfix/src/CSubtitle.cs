/*
 * Parses SRT subtitle text into timed entries sorted by start time and returns the entry covering
 * a given playback time. Parse walks the lines once: AddItem closes the pending entry at each
 * blank line or time line, and ParseTime reads both ends of a time line. IUpdate then looks up the
 * text through GetText.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CSUtils;
using UnityEngine.UI;

/// <summary>
/// SRT 字幕：Parse 解析字幕文本，IUpdate 按视频时间把当前这条字幕写进 Text(没有字幕时为空)
/// SRT 每条是：序号行、"00:00:01,000 --> 00:00:04,000" 时间行、一行或多行文字，条与条之间空行
/// </summary>
public class CSubtitle
{
    private const string _tag = "CSubtitle";

    class Item
    {
        public double startTime;
        public double endTime;
        public string text;
    }

    readonly List<Item> itemList = new List<Item>();

    public static CSubtitle Parse(string srt)
    {
        var subtitle = new CSubtitle();
        if (string.IsNullOrEmpty(srt))
        {
            return subtitle;
        }
        // Stripping a BOM and folding \r\n and \r into \n makes files from any platform split the
        // same way.
        var lines = srt.TrimStart('\uFEFF').Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        Item item = null;
        var textLines = new List<string>();
        foreach (var rawLine in lines)
        {
            var line = rawLine.Trim();
            if (line.Length == 0)
            {
                subtitle.AddItem(item, textLines);
                item = null;
                continue;
            }
            int arrow = line.IndexOf("-->", StringComparison.Ordinal);
            if (arrow >= 0)
            {
                subtitle.AddItem(item, textLines);
                item = null;
                double start, end;
                if (ParseTime(line.Substring(0, arrow), out start) && ParseTime(line.Substring(arrow + 3), out end))
                {
                    item = new Item { startTime = start, endTime = end };
                }
                else
                {
                    CLog.E(_tag, "字幕时间行解析失败......" + line);
                }
                continue;
            }
            // Lines count as text only while an entry is open. The sequence number after a blank
            // line is therefore dropped, and so is the text under an unparsable time line.
            if (item != null)
            {
                textLines.Add(line);
            }
        }
        subtitle.AddItem(item, textLines);
        // GetText relies on this order to stop scanning early.
        subtitle.itemList.Sort((a, b) => a.startTime.CompareTo(b.startTime));
        return subtitle;
    }

    void AddItem(Item item, List<string> textLines)
    {
        if (item != null)
        {
            item.text = string.Join("\n", textLines);
            itemList.Add(item);
        }
        textLines.Clear();
    }

    /// <summary>
    /// "00:01:02,500"(毫秒前也可以是 '.')转成秒；时间行后面的位置参数不管
    /// </summary>
    static bool ParseTime(string str, out double seconds)
    {
        seconds = 0;
        // Example: " 00:01:02,500 X1:10" keeps the first token and becomes "00:01:02.500", giving
        // 0*3600 + 1*60 + 2.5 = 62.5.
        var parts = str.Trim().Split(' ')[0].Replace(',', '.').Split(':');
        if (parts.Length != 3)
        {
            return false;
        }
        int h, m;
        double s;
        if (!int.TryParse(parts[0], out h) || !int.TryParse(parts[1], out m)
            || !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out s))
        {
            return false;
        }
        seconds = h * 3600 + m * 60 + s;
        return true;
    }

    /// <summary>
    /// 当前时间的字幕文字，没有则为 ""
    /// </summary>
    string GetText(double seconds)
    {
        foreach (var item in itemList)
        {
            if (seconds < item.startTime)
            {
                break;
            }
            // Entries cover [start, end). With [1, 4) and [5, 7), a time of 4 or 4.5 gives "" and
            // 5 gives the second entry's text.
            if (seconds < item.endTime)
            {
                return item.text;
            }
        }
        return "";
    }

    public void IUpdate(Text text, double seconds)
    {
        var str = GetText(seconds);
        // Assigns only on change, so repeated calls within one entry leave the Text alone.
        if (text.text != str)
        {
            text.text = str;
        }
    }
}
