/*
 * Builds two petty-cash PDF layouts with QuestPDF: MakePdfA5 lays out a monthly expense ledger
 * table from fixed rows, and MakePdfA6 lays out numbered receipt-pasting rows that start a new
 * page after a set count. Each method only describes its document and returns it. Nothing is
 * rendered here, so the caller decides when and where to generate the file. Both methods set
 * "chinesfont" as the page's default font family. Both put a PageVars element in the header with a
 * title and a number (5 for the ledger, 6 for the pasting sheet).
 */
using System.IO;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System.Collections.Generic;
namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        private QuestPDF.Fluent.Document MakePdfA5()
        {
            // Each row supplies exactly the seven cells of one table row, in column order: item
            // number, date, voucher, description, income, expense and balance. A row with fewer
            // than seven strings fails with an index error in the loop below. A row with more than
            // seven strings has its extras ignored.
            List<string[]> datMains = new List<string[]>
            {
                new string[] {"1", "12/1","LE-9852232", "文具用品-百貨公司","","360","4320"  },
                new string[] {"2", "12/3","收據","包打人","","120","4200"},
                new string[] {"3", "12/5","收據","電話費周章","","554","3,646"},
                new string[] {"" , "12/7","","零用金回補","5,320","","4320"},
                new string[] {"4", "12/8","LE-9852233","廚魚處理廢","","1,000","7,966"},
            };
            // These are the income and expense totals for the footer row. They are printed as
            // given, and nothing here sums or checks them against the rows.
            string[] mainInfos = { "5,274", "4,726" };

            var d = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Text(x =>
                    {
                        // The PageVars element is embedded inline in the header text. The header
                        // repeats on every page, while the title lines below sit in the flowing
                        // content and appear only once.
                        x.Element().Dynamic(new PageVars("零用金支出明細表", 5));
                    });

                    page.Content().Column(x =>
                    {
                        // An empty text item padded by 10 acts as vertical spacing above the
                        // title.
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text("XXX社區111年12月 零用金支出明細表").FontSize(20);
                        x.Item().AlignRight().PaddingRight(10).Text("帳務期間：111/12/01-111/12/31").FontSize(10);
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            // The weights 2+2+4+11+3+3+3 add up to 28, so the description column
                            // takes 11/28 of the width. Each amount column takes 3/28.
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

                            // QuestPDF fills table cells left to right and wraps to a new row
                            // after seven. A span of 7 makes this balance caption occupy a full
                            // row by itself.
                            table.Cell().ColumnSpan(7).Border(1).BorderColor(Colors.Grey.Lighten1).AlignCenter().Padding(5).Text("上期零用金結餘(4,680)").FontSize(12);
                            // These seven header cells fill exactly one row. Adding or removing a
                            // column means changing ColumnsDefinition, this header and the data
                            // loop together.
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Padding(3).Text("項次").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("日期").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("單據").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("支出項目").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("收入").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("支出").FontSize(10);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignCenter().AlignMiddle().Text("餘額").FontSize(10);

                            foreach (var data in datMains)
                            {
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignCenter().AlignMiddle().Text(data[0]).Bold().FontSize(14);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignCenter().AlignMiddle().Text(data[1]).Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignCenter().AlignMiddle().Text(data[2]).Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignLeft().AlignMiddle().PaddingLeft(5).Text(data[3]).Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignRight().AlignMiddle().PaddingRight(5).Text(data[4]).Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignRight().AlignMiddle().PaddingRight(5).Text(data[5]).Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).AlignRight().AlignMiddle().PaddingRight(5).Text(data[6]).Bold().FontSize(12);

                            }

                            // The label spans the first five columns, so the two total cells land
                            // under the income and expense columns.
                            table.Cell().ColumnSpan(5).Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignRight().AlignMiddle().Padding(5).Text("合計     ").FontSize(12);
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignRight().AlignMiddle().PaddingRight(5).Text(mainInfos[0]).FontSize(12).Bold();
                            table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Background(Colors.Grey.Lighten2).AlignRight().AlignMiddle().PaddingRight(5).Text(mainInfos[1]).FontSize(12).Bold();

                            // The label spans 5 columns and is followed by two empty cells, which
                            // completes the 7-cell row. Without those cells, the row's placement
                            // would change.
                            table.Cell().ColumnSpan(5).Border(0).AlignRight().AlignMiddle().Padding(5).Text("製表：").FontSize(12);
                            table.Cell().Border(0).Text("");
                            table.Cell().Border(0).Text("");
                        });
                    });
                });

            });
            return d;
        }

        private QuestPDF.Fluent.Document MakePdfA6()
        {
            var document2 = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                    page.Header().Column(x =>
                    {
                        // Unlike the ledger, this title sits in the header, so it repeats on every
                        // page of the sheet.
                        x.Item().Dynamic(new PageVars("零用金單據黏存單", 6));
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text("XXX社區111年12月 零用金單據黏存單").FontSize(20);
                    });

                    page.Content().Column(x =>
                    {
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // The narrow number column and the wide blank pasting area are in
                                // a 1:16 ratio.
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(16);
                            });
                            // Row numbers start at 1 and stop one short of FormViewOutlayed_BNV140;
                            // i counts rows since the last page break, separately from the printed
                            // number j.
                            for (int i = 0, j = 1; j < FormViewOutlayed_BNV140; j++)
                            {
                                // MinHeight(25) keeps every numbered row at least 25 points tall,
                                // even though its second cell is empty.
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).MinHeight(25).AlignCenter().AlignMiddle().Text(j.ToString()).Bold().FontSize(14);
                                table.Cell().Border(1).BorderColor(Colors.Grey.Lighten1).Text("");
                                i++;
                                // After FormViewOutlayed_BNV130 rows, force a new page and restart
                                // the count, so each page holds the same number of numbered rows.
                                if (i >= FormViewOutlayed_BNV130)
                                {
                                    // The break cell spans both columns, so it takes up a whole
                                    // row by itself. The next numbered row then starts at the top
                                    // of the new page.
                                    table.Cell().ColumnSpan(2).PageBreak();
                                    i = 0;
                                }
                            }

                        });
                        // This second table follows the numbered rows in the same column.
                        x.Item().PaddingHorizontal(10).PaddingBottom(10).Border(1).BorderColor(Colors.Grey.Lighten1).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                            });
                            table.Cell().Row(row =>
                            {
                                // ExtendVertical makes this single padded, bordered cell stretch
                                // over all remaining vertical space on the last page. It leaves an
                                // open box below the final numbered row.
                                row.RelativeItem(1).Padding(10).ExtendVertical();
                            });
                        });
                    });

                });

            });
            // The method returns the unrendered description, the same as MakePdfA5 does.
            return document2;
        }
    }
}
