/*
 * Builds and runs the main MDI window: on load it checks the licence and a fixed expiry date,
 * strips the MDI client's border, and creates three sets of image buttons (a top bar, six group
 * tabs and one row of page buttons per group). A group tab press goes through OptMain, which swaps
 * which row of page buttons is visible and then calls OptMenu, which lazily creates the matching
 * child form as an MDI child of this window and shows it. The current group and page live in
 * optMainNow and optMenuNow, and every navigation call is ignored while FormMask reports masking.
 * The static Core and subsists are shared with other forms, which use them to navigate (GoPanel)
 * and to read the fund list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TalmeRio
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Set in the constructor; GoPanel and other forms reach this window through it, so it is
        /// null until a FormMain has been built.
        /// </summary>
        public static FormMain Core;

        /// <summary>
        /// Child forms owned only by this window; each is created on first use in OptMenu with
        /// MdiParent set to this, then reused on later visits.
        /// </summary>
        private FormPettyCash formPettyCash;
        private Form711 form711;
        private FormHBalance formHBalance;
        private FormBike formBike;
        private FormCompany formCompany;
        private FormCBalance formCBalance;
        private FormMeeting formMeeting;
        private FormCfgBase formCfgBase;
        private FormCfgs formCfgs;
        private FormCfgReport formCfgReport;

        /// <summary>
        /// bnTops are the top-bar buttons, bnMains the six group tabs, and bnMenus[g] the page
        /// buttons of group g; a tab's index is the same g used to index bnMenus and optMainNow.
        /// </summary>
        private ImgBn[] bnTops;
        private ImgBn[] bnMains;
        private ImgBn[][] bnMenus;

        /// <summary>
        /// Win32 window-style indices and bits, and SetWindowPos flags, used in FormMain_Load to
        /// remove the MDI client's border.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_BORDER = 0x00800000;
        private const int WS_EX_CLIENTEDGE = 0x00000200;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_NOACTIVATE = 0x0010;
        private const uint SWP_FRAMECHANGED = 0x0020;
        private const uint SWP_NOOWNERZORDER = 0x0200;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        private static extern int GetWindowLong(IntPtr hWnd, int Index);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        private static extern int SetWindowLong(IntPtr hWnd, int Index, int Value);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos", ExactSpelling = true)]
        private static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// optMainNow/optMenuNow hold the group and page now shown; OptMenu copies them into
        /// optMainOld/optMenuOld, which CloseOldForm reads.
        /// </summary>
        private int optMainNow = 0;
        private int optMenuNow = 0;
        private int optMainOld = 0;
        private int optMenuOld = 0;

        /// <summary>
        /// Construction order matters: Core is set only after InitializeComponent, and the
        /// first-run form is closed once this window exists.
        /// </summary>
        public FormMain()
        {
            // Same caption the designer sets, applied before InitializeComponent runs.
            Text = "社區E助理";

            InitializeComponent();
            Core = this;
            FormClosing += new FormClosingEventHandler(FormMain_FormClosing);

            // Assigned after InitializeComponent so the scaling taken from the configuration
            // replaces the designer's scaling setup.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            if (GlobalState.formFirst != null) { GlobalState.formFirst.Close(); GlobalState.formFirst = null; }

            SqliteFunc.BackupCountCheck();

        }

        /// <summary>
        /// Closing this window also closes FormInit.Core, which FormMain_Load only hides.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormInit.Core.Close();
        }

        /// <summary>
        /// Startup sequence; either failed check returns before any button is built, so the window
        /// stays empty while the alert is shown and the application exits.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            FormDbOpt.HideWindow();
            FormInit.Core.Hide();
            FormCopyRight.HideWindow();
            SqliteFunc.ForBackup("每日啟動", true);

            // Checks the local licence; when it fails, any of OK, Yes or No ends the application,
            // and the return stops the rest of the setup.
            var isreg = ATLock.CheckLocal(false);

            if (!isreg)
            {
                var res = FormAlert.Show("此社區授權已過期!!", true);
                if (res == DialogResult.OK || res == DialogResult.Yes || res == DialogResult.No) Application.Exit();
                return;
            }

            // Compares a fixed date against the current local time; once that date is in the past
            // the same exit path as the licence failure is taken.
            var d = DateTime.ParseExact("2026-06-30", "yyyy-MM-dd", null, DateTimeStyles.AllowWhiteSpaces);
            if (d < DateTime.Now)
            {
                var res = FormAlert.Show("此軟體版本已過期!!!\r\n[代碼0x45]",true);
                if (res == DialogResult.OK || res == DialogResult.Yes || res == DialogResult.No) Application.Exit();
                return;
            }

            // Finds the first MdiClient among the form's controls and stops after it, since the
            // loop breaks once one is handled.
            for (int i = 0; i < Controls.Count; i++)
            {
                // 檢查是否是 MdiClient
                var mdiClient = Controls[i] as MdiClient;
                if (mdiClient == null) continue;
                // 設置無邊框
                int lStyle = GetWindowLong(mdiClient.Handle, GWL_STYLE);
                int lExStyle = GetWindowLong(mdiClient.Handle, GWL_EXSTYLE);

                // 移除邊框和框線
                lStyle &= ~WS_BORDER;
                // Clears WS_BORDER in the normal style and WS_EX_CLIENTEDGE in the extended style,
                // leaving every other bit as it was.
                lExStyle &= ~WS_EX_CLIENTEDGE;

                SetWindowLong(mdiClient.Handle, GWL_STYLE, lStyle);
                SetWindowLong(mdiClient.Handle, GWL_EXSTYLE, lExStyle);
                // SWP_FRAMECHANGED makes Windows recompute the frame so the cleared bits take
                // effect; NOSIZE, NOMOVE, NOZORDER, NOACTIVATE and NOOWNERZORDER keep the zero
                // position, size and handle arguments from changing anything else.
                SetWindowPos(mdiClient.Handle, IntPtr.Zero, 0, 0, 0, 0,
                    SWP_FRAMECHANGED | SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER);

                UpdateStyles();
                break;
            }

            AutoScroll = false;

            Label lb1 = new Label();
            lb1.Location = new Point(1500, 10);
            lb1.Size = new Size(200, 30);
            Controls.Add(lb1);
            // Shows entry 3 of GlobalState.cfgapp at the top right.
            lb1.Text = GlobalState.cfgapp[3];
            lb1.ForeColor = Color.FromArgb(255, 153, 207, 222);
            lb1.BackColor = Color.FromArgb(255, 1, 55, 69);
            lb1.AutoSize = false;
            lb1.Font = new Font("微軟正黑體", 14f, FontStyle.Bold, GraphicsUnit.Point, 136);

            Label lb2 = new Label();
            lb2.Location = new Point(1700,110);
            lb2.Size = new Size(200, 30);
            Controls.Add(lb2);
            var assembly = System.Reflection.Assembly.GetEntryAssembly();
            Version applicationVersion = assembly.GetName().Version;
            lb2.Text = "v"+applicationVersion.ToString()+"."+(SqlFunc.GetNumIntNoErr(ATLock.arpIdx)+168).ToString()+"."+GlobalState.nukeVer;
            lb2.ForeColor = Color.Black;
            lb2.BackColor = Color.FromArgb(255, 39, 110, 130);
            lb2.TextAlign=ContentAlignment.BottomRight;
            lb2.AutoSize = false;
            lb2.Font = new Font("微軟正黑體", 10f, FontStyle.Bold, GraphicsUnit.Point, 136);
            // Empties ResBox before any button is registered; ImgBnRun and ImgBnInit near the end
            // of this method then act on the buttons added from here on.
            ResBox.Clear();

            // From BnTopAcc: tag 0 does nothing after the masking check and is hidden, 1 asks
            // before closing, 2 opens the task form, 3 minimizes.
            bnTops=new ImgBn[4];
            bnTops[0] = new ImgBn("toggle_a1", new Size(160, 40), new Point(1640, 0));
            bnTops[1] = new ImgBn("back_a2", new Size(60, 40), new Point(1860, 0));
            bnTops[2] = new ImgBn("task_c1", new Size(198, 48), new Point(1700, 60));
            bnTops[3] = new ImgBn("back_a1", new Size(60, 40), new Point(1800, 0));
            bnTops[0].Visible = false;
            bnTops[2].BackColor= Color.Transparent;

            Controls.Add(bnTops[0]);
            Controls.Add(bnTops[1]);
            Controls.Add(bnTops[2]);
            Controls.Add(bnTops[3]);

            bnMains=new ImgBn[6];
            bnMains[0] = new ImgBn("s1_0", new Size(120,36), new Point(220,4));
            bnMains[1] = new ImgBn("s2_0", new Size(120, 36), new Point(350, 4));
            bnMains[2] = new ImgBn("s3_0", new Size(120, 36), new Point(480, 4));
            bnMains[3] = new ImgBn("s4_0", new Size(120, 36), new Point(610, 4));
            bnMains[4] = new ImgBn("s5_0", new Size(120, 36), new Point(740, 4));
            bnMains[5] = new ImgBn("s6a_0", new Size(130, 36), new Point(880, 4));

            bnMenus = new ImgBn[6][];
            bnMenus[0] = new ImgBn[7];
            bnMenus[0][0] = new ImgBn("s1_1", new Size(108, 92), new Point(220, 47));
            bnMenus[0][1] = new ImgBn("s1_2", new Size(108, 92), new Point(344,47));
            bnMenus[0][2] = new ImgBn("s1_3", new Size(108, 92), new Point(468,47));
            bnMenus[0][3] = new ImgBn("s1_8", new Size(108, 92), new Point(592, 47));
            bnMenus[0][4] = new ImgBn("s1_5", new Size(108, 92), new Point(716,47));
            bnMenus[0][5] = new ImgBn("s1_6", new Size(108, 92), new Point(840, 47));
            bnMenus[0][6] = new ImgBn("s2_4", new Size(108, 92), new Point(964, 47));

            bnMenus[1] = new ImgBn[5];
            bnMenus[1][0] = new ImgBn("s2_7", new Size(108, 92), new Point(220, 47));
            bnMenus[1][1] = new ImgBn("s2_1", new Size(108, 92), new Point(344, 47));
            bnMenus[1][2] = new ImgBn("s2_9", new Size(108, 92), new Point(468, 47));
            bnMenus[1][3] = new ImgBn("s2_3", new Size(108, 92), new Point(592, 47));
            bnMenus[1][4] = new ImgBn("s2_8", new Size(108, 92), new Point(716, 47));

            bnMenus[2] = new ImgBn[5];
            bnMenus[2][0] = new ImgBn("s3_1", new Size(108, 92), new Point(220, 47));
            bnMenus[2][1] = new ImgBn("s3_2", new Size(108, 92), new Point(344, 47));
            bnMenus[2][2] = new ImgBn("s3_3", new Size(108, 92), new Point(468, 47));
            bnMenus[2][3] = new ImgBn("s3_5", new Size(108, 92), new Point(592, 47));
            bnMenus[2][4] = new ImgBn("s3_4", new Size(108, 92), new Point(716, 47));

            bnMenus[3] = new ImgBn[1];
            bnMenus[3][0] = new ImgBn("s4_1", new Size(108, 92), new Point(220, 47));

            bnMenus[4] = new ImgBn[6];
            bnMenus[4][0] = new ImgBn("s5_1", new Size(108, 92), new Point(220, 47));
            bnMenus[4][1] = new ImgBn("s5_2", new Size(108, 92), new Point(344, 47));
            bnMenus[4][2] = new ImgBn("s5_3", new Size(108, 92), new Point(468, 47));
            bnMenus[4][3] = new ImgBn("s1_4", new Size(108, 92), new Point(592, 47));
            bnMenus[4][4] = new ImgBn("s5_4", new Size(108, 92), new Point(716, 47));
            bnMenus[4][5] = new ImgBn("s5_5", new Size(108, 92), new Point(840, 47));

            bnMenus[5] = new ImgBn[3];
            bnMenus[5][0] = new ImgBn("s6a_1", new Size(108, 92), new Point(220, 47));
            bnMenus[5][1] = new ImgBn("s6a_2", new Size(108, 92), new Point(344, 47));
            bnMenus[5][2] = new ImgBn("s6a_3", new Size(108, 92), new Point(468, 47));

            ResBox.ImgBnAdd(ref bnTops[0]);
            ResBox.ImgBnAdd(ref bnTops[1]);
            ResBox.ImgBnAdd(ref bnTops[2]);
            ResBox.ImgBnAdd(ref bnTops[3]);
            bnTops[0].SetEvent(this.BnTopAcc, "0");
            bnTops[1].SetEvent(this.BnTopAcc, "1");
            bnTops[2].SetEvent(this.BnTopAcc, "2");
            bnTops[3].SetEvent(this.BnTopAcc, "3");

            // Each group tab is made lockable, linked with AddXOR to the other five tabs, and gets
            // its own index as the tag BnMainAcc parses.
            for (int i = 0; i < 6; i++)
            {
                bnMains[i].SetCanLock();
                for (int j = 0; j < 6; j++)
                {
                    if (i == j) continue;
                    bnMains[i].AddXOR(bnMains[j]);
                }
                bnMains[i].SetEvent(this.BnMainAcc, i.ToString());

                ResBox.ImgBnAdd(ref bnMains[i]);
                Controls.Add(bnMains[i]);
            }

            // The loop bounds here and below (7, 5, 5, 1, 6, 3) must match the bnMenus row sizes,
            // so adding a button means changing both. The tag is the index within the row, which
            // BnMenuAcc parses back.
            for (int i=0;i<7;i++)
            {
                bnMenus[0][i].SetCanLock();
                for (int j = 0; j < 7; j++)
                {
                    if (i == j) continue;
                    bnMenus[0][i].AddXOR(bnMenus[0][j]);
                }
                bnMenus[0][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[0][i].Visible = false;

                ResBox.ImgBnAdd(ref bnMenus[0][i]);
                Controls.Add(bnMenus[0][i]);
            }

            for (int i = 0; i < 5; i++)
            {
                bnMenus[1][i].SetCanLock();
                for (int j = 0; j < 5; j++)
                {
                    if (i == j) continue;
                    bnMenus[1][i].AddXOR(bnMenus[1][j]);
                }
                bnMenus[1][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[1][i].Visible = false;

                ResBox.ImgBnAdd(ref bnMenus[1][i]);
                Controls.Add(bnMenus[1][i]);
            }

            for (int i = 0; i < 5; i++)
            {
                bnMenus[2][i].SetCanLock();
                for (int j = 0; j < 5; j++)
                {
                    if (i == j) continue;
                    bnMenus[2][i].AddXOR(bnMenus[2][j]);
                }
                bnMenus[2][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[2][i].Visible = false;
                // Only group 2's page buttons get SetUnLock after SetCanLock.
                bnMenus[2][i].SetUnLock();

                ResBox.ImgBnAdd(ref bnMenus[2][i]);
                Controls.Add(bnMenus[2][i]);
            }
            for (int i = 0; i < 1; i++)
            {
                bnMenus[3][i].SetCanLock();
                // With a single button in group 3 the inner loop always hits i == j, so that
                // button gets no AddXOR link.
                for (int j = 0; j < 1; j++)
                {
                    if (i == j) continue;
                    bnMenus[3][i].AddXOR(bnMenus[3][j]);
                }
                bnMenus[3][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[3][i].Visible = false;

                ResBox.ImgBnAdd(ref bnMenus[3][i]);
                Controls.Add(bnMenus[3][i]);
            }
            for (int i = 0; i < 6; i++)
            {
                bnMenus[4][i].SetCanLock();
                for (int j = 0; j < 6; j++)
                {
                    if (i == j) continue;
                    bnMenus[4][i].AddXOR(bnMenus[4][j]);
                }
                bnMenus[4][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[4][i].Visible = false;

                ResBox.ImgBnAdd(ref bnMenus[4][i]);
                Controls.Add(bnMenus[4][i]);
            }
            for (int i = 0; i < 3; i++)
            {
                bnMenus[5][i].SetCanLock();
                for (int j = 0; j < 3; j++)
                {
                    if (i == j) continue;
                    bnMenus[5][i].AddXOR(bnMenus[5][j]);
                }
                bnMenus[5][i].SetEvent(this.BnMenuAcc, i.ToString());
                bnMenus[5][i].Visible = false;

                ResBox.ImgBnAdd(ref bnMenus[5][i]);
                Controls.Add(bnMenus[5][i]);
            }

            // Runs only after all top, tab and page buttons have been added to ResBox.
            ResBox.ImgBnRun("5.zip");
            ResBox.ImgBnInit();

            // Below step 50 the task form is shown as an MDI child; otherwise the task button is
            // hidden and group 0, page 0 is opened.
            if (GlobalState.cfgStepNo< 50)
            {
                FormTaskMain.Core = new FormTaskMain();
                FormTaskMain.Core.ShowWindow();
                FormTaskMain.Core.MdiParent = this;
            }
            else
            {
                bnTops[2].Visible = false;
                OptMain(0);
                OptMenu(0);
            }

            GlobalState.Init();

            // Run after GlobalState.Init; the last-database update is skipped in test mode and in
            // admin mode.
            SqliteFunc.RunFixBug();
            SqliteFunc.FixTable1();
            SqliteFunc.FixTable3();

            if (!GlobalState.IsTestMode)
            {
                if(!GlobalState.adminMode) SqliteFunc.DbMainUpdateLastDb();
            }

        }

        /// <summary>
        /// Checks the upload task with true first; only when that check fails is it checked again
        /// with false, and the review window is opened with the flag of whichever check passed.
        /// </summary>
        private void FormMain_Shown(object sender,EventArgs e)
        {
            var isfin = Form711Review.CheckUploadTaskFin(true);
            if (isfin)
            {
                Form711Review.ShowWindow(true);
            }else if (!isfin)
            {
                var isrfin = Form711Review.CheckUploadTaskFin(false);
                if (isrfin)
                    Form711Review.ShowWindow(false);
            }
        }

        /// <summary>
        /// Repeats the end of FormMain_Load for later calls, but reuses an existing FormTaskMain
        /// instead of always creating one.
        /// </summary>
        public void ShowWindow()
        {
            if (GlobalState.cfgStepNo < 50)
            {
                if (FormTaskMain.Core == null) FormTaskMain.Core = new FormTaskMain();
                FormTaskMain.Core.ShowWindow();
                FormTaskMain.Core.MdiParent = this;
            }
            else
            {
                bnTops[2].Visible = false;
                OptMain(0);
                OptMenu(0);
            }
        }

        /// <summary>
        /// Look up one subsists entry by key: element 0 parsed as a number, element 1 as text,
        /// element 2 parsed as a number; a missing key gives -1, "" or -1.
        /// </summary>
        public int GetSubsistIdx(int n) { if (subsists.ContainsKey(n)){ var d = subsists[n]; return SqlFunc.GetNumIntNoErr(d[0]); } return -1; }
        public string GetSubsistName(int n) { if (subsists.ContainsKey(n)){ var d = subsists[n]; return d[1]; } return ""; }
        public int GetSubsistGold(int n) { if (subsists.ContainsKey(n)){ var d = subsists[n]; return SqlFunc.GetNumIntNoErr(d[2]);} return -1; }

        private bool CheckMasking()
        {
            return FormMask.IsMasking();
        }

        /// <summary>
        /// Reloads the shared subsists dictionary from the database and reports whether it holds
        /// any entry.
        /// </summary>
        public bool SetupSubsist()
        {
            //Get Prepaid Struct

            subsists = SqliteFunc.GetSubsistMain();
            if (subsists.Count>0) return true;
            return false;
        }

        /// <summary>
        /// Refreshes group 0's buttons after the fund data may have changed; isFin also reopens
        /// group 0, page 0.
        /// </summary>
        public void CheckSubsistBn(bool isFin=false)
        {
            // Hides buttons 5 and 6 of group 0 first, so they stay hidden unless group 0 is the
            // current group and the loop below shows them again.
            for (int i = 5; i < bnMenus[0].Length; i++) bnMenus[0][i].Visible = false;
            // Replaces the shared dictionary, so GetSubsistIdx, GetSubsistName and GetSubsistGold
            // see the new data afterwards.
            subsists = SqliteFunc.GetSubsistMain();
            foreach (var kvp in subsists)
            {
                var d = kvp.Value;
                var s= d[1] + "\r\n預支款";
                // Key 0 is the fund that page 5 (FormSubsist.ShowWindow(0)) opens; its button
                // bnMenus[0][5] is labelled with its name, a line break and 預支款.
                if (kvp.Key == 0) bnMenus[0][5].SetLabel(s, Color.FromArgb(255, 255, 255, 255), 12);
            }
            // Runs only while group 0 is shown; for any other group, OptMain(0) makes the whole
            // row visible again later.
            if (optMainNow == 0)
            {
                // Shows the group's seven buttons. The current page keeps its selected look.
                for (int i = 0, m = bnMenus[0].Length; i < m; i++)
                {
                    bnMenus[0][i].Visible = true;
                    if (optMenuNow==i)
                    {
                        bnMenus[0][i].SetOpted();
                    }
                    else
                    {
                        bnMenus[0][i].SetOptNot();
                    }
                }
            }

            if (isFin)
            {
                OptMain(0); OptMenu(0);
            }
        }

        /// <summary>
        /// Key is the fund number; each value holds at least three strings, read by position in the
        /// getters above.
        /// </summary>
        public static Dictionary<int, string[]> subsists=new Dictionary<int, string[]>();

        /// <summary>
        /// Static entry point for other forms; needs Core set, and s must be a valid index in group
        /// m's button row because OptMenu ends by selecting that button.
        /// </summary>
        public static void GoPanel(int m,int s)
        {
            Core.OptMain(m);Core.OptMenu(s);
        }

        /// <summary>
        /// t is the tag given in SetEvent; 1 closes this window and FormInit only when the admin
        /// alert returns Yes.
        /// </summary>
        private void BnTopAcc(string t,string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0://切換功能表
                    if (CheckMasking()) return;
                    break;
                case 1: if (FormAlertAdmin.Show("確定要關閉?", false) == DialogResult.Yes) { Close(); FormInit.Core.Close(); }break;
                case 2:
                    if (CheckMasking()) return;
                    CallTask();
                    break;
                case 3:WindowState = FormWindowState.Minimized; break;
            }
        }

        /// <summary>
        /// Tag parsing for group tabs and page buttons; the number is the tab index or the index
        /// within the current row.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            OptMain(Convert.ToInt32(t));
        }
        private void BnMenuAcc(string t, string arp)
        {
            OptMenu(Convert.ToInt32(t));
        }

        /// <summary>
        /// Order matters: the old row is hidden and unselected through OptMenu(-1) while optMainNow
        /// still names the old group, then the new row is shown, optMainNow updated, and page 0 of
        /// the new group opened.
        /// </summary>
        public void OptMain(int n)
        {
            if (CheckMasking()) return;

            bnMains[n].SetOpted();

            for (int i = 0; i < bnMenus[optMainNow].Length; i++)
            {
                bnMenus[optMainNow][i].Visible = false;
            }
            OptMenu(-1);
            for (int i = 0; i < bnMenus[n].Length; i++)
            {
                bnMenus[n][i].Visible = true;
            }
            optMainNow = n;
            OptMenu(0);
        }

        /// <summary>
        /// n == -1 only unselects every button of the current row and opens nothing; any other n
        /// records the page, hides FormWeb, opens the page's form and selects button n in the
        /// current row.
        /// </summary>
        public void OptMenu(int n)
        {
            if (CheckMasking()) return;

            if (n == -1)
            {
                for (int i = 0; i < bnMenus[optMainNow].Length; i++)
                {
                    bnMenus[optMainNow][i].SetOptNot();
                }
            }
            else
            {
                // optMainOld/optMenuOld are set to the page being opened, not the one left, so
                // CloseOldForm acts on the latest page.
                optMainOld = optMainNow;
                optMenuOld = n;
                optMenuNow = n;
                FormWeb.HideWindow();
                
                if (optMainNow == 0)
                {

                    // Group 0: pages 5, 7, 8 and 9 all use one shared FormSubsist, shown with
                    // modes 0, 2, 3 and 4, and page 6 opens FormPdfCommonly in mode 1.
                    if (optMenuNow == 0)//進帳
                    {
                        if (FormInComeMain.Core == null) { FormInComeMain.Core = new FormInComeMain(); FormInComeMain.Core.MdiParent = this; }
                        FormInComeMain.ShowWindow(false);
                    }
                    else if (optMenuNow == 1)//小額
                    {
                        if (formPettyCash == null) { formPettyCash = new FormPettyCash(); formPettyCash.MdiParent = this; }
                        formPettyCash.ShowWindow(false);
                    }
                    else if(optMenuNow==2)//帳款明細
                    {
                        if (FormOutLay.Core == null) { FormOutLay.Core = new FormOutLay(); FormOutLay.Core.MdiParent = this; }
                        FormOutLay.Core.ShowWindow();
                    }
                    else if(optMenuNow==3)//有收條明細
                    {
                        if (FormOutLayed.Core == null) { FormOutLayed.Core = new FormOutLayed(); FormOutLayed.Core.MdiParent = this; }
                        FormOutLayed.Core.ShowWindow();
                    }
                    else if (optMenuNow == 4)//戶數
                    {
                        if (formHBalance == null) { formHBalance = new FormHBalance(); formHBalance.MdiParent = this; }
                        formHBalance.ShowWindow();
                    }
                    else if (optMenuNow == 5)//餘額
                    {
                        if (FormSubsist.Core == null) { FormSubsist.Core = new FormSubsist(); FormSubsist.Core.MdiParent = this; }
                        FormSubsist.Core.ShowWindow(0);
                    }
                    else if (optMenuNow == 6)//內駐
                    {
                        if(FormPdfCommonly.Core == null) { FormPdfCommonly.Core = new FormPdfCommonly(); FormPdfCommonly.Core.MdiParent = this; }
                        FormPdfCommonly.Core.ShowWindow(1);
                    }
                    else if (optMenuNow == 7)//公基
                    {
                        if (FormSubsist.Core == null) { FormSubsist.Core = new FormSubsist(); FormSubsist.Core.MdiParent = this; }
                        FormSubsist.Core.ShowWindow(2);
                    }
                    else if (optMenuNow == 8)//停車
                    {
                        if (FormSubsist.Core == null) { FormSubsist.Core = new FormSubsist(); FormSubsist.Core.MdiParent = this; }
                        FormSubsist.Core.ShowWindow(3);
                    }
                    else if (optMenuNow == 9)//公共
                    {
                        if (FormSubsist.Core == null) { FormSubsist.Core = new FormSubsist(); FormSubsist.Core.MdiParent = this; }
                        FormSubsist.Core.ShowWindow(4);
                    }
                }
                else if (optMainNow == 1)
                {
                    // Group 1: every page opens the one FormPdfList in a mode; pages 0 to 4 map to
                    // modes 0, 1, 4, 2 and 3, not in order.
                    if (optMenuNow == 0)//收支
                    {
                        if (FormPdfList.Core == null) { FormPdfList.Core = new FormPdfList(); FormPdfList.Core.MdiParent = this; }
                        FormPdfList.Core.ShowWindow(0);
                    }
                    else if (optMenuNow == 1)
                    {
                        if (FormPdfList.Core == null) { FormPdfList.Core = new FormPdfList(); FormPdfList.Core.MdiParent = this; }
                        FormPdfList.Core.ShowWindow(1);
                    }
                    else if(optMenuNow==2)//帳表
                    {
                        if (FormPdfList.Core == null) { FormPdfList.Core = new FormPdfList(); FormPdfList.Core.MdiParent = this; }
                        FormPdfList.Core.ShowWindow(4);
                    }
                    else if (optMenuNow == 3)//客戶
                    {
                        if (FormPdfList.Core == null) { FormPdfList.Core = new FormPdfList(); FormPdfList.Core.MdiParent = this; }
                        FormPdfList.Core.ShowWindow(2);
                    }
                    else if (optMenuNow == 4)//收條
                    {
                        if (FormPdfList.Core == null) { FormPdfList.Core = new FormPdfList(); FormPdfList.Core.MdiParent = this; }
                        FormPdfList.Core.ShowWindow(3);
                    }
                }
                else if (optMainNow == 2)
                {
                    // Group 2: pages 0 and 1 call static ShowWindow methods, while the others use
                    // lazily created instance fields.
                    if (optMenuNow == 0)//戶數
                    {
                        FormHouseMain.ShowWindow();
                    }
                    else if (optMenuNow == 1)//汽車
                    {
                        FormCar.ShowWindow();
                    }
                    else if (optMenuNow == 2)//機車
                    {
                        if (formBike == null) { formBike = new FormBike(); formBike.MdiParent = this; }
                        formBike.ShowWindow();
                    }
                    else if (optMenuNow == 3)//商家
                    {
                        if (formCompany == null) { formCompany = new FormCompany(); formCompany.MdiParent = this; }
                        formCompany.ShowWindow();
                    }
                    else if (optMenuNow == 4)//使用記錄
                    {
                        if (formCBalance == null) { formCBalance = new FormCBalance(); formCBalance.MdiParent = this; }
                        formCBalance.ShowWindow();
                    }
                    
                }
                else if(optMainNow==3)
                {
                    if(optMenuNow==0)//會議記錄
                    {
                        if (formMeeting == null) { formMeeting = new FormMeeting(); formMeeting.MdiParent = this; }
                        formMeeting.ShowWindow();
                    }
                }
                else if (optMainNow == 4)
                {
                    // Group 4: page 4 starts ATLock.UploadDb and opens no form, and page 5 shows
                    // FormWeb, which this method otherwise hides.
                    if (optMenuNow == 0)//基本資料
                    {
                        if (formCfgBase == null) { formCfgBase = new FormCfgBase(); formCfgBase.MdiParent = this; }
                        formCfgBase.ShowWindow(false);
                    }
                    else if (optMenuNow == 1)//參數設定
                    {
                        if (formCfgs == null) { formCfgs = new FormCfgs(); formCfgs.MdiParent = this; }
                        formCfgs.ShowWindow();
                        // After the parameter form is shown, the house-add window is hidden.
                        CloseCfgAbout();
                    }
                    else if (optMenuNow == 2)//報表設定
                    {
                        if (formCfgReport == null) { formCfgReport = new FormCfgReport(); formCfgReport.MdiParent = this; }
                        formCfgReport.ShowWindow(false);
                    }
                    else if (optMenuNow == 3)//發票
                    {
                        if (form711 == null) { form711 = new Form711(); form711.MdiParent = this; }
                        form711.ShowWindow();
                    }
                    else if (optMenuNow == 4)//資料上傳
                    {
                        ATLock.UploadDb();
                    }
                    else if (optMenuNow == 5)//ATlock
                    {
                        FormWeb.ShowWindow(this,"portal.example");
                    }
                }
                else if (optMainNow == 5)
                {
                    // Group 5: pages 0 and 1 open FormWeb with the current time appended as a
                    // query value, so the address changes from one second to the next; "hh" gives
                    // a 12-hour clock.
                    if (optMenuNow == 0)//API
                    {
                        var s = "https://portal.example/v1/tm/index.html?r="+ DateTime.Now.ToString("yyyyMMddhhmmss");
                        FormWeb.ShowWindow(this, s);
                    }
                    else if (optMenuNow == 1)//DOC
                    {
                        var s = "https://portal.example/v1/tm/doc.html?r="+DateTime.Now.ToString("yyyyMMddhhmmss");
                        FormWeb.ShowWindow(this, s);
                    }
                    else if (optMenuNow == 2)
                    {
                        // MdiParent is set after FormLinkNet has been shown, unlike the other
                        // pages, which set it when the form is created.
                        FormLinkNet.ShowWindow();
                        FormLinkNet.Core.MdiParent = this;
                    }
                }
                // Throws if n is past the end of the current row, for example GoPanel(0, 7), since
                // group 0 has seven buttons.
                bnMenus[optMainNow][n].SetOpted();

            }
        }

        /// <summary>
        /// Closes the windows of the page recorded in optMainOld/optMenuOld (house list, company
        /// list or parameter form), then hides FormWeb.
        /// </summary>
        private void CloseOldForm()
        {
            if (optMainOld == 2)
            {
                if (optMenuOld == 0)
                {
                    FormHouseMain.CloseAll();
                }
                else if (optMenuOld == 4)
                {
                    if (formCompany != null) formCompany.CloseAll();
                }
            }
            else if (optMainOld == 4)
            {
                if (optMenuOld == 1)
                {
                    // No null check here; formCfgs exists once group 4, page 1 has been opened
                    // through OptMenu.
                    formCfgs.CloseAll();
                }
            }

            FormWeb.HideWindow();
        }

        /// <summary>
        /// From the top-bar task button; does nothing once the setup step is 50 or more.
        /// </summary>
        private void CallTask()
        {
            if (GlobalState.cfgStepNo < 50)
            {
                if (FormTaskMain.Core == null) FormTaskMain.Core = new FormTaskMain(); 
                FormTaskMain.Core.ShowWindow();
                FormTaskMain.Core.MdiParent = this; 
                FormTaskMain.Core.BringToFront();
            }

        }

        private void CloseCfgAbout()
        {
            FormHouseAdd.HideWindow();
        }
        #region before
        public void AutoMakePayGet()
        {
        }
        #endregion
        private void button1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Every resize of the main window goes to GlobalState.ViewOnAcc.
        /// </summary>
        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            GlobalState.ViewOnAcc();
        }

        /// <summary>
        /// Once this window has closed, the whole application exits.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }
    }
}
