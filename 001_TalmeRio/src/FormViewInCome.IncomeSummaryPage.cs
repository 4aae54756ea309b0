/*
 * Lays out the income summary report as a QuestPDF page: a header repeated on each page, then
 * content, then a footer. The content stacks a title with the accounting period, a small table for
 * resident balances and mechanical parking, a voucher table and an income-item table with a
 * computed total, a signature row and a generation date. The voucher and income lists both number
 * their rows through the shared counter ReportData.n, so each table sets it back to 1 before its
 * loop.
 */
using System;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        private sealed partial class IncomeSummaryPage
        {
            /// <summary>
            /// Builds the whole page in one pass, reading totals and row lists from ReportData and
            /// settings from GlobalState. Tables are filled cell by cell, left to right, so the
            /// order of the Cell calls sets which column each value lands in.
            /// </summary>
            internal void ComposePage(PageDescriptor page)
            {
                // Every text element on the page uses this font family unless a later style
                // overrides it.
                page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                //頁首
                page.Header().Column(column =>
                {
                    // The header title comes from a dynamic component, which QuestPDF renders
                    // again for each page.
                    column.Item().Dynamic(new PageVars("收入總表", FormViewInCome_BNV110));
                    // The first page gets a 10-unit gap under the header, and every later page
                    // gets the 20-unit gap from the next line instead.
                    column.Item().ShowOnce().Height(10);
                    column.Item().SkipOnce().Height(20);
                });

                page.Content().Column(x =>
                {
                    // An empty text with padding acts only as vertical space above the title.
                    x.Item().Padding(10).Text("");
                    // The title joins the configured name at cfgapp[3], the year-month of
                    // datMains[0] and the report name. datMains[1] and datMains[2] give the period
                    // start and end on the next line.
                    x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + SqlFunc.TimeToRocCYM(ReportData.Owner.datMains[0]) + "收入總表").FontSize(22);
                    x.Item().AlignRight().PaddingRight(20).Text("帳務期間" + SqlFunc.TimeToRocYMD(ReportData.Owner.datMains[1]) + "-" + SqlFunc.TimeToRocYMD(ReportData.Owner.datMains[2])).FontSize(12);

                    //住戶絀額 與 機械車位
                    x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            // With weights 9 : 4.5 : 4.5, the label column takes half the width
                            // and each value column a quarter.
                            columns.RelativeColumn(9);
                            columns.RelativeColumn(4.5f);
                            columns.RelativeColumn(4.5f);
                        });

                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text("住戶絀額(暫收)(欠款)").FontSize(10);
                        // The index order is reversed relative to the labels: c2Sums[1] appears
                        // under 暫收 and c2Sums[0] under 欠款.
                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text("暫收" + SqlFunc.GetNumTag(ReportData.c2Sums[1], false)).FontSize(10);
                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text("欠款" + SqlFunc.GetNumTag(ReportData.c2Sums[0], false)).FontSize(10);

                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text("機械車位專項統計").FontSize(10);
                        // c2SeatGGSums[0] is shown as a record count with the 筆 suffix, and
                        // c2SeatGGSums[1] as a formatted amount.
                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text(ReportData.c2SeatGGSums[0].ToString() + "筆").FontSize(10);
                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(3).Text(SqlFunc.GetNumTag(ReportData.c2SeatGGSums[1], false)).FontSize(10);
                    });

                    //傳票
                    x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            // The six weights add up to 18, so the classification column gets 7/18
                            // of the width and the row-number columns 1/18 each.
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(7);
                            columns.RelativeColumn(3);
                            columns.RelativeColumn(3);
                            columns.RelativeColumn(3);
                        });

                        // This summary row spans all six columns, so it fills one table row above
                        // the column headers.
                        table.Cell().ColumnSpan(6).Border(0.25f).AlignCenter().PaddingVertical(3).Text("本月收入共計" + ReportData.sumC1Part1.ToString() + "筆");

                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目分類").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("帳務筆數").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("傳票編號").FontSize(10);

                        // The 傳票 label takes the first column and spans c1Part1.Count + 1 rows.
                        // Each loop pass adds only five cells, which fill columns two to six next
                        // to it.
                        table.Cell().RowSpan((uint)(ReportData.c1Part1.Count + 1)).Border(0.25f).AlignCenter().PaddingVertical(2).Text("傳\r\n票");

                        // The shared counter ReportData.n is reset here because the income list below
                        // reuses it for its own numbering.
                        ReportData.n = 1;
                        foreach (string[] f in ReportData.c1Part1)
                        {
                            // Each voucher row maps its fields to the headers: n is 項次, f[0] is
                            // the category, f[1] the record count, f[2] the right-aligned amount
                            // and f[3] the voucher number.
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(paddingVerticalSize).Text(ReportData.n.ToString()).FontSize(fontSizeForPart1and2);
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(paddingVerticalSize).Text(f[0]).FontSize(fontSizeForPart1and2);
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(paddingVerticalSize).Text(SqlFunc.GetNumTag(f[1], false)).FontSize(fontSizeForPart1and2);
                            table.Cell().Border(0.25f).PaddingHorizontal(2).AlignRight().AlignMiddle().PaddingVertical(paddingVerticalSize).Text(SqlFunc.GetNumTag(f[2], false)).FontSize(fontSizeForPart1and2);
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(paddingVerticalSize).Text(f[3]).FontSize(fontSizeForPart1and2);
                            ReportData.n++;
                        }
                    });

                    //收入項目
                    x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(7);
                            columns.RelativeColumn(3);
                            columns.RelativeColumn(3);
                            columns.RelativeColumn(3);
                        });

                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項目分類").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("帳務筆數").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註").FontSize(10);

                        table.Cell().RowSpan((uint)ReportData.c1Part2.Count).Border(0.25f).AlignCenter().PaddingVertical(2).Text("收\r\n入\r\n項\r\n目");

                        // The income list starts again at 1, so its row numbers do not continue
                        // from the voucher rows.
                        ReportData.n = 1;
                        // sum builds up only the income-item amounts. The voucher amounts above
                        // are not included in the total.
                        int sum = 0;
                        foreach (string[] e in ReportData.c1Part2)
                        {
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(1).Text(ReportData.n.ToString()).FontSize(fontSizeForPart1and2);

                            string itemName = e[0];
                            // Only the shown name changes. IsNeedKomu still gets the unmodified
                            // e[0], and the prefix is added only when pdfkomu is set and the check
                            // returns exactly 1.
                            if (GlobalState.pdfkomu)
                            {
                                if (SqlFunc.IsNeedKomu(e[0]) == 1)
                                {
                                    itemName = "管理費收入-" + e[0];
                                }
                            }
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(1).Text(itemName).FontSize(fontSizeForPart1and2);

                            // In this table e[1] is the record count, printed as is. e[2] is the
                            // amount, formatted for display and also parsed into sum.
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(1).Text(e[1]).FontSize(fontSizeForPart1and2);
                            table.Cell().Border(0.25f).PaddingHorizontal(2).AlignRight().AlignMiddle().PaddingVertical(1).Text(SqlFunc.GetNumTag(e[2], false)).FontSize(fontSizeForPart1and2);
                            // The remark column is always left blank, but it still needs a cell to
                            // keep the row to six columns.
                            table.Cell().Border(0.25f).AlignCenter().AlignMiddle().PaddingVertical(1).Text("").FontSize(fontSizeForPart1and2);
                            ReportData.n++;
                            // For example, two rows with e[2] of "500" and "300" give sum = 800,
                            // which is shown in the total row below.
                            sum += SqlFunc.GetNumIntNoErr(e[2]);
                        }

                        // The total row spans all six columns and shows the label at normal size,
                        // followed by the sum in 30-point bold.
                        table.Cell().ColumnSpan(6).Border(0.25f).AlignCenter().PaddingVertical(5).Text(text =>
                        {
                            text.Span("收入合計");
                            text.Span(SqlFunc.GetNumTag(sum, false)).FontSize(30).Bold();
                        });
                    });

                    //委員簽章
                    x.Item().PaddingHorizontal(10).PaddingTop(5).Border(0).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);
                        });

                        // The signature names sit in a nested table inside a single bordered cell,
                        // so they share one outer border and have no lines between them.
                        table.Cell().Border(0.25f).Table(x2 =>
                        {
                            // The configured text is split on "/" with empty entries removed, so
                            // "A/B//C" gives three names and so three equal-width columns.
                            string[] tmps = GlobalState.cfgapp[FormViewInCome_BNV111].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            x2.ColumnsDefinition(columns =>
                            {
                                for (int y = 0; y < tmps.Length; y++)
                                {
                                    columns.RelativeColumn(1);
                                }
                            });
                            foreach (string f in tmps)
                            {
                                // Each name gets an 80-unit-high cell, which leaves room under it
                                // for a handwritten signature.
                                x2.Cell().AlignCenter().Height(80).Text(f);
                            }
                        });
                    });

                    // The generation date comes from the current time when the page is composed,
                    // not from the report period.
                    x.Item().PaddingHorizontal(10).PaddingTop(5).AlignRight().Text("製表日期:" + SqlFunc.RocNowYMD());

                    //頁尾
                    page.Footer().Padding(10).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(1);
                        });
                        table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text("收入總表");
                        table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員簽章頁");
                    });
                });
            }
        }
    }
}
