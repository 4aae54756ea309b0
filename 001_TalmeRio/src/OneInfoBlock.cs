/*
 * A QuestPDF component that turns its string properties into up to four stacked sections inside
 * one bordered box. GetSummaryFields and GetSlipFields produce label/value pairs and skip blank
 * values, and FieldTable lays those pairs out two per row. Compose draws only the sections that
 * have content and puts a line between sections, never above the first. The helper methods do not
 * change state, so they can also be called on their own to inspect what will be drawn.
 */
using System;
using System.Collections.Generic;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// 支出報表的匯款單區塊: 依填入的欄位畫出 (1) 月份匯款總表 (Bank1-6, SumPin, Time),
    /// (2) 匯款單 (備註 Rmks1-4、帳號、受款人、金額與 BankSP1-16 等欄位),
    /// (3) 修繕備註 (RepairMemo), (4) 付款備忘 (Year/Month/Day/Mark)。未填的欄位不顯示,
    /// 各部分之間以線分隔, 整個區塊有外框。
    /// </summary>
    public class OneInfoBlock : IComponent
    {
        public string Bank1 { get; set; } = "";
        public string Bank2 { get; set; } = "";
        public string Bank3 { get; set; } = "";
        public string Bank4 { get; set; } = "";
        public string Bank5 { get; set; } = "";
        public string Bank6 { get; set; } = "";
        public string SumPin { get; set; } = "";
        public string Time { get; set; } = "";

        public string Rmks1 { get; set; } = "";
        public string Rmks2 { get; set; } = "";
        public string Rmks3 { get; set; } = "";
        public string Rmks4 { get; set; } = "";
        public string Bkacc { get; set; } = "";
        public string Comacc { get; set; } = "";
        public string Comacc1 { get; set; } = "";
        public string Accntacc { get; set; } = "";
        public string fconmo { get; set; } = "";
        public string fcbank { get; set; } = "";
        public string fcHost { get; set; } = "";
        public string fcbkacc { get; set; } = "";
        public string fcItem { get; set; } = "";

        public string BankSP1 { get; set; } = "";
        public string BankSP2 { get; set; } = "";
        public string BankSP3 { get; set; } = "";
        public string BankSP4 { get; set; } = "";
        public string BankSP5 { get; set; } = "";
        public string BankSP6 { get; set; } = "";
        public string BankSP7 { get; set; } = "";
        public string BankSP8 { get; set; } = "";
        public string BankSP9 { get; set; } = "";
        public string BankSP10 { get; set; } = "";
        public string BankSP11 { get; set; } = "";
        public string BankSP12 { get; set; } = "";
        public string BankSP13 { get; set; } = "";
        public string BankSP14 { get; set; } = "";
        public string BankSP15 { get; set; } = "";
        public string BankSP16 { get; set; } = "";

        public string RepairMemo { get; set; } = "";

        public string Year { get; set; } = "";
        public string Month { get; set; } = "";
        public string Day { get; set; } = "";
        public string Mark { get; set; } = "";

        private static bool Has(string s)
        {
            // Whitespace counts as empty, so a field holding only spaces is hidden.
            return !string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// 月份匯款總表的欄位 (標籤, 值); 全部空白時為空清單。
        /// </summary>
        public List<string[]> GetSummaryFields()
        {
            var l = new List<string[]>();
            if (Has(Time)) l.Add(new[] { "月份", Time });
            string[] banks = { Bank1, Bank2, Bank3, Bank4, Bank5, Bank6 };
            for (int i = 0; i < banks.Length; i++)
            {
                // Labels keep the slot number: if only Bank3 is filled, its label still ends in 3.
                if (Has(banks[i])) l.Add(new[] { "匯款銀行" + (i + 1), banks[i] });
            }
            // The blank check uses the raw SumPin; only the displayed value goes through
            // SqlFunc.GetNumTag.
            if (Has(SumPin)) l.Add(new[] { "匯款合計", SqlFunc.GetNumTag(SumPin) });
            return l;
        }

        /// <summary>
        /// 匯款單的欄位 (標籤, 值); 全部空白時為空清單。
        /// </summary>
        public List<string[]> GetSlipFields()
        {
            var l = new List<string[]>();
            // The local helper adds to l and skips blank values, so the list keeps the order of
            // the calls below.
            void Add(string label, string v)
            {
                if (Has(v)) l.Add(new[] { label, v });
            }
            Add("受款人", fcHost);
            Add("受款銀行", fcbank);
            Add("受款帳號", fcbkacc);
            // fconmo is formatted only when present; a blank becomes "", which Add then drops.
            Add("匯款金額", Has(fconmo) ? SqlFunc.GetNumTag(fconmo) : "");
            Add("匯款項目", fcItem);
            Add("匯款帳號", Bkacc);
            Add("戶名", Comacc);
            // The second account name is left out when it equals the first. If Comacc is blank and
            // Comacc1 is filled, Comacc1 still appears.
            if (Comacc1 != Comacc) Add("戶名(二)", Comacc1);
            Add("會計科目", Accntacc);
            string[] sps = { BankSP1, BankSP2, BankSP3, BankSP4, BankSP5, BankSP6, BankSP7, BankSP8,
                BankSP9, BankSP10, BankSP11, BankSP12, BankSP13, BankSP14, BankSP15, BankSP16 };
            for (int i = 0; i < sps.Length; i++)
            {
                // Numbering follows the slot, so gaps in the labels remain when some fields are
                // blank.
                Add("欄位" + (i + 1), sps[i]);
            }
            Add("備註一", Rmks1);
            Add("備註二", Rmks2);
            Add("備註三", Rmks3);
            Add("備註四", Rmks4);
            return l;
        }

        /// <summary>
        /// 付款備忘的日期 (民國年/月/日) 與註記; 沒有日期時回傳 ""。
        /// </summary>
        public string GetMemoDate()
        {
            if (!Has(Year) && !Has(Month) && !Has(Day)) return "";
            // Any one part is enough to print the whole pattern with the other parts empty: only
            // Year = "113" gives "113年月日".
            return (Year ?? "").Trim() + "年" + (Month ?? "").Trim() + "月" + (Day ?? "").Trim() + "日";
        }

        public void Compose(IContainer container)
        {
            List<string[]> summary = GetSummaryFields();
            List<string[]> slip = GetSlipFields();
            string memoDate = GetMemoDate();

            container.Border(0.5f).BorderColor("#000000").Padding(5).Column(column =>
            {
                column.Spacing(4);
                // first stays true until a section is drawn. Separator draws a line only before
                // the second and later sections.
                bool first = true;
                void Separator()
                {
                    if (!first) column.Item().LineHorizontal(0.5f).LineColor("#999999");
                    first = false;
                }

                if (summary.Count > 0)
                {
                    Separator();
                    column.Item().Text("匯款總表").FontSize(12).Bold();
                    column.Item().Table(table => FieldTable(table, summary));
                }
                if (slip.Count > 0)
                {
                    Separator();
                    column.Item().Text("匯款單").FontSize(12).Bold();
                    column.Item().Table(table => FieldTable(table, slip));
                }
                if (Has(RepairMemo))
                {
                    Separator();
                    column.Item().Text("備註").FontSize(12).Bold();
                    column.Item().Text(RepairMemo).FontSize(10);
                }
                if (memoDate.Length > 0 || Has(Mark))
                {
                    Separator();
                    column.Item().Row(row =>
                    {
                        // The date gets a fixed 120-point width and the mark takes the rest. The
                        // row appears when either one exists, and the other side is then empty
                        // text.
                        row.ConstantItem(120).Text(memoDate).FontSize(10);
                        row.RelativeItem().Text(Mark ?? "").FontSize(10);
                    });
                }
                if (first)
                {
                    // Gives the bordered column at least one item when every section was skipped.
                    column.Item().Text("");
                }
            });
        }

        private static void FieldTable(TableDescriptor table, List<string[]> fields)
        {
            // Four columns hold two label/value pairs per row; cells fill left to right, so fields
            // 1 and 2 share the first row.
            table.ColumnsDefinition(columns =>
            {
                columns.ConstantColumn(70);
                columns.RelativeColumn();
                columns.ConstantColumn(70);
                columns.RelativeColumn();
            });
            foreach (string[] f in fields)
            {
                table.Cell().Border(0.25f).Background("#eeeeee").PaddingHorizontal(3).AlignMiddle().Text(f[0]).FontSize(9);
                table.Cell().Border(0.25f).PaddingHorizontal(3).AlignMiddle().Text(f[1]).FontSize(10);
            }
            // 奇數個欄位時補齊最後一列
            if (fields.Count % 2 == 1)
            {
                // For example, 5 fields give 10 cells, and these two empty cells complete the
                // third row of four.
                table.Cell().Border(0.25f).Text("");
                table.Cell().Border(0.25f).Text("");
            }
        }
    }
}
