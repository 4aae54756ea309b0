/*
 * Builds a landscape A4 PDF listing cash (receipt) income entries from c4Part, saves it to a temp
 * file and then shows it in a modal PdfViewer dialog. The title and accounting period come from a
 * configuration entry and the first three datMains values. Each c4Part value is indexed as a
 * string array: positions 0 to 6 fill the visible row cells, and position 8 is added to the total
 * shown in the final row. The footer numbers every page as current over total.
 */
using QuestPDF.Drawing;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using System;
using System.Web;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Needs datMains and c4Part filled before it runs: datMains needs at least three entries,
        /// and each c4Part value needs at least nine elements, or the indexing below throws.
        /// </summary>
        private void CreatePdf()
        {
            QuestPDF.Settings.License = LicenseType.Community;

            // With glyph checking off, QuestPDF does not stop generation when the font lacks a
            // character used in the text.
            QuestPDF.Settings.CheckIfAllTextGlyphsAreAvailable = false;

            // The output path joins the temp folder path with a file name from SqlFunc.getFileName
            // and adds a .pdf extension.
            string filename = GlobalFunc.GetTemppath("temp") + SqlFunc.getFileName() + ".pdf";

            QuestPDF.Settings.EnableDebugging = true;

            float paddingVerticalSize = 5;
            float fontSizeForPart1and2 = 12;

            Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.Size(PageSizes.A4.Landscape());
                    page.MarginVertical(15);
                    page.MarginHorizontal(10);

                    // The whole table sits inside the page content area, so QuestPDF can split
                    // it across pages and the footer page count includes those pages.
                    page.Content()
                        .Column(x =>
                        {
                            // The empty text item only adds padded blank space above the title.
                            x.Item().Padding(10).Text("");

                            // The title begins with configuration entry 3, followed by the ROC
                            // year and month of datMains[0].
                            x.Item().AlignCenter().Text($"{GlobalState.cfgapp[3]} {SqlFunc.TimeToRocCYM(datMains[0])}現金(收據)收入明細表")
                            .FontSize(22);

                            x.Item().AlignRight().PaddingRight(20).Text($"帳務期間{SqlFunc.TimeToRocYMD(datMains[1])}-{SqlFunc.TimeToRocYMD(datMains[2])}").FontSize(12);

                            x.Item()
                            .PaddingHorizontal(10)
                            .PaddingTop(5)
                            .Border(0)
                                .Table(table =>
                                {
                                    // The relative widths sum to 21, so the income-item column
                                    // gets 8/21 of the width: about 802pt remain after margins and
                                    // padding on landscape A4, giving roughly 305pt.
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

                                    // QuestPDF fills cells left to right and wraps after seven, so
                                    // the header adds exactly seven cells and each data row must
                                    // add seven as well.
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("日期").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("編號").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("收入項目").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("金額").FontSize(10);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text("備註").FontSize(10);

                                    // allnum holds the running total, and dataLine holds the
                                    // 1-based row number printed in the first column.
                                    int allnum = 0;

                                    int dataLine = 1;

                                    foreach (var item in c4Part)
                                    {
                                        var cols = item.Value;

                                        table.Cell().Border(0.25F).AlignCenter().AlignMiddle().Text(dataLine.ToString());

                                        table.Cell().Border(0.25F).AlignCenter().AlignMiddle().Text(cols[0]);

                                        // ShowEntire keeps this nested one-column table on a
                                        // single page, so its stacked lines are not split across a
                                        // page break.
                                        table.Cell().ShowEntire().Border(0.25F).AlignCenter().AlignMiddle().Table(table2 =>
                                        {
                                            table2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1);
                                            });

                                            // An empty cols[2] leaves only cols[1], centred
                                            // vertically; otherwise cols[2] goes below cols[1] in
                                            // size 10.
                                            if (cols[2] == "")
                                            {
                                                table2.Cell().Border(0f).AlignCenter().AlignMiddle().Text(cols[1]);
                                            }
                                            else
                                            {
                                                table2.Cell().Border(0).AlignCenter().Text(cols[1]);
                                                table2.Cell().Border(0).AlignCenter().Text(cols[2]).FontSize(10);
                                            }
                                        });

                                        // This cell stacks cols[3] above cols[4] in one column.
                                        table.Cell().ShowEntire().Border(0.25f).AlignCenter().AlignMiddle().Table(table2 =>
                                        {
                                            table2.ColumnsDefinition(columns =>
                                            {
                                                columns.RelativeColumn(1);
                                            });

                                            table2.Cell().Border(0).AlignCenter().Text(cols[3]);
                                            table2.Cell().Border(0).AlignCenter().Text(cols[4]);
                                        });

                                        // The income-item text is left-aligned with 3pt of padding
                                        // so it does not touch the border.
                                        table.Cell().ShowEntire().Border(0.25f).PaddingLeft(3).ShowEntire().AlignMiddle().AlignLeft().Text(cols[5]);

                                        table.Cell().Border(0.25f).AlignRight().AlignMiddle().Text(cols[6]);


                                        // An empty remark cell keeps the count at seven cells per
                                        // row.
                                        table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text($"");

                                        // The total adds cols[8] as converted by
                                        // SqlFunc.GetNumIntNoErr, not the displayed cols[6]; rows
                                        // with 100 and 250 give 350.
                                        allnum = allnum + SqlFunc.GetNumIntNoErr(cols[8]);

                                        dataLine = dataLine + 1;
                                    }

                                    // Spanning five columns puts the total under the amount column
                                    // and a blank cell under remarks: 5 + 1 + 1 = 7 cells.
                                    table.Cell().ColumnSpan(5).Border(0.25F).Background("#eeeeee").AlignRight().Text($"合計").FontSize(12);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignRight().Text($"{SqlFunc.GetNumTag(allnum, false)}").FontSize(12);
                                    table.Cell().Border(0.25F).Background("#eeeeee").AlignCenter().Text($"").FontSize(10);
                                });

                            // The print date is a separate item after the table, so it appears
                            // after the last row.
                            x.Item()
                            .PaddingHorizontal(10)
                            .PaddingTop(5)
                            .AlignRight().Border(0).Text($"製表日期:{SqlFunc.RocNowYMD()}");

                        });

                    page.Footer()
                    .AlignCenter()
                    .Text(x =>
                        {
                            // Shows "current / total", for example "2 / 5" on the second of five
                            // pages.
                            x.CurrentPageNumber();
                            x.Span(" / ");
                            x.TotalPages();
                        });
                });
            })
            .GeneratePdf(filename);

            // The report is written to disk before this call, and ShowDialog blocks until the
            // viewer closes; its result is discarded.
            _ = new PdfViewer(filename, "列印現金(收據)收入明細表", GlobalFunc.Round(this)).ShowDialog();
        }
    }
}
