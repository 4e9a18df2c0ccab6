/*
 * Turns a chord symbol such as "Am7/G" into a Chinese phrase for speech that always ends in "和弦".
 * calChordSpeakName passes the remaining text by ref to calType again and again. Each call strips
 * one recognised token off the front and returns its spoken words and a type code. The caller
 * treats only code 0, a root letter, specially: it gets a trailing space, may be moved to the
 * front, and takes any sharp or flat that follows it. The small helpers test for a leading letter
 * or digit, count leading digits and map "1" to "13" to Chinese numerals. Nothing is kept between
 * calls; all state lives in the string being consumed and the builder.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace AITTS
{
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state and need no instance.
    /// </summary>
    public class ChordNameUtils
    {

        /// <summary>
        /// 计算和弦名对应的语音名称
        /// </summary>
        /// <param name="chordName"></param>
        public static string calChordSpeakName(string chordName)
        {
            // Collects the spoken words in reading order; only a root letter can ever be placed
            // anywhere but the end.
            StringBuilder chordSpeakName = null;
            chordSpeakName = new StringBuilder();

            // Counts passes through the loop for the cap below, not tokens read.
            int step = 0;

            // The loop ends on its own only if each pass lets calType shorten chordName. An empty
            // name skips the loop and yields just "和弦", and a null name throws at the Length
            // check.
            while (chordName.Length > 0)
            {
                string outStr;

                // calType removes one token from the front of chordName through the ref parameter
                // and returns its words in outStr, which can be null or empty; only code 0 changes
                // what happens in this loop.
                int type = calType(ref chordName, out outStr);

                if (type == 0)
                {
                    // The space keeps the letter apart from the words that follow it, as in "C
                    // 小三". When calType returns 0 with a null outStr, this makes it a lone space.
                    outStr = outStr + " ";
                }
                // A letter goes to the front only while the text so far does not begin with a
                // letter. Traced with "7/C": "属七" and "转位到" are appended first, then "C " finds no
                // leading letter and is inserted, giving "C 属七转位到和弦". Once a root leads, later
                // letters such as the bass after "/" are appended: "C/E" gives "C 转位到E 和弦".
                if (type == 0 && !isStartsWithPitchName(chordSpeakName.ToString()))
                {
                    chordSpeakName.Insert(0, outStr);
                }
                else
                {
                    chordSpeakName.Append(outStr);
                }

                // A sharp right after a letter belongs to that note, so "F#7" reads "F 升属七".
                if (type == 0 && chordName.StartsWith("#"))
                {
                    // Two sharps read as one "重升" and both characters go. A third "#" is left for
                    // calType, which reads it as "升" on the next pass.
                    int sharpCount = chordName.StartsWith("##") ? 2 : 1;
                    chordSpeakName.Append(sharpCount == 2 ? "重升" : "升");
                    chordName = chordName.Remove(0, sharpCount);
                }
                // So does a flat: "Bb7" reads "B 降属七", not a flattened seventh.
                else if (type == 0 && chordName.StartsWith("b"))
                {
                    // Only a lowercase b gets here, because calType has already taken an uppercase
                    // B as a letter. "bb" likewise reads as one "重降".
                    int flatCount = chordName.StartsWith("bb") ? 2 : 1;
                    chordSpeakName.Append(flatCount == 2 ? "重降" : "降");
                    chordName = chordName.Remove(0, flatCount);
                }

                step++;

                // Some branches of calType return without shortening chordName, for example a lone
                // "M" with nothing after it. In those cases this cap is what ends the
                // loop. After 21 passes whatever is left of the name is dropped unread.
                if (step > 20)
                {
                    break;
                }
            }

            // The suffix is added even when the loop stopped early at the cap.
            chordSpeakName.Append("和弦");

            Debug.Log("calChordSpeakName: " + chordSpeakName);

            // Traced with "Am7/G": "A " from the letter, "小七" from m7, "转位到" from the slash and "G
            // " appended after it, so the result is "A 小七转位到G 和弦".
            return chordSpeakName.ToString();
        }

        /// <summary>
        /// 计算和弦名类型
        /// </summary>
        /// <param name="chordName"></param>
        /// <returns></returns>
        private static int calType(ref string chordName, out string outStr)
        {
            // Some branches match a prefix but find none of the digits they expect, for example
            // "M" alone or "7+" at the end. They then set neither value, so the caller gets 0 with
            // a null outStr and chordName is left as it was.
            int infoType = 0;
            outStr = null; ;

            // The order of the tests matters. Letters are checked before "b", so only a lowercase
            // b reads as a flat. "(#", "(b" and "(no" are checked before the general "(" case, so
            // only other brackets reach that case.
            if (isStartsWithPitchName(chordName))
            {
                // Only the letter itself is taken. When this is called from calChordSpeakName, a
                // sharp or flat right after it is consumed there in the same pass.
                outStr = chordName.Substring(0, 1);
                chordName = chordName.Remove(0, 1);

                infoType = 0;
            }
            else if (chordName.StartsWith("#") || chordName.StartsWith("(#"))
            {
                string sub2str = null;
                string sub3str = null;

                infoType = 1;

                if (chordName.StartsWith("("))
                {
                    // The position of the closing bracket sets the digit count: index 3 means one
                    // digit as in "(#5)", and index 4 means two as in "(#11)".
                    int index = chordName.IndexOf(')');

                    if (index == 3)
                    {
                        sub2str = chordName.Substring(2, 1);
                        outStr = "升" + toChinaNumber(sub2str) + "音";
                    }
                    else if (index == 4)
                    {
                        sub2str = chordName.Substring(2, 2);
                        outStr = "升" + toChinaNumber(sub2str) + "音";
                    }
                    else
                    {
                        // Any other position yields no words. With no ')' at all, IndexOf gives
                        // -1, the Remove below takes nothing, and the loop stops only at its pass
                        // cap.
                        outStr = "";
                        Debug.LogError("ERROR!!! type: " + infoType);
                    }

                    // Everything up to and including the ')' is removed as one token, whichever
                    // digit count was read.
                    chordName = chordName.Remove(0, index + 1);
                }
                else
                {
                    if (chordName.Length > 1)
                    {
                        string sub1 = chordName.Substring(1);

                        // Counts the digits right after the "#": "#5" gives 1 and "升五音", and "#11"
                        // gives 2 and "升十一音".
                        int count = calNumberCount(sub1);

                        if (count == 1)
                        {
                            sub2str = chordName.Substring(1, 1);
                            outStr = "升" + toChinaNumber(sub2str) + "音";
                            chordName = chordName.Remove(0, 2);
                        }
                        else if (count == 2)
                        {
                            sub3str = chordName.Substring(1, 2);
                            outStr = "升" + toChinaNumber(sub3str) + "音";
                            chordName = chordName.Remove(0, 3);
                        }
                        else
                        {
                            // Reached with no digits or with three or more. "##" reads "重升" and
                            // takes two characters. Anything else reads "升" and takes only the
                            // "#", leaving the rest, digits included, for later passes.
                            string sub = chordName.Substring(1, 1);

                            if (sub.Equals("#"))
                            {
                                outStr = "重升";
                                chordName = chordName.Remove(0, 2);
                            }
                            else
                            {
                                outStr = "升";
                                chordName = chordName.Remove(0, 1);
                            }
                        }
                    }
                    else
                    {
                        // A "#" at the very end of the name reads "升".
                        outStr = "升";
                        chordName = chordName.Remove(0, 1);
                    }
                }

            }
            else if (chordName.StartsWith("b") || chordName.StartsWith("(b"))
            {
                string sub2str = null;
                string sub3str = null;

                infoType = 2;
                // Mirrors the sharp branch with "降" in place of "升": "(b9)" gives "降九音", "b13"
                // gives "降十三音" and "bb" gives "重降".
                if (chordName.StartsWith("("))
                {
                    int index = chordName.IndexOf(')');

                    if (index == 3)
                    {
                        sub2str = chordName.Substring(2, 1);
                        outStr = "降" + toChinaNumber(sub2str) + "音";
                    }
                    else if (index == 4)
                    {
                        sub2str = chordName.Substring(2, 2);
                        outStr = "降" + toChinaNumber(sub2str) + "音";
                    }
                    else
                    {
                        outStr = "";
                        Debug.LogError("ERROR!!! type: " + infoType);
                    }

                    // As with sharps, a missing ')' makes index -1, so nothing is removed here.
                    chordName = chordName.Remove(0, index + 1);
                }
                else
                {
                    if (chordName.Length > 1)
                    {
                        string sub1 = chordName.Substring(1);

                        int count = calNumberCount(sub1);

                        if (count == 1)
                        {
                            sub2str = chordName.Substring(1, 1);
                            outStr = "降" + toChinaNumber(sub2str) + "音";
                            chordName = chordName.Remove(0, 2);
                        }
                        else if (count == 2)
                        {
                            sub3str = chordName.Substring(1, 2);
                            outStr = "降" + toChinaNumber(sub3str) + "音";
                            chordName = chordName.Remove(0, 3);
                        }
                        else
                        {
                            string sub = chordName.Substring(1, 1);

                            if (sub.Equals("b"))
                            {
                                outStr = "重降";
                                chordName = chordName.Remove(0, 2);
                            }
                            else
                            {
                                outStr = "降";
                                chordName = chordName.Remove(0, 1);
                            }
                        }
                    }
                    else
                    {
                        outStr = "降";
                        chordName = chordName.Remove(0, 1);
                    }
                }

            }
            else if (chordName.StartsWith("m"))
            {
                // A lowercase m reads as minor, and the digits after it choose the form. "m"
                // alone, or before a non-digit, gives "小三"; "m7" gives "小七"; "m11" gives "小十一".
                // With three or more digits no case matches, so nothing is set or removed.
                if (chordName.Length > 1)
                {
                    string sub1 = chordName.Substring(1);

                    int count = calNumberCount(sub1);

                    if (count == 1)
                    {
                        string sub2 = chordName.Substring(1, 1);

                        bool flag = false;
                        // An "M" right after the digit makes it minor-major, but only when no
                        // digit follows that M. "m7M" gives "小大七" and takes three characters. In
                        // "m7M9" the M is left, so the result is "小七" and the next pass reads "M9"
                        // as "大九".
                        if (chordName.Length > 2)
                        {
                            string sub3 = chordName.Substring(2, 1);
                            if (sub3.Equals("M"))
                            {
                                if (chordName.Length > 3)
                                {
                                    string sub4 = chordName.Substring(3, 1);
                                    if (!isNumber(sub4))
                                    {
                                        flag = true;

                                        outStr = "小大" + toChinaNumber(sub2);
                                        chordName = chordName.Remove(0, 3);
                                        infoType = 3;
                                    }
                                }
                                else
                                {
                                    flag = true;

                                    outStr = "小大" + toChinaNumber(sub2);
                                    chordName = chordName.Remove(0, 3);
                                    infoType = 3;
                                }

                            }
                        }

                        if (!flag)
                        {
                            infoType = 3;
                            outStr = "小" + toChinaNumber(sub2);
                            chordName = chordName.Remove(0, 2);
                        }
                    }
                    else if (count == 2)
                    {
                        string sub2 = chordName.Substring(1, 2);

                        bool flag = false;
                        // The same test as for one digit, shifted by one place: "m11M" gives
                        // "小大十一" and "m11" gives "小十一".
                        if (chordName.Length > 3)
                        {
                            string sub3 = chordName.Substring(3, 1);
                            if (sub3.Equals("M"))
                            {
                                if (chordName.Length > 4)
                                {
                                    string sub4 = chordName.Substring(4, 1);
                                    if (!isNumber(sub4))
                                    {
                                        flag = true;

                                        outStr = "小大" + toChinaNumber(sub2);
                                        chordName = chordName.Remove(0, 4);
                                        infoType = 3;
                                    }
                                }
                                else
                                {
                                    flag = true;

                                    outStr = "小大" + toChinaNumber(sub2);
                                    chordName = chordName.Remove(0, 4);
                                    infoType = 3;
                                }
                            }
                        }


                        if (!flag)
                        {
                            outStr = "小" + toChinaNumber(sub2);
                            chordName = chordName.Remove(0, 3);
                            infoType = 3;
                        }

                    }
                    else if (count == 0)
                    {
                        // A minor sign followed by a non-digit, such as "m/G", reads as a minor
                        // triad and removes only the "m".
                        outStr = "小三";
                        chordName = chordName.Remove(0, 1);
                        infoType = 3;
                    }
                }
                else
                {
                    outStr = "小三";
                    chordName = chordName.Remove(0, 1);
                    infoType = 3;
                }

            }
            else if (chordName.StartsWith("M"))
            {
                // An uppercase M reads as major only with one or two digits after it: "M7" gives
                // "大七" and "M13" gives "大十三". Otherwise this branch sets nothing.
                if (chordName.Length > 1)
                {
                    string sub1 = chordName.Substring(1);
                    int count = calNumberCount(sub1);

                    if (count == 1)
                    {
                        infoType = 11;

                        string sub2 = chordName.Substring(1, 1);
                        outStr = "大" + toChinaNumber(sub2);
                        chordName = chordName.Remove(0, 2);
                    }
                    else if (count == 2)
                    {
                        infoType = 11;

                        string sub2 = chordName.Substring(1, 2);
                        outStr = "大" + toChinaNumber(sub2);
                        chordName = chordName.Remove(0, 3);
                    }
                }
            }
            else if (isStartWithNumber(chordName))
            {
                string sub2 = null;
                string sub3 = null;

                bool flag = false;
                // A "7M" is read as major on the number after it only when the whole remainder
                // passes isNumber. "7M9" gives "大九" and removes everything. "7M9/G" fails that
                // test, falls through, and reads "大七" then "属九".
                if (chordName.StartsWith("7M"))
                {
                    if (chordName.Length >= 3)
                    {
                        string sub4 = chordName.Substring(2);
                        if (isNumber(sub4))
                        {
                            flag = true;
                            outStr = "大" + toChinaNumber(sub4);
                            infoType = 13;
                            chordName = chordName.Remove(0, 2 + sub4.Length);
                        }
                    }
                }

                if (!flag)
                {
                    // Counts the leading digits. A run of three or more digits matches no case, so
                    // nothing is set or removed.
                    int count = calNumberCount(chordName);
                    if (count == 1)
                    {
                        sub2 = chordName.Substring(0, 1);
                        // "5" reads as "强力五" whatever follows it, and only the digit is removed.
                        if (sub2.Equals("5"))
                        {
                            outStr = "强力" + toChinaNumber(sub2);
                            chordName = chordName.Remove(0, 1);

                            infoType = 12;
                        }
                        else
                        {
                            if (chordName.Length > 1)
                            {
                                string sub1 = chordName.Substring(1, 1);
                                // The character after a single digit chooses the form. "M" gives
                                // major, so "7M" reads "大七". "+" or "-" need one or two more
                                // digits: "7+5" reads "属七升五" and "7-9" reads "属七减九". Anything else
                                // falls to the plain reading.
                                if (sub1.Equals("M"))
                                {
                                    infoType = 4;

                                    outStr = "大" + toChinaNumber(sub2);
                                    chordName = chordName.Remove(0, 2);
                                }
                                else if (sub1.Equals("+"))
                                {
                                    // With no digit after the sign, or with three or more, nothing
                                    // is set and nothing is removed.
                                    if (chordName.Length > 2)
                                    {
                                        string sub = chordName.Substring(2);

                                        int count2 = calNumberCount(sub);

                                        if (count2 == 1)
                                        {
                                            string sub4 = chordName.Substring(2, 1);
                                            outStr = "属" + toChinaNumber(sub2) + "升" + toChinaNumber(sub4);
                                            chordName = chordName.Remove(0, 3);
                                            infoType = 5;
                                        }
                                        else if (count2 == 2)
                                        {
                                            string sub3_2 = chordName.Substring(2, 2);
                                            outStr = "属" + toChinaNumber(sub2) + "升" + toChinaNumber(sub3_2);
                                            chordName = chordName.Remove(0, 4);
                                            infoType = 5;
                                        }
                                    }
                                }
                                else if (sub1.Equals("-"))
                                {
                                    if (chordName.Length > 2)
                                    {
                                        string sub = chordName.Substring(2);

                                        int count2 = calNumberCount(sub);

                                        if (count2 == 1)
                                        {
                                            string sub4 = chordName.Substring(2, 1);
                                            outStr = "属" + toChinaNumber(sub2) + "减" + toChinaNumber(sub4);
                                            chordName = chordName.Remove(0, 3);
                                            infoType = 5;
                                        }
                                        else if (count2 == 2)
                                        {
                                            string sub3_2 = chordName.Substring(2, 2);
                                            outStr = "属" + toChinaNumber(sub2) + "减" + toChinaNumber(sub3_2);
                                            chordName = chordName.Remove(0, 4);
                                            infoType = 5;
                                        }
                                    }
                                }
                                else
                                {
                                    // "6" alone reads "大六", and any other single digit reads as 属,
                                    // so "9" gives "属九". Only the digit is removed, and the next
                                    // character is left for the next pass.
                                    if (sub2.Equals("6"))
                                    {
                                        outStr = "大" + toChinaNumber(sub2);
                                        chordName = chordName.Remove(0, 1);
                                        infoType = 4;
                                    }
                                    else
                                    {
                                        outStr = "属" + toChinaNumber(sub2);
                                        chordName = chordName.Remove(0, 1);
                                        infoType = 5;
                                    }
                                }
                            }
                            else
                            {
                                // The same rule applies when the digit is the last character of
                                // the name.
                                if (sub2.Equals("6"))
                                {
                                    outStr = "大" + toChinaNumber(sub2);
                                    chordName = chordName.Remove(0, 1);
                                    infoType = 4;
                                }
                                else
                                {
                                    outStr = "属" + toChinaNumber(sub2);
                                    chordName = chordName.Remove(0, 1);
                                    infoType = 5;
                                }
                            }
                        }
                   
                    }
                    else if (count == 2)
                    {
                        sub2 = chordName.Substring(0, 1);
                        // Two digits are read as one number: "11" gives "属十一", "11M" gives "大十一"
                        // and "13+5" gives "属十三升五". toChinaNumber knows only up to 13, so "69"
                        // reads just "属".
                        sub3 = chordName.Substring(0, 2);

                        if (chordName.Length > 2)
                        {
                            string sub1 = chordName.Substring(2, 1);
                            if (sub1.Equals("M"))
                            {
                                outStr = "大" + toChinaNumber(sub3);
                                chordName = chordName.Remove(0, 3);
                                infoType = 4;
                            }
                            else if (sub1.Equals("+"))
                            {
                                if (chordName.Length > 3)
                                {
                                    string sub = chordName.Substring(3);

                                    int count2 = calNumberCount(sub);

                                    if (count2 == 1)
                                    {
                                        string sub4 = chordName.Substring(3, 1);
                                        outStr = "属" + toChinaNumber(sub3) + "升" + toChinaNumber(sub4);
                                        chordName = chordName.Remove(0, 4);
                                        infoType = 5;
                                    }
                                    else if (count2 == 2)
                                    {
                                        string sub3_2 = chordName.Substring(3, 2);
                                        outStr = "属" + toChinaNumber(sub3) + "升" + toChinaNumber(sub3_2);
                                        chordName = chordName.Remove(0, 5);
                                        infoType = 5;
                                    }
                                }
                            }
                            else if (sub1.Equals("-"))
                            {
                                if (chordName.Length > 3)
                                {
                                    string sub = chordName.Substring(3);

                                    int count2 = calNumberCount(sub);

                                    if (count2 == 1)
                                    {
                                        string sub4 = chordName.Substring(3, 1);
                                        outStr = "属" + toChinaNumber(sub3) + "减" + toChinaNumber(sub4);
                                        chordName = chordName.Remove(0, 4);
                                        infoType = 5;
                                    }
                                    else if (count2 == 2)
                                    {
                                        string sub3_2 = chordName.Substring(3, 2);
                                        outStr = "属" + toChinaNumber(sub3) + "减" + toChinaNumber(sub3_2);
                                        chordName = chordName.Remove(0, 5);
                                        infoType = 5;
                                    }
                                }
                            }
                            else
                            {
                                outStr = "属" + toChinaNumber(sub3);
                                chordName = chordName.Remove(0, 2);
                                infoType = 5;
                            }
                        }
                        else
                        {
                            outStr = "属" + toChinaNumber(sub3);
                            chordName = chordName.Remove(0, 2);
                            infoType = 5;
                        }
                        
                    }
                }
            }
            else if (chordName.StartsWith("add"))
            {
                string sub4 = null;
                string sub3_2 = null;
                // "add" reads "加", then takes two digits if both form a number, else one digit,
                // else none. "add11" gives "加十一", "add9" gives "加九" and a bare "add" gives "加".
                infoType = 6;
                if (chordName.Length > 4)
                {
                    sub4 = chordName.Substring(3, 1);
                    sub3_2 = chordName.Substring(3, 2);

                    // The pair is tested as a whole, so in "add9/" the pair "9/" fails and only
                    // the single "9" is read.
                    if (isNumber(sub3_2))
                    {
                        outStr = "加" + toChinaNumber(sub3_2);
                        chordName = chordName.Remove(0, 5);
                    }
                    else
                    {
                        if (isNumber(sub4))
                        {
                            outStr = "加" + toChinaNumber(sub4);
                            chordName = chordName.Remove(0, 4);
                        }
                        else
                        {
                            outStr = "加";
                            chordName = chordName.Remove(0, 3);
                        }
                    }
                }
                else if (chordName.Length > 3)
                {
                    sub4 = chordName.Substring(3, 1);
                    if (isNumber(sub4))
                    {
                        outStr = "加" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 4);
                    }
                    else
                    {
                        outStr = "加";
                        chordName = chordName.Remove(0, 3);
                    }
                }
                else
                {
                    outStr = "加";
                    chordName = chordName.Remove(0, 3);
                }

            }
            else if (chordName.StartsWith("no") || chordName.StartsWith("(no"))
            {
                string sub = null;
                infoType = 7;
                if (chordName.StartsWith("("))
                {
                    // Here the ')' sits one place later than in "(#". Index 4 is one digit, as in
                    // "(no3)" giving "没有三音", and index 5 is two digits.
                    int index = chordName.IndexOf(')');

                    if (index == 4)
                    {
                        sub = chordName.Substring(3, 1);
                        outStr = "没有" + toChinaNumber(sub) + "音";
                    }
                    else if (index == 5)
                    {
                        sub = chordName.Substring(3, 2);
                        outStr = "没有" + toChinaNumber(sub) + "音";
                    }
                    else
                    {
                        outStr = "";
                        Debug.LogError("ERROR!!! type: " + infoType);
                    }

                    chordName = chordName.Remove(0, index + 1);
                }
                else
                {
                    // "no5" gives "没有五音" and "no11" gives "没有十一音". With no digit after "no", code
                    // 7 is returned with null words and nothing is removed.
                    if (chordName.Length > 2)
                    {
                        string sub1 = chordName.Substring(2);
                        int count = calNumberCount(sub1);

                        if (count == 2)
                        {
                            sub = chordName.Substring(2, 2);
                            outStr = "没有" + toChinaNumber(sub) + "音";
                            chordName = chordName.Remove(0, 4);
                        }
                        else if (count == 1)
                        {
                            sub = chordName.Substring(2, 1);
                            outStr = "没有" + toChinaNumber(sub) + "音";
                            chordName = chordName.Remove(0, 3);
                        }
                    }
                }
            }
            else if (chordName.StartsWith("sus"))
            {
                string sub4 = null;
                infoType = 8;
                if (chordName.Length > 3)
                {
                    string sub = chordName.Substring(3);
                    int count = calNumberCount(sub);

                    if (count == 2)
                    {
                        sub4 = chordName.Substring(3, 2);
                        outStr = "挂" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 5);
                    }
                    else if (count == 1)
                    {
                        sub4 = chordName.Substring(3, 1);
                        outStr = "挂" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 4);
                    }
                }
                // This check works because outStr starts as null and only the digit cases set it.
                // "sus4" gives "挂四", while "sus" or "sus/G" fall back to "挂" and remove only the
                // three letters.
                if (outStr == null)
                {
                    outStr = "挂";
                    chordName = chordName.Remove(0, 3);
                }
            }
            else if (chordName.StartsWith("dim"))
            {
                string sub4 = null;
                infoType = 9;
                // "dim7" gives "减七". A bare "dim" is caught by the else below. "dim" followed by a
                // non-digit passes the length test and is caught by the null check. Both read
                // "减三".
                if (chordName.Length > 3)
                {
                    string sub = chordName.Substring(3);
                    int count = calNumberCount(sub);

                    if (count == 2)
                    {
                        sub4 = chordName.Substring(3, 2);
                        outStr = "减" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 5);
                    }
                    else if (count == 1)
                    {
                        sub4 = chordName.Substring(3, 1);
                        outStr = "减" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 4);
                    }
                }
                else
                {
                    outStr = "减三";
                    chordName = chordName.Remove(0, 3);
                }
                if (outStr == null)
                {
                    outStr = "减三";
                    chordName = chordName.Remove(0, 3);
                }
            }
            else if (chordName.StartsWith("aug"))
            {
                string sub4 = null;
                // Follows the same pattern as "dim", with "增": "aug" gives "增三" and "aug9" gives
                // "增九".
                infoType = 10;
                if (chordName.Length > 3)
                {
                    string sub = chordName.Substring(3);
                    int count = calNumberCount(sub);

                    if (count == 2)
                    {
                        sub4 = chordName.Substring(3, 2);
                        outStr = "增" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 5);
                    }
                    else if (count == 1)
                    {
                        sub4 = chordName.Substring(3, 1);
                        outStr = "增" + toChinaNumber(sub4);
                        chordName = chordName.Remove(0, 4);
                    }
                }
                else
                {
                    outStr = "增三";
                    chordName = chordName.Remove(0, 3);
                }
                if (outStr == null)
                {
                    outStr = "增三";
                    chordName = chordName.Remove(0, 3);
                }
            }
            else if (chordName.StartsWith("/"))
            {
                // The bass letter after the slash is read on the next pass as code 0. The spoken
                // text then already starts with a letter, so calChordSpeakName appends that bass
                // letter instead of moving it to the front.
                outStr = "转位到";
                chordName = chordName.Remove(0, 1);

                infoType = 14;
            }
            else if (chordName.StartsWith("("))
            {
                // The text must contain a ')'. Without one, index is -1 and Substring gets a
                // negative length, which throws ArgumentOutOfRangeException.
                int index = chordName.IndexOf(")");

                string num = chordName.Substring(1, index - 1);

                // Bracketed digits such as "(9)" are removed without any words. Any other content
                // is put back without its brackets so later passes read it, so "(add9)" becomes
                // "add9" and then "加九".
                if (isNumber(num))
                {
                    outStr = "";
                    chordName = chordName.Remove(0, index + 1);

                    infoType = 15;
                }
                else
                {
                    outStr = "";
                    chordName = num + chordName.Remove(0, index + 1);

                    infoType = 15;
                }
            }
            else if (chordName.StartsWith("-"))
            {
                // A "-" right after a degree is handled in the number branch as 减. Here a
                // following number also reads as 减; a lone "-" is dropped without a word.
                int count = calNumberCount(chordName.Substring(1));
                outStr = count > 0 ? "减" + toChinaNumber(chordName.Substring(1, count)) : "";
                // All leading digits are taken, so "-5" gives "减五". A run past 13, such as "-135",
                // has no numeral and reads just "减".
                chordName = chordName.Remove(0, 1 + count);

                infoType = 15;
            }
            else
            {
                // Any other first character, such as "0", a space or a lowercase letter that opens
                // none of the prefixes above, is dropped alone with an error log. One unknown
                // character therefore never stops the rest from being read.
                outStr = "";

                string str = chordName.Substring(0, 1);

                chordName = chordName.Remove(0, 1);

                infoType = -1;
                Debug.LogError("和弦名解析错误! 未匹配到: " + str);
            }

            // calChordSpeakName compares this code only with 0; the other values just tell the
            // matched branches apart.
            return infoType;
        }

        /// <summary>
        /// 以音名开头
        /// </summary>
        /// <param name="chordName"></param>
        /// <returns></returns>
        private static bool isStartsWithPitchName(string chordName)
        {
            // True only for the uppercase letters A to G, which leaves a lowercase b free to mean
            // a flat. An empty string gives false, which is how calChordSpeakName sees that
            // nothing has been spoken yet.
            bool res = false;

            if (chordName.StartsWith("C") || chordName.StartsWith("D") || chordName.StartsWith("E") ||
                chordName.StartsWith("F") || chordName.StartsWith("G") || chordName.StartsWith("A") ||
                chordName.StartsWith("B"))
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// 是否以数字开头
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static bool isStartWithNumber(string str)
        {
            // Zero is left out, so a name starting with "0" is not read as a number and ends up in
            // the unmatched-character branch.
            bool res = false;

            if (str.StartsWith("1") || str.StartsWith("2") || str.StartsWith("3") || str.StartsWith("4") ||
                str.StartsWith("5") || str.StartsWith("6") || str.StartsWith("7") || str.StartsWith("8") ||
                str.StartsWith("9"))
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// 以数字开头，计算连续数字的个数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static int calNumberCount(string str)
        {
            // Counts from the start and stops at the first non-digit: "11M" gives 2, "M7" gives 0
            // and an empty string gives 0. Each character is tested alone with isNumber, so a sign
            // or a dot is never counted.
            int res = 0;

            char[] chars = str.ToCharArray();

            foreach (char ch in chars)
            {
                if (isNumber(ch.ToString()))
                {
                    res++;
                }
                else
                {
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Matches the whole string: an optional sign, optional digits with an optional dot, then
        /// at least one digit. "7", "11", "-3" and "1.5" pass; "", "1." and "7M" do not.
        /// </summary>
        private static bool isNumber(string value)
        {
            return Regex.IsMatch(value, @"^[-\+]?([0-9]+\.?)?[0-9]+$");
        }

        /// <summary>
        /// Maps "1" through "13" to Chinese numerals and returns null for anything else, including
        /// "0" and "07". Callers concatenate the result, and a null concatenates as nothing, so
        /// such numbers are left out of the speech.
        /// </summary>
        private static string toChinaNumber(string str)
        {
            string res = null;
            switch (str)
            {
                case "1":
                    res = "一";
                    break;
                case "2":
                    res = "二";
                    break;
                case "3":
                    res = "三";
                    break;
                case "4":
                    res = "四";
                    break;
                case "5":
                    res = "五";
                    break;
                case "6":
                    res = "六";
                    break;
                case "7":
                    res = "七";
                    break;
                case "8":
                    res = "八";
                    break;
                case "9":
                    res = "九";
                    break;
                case "10":
                    res = "十";
                    break;
                case "11":
                    res = "十一";
                    break;
                case "12":
                    res = "十二";
                    break;
                case "13":
                    res = "十三";
                    break;
            }

            return res;
        }
    }
}
