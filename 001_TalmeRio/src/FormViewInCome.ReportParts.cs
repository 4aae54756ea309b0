/*
 * Builds pieces of the income report's PDF pages with QuestPDF's fluent API. Each method fills a
 * table, column or page descriptor that a caller passes in. The caller supplies rows as string
 * arrays read by fixed index, so their order and count must match the columns set up here.
 * PdfSignPage and PdfRemittanceIncomePage set up whole pages: each takes a shared header callback
 * and builds the body through its own content method. Every table declares its columns first;
 * QuestPDF then fills cells left to right, wrapping to a new row when a row's columns are all
 * used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Lays out a four-column summary: a title cell across all four columns, then two headers
        /// of two columns each, then the caller's rows. Each row in sumLists must have at least
        /// four entries, because every row prints exactly indexes 0 to 3. After the table it adds a
        /// note line to the enclosing column x.
        /// </summary>
        private void PdfSumTable(TableDescriptor table, ColumnDescriptor x, List<string[]> sumLists)
        {
            table.ColumnsDefinition(columns =>
            {
                for (int i = 0; i < 4; i++) columns.RelativeColumn();
            });
            table.Cell().ColumnSpan(4).Border(0.25f).AlignCenter().Text("管理費用分類表").FontSize(14);
            table.Cell().ColumnSpan(2).Border(0.25f).Background("#eeeeee").AlignCenter().Text("收入來源統計").FontSize(14);
            table.Cell().ColumnSpan(2).Border(0.25f).Background("#eeeeee").AlignCenter().Text("分類項目統計").FontSize(14);
            foreach (string[] row in sumLists)
            {
                for (int i = 0; i < 4; i++)
                {
                    table.Cell().Border(0.25f).AlignCenter().Text(row[i]).FontSize(14);
                }
            }
            x.Item().PaddingHorizontal(10).AlignCenter().Text("備註：欠款及分期付款均歸類為管理費").FontSize(14);
        }
        /// <summary>
        /// Column weights 2, 2, 12, 4, 4 and 4 sum to 28, so the item-category column takes 12/28
        /// of the width.
        /// </summary>
        private void PdfChequeTable(TableDescriptor table, ColumnDescriptor x, List<string[]> cheques)
        {
            table.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn(2);
                columns.RelativeColumn(2);
                columns.RelativeColumn(12);
                columns.RelativeColumn(4);
                columns.RelativeColumn(4);
                columns.RelativeColumn(4);
            });
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目").FontSize(10);
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目分類").FontSize(10);
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("支票號碼").FontSize(10);
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
            table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("到期日").FontSize(10);
            // This first-column cell spans one row per cheque and holds two stacked label lines.
            // So each later cheque row only needs five cells, for columns two to six. If the cell
            // count per cheque changed, every row after it would shift.
            table.Cell().RowSpan((uint)cheques.Count).Border(0.25f).Background("#eeeeee").AlignCenter().AlignMiddle().Table(x2 =>
            {
                x2.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn();
                });
                x2.Cell().PaddingVertical(2).AlignCenter().Text("未兌現");
                x2.Cell().PaddingVertical(2).AlignCenter().Text("支票");
            });
            // Numbering starts at 1 and goes up once per cheque, so three cheques show 1, 2 and 3.
            int no = 1;
            foreach (string[] cheque in cheques)
            {
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(no.ToString());
                table.Cell().Border(0.25f).AlignLeft().AlignMiddle().Padding(4).Text(cheque[0]);
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(cheque[1]);
                // cheque[2] is the amount, formatted by SqlFunc.GetNumTag; cheque[3] below is a
                // date passed through SqlFunc.TimeToRocYMD.
                table.Cell().Border(0.25f).AlignRight().AlignMiddle().Padding(4).Text(SqlFunc.GetNumTag(cheque[2], false).ToString());
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(SqlFunc.TimeToRocYMD(cheque[3]));
                no++;
            }
            x.Item().PaddingHorizontal(10).PaddingTop(5).AlignRight().Border(0).Text("製表日期:" + SqlFunc.RocNowYMD());
        }
        /// <summary>
        /// Single-column table that shows only item[1], the same item array that PdfNoteTable reads
        /// item[0] from.
        /// </summary>
        private void PdfNoteTitleTable(TableDescriptor handler, string[] item)
        {
            handler.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn();
            });
            handler.Cell().AlignCenter().Text(item[1]);
        }
        /// <summary>
        /// Notes are listed only when the flag at index 1 of pdfCfgSystemVarAndHde is set. The flag
        /// list must have at least two entries.
        /// </summary>
        private void PdfNoteTable(TableDescriptor handler, string[] item, IList<bool> pdfCfgSystemVarAndHde, IList<List<string>> c2Part1notes)
        {
            handler.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn();
            });
            if (pdfCfgSystemVarAndHde[1])
            {
                // item[0] must be numeric text and a valid index into c2Part1notes:
                // Convert.ToInt32 throws on non-numeric text, and an index past the list's end
                // throws too.
                foreach (string note in c2Part1notes[Convert.ToInt32(item[0])])
                {
                    handler.Cell().PaddingLeft(2).AlignLeft().Text(note);
                }
            }
            else
            {
                // When the flag is off, one blank cell is written in place of the notes.
                handler.Cell().PaddingLeft(2).Text("");
            }
        }
        /// <summary>
        /// Sign pages get the default text style, the caller's header and content callbacks, and a
        /// two-cell footer built from typeName.
        /// </summary>
        private void PdfSignPage(PageDescriptor page, Func<TextStyle, TextStyle> textStyle, Action<ColumnDescriptor> header, Action<ColumnDescriptor> content, string typeName)
        {
            page.DefaultTextStyle(textStyle);
            page.Header().Column(header);
            page.Content().Column(content);
            page.Footer().Padding(10).Table(table => PdfSignFooter(table, typeName));
        }
        /// <summary>
        /// Two equal columns: typeName on the left and a fixed label on the right, both on a grey
        /// background.
        /// </summary>
        private void PdfSignFooter(TableDescriptor table, string typeName)
        {
            table.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn();
                columns.RelativeColumn();
            });
            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(typeName);
            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員簽章頁");
        }
        /// <summary>
        /// Unlike PdfSignPage, this page has no footer; the body comes from
        /// PdfRemittanceIncomeContent.
        /// </summary>
        private void PdfRemittanceIncomePage(PageDescriptor page, Func<TextStyle, TextStyle> textStyle, Action<ColumnDescriptor> header, IList<string> datMains, List<string[]> sortedListC9)
        {
            page.DefaultTextStyle(textStyle);
            page.Header().Column(header);
            page.Content().Column(x => PdfRemittanceIncomeContent(x, datMains, sortedListC9));
        }
        /// <summary>
        /// datMains needs at least three entries: [0] goes into the title, and [1] and [2] are the
        /// start and end of the accounting period.
        /// </summary>
        private void PdfRemittanceIncomeContent(ColumnDescriptor x, IList<string> datMains, List<string[]> sortedListC9)
        {
            x.Item().Padding(10).Text("");
            // The title starts with GlobalState.cfgapp[3], a value from application configuration,
            // followed by the converted date from datMains[0].
            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(datMains[0]) + "匯款收入明細表").FontSize(22);
            x.Item().AlignRight().PaddingRight(20).Text("帳務期間" + SqlFunc.TimeToRocYMD(datMains[1]) + "-" + SqlFunc.TimeToRocYMD(datMains[2])).FontSize(12);
            x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
            {
                // Seven columns weighted 1, 2, 3, 3, 8, 2 and 2 (sum 21); the income-item column
                // gets 8/21 of the width.
                table.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(2);
                    columns.RelativeColumn(3);
                    columns.RelativeColumn(3);
                    columns.RelativeColumn(8);
                    columns.RelativeColumn(2);
                    columns.RelativeColumn(2);
                });
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("日期").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("匯款銀行").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("收入項目").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註").FontSize(10);
                int total = 0;
                int no = 1;
                // Each row in sortedListC9 needs six entries: [0] date, [1] bank, [2] and [3]
                // stacked in one cell, [4] item text, [5] amount.
                foreach (string[] k in sortedListC9)
                {
                    table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(no.ToString());
                    table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(k[0]);
                    table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(k[1]);
                    // ShowEntire keeps this cell whole on one page. Both lines are cut to the
                    // width FormViewInCome_BNV110 by SqlFunc.GetStringMaxWidth.
                    table.Cell().ShowEntire().Border(0.25f).AlignCenter().AlignMiddle().Table(table2 =>
                    {
                        table2.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn();
                        });
                        table2.Cell().Border(0).AlignCenter().Text(SqlFunc.GetStringMaxWidth(k[2], FormViewInCome_BNV110, false));
                        table2.Cell().Border(0).AlignCenter().Text(SqlFunc.GetStringMaxWidth(k[3], FormViewInCome_BNV110, false));
                    });
                    // The item text is cut to width 60 so long descriptions fit the widest column.
                    table.Cell().ShowEntire().Border(0.25f).PaddingLeft(3).AlignMiddle().AlignLeft().Text(SqlFunc.GetStringMaxWidth(k[4], 60, false));
                    table.Cell().Border(0.25f).AlignRight().AlignMiddle().Text(SqlFunc.GetNumTag(k[5], false));
                    table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text("");
                    // The running total parses k[5] with SqlFunc.GetNumIntNoErr. For example,
                    // amounts "1000" and "2500" make the total 3500.
                    total += SqlFunc.GetNumIntNoErr(k[5]);
                    no++;
                }
                // The label spans five columns, then one amount cell and one blank cell follow,
                // which fills the seven columns for the totals row.
                table.Cell().ColumnSpan(5).Border(0.25f).Background("#eeeeee").AlignRight().Text("合計").FontSize(10);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignRight().Text(SqlFunc.GetNumTag(total, false)).FontSize(12);
                table.Cell().Border(0.25f).Background("#eeeeee").AlignRight().Text("").FontSize(12);
                // The print-date line is added to the outer column x from inside the table
                // callback, not as a table cell.
                x.Item().PaddingHorizontal(10).PaddingTop(5).AlignRight().Border(0).Text("製表日期:" + SqlFunc.RocNowYMD());
            });
        }
    }
}
