/*
 * Lays out the bank-balance summary tables of a PDF report with QuestPDF, writing cells into table
 * descriptors that the caller supplies. Bank data arrives as a string grid: the first index picks
 * the field (name, previous balance, monthly change, current balance) and the second picks the
 * bank. The numeric fields are converted to integers and summed while the rows are emitted.
 * PdfReportSummaryPart1 draws one five-column block and hands its closing full-width cell to a
 * footer callback. PdfReportSummaryPart2 draws two blocks side by side and builds its own footer
 * with the deposit totals. Because QuestPDF places cells in call order and wraps by column count,
 * the sequence of Cell() calls decides where each value lands.
 */
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using System;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        // 摘要小表格：兩格置中文字（a1Part3[index], a1Part3[index + 1]）
        internal void PdfReportSummaryPart3(TableDescriptor handler, string[] a1Part3, int index)
        {
            // A single relative column puts each of the two following cells on its own row, so the
            // two strings stack vertically; a1Part3 must hold at least index + 2 entries or the
            // indexing throws.
            handler.ColumnsDefinition(columns =>
            {
                columns.RelativeColumn(1);
            });
            handler.Cell().AlignCenter().Text(a1Part3[index]);
            handler.Cell().AlignCenter().Text(a1Part3[index + 1]);
        }

        // 把table表格跟2個帳目合計，一起打印出來
        internal void PdfReportSummaryPart2(TableDescriptor table, string[,] a1banksV, bool[] pdfCfgSystemVarAndHde, int a1banksVSum, int a1Part2SumBanlance)
        {
            // Ten equal columns hold two five-column blocks side by side: the left block shows
            // banks 1–5, and the right block shows banks 6–9 followed by the total row.
            table.ColumnsDefinition(columns =>
            {
                for (int i = 0; i < 10; i++)
                {
                    columns.RelativeColumn(1);
                }
            });
            // The header is written twice, once per block; ten cells fill exactly one ten-column
            // row before QuestPDF wraps to the next.
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("項次").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("銀行").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("上月結餘").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("本月增減").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("本月結餘").FontSize(10);

            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("項次").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("銀行").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("上月結餘").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("本月增減").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("本月結餘").FontSize(10);

            // Index 0 accumulates previous balances, index 1 monthly changes and index 2 current
            // balances, across bank indices 0 through 9.
            var sumPart2 = new int[3]; //上月結餘 + + + + +本月結餘=> +
            // Each pass emits one full row: bank i in the left block and bank i + 5 in the right.
            for (int i = 0; i < 5; i++)
            {
                table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text((i + 1).ToString());
                table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[0, i]);
                table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[1, i]);
                table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[2, i]);
                table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[3, i]);

                sumPart2[0] += SqlFunc.GetNumIntNoErr(a1banksV[1, i]);
                sumPart2[1] += SqlFunc.GetNumIntNoErr(a1banksV[2, i]);
                sumPart2[2] += SqlFunc.GetNumIntNoErr(a1banksV[3, i]);

                // Entry i + 5 is added before the i == 4 check, so by the time the total row is
                // written the sums already cover indices 0–9, including index 9, whose slot the
                // total row occupies. For example, if every previous balance is "100", sumPart2[0]
                // ends at 1000.
                sumPart2[0] += SqlFunc.GetNumIntNoErr(a1banksV[1, i + 5]);
                sumPart2[1] += SqlFunc.GetNumIntNoErr(a1banksV[2, i + 5]);
                sumPart2[2] += SqlFunc.GetNumIntNoErr(a1banksV[3, i + 5]);
                // On the last pass the right block prints the totals, numbered as item 10, instead
                // of a tenth bank's values.
                if (i == 4)
                {
                    table.Cell().Border(0.25f).Background("#d5dce4 ").AlignCenter().PaddingVertical(1.5f).Text((i + 6).ToString());
                    table.Cell().Border(0.25f).Background("#d5dce4 ").AlignCenter().PaddingVertical(1.5f).Text("合計");
                    table.Cell().Border(0.25f).Background("#d5dce4 ").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart2[0], false));
                    table.Cell().Border(0.25f).Background("#d5dce4 ").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart2[1], false));
                    table.Cell().Border(0.25f).Background("#d5dce4 ").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart2[2], false));
                }
                else
                {
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text((i + 6).ToString());
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[0, i + 5]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[1, i + 5]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[2, i + 5]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[3, i + 5]);
                }
            }

            // 塞2個不同合計方式
            table.Cell().ColumnSpan(10).Border(0.25f).AlignCenter().PaddingVertical(2).Table(table2 =>
            {
                // Only element 0 of pdfCfgSystemVarAndHde is read; when it is true, a second line
                // showing a1Part2SumBanlance is added under the deposit total.
                if (pdfCfgSystemVarAndHde[0])
                {
                    // True
                    table2.ColumnsDefinition(columns =>
                    {
                        columns.RelativeColumn(1);
                    });
                    // The headline figure comes from the a1banksVSum argument, not from sumPart2,
                    // and is printed in 30-point bold after its label.
                    table2.Cell().PaddingVertical(2).AlignRight().Text(text =>
                    {
                        text.Span("銀行存款合計");
                        text.Span(SqlFunc.GetNumTag(a1banksVSum, false)).FontSize(30).Bold(); //30=A4打印時字體的實際大小??
                    });
                    // The second line sits bottom-right with 5 points of right padding, with a
                    // blue label and a 10-point bold amount.
                    table2.Cell().PaddingVertical(2).PaddingRight(5).AlignRight().AlignBottom().Text(text =>
                    {
                        text.Span("系統計算-存款合計=").FontColor("#2f75b5");
                        text.Span(SqlFunc.GetNumTag(a1Part2SumBanlance, false)).FontSize(10).Bold();
                    });
                }
                else
                {
                    // False
                    table2.ColumnsDefinition(columns =>
                    {
                        columns.RelativeColumn(1);
                    });
                    // Without the flag, the footer carries only the deposit-total line.
                    table2.Cell().PaddingVertical(2).AlignRight().Text(text =>
                    {
                        text.Span("銀行存款合計");
                        text.Span(SqlFunc.GetNumTag(a1banksVSum, false)).FontSize(30).Bold(); //30=A4打印時字體的實際大小??
                    });
                }
            });
        }

        // 5家銀行的表格，最後一列為合計，下方接合計區塊
        internal void PdfReportSummaryPart1(TableDescriptor table, string[,] a1banksV, Action<TableDescriptor> footer)
        {
            // The five equal columns are item number, bank name, previous balance, change and
            // current balance; a1banksV therefore needs at least four field rows and five bank
            // columns.
            table.ColumnsDefinition(columns =>
            {
                for (int i = 0; i < 5; i++)
                {
                    columns.RelativeColumn(1);
                }
            });
            table.Cell().Border(0.25f).Background("#ffd966 ").AlignCenter().Text("項次").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966 ").AlignCenter().Text("銀行").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966 ").AlignCenter().Text("上月結餘").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966  ").AlignCenter().Text("本月增減").FontSize(10);
            table.Cell().Border(0.25f).Background("#ffd966 ").AlignCenter().Text("本月結餘").FontSize(10);

            // Uses the same field order as sumPart2, but sums only bank indices 0–4.
            var sumPart1 = new int[3];
            for (int i = 0; i < 5; i++)
            {
                // Entry i is added before the i == 4 branch, so the total row also includes entry
                // 4's amounts, even though that row prints the totals in place of the fifth bank.
                sumPart1[0] += SqlFunc.GetNumIntNoErr(a1banksV[1, i]);
                sumPart1[1] += SqlFunc.GetNumIntNoErr(a1banksV[2, i]);
                sumPart1[2] += SqlFunc.GetNumIntNoErr(a1banksV[3, i]);
                if (i == 4)
                {
                    table.Cell().Border(0.25f).Background("#d5dce4").AlignCenter().PaddingVertical(1.5f).Text((i + 1).ToString());
                    table.Cell().Border(0.25f).Background("#d5dce4").AlignCenter().PaddingVertical(1.5f).Text("合計");
                    table.Cell().Border(0.25f).Background("#d5dce4").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart1[0], false));
                    table.Cell().Border(0.25f).Background("#d5dce4").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart1[1], false));
                    table.Cell().Border(0.25f).Background("#d5dce4").AlignCenter().PaddingVertical(1.5f).Text(SqlFunc.GetNumTag(sumPart1[2], false));
                }
                else
                {
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text((i + 1).ToString());
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[0, i]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[1, i]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[2, i]);
                    table.Cell().Border(0.25f).AlignCenter().PaddingVertical(1.5f).Text(a1banksV[3, i]);
                }
            }

            // The closing cell spans all five columns and passes a nested table builder to the
            // caller's footer delegate. That delegate must define its own columns and cells, much
            // like the footer that PdfReportSummaryPart2 builds inline.
            table.Cell().ColumnSpan(5).Border(0.25f).AlignCenter().PaddingVertical(2).Table(footer);
        }
    }
}
