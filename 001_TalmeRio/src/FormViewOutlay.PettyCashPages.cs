/*
 * Builds two QuestPDF documents for a petty cash report. One is an expense ledger table and the
 * other is a numbered sheet of blank rows followed by a framed area. Both methods set the same
 * default font family and put a Dynamic PageVars component in the page header, passing a title and
 * a number. Each method only returns the Document; nothing is written or displayed here, so the
 * caller decides how to output it.
 */
#pragma warning disable CS1591

using Microsoft.Data.Sqlite;
using System.IO;
using System.Windows.Forms;

using Dapper;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO.Compression;
using System.Web.Security;
using System.Collections.Generic;
using QuestPDF.Fluent;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {
        /// <summary>
        /// Builds the ledger page. It has a seven-column table with a full-width opening-balance
        /// row, a grey heading row, one row per entry in datMains, a totals row and a signature
        /// row.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA5()
        {

            // Each array holds seven strings that fill the seven table columns in order. An empty
            // string gives an empty cell, such as the missing item number on the replenishment
            // row.
            List<string[]> datMains = new List<string[]>();
            datMains.Add(new string[] { "1", "12/1", "LE-9852232", "文具用品-百貨公司", "", "360", "4320" });
            datMains.Add(new string[] { "2", "12/3", "收據", "包打人", "", "120", "4200" });
            datMains.Add(new string[] { "3", "12/5", "收據", "電話費周章", "", "554", "3,646" });
            datMains.Add(new string[] { "", "12/7", "", "零用金回補", "5,320", "", "4320" });
            datMains.Add(new string[] { "4", "12/8", "LE-9852233", "廚魚處理廢", "", "1,000", "7,966" });
            // Element 0 is printed under the sixth column and element 1 under the seventh, in the
            // totals row.
            string[] mainInfos = new string[] { $"5,274", $"4,726" };


            // The table values are printed as given and are never summed or checked here.
            var d = QuestPDF.Fluent.Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Text(x =>
                    {
                        // Element() lets the PageVars component sit inside the header's text
                        // block. Because it is in the header, it repeats on every page.
                        x.Element().Dynamic(new PageVars("零用金支出明細表", 5));
                    });
                    page.Content().Column(x =>
                    {
                        // An empty text item with padding only adds vertical space above the
                        // title.
                        x.Item().Padding(10).Text("");
                        // The title sits in the content rather than the header, so it appears
                        // once, at the start of the content.
                        x.Item().AlignCenter().Text($"XXX社區111年12月 零用金支出明細表").FontSize(20);
                        x.Item().AlignRight().PaddingRight(10).Text($"帳務期間：111/12/01-111/12/31").FontSize(10);
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            // The relative widths add up to 28, so the description column takes
                            // 11/28 of the table width.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(11);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                            });


                            // QuestPDF fills cells left to right and wraps after seven columns.
                            // This cell spans all seven, so it is a row of its own.
                            table.Cell().ColumnSpan(7).Border(1).BorderColor("#bdbdbd").AlignCenter().Padding(5).Text($"上期零用金結餘(4,680)").FontSize(12);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Padding(3).Text($"項次").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"日期").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"單據").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"支出項目").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"收入").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"支出").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Text($"餘額").FontSize(10);
                            // Each entry adds exactly seven cells, which keeps every later row
                            // aligned to the columns.
                            foreach (var item in datMains)
                            {
                                table.Cell().AlignCenter().AlignMiddle().Border(1).BorderColor("#bdbdbd").Text(item[0]).Bold().FontSize(14);
                                table.Cell().AlignCenter().AlignMiddle().Border(1).BorderColor("#bdbdbd").Text(item[1]).Bold().FontSize(12);
                                table.Cell().AlignCenter().AlignMiddle().Border(1).BorderColor("#bdbdbd").Text(item[2]).Bold().FontSize(12);
                                table.Cell().AlignLeft().AlignMiddle().Border(1).BorderColor("#bdbdbd").PaddingLeft(5).Text(item[3]).Bold().FontSize(12);
                                table.Cell().AlignRight().AlignMiddle().Border(1).BorderColor("#bdbdbd").PaddingRight(5).Text(item[4]).Bold().FontSize(12);
                                table.Cell().AlignRight().AlignMiddle().Border(1).BorderColor("#bdbdbd").PaddingRight(5).Text(item[5]).Bold().FontSize(12);
                                table.Cell().AlignRight().AlignMiddle().Border(1).BorderColor("#bdbdbd").PaddingRight(5).Text(item[6]).Bold().FontSize(12);
                            }
                            // The label spans the first five columns, so the two totals fall under
                            // the sixth and seventh column headings.
                            table.Cell().ColumnSpan(5).Border(1).BorderColor("#bdbdbd").AlignMiddle().AlignRight().Padding(5).Background("#e0e0e0").Text($"合計     ").FontSize(12);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignMiddle().AlignRight().Padding(5).Background("#e0e0e0").Text($"{mainInfos[0]}").Bold().FontSize(12);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignMiddle().AlignRight().Padding(5).Background("#e0e0e0").Text($"{mainInfos[1]}").Bold().FontSize(12);

                            // The two borderless empty cells that follow complete this
                            // seven-column row.
                            table.Cell().ColumnSpan(5).Border(0).AlignMiddle().AlignRight().Padding(5).Text($"製表：").FontSize(12);
                            table.Cell().Border(0).Text($"");
                            table.Cell().Border(0).Text($"");
                        });
                    });
                });
            });
            return d;
        }


        /// <summary>
        /// Builds the receipt sheet. The header holds the PageVars component and the title, so both
        /// repeat on each page. The body has a two-column table of numbered empty rows, then a
        /// bordered box that fills the remaining height.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA6()
        {
            var m = QuestPDF.Fluent.Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Column(x =>
                    {
                        x.Item().Dynamic(new PageVars("零用金單據黏存單", 6));
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text($"XXX社區111年12月 零用金單據黏存單").FontSize(20);
                    });
                    page.Content().Column(x =>
                    {
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // This gives a narrow number column and a wide blank column in a
                                // 1:16 ratio.
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(16);
                            });


                            // j is the printed row number and runs from 1 to FormViewOutlay_BNV140
                            // minus one. i counts the rows placed since the last break.
                            for (int i = 0, j = 1; j < FormViewOutlay_BNV140; j++)
                            {
                                table.Cell().AlignCenter().AlignMiddle().MinHeight(25).Border(1).BorderColor("#bdbdbd").Text(j.ToString()).Bold().FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").Text("");
                                i++;
                                // When i reaches FormViewOutlay_BNV130, a page break is added and
                                // the count restarts. For example, if that value were 3, rows 1–3
                                // would go on one page and rows 4–6 on the next.
                                if (i >= FormViewOutlay_BNV130)
                                {
                                    // The break cell spans both columns so that it takes a whole
                                    // table row and the column alignment is kept.
                                    table.Cell().ColumnSpan(2).PageBreak();
                                    i = 0;
                                }
                            }
                        });
                        // This second table has one full-width cell and comes after the numbered
                        // rows.
                        x.Item().PaddingHorizontal(10).PaddingBottom(10).Border(1).BorderColor("#bdbdbd").Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                    });
                            table.Cell().Row(row =>
                            {
                                // ExtendVertical stretches the padded item to use all the height
                                // left on the page, which makes the bordered box grow to the
                                // bottom margin.
                                row.RelativeItem().Padding(10).ExtendVertical();
                            });
                        });

                    });
                });
            });
            return m;
        }
    }
}
