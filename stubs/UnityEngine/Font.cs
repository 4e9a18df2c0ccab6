// Stand-in for UnityEngine.Font and its text enums: a font with no glyphs; each character advances half the font size.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic,
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight,
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow,
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow,
    }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
    }

    public sealed class Font : Object
    {
        private static Font s_builtin;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        // The font Text uses unless told otherwise, also Resources.GetBuiltinResource(typeof(Font), "Arial.ttf").
        internal static Font Builtin
        {
            get
            {
                if (s_builtin == null)
                {
                    s_builtin = new Font("Arial");
                }
                return s_builtin;
            }
        }

        public int fontSize
        {
            get { return 14; }
        }

        public bool dynamic
        {
            get { return true; }
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            return GetCharacterInfo(ch, out info, 0, FontStyle.Normal);
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            return GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        }

        /// <summary>
        /// Always returns true here, with advance half the size (size 0 falls back to 14, giving 7;
        /// size 20 gives 10), whereas Unity returns false for a character not yet rendered into the
        /// font texture, which RequestCharactersInTexture never does here.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            info = new CharacterInfo { index = ch, size = s, style = style, advance = s / 2 };
            return true;
        }

        public void RequestCharactersInTexture(string characters)
        {
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }
    }
}
