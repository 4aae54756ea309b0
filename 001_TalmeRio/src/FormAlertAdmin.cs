/*
 * Shows a borderless, topmost modal prompt with a read-only message box and image buttons, reusing
 * one cached instance across calls. Show or ShowMsg creates the form on first use, SetMsg chooses
 * the visible buttons and fills the text, and ShowDialog blocks until BnAlertAcc closes the form.
 * The answer travels through a static field, not the return of ShowDialog. A fourth button stays
 * visible in both modes and runs a database upload after a confirmation prompt, without closing
 * the form.
 */
using TalmeRio.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static ResBoxLoader;


namespace TalmeRio
{
    public partial class FormAlertAdmin : Form
    {
 
        private ImgBn[] bnsAlert;
        private TextBox[] txsAlert;
        private Image[] imgBacks = new Image[2];

        /// <summary>
        /// Shared by every call; each closing path in BnAlertAcc overwrites it before Close.
        /// </summary>
        private static DialogResult result = DialogResult.No;

        /// <summary>
        /// Created on first use and then reused; a form closed after ShowDialog is hidden rather
        /// than disposed, so it can be shown again.
        /// </summary>
        private static FormAlertAdmin form;

        public FormAlertAdmin()
        {


            InitializeComponent();

            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            bnsAlert = new ImgBn[4];
            // The shared ResBox list is cleared first, then each button is registered by ref
            // before ImgBnRun and ImgBnInit run on that set.
            ResBox.Clear();
            bnsAlert[0] = new ImgBn("hint_a1", new Size(130, 40), new Point(60, 209));
            bnsAlert[1] = new ImgBn("hint_a2", new Size(130, 40), new Point(211, 209));
            bnsAlert[2] = new ImgBn("hint_a1", new Size(130, 40), new Point(135, 209));
            bnsAlert[3] = new ImgBn("hint_a5", new Size(100, 40), new Point(280, 275));

            Controls.Add(bnsAlert[0]);
            Controls.Add(bnsAlert[1]);
            Controls.Add(bnsAlert[2]);
            Controls.Add(bnsAlert[3]);
            bnsAlert[0].SetEvent(BnAlertAcc, "0");
            bnsAlert[1].SetEvent(BnAlertAcc, "1");
            bnsAlert[2].SetEvent(BnAlertAcc, "1");
            // BnAlertAcc switches on these tags: "0" answers Yes, "3" starts the backup, and any
            // other tag, including "1" on both buttons 1 and 2, answers No.
            bnsAlert[3].SetEvent(BnAlertAcc, "3");

            ResBox.ImgBnAdd(ref bnsAlert[0]);
            ResBox.ImgBnAdd(ref bnsAlert[1]);
            ResBox.ImgBnAdd(ref bnsAlert[2]);
            ResBox.ImgBnAdd(ref bnsAlert[3]);
            ResBox.ImgBnRun("1.zip");
            ResBox.ImgBnInit();


            txsAlert = new TextBox[1];
            txsAlert[0] = ToolUI.MakeTextBox(new Size(350, 146), new Point(25, 59), Color.FromArgb(0xFF, 105, 111, 111),
                Color.FromArgb(0xFF, 246, 246, 246), 20, 2, true, true, 2, 500);
            Controls.Add(txsAlert[0]);

            this.Size = new Size(400, 331);



            KeyPreview = true;
            KeyDown += FormAlert_KeyDown;
        }

        private void FormAlert_KeyDown(object sender, KeyEventArgs e)
        {



            if (e.KeyCode == Keys.Enter)
            {
                // Enter answers Yes even in message-only mode, where the only visible answer
                // button gives No.
                BnAlertAcc("0", "enter");
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // "01" matches neither "0" nor "3", so Escape falls through to No.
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
            else if (t == "3")
            {
                // The nested FormAlert prompt keeps its own static result, separate from this
                // form's; whether the user declines or the upload runs, this dialog stays open.
                if (FormAlert.Show("確定要備份資料嗎?", false) == DialogResult.No)
                {
                    return;
                }
                ATLock.UploadDb();
            }
            else
            {
                result = DialogResult.No;
                this.Close();
            }
        }

        public  void SetMsg(string msg, bool justMsg = true)
        {
            // True leaves the lone centered button, which answers No; false shows the Yes and No
            // pair. Button 3 is never toggled.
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

            // Lines splits only on line breaks, so one long wrapped paragraph counts as one line;
            // six or more lines turn on the vertical scrollbar.
            int c = txsAlert[0].Lines.Length;
            if (c > 5)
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
                form = new FormAlertAdmin();
            form.SetMsg(text, justMsg);
            form.ShowDialog();
            return result;
        }
        public static DialogResult ShowMsg(string text, bool justMsg = true)
        {
            if (form == null)
                form = new FormAlertAdmin();
            form.SetMsg(text, justMsg);
            form.ShowDialog();
            return result;
        }
    }

}
