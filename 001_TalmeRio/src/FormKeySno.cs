/*
 * Popup for typing a single code, which is returned through a String2Delegate. The constructor
 * builds both image buttons and the text box at once, following the same register, ImgBnRun,
 * ImgBnInit sequence. The form is never hidden. It is moved to x = 10000, off the visible area,
 * and ShowPanel moves it back to (829, 400). Button 1 sends ("sno", text) to the callback before
 * moving away, and button 0 only moves away.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormKeySno : Form
    {
        ImgBn[] bns;
        TextBox[] txs;
        public String2Delegate SnoEvent;
        public FormKeySno()
        {
            InitializeComponent();

            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            ResBox.Clear();
            bns = new ImgBn[2];
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(211, 1));
            bns[1] = new ImgBn("public_b15", new Size(160, 50), new Point(82, 150));

            for (int i = 0; i < 2; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                Controls.Add(bns[i]);
            }

            ResBox.ImgBnRun("3sno.zip");
            ResBox.ImgBnInit();

            txs = new TextBox[1];
            txs[0] = ToolUI.MakeTextBox(new Size(120, 1), new Point(80, 74), Color.FromArgb(0, 0, 0, 255),
                Color.FromArgb(226, 226, 226), 14f, 2, false, false, 2, 10, 0, 0);
            txs[0].CharacterCasing = CharacterCasing.Upper;
            txs[0].KeyPress += FormKeySno_KeyPress;
            Controls.Add(txs[0]);
        }
        /// <summary>
        /// Lets through letters, digits, '-', backspace and '.'. Unlike the seat form, '/' is
        /// rejected.
        /// </summary>
        private void FormKeySno_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') ||
                (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Moving the form off-screen leaves it shown, so a later Show in ShowPanel
                    // only has to move it back.
                    Location = new Point(10000, 0);
                    break;
                case 1:
                    SnoEvent?.Invoke("sno", txs[0].Text);
                    Location = new Point(10000, 0);
                    break;

            }
        }

        /// <summary>
        /// Replaces the callback and fills the box with sno, which is "" by default.
        /// </summary>
        public void ShowPanel(String2Delegate func,string sno="")
        {
            SnoEvent = func;
            txs[0].Text = sno;
            Location = new Point(829, 400);
            Show();
        }
    }
}
