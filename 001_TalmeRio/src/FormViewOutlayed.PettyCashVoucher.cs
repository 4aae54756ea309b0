/*
 * Builds a one-page petty-cash disbursement voucher as a QuestPDF document and hands it back
 * without rendering it. MakePdfA4 lays out a page with four parts. The header is produced by a
 * PageVars dynamic component. The body has an eleven-column amount table fed from local row
 * arrays, then a signature strip whose column labels come from the GlobalState.cfgapp setting,
 * then a note box. The footer is a two-cell strip. GetListNum splits each amount into the digit
 * cells the table needs.
 */
using TalmeRio;
using QuestPDF.Fluent;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// Only describes the layout; nothing is drawn until the caller generates the returned
        /// document. No page size or margin is set here, so the library's page defaults apply.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA4()
        {
            // Each row is {item number, item text, count, amount}. The loop reads indexes 0–3, so
            // every array needs at least four entries.
            List<string[]> datMains = new List<string[]>();
            datMains.Add(new string[] { "1", "12月零用金回補", "10", "7200" });
            // Element 0 is the amount shown in the totals row. It is passed through GetListNum the
            // same way as the row amounts.
            var mainInfos = new string[] { "4680" };
            var d = QuestPDF.Fluent.Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Text(x =>
                    {
                        // QuestPDF asks a dynamic component for its content while laying out each
                        // page, so the header can depend on page state.
                        x.Element().Dynamic(new PageVars("零用金支出傳票", 4));
                    });

                    page.Content().Column(x =>
                    {
                        // An empty text item with padding of 10 only adds vertical space above the
                        // title.
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text("支出傳票").FontSize(20);
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            // Eleven columns with relative widths 2+12+4+8×1 = 26. The item column
                            // gets 12/26 of the width and each of the eight digit-place columns
                            // gets 1/26. Every row below adds up to exactly 11 column spans, so
                            // the cells stay aligned.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(12);
                                columns.RelativeColumn(4);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(1);


                                columns.RelativeColumn(1);
                            });
                            table.Cell().Border(0).AlignCenter().Background("#000000").Text("12").FontColor("#ffffff").FontSize(16);
                            // The spans here are 1 + 2 + 8 = 11, which fills the first row.
                            table.Cell().ColumnSpan(2).Border(0).AlignLeft().Background("#e0e0e0").PaddingLeft(5).Text("零用金").FontSize(16);
                            table.Cell().ColumnSpan(8).Border(0).AlignRight().AlignMiddle().Background("#e0e0e0").Text("製表日期：111/12/30");
                            // A 5-point blank row across all 11 columns separates the title band
                            // from the bordered grid.
                            table.Cell().ColumnSpan(11).Border(0).Height(5);



                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("項次").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("項目").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("筆   數").FontSize(10);
                            // The eight cells from here to the end of the row label the digit
                            // places of the amount, one column each. They are matched positionally
                            // by the digit cells in the data and total rows.
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("萬").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("元").FontSize(10);

                            foreach (var f in datMains)
                            {
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(f[0]).FontSize(14).Bold();
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignLeft().PaddingLeft(5).Text(f[1]).FontSize(12).Bold();
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().PaddingLeft(5).Text(f[2]).FontSize(12).Bold();
                                // The eight cells below read indexes 0 through 7. If the array
                                // returned for an amount has fewer than eight entries, an
                                // IndexOutOfRangeException is thrown.
                                string[] cTmpNumsX = GetListNum(f[3]);

                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[0]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[1]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[2]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[3]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[4]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[5]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[6]).FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text(cTmpNumsX[7]).FontSize(14);


                            }


                            // The total uses the same eight-index layout as the data rows and
                            // needs the same minimum length.
                            string[] cTmpNumsY = GetListNum(mainInfos[0]);

                            // Spanning 3 columns puts the label under item number, item and count,
                            // so the eight digit cells line up under the digit headers.
                            table.Cell().ColumnSpan(3).Border(1).BorderColor("#bdbdbd").AlignRight().AlignMiddle().Background("#e0e0e0").PaddingRight(5).Text("合  計").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[0]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[1]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[2]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[3]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[4]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[5]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[6]).FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Background("#e0e0e0").Text(cTmpNumsY[7]).FontSize(14);



                            table.Cell().ColumnSpan(11).Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Background("#e0e0e0").Padding(5).Text("〈現金請領〉").FontSize(14);


                        });




                        x.Item().Border(1).BorderColor("#bdbdbd").PaddingHorizontal(10).Table(table =>
                        {


                            // The configured string is split on "/" and empty pieces are dropped.
                            // For example, "A/B//C" yields three labels, which gives three equal
                            // columns. Looking the key up in cfgapp assumes the entry exists.
                            string[] rsTmp = GlobalState.cfgapp[FormViewOutlayed_BNV111].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            table.ColumnsDefinition(columns =>
                            {
                                // There is one equal-width column per label. Because the cell
                                // count matches the column count, the labels fill a single row.
                                for (int c = 0; c < rsTmp.Count(); c++)
                                    columns.RelativeColumn(1);
                            });
                            foreach (var f in rsTmp)
                            {
                                // The 50-point height leaves blank room under each label.
                                table.Cell().Height(50).AlignCenter().Text(f);
                            }

                        });
                        x.Item().Border(1).BorderColor("#bdbdbd").PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);

                            });
                            table.Cell().Row(row =>
                            {
                                // ExtendVertical stretches this cell over the vertical space left
                                // in the content area, so the grey note box reaches down to the
                                // footer.
                                row.RelativeItem().ExtendVertical().PaddingTop(5).AlignCenter().Text("明細表如附件").FontSize(20).FontColor("#bdbdbd");
                            });


                        });
                    });
                    // The footer has two equal columns: one label flush left and one flush right,
                    // both on a light grey band.
                    page.Footer().Padding(10).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);

                            columns.RelativeColumn(1);
                        });
                        table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text("零用金");
                        table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員會簽章頁");

                    });
                });
            });
            return d;
        }
    }
}
