/*
 * Lets the user tick which of the 45 income items, keys 1001 to 1045, count as temporary receipts,
 * and saves the ticked set. The constructor builds one checkbox per key in a dictionary. ShowPanel
 * refills each box's name and tick from SqliteFunc.GetCfgTmpBill every time the form is shown.
 * BnAcc saves only boxes that are both ticked and named through SaveCfgTmpBill, or hides the form
 * and hands over to FormCfgKind. A single instance is kept in Core, and ShowWindow reuses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 暫收款設定, FormHBalance button 1: ticks the income items (cfgkind 1001-1045) whose
    /// receipts are held as a household's temporary receipts (暫收款). 編輯項目 opens FormCfgKind,
    /// which brings this form back when it closes. One instance is reused through Core.
    /// </summary>
    public class FormCfgTmpBill : Form
    {
        /// <summary>
        /// Set at the end of the constructor. The buttons only Hide the form, so this instance
        /// stays usable for the next ShowWindow.
        /// </summary>
        public static FormCfgTmpBill Core;
        private ImgBn[] bns; // 0 close, 1 save, 2 edit the income items
        /// <summary>
        /// Keyed by the cfgkind number, so the rows read in ShowPanel and the keys saved in BnAcc
        /// map straight to boxes without an index shift.
        /// </summary>
        private readonly Dictionary<int, CheckBox> cks = new Dictionary<int, CheckBox>();

        public FormCfgTmpBill()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.FromArgb(255, 226, 226, 226);
            ClientSize = new Size(760, 600);
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            MdiParent = FormMain.Core;
            Label title = new Label
            {
                Text = "暫收款項目設定：勾選的收入項目，收款時列為住戶暫收款",
                Location = new Point(20, 12),
                Size = new Size(640, 30),
                Font = new Font("微軟正黑體", 14f, FontStyle.Bold),
                ForeColor = Color.FromArgb(255, 39, 110, 130)
            };
            Controls.Add(title);
            // 45 items in three columns of 15.
            for (int i = 0; i < 45; i++)
            {
                // Column is i / 15 and row is i % 15. For example, i = 17 gives column 1 and row
                // 2, which places the box at (30 + 240, 55 + 60) = (270, 115).
                CheckBox ck = new CheckBox
                {
                    Location = new Point(30 + (i / 15) * 240, 55 + (i % 15) * 30),
                    Size = new Size(230, 28),
                    Font = new Font("微軟正黑體", 12f),
                    ForeColor = Color.FromArgb(255, 45, 45, 45)
                };
                // Key 1001 + i, so i = 0 is 1001 and i = 44 is 1045.
                cks.Add(1001 + i, ck);
                Controls.Add(ck);
            }
            bns = new ImgBn[3];
            // The ResBox calls run in a fixed order: clear, register each button, run the archive,
            // then init. SetLabel is called only after ImgBnInit.
            ResBox.Clear();
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(709, 1));
            bns[1] = new ImgBn("public_b7", new Size(130, 74), new Point(610, 515));
            bns[2] = new ImgBn("public_a2", new Size(130, 50), new Point(460, 539));
            for (int i = 0; i < 3; i++)
            {
                // Each button passes its index as the tag string, which BnAcc converts back to an
                // int to choose its case.
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("2kind.zip");
            ResBox.ImgBnInit();
            bns[2].SetLabel("編輯項目", Color.FromArgb(255, 255, 255, 255), 12);
            Core = this;
        }

        // FormHBalance.cs, FormCfgKind.cs
        public static void ShowWindow()
        {
            if (Core == null) Core = new FormCfgTmpBill();
            Core.ShowPanel();
        }

        public void ShowPanel()
        {
            // Items without a name are hidden; names and ticks are read afresh on every show.
            foreach (KeyValuePair<int, string[]> k in SqliteFunc.GetCfgTmpBill())
            {
                // Rows whose key has no box are skipped. A box with no row keeps the text and tick
                // from the previous show.
                if (!cks.ContainsKey(k.Key)) continue;
                cks[k.Key].Text = k.Value[0];
                // Only the string "1" ticks the box; any other value unticks it.
                cks[k.Key].Checked = k.Value[1] == "1";
                cks[k.Key].Visible = k.Value[0].Length > 0;
            }
            Show();
            // The fixed position is applied after Show, so it is reset on every show.
            Location = new Point(279, 150);
            BringToFront();
        }

        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    Hide();
                    break;
                case 1:
                    List<int> kinds = new List<int>();
                    foreach (KeyValuePair<int, CheckBox> k in cks)
                        if (k.Value.Checked && k.Value.Text.Length > 0) kinds.Add(k.Key);
                    // A negative result shows an alert and leaves the form open, so the user's
                    // ticks are not lost.
                    if (SqliteFunc.SaveCfgTmpBill(kinds) < 0)
                    {
                        FormAlert.Show("存檔錯誤!!", true);
                        return;
                    }
                    Hide();
                    break;
                case 2:
                    Hide();
                    FormCfgKind.ShowWindow(true);
                    break;
            }
        }
    }
}
