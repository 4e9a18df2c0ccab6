// Stand-in for UnityEngine.TextAsset: a text or binary file's content.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;
        private readonly string m_text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_text = text ?? "";
            m_bytes = Encoding.UTF8.GetBytes(m_text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes ?? new byte[0];
            m_text = Encoding.UTF8.GetString(m_bytes);
            if (m_text.Length > 0 && m_text[0] == '\uFEFF')
            {
                m_text = m_text.Substring(1);
            }
        }

        public string text
        {
            get { return m_text; }
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }
}
