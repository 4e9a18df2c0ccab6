/*
 * Measures and fits UGUI text. One helper shrinks a Text's font until its preferred width fits its
 * rect. The others add up the glyph advances of a string for a given font, size and style.
 */
using UnityEngine;
using UnityEngine.UI;

namespace U3dUtils
{
    /// <summary>
    /// 文字辅助(GetTextStringLength 也是 Text 的扩展方法)
    /// </summary>
    public static class CText
    {
        /// <summary>
        /// 文字放不下时缩小字号(最小 minFontSize)直到宽度放得下 Text 的框，返回最后的字号
        /// </summary>
        public static int GetTextAutoSize(Text text, int minFontSize)
        {
            float width = text.rectTransform.rect.width;
            // Mutates text.fontSize one step at a time, re-reading preferredWidth on each pass.
            // Once minFontSize is reached the loop stops, and the text may still overflow.
            while (text.fontSize > minFontSize && text.preferredWidth > width)
            {
                text.fontSize--;
            }
            return text.fontSize;
        }

        /// <summary>
        /// 字符串按这个 Text 的字体、字号、字形排成一行的宽度
        /// </summary>
        public static int GetTextStringLength(this Text text, string str)
        {
            return GetTextStringLength(text.font, text.fontSize, text.fontStyle, str);
        }

        /// <summary>
        /// 字符串按字体、字号、字形排成一行的宽度(各字符 advance 之和)
        /// </summary>
        public static int GetTextStringLength(Font font, int fontSize, FontStyle fontStyle, string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            // Glyphs must be requested into the font texture before GetCharacterInfo can report
            // them. Characters it still cannot find add nothing to the width.
            font.RequestCharactersInTexture(str, fontSize, fontStyle);
            int len = 0;
            foreach (char ch in str)
            {
                CharacterInfo info;
                if (font.GetCharacterInfo(ch, out info, fontSize, fontStyle))
                {
                    len += info.advance;
                }
            }
            return len;
        }
    }
}
