using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 介面工具: builds the flat text boxes the screens place by hand (size, position, colours,
    /// font, flags), and gives the UI font.
    /// </summary>
    public static class ToolUI
    {
        /// <summary>
        /// Builds a borderless TextBox.
        /// <para>fontSize is in points; fontStyle 2 is bold, anything else regular.</para>
        /// <para>A single-line box keeps size.Width and takes its height from the font (callers pass
        /// a height of 1); a multi-line box takes the whole size.</para>
        /// <para>verCenter is the text alignment: 0 left, 1 right, 2 centre (other values: left).</para>
        /// <para>limit is MaxLength (0: no limit). tag is the tab order (TabIndex); read-only boxes
        /// are left out of the tab order.</para>
        /// <para>convWidth 1 is for codes and numbers: the IME is turned off and full-width
        /// characters typed or pasted (Ａ１－，全形空白) become half-width.</para>
        /// </summary>
        public static TextBox MakeTextBox(Size size, Point pos, Color fc, Color bc, float fontSize, int fontStyle, bool readOnly, bool multiLine, int verCenter, int limit, int tag = 0, int convWidth = 0)
        {
            TextBox tb = new TextBox();
            tb.BorderStyle = BorderStyle.None;
            tb.Font = ToolFont.GetFont(fontSize, fontStyle == 2 ? FontStyle.Bold : FontStyle.Regular);
            tb.Multiline = multiLine;
            tb.ReadOnly = readOnly;
            // Colours after ReadOnly: a read-only TextBox would otherwise paint the system colour.
            tb.ForeColor = fc;
            tb.BackColor = bc;
            if (multiLine)
            {
                tb.Size = size;
                tb.WordWrap = true;
            }
            else
            {
                tb.Width = size.Width;
            }
            tb.Location = pos;
            switch (verCenter)
            {
                case 1:
                    tb.TextAlign = HorizontalAlignment.Right;
                    break;
                case 2:
                    tb.TextAlign = HorizontalAlignment.Center;
                    break;
                default:
                    tb.TextAlign = HorizontalAlignment.Left;
                    break;
            }
            if (limit > 0)
            {
                tb.MaxLength = limit;
            }
            if (tag >= 0)
            {
                tb.TabIndex = tag;
            }
            tb.TabStop = !readOnly;
            if (convWidth == 1)
            {
                tb.ImeMode = ImeMode.Off;
                tb.TextChanged += TextBoxHalfWidth_TextChanged;
            }
            return tb;
        }

        /// <summary>
        /// Same as the int version; some screens pass the style number as a DockStyle value
        /// (DockStyle.Top is 1 = regular, DockStyle.Bottom is 2 = bold).
        /// </summary>
        public static TextBox MakeTextBox(Size size, Point pos, Color fc, Color bc, float fontSize, DockStyle fontStyle, bool readOnly, bool multiLine, int verCenter, int limit, int tag = 0, int convWidth = 0)
        {
            return MakeTextBox(size, pos, fc, bc, fontSize, (int)fontStyle, readOnly, multiLine, verCenter, limit, tag, convWidth);
        }

        /// <summary>
        /// Builds a TextBoxPro through its own MakeTextBoxPro (see TextBoxPro for the meaning of
        /// each value: fb 1 regular / 2 bold, falign 0 left / 1 right / 2 centre, ime 0 = IME off).
        /// Without tabidx and ime the box is first in tab order and accepts Chinese input.
        /// </summary>
        public static TextBoxPro MakeTextBoxPro(Size size, Point pos, Color fc, Color bc, float fontSize, int fb, bool ronly, bool isMuti, int falign, int maxlen, int tabidx = 0, int ime = 1)
        {
            return new TextBoxPro().MakeTextBoxPro(size, pos, fc, bc, fontSize, fb, ronly, isMuti, falign, maxlen, tabidx, ime);
        }

        /// <summary>
        /// Same as the int version, for screens that pass the style number as a DockStyle value
        /// (Top = 1 regular, Bottom = 2 bold).
        /// </summary>
        public static TextBoxPro MakeTextBoxPro(Size size, Point pos, Color fc, Color bc, float fontSize, DockStyle fb, bool ronly, bool isMuti, int falign, int maxlen, int tabidx = 0, int ime = 1)
        {
            return MakeTextBoxPro(size, pos, fc, bc, fontSize, (int)fb, ronly, isMuti, falign, maxlen, tabidx, ime);
        }

        /// <summary>
        /// UI font in points, bold or regular.
        /// </summary>
        public static Font GetFont(float size, bool bold)
        {
            return ToolFont.GetFont(size, bold ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// 全形轉半形: U+FF01..U+FF5E become U+0021..U+007E and the ideographic space a space.
        /// Other characters are kept.
        /// </summary>
        public static string ToHalfWidth(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s ?? "";
            }
            StringBuilder sb = null;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                char h = c;
                if (c >= '\uFF01' && c <= '\uFF5E')
                {
                    h = (char)(c - 0xFEE0);
                }
                else if (c == '\u3000')
                {
                    h = ' ';
                }
                if (h != c && sb == null)
                {
                    sb = new StringBuilder(s, 0, i, s.Length);
                }
                if (sb != null)
                {
                    sb.Append(h);
                }
            }
            return sb == null ? s : sb.ToString();
        }

        private static void TextBoxHalfWidth_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            string t = tb.Text;
            string h = ToHalfWidth(t);
            if (!ReferenceEquals(t, h) && t != h)
            {
                // Same length, so the caret stays where it was.
                int sel = tb.SelectionStart;
                tb.Text = h;
                tb.SelectionStart = Math.Min(sel, h.Length);
            }
        }
    }
}
