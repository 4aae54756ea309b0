// Stand-in for Sunny.UI's UIMessageTip: a short-lived toast. Show returns at once; a small borderless
// top-most window shows the text over the active form (or the screen) and closes itself after the delay.
// If no window can be shown (no display), the call does nothing more than record the text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    public static class UIMessageTip
    {
        /// <summary>For tests and tries (not in the real library): the text of the last Show.</summary>
        public static string LastText { get; private set; }

        public static void Show(string text, int delay = 1000)
        {
            LastText = text;
            try
            {
                var tip = new TipForm(text ?? "");
                Form owner = Form.ActiveForm;
                Rectangle area = owner != null && owner.Visible ? owner.Bounds : Screen.PrimaryScreen.WorkingArea;
                tip.Location = new Point(area.Left + (area.Width - tip.Width) / 2, area.Top + (area.Height - tip.Height) / 2);
                var timer = new Timer { Interval = Math.Max(1, delay) };
                timer.Tick += (s, e) => { timer.Dispose(); tip.Close(); };
                tip.FormClosed += (s, e) => { timer.Dispose(); tip.Dispose(); };
                tip.Show();
                timer.Start();
            }
            catch (Exception) { /* a toast never fails the caller */ }
        }

        sealed class TipForm : Form
        {
            public TipForm(string text)
            {
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.Manual;
                ShowInTaskbar = false;
                TopMost = true;
                BackColor = Color.FromArgb(48, 48, 48);
                var label = new Label
                {
                    Text = text, AutoSize = true, ForeColor = Color.White,
                    Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 11f), Padding = new Padding(14, 10, 14, 10),
                };
                Controls.Add(label);
                ClientSize = label.PreferredSize;
            }

            protected override bool ShowWithoutActivation => true;
        }
    }
}
