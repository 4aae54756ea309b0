/*
 * Shows a small borderless child window of the main form where a numeric quota is typed in and
 * saved. The constructor registers two image buttons and a text box, and both buttons go to BnAcc,
 * told apart by their tag. The confirm path parses the text, stores it through SqliteFunc and
 * refreshes PanelRight. The close path only hides the window, so ShowWindow can reuse the same
 * instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace TalmeRio
{
    public partial class FormPettyCashQuota: Form
    {
        private TextBox txs;
        private ImgBn[] bns = new ImgBn[2];

        public FormPettyCashQuota()
        {
            InitializeComponent();
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            this.MdiParent = FormMain.Core;
            ResBox.Clear();
            bns[0] = new ImgBn("public_b1", new System.Drawing.Size(50, 28), new System.Drawing.Point(211, 1));
            bns[1] = new ImgBn("public_b5", new System.Drawing.Size(160, 50), new System.Drawing.Point(61, 148));
            // Each button is registered with ResBox after its Clear call and before ImgBnRun and
            // ImgBnInit, and that order is kept here.
            bns[0].SetEvent(BnAcc, "0"); ResBox.ImgBnAdd(ref bns[0]);
            bns[1].SetEvent(BnAcc, "1"); ResBox.ImgBnAdd(ref bns[1]);
            ResBox.ImgBnRun("7p.zip");
            ResBox.ImgBnInit();

            txs = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 72), Color.FromArgb(255, 250, 134,10), Color.FromArgb(255, 226, 226, 226), 14.0F, 1, false, false, 2, 8);
            
            // Adding controls
            this.Controls.Add(bns[0]);
            this.Controls.Add(bns[1]);
            this.Controls.Add(txs);

            txs.KeyPress += FormPCash_OnlyNumKeyPress;


            this.Show();
        }
        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    this.Hide();
                    break;
                case 1:
                    if (txs.Text.Length == 0)
                    {
                        FormAlert.Show("請先輸入零用金額度!!", true);
                        return;
                    }
                    // An empty box is rejected above. A negative result from the save keeps the
                    // window open so the entry can be corrected.
                    int n = SqlFunc.GetNumIntNoErr(txs.Text);
                    int r = SqliteFunc.SavePCashQuota(n.ToString());
                    if (r < 0) return;
                    this.Hide(); PanelRight.UpdateInfo(-1);
                    break;
            }
            
        }
        public void ShowWindow()
        {
            this.Show();
            this.Location = new Point(1485, 350);
            this.BringToFront();
        }

        /// <summary>
        /// Lets through digits, backspace and '.', and marks every other key as handled so it never
        /// reaches the box.
        /// </summary>
        private void FormPCash_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '.')
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
        }


    }
}
