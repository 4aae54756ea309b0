/*
 * Collects the first-run settings of a new community and saves them before the main window opens.
 * The constructor registers itself in Core and GlobalState.formFirst, builds four captioned text
 * boxes and a label for the rounding model, then preloads the boxes from GlobalState.cfgapp.
 * Button 0 opens FormCfgHelp, which reports the chosen model back through SetNuke. Button 1
 * validates and saves through SaveFirst before creating FormMain. Button 2 closes the form and the
 * database and returns to FormDbOpt. FormClosed clears both static references, so ShowWindow
 * builds a fresh instance the next time it is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// First-run setup of a new community, opened by FormInit.RunBase while the wizard
    /// step (cfgapp[13]) is still 0: the community name, the numbers of households, car seats and
    /// bike seats (the setup wizard's quotas), and the rounding model of the fees, picked in
    /// FormCfgHelp (ShowWindow(true) → SqliteFunc.SetNukeArp → SetNuke here). Finishing saves
    /// them (wizard step 11) and opens FormMain, whose constructor closes this form
    /// (GlobalState.formFirst).
    /// </summary>
    public class FormFirst : Form
    {
        public static FormFirst Core;

        private TextBox[] txs;
        private Label lbNuke;
        private ImgBn[] bns;
        /// <summary>
        /// Set only by SetNuke. A new instance starts with this false whatever cfgapp already
        /// holds, so SaveFirst returns -5 until a model is picked in this session.
        /// </summary>
        private bool nukePicked;

        /// <summary>
        /// The order matches txs and the cfgapp indexes in LoadValues: name 3, households 8, car
        /// seats 14, bike seats 15.
        /// </summary>
        private static readonly string[] captions = { "社區名稱", "總戶數", "汽車車位數", "機車車位數" };

        public FormFirst()
        {
            Core = this;
            GlobalState.formFirst = this;

            SuspendLayout();
            Text = "社區初始設定";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(460, 140);
            ClientSize = new Size(1000, 800);
            BackColor = Color.FromArgb(255, 202, 201, 201);
            BackgroundImage = Properties.Resources.first;
            BackgroundImageLayout = ImageLayout.None;
            DoubleBuffered = true;
            ShowInTaskbar = false;

            Label title = new Label();
            title.AutoSize = false;
            title.BackColor = Color.Transparent;
            title.ForeColor = Color.FromArgb(255, 23, 81, 96);
            title.Font = ToolFont.GetFont(22, FontStyle.Bold);
            title.Location = new Point(60, 40);
            title.Size = new Size(880, 50);
            title.Text = "新社區 初始設定";
            Controls.Add(title);

            txs = new TextBox[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                Label lb = new Label();
                lb.AutoSize = false;
                lb.BackColor = Color.Transparent;
                lb.ForeColor = Color.FromArgb(255, 23, 81, 96);
                lb.Font = ToolFont.GetFont(16, FontStyle.Bold);
                // Row i sits at y = 140 + i * 70. For example, the bike seats row (i = 3) is at y
                // = 350, level with its text box.
                lb.Location = new Point(100, 140 + i * 70);
                lb.Size = new Size(200, 40);
                lb.Text = captions[i];
                Controls.Add(lb);
                // The name box (i = 0) is 420 wide and takes different MakeTextBox arguments from
                // the three 160-wide number boxes.
                txs[i] = ToolUI.MakeTextBox(new Size(i == 0 ? 420 : 160, 1), new Point(320, 140 + i * 70), Color.FromArgb(255, 0, 0, 0),
                    Color.FromArgb(255, 246, 246, 246), 16, 1, false, false, i == 0 ? 0 : 1, i == 0 ? 40 : 5, i + 1, i == 0 ? 0 : 1);
                Controls.Add(txs[i]);
            }

            Label lbN = new Label();
            lbN.AutoSize = false;
            lbN.BackColor = Color.Transparent;
            lbN.ForeColor = Color.FromArgb(255, 23, 81, 96);
            lbN.Font = ToolFont.GetFont(16, FontStyle.Bold);
            lbN.Location = new Point(100, 430);
            lbN.Size = new Size(200, 40);
            lbN.Text = "管理費計算模式";
            Controls.Add(lbN);

            lbNuke = new Label();
            lbNuke.AutoSize = false;
            lbNuke.BackColor = Color.FromArgb(255, 246, 246, 246);
            lbNuke.ForeColor = Color.FromArgb(255, 200, 0, 0);
            lbNuke.Font = ToolFont.GetFont(16, FontStyle.Bold);
            lbNuke.Location = new Point(320, 430);
            lbNuke.Size = new Size(160, 36);
            lbNuke.TextAlign = ContentAlignment.MiddleCenter;
            lbNuke.Text = "未選擇";
            Controls.Add(lbNuke);

            // 0 pick the rounding model, 1 finish, 2 back to the community menu.
            bns = new ImgBn[3];
            ResBox.Clear();
            bns[0] = new ImgBn("first_b1", new Size(160, 44), new Point(500, 426));
            bns[1] = new ImgBn("first_b2", new Size(200, 60), new Point(560, 640));
            bns[2] = new ImgBn("first_b3", new Size(200, 60), new Point(780, 640));
            // Each label is indexed like bns, so the label and the tag BnAcc receives for a button
            // agree.
            string[] names = { "選擇模式", "完成設定", "返回選單" };
            for (int i = 0; i < bns.Length; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                bns[i].BackColor = Color.Transparent;
                Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("2x.zip");
            ResBox.ImgBnInit();
            // The labels are applied only after ImgBnInit has run on all three buttons.
            for (int i = 0; i < bns.Length; i++) bns[i].SetLabel(names[i], Color.FromArgb(255, 23, 81, 96), 14);
            ResumeLayout(false);

            // LoadValues runs last, because it writes into the txs boxes built above.
            FormClosed += FormFirst_FormClosed;
            LoadValues();
        }

        /// <summary>The values already in cfgapp (the schema's defaults for a new community).</summary>
        private void LoadValues()
        {
            string[] c = GlobalState.cfgapp;
            // When cfgapp is not loaded the boxes stay empty, and SaveFirst then rejects the blank
            // name.
            if (c == null) return;
            txs[0].Text = c[3];
            txs[1].Text = c[8];
            txs[2].Text = c[14];
            txs[3].Text = c[15];
        }

        // FormInit.RunBase for a new community.
        public static void ShowWindow()
        {
            // Also rebuilds when the old instance is disposed, so a closed form is never shown
            // again.
            if (Core == null || Core.IsDisposed) Core = new FormFirst();
            Core.Show();
            Core.Location = new Point(460, 140);
            Core.BringToFront();
        }

        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    FormCfgHelp.ShowWindow(true);
                    break;
                case 1:
                    Finish();
                    break;
                case 2:
                    // Close raises FormClosed, which clears Core and formFirst, before the
                    // database is closed and FormDbOpt opens.
                    Close();
                    SqliteFunc.CloseDb();
                    FormDbOpt.ShowWindow();
                    break;
            }
        }

        // FormCfgHelp.cs: after SqliteFunc.SetNukeArp, when opened from the first-run setup.
        public void SetNuke()
        {
            nukePicked = true;
            // Shows the model name that FormCfgHelp holds in nukeVer.
            lbNuke.Text = FormCfgHelp.nukeVer;
        }

        /// <summary>
        /// Checks and saves the first-run data: a name, at least one household, seat numbers of
        /// 0 or more, and a rounding model picked. 1 saved, &lt; 0 with msg.
        /// </summary>
        public int SaveFirst(out string msg)
        {
            string cmn = txs[0].Text.Trim();
            // The household count must be from 1 to 9999, so 0 is rejected. Seat counts may be 0,
            // so an empty seat box is rejected by its own length check below.
            int houses = SqlFunc.GetNumIntNoErr(txs[1].Text.Trim());
            int cars = SqlFunc.GetNumIntNoErr(txs[2].Text.Trim());
            int bikes = SqlFunc.GetNumIntNoErr(txs[3].Text.Trim());
            // The checks run in order and the first failure wins, giving codes -1 to -5. A failed
            // save gives -9.
            if (cmn.Length == 0) { msg = "請輸入 社區名稱!!"; return -1; }
            if (houses <= 0 || houses > 9999) { msg = "請輸入 總戶數!!"; return -2; }
            if (txs[2].Text.Trim().Length == 0 || cars < 0 || cars > 9999) { msg = "請輸入 汽車車位數!!"; return -3; }
            if (txs[3].Text.Trim().Length == 0 || bikes < 0 || bikes > 9999) { msg = "請輸入 機車車位數!!"; return -4; }
            if (!nukePicked) { msg = "請選擇 管理費計算模式!!"; return -5; }
            if (SqliteFunc.SaveFirstCfgApp(cmn, houses, cars, bikes) < 0) { msg = "初始設定 存檔失敗!!"; return -9; }
            // In admin mode the community name is not written through DbMainSetName.
            if (!GlobalState.adminMode) SqliteFunc.DbMainSetName(SqliteFunc.cfgDbNo, cmn);
            // FormInit.LoadBase runs after a successful save and before Finish creates FormMain.
            FormInit.LoadBase();
            msg = "";
            return 1;
        }

        /// <summary>Saves, then the main window (which closes this form).</summary>
        private void Finish()
        {
            string msg;
            // Any negative code shows its message and stops here, so FormMain is created only
            // after a successful save.
            if (SaveFirst(out msg) < 0)
            {
                FormAlert.Show(msg, true);
                return;
            }
            FormMain f = new FormMain();
            f.Show();
        }

        private void FormFirst_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears each reference only while it still points to this instance, so a newer
            // instance registered later is left alone.
            if (Core == this) Core = null;
            if (GlobalState.formFirst == this) GlobalState.formFirst = null;
        }
    }
}
