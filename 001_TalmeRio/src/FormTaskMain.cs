/*
 * Runs a paged data-entry wizard that fills a new community's database: households, car seats,
 * bike seats and bank accounts on a grid of text boxes, plus a step that exports and imports the
 * whole community as one workbook. A step button calls ShowStep, which lays out the grid's columns
 * (SetColumns) and loads page 0 (ShowPage). ShowPage turns the page number into record numbers
 * (keysNow) and reads those records into `loaded`. Save (SavePage) reads the boxes row by row
 * against keysNow and `loaded`, validates them, writes through SqliteFunc, checks duplicates and
 * quotas, and may raise the stored step reached (StepReached). Finish checks every step before
 * writing step 50 and closing; messages go to the child FormTaskInfo panel and, for errors, to
 * FormAlert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace TalmeRio
{
    /// <summary>
    /// The setup wizard shown instead of the menus while cfgStepNo &lt; 50. Steps:
    /// 11 households (LoadTask11/SaveTask11, housemain idx = 1..cmhsize), 12 car seats
    /// (LoadTask12/SaveTask12, cfgseat idx 10000+k, k = 1..pcarn), 13 bike seats (LoadTask13/
    /// SaveTask13, idx 20000+k, k = 1..pbiken), 14 bank accounts (SaveTaskMainBank), 15 the whole
    /// community from an Excel workbook (export GetXlsData/GetXlsDataContent, import
    /// SaveTaskMainExcelAppCfg), and 50 finish. Grids show ten rows a page. The step reached is
    /// kept in cfgapp.stepno; finishing (every quota met, no duplicate numbers, banks saved) sets
    /// it to 50 and FormMain shows its menus.
    /// </summary>
    public class FormTaskMain : Form
    {
        // FormMain.cs creates it on first use and makes it an MDI child.
        public static FormTaskMain Core { get; set; }

        /// <summary>
        /// These numbers are the step buttons' tags and the values stored as the step reached.
        /// StepReached(stepNow + 1) relies on 11 to 14 being consecutive, so a full step moves the
        /// step reached to the next number.
        /// </summary>
        public const int StepHouse = 11;
        public const int StepCar = 12;
        public const int StepBike = 13;
        public const int StepBank = 14;
        public const int StepExcel = 15;
        public const int StepDone = 50;

        /// <summary>
        /// Ten rows a page; six is the widest layout, which only the bank step fills.
        /// </summary>
        const int Rows = 10;
        const int Cols = 6;

        private ImgBn[] bnSteps;
        private ImgBn[] bnPage;
        private Label lbTitle;
        private Label lbPage;
        private Label[] lbHeads;
        /// <summary>
        /// Indexed [row][column]; row i shows the record keysNow[i] of the current page.
        /// </summary>
        private TextBox[][] cells;
        private Panel panelGrid;
        private Panel panelExcel;
        private Label lbExcel;
        private ImgBn[] bnExcel;
        private FormTaskInfo info;

        /// <summary>
        /// stepNow, pageNow, keysNow and loaded describe what the grid shows. SavePage reads the
        /// boxes by row position against them, so they must come from the same ShowPage call as the
        /// text on screen.
        /// </summary>
        private int stepNow = StepHouse;
        private int pageNow = 0;
        private int[] keysNow = new int[0];
        /// <summary>
        /// Rows read for the page, keyed by record number. The save methods use them to tell a row
        /// cleared by the user from a row that was never filled, and to keep fields the grid does
        /// not show.
        /// </summary>
        private Dictionary<int, string[]> loaded = new Dictionary<int, string[]>();

        /// <summary>
        /// Parallel to stepNos: stepNames[i] names step stepNos[i]. ShowStep and UpdateInfo find
        /// the name with Array.IndexOf(stepNos, s), so any step passed in must be one of these six
        /// values.
        /// </summary>
        private static readonly string[] stepNames = { "住戶資料", "汽車車位", "機車車位", "銀行帳戶", "Excel匯入", "完成設定" };
        private static readonly int[] stepNos = { StepHouse, StepCar, StepBike, StepBank, StepExcel, StepDone };

        /// <summary>The 22 columns of the community workbook (GetXlsDataContent's row layout).</summary>
        public static readonly string[] XlsHeads =
        {
            "序", "類別", "區域", "戶號", "區權人", "聯絡人", "聯絡電話", "坪數", "地址",
            "自有平面車位", "自有平面子母車位", "自有機械升降車位", "自有機械循環車位", "自有機車位", "管理費繳至",
            "公有平面車位", "公有平面子母車位", "公有機械升降車位", "公有機械循環車位", "公有汽車位繳至",
            "公有機車位", "公有機車位繳至"
        };

        public FormTaskMain()
        {
            Core = this;
            SuspendLayout();
            Text = "設定精靈";
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            ClientSize = new Size(PublicVar.subFormW, PublicVar.subFormH);
            BackColor = Color.FromArgb(255, 202, 201, 201);
            BackgroundImage = Properties.Resources.task_backb2;
            BackgroundImageLayout = ImageLayout.None;
            ShowInTaskbar = false;
            DoubleBuffered = true;

            lbTitle = new Label();
            lbTitle.AutoSize = false;
            lbTitle.BackColor = Color.Transparent;
            lbTitle.ForeColor = Color.FromArgb(255, 23, 81, 96);
            lbTitle.Font = ToolFont.GetFont(22, FontStyle.Bold);
            lbTitle.Location = new Point(320, 24);
            lbTitle.Size = new Size(1200, 50);
            Controls.Add(lbTitle);

            // The grid: a header row and ten rows of up to six boxes.
            panelGrid = new Panel();
            panelGrid.BackColor = Color.Transparent;
            panelGrid.Location = new Point(320, 90);
            panelGrid.Size = new Size(1340, 720);
            Controls.Add(panelGrid);
            lbHeads = new Label[Cols];
            for (int j = 0; j < Cols; j++)
            {
                lbHeads[j] = new Label();
                lbHeads[j].AutoSize = false;
                lbHeads[j].BackColor = Color.Transparent;
                lbHeads[j].ForeColor = Color.FromArgb(255, 26, 118, 144);
                lbHeads[j].Font = ToolFont.GetFont(14, FontStyle.Bold);
                lbHeads[j].TextAlign = ContentAlignment.MiddleCenter;
                panelGrid.Controls.Add(lbHeads[j]);
            }
            cells = new TextBox[Rows][];
            for (int i = 0; i < Rows; i++)
            {
                cells[i] = new TextBox[Cols];
                for (int j = 0; j < Cols; j++)
                {
                    // Row i starts at y = 50 + i * 56, so the last row (i = 9) starts at 554,
                    // above the page buttons at 656. SetColumns moves each box and sets its width
                    // later.
                    cells[i][j] = ToolUI.MakeTextBox(new Size(100, 1), new Point(0, 50 + i * 56), Color.FromArgb(255, 0, 0, 0),
                        Color.FromArgb(255, 246, 246, 246), 14, 1, false, false, 2, 40, i * Cols + j + 1, 0);
                    // Return moves focus to the next control in tab order; column 0 has TabStop
                    // off, so Return skips the read-only number box.
                    cells[i][j].KeyDown += Cell_KeyDown;
                    panelGrid.Controls.Add(cells[i][j]);
                }
            }
            lbPage = new Label();
            lbPage.AutoSize = false;
            lbPage.BackColor = Color.Transparent;
            lbPage.ForeColor = Color.FromArgb(255, 23, 81, 96);
            lbPage.Font = ToolFont.GetFont(14, FontStyle.Bold);
            lbPage.TextAlign = ContentAlignment.MiddleCenter;
            lbPage.Location = new Point(180, 660);
            lbPage.Size = new Size(200, 44);
            panelGrid.Controls.Add(lbPage);

            // The Excel step: what the database holds, export and import.
            panelExcel = new Panel();
            panelExcel.BackColor = Color.Transparent;
            // The two panels are swapped by position: the hidden one is parked at x = 10000,
            // outside the client area, and ShowStep moves one back to (320, 90).
            panelExcel.Location = new Point(10000, 0);
            panelExcel.Size = new Size(1340, 720);
            Controls.Add(panelExcel);
            lbExcel = new Label();
            lbExcel.AutoSize = false;
            lbExcel.BackColor = Color.Transparent;
            lbExcel.ForeColor = Color.FromArgb(255, 23, 81, 96);
            lbExcel.Font = ToolFont.GetFont(16, FontStyle.Bold);
            lbExcel.Location = new Point(0, 20);
            lbExcel.Size = new Size(1300, 300);
            panelExcel.Controls.Add(lbExcel);

            // Every button is added to ResBox between Clear and ImgBnRun/ImgBnInit, and the labels
            // are set only after ImgBnInit; FormInit uses the same order.
            ResBox.Clear();
            bnSteps = new ImgBn[stepNames.Length];
            for (int i = 0; i < bnSteps.Length; i++)
            {
                // Images task_b1 to task_b6. The tag is the step number, not the index, so
                // BnStepAcc receives 11 to 15 or 50.
                bnSteps[i] = new ImgBn("task_b" + (i + 1), new Size(220, 60), new Point(50, 90 + i * 84));
                bnSteps[i].SetEvent(BnStepAcc, stepNos[i].ToString());
                ResBox.ImgBnAdd(ref bnSteps[i]);
                Controls.Add(bnSteps[i]);
            }
            // 0 previous page, 1 next page, 2 save.
            bnPage = new ImgBn[3];
            bnPage[0] = new ImgBn("task_p1", new Size(150, 50), new Point(0, 656));
            bnPage[1] = new ImgBn("task_p2", new Size(150, 50), new Point(410, 656));
            bnPage[2] = new ImgBn("task_p3", new Size(180, 50), new Point(620, 656));
            for (int i = 0; i < bnPage.Length; i++)
            {
                bnPage[i].SetEvent(BnPageAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnPage[i]);
                panelGrid.Controls.Add(bnPage[i]);
            }
            // 0 export the workbook, 1 import one.
            bnExcel = new ImgBn[2];
            bnExcel[0] = new ImgBn("task_x1", new Size(240, 60), new Point(0, 360));
            bnExcel[1] = new ImgBn("task_x2", new Size(240, 60), new Point(280, 360));
            for (int i = 0; i < bnExcel.Length; i++)
            {
                bnExcel[i].SetEvent(BnExcelAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnExcel[i]);
                panelExcel.Controls.Add(bnExcel[i]);
            }
            ResBox.ImgBnRun("6.zip");
            ResBox.ImgBnInit();
            Color lc = Color.FromArgb(255, 23, 81, 96);
            for (int i = 0; i < bnSteps.Length; i++) bnSteps[i].SetLabel(stepNames[i], lc, 16);
            bnPage[0].SetLabel("上一頁", lc, 14);
            bnPage[1].SetLabel("下一頁", lc, 14);
            bnPage[2].SetLabel("存檔", lc, 14);
            bnExcel[0].SetLabel("匯出社區資料表", lc, 14);
            bnExcel[1].SetLabel("匯入社區資料表", lc, 14);

            info = new FormTaskInfo();
            // A Form can only be added to Controls once TopLevel is false; WinForms rejects a
            // top-level form as a child control.
            info.TopLevel = false;
            info.Location = new Point(PublicVar.taskInfoX, PublicVar.taskInfoY);
            Controls.Add(info);
            info.Show();
            ResumeLayout(false);

            // Clears the static references that point at this instance when it closes.
            FormClosed += FormTaskMain_FormClosed;
        }

        // FormMain.cs: shown at the step reached (cfgapp[13]).
        public void ShowWindow()
        {
            // Any stored step outside 11 to 15 opens at households; that covers 0 for a new
            // community and 50 for a finished one.
            int s = GlobalState.cfgStepNo;
            if (s < StepHouse || s > StepExcel) s = StepHouse;
            // A step reached of 15 reopens at the bank step. For example, cfgStepNo 13 opens the
            // bike step, and 15 opens the bank step.
            if (s == StepExcel) s = StepBank;
            ShowStep(s);
            Location = new Point(PublicVar.subFormX, PublicVar.subFormY);
            Show();
            BringToFront();
        }

        /// <summary>The step being shown (11-15).</summary>
        public int StepNow { get { return stepNow; } }

        private void BnStepAcc(string t, string arp)
        {
            int s = Convert.ToInt32(t);
            // The "完成設定" button does not show a page. It runs Finish. A failure shows its message;
            // a success has already closed this form.
            if (s == StepDone)
            {
                string msg;
                if (Finish(out msg) < 0) Note(msg, true);
                return;
            }
            ShowStep(s);
        }

        private void BnPageAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    // Paging stays within 0 .. PageCount() - 1; a click past either end does
                    // nothing.
                    if (pageNow > 0) ShowPage(pageNow - 1);
                    break;
                case 1:
                    if (pageNow < PageCount() - 1) ShowPage(pageNow + 1);
                    break;
                case 2:
                    string msg;
                    // Only a negative result also raises a message box; success writes "存檔完成~" to
                    // the info panel.
                    int r = SavePage(out msg);
                    Note(msg, r < 0);
                    break;
            }
        }

        private void BnExcelAcc(string t, string arp)
        {
            string msg;
            if (t == "0")
            {
                using (SaveFileDialog dlg = new SaveFileDialog())
                {
                    dlg.Filter = "Excel (*.xlsx)|*.xlsx";
                    dlg.FileName = "社區資料表.xlsx";
                    dlg.InitialDirectory = XlsFolder();
                    // Cancelling either dialog returns without touching the info panel.
                    if (dlg.ShowDialog() != DialogResult.OK) return;
                    int r = ExportXls(dlg.FileName, out msg);
                    Note(msg, r < 0);
                }
            }
            else
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Filter = "Excel (*.xlsx;*.xls)|*.xlsx;*.xls";
                    dlg.InitialDirectory = XlsFolder();
                    if (dlg.ShowDialog() != DialogResult.OK) return;
                    // Import runs only after the user answers Yes to the replace warning.
                    if (FormAlert.Show("匯入將取代全部 住戶與車位 資料, 確定匯入?", false) != DialogResult.Yes) return;
                    int r = ImportXls(dlg.FileName, out msg);
                    Note(msg, r < 0);
                }
            }
        }

        /// <summary>Shows a message in the info panel, and in a message box when it reports a problem.</summary>
        private void Note(string msg, bool isErr)
        {
            // The message is always set, so an empty message clears the previous one.
            info.SetMsg(msg);
            if (isErr && !string.IsNullOrEmpty(msg)) FormAlert.Show(msg, true);
        }

        private string XlsFolder()
        {
            // GlobalState.EXCELRoot wins when set. Otherwise the folder is xls\<cfgDbNo> under the
            // working directory, and it is created when missing.
            if (!string.IsNullOrEmpty(GlobalState.EXCELRoot)) return GlobalState.EXCELRoot;
            string dir = Path.Combine(Directory.GetCurrentDirectory(), "xls", SqliteFunc.cfgDbNo.ToString());
            SqlFunc.FolderCreateCheck(dir);
            return dir;
        }

        #region 步驟與分頁

        /// <summary>Shows step s (11-15) at its first page.</summary>
        public void ShowStep(int s)
        {
            stepNow = s;
            for (int i = 0; i < bnSteps.Length; i++)
            {
                // Marks the button of step s as chosen and clears the others.
                if (stepNos[i] == s) bnSteps[i].SetOpted(); else bnSteps[i].SetOptNot();
            }
            lbTitle.Text = "設定精靈 - " + stepNames[Array.IndexOf(stepNos, s)];
            // The Excel step has no grid; its panel shows counts from GetXlsData instead of
            // records.
            if (s == StepExcel)
            {
                panelGrid.Location = new Point(10000, 0);
                panelExcel.Location = new Point(320, 90);
                UpdateExcelInfo();
            }
            else
            {
                panelExcel.Location = new Point(10000, 0);
                panelGrid.Location = new Point(320, 90);
                // The columns must be laid out before ShowPage, because ShowPage copies each
                // header's visibility to its column of boxes.
                SetColumns();
                ShowPage(0);
            }
            UpdateInfo();
        }

        private int RowMax()
        {
            switch (stepNow)
            {
                // Quotas come from GlobalState, which LoadBase fills from cfgapp; a negative quota
                // counts as zero rows. The bank step always has ten accounts, and any other step
                // has none.
                case StepHouse: return Math.Max(GlobalState.PublicHouseMax, 0);
                case StepCar: return Math.Max(GlobalState.PublicCarMax, 0);
                case StepBike: return Math.Max(GlobalState.PublicBikeMax, 0);
                case StepBank: return 10;
            }
            return 0;
        }

        private int PageCount()
        {
            // Rounds up and never returns less than one page. A quota of 25 gives (25 + 9) / 10 =
            // 3 pages; a quota of 0 gives one empty page.
            return Math.Max(1, (RowMax() + Rows - 1) / Rows);
        }

        private void SetColumns()
        {
            string[] heads;
            int[] widths;
            switch (stepNow)
            {
                case StepHouse:
                    heads = new[] { "編號", "類別(0-3)", "戶號", "區權人", "坪數", "繳至(年/月)" };
                    widths = new[] { 90, 130, 200, 260, 140, 200 };
                    break;
                case StepCar:
                    heads = new[] { "編號", "類型(0-3)", "車位號", "戶號", "繳至(年/月)" };
                    widths = new[] { 90, 130, 200, 200, 200 };
                    break;
                case StepBike:
                    heads = new[] { "編號", "車位號", "戶號", "繳至(年/月)" };
                    widths = new[] { 90, 200, 200, 200 };
                    break;
                // Only the bank step reaches this case, because ShowStep does not lay out columns
                // for the Excel step.
                default:
                    heads = new[] { "帳戶", "使用(0/1)", "銀行", "分行", "帳號", "餘額" };
                    widths = new[] { 90, 130, 240, 200, 260, 160 };
                    break;
            }
            // x sums the widths of the columns shown. The household layout spans 90 + 130 + 200 +
            // 260 + 140 + 200 = 1020 pixels, and each box is 10 pixels narrower than its column to
            // leave a gap.
            int x = 0;
            for (int j = 0; j < Cols; j++)
            {
                bool on = j < heads.Length;
                lbHeads[j].Visible = on;
                if (on)
                {
                    lbHeads[j].Text = heads[j];
                    lbHeads[j].Location = new Point(x, 6);
                    lbHeads[j].Size = new Size(widths[j], 36);
                }
                for (int i = 0; i < Rows; i++)
                {
                    cells[i][j].Visible = on;
                    // Columns past the step's headers are hidden and skipped; ShowPage keeps them
                    // hidden.
                    if (!on) continue;
                    cells[i][j].Location = new Point(x, 50 + i * 56);
                    cells[i][j].Width = widths[j] - 10;
                    // Column 0 is the row's number; it cannot be changed.
                    cells[i][j].ReadOnly = j == 0;
                    cells[i][j].TabStop = j != 0;
                    cells[i][j].BackColor = j == 0 ? Color.FromArgb(255, 218, 218, 218) : Color.FromArgb(255, 246, 246, 246);
                }
                if (on) x += widths[j];
            }
        }

        /// <summary>Loads page p (zero-based) of the current step into the grid.</summary>
        public void ShowPage(int p)
        {
            // Page p holds records p*10+1 to p*10+10, cut off at the quota. With a quota of 25,
            // page 2 holds keys 21 to 25 and rows 5 to 9 are hidden.
            pageNow = p;
            int max = RowMax();
            List<int> keys = new List<int>();
            for (int i = 0; i < Rows; i++)
            {
                int k = p * Rows + i + 1;
                if (k <= max) keys.Add(k);
            }
            keysNow = keys.ToArray();
            switch (stepNow)
            {
                // `loaded` is replaced as a whole. The bank step reads every account without the
                // page's keys; it has a single page of ten.
                case StepHouse: loaded = SqliteFunc.LoadTask11(keysNow); break;
                case StepCar: loaded = SqliteFunc.LoadTask12(keysNow); break;
                case StepBike: loaded = SqliteFunc.LoadTask13(keysNow); break;
                default: loaded = SqliteFunc.GetTaskMainBank(); break;
            }
            for (int i = 0; i < Rows; i++)
            {
                bool on = i < keysNow.Length;
                // Every box is emptied first, so no value from the previous page or step stays in
                // a row.
                for (int j = 0; j < Cols; j++) cells[i][j].Text = "";
                if (!on)
                {
                    for (int j = 0; j < Cols; j++) cells[i][j].Visible = false;
                    continue;
                }
                // A row that is shown follows its header's visibility, so columns hidden by
                // SetColumns stay hidden.
                for (int j = 0; j < Cols; j++) cells[i][j].Visible = lbHeads[j].Visible;
                int key = keysNow[i];
                string[] d;
                // A record missing from `loaded` becomes ten empty strings, and nulls become "".
                // Ten covers the highest field read here (d[9]), and the Length checks below
                // cannot meet null.
                if (!loaded.TryGetValue(key, out d)) d = new string[10];
                for (int x = 0; x < d.Length; x++) if (d[x] == null) d[x] = "";
                cells[i][0].Text = key.ToString();
                switch (stepNow)
                {
                    case StepHouse:
                        // { usetype, hhn, cta1, hs, n1..n5, payto }
                        cells[i][1].Text = d[1].Length == 0 ? "" : d[0];
                        cells[i][2].Text = d[1];
                        cells[i][3].Text = d[2];
                        cells[i][4].Text = d[1].Length == 0 ? "" : d[3];
                        // Field 9 is the paid-to date, shown as an ROC year/month or as "" when
                        // empty.
                        cells[i][5].Text = RocYM(d[9]);
                        break;
                    case StepCar:
                        // { t, sno, house tag, payto }
                        cells[i][1].Text = d[1].Length == 0 ? "" : d[0];
                        cells[i][2].Text = d[1];
                        cells[i][3].Text = d[2];
                        cells[i][4].Text = RocYM(d[3]);
                        break;
                    case StepBike:
                        // { sno, house tag, payto }
                        cells[i][1].Text = d[0];
                        cells[i][2].Text = d[1];
                        cells[i][3].Text = RocYM(d[2]);
                        break;
                    default:
                        // { st, bank, breach, accno, gold }
                        cells[i][1].Text = d[0];
                        cells[i][2].Text = d[1];
                        cells[i][3].Text = d[2];
                        cells[i][4].Text = d[3];
                        cells[i][5].Text = d[4];
                        break;
                }
            }
            lbPage.Text = "第 " + (p + 1) + " / " + PageCount() + " 頁";
        }

        /// <summary>Types text into box (row, col) of the grid (as the user does).</summary>
        public void SetCell(int row, int col, string text)
        {
            cells[row][col].Text = text ?? "";
        }

        private void Cell_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return) SelectNextControl((Control)sender, true, true, true, true);
        }

        private static string RocYM(string dt)
        {
            // An empty date stays empty; any other date goes through SqlFunc.TimeToRocYM.
            if (string.IsNullOrEmpty(dt)) return "";
            return SqlFunc.TimeToRocYM(dt);
        }

        /// <summary>ROC "Y/M" to 'yyyy-MM-01'; "" gives the no-date value; null when not a month.</summary>
        public static string RocYMToDate(string s)
        {
            // An empty box gives "1911-01-01", the value the code stores for no date; the import
            // also uses it for own seats.
            s = (s ?? "").Trim();
            if (s.Length == 0) return "1911-01-01";
            // The year and month may be split by "/", "." or "-"; empty pieces are dropped, and
            // pieces after the second are ignored.
            string[] p = s.Split(new[] { '/', '.', '-' }, StringSplitOptions.RemoveEmptyEntries);
            int y, m;
            if (p.Length < 2 || !int.TryParse(p[0], out y) || !int.TryParse(p[1], out m)) return null;
            // A year of 1911 or later is taken as Western and turned into an ROC year. For
            // example, "113/1" and "2024-1" both give 2024-01-01, while "113", "0/5" and "113/13"
            // give null.
            if (y >= 1911) y -= 1911;
            if (y <= 0 || y > 999 || m < 1 || m > 12) return null;
            return (y + 1911).ToString("0000", CultureInfo.InvariantCulture) + "-" + m.ToString("00", CultureInfo.InvariantCulture) + "-01";
        }

        #endregion

        #region 存檔

        /// <summary>
        /// Saves the page on screen through the step's save (SaveTask11/12/13, SaveTaskMainBank),
        /// then checks for duplicate numbers and moves the step reached on when the quota is met.
        /// 1 saved, &lt; 0 with msg.
        /// </summary>
        public int SavePage(out string msg)
        {
            // The Excel step has no page to save: it returns 0 with an empty message and writes
            // nothing.
            int r;
            switch (stepNow)
            {
                case StepHouse: r = SaveHouses(out msg); break;
                case StepCar: r = SaveCars(out msg); break;
                case StepBike: r = SaveBikes(out msg); break;
                case StepBank: r = SaveBanks(out msg); break;
                default: msg = ""; return 0;
            }
            // A failed check or save returns before the grid reloads, so the user's typing stays
            // on screen to be corrected.
            if (r < 0) return r;
            // These defaults apply to the bank step: no duplicate check, and it always counts as
            // full, so any successful bank save raises the step reached to 15.
            string dup = "0";
            bool full = true;
            switch (stepNow)
            {
                case StepHouse: dup = SqliteFunc.CheckTask11(); full = SqliteFunc.CheckTaskNum11(); break;
                case StepCar: dup = SqliteFunc.CheckTask12(); full = SqliteFunc.CheckTaskNum12(); break;
                case StepBike: dup = SqliteFunc.CheckTask13(); full = SqliteFunc.CheckTaskNum13(); break;
            }
            // Reloads the page from the database, so the grid shows what was stored (uppercased
            // numbers, dates in the ROC form).
            ShowPage(pageNow);
            UpdateInfo();
            // Any result other than "0" reports duplicates. Its first two characters are dropped
            // and commas get a space. The page stays saved, but the step reached does not move.
            if (dup != "0")
            {
                msg = (stepNow == StepHouse ? "戶號重複: " : "車位號重複: ") + dup.Substring(2).Replace(",", ", ");
                return -10;
            }
            // A full quota moves the step reached to the next step: households to 12, cars to 13,
            // bikes to 14, banks to 15.
            if (full) StepReached(stepNow + 1);
            msg = "存檔完成~";
            return 1;
        }

        private bool Num(string s, out double v)
        {
            // Parses with the invariant culture, so "32.5" and "1e2" pass, while "32,5" and an
            // empty string fail.
            return double.TryParse((s ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
        }

        private int SaveHouses(out string msg)
        {
            // Only the rows on screen are collected, and the first invalid row stops the whole
            // save before anything is written. Codes: -1 a cleared number, -2 the type, -3 the
            // size, -4 the date, -9 the write.
            Dictionary<int, string[]> dats = new Dictionary<int, string[]>();
            for (int i = 0; i < keysNow.Length; i++)
            {
                int key = keysNow[i];
                string[] old;
                // A record not read gets ten empty fields, so old[1] and old[4..8] below always
                // exist.
                if (!loaded.TryGetValue(key, out old)) old = new[] { "", "", "", "", "", "", "", "", "", "" };
                // Household numbers are stored uppercased, so "a12" is saved as "A12".
                string hhn = cells[i][2].Text.Trim().ToUpper();
                if (hhn.Length == 0)
                {
                    // A row whose stored number was cleared is rejected, so a household cannot be
                    // removed from this grid. A row that was blank and is still blank is skipped
                    // and not sent.
                    if (old[1].Length > 0) { msg = "第 " + key + " 筆 戶號不可空白!!"; return -1; }
                    continue;
                }
                string ut = cells[i][1].Text.Trim();
                // An empty type means 0, and an empty size means 0.
                if (ut.Length == 0) ut = "0";
                if (ut != "0" && ut != "1" && ut != "2" && ut != "3") { msg = "第 " + key + " 筆 類別需為 0-3!!"; return -2; }
                string hs = cells[i][4].Text.Trim();
                double hsv;
                if (hs.Length == 0) hs = "0";
                if (!Num(hs, out hsv) || hsv < 0) { msg = "第 " + key + " 筆 坪數錯誤!!"; return -3; }
                string payto = RocYMToDate(cells[i][5].Text);
                if (payto == null) { msg = "第 " + key + " 筆 繳至年月錯誤 (例: 113/1)!!"; return -4; }
                // Fields 4 to 8 are not on the grid, so they are copied from the stored record.
                dats[key] = new[] { ut, hhn, cells[i][3].Text.Trim(), hs, old[4], old[5], old[6], old[7], old[8], payto };
            }
            if (SqliteFunc.SaveTask11(dats) < 0) { msg = "住戶資料 存檔失敗!!"; return -9; }
            msg = "";
            return 1;
        }

        /// <summary>A household number typed for a seat must exist ("" = not rented).</summary>
        private bool HouseOk(string tag)
        {
            // An empty household number is accepted; otherwise SqliteFunc.GetHouseIDFormTag must
            // return 0 or more.
            return tag.Length == 0 || SqliteFunc.GetHouseIDFormTag(tag) >= 0;
        }

        private int SaveCars(out string msg)
        {
            Dictionary<int, string[]> dats = new Dictionary<int, string[]>();
            for (int i = 0; i < keysNow.Length; i++)
            {
                int key = keysNow[i];
                string[] old;
                // A missing record defaults to type "0" with no number, so old[1] is "" and an
                // empty row is skipped.
                if (!loaded.TryGetValue(key, out old)) old = new[] { "0", "", "", "" };
                string sno = cells[i][2].Text.Trim().ToUpper();
                if (sno.Length == 0)
                {
                    if (old[1].Length > 0) { msg = "第 " + key + " 筆 車位號不可空白!!"; return -1; }
                    continue;
                }
                string t = cells[i][1].Text.Trim();
                if (t.Length == 0) t = "0";
                if (t != "0" && t != "1" && t != "2" && t != "3") { msg = "第 " + key + " 筆 類型需為 0-3!!"; return -2; }
                string tag = cells[i][3].Text.Trim().ToUpper();
                // The first unknown household number on the page stops the save with -3, before
                // any seat is written.
                if (!HouseOk(tag)) { msg = "查無此戶號!! [ " + tag + " ]"; return -3; }
                string payto = RocYMToDate(cells[i][4].Text);
                if (payto == null) { msg = "第 " + key + " 筆 繳至年月錯誤 (例: 113/1)!!"; return -4; }
                dats[key] = new[] { t, sno, tag, payto };
            }
            if (SqliteFunc.SaveTask12(dats) < 0) { msg = "汽車車位 存檔失敗!!"; return -9; }
            msg = "";
            return 1;
        }

        private int SaveBikes(out string msg)
        {
            Dictionary<int, string[]> dats = new Dictionary<int, string[]>();
            for (int i = 0; i < keysNow.Length; i++)
            {
                int key = keysNow[i];
                string[] old;
                if (!loaded.TryGetValue(key, out old)) old = new[] { "", "", "" };
                string sno = cells[i][1].Text.Trim().ToUpper();
                if (sno.Length == 0)
                {
                    // For bike seats the number is field 0, not field 1 as for cars.
                    if (old[0].Length > 0) { msg = "第 " + key + " 筆 車位號不可空白!!"; return -1; }
                    continue;
                }
                string tag = cells[i][2].Text.Trim().ToUpper();
                if (!HouseOk(tag)) { msg = "查無此戶號!! [ " + tag + " ]"; return -3; }
                string payto = RocYMToDate(cells[i][3].Text);
                if (payto == null) { msg = "第 " + key + " 筆 繳至年月錯誤 (例: 113/1)!!"; return -4; }
                dats[key] = new[] { sno, tag, payto };
            }
            if (SqliteFunc.SaveTask13(dats) < 0) { msg = "機車車位 存檔失敗!!"; return -9; }
            msg = "";
            return 1;
        }

        private int SaveBanks(out string msg)
        {
            // All ten accounts on screen are saved, including unused ones; none is skipped.
            Dictionary<int, string[]> banks = new Dictionary<int, string[]>();
            for (int i = 0; i < keysNow.Length; i++)
            {
                int key = keysNow[i];
                string st = cells[i][1].Text.Trim();
                if (st.Length == 0) st = "0";
                // An empty use flag means 0; only 0 and 1 pass, and a bank name is needed only
                // when the flag is 1.
                if (st != "0" && st != "1") { msg = "帳戶 " + key + " 使用需為 0 或 1!!"; return -1; }
                string bank = cells[i][2].Text.Trim();
                if (st == "1" && bank.Length == 0) { msg = "帳戶 " + key + " 請輸入銀行!!"; return -2; }
                // Thousands commas are removed before parsing, so "1,200,000" is stored as
                // "1200000". A sign is accepted, and a value outside int range fails with -3.
                string gold = cells[i][5].Text.Trim().Replace(",", "");
                if (gold.Length == 0) gold = "0";
                int g;
                if (!int.TryParse(gold, NumberStyles.Integer, CultureInfo.InvariantCulture, out g)) { msg = "帳戶 " + key + " 餘額錯誤!!"; return -3; }
                banks[key] = new[] { st, bank, cells[i][3].Text.Trim(), cells[i][4].Text.Trim(), g.ToString(CultureInfo.InvariantCulture) };
            }
            if (SqliteFunc.SaveTaskMainBank(banks) < 0) { msg = "銀行帳戶 存檔失敗!!"; return -9; }
            msg = "";
            return 1;
        }

        /// <summary>The wizard step reached moves on (never back).</summary>
        private void StepReached(int s)
        {
            // The step reached only grows. Saving a full household page at step 13 asks for 12 and
            // does nothing, and a failed write leaves the value in memory unchanged.
            if (GlobalState.cfgStepNo >= s) return;
            if (SqliteFunc.SaveTaskStepNo(s) < 0) return;
            GlobalState.cfgStepNo = s;
            // cfgapp[13] is kept the same as cfgStepNo, because LoadBase and FormMain read the
            // step from it.
            if (GlobalState.cfgapp != null) GlobalState.cfgapp[13] = s.ToString();
        }

        private void UpdateInfo()
        {
            string text;
            switch (stepNow)
            {
                case StepHouse: text = SqliteFunc.GetTaskInfo11(); break;
                case StepCar: text = SqliteFunc.GetTaskInfo12(); break;
                case StepBike: text = SqliteFunc.GetTaskInfo13(); break;
                // The bank and Excel steps show no progress text.
                default: text = ""; break;
            }
            info.SetInfo(stepNames[Array.IndexOf(stepNos, stepNow)], text);
        }

        /// <summary>
        /// The end of the wizard: every household, car seat and bike seat of the quotas entered,
        /// no number twice, and the bank accounts saved. Then step 50 and the menus. 1 done, &lt; 0 with msg.
        /// </summary>
        public int Finish(out string msg)
        {
            // The checks run in this order, and the first one that fails gives the result and the
            // message.
            if (!SqliteFunc.CheckTaskNum11()) { msg = "住戶資料尚未完成 " + SqliteFunc.GetTaskInfo11(); return -1; }
            if (SqliteFunc.CheckTask11() != "0") { msg = "戶號重複: " + SqliteFunc.CheckTask11().Substring(2); return -2; }
            if (!SqliteFunc.CheckTaskNum12()) { msg = "汽車車位尚未完成 " + SqliteFunc.GetTaskInfo12(); return -3; }
            if (!SqliteFunc.CheckTaskNum13()) { msg = "機車車位尚未完成 " + SqliteFunc.GetTaskInfo13(); return -4; }
            if (SqliteFunc.CheckTask12() != "0") { msg = "車位號重複: " + SqliteFunc.CheckTask12().Substring(2); return -5; }
            // Needs a step reached of 15 or more, which only a successful bank-step save sets; an
            // import alone stops at 14.
            if (GlobalState.cfgStepNo <= StepBank) { msg = "請先完成 銀行帳戶 設定!!"; return -6; }
            if (SqliteFunc.SaveTaskStepNo(StepDone) < 0) { msg = "存檔失敗!!"; return -9; }
            GlobalState.cfgStepNo = StepDone;
            if (GlobalState.cfgapp != null) GlobalState.cfgapp[13] = StepDone.ToString();
            msg = "設定完成~";
            // Close raises FormClosed, which clears Core; the rest of the method still runs on
            // this instance.
            Close();
            // The menus of the main window (built by its load) take the wizard's place.
            if (FormMain.Core != null && !FormMain.Core.IsDisposed && FormMain.Core.Visible) FormMain.Core.ShowWindow();
            return 1;
        }

        #endregion

        #region Excel

        private void UpdateExcelInfo()
        {
            // The counts are read by position: 0 households, 1 own car seats, 2 own bike seats, 3
            // public car seats, 4 public bike seats.
            string[] n = SqliteFunc.GetXlsData();
            string cmn = GlobalState.cfgapp != null ? GlobalState.cfgapp[3] : "";
            lbExcel.Text = "社區名稱: " + cmn + "\r\n\r\n住戶: " + n[0] + " 戶\r\n自有汽車位: " + n[1] + "　自有機車位: " + n[2]
                + "\r\n公有汽車位: " + n[3] + "　公有機車位: " + n[4]
                + "\r\n\r\n匯出社區資料表, 填好後匯入: 全部住戶與車位資料將以資料表取代。";
        }

        /// <summary>
        /// Writes the community workbook: the name on row 1, the counts on row 2, the column heads
        /// on row 4 and one row a household from row 5 (GetXlsDataContent). 1 written, &lt; 0 with msg.
        /// </summary>
        public int ExportXls(string path, out string msg)
        {
            try
            {
                string[] n = SqliteFunc.GetXlsData();
                List<string[]> rows = SqliteFunc.GetXlsDataContent();
                using (XSSFWorkbook wb = new XSSFWorkbook())
                {
                    ISheet sh = wb.CreateSheet("社區資料");
                    NPOIFunc.PutCell(sh, 0, 0, "社區名稱");
                    NPOIFunc.PutCell(sh, 0, 1, GlobalState.cfgapp != null ? GlobalState.cfgapp[3] : "");
                    // Row 2 holds label and value pairs, which fill columns 0 to 9 of the second
                    // row.
                    string[] cnt = { "住戶", n[0], "自有汽車位", n[1], "自有機車位", n[2], "公有汽車位", n[3], "公有機車位", n[4] };
                    for (int j = 0; j < cnt.Length; j++) NPOIFunc.PutCell(sh, 1, j, cnt[j]);
                    for (int j = 0; j < XlsHeads.Length; j++) NPOIFunc.PutCell(sh, 3, j, XlsHeads[j]);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        // Each row is cut at the shorter of the 22 headers and the row's own
                        // length, and rows start under the headers at sheet row 5.
                        for (int j = 0; j < XlsHeads.Length && j < rows[i].Length; j++) NPOIFunc.PutCell(sh, 4 + i, j, rows[i][j]);
                    }
                    // FileMode.Create replaces an existing file of the same name.
                    using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        wb.Write(fs);
                    }
                }
                msg = "已匯出 " + rows.Count + " 戶: " + Path.GetFileName(path);
                return 1;
            }
            catch (Exception e)
            {
                // Any failure while reading the data or writing the file is logged, and the
                // exception text is put in the message.
                ErrorFunc.LogError("[匯出社區資料表] " + e.Message, PublicVar.ErrNoTask);
                msg = "匯出失敗!! " + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Reads a community workbook (ExportXls's layout) and replaces the community's name,
        /// households and seats with it (SaveTaskMainExcelAppCfg). Households take the numbers
        /// 1..n in the sheet's order; seat cells hold one or more numbers split by "/". The seat
        /// quotas become the numbers of public seats read. 1 imported, &lt; 0 with msg.
        /// </summary>
        public int ImportXls(string path, out string msg)
        {
            ISheet sh;
            try
            {
                // FileShare.ReadWrite lets the file be read while another program has it open for
                // writing. WorkbookFactory reads both .xls and .xlsx, and only the first sheet is
                // used.
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    IWorkbook wb = WorkbookFactory.Create(fs);
                    sh = wb.GetSheetAt(0);
                }
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[匯入社區資料表] " + e.Message, PublicVar.ErrNoTask);
                msg = "無法讀取資料表!!";
                return -1;
            }
            int head = -1;
            // The header row is the first of sheet rows 1 to 21 whose fourth column reads "戶號".
            // ExportXls puts it on row 4, and this search also accepts rows added above it.
            for (int r = 0; r <= Math.Min(sh.LastRowNum, 20); r++)
            {
                if (NPOIFunc.GetCell(sh, r, 3) == "戶號") { head = r; break; }
            }
            if (head < 0) { msg = "資料表格式錯誤: 找不到 戶號 欄!!"; return -2; }
            string cmn = NPOIFunc.GetCell(sh, 0, 1);
            // An empty B1 keeps the community's current name.
            if (cmn.Length == 0 && GlobalState.cfgapp != null) cmn = GlobalState.cfgapp[3];

            Dictionary<int, string[]> hhns = new Dictionary<int, string[]>();
            Dictionary<int, string[]> seats = new Dictionary<int, string[]>();
            HashSet<string> hhnSeen = new HashSet<string>();
            HashSet<string> snoSeen = new HashSet<string>();
            int cars = 0, bikes = 0;
            for (int r = head + 1; r <= sh.LastRowNum; r++)
            {
                string hhn = NPOIFunc.GetCell(sh, r, 3).ToUpper();
                // Rows with no household number are skipped, so blank or trailing lines do not
                // stop the import.
                if (hhn.Length == 0) continue;
                // The row number as Excel shows it (one-based), used in every message.
                int line = r + 1;
                // Numbers are compared uppercased, so "a1" and "A1" in two rows count as
                // duplicates.
                if (!hhnSeen.Add(hhn)) { msg = "第 " + line + " 列 戶號重複: " + hhn; return -3; }
                string[] c = new string[22];
                for (int j = 0; j < c.Length; j++) c[j] = NPOIFunc.GetCell(sh, r, j);
                // Households are numbered by the rows kept. Data on sheet rows 5, 7 and 8 become
                // households 1, 2 and 3.
                int idx = hhns.Count + 1;
                // The workbook swaps types 0 and 1 (GetXlsDataContent); back again here.
                string ut = c[1] == "0" ? "1" : c[1] == "1" ? "0" : c[1].Length == 0 ? "0" : c[1];
                // After the swap, an empty cell means type 0; any value other than 0 to 3 stops
                // the import.
                if (ut != "0" && ut != "1" && ut != "2" && ut != "3") { msg = "第 " + line + " 列 類別錯誤!!"; return -4; }
                double hs;
                // An empty size is stored as "0"; any other value must parse, and it is stored as
                // written.
                string hsText = c[7].Length == 0 ? "0" : c[7];
                if (!Num(hsText, out hs)) { msg = "第 " + line + " 列 坪數錯誤!!"; return -5; }
                string payto = RocYMToDate(c[14]);
                string payCar = RocYMToDate(c[19]);
                string payBike = RocYMToDate(c[21]);
                // The household, public car and public bike dates are all checked. Empty cells
                // give the no-date value, and one bad date stops the whole import before anything
                // is written.
                if (payto == null || payCar == null || payBike == null) { msg = "第 " + line + " 列 繳至年月錯誤 (例: 113/1)!!"; return -6; }
                string[] h = new string[22];
                // All 22 cells are copied, and then the number, type, household number, size and
                // date are replaced with their checked values.
                for (int j = 0; j < h.Length; j++) h[j] = c[j];
                h[0] = idx.ToString(CultureInfo.InvariantCulture);
                h[1] = ut;
                h[3] = hhn;
                h[7] = hsText;
                h[14] = payto;
                hhns[idx] = h;

                // The seat's name is the owner's (column 4), or the contact's (column 5) when the
                // owner cell is empty.
                string cn = c[4].Length > 0 ? c[4] : c[5];
                // Own seats: types 0-4 in columns 9-13; public: types 0-3 in 15-18 and bikes in 20.
                for (int t = 0; t < 5; t++)
                {
                    // Own seats get "0" in field 0 and no date. Type t is the column offset, so a
                    // cell "A1/A2" under column 9 makes two type-0 seats for this household.
                    foreach (string sno in SplitSeats(c[9 + t]))
                    {
                        // One set checks every seat cell of every row, so a seat number may appear
                        // only once in the whole sheet, own or public, car or bike.
                        if (!snoSeen.Add(sno)) { msg = "第 " + line + " 列 車位號重複: " + sno; return -7; }
                        // Seats are numbered 1, 2, 3 ... across all households in sheet order.
                        seats[seats.Count + 1] = new[] { "0", t.ToString(), sno, h[0], cn, c[6], "1911-01-01" };
                    }
                }
                for (int t = 0; t < 5; t++)
                {
                    // Public types 0 to 3 read columns 15 to 18 and take the car date; type 4
                    // reads column 20 and takes the bike date.
                    string cell = t < 4 ? c[15 + t] : c[20];
                    foreach (string sno in SplitSeats(cell))
                    {
                        if (!snoSeen.Add(sno)) { msg = "第 " + line + " 列 車位號重複: " + sno; return -7; }
                        seats[seats.Count + 1] = new[] { "1", t.ToString(), sno, h[0], cn, c[6], t < 4 ? payCar : payBike };
                        // Only public seats are counted, and these counts become the new seat
                        // quotas.
                        if (t < 4) cars++; else bikes++;
                    }
                }
            }
            // A sheet with no household rows writes nothing.
            if (hhns.Count == 0) { msg = "資料表沒有住戶資料!!"; return -8; }
            if (SqliteFunc.SaveTaskMainExcelAppCfg(new[] { cmn, hhns.Count.ToString(CultureInfo.InvariantCulture) }, hhns, seats) < 0)
            {
                msg = "匯入失敗!!";
                return -9;
            }
            // For example, two rows with public car cells "P1/P2" and "P3" set the car quota to 3;
            // own seats do not change the quotas.
            SqliteFunc.SaveTaskSeatMax(cars, bikes);
            // In admin mode the community registry's name is left as it was.
            if (!GlobalState.adminMode) SqliteFunc.DbMainSetName(SqliteFunc.cfgDbNo, cmn);
            // Reloads cfgapp and the quotas, so RowMax and the info panel follow the imported
            // counts.
            FormInit.LoadBase();
            // Moves the step reached to at least 14. The bank step must still be saved before
            // Finish accepts.
            StepReached(StepBank);
            UpdateExcelInfo();
            UpdateInfo();
            msg = "已匯入 " + hhns.Count + " 戶, " + seats.Count + " 個車位~";
            return 1;
        }

        private static List<string> SplitSeats(string cell)
        {
            List<string> list = new List<string>();
            // "/", "," and "、" all separate numbers. For example, "a1 / b2,,c3" gives A1, B2 and
            // C3, and null or "" gives an empty list.
            foreach (string s in (cell ?? "").Split(new[] { '/', ',', '、' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string t = s.Trim().ToUpper();
                if (t.Length > 0) list.Add(t);
            }
            return list;
        }

        #endregion

        private void FormTaskMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The static references are cleared only while they still point at this instance, so a
            // newer instance keeps its own.
            if (Core == this) Core = null;
            if (GlobalState.formTaskInfo == info) GlobalState.formTaskInfo = null;
        }
    }
}
