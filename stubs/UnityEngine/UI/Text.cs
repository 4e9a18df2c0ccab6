// Stand-in for UnityEngine.UI.Text: the string and its settings as data, with a plain size estimate for layout.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public Font font = Font.Builtin;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float lineSpacing = 1f;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
        public bool alignByGeometry;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        private string[] Lines()
        {
            string s = supportRichText ? Regex.Replace(m_Text, "<[^<>]*>", "") : m_Text;
            return s.Split('\n');
        }

        // Estimate: each character is half the font size wide.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in Lines())
                {
                    longest = Math.Max(longest, line.TrimEnd('\r').Length);
                }
                return longest * fontSize * 0.5f;
            }
        }

        // Estimate: each line is 1.2 times the font size high.
        public virtual float preferredHeight
        {
            get { return fontSize * Lines().Length * 1.2f; }
        }
    }
}
