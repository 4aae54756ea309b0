using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// The start-up form that Program.Main runs. It sets the base paths and the PDF
    /// font, opens the community registry, shows the terms (FormCopyRight) and either the
    /// community menu (FormDbOpt; always when sf.txt exists, or when no community was opened
    /// before) or the community opened last. After a community is picked (FormDbOpt.OptDb →
    /// SqliteFunc.InitOpt → RunBase) it loads that community and goes on to the first-run setup
    /// (FormFirst) for a new community or to FormMain. It stays as the small launcher window
    /// behind them; FormMain_Load hides it and closing FormMain closes it, which ends the program.
    /// </summary>
    public class FormInit : Form
    {
        // Set when the form is made; FormDbOpt, FormMain and GlobalFunc reach it through here.
        public static FormInit Core;

        static bool fontRegistered;

        private ImgBn[] bns;
        private Label lbTitle;
        private Label lbMsg;

        // Program.cs: Application.Run(new FormInit())
        public FormInit()
        {
            Core = this;
            GlobalState.InitBase();
            GlobalState.InitFont();
            RegisterPdfFont();
            try
            {
                SqliteFunc.DbMainInit();
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[社區選單] " + e.Message, PublicVar.ErrNoDB);
            }

            SuspendLayout();
            Text = PublicVar.appTitle;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(40, 140);
            ClientSize = new Size(400, 420);
            BackColor = Color.FromArgb(255, 1, 40, 50);
            BackgroundImage = Properties.Resources.star_back;
            BackgroundImageLayout = ImageLayout.None;
            DoubleBuffered = true;

            lbTitle = new Label();
            lbTitle.AutoSize = false;
            lbTitle.BackColor = Color.Transparent;
            lbTitle.ForeColor = Color.FromArgb(255, 153, 207, 222);
            lbTitle.Font = ToolFont.GetFont(22, FontStyle.Bold);
            lbTitle.TextAlign = ContentAlignment.MiddleCenter;
            lbTitle.Location = new Point(0, 30);
            lbTitle.Size = new Size(400, 50);
            lbTitle.Text = PublicVar.appTitle;
            Controls.Add(lbTitle);

            lbMsg = new Label();
            lbMsg.AutoSize = false;
            lbMsg.BackColor = Color.Transparent;
            lbMsg.ForeColor = Color.FromArgb(255, 173, 173, 173);
            lbMsg.Font = ToolFont.GetFont(11, FontStyle.Regular);
            lbMsg.TextAlign = ContentAlignment.MiddleCenter;
            lbMsg.Location = new Point(0, 85);
            lbMsg.Size = new Size(400, 30);
            var asm = System.Reflection.Assembly.GetExecutingAssembly();
            lbMsg.Text = "v" + asm.GetName().Version;
            Controls.Add(lbMsg);
            // The engineering tool (工程表單, FormAdmin) opens on a double-click of the version line.
            lbMsg.DoubleClick += (s, e) => FormAdmin.ShowWindow();

            // 0 the community menu, 1 the terms, 2 end the program.
            bns = new ImgBn[3];
            ResBox.Clear();
            bns[0] = new ImgBn("star_b3", new Size(240, 60), new Point(80, 150));
            bns[1] = new ImgBn("star_b4", new Size(240, 60), new Point(80, 230));
            bns[2] = new ImgBn("star_b5", new Size(240, 60), new Point(80, 310));
            string[] names = { "社區選單", "同意條款", "結束程式" };
            for (int i = 0; i < bns.Length; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                bns[i].BackColor = Color.Transparent;
                Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("22.zip");
            ResBox.ImgBnInit();
            for (int i = 0; i < bns.Length; i++) bns[i].SetLabel(names[i], Color.FromArgb(255, 1, 40, 50), 16);
            ResumeLayout(false);

            Shown += FormInit_Shown;
            FormClosed += FormInit_FormClosed;
        }

        /// <summary>
        /// The PDF font (GlobalState.FontPDF) registered with QuestPDF under the family name every
        /// report uses (GlobalState.FontName). Without the file the reports fall back to the system font.
        /// </summary>
        static void RegisterPdfFont()
        {
            if (fontRegistered) return;
            string path = GlobalState.FontPDF;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                path = Path.Combine(Directory.GetCurrentDirectory(), "font", "GenYoGothic-N.ttc");
            if (!File.Exists(path))
            {
                ErrorFunc.LogError("[字型] 找不到 " + path, PublicVar.ErrNoBase);
                return;
            }
            try
            {
                using (FileStream fs = File.OpenRead(path))
                {
                    QuestPDF.Drawing.FontManager.RegisterFontWithCustomName(GlobalState.FontName, fs);
                }
                fontRegistered = true;
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[字型] " + e.Message, PublicVar.ErrNoBase);
            }
        }

        private void FormInit_Shown(object sender, EventArgs e)
        {
            StartUp();
        }

        /// <summary>
        /// The terms, then the community menu when sf.txt asks for it or when no community was
        /// opened before; otherwise the community opened last.
        /// </summary>
        public void StartUp()
        {
            ShowTerms();
            int last = -1;
            if (!File.Exists("sf.txt"))
            {
                try
                {
                    last = SqliteFunc.DbMainGetLastDb();
                }
                catch (Exception e)
                {
                    ErrorFunc.LogError("[社區選單] " + e.Message, PublicVar.ErrNoDB);
                }
            }
            if (last > 0)
            {
                try
                {
                    SqliteFunc.InitOpt(last);
                }
                catch (Exception e)
                {
                    ErrorFunc.LogError("[開啟社區] " + e.Message, PublicVar.ErrNoDB);
                    FormDbOpt.ShowWindow();
                    return;
                }
                RunBase();
            }
            else
            {
                FormDbOpt.ShowWindow();
                // The terms stay above the menu until they are closed.
                if (FormCopyRight.Core != null && FormCopyRight.Core.Visible) FormCopyRight.Core.BringToFront();
            }
        }

        /// <summary>The terms (FormCopyRight); a closed one is made again.</summary>
        private static void ShowTerms()
        {
            if (FormCopyRight.Core != null && FormCopyRight.Core.IsDisposed) FormCopyRight.Core = null;
            FormCopyRight.ShowWindow();
        }

        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    FormDbOpt.ShowWindow();
                    break;
                case 1:
                    ShowTerms();
                    break;
                case 2:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Loads the open community for the start: its settings (cfgapp, wizard step, quotas), the
        /// rounding model and its log folder. FormMain_Load reads cfgapp[3] and cfgStepNo before
        /// it runs GlobalState.Init.
        /// </summary>
        public static void LoadBase()
        {
            if (!SqliteFunc.IsDbOpen()) SqliteFunc.Init();
            GlobalState.cfgapp = SqliteFunc.GetCfgApp();
            GlobalState.cfgStepNo = SqlFunc.GetNumIntNoErr(GlobalState.cfgapp[13]);
            GlobalState.PublicHouseMax = SqlFunc.GetNumIntNoErr(GlobalState.cfgapp[8]);
            GlobalState.PublicCarMax = SqlFunc.GetNumIntNoErr(GlobalState.cfgapp[14]);
            GlobalState.PublicBikeMax = SqlFunc.GetNumIntNoErr(GlobalState.cfgapp[15]);
            GlobalState.NukeConfig();
            string root = Directory.GetCurrentDirectory();
            string logDir = GlobalState.adminMode
                ? Path.Combine(root, "ms", "log", GlobalState.adminModeSn)
                : Path.Combine(root, "log", SqliteFunc.cfgDbNo.ToString());
            SqlFunc.FolderCreateCheck(logDir);
            ErrorFunc.LogForder = logDir;
        }

        /// <summary>True for a community whose first-run setup (FormFirst) is not done.</summary>
        public static bool IsNewCommunity()
        {
            return GlobalState.cfgStepNo <= 0;
        }

        // FormDbOpt.cs: after SqliteFunc.InitOpt(n), opens the DB and shows FormFirst or FormMain.
        public void RunBase()
        {
            try
            {
                LoadBase();
            }
            catch (Exception e)
            {
                ErrorFunc.LogError("[開啟社區] " + e.Message, PublicVar.ErrNoDB);
                SqliteFunc.CloseDb();
                FormAlert.Show("社區資料庫無法開啟!!", true);
                FormDbOpt.ShowWindow();
                return;
            }
            FormDbOpt.HideWindow();
            if (IsNewCommunity())
            {
                FormFirst.ShowWindow();
            }
            else
            {
                FormMain f = new FormMain();
                f.Show();
            }
        }

        // GlobalFunc.cs: the admin web list opens, no local community stays open.
        public void SetNoOpenDB()
        {
            FormDbOpt.HideWindow();
            if (FormFirst.Core != null) FormFirst.Core.Close();
            SqliteFunc.CloseDb();
            GlobalState.DBNowRoot = null;
            GlobalState.cfgapp = null;
            GlobalState.cfgStepNo = 0;
        }

        private void FormInit_FormClosed(object sender, FormClosedEventArgs e)
        {
            SqliteFunc.CloseDb();
            SqliteFunc.DbMainClose();
        }
    }
}
