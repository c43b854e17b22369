// Stand-in for UnityEngine.UI.Text: a string and font size; the preferred size is reckoned as if every
// ASCII character were half the font size wide and every other character (CJK) the full size.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string m_text = "";
        int m_fontSize = 14;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        internal int fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        // The preferred size is worked out when read, so there is nothing to prepare here.
        public void CalculateLayoutInputHorizontal()
        {
        }

        // The width of the longest line, unwrapped.
        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in m_text.Split('\n'))
                {
                    float w = 0f;
                    foreach (char c in line)
                    {
                        w += CharWidth(c);
                    }
                    widest = Mathf.Max(widest, w);
                }
                return widest;
            }
        }

        // One font size per line, the lines wrapped at the width of the rect (when it has one).
        public float preferredHeight
        {
            get
            {
                float wrap = rectTransform.sizeDelta.x;
                int lines = 0;
                foreach (string line in m_text.Split('\n'))
                {
                    lines++;
                    float w = 0f;
                    foreach (char c in line)
                    {
                        float cw = CharWidth(c);
                        if (wrap > 0f && w > 0f && w + cw > wrap)
                        {
                            lines++;
                            w = 0f;
                        }
                        w += cw;
                    }
                }
                return lines * m_fontSize;
            }
        }

        float CharWidth(char c)
        {
            return c < 128 ? m_fontSize * 0.5f : m_fontSize;
        }
    }
}
