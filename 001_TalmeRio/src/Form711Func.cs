using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TalmeRio
{
    // The convenience-store (7-11) operations window (bills, pay lists, statements and the hand entry):
    // make the fee bills (SMMakePay) and write them onto the blank slip form of step four, import
    // the store payment list (繳款清冊, SM4PayListAcc) and the bank income statement (收入統計表,
    // SM3PayYesAcc) from workbooks laid out as steps three and two describe, and key in one store
    // payment (Form711Keyin add mode). Imports that leave rows to check open Form711Review.
    public class Form711Func : Form
    {
        public static Form711Func Core = null;

        private const int BN_CLOSE = 0;
        private const int BN_ALL = 1;
        private const int BN_ONE = 2;
        private const int BN_SORT = 3;      // 3..5 sort by member number 1..3
        private const int BN_ITEM = 6;      // 6..11 the six fee items (SqlFunc.GetSMArpMain order)
        private const int BN_MAKE = 12;
        private const int BN_PAYLIST = 13;
        private const int BN_PAYYES = 14;
        private const int BN_KEYIN = 15;

        private const int TX_HHN = 0;
        private const int TX_NOTE = 1;
        private const int TX_MONTH = 2;     // 2..4 months of the fee, car rent and bike rent
        private const int TX_RESULT = 5;

        private ImgBn[] bns;
        private TextBoxPro[] txs;

        public Form711Func()
        {
            MdiParent = FormMain.Core;
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            BackColor = Color.FromArgb(255, 232, 232, 232);
            FormBorderStyle = FormBorderStyle.None;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(900, 640);
            Text = "Form711Func";
            Core = this;

            string[] labels = { "", "全部戶", "單一戶", "會員編號1", "會員編號2", "會員編號3",
                "管理費", "汽車租金", "機車租金", "絀額", "區權會折扣", "不計優惠",
                "產生繳費單", "匯入繳款清冊", "匯入收入統計表", "超商單筆入帳" };
            bns = new ImgBn[labels.Length];
            ResBox.Clear();
            bns[BN_CLOSE] = new ImgBn("public_b1", new Size(50, 28), new Point(849, 1));
            for (int i = 1; i < bns.Length; i++)
            {
                Point p;
                if (i < BN_SORT) p = new Point(20 + (i - 1) * 130, 50);
                else if (i < BN_ITEM) p = new Point(20 + (i - BN_SORT) * 130, 100);
                else if (i < BN_MAKE) p = new Point(20 + (i - BN_ITEM) * 140, 150);
                else p = new Point(20 + (i - BN_MAKE) * 215, 300);
                bns[i] = new ImgBn("hhod_b6", new Size(i < BN_MAKE ? 120 : 200, 40), p);
            }
            for (int i = 0; i < bns.Length; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
            }
            ResBox.ImgBnRun("21b1.zip");
            ResBox.ImgBnInit();
            for (int i = 0; i < bns.Length; i++)
            {
                bns[i].BackColor = Color.Transparent;
                bns[i].SetLabelText(labels[i]);
                Controls.Add(bns[i]);
            }
            // All or one household, and the member number the bills are sorted by, are radio
            // groups; the six fee items are plain toggles.
            for (int g = 0; g < 2; g++)
            {
                int from = g == 0 ? BN_ALL : BN_SORT, to = g == 0 ? BN_SORT : BN_ITEM;
                for (int i = from; i < to; i++)
                {
                    bns[i].SetOnOff();
                    bns[i].SetCanLock();
                    for (int j = from; j < to; j++) if (i != j) bns[i].AddXOR(bns[j]);
                }
            }
            for (int i = BN_ITEM; i < BN_MAKE; i++) bns[i].SetOnOff();

            string[] tips = { "戶號(單一戶)", "通知/備註", "管理費月份 例:113/5 或 113/5-113/6", "汽車租金月份", "機車租金月份", "" };
            txs = new TextBoxPro[tips.Length];
            for (int i = 0; i < txs.Length; i++)
            {
                bool result = i == TX_RESULT;
                Point p = i == TX_HHN ? new Point(290, 53) : i == TX_NOTE ? new Point(20, 200) : result ? new Point(20, 360) : new Point(20 + (i - TX_MONTH) * 290, 250);
                Size s = result ? new Size(860, 260) : new Size(i == TX_NOTE ? 860 : 280, 34);
                txs[i] = ToolUI.MakeTextBoxPro(s, p, Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, result, result, result ? 0 : 2, result ? 4000 : 200, i, 0);
                Controls.Add(txs[i].txtBox);
                txs[i].Init(0, tips[i], KeyPressType.All, false, false);
            }
            txs[TX_HHN].txtBox.CharacterCasing = CharacterCasing.Upper;
        }

        // Form711.cs, FormInComeMain.cs (both behind the lockSuper check)
        public static void ShowWindow()
        {
            if (Core == null) Core = new Form711Func();
            Core.PanelAcc();
            Core.Show();
            Core.Location = new Point(500, 200);
            Core.BringToFront();
        }

        // Starting state: all households, sorted by member number 1, management fee and 絀額 on,
        // this month.
        public void PanelAcc()
        {
            bns[BN_ALL].SetOpted();
            bns[BN_SORT].SetOpted();
            for (int i = BN_ITEM; i < BN_MAKE; i++) bns[i].SetOnOff(i == BN_ITEM || i == BN_ITEM + 3);
            txs[TX_HHN].SetValueAndNotReadOnly("");
            txs[TX_NOTE].SetValueAndNotReadOnly("");
            txs[TX_MONTH].SetValueAndNotReadOnly(SqlFunc.GetRocYM());
            txs[TX_MONTH + 1].SetValueAndNotReadOnly("");
            txs[TX_MONTH + 2].SetValueAndNotReadOnly("");
            txs[TX_RESULT].SetValueAndReadOnly("");
        }

        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case BN_CLOSE:
                    Hide();
                    break;
                case BN_MAKE:
                    MakePay();
                    break;
                case BN_PAYLIST:
                    string f1 = PickFile();
                    if (f1 != null) ImportPayList(f1);
                    break;
                case BN_PAYYES:
                    string f2 = PickFile();
                    if (f2 != null) ImportPayYes(f2);
                    break;
                case BN_KEYIN:
                    Form711Keyin.ShowWindowAdd();
                    break;
            }
        }

        private static string PickFile()
        {
            OpenFileDialog dlg = new OpenFileDialog() { Filter = "Excel|*.xls;*.xlsx" };
            if (dlg.ShowDialog() != DialogResult.OK) return null;
            if (NPOIFunc.IsFileLocked(dlg.FileName))
            {
                FormAlert.Show("該檔案開啟中!!請先關閉", true);
                return null;
            }
            return dlg.FileName;
        }

        private void ShowResult(string tx)
        {
            txs[TX_RESULT].SetValueAndReadOnly(tx);
            FormAlert.ShowMsg(tx, true);
        }

        private static bool MonthsOk(string v)
        {
            try
            {
                return SqlFunc.RocYMsToMBis(v)[0] > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 產生繳費單: bills for all households or one (SMMakePay), written onto the blank slip form
        /// when one was uploaded. Returns the bills made, -1 when nothing was.
        /// </summary>
        public int MakePay()
        {
            int[] cfg = new int[8];
            cfg[0] = bns[BN_ALL].GetOnOffState() == 1 ? 1 : 0;
            cfg[1] = 1;
            for (int i = 0; i < 3; i++) if (bns[BN_SORT + i].GetOnOffState() == 1) cfg[1] = i + 1;
            for (int i = 0; i < 6; i++) cfg[2 + i] = bns[BN_ITEM + i].GetOnOffState();
            string[] arps2 = new string[5];
            arps2[0] = txs[TX_HHN].GetValue().Trim();
            arps2[1] = txs[TX_NOTE].GetValue();
            for (int i = 0; i < 3; i++) arps2[2 + i] = txs[TX_MONTH + i].GetValue().Trim();

            if (cfg[0] == 0 && SqliteFunc.CheckHhnAndGetIdx(arps2[0]) < 0)
            {
                FormAlert.Show("戶號不存在!!", true);
                return -1;
            }
            if (cfg[2] + cfg[3] + cfg[4] == 0)
            {
                FormAlert.Show("請先選擇管理費或租金!!", true);
                return -1;
            }
            string[] names = { "管理費", "汽車租金", "機車租金" };
            for (int i = 0; i < 3; i++)
            {
                if (cfg[2 + i] == 1 && !MonthsOk(arps2[2 + i]))
                {
                    FormAlert.Show("請正確填寫(" + names[i] + "月份)", true);
                    return -1;
                }
            }

            FormLock.ShowWindow("");
            List<string[]> bills = SqliteFunc.SMMakePay(cfg, arps2, new string[0], new string[0], out int errCount, out List<string[]> msgs);
            FormLock.HideWindow();
            if (errCount < 0)
            {
                FormAlert.Show("資料庫執行錯誤!![SMMakePay]", true);
                return -1;
            }
            string tx = "產生繳費單 " + bills.Count + " 張";
            if (errCount > 0) tx += "，未產生 " + errCount + " 戶";
            foreach (string[] m in msgs) tx += "\r\n" + m[1] + " " + m[3];
            string file = WriteSlips(bills);
            if (file.Length > 0) tx += "\r\n繳費單檔案 " + file;
            ShowResult(tx);
            return bills.Count;
        }

        private static IWorkbook OpenBook(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                if (Path.GetExtension(path).ToLower() == ".xls") return new HSSFWorkbook(fs);
                return new XSSFWorkbook(fs);
            }
        }

        /// <summary>
        /// Fills the blank slip form (xls\n\R1.xls(x)) with each bill at the cells of step four:
        /// one workbook with a sheet per bill, or (GetSM5XLS off) a folder with a workbook per
        /// bill. Returns the file or folder written, "" when there is no form or no bill.
        /// </summary>
        public static string WriteSlips(List<string[]> bills)
        {
            string tpl = File.Exists(GlobalState.EXCELEmptyX) ? GlobalState.EXCELEmptyX : File.Exists(GlobalState.EXCELEmpty) ? GlobalState.EXCELEmpty : "";
            if (tpl.Length == 0 || bills.Count == 0) return "";
            string[] cells = SqliteFunc.GetSM5();
            Dictionary<int, string[]> pub = SqliteFunc.GetSM52();
            string ext = Path.GetExtension(tpl);
            string name = GlobalState.EXCELRoot + "繳費單" + DateTime.Now.ToString("yyyyMMddHHmmss");
            try
            {
                if (SqliteFunc.GetSM5XLS())
                {
                    IWorkbook wb = OpenBook(tpl);
                    for (int i = 0; i < bills.Count; i++)
                    {
                        ISheet sh = wb.CloneSheet(0);
                        wb.SetSheetName(wb.GetSheetIndex(sh), WorkbookUtil.CreateSafeSheetName((i + 1) + " " + bills[i][0]));
                        FillSlip(sh, bills[i], cells, pub);
                    }
                    wb.RemoveSheetAt(0);
                    using (FileStream fs = new FileStream(name + ext, FileMode.Create, FileAccess.Write)) wb.Write(fs);
                    return name + ext;
                }
                Directory.CreateDirectory(name);
                foreach (string[] b in bills)
                {
                    IWorkbook wb = OpenBook(tpl);
                    FillSlip(wb.GetSheetAt(0), b, cells, pub);
                    using (FileStream fs = new FileStream(Path.Combine(name, b[14] + ext), FileMode.Create, FileAccess.Write)) wb.Write(fs);
                }
                return name;
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("WriteSlips:" + ex.Message, 711);
                return "";
            }
        }

        // GetSM5 slot => bill slot of SMMakePay (-1: the household tag). Slots 0-13: 戶號, 會員編號
        // (1-3), 會員編號(4), 繳款人, 繳款人(王O明), 地址, 管理費, 清潔費, 汽車位租金, 機車位租金, 前期欠費,
        // 區權會折扣, 總計金額, 坪數; 14 機車清潔費; 15-18 汽車清潔 平面/子母/升降/循環.
        private static readonly int[] slipSlots = { -1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 16, 17, 23, 19, 20, 21, 22 };

        private static void FillSlip(ISheet sh, string[] bill, string[] cells, Dictionary<int, string[]> pub)
        {
            for (int i = 0; i < slipSlots.Length; i++)
            {
                string v = slipSlots[i] < 0 ? SqliteFunc.GetHouseTagFormID(SqlFunc.GetNumIntNoErr(bill[14])) : bill[slipSlots[i]];
                PutAt(sh, cells[i], v);
            }
            foreach (string[] p in pub.Values) PutAt(sh, p[0], p[2]);
        }

        private static void PutAt(ISheet sh, string cell, string v)
        {
            if (cell.Length == 0 || !ExcelFunc.ParseCellAddress(cell, out int row, out int col) || row < 0) return;
            NPOIFunc.PutCell(sh, row, col, v);
        }

        /// <summary>
        /// Rows of the sheet sheetNo (1 = first) read down from the cells given (one column each,
        /// starting at each cell's row); [0] is the sheet row number (1-based), then the values.
        /// Blank rows are skipped. null with err set when the file or sheet cannot be read.
        /// </summary>
        public static List<string[]> ReadRows(string path, string sheetNo, string[] cells, out string err)
        {
            err = "";
            ISheet sh;
            try
            {
                sh = OpenBook(path).GetSheetAt(SqlFunc.GetNumIntNoErr(sheetNo) - 1);
            }
            catch (Exception ex)
            {
                ErrorFunc.LogError("ReadRows:" + ex.Message, 711);
                err = "檔案或工作頁讀取異常!!";
                return null;
            }
            int[] rs = new int[cells.Length], cs = new int[cells.Length];
            for (int i = 0; i < cells.Length; i++)
            {
                if (!ExcelFunc.ParseCellAddress(cells[i] ?? "", out rs[i], out cs[i]) || rs[i] < 0 || cs[i] < 0)
                {
                    err = "匯入欄位尚未設定!!";
                    return null;
                }
            }
            List<string[]> rows = new List<string[]>();
            for (int k = 0; k <= sh.LastRowNum; k++)
            {
                string[] r = new string[cells.Length + 1];
                bool any = false;
                r[0] = (rs[0] + k + 1).ToString();
                for (int i = 0; i < cells.Length; i++)
                {
                    r[1 + i] = NPOIFunc.GetCell(sh, rs[i] + k, cs[i]);
                    if (r[1 + i].Length > 0) any = true;
                }
                if (any) rows.Add(r);
            }
            return rows;
        }

        /// <summary>
        /// A sheet date (2024-05-10, 2024/5/10, 113/5/10, 20240510 or 1130510) as yyyy-MM-dd; ""
        /// when it is none of these.
        /// </summary>
        public static string ToDate(string v)
        {
            string s = (v ?? "").Trim();
            if (s.Contains(" ")) s = s.Substring(0, s.IndexOf(' '));
            if (s.Length >= 7 && s.Length <= 8 && long.TryParse(s, out _))
                s = s.Substring(0, s.Length - 4) + "/" + s.Substring(s.Length - 4, 2) + "/" + s.Substring(s.Length - 2);
            try
            {
                return SqlFunc.ConvertDate(s.Replace('-', '/').Replace('.', '/'));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 匯入繳款清冊: the store payment list, laid out as step three (GetSM4). Each payment is
        /// matched to the household by its payer (member) number and settled by SM4PayListAcc;
        /// rows it could not settle open the review. Returns its result, null when nothing ran.
        /// </summary>
        public string[] ImportPayList(string path)
        {
            string[] cfg = SqliteFunc.GetSM4();
            List<string[]> rows = ReadRows(path, cfg[0], new string[] { cfg[1], cfg[2], cfg[3], cfg[4], cfg[5], cfg[6] }, out string err);
            if (rows == null)
            {
                FormAlert.Show(err, true);
                return null;
            }
            List<string[]> dats = new List<string[]>();
            foreach (string[] x in rows)
            {
                string dt = ToDate(x[1]);
                if (dt.Length == 0)
                {
                    FormAlert.Show("第 " + x[0] + " 列的 繳費日期 錯誤!!", true);
                    return null;
                }
                string due = x[5].Length > 0 ? x[5] : x[6];
                dats.Add(new string[] { SqliteFunc.GetSMHhniByNo(x[3]).ToString(), dt, x[2], x[3], x[4], due, x[6] });
            }
            FormLock.ShowWindow("");
            string[] res = SqliteFunc.SM4PayListAcc(dats);
            FormLock.HideWindow();
            ShowResult(res[2]);
            if (res[0] == "1" && Form711Review.CheckUploadTaskFin(true)) Form711Review.ShowWindow(true);
            return res;
        }

        /// <summary>
        /// 匯入收入統計表: the bank income statement, laid out as step two (GetSM3). A remittance
        /// is matched to its paid store bill by bill number (and pay date); one already booked is
        /// left out; the rest go to SM3PayYesAcc as unmatched and to the review. Returns its
        /// result, null when nothing ran.
        /// </summary>
        public string[] ImportPayYes(string path)
        {
            string[] cfg = SqliteFunc.GetSM3();
            List<string[]> rows = ReadRows(path, cfg[0], new string[] { cfg[1], cfg[2], cfg[3], cfg[4], cfg[5], cfg[6], cfg[7] }, out string err);
            if (rows == null)
            {
                FormAlert.Show(err, true);
                return null;
            }
            List<string[]> dats = new List<string[]>();
            List<string[]> noBill = new List<string[]>();
            List<int> used = new List<int>();
            int done = 0;
            foreach (string[] x in rows)
            {
                string dt = ToDate(x[1]);
                if (dt.Length == 0)
                {
                    FormAlert.Show("第 " + x[0] + " 列的 繳費日期 錯誤!!", true);
                    return null;
                }
                string dt2 = ToDate(x[2]);
                if (dt2.Length == 0) dt2 = dt;
                string no = x[5].Trim();
                string net = x[7].Length > 0 ? x[7] : x[6];
                string due = x[6].Length > 0 ? x[6] : net;
                int idx = no.Length == 0 ? -1 : SqliteFunc.SM3CheckPayBillNo(no, dt.Replace('-', '/'));
                if (idx < 0 && no.Length > 0) idx = SqliteFunc.SM3CheckPayBillNoList(no);
                if (idx >= 0 && !used.Contains(idx))
                {
                    used.Add(idx);
                    dats.Add(new string[] { idx.ToString(), dt, dt2, x[3], x[4], no, due, net });
                }
                else if (no.Length > 0 && (idx >= 0 || SqliteFunc.SM3CheckPayBillNoIsDone(no) >= 0))
                {
                    done++;
                }
                else
                {
                    int hhni = SqliteFunc.GetSMHhniByNo(x[4]);
                    string tag = hhni >= 0 ? SqliteFunc.GetHouseTagFormID(hhni) : "";
                    string msg = "銷帳:" + no + " 客戶:" + x[4] + " $" + net + " <無此銷帳編號>";
                    noBill.Add(new string[] { hhni.ToString(), dt, dt2, x[3], x[4], no, due, net, msg, tag });
                }
            }
            FormLock.ShowWindow("");
            string[] res = SqliteFunc.SM3PayYesAcc(dats, noBill);
            FormLock.HideWindow();
            string tx = res[2];
            if (done > 0) tx += "\r\n已入帳略過 " + done + " 筆";
            ShowResult(tx);
            FormInComeMain.SUpdateHtml(false);
            if (res[0] == "1" && Form711Review.CheckUploadTaskFin(false)) Form711Review.ShowWindow(false);
            return res;
        }
    }
}
