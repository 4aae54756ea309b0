/*
 * A borderless popup shows buttons labelled A1 to A4, B1 and C1 to C3. Clicking one stores that
 * label as the active setting through SqliteFunc, reloads the global configuration, hides the form
 * and calls SetNuke on FormFirst or FormCfgs. ShowWindow builds one shared instance on first use
 * and reuses it afterwards. The only button added in code just hides the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormCfgHelp : Form
    {
        private ImgBn[] bnsMain;
        /// <summary>
        /// The constructor assigns this, so ShowWindow creates a new form only while it is still
        /// null.
        /// </summary>
        public static FormCfgHelp Core;
        public static string nukeVer;
        /// <summary>
        /// Picks which form SetUseModel notifies: FormFirst when true, FormCfgs otherwise.
        /// </summary>
        public static bool useForFirst = false;

        public FormCfgHelp()
        {
            InitializeComponent();
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            Core = this;
            bnsMain = new ImgBn[1];
            ResBox.Clear();

            // Top-right close button: 869 + 50 = 919 of the 920-pixel-wide client area.
            bnsMain[0] = new ImgBn("public_b1", new Size(50, 28), new Point(869,1));
            this.Controls.Add(bnsMain[0]);
            bnsMain[0].SetEvent(new TwoStringDelegate(BnMainAcc), "0");
            ResBox.ImgBnAdd(ref bnsMain[0]);

            ResBox.ImgBnRun("2x.zip");
            ResBox.ImgBnInit();
            Core.Location = new Point(500, 215);
        }

        private void BnMainAcc(string t, string arp)
        {
            this.Hide();
        }

        /// <summary>
        /// The label is saved and GlobalState reloaded before SetNuke is called, so SetNuke runs
        /// after the new setting is stored.
        /// </summary>
        private void SetUseModel(string arp)
        {
            nukeVer = arp;
            SqliteFunc.SetNukeArp(arp);
            GlobalState.NukeConfig();
            this.Hide();
            if (useForFirst)
            {
                FormFirst.Core.SetNuke();
            }else
                FormCfgs.Core.SetNuke();
        }

        public static void ShowWindow(bool isFirst = false)
        {
            // Reset on every call, so a later call without an argument sends the next choice to
            // FormCfgs.
            useForFirst = isFirst;
            if (Core == null) Core = new FormCfgHelp();
            Core.Location = new Point(500, 215);
            Core.Show();
            Core.BringToFront();
        }

        private void bnA1_Click(object sender, EventArgs e)
        {
            SetUseModel("A1");
        }

        private void bnA2_Click(object sender, EventArgs e)
        {
            SetUseModel("A2");
        }

        private void bnA3_Click(object sender, EventArgs e)
        {
            SetUseModel("A3");
        }

        private void bnC1_Click(object sender, EventArgs e)
        {
            SetUseModel("C1");
        }

        private void bnC2_Click(object sender, EventArgs e)
        {
            SetUseModel("C2");
        }

        private void bnC3_Click(object sender, EventArgs e)
        {
            SetUseModel("C3");
        }

        private void bnA4_Click(object sender, EventArgs e)
        {
            SetUseModel("A4");
        }

        private void bnB1_Click(object sender, EventArgs e)
        {
            SetUseModel("B1");
        }
    }
}
