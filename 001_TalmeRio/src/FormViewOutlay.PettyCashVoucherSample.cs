/*
 * Builds a petty-cash disbursement voucher as a QuestPDF document from sample values fixed inside
 * the method: one detail row and a separate total. The page has a dynamic header, a content column
 * of three stacked boxes and a two-label footer. The first box is an 11-column table whose amounts
 * are split by GetListNum into eight place-value cells. The second is a signature strip whose
 * labels come from a "/"-separated configuration value. The document is returned unrendered, so
 * the caller decides how to output it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuestPDF.Fluent;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {
        QuestPDF.Fluent.Document MakePdfA4()
        {
            // Each row is read by index 0 to 3 below: item number, description, count and amount.
            // Every row needs at least four entries, and only index 3 goes through GetListNum.
            List<string[]> datMains = new List<string[]>();
            datMains.Add(new string[] { "1", "12月零用金回補", "10", "7200" });
            
            // The total row reads mainInfos[0] directly. It is not summed from datMains, so the
            // two can disagree.
            string[] mainInfos = new string[] { "4680" };
            var document = QuestPDF.Fluent.Document.Create(container =>
            {

                container.Page(page =>
                {
                    // Sets the default font family for every text element on the page unless a
                    // text overrides it.
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Text(x =>
                    {
                        // PageVars receives the voucher title and the number 4. How it renders
                        // them is decided by that component.
                        x.Element().Dynamic(new PageVars("零用金支出傳票", 4));
                    });
                    
                    page.Content().Column(x =>
                    {
                        // An empty text with padding 10 acts only as vertical spacing above the
                        // title.
                        x.Item().Padding(10).Text("");
                        x.Item().AlignCenter().Text("支出傳票").FontSize(20);


                        
                        // Relative weights total 2+12+4+8 = 26, so the description column gets
                        // 12/26 of the width. Each of the eight digit columns gets 1/26.
                        x.Item().PaddingHorizontal(10).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(12);
                                columns.RelativeColumn(4);
                                // 定義貨幣欄
                                for (int i = 0; i < 8; i++)
                                {
                                    columns.RelativeColumn(1);
                                }
                            });

                            // 表首
                            table.Cell().Border(0).Background("#000000").AlignCenter().Text("12").FontColor("#ffffff").FontSize(16);
                            // The header band uses 1 + 2 + 8 = 11 column slots, exactly one table
                            // row. The 11-span spacer after it then starts on a fresh row.
                            table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text("零用金").FontSize(16);
                            table.Cell().ColumnSpan(8).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text("製表日期：111/12/30");
                            table.Cell().ColumnSpan(11).Border(0).Height(5);

                            // These eleven headings are three labels and eight place values. The
                            // place values run from the highest digit on the left to the units
                            // column 元 on the right.
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("項次").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("項目").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("筆   數").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("萬").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text("元").FontSize(10);


                            // QuestPDF fills cells left to right and wraps after 11 columns. Each
                            // data row must therefore emit exactly 3 + 8 = 11 cells. One extra or
                            // missing cell would shift every later cell, including the total row.
                            foreach (string[] dr in datMains)
                            {
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{dr[0]}").Bold().FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignLeft().PaddingLeft(5).Text($"{dr[1]}").Bold().FontSize(12);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().PaddingLeft(5).Text($"{dr[2]}").Bold().FontSize(12);
                                // The result is read at indexes 0 to 7, one string per digit
                                // column. It must hold at least eight entries, or the indexing
                                // throws.
                                string[] c0 = GetListNum(dr[3]);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[0]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[1]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[2]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[3]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[4]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[5]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[6]}").FontSize(14);
                                table.Cell().Border(1).BorderColor("#bdbdbd").AlignCenter().Text($"{c0[7]}").FontSize(14);
                            }

                            // The "合  計" label spans 3 columns and is followed by 8 digit cells,
                            // 11 slots in all. The background marks this row as the sum.
                            string[] c = GetListNum(mainInfos[0]); // 合計
                            table.Cell().ColumnSpan(3).Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[0]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[1]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[2]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[3]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[4]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[5]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[6]}").FontSize(14);
                            table.Cell().Border(1).BorderColor("#bdbdbd").Background("#e0e0e0").AlignCenter().Text($"{c[7]}").FontSize(14);
                            // This caption spans all 11 columns, so it always closes the table on
                            // its own row.
                            table.Cell().ColumnSpan(11).Border(1).BorderColor("#bdbdbd").AlignCenter().AlignMiddle().Padding(5).Text("〈現金請領〉").FontSize(14);

                        });
                        // 證回聯
                        string[] rsTmp = GlobalState.cfgapp[FormViewOutlay_BNV111].Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                        // The labels come from splitting the configuration value on "/" with empty
                        // pieces dropped. For example, "A//B/" gives ["A","B"], which makes two
                        // equal columns.
                        x.Item().PaddingHorizontal(10).Border(1).BorderColor("#bdbdbd").Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // 定義欄
                                for (int i = 0; i < rsTmp.Count(); i++)
                                {
                                    // One column per label makes all labels fit exactly one row.
                                    columns.RelativeColumn();
                                }
                            });
                            foreach (string cols in rsTmp)
                            {
                                // The fixed height of 50 leaves blank space under each label.
                                table.Cell().AlignCenter().Height(50).Text(cols);
                            }
                        });
                        // This single-column box holds one cell that carries the attachment note.
                        x.Item().PaddingHorizontal(10).Border(1).BorderColor("#bdbdbd").Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // 定義欄
                                columns.RelativeColumn();
                            });

                            table.Cell().Row(row =>
                            {
                                // ExtendVertical makes this item take the remaining vertical space
                                // of the page. The bordered box therefore stretches down to the
                                // footer.
                                row.RelativeItem().PaddingTop(5).ExtendVertical().AlignCenter().Text("明細表如附件").FontSize(20).FontColor("#bdbdbd");
                            });

                        });
                        
                    });
                    // Two equal relative columns put one label at each side of the footer. Text
                    // alignment pushes each label to its outer edge.
                    page.Footer()
                        .Padding(10)
                        .Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                // 定義表尾
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                            });
                            // 左側簽章
                            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text("零用金");
                            // 右側簽章
                            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員會簽章頁");
                        });
                });
            });
            // Document.Create only stores the composition callback. The lambdas above run when the
            // caller generates output, so the configuration value is read at that point rather
            // than when this method is called.
            return document;
        }
    }
}
