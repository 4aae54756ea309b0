/*
 * Holds the layout constants, report fields and QuestPDF cell helpers that FormViewInCome's report
 * builders use to draw the A1 allocation table, the household deficit sheet and the voucher pages,
 * and adds a small PDF preview dialog. Cell helpers take a row position or counter and return a
 * styled container or add a styled cell, so a caller that passes one position to both the name and
 * the amount helper gets a matching background for the whole row. Report state lives in form
 * fields and in the nested data classes, and the compose methods read it when they run, so it must
 * be set before they are called. PdfShow and the PdfViewer dialog both read a finished PDF from
 * disk into memory and hand it to a PdfiumViewer control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Size = System.Drawing.Size;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// FormViewInCome 其餘的欄位、版面常數與儲存格輔助方法 (財務報表 A1 分攤表、住戶絀額明細表、
    /// 外來的收入明細表), 以及反編譯閉包類別 (SharedLayouts, A1SummaryReport, IncomeSummaryPage, VoucherKindList, VoucherPage) 缺少的成員。
    /// </summary>
    public partial class FormViewInCome : Form
    {
        #region 版面常數 (A1 分攤表, 單位: 點)
        /// <summary>分攤表各欄寬度 (6 欄)</summary>
        private const float FormViewInCome_BNV709 = 340f;
        /// <summary>分攤表欄內的名稱欄寬</summary>
        private const float FormViewInCome_BNV709f = 220f;
        /// <summary>分攤表欄內的金額欄寬</summary>
        private const float FormViewInCome_BNV718 = 110f;
        /// <summary>月收支欄與摘要欄寬</summary>
        private const float FormViewInCome_BNV710 = 180f;
        /// <summary>月收支欄內的欄寬</summary>
        private const float FormViewInCome_BNV710f = 170f;
        /// <summary>銀行欄寬</summary>
        private const float FormViewInCome_BNV711 = 700f;
        /// <summary>銀行欄內的銀行名稱欄寬</summary>
        private const float FormViewInCome_BNV711f = 150f;
        /// <summary>摘要小欄寬; 銀行列高度為此值 - 16</summary>
        private const int FormViewInCome_BNV712 = 69;
        /// <summary>欄間距</summary>
        private const float FormViewInCome_BNV2 = 10f;
        /// <summary>摘要欄的空白列文字</summary>
        private const string FormViewInCome_BNV6 = "";
        /// <summary>分隔線上下的間距 (除以 3 使用)</summary>
        private const int FormViewInCome_BNV7 = 6;

        /// <summary>分攤表儲存格的列高</summary>
        private const float CellRowHeight = 14f;
        #endregion

        #region 報表資料 (住戶絀額明細表、現金收入明細、傳票)
        /// <summary>財產類別報表的資料 (FormViewInCome.PropertyReport.cs)</summary>
        private InComeInfo alim;

        /// <summary>
        /// 分攤表下半部的區塊開關: [1] 不為 "1" 時加入間距, [2] 為 "1" 時畫出結存摘要,
        /// [3] 不為 "1" 時印出月收支說明。
        /// </summary>
        private string[] c3Sort = new string[] { "0", "0", "1", "1" };

        /// <summary>外來報表的總頁數 (含封面)</summary>
        private int totalDgt = 0;

        /// <summary>未兌現支票 (戶號, 支票, 存款, 帳戶, 支票人, 編碼, 摘要, 損益, 取消, -, 狀態)</summary>
        private List<string[]> cheques = new List<string[]>();

        /// <summary>[0] 顯示系統計算的存款合計, [1] 顯示住戶備註</summary>
        private bool[] pdfCfgSystemVarAndHde = new bool[2];

        /// <summary>銀行存款合計</summary>
        private int a1banksVSum = 0;

        /// <summary>系統計算的存款合計</summary>
        private int a1Part2SumBanlance = 0;

        /// <summary>住戶絀額合計: [0] 欠款, [1] 暫收, [2] 欠款戶數, [3] 暫收戶數 ...</summary>
        private string[] c2Sums = Enumerable.Repeat("0", 13).ToArray();

        /// <summary>住戶絀額明細列</summary>
        private List<string[]> c2Part1 = new List<string[]>();

        /// <summary>月份收支表: 月份, 收入, 支出, 結餘 (各 12 格)</summary>
        private string[] a1Part4V1 = Enumerable.Repeat("", 12).ToArray();
        /// <summary>
        /// The four month arrays are parallel: index i in each holds the same month's label,
        /// income, expense and balance, so they must stay the same length.
        /// </summary>
        private string[] a1Part4V2 = Enumerable.Repeat("", 12).ToArray();
        private string[] a1Part4V3 = Enumerable.Repeat("", 12).ToArray();
        private string[] a1Part4V4 = Enumerable.Repeat("", 12).ToArray();

        /// <summary>各科目的傳票明細 (項目, 筆數, 金額), 鍵為科目類別</summary>
        private Dictionary<int, List<string[]>> kindDetails = new Dictionary<int, List<string[]>>();

        /// <summary>現金(收據)收入明細: 日期, 編號, 編號(二), 戶號, 戶號(二), 項目, 金額, -, 金額(數值)</summary>
        private Dictionary<int, string[]> c4Part = new Dictionary<int, string[]>();
        #endregion

        #region A1 分攤表的儲存格
        /// <summary>
        /// 摘要欄的一列文字: 最小高度 height, 字級 fontSize 的四成 (原始字級以半點計)。
        /// </summary>
        private void AddText(ref ColumnDescriptor column, float height, int fontSize, string text)
        {
            // The font size is scaled by 0.4 here, so a caller passing 20 gets 8-point text; a
            // null text prints as an empty line that still takes the minimum height.
            column.Item().MinHeight(height).AlignMiddle().PaddingLeft(2).Text(text ?? "").FontSize(fontSize * 0.4f);
        }

        /// <summary>
        /// 列位置 pn 的底色: 每兩個位置交替白色與淺灰。
        /// </summary>
        private static string RowBack(int pn)
        {
            // Integer division groups positions in pairs: pn 0 and 1 give white, 2 and 3 grey, and
            // 4 and 5 white again.
            return ((pn / 2) % 2 == 0) ? "#ffffff" : "#f2f2f2";
        }

        /// <summary>分攤表一般儲存格: 細框、依列位置交替底色、固定列高。</summary>
        private IContainer CellStyle2Table(IContainer c, int pn)
        {
            // The fixed Height holds every cell at CellRowHeight whatever its content, so the rows
            // of neighbouring columns stay level.
            return c.Border(0.25f).BorderColor("#bfbfbf").Background(RowBack(pn)).Height(CellRowHeight);
        }

        /// <summary>分攤表醒目儲存格 ("...更多"、預收管理費): 淡黃底色。</summary>
        private IContainer CellStyle2Table2(IContainer c, int pn)
        {
            // This uses the same border and height as CellStyle2Table, so highlighted and plain
            // cells can sit in one table row without breaking the row alignment.
            return c.Border(0.25f).BorderColor("#bfbfbf").Background("#fff2cc").Height(CellRowHeight);
        }

        /// <summary>傳票欄儲存格: n 每列遞減 10, 依此交替底色。</summary>
        private IContainer CellStyleTableNn(IContainer c, int n)
        {
            // The colour changes in bands of ten: n from 0 to 9 is white, 10 to 19 grey and 20 to
            // 29 white, so a counter that drops by 10 on each row switches colour on every row.
            return c.Border(0.25f).BorderColor("#bfbfbf").Background(((n / 10) % 2 == 0) ? "#ffffff" : "#f2f2f2").Height(CellRowHeight);
        }

        /// <summary>結存摘要中間的分隔 (左線)。</summary>
        private void CellStyle5Table(IContainer c)
        {
            // Used as an Element callback, it draws the border on an empty container, which leaves
            // only a vertical rule.
            c.BorderLeft(0.5f).BorderColor("#7f7f7f");
        }

        /// <summary>結存摘要中間的分隔 (右線)。</summary>
        private void CellStyle6Table(IContainer c)
        {
            c.BorderRight(0.5f).BorderColor("#7f7f7f");
        }

        /// <summary>
        /// 名稱儲存格。sum 為呼叫端的累計金額 (只供呼叫端計算, 不印出; 金額由 CellPnd4_2 印出),
        /// emphasize 時以紅字表示 (例如金額為 0 的支出列)。
        /// </summary>
        private void CellPnd4_1(ref TableDescriptor table, int pn, string text, int sum = 0, bool emphasize = false)
        {
            // The text descriptor is kept in t so that the red colour can be applied after the
            // size; without emphasize the text keeps the default colour.
            var t = table.Cell().Element(CellStyle2Table, pn).AlignMiddle().PaddingLeft(3).Text(text ?? "").FontSize(9);
            if (emphasize) t.FontColor("#c00000");
        }

        /// <summary>
        /// 名稱儲存格, 後接灰色小字的附註 note (空白時不顯示)。
        /// </summary>
        private void CellPnd4_1(ref TableDescriptor table, int pn, string text, string note)
        {
            // Trimming first means a note made only of spaces counts as empty and adds no span, so
            // no stray space follows the name.
            string n = (note ?? "").Trim();
            table.Cell().Element(CellStyle2Table, pn).AlignMiddle().PaddingLeft(3).Text(x =>
            {
                x.Span(text ?? "").FontSize(9);
                if (n.Length > 0) x.Span(" " + n).FontSize(7).FontColor("#7f7f7f");
            });
        }

        /// <summary>
        /// 名稱儲存格, highlight 時使用醒目底色 (銀行列)。
        /// </summary>
        private void CellPnd4_1(ref TableDescriptor table, int pn, string text, bool highlight, string note)
        {
            string n = (note ?? "").Trim();
            // Both styles receive pn, but only the plain style uses it for shading, so a
            // highlighted cell always gets the yellow background.
            IContainer c = highlight ? table.Cell().Element(CellStyle2Table2, pn) : table.Cell().Element(CellStyle2Table, pn);
            c.AlignMiddle().PaddingLeft(3).Text(x =>
            {
                x.Span(text ?? "").FontSize(9);
                if (n.Length > 0) x.Span(" " + n).FontSize(7).FontColor("#7f7f7f");
            });
        }

        /// <summary>
        /// 金額儲存格 (靠右)。asIs 為 false 時數字以千分位格式化, 非數字照原文字;
        /// asIs 為 true 時照原文字 (已格式化的金額)。
        /// </summary>
        private void CellPnd4_2(ref TableDescriptor table, int pn, string text, bool asIs = false)
        {
            string s = (text ?? "").Trim();
            // Only parseable numbers are reformatted. "12345" goes through SqlFunc.GetNumTag,
            // while "-" or a label stays as typed. Empty text skips the call because IsNumberText
            // rejects length 0.
            if (!asIs && IsNumberText(s)) s = SqlFunc.GetNumTag(s);
            table.Cell().Element(CellStyle2Table, pn).AlignMiddle().AlignRight().PaddingRight(3).Text(s).FontSize(9);
        }

        /// <summary>
        /// With NumberStyles.Any and the invariant culture, signs, thousands separators,
        /// parentheses and the currency sign all parse, so "1,234" and "(50)" count as numbers.
        /// </summary>
        private static bool IsNumberText(string s)
        {
            double d;
            return s.Length > 0 && double.TryParse(s, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// 分攤表表頭其餘 5 欄 (第一欄由呼叫端加入)。code 90: 第一格為 text (支出月份),
        /// months (1-12 月機械車位統計與小計) 依序分配到其餘 4 格; code 91: 各欄標題,
        /// text 不為空白時只在第一格顯示 text。
        /// </summary>
        private void AddHeadTable3Ox9(ref RowDescriptor row, int code, string text = "", SortedDictionary<int, string> months = null)
        {
            // Filling five blank cells first means every branch writes exactly five columns, even
            // when months is null or empty.
            string[] cells = new string[5];
            for (int i = 0; i < cells.Length; i++) cells[i] = "";
            if (code == 90)
            {
                cells[0] = text ?? "";
                if (months != null && months.Count > 0)
                {
                    List<string> ms = months.Values.ToList();
                    // per is the ceiling of Count / 4. With 13 entries per is 4, so cells 1 to 3
                    // get four lines each and cell 4 gets one. With 3 entries per is 1 and cell 4
                    // stays empty.
                    int per = (ms.Count + 3) / 4;
                    for (int i = 0; i < 4; i++)
                    {
                        // Skipping past the end yields no items, so string.Join returns an empty
                        // string instead of failing.
                        cells[i + 1] = string.Join("\n", ms.Skip(i * per).Take(per));
                    }
                }
            }
            else if (string.IsNullOrEmpty(text))
            {
                cells = new string[] { "收入項目", "收入明細", "超商繳款", "手動輸入超商", "手動輸入超商(續)" };
            }
            else
            {
                cells[0] = text;
            }
            // Only code 90 uses small plain text; any other code prints bold 10-point headings.
            bool isTitle = code != 90;
            foreach (string s in cells)
            {
                // Every cell takes the fixed width FormViewInCome_BNV709 (340 points), so these
                // five cells take 1,700 points beside the caller's first column.
                var t = row.ConstantItem(FormViewInCome_BNV709).AlignMiddle().PaddingLeft(5).Text(s).FontSize(isTitle ? 10 : 7);
                if (isTitle) t.Bold();
            }
        }

        private static void AddHeadCell(ref RowDescriptor row, int width, string text, bool center)
        {
            IContainer c = row.ConstantItem(width).Border(0.25f).BorderColor("#7f7f7f").Background("#d9e1f2").AlignMiddle();
            // center gives centred text; otherwise the text is left-aligned with 3 points of
            // padding. All three bank-table headers share the blue background and the grey border.
            c = center ? c.AlignCenter() : c.AlignLeft().PaddingLeft(3);
            c.Text(text ?? "").FontSize(9).Bold();
        }

        /// <summary>銀行紀錄表表頭: 入帳日 (寬 width)。</summary>
        private void AddHeadTable9ThreeCell1(ref RowDescriptor row, int width, string text)
        {
            AddHeadCell(ref row, width, text, true);
        }

        /// <summary>銀行紀錄表表頭: 合計年月 (寬 width)。</summary>
        private void AddHeadTable9ThreeCell11(ref RowDescriptor row, int width, string text)
        {
            AddHeadCell(ref row, width, text, true);
        }

        /// <summary>銀行紀錄表表頭: 銀行名稱 (寬 width, 靠左)。</summary>
        private void AddHeadTable9ThreeCell14(ref RowDescriptor row, int width, string text)
        {
            AddHeadCell(ref row, width, text, false);
        }
        #endregion

        #region 住戶絀額明細表 (FormViewInCome.HouseholdDeficitPage.cs) 的儲存格
        /// <summary>
        /// 住戶的新增記錄欄: m[1]、m[2] (有內容時) 與 m[7] 的狀態 (1 請款, 2 已發, 3 掛帳)。
        /// </summary>
        private void PdfBuildingIncomeRecord(TableDescriptor table, string[] m)
        {
            // One full-width column, so each entry in lines becomes its own stacked row.
            table.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn(1);
            });
            List<string> lines = new List<string>();
            if (m != null)
            {
                // The length checks let short rows through: a two-element row yields only m[1],
                // and blank or whitespace entries are skipped.
                if (m.Length > 1 && !string.IsNullOrWhiteSpace(m[1])) lines.Add(m[1]);
                if (m.Length > 2 && !string.IsNullOrWhiteSpace(m[2])) lines.Add(m[2]);
                if (m.Length > 7)
                {
                    // Any status other than "1", "2" or "3" adds no line.
                    if (m[7] == "1") lines.Add("請款");
                    else if (m[7] == "2") lines.Add("已發");
                    else if (m[7] == "3") lines.Add("掛帳");
                }
            }
            // The blank placeholder makes sure at least one cell is drawn when m is null or holds
            // nothing printable.
            if (lines.Count == 0) lines.Add("");
            foreach (string s in lines)
            {
                table.Cell().AlignCenter().Text(s).FontSize(9);
            }
        }

        /// <summary>
        /// 住戶絀額合計表: 欠款戶數、欠款合計、暫收戶數、暫收合計 (c2Sums [2], [0], [3], [1])。
        /// </summary>
        private void PdfBuildingIncomeSumLists(TableDescriptor table)
        {
            table.ColumnsDefinition(columns =>
            {
                for (int i = 0; i < 4; i++) columns.RelativeColumn(1);
            });
            string[] heads = { "欠款戶數", "欠款合計", "暫收戶數", "暫收合計" };
            foreach (string h in heads)
            {
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text(h).FontSize(10);
            }
            // S falls back to "0" when c2Sums is null or shorter than the index, so missing totals
            // print as zero instead of throwing.
            string S(int i) => (c2Sums != null && c2Sums.Length > i) ? c2Sums[i] : "0";
            // The headings pair a count with an amount, which is why the indices run 2, 0, 3, 1.
            // Counts pass through GetNumIntNoErr and get the 戶 suffix, while amounts are formatted
            // by GetNumTag.
            table.Cell().Border(0.25f).AlignCenter().Text(SqlFunc.GetNumIntNoErr(S(2)) + "戶").FontSize(10);
            table.Cell().Border(0.25f).AlignRight().PaddingRight(3).Text(SqlFunc.GetNumTag(S(0))).FontSize(10);
            table.Cell().Border(0.25f).AlignCenter().Text(SqlFunc.GetNumIntNoErr(S(3)) + "戶").FontSize(10);
            table.Cell().Border(0.25f).AlignRight().PaddingRight(3).Text(SqlFunc.GetNumTag(S(1))).FontSize(10);
        }
        #endregion

        #region 外來報表 (FormViewInCome.ForeignIncomeReports.cs) 的顯示
        /// <summary>
        /// 報表標題 (1 現金(收據)收入明細表, 2 住戶收入明細表, 3 匯款收入明細表, 4 住戶絀額明細表)
        /// 顯示在視窗的標題欄位。
        /// </summary>
        private void TableHeaderFooterDraw(int reportNo)
        {
            string title;
            switch (reportNo)
            {
                case 1: title = "現金(收據)收入明細表"; break;
                case 2: title = "住戶收入明細表"; break;
                case 3: title = "匯款收入明細表"; break;
                case 4: title = "住戶絀額明細表"; break;
                // Report numbers outside 1 to 4 get the generic title.
                default: title = "收入明細表"; break;
            }
            // If the first title box exists, the title goes there and is locked; otherwise it
            // becomes the window caption.
            if (txsV1 != null && txsV1.Length > 0 && txsV1[0] != null)
            {
                txsV1[0].SetValueAndReadOnly(title);
            }
            else
            {
                Text = title;
            }
        }

        /// <summary>
        /// 名為 tabName 的分頁控制項的分頁數 (找不到時為 0)。
        /// </summary>
        private void TabcontrolMaPageCal(string tabName, out int count)
        {
            // Only the tab control reached through TableFooter.tabcontrolPayDetail is checked, so
            // any other name, or a null control, leaves count at 0.
            count = 0;
            TabControl tc = TableFooter.tabcontrolPayDetail;
            if (tc != null && tc.Name == tabName) count = tc.TabPages.Count;
        }

        /// <summary>
        /// 外來報表產生的 output.pdf 載入預覽並顯示視窗。
        /// </summary>
        private void PdfShow()
        {
            // A bare file name resolves against the process's current directory, so the report
            // must have been written there.
            const string file = "output.pdf";
            if (!File.Exists(file))
            {
                FormAlert.Show("報表產生失敗!!", true);
                return;
            }
            // The bytes are read into memory first, so the viewer holds no open handle on
            // output.pdf and the next report can overwrite it.
            MemoryStream ms = new MemoryStream(File.ReadAllBytes(file));
            pv1.Document = PdfiumViewer.PdfDocument.Load(ms);
            Location = posMain;
            Show();
            BringToFront();
        }
        #endregion

        #region 反編譯閉包類別缺少的成員
        /// <summary>
        /// 共用的表格欄位定義與固定表格 (原為編譯器產生的 lambda 快取類別)。
        /// </summary>
        private sealed class SharedLayouts
        {
            /// <summary>
            /// The layout methods keep no state of their own, so this one shared instance serves
            /// every table.
            /// </summary>
            public static readonly SharedLayouts Instance = new SharedLayouts();

            public static Action<TableColumnsDefinitionDescriptor> SummaryColumnsCache;
            public static Action<TableColumnsDefinitionDescriptor> SummaryTotalsColumnsCache;
            public static Action<TableColumnsDefinitionDescriptor> DetailColumnsCache;
            public static Action<TableColumnsDefinitionDescriptor> DetailTotalsColumnsCache;
            public static Action<TableColumnsDefinitionDescriptor> BalanceColumnsCache;
            public static Action<TableDescriptor> SignatureTableCache;
            public static Action<TableDescriptor> ReceiptPasteTableCache;

            /// <summary>收支總表 9 欄: (項次, 收入項目, 金額) + 2 × (項次, 支出項目, 金額)。</summary>
            internal void ComposeSummaryColumns(TableColumnsDefinitionDescriptor columns)
            {
                // There are three groups of relative widths 1, 5 and 2.5. In each 8.5-unit group
                // the item name gets 5 / 8.5 of the width, about 59%, across 25.5 units in all.
                for (int i = 0; i < 3; i++)
                {
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(5);
                    columns.RelativeColumn(2.5f);
                }
            }

            /// <summary>收入合計與支出合計並排 2 欄。</summary>
            internal void ComposeSummaryTotalsColumns(TableColumnsDefinitionDescriptor columns)
            {
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
            }

            /// <summary>收支明細 6 欄: (項次, 收入項目, 金額) + (項次, 支出項目, 金額)。</summary>
            internal void ComposeDetailColumns(TableColumnsDefinitionDescriptor columns)
            {
                // These are the same proportions as the summary columns, but in two groups, so the
                // total is 17 units.
                for (int i = 0; i < 2; i++)
                {
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(5);
                    columns.RelativeColumn(2.5f);
                }
            }

            /// <summary>收支明細的合計 2 欄。</summary>
            internal void ComposeDetailTotalsColumns(TableColumnsDefinitionDescriptor columns)
            {
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
            }

            /// <summary>結存表 5 欄: 欠款戶數, 暫收合計, 未兌支票, 未結算款, 零用金餘額。</summary>
            internal void ComposeBalanceColumns(TableColumnsDefinitionDescriptor columns)
            {
                // Five equal columns, one for each balance figure, so each takes a fifth of the
                // width.
                for (int i = 0; i < 5; i++) columns.RelativeColumn(1);
            }

            /// <summary>
            /// 傳票的委員簽章欄: cfgapp[11] 以 "/" 分隔的職稱, 每格 80 點高留簽名空間。
            /// </summary>
            internal void ComposeSignatureTable(TableDescriptor table)
            {
                // A null or short cfgapp, or a null eleventh entry, gives an empty string.
                string cfg = GlobalState.cfgapp != null && GlobalState.cfgapp.Length > 11 ? GlobalState.cfgapp[11] ?? "" : "";
                // RemoveEmptyEntries drops doubled and trailing slashes, so "A/B//C/" gives three
                // titles.
                string[] rs = cfg.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                // With no titles, one blank cell is still drawn so the signature box keeps its
                // frame.
                if (rs.Length == 0) rs = new[] { "" };
                table.ColumnsDefinition(columns =>
                {
                    for (int i = 0; i < rs.Length; i++) columns.RelativeColumn(1);
                });
                for (int i = 0; i < rs.Length; i++)
                {
                    // Only the outer edges get 1-point borders, the left on the first cell and the
                    // right on the last, so the row reads as one box. With a single title both
                    // borders fall on the same cell.
                    IContainer c = table.Cell().Border(0);
                    if (i == 0) c = c.BorderLeft(1);
                    if (i == rs.Length - 1) c = c.BorderRight(1);
                    c.AlignCenter().Height(80).Text(rs[i]);
                }
            }

            /// <summary>
            /// 傳票下方的單據黏貼處。
            /// </summary>
            internal void ComposeReceiptPasteTable(TableDescriptor table)
            {
                table.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(1);
                });
                table.Cell().Row(row =>
                {
                    // ExtendVertical makes the cell take all the vertical space left on the page,
                    // so the paste area fills everything below. The box is bordered on the left,
                    // right and bottom and left open at the top.
                    row.RelativeItem(1).BorderLeft(1).BorderRight(1).BorderBottom(1).PaddingTop(5).ExtendVertical()
                        .AlignCenter().Text("單據黏貼處").FontSize(20).FontColor("#bdbdbd");
                });
            }
        }

        /// <summary>收支總表的資料 (閉包狀態)。</summary>
        private sealed partial class A1SummaryReport
        {
            /// <summary>
            /// The table starts with zero rows of nine columns, matching the nine columns of
            /// ComposeSummaryColumns.
            /// </summary>
            public string[,] a1PartTop = new string[0, 9];
            public Dictionary<int, string> a1PartTopForBackColor = new Dictionary<int, string>();
            /// <summary>
            /// The ten strings are read in pairs by TwoLines: indices 4 to 9 feed the cheque,
            /// unsettled and petty-cash cells.
            /// </summary>
            public string[] a1Part3 = Enumerable.Repeat("", 10).ToArray();
            public int a1Part1Sum;
            public int a1Part2Sum;
            public int limitCount;

            public Action<TextDescriptor> IncomeSumTextCache;
            public Action<TextDescriptor> OutlaySumTextCache;
            public Action<TextDescriptor> DetailIncomeSumTextCache;
            public Action<TextDescriptor> DetailOutlaySumTextCache;
            public Action<TableDescriptor> SummarySumRowCache;
            public Action<TableDescriptor> DetailSumRowCache;
            public Action<TableDescriptor> DebtorCountCellCache;
            public Action<TableDescriptor> SuspenseSumCellCache;
            public Action<TableDescriptor> UncashedChequeCellCache;
            public Action<TableDescriptor> UnsettledSumCellCache;
            public Action<TableDescriptor> PettyCashCellCache;

            /// <summary>收支總表下方的收入合計與支出合計。</summary>
            internal void ComposeSummarySumRow(TableDescriptor table)
            {
                ComposeSumRow(table);
            }

            /// <summary>
            /// Each pair becomes two centred rows in one column, the value above its companion
            /// figure.
            /// </summary>
            private void TwoLines(TableDescriptor handler, int index)
            {
                handler.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(1f);
                });
                // Indices past the end print blank text, so a shorter a1Part3 still renders.
                handler.Cell().AlignCenter().Text(index < a1Part3.Length ? a1Part3[index] : "");
                handler.Cell().AlignCenter().Text(index + 1 < a1Part3.Length ? a1Part3[index + 1] : "");
            }

            /// <summary>未兌支票: 金額與筆數 (a1Part3[4], [5])。</summary>
            internal void ComposeUncashedChequeCell(TableDescriptor handler)
            {
                TwoLines(handler, 4);
            }

            /// <summary>未結算款: 金額與筆數 (a1Part3[6], [7])。</summary>
            internal void ComposeUnsettledSumCell(TableDescriptor handler)
            {
                TwoLines(handler, 6);
            }

            /// <summary>零用金餘額: 金額與額度 (a1Part3[8], [9])。</summary>
            internal void ComposePettyCashCell(TableDescriptor handler)
            {
                TwoLines(handler, 8);
            }
        }

        /// <summary>收入總表的共用資料 (閉包狀態)。</summary>
        private sealed class IncomeReportData
        {
            public FormViewInCome Owner;
            public List<string[]> c1Part1 = new List<string[]>();
            public List<string[]> c1Part2 = new List<string[]>();
            public List<string[]> c8Part = new List<string[]>();
            public List<string[]> c711Part = new List<string[]>();
            /// <summary>
            /// Starts as thirteen "0" strings, the same shape as the form's own c2Sums.
            /// </summary>
            public string[] c2Sums = Enumerable.Repeat("0", 13).ToArray();
            public int[] c2SeatGGSums = new int[2];
            public int n;
            public int sumC1Part1;
            public Action<TableDescriptor> ManualStorePaymentsTableCache;
        }

        /// <summary>傳票的外層閉包 (持有 IncomeReportData)。</summary>
        private sealed class VoucherClosure
        {
            public IncomeReportData ReportData;
        }

        /// <summary>傳票種類的閉包: kindTypeNo 0 現金(收據), 1 匯款, 2 超商。</summary>
        private sealed class VoucherKindClosure
        {
            public VoucherClosure Voucher;
            public int kindTypeNo;
        }

        private sealed partial class IncomeSummaryPage
        {
            public IncomeReportData ReportData;
            /// <summary>
            /// The defaults are 12-point text and 5 points of vertical padding.
            /// </summary>
            public float fontSizeForPart1and2 = 12f;
            public float paddingVerticalSize = 5f;
        }

        private sealed partial class VoucherKindList
        {
            public string typeName = "";
            public VoucherKindClosure Kind;
            public List<string[]> sortedList = new List<string[]>();
        }

        private sealed partial class VoucherPage
        {
            /// <summary>
            /// 傳票明細: 項次、項目、內容與金額 (千萬到元 8 位), 資料為 KindList.sortedList
            /// (繳款日期, 繳費, 戶號, 住戶, 銷帳編號, 應收, 手續費, 實收, 備註), 金額取實收。
            /// </summary>
            internal void ComposeVoucherDetailTable(TableDescriptor table)
            {
                // Number, item and content take 2, 4 and 12 relative units, followed by eight
                // digit columns of 1 unit each. That is 26 units in all, so each digit column is
                // 1/26 of the width.
                table.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(2);
                    columns.RelativeColumn(4);
                    columns.RelativeColumn(12);
                    for (int i = 0; i < 8; i++) columns.RelativeColumn(1);
                });
                // The headings run from ten-millions down to units but show only the place
                // character, so 千, 百 and 十 appear twice. The first 千 and 百 stand for ten-millions
                // and millions.
                string[] heads = { "項次", "項目", "內容", "千", "百", "十", "萬", "千", "百", "十", "元" };
                for (int i = 0; i < heads.Length; i++)
                {
                    // The header row gets a 1-point top rule, and its outer cells get 1-point
                    // sides; inner edges stay at 0.25.
                    IContainer c = table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000");
                    if (i == 0) c = c.BorderLeft(1);
                    if (i == heads.Length - 1) c = c.BorderRight(1);
                    c.AlignCenter().Text(heads[i]).FontSize(10);
                }
                int total = 0;
                int no = 1;
                // A null KindList or sortedList prints only the header and a total of zero.
                IEnumerable<string[]> rows = KindList != null && KindList.sortedList != null ? KindList.sortedList : new List<string[]>();
                foreach (string[] r in rows)
                {
                    // F returns "" for a null row, a short row or a null element, so a short row
                    // prints blanks instead of throwing.
                    string F(int i) => r != null && r.Length > i ? (r[i] ?? "") : "";
                    // Rows with at least eight fields take the amount at index 7, and shorter rows
                    // fall back to their last field. A null row reads F(0), which is empty.
                    string amount = r != null && r.Length > 7 ? F(7) : F(r == null ? 0 : r.Length - 1);
                    table.Cell().Border(0.25f).BorderLeft(1).BorderColor("#000000").AlignCenter().Text(no.ToString()).FontSize(12);
                    table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(F(1)).FontSize(11);
                    // The content joins the fields at indices 2, 3 and 0 with spaces. Trim removes
                    // the outer gaps when the end fields are empty, but a double space in the
                    // middle stays.
                    table.Cell().Border(0.25f).BorderColor("#000000").PaddingLeft(3).AlignLeft().Text((F(2) + " " + F(3) + " " + F(0)).Trim()).FontSize(11);
                    // The amount is first parsed to an integer and then split by GetListNum. Any
                    // cell past the length of the returned array prints blank.
                    string[] t = SqlFunc.GetListNum(SqlFunc.GetNumIntNoErr(amount).ToString());
                    for (int i = 0; i < 8; i++)
                    {
                        IContainer c = table.Cell().Border(0.25f).BorderColor("#000000");
                        if (i == 7) c = c.BorderRight(1);
                        c.AlignCenter().Text(t.Length > i ? t[i] : "").FontSize(12);
                    }
                    // The same parsed value goes into total, so the 合計 row matches the amounts
                    // printed above it.
                    total += SqlFunc.GetNumIntNoErr(amount);
                    no++;
                }
                string[] sum = SqlFunc.GetListNum(total.ToString());
                // 合計 spans the first three columns, so its eight digit cells line up under the
                // amount columns.
                table.Cell().ColumnSpan(3).Border(0.25f).BorderLeft(1).BorderColor("#000000").Background("#e0e0e0")
                    .AlignRight().PaddingRight(5).Text("合  計").FontSize(11);
                for (int i = 0; i < 8; i++)
                {
                    IContainer c = table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0");
                    if (i == 7) c = c.BorderRight(1);
                    c.AlignCenter().Text(sum.Length > i ? sum[i] : "").FontSize(12);
                }
            }
        }
        #endregion

        #region PDF 預覽對話框
        /// <summary>
        /// 以對話框預覽 PDF 檔案 (可列印、另存), 開啟在指定的螢幕範圍上。
        /// 為 FormViewInCome 的巢狀類別, 以免遮蔽其他檔案使用的 PdfiumViewer.PdfViewer。
        /// </summary>
        private sealed class PdfViewer : Form
        {
            private readonly string file;
            private readonly PdfiumViewer.PdfViewer viewer;
            private PdfiumViewer.PdfDocument document;

            public PdfViewer(string file, string title, Rectangle area)
            {
                this.file = file;
                Text = title ?? "";
                StartPosition = FormStartPosition.Manual;
                // An area of 200 pixels or less in either direction counts as unusable and gives a
                // centred 1000 × 800 window; an empty Rectangle, for example, takes the fallback.
                if (area.Width > 200 && area.Height > 200)
                {
                    Bounds = area;
                }
                else
                {
                    // Size here means System.Drawing.Size through the alias at the top, because
                    // QuestPDF.Infrastructure also defines a Size type.
                    Size = new Size(1000, 800);
                    StartPosition = FormStartPosition.CenterScreen;
                }
                ShowInTaskbar = false;
                MinimizeBox = false;

                FlowLayoutPanel bar = new FlowLayoutPanel()
                {
                    Dock = DockStyle.Top,
                    Height = 36,
                    FlowDirection = FlowDirection.LeftToRight,
                    Padding = new Padding(4),
                };
                bar.Controls.Add(MakeButton("列印", (s, e) => PrintPdf()));
                bar.Controls.Add(MakeButton("另存", (s, e) => SavePdf()));
                bar.Controls.Add(MakeButton("關閉", (s, e) => Close()));

                viewer = new PdfiumViewer.PdfViewer() { Dock = DockStyle.Fill };
                Controls.Add(viewer);
                // WinForms docks controls in reverse order of addition. Adding the bar last means
                // it is docked at the top first, and the viewer then fills the rest instead of
                // sitting underneath the bar.
                Controls.Add(bar);

                // Loading waits for the Load event, so a failure shows its alert after the window
                // exists instead of being thrown from the constructor.
                Load += (s, e) => LoadPdf();
            }

            private static Button MakeButton(string text, EventHandler click)
            {
                Button b = new Button() { Text = text, AutoSize = true, Height = 28 };
                b.Click += click;
                return b;
            }

            private void LoadPdf()
            {
                try
                {
                    // As in PdfShow, the file is read fully into memory, so it is not held open
                    // while the dialog is shown.
                    document = PdfiumViewer.PdfDocument.Load(new MemoryStream(File.ReadAllBytes(file)));
                    viewer.Document = document;
                }
                catch (Exception e)
                {
                    // After a failure, document stays null, so the null checks in PrintPdf and
                    // SavePdf make those buttons do nothing.
                    ErrorFunc.LogError("[PdfViewer] " + e.Message, 0);
                    FormAlert.Show("PDF 檔案無法開啟!!", true);
                }
            }

            private void PrintPdf()
            {
                if (document == null) return;
                PrintDialog printDialog = new PrintDialog();
                // Printing the current page is not offered; the dialog offers the whole document
                // or a page range.
                printDialog.AllowCurrentPage = false;
                printDialog.Document = document.CreatePrintDocument();
                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    printDialog.Document.Print();
                }
            }

            private void SavePdf()
            {
                if (document == null) return;
                SaveFileDialog dlg = new SaveFileDialog();
                // The default file name is the window title, or 報表 when the title is empty,
                // followed by the tag from SqlFunc.GetRocYMDForFile in brackets.
                dlg.FileName = (Text.Length > 0 ? Text : "報表") + "[" + SqlFunc.GetRocYMDForFile() + "].pdf";
                dlg.Title = "選擇存檔位置";
                dlg.Filter = "PDF Files (*.pdf)|*.pdf";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    document.Save(dlg.FileName);
                }
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                base.OnFormClosed(e);
                // The document is detached from the viewer before it is disposed, so the control
                // no longer points at a disposed document.
                viewer.Document = null;
                if (document != null) document.Dispose();
                document = null;
            }
        }
        #endregion
    }
}
