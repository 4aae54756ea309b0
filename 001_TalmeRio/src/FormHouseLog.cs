/*
 * Shows a single, reused child window of the main form that lists the current month's balance log
 * entries for one house id as text in one text box. ShowWindow creates the instance on first use,
 * then places it and reloads the log on every call. CloseWindow only hides it.
 */
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BorderStyle = System.Windows.Forms.BorderStyle;

namespace TalmeRio
{
    public partial class FormHouseLog : Form
    {
        public static FormHouseLog Core;

        TextBox[] txsHBalance;
       
        public FormHouseLog()
        {
            InitializeComponent();
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            // FormMain.Core must already exist, because the form is attached to it as an MDI child
            // during construction.
            MdiParent = FormMain.Core;
            Core = this;
            Init();
        }

        public static void ShowWindow(int hhni)
        {
            if (Core == null) Core = new FormHouseLog();
            Core.Show();
            // The position and the log are refreshed on every call, so calling again with another
            // id replaces the entries shown.
            Core.Location = new Point(617, 250);
            Core.LoadLog(hhni);
            Core.BringToFront();
        }
        public static void CloseWindow()
        {
            // Does nothing if the window was never created; otherwise it hides the window without
            // disposing it, so Core stays usable.
            if (Core == null) return;
            Core.Hide();            
        }
        void Init()
        {
            txsHBalance = new TextBox[1];
            txsHBalance[0] = ToolUI.MakeTextBox(new Size(560, 78), new Point(122, 15), Color.FromArgb(255, 68, 101, 140),
            Color.FromArgb(255, 218, 218, 218), 14, (int)BorderStyle.FixedSingle, true, true, 0, 1000, 0);
            txsHBalance[0].ScrollBars = ScrollBars.Vertical;
            txsHBalance[0].AutoSize = true;
            this.Controls.Add(txsHBalance[0]);

        }
        public void LoadLog(int hhni)
        {
            List<string[]> logs = SqliteFunc.GetHBanlanceLog(hhni);
            txsHBalance[0].Text = "";
            string listLog ="";
            //只有查本月
            foreach (var item in logs)
            {
                // Rows whose item[4] is not in the current month are skipped. Each kept row
                // becomes one line built by HouseLogMix from columns 0 and 1, parsed as integers,
                // and columns 2 and 4, and each line ends with CRLF. If no rows are kept, the box
                // stays empty.
                if (SqlFunc.IsMonthNow(item[4]))
                {
                    listLog += GlobalState.HouseLogMix(Convert.ToInt32(item[0]), item[2], item[4], Convert.ToInt32(item[1]))+ "\r\n";
                }
            }
            txsHBalance[0].Text = listLog;
        }
    }
}
