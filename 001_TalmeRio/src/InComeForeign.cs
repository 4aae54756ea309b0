/*
 * Holds plain report data and a few small WinForms helpers. InComeInfo pairs each integer group
 * key with a title and a list of string rows. InComeInfoComm's ToString returns its name, so when
 * it is placed in an ItemComboBox, GetNowName reads that name back. FormOut and FormViewInKind
 * each expose one shared instance through a static property that builds a new form when none
 * exists or the old one is disposed. FormStart shows itself as soon as it is constructed and stays
 * up until CloseForm closes and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 財產類別報表 (FormViewInCome.PropertyReport.cs) 的資料: itemType 為類別代碼 (insNo 常規動產, chaNo 現金/銀行,
    /// movNo 設備/資產, numNo 遞延科目), itemTitles 為各組的編號與名稱, itemOthers 為各組的明細列
    /// (類別, 日期, 項目, 金額)。
    /// </summary>
    public class InComeInfo
    {
        public string itemType = "";
        /// <summary>
        /// When groups are added through AddGroup, itemTitles and itemOthers share the same keys.
        /// </summary>
        public Dictionary<int, string> itemTitles = new Dictionary<int, string>();
        public Dictionary<int, List<string[]>> itemOthers = new Dictionary<int, List<string[]>>();

        public InComeInfo()
        {
        }

        public InComeInfo(string itemType)
        {
            // A null type becomes "", so through this constructor itemType is never null.
            this.itemType = itemType ?? "";
        }

        /// <summary>
        /// 加入一組 (編號, 名稱) 與其明細列。
        /// </summary>
        public void AddGroup(int key, string title, List<string[]> rows)
        {
            // Assigning through the indexer means a repeated key replaces the earlier title and
            // rows instead of throwing.
            itemTitles[key] = title ?? "";
            // A null row list is stored as an empty list, so readers can enumerate itemOthers[key]
            // without a null check.
            itemOthers[key] = rows ?? new List<string[]>();
        }
    }

    /// <summary>
    /// 財產類別報表的共用名稱 (科目代號與名稱)。
    /// </summary>
    public class InComeInfoComm
    {
        public int id;
        public string code = "";
        public string name = "";

        public InComeInfoComm()
        {
        }

        public InComeInfoComm(int id, string code, string name)
        {
            this.id = id;
            this.code = code ?? "";
            this.name = name ?? "";
        }

        public override string ToString()
        {
            // A ComboBox shows this text for the item, and ItemComboBox.GetNowName returns it.
            return name;
        }
    }

    /// <summary>
    /// 可取得目前選取名稱的下拉選單。
    /// </summary>
    public class ItemComboBox : ComboBox
    {
        public ItemComboBox()
        {
            // DropDownList stops free typing, so the user can only pick one of the listed items.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// 目前選取項目的名稱; 沒有選取時回傳輸入的文字。
        /// </summary>
        public string GetNowName()
        {
            if (SelectedItem != null) return SelectedItem.ToString();
            // Used when nothing is selected; the ?? keeps the result non-null.
            return Text ?? "";
        }
    }

    /// <summary>
    /// 傳票輸出的科目選擇視窗; fo 為共用的實例, cbItem 的選取名稱作為傳票的副標題。
    /// </summary>
    public class FormOut : Form
    {
        private static FormOut core;
        public ItemComboBox cbItem;

        public static FormOut fo
        {
            get
            {
                // Also rebuilds the form once it has been disposed, for example after it was
                // closed, so callers never receive a disposed form.
                if (core == null || core.IsDisposed) core = new FormOut();
                return core;
            }
            set
            {
                // Setting null makes the next get create a fresh form.
                core = value;
            }
        }

        public FormOut()
        {
            Text = "傳票輸出";
            cbItem = new ItemComboBox();
            cbItem.Location = new Point(12, 12);
            cbItem.Width = 240;
            Controls.Add(cbItem);
            // The width leaves the same 12-pixel margin on both sides of the combo box: 12 + 240 +
            // 12 = 264.
            ClientSize = new Size(264, 48);
        }
    }

    /// <summary>
    /// 依科目分類的收入明細: Core 為共用的實例, onrms 的鍵為科目編號 (千位為類別, 例如 3012 屬類別 3),
    /// 值為該科目的明細列 (項目, 筆數, 金額)。
    /// </summary>
    public class FormViewInKind : Form
    {
        private static FormViewInKind core;
        public Dictionary<int, List<string[]>> onrms = new Dictionary<int, List<string[]>>();

        public static FormViewInKind Core
        {
            get
            {
                // Same lazy rebuild as FormOut.fo: a missing or disposed form is replaced by a new
                // empty one, and the onrms data of the old form is lost.
                if (core == null || core.IsDisposed) core = new FormViewInKind();
                return core;
            }
            set
            {
                core = value;
            }
        }

        public FormViewInKind()
        {
            Text = "科目明細";
        }
    }

    /// <summary>
    /// 報表頁尾的分頁控制項 (外來報表 FormViewInCome.ForeignIncomeReports.cs 以其名稱計算列印頁數)。
    /// </summary>
    public static class TableFooter
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by every user; the Name is set so
        /// that a lookup by name can find it.
        /// </summary>
        public static TabControl tabcontrolPayDetail = new TabControl() { Name = "tabcontrolPayDetail" };
    }

    /// <summary>
    /// 產生報表時顯示的 "資料產生中" 提示視窗; 建立時即顯示, CloseForm 關閉。
    /// </summary>
    public class FormStart : Form
    {
        private readonly Label lbMsg;

        public FormStart(string msg)
        {
            // With no control box, the window has no close button, so it only goes away through
            // CloseForm.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ControlBox = false;
            Text = "";
            ClientSize = new Size(280, 80);
            lbMsg = new Label()
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = msg ?? "",
            };
            Controls.Add(lbMsg);
            try
            {
                // Refresh paints the message right away instead of waiting for the message loop,
                // so the text is visible even while the calling thread stays busy.
                Show();
                Refresh();
            }
            catch (Exception e)
            {
                // A failure to show is only logged, so the constructor still returns a usable
                // object.
                ErrorFunc.LogError("[FormStart] " + e.Message, 0);
            }
        }

        public void SetMsg(string msg)
        {
            lbMsg.Text = msg ?? "";
            // Repaints at once for the same reason as the Refresh in the constructor.
            lbMsg.Refresh();
        }

        public void CloseForm()
        {
            // Once the form is disposed, further calls do nothing.
            if (IsDisposed) return;
            Close();
            Dispose();
        }
    }
}
