/*
 * Builds parts of a summary PDF with QuestPDF: a two-part totals row, a six-column detail table of
 * income and outlay lines, and a balance table of five figures. Each composer is handed to
 * QuestPDF as a delegate. Each delegate and column layout is stored in a cache field on first use,
 * so later renders reuse the same instance. The composers read report state filled elsewhere: the
 * a1PartTop grid, the a1PartTopForBackColor row markers, limitCount, a1Part1Sum, a1Part2Sum and
 * a1Part3. The detail table ends by nesting its own totals row, and the balance table nests one
 * single-column table per figure.
 */
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using System;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        private sealed partial class A1SummaryReport
        {
            /// <summary>
            /// The column layout comes from the shared SharedLayouts cache. Each text composer is
            /// bound once into its cache field through the null-coalescing assignment, so repeated
            /// renders don't create new delegates.
            /// </summary>
            internal void ComposeSumRow(TableDescriptor x2)
            {
                x2.ColumnsDefinition(FormViewInCome.SharedLayouts.SummaryTotalsColumnsCache ?? (FormViewInCome.SharedLayouts.SummaryTotalsColumnsCache = new Action<TableColumnsDefinitionDescriptor>(FormViewInCome.SharedLayouts.Instance.ComposeSummaryTotalsColumns)));
                x2.Cell().PaddingVertical(2f).AlignCenter().Text(IncomeSumTextCache ?? (IncomeSumTextCache = ComposeIncomeSumText));
                x2.Cell().PaddingVertical(2f).AlignCenter().Text(OutlaySumTextCache ?? (OutlaySumTextCache = ComposeOutlaySumText));
            }

            /// <summary>
            /// Writes the income label, then the income total formatted by GetNumTag, with the
            /// figure in 30-point bold.
            /// </summary>
            internal void ComposeIncomeSumText(TextDescriptor text)
            {
                text.Span("收入合計");
                text.Span(SqlFunc.GetNumTag(a1Part1Sum, false)).FontSize(30f).Bold();
            }

            /// <summary>
            /// Same pattern as the income text, but it shows the outlay total a1Part2Sum.
            /// </summary>
            internal void ComposeOutlaySumText(TextDescriptor text)
            {
                text.Span("支出合計");
                text.Span(SqlFunc.GetNumTag(a1Part2Sum, false)).FontSize(30f).Bold();
            }

            /// <summary>
            /// Writes six header cells, then exactly six cells for each of limitCount rows.
            /// QuestPDF fills cells in order, so one cell too many or too few in any branch would
            /// shift every later cell into the wrong column.
            /// </summary>
            internal void ComposeDetailTable(TableDescriptor table)
            {
                table.ColumnsDefinition(FormViewInCome.SharedLayouts.DetailColumnsCache ?? (FormViewInCome.SharedLayouts.DetailColumnsCache = new Action<TableColumnsDefinitionDescriptor>(FormViewInCome.SharedLayouts.Instance.ComposeDetailColumns)));
                // The flag only changes the wording of the two item headers; the colours and
                // column order stay the same.
                if (GlobalState.pdfkomu)
                {
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("項次").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("收入科目-摘要").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("金額").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("項次").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("支出項目-摘要").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("金額").FontSize(10f);
                }
                else
                {
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("項次").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("收入項目").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966").AlignCenter().Text("金額").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("項次").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("支出項目").FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("金額").FontSize(10f);
                }
                // itemNo counts only ordinary income lines, so heading rows don't use up a number.
                // For example, with row 0 marked "1" and rows 1 and 2 unmarked, rows 1 and 2 show
                // 1 and 2.
                int itemNo = 1;
                for (int row = 0; row < limitCount; row++)
                {
                    if (a1PartTopForBackColor.ContainsKey(row))
                    {
                        // A marker of "1" draws a shaded heading, with the name centred and blank
                        // number and amount cells. A row with any other marker, or no marker, is
                        // drawn as an ordinary numbered line.
                        if (a1PartTopForBackColor[row] == "1")
                        {
                            table.Cell().Border(0.25f).Padding(1f).AlignCenter().Text("").FontSize(10f);
                            table.Cell().Border(0.25f).Background("#ffcccc").Padding(1f).AlignCenter().Text(a1PartTop[row, 1]).FontSize(10f);
                            table.Cell().Border(0.25f).Background("#ffcccc").Padding(1f).AlignRight().Text("").FontSize(10f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Padding(1f).AlignCenter().Text(itemNo.ToString()).FontSize(10f);
                            table.Cell().Border(0.25f).Padding(1f).AlignLeft().Text(a1PartTop[row, 1]).FontSize(10f);
                            table.Cell().Border(0.25f).Padding(1f).AlignRight().Text(a1PartTop[row, 2]).FontSize(10f);
                            itemNo++;
                        }
                    }
                    else
                    {
                        table.Cell().Border(0.25f).Padding(1f).AlignCenter().Text(itemNo.ToString()).FontSize(10f);
                        table.Cell().Border(0.25f).Padding(1f).AlignLeft().Text(a1PartTop[row, 1]).FontSize(10f);
                        table.Cell().Border(0.25f).Padding(1f).AlignRight().Text(a1PartTop[row, 2]).FontSize(10f);
                        itemNo++;
                    }
                    // The right half takes its item number straight from column 3 of the grid
                    // rather than from itemNo. Column 4 holds the label and column 5 holds the
                    // amount.
                    table.Cell().Border(0.25f).Padding(1f).AlignCenter().Text(a1PartTop[row, 3]).FontSize(10f);
                    // Labels containing ▲ get a shaded background on both the label cell and the
                    // amount cell.
                    if (a1PartTop[row, 4].Contains("▲"))
                    {
                        // An empty amount marks a label-only line, which is drawn bold.
                        if (a1PartTop[row, 5] == "")
                        {
                            // Labels are cut to the width from FormViewInCome_BNV127 so long text
                            // stays within one cell.
                            table.Cell().Border(0.25f).Background("#ccccff").Padding(1f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(a1PartTop[row, 4], FormViewInCome_BNV127, false)).FontSize(10f).Bold();
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Background("#ccccff").Padding(1f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(a1PartTop[row, 4], FormViewInCome_BNV127, false)).FontSize(10f);
                        }
                        table.Cell().Border(0.25f).Background("#ccccff").Padding(1f).AlignRight().Text(a1PartTop[row, 5]).FontSize(10f);
                    }
                    else
                    {
                        // In unshaded rows, a label-only line is centred and bold, and a line with
                        // an amount is left-aligned.
                        if (a1PartTop[row, 5] == "")
                        {
                            table.Cell().Border(0.25f).Padding(1f).AlignCenter().Text(SqlFunc.GetStringMaxWidth(a1PartTop[row, 4], FormViewInCome_BNV127, false)).FontSize(10f).Bold();
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Padding(1f).AlignLeft().Text(SqlFunc.GetStringMaxWidth(a1PartTop[row, 4], FormViewInCome_BNV127, false)).FontSize(10f);
                        }
                        table.Cell().Border(0.25f).Padding(1f).AlignRight().Text(a1PartTop[row, 5]).FontSize(10f);
                    }
                }
                // The totals row spans all six columns, so it takes a whole table row, and it
                // nests its own two-column table.
                table.Cell().ColumnSpan(6u).Border(0.25f).Table(DetailSumRowCache ?? (DetailSumRowCache = ComposeDetailSumRow));
            }

            /// <summary>
            /// Same shape as ComposeSumRow, but it uses the detail totals column layout and its own
            /// cached text composers.
            /// </summary>
            internal void ComposeDetailSumRow(TableDescriptor x2)
            {
                x2.ColumnsDefinition(FormViewInCome.SharedLayouts.DetailTotalsColumnsCache ?? (FormViewInCome.SharedLayouts.DetailTotalsColumnsCache = new Action<TableColumnsDefinitionDescriptor>(FormViewInCome.SharedLayouts.Instance.ComposeDetailTotalsColumns)));
                x2.Cell().PaddingVertical(2f).AlignCenter().Text(DetailIncomeSumTextCache ?? (DetailIncomeSumTextCache = ComposeDetailIncomeSumText));
                x2.Cell().PaddingVertical(2f).AlignCenter().Text(DetailOutlaySumTextCache ?? (DetailOutlaySumTextCache = ComposeDetailOutlaySumText));
            }

            /// <summary>
            /// Produces the same text as ComposeIncomeSumText, but it is held in the separate
            /// DetailIncomeSumTextCache delegate.
            /// </summary>
            internal void ComposeDetailIncomeSumText(TextDescriptor text)
            {
                text.Span("收入合計");
                text.Span(SqlFunc.GetNumTag(a1Part1Sum, false)).FontSize(30f).Bold();
            }

            internal void ComposeDetailOutlaySumText(TextDescriptor text)
            {
                text.Span("支出合計");
                text.Span(SqlFunc.GetNumTag(a1Part2Sum, false)).FontSize(30f).Bold();
            }

            /// <summary>
            /// Writes five header cells, then five value cells. Each value cell is a nested
            /// one-column table, so it can stack two lines.
            /// </summary>
            internal void ComposeBalanceTable(TableDescriptor table)
            {
                table.ColumnsDefinition(FormViewInCome.SharedLayouts.BalanceColumnsCache ?? (FormViewInCome.SharedLayouts.BalanceColumnsCache = new Action<TableColumnsDefinitionDescriptor>(FormViewInCome.SharedLayouts.Instance.ComposeBalanceColumns)));
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("欠款戶數").FontSize(10f);
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("暫收合計").FontSize(10f);
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("未兌支票").FontSize(10f);
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("未結算款").FontSize(10f);
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().Text("零用金餘額").FontSize(10f);
                table.Cell().Border(0.25f).AlignCenter().Table(DebtorCountCellCache ?? (DebtorCountCellCache = ComposeDebtorCountCell));
                table.Cell().Border(0.25f).AlignCenter().Table(SuspenseSumCellCache ?? (SuspenseSumCellCache = ComposeSuspenseSumCell));
                table.Cell().Border(0.25f).AlignCenter().Table(UncashedChequeCellCache ?? (UncashedChequeCellCache = ComposeUncashedChequeCell));
                table.Cell().Border(0.25f).AlignCenter().Table(UnsettledSumCellCache ?? (UnsettledSumCellCache = ComposeUnsettledSumCell));
                table.Cell().Border(0.25f).AlignCenter().Table(PettyCashCellCache ?? (PettyCashCellCache = ComposePettyCashCell));
            }

            /// <summary>
            /// The blank first line puts the debtor count on the second line, level with the lower
            /// figure in the two-line cells beside it.
            /// </summary>
            internal void ComposeDebtorCountCell(TableDescriptor handler)
            {
                handler.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(1f);
                });
                handler.Cell().AlignCenter().Text("");
                handler.Cell().AlignCenter().Text(a1Part3[1]);
            }

            /// <summary>
            /// Stacks a1Part3[2] over a1Part3[3] in one cell.
            /// </summary>
            internal void ComposeSuspenseSumCell(TableDescriptor handler)
            {
                handler.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(1f);
                });
                handler.Cell().AlignCenter().Text(a1Part3[2]);
                handler.Cell().AlignCenter().Text(a1Part3[3]);
            }
        }
    }
}
