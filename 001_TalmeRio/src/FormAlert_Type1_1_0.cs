/*
 * Shows a modal message-only or yes/no prompt on one lazily created, cached instance with two
 * loadable backgrounds. Show and ShowMsg differ only in which background they set before SetMsg
 * and a blocking ShowDialog. BnAlertAcc records the answer in a static field, which the static
 * caller returns after the dialog closes.
 */
using TalmeRio.Properties;
using Sunny.UI;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static ResBoxLoader;

namespace TalmeRio
{
    public partial class FormAlert : Form
    {
        private ImgBn[] bnsAlert;
        private TextBox[] txsAlert;
        private Image[] imgBacks = new Image[2];

        /// <summary>
        /// Written only by BnAlertAcc: Yes for tag "0", No for any other tag.
        /// </summary>
        private static DialogResult result = DialogResult.No;

        private static FormAlert form;

        public FormAlert()
        {


            InitializeComponent();

            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();


            // Order matters: SetBackImg(true) reads index 0 (hint_back1), SetBackImg(false) reads
            // index 1 (hint_back2).
            imgBacks = LoadImgs(new string[2] { "hint_back1", "hint_back2" }, "1.zip");

            bnsAlert = new ImgBn[3];
            // The shared ResBox list is cleared, these three buttons are registered by ref, then
            // ImgBnRun and ImgBnInit run in that order.
            ResBox.Clear();
            bnsAlert[0] = new ImgBn("hint_a1", new Size(130,40), new Point(60, 209));
            bnsAlert[1] = new ImgBn("hint_a2", new Size(130, 40), new Point(211, 209));
            bnsAlert[2] = new ImgBn("hint_a1", new Size(130, 40), new Point(135, 209));

            Controls.Add(bnsAlert[0]);
            Controls.Add(bnsAlert[1]);
            Controls.Add(bnsAlert[2]);
            bnsAlert[0].SetEvent(BnAlertAcc, "0");
            bnsAlert[1].SetEvent(BnAlertAcc, "1");
            // Button 2 shares tag "1" with button 1, so the lone button in message-only mode
            // answers No.
            bnsAlert[2].SetEvent(BnAlertAcc, "1");

            ResBox.ImgBnAdd(ref bnsAlert[0]);
            ResBox.ImgBnAdd(ref bnsAlert[1]);
            ResBox.ImgBnAdd(ref bnsAlert[2]);
            ResBox.ImgBnRun("1.zip");
            ResBox.ImgBnInit();


            txsAlert = new TextBox[1];
            txsAlert[0] = ToolUI.MakeTextBox(new Size(350, 146), new Point(25, 59), Color.FromArgb(0xFF, 105, 111, 111),
                Color.FromArgb(0xFF, 246, 246, 246), 20, 2, true, true, 2, 500);
            Controls.Add(txsAlert[0]);

            this.Size = new Size(400, 260);

            

            // KeyPreview routes Enter and Escape to the form before the focused text box sees
            // them.
            KeyPreview = true;
            KeyDown += FormAlert_KeyDown;
        }

        private void FormAlert_KeyDown(object sender, KeyEventArgs e)
        {



            if (e.KeyCode == Keys.Enter)
            {
                BnAlertAcc("0", "enter");
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // "01" is not "0", so Escape falls to the No branch.
                BnAlertAcc("01", "esc");
            }
        }

        private void BnAlertAcc(string t, string arp)
        {
            if (t == "0")
            {

                result = DialogResult.Yes;
                this.Close();
            }
            else
            {
                result = DialogResult.No;
                this.Close();
            }
        }

        private void SetMsg(string msg, bool justMsg = true)
        {
            // True shows only the centered button; false shows the Yes and No pair instead.
            if (justMsg)
            {
                bnsAlert[0].Visible = false;
                bnsAlert[1].Visible = false;
                bnsAlert[2].Visible = true;
            }
            else
            {
                bnsAlert[0].Visible = true;
                bnsAlert[1].Visible = true;
                bnsAlert[2].Visible = false;
            }
            txsAlert[0].Text = msg;
            txsAlert[0].ReadOnly = true;
            txsAlert[0].SelectionStart = 0;
            txsAlert[0].SelectionLength = 0;
            txsAlert[0].ScrollBars = ScrollBars.None;

            // Counts line breaks, not wrapped lines; text with six or more lines gets a vertical
            // scrollbar.
            int c = txsAlert[0].Lines.Length;
            if(c >5)
                txsAlert[0].ScrollBars = ScrollBars.Vertical;
        }

        public void SetBackImg(bool useTip = true)
        {
            if (useTip)
            {
                BackgroundImage = imgBacks[0];
            }
            else
            {
                BackgroundImage = imgBacks[1];
            }
        }

        public static DialogResult Show(string text, bool justMsg = true)
        {
            
            if (form == null)
                form = new FormAlert();
            // The background choice stays on the cached form until the next Show or ShowMsg sets
            // it again.
            form.SetBackImg(false);
            form.SetMsg(text, justMsg);
            // Blocks until BnAlertAcc closes the form, so result holds this call's answer when it
            // is returned.
            form.ShowDialog();
            return result;
        }
        public static DialogResult ShowMsg(string text, bool justMsg = true)
        {
            if (form == null)
                form = new FormAlert();
            form.SetBackImg(true);
            form.SetMsg(text, justMsg);
            form.ShowDialog();
            return result;
        }
    }

}
