namespace TalmeRio
{
    using QuestPDF.Fluent;
    using QuestPDF.Infrastructure;
    using System;
    using System.Windows.Forms;

    public partial class FormViewInCome : Form
    {
        private sealed partial class A1SummaryReport
        {
            /// <summary>
            /// Builds the nine-column summary. Each row has one income block (item number, label,
            /// amount) and two expense blocks (number, label, amount). Every header line and every
            /// data row must add exactly nine cells. QuestPDF fills cells row by row, so one
            /// missing cell shifts all later cells into the wrong column.
            /// </summary>
            internal void ComposeSummaryTable(TableDescriptor table)
            {
                // The column layout is kept in a static cache on SharedLayouts, so it is built
                // once and reused by later reports. It must keep giving nine columns to match the
                // cells below and the ColumnSpan(9u) sum row.
                table.ColumnsDefinition(SharedLayouts.SummaryColumnsCache ?? (SharedLayouts.SummaryColumnsCache = SharedLayouts.Instance.ComposeSummaryColumns));
                // Both branches share this first header cell, and each branch adds the other
                // eight, giving nine.
                table.Cell().Border(0.25f).Background("#ffd966")
                    .AlignCenter()
                    .Text("項次")
                    .FontSize(10f);
                // GlobalState.pdfkomu only changes the label wording. The cell count and colours
                // are the same in both branches.
                if (GlobalState.pdfkomu)
                {
                    table.Cell().Border(0.25f).Background("#ffd966")
                        .AlignCenter()
                        .Text("收入科目-摘要")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("項次")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("支出項目-摘要")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("項次")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("支出項目-摘要")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                }
                else
                {
                    table.Cell().Border(0.25f).Background("#ffd966")
                        .AlignCenter()
                        .Text("收入項目")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#ffd966")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("項次")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("支出項目")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("項次")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("支出項目")
                        .FontSize(10f);
                    table.Cell().Border(0.25f).Background("#bdd7ee")
                        .AlignCenter()
                        .Text("金額")
                        .FontSize(10f);
                }
                // itemNumber counts only income rows that are not headings, so it falls behind j
                // once a heading appears. For example, with three rows where row 1 is a heading,
                // the rows are numbered 1, blank, 2.
                int itemNumber = 1;
                for (int j = 0; j < limitCount; j++)
                {
                    // Rows missing from a1PartTopForBackColor are always plain numbered income
                    // items. Rows in the map are checked for the heading value "1".
                    if (a1PartTopForBackColor.ContainsKey(j))
                    {
                        // A "1" marks a section heading. It gets a blank number, a pink centred
                        // title and an empty amount, and itemNumber is not advanced.
                        if (a1PartTopForBackColor[j] == "1")
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignCenter()
                                .Text("")
                                .FontSize(10f);
                            // Text wider than FormViewInCome_BNV121 is cut with GetStringMaxWidth
                            // to FormViewInCome_BNV127 and set at 8pt instead of 10pt. Every label
                            // column below uses the same test.
                            if (SqlFunc.CalStringWidth(a1PartTop[j, 1]) > FormViewInCome_BNV121)
                            {
                                table.Cell().Border(0.25f).Background("#ffcccc")
                                    .Padding(1f)
                                    .AlignCenter()
                                    .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 1], FormViewInCome_BNV127, false))
                                    .FontSize(8f);
                            }
                            else
                            {
                                table.Cell().Border(0.25f).Background("#ffcccc")
                                    .Padding(1f)
                                    .AlignCenter()
                                    .Text(a1PartTop[j, 1])
                                    .FontSize(10f);
                            }
                            table.Cell().Border(0.25f).Background("#ffcccc")
                                .Padding(1f)
                                .AlignRight()
                                .Text("")
                                .FontSize(10f);
                        }
                        else
                        {
                            // Any map value other than "1" is drawn exactly like a row missing
                            // from the map.
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignCenter()
                                .Text(itemNumber)
                                .FontSize(10f);
                            if (SqlFunc.CalStringWidth(a1PartTop[j, 1]) > FormViewInCome_BNV121)
                            {
                                table.Cell().Border(0.25f)
                                    .Padding(1f)
                                    .AlignLeft()
                                    .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 1], FormViewInCome_BNV127, false))
                                    .FontSize(8f);
                            }
                            else
                            {
                                table.Cell().Border(0.25f)
                                    .Padding(1f)
                                    .AlignLeft()
                                    .Text(a1PartTop[j, 1])
                                    .FontSize(10f);
                            }
                            // The income amount is set in bold when a1PartTop[j, 3] is empty. That
                            // is the number cell of the first expense block on the same row.
                            if (a1PartTop[j, 3] == "")
                            {
                                table.Cell().Border(0.25f)
                                    .Padding(1f)
                                    .AlignRight()
                                    .Text(a1PartTop[j, 2])
                                    .FontSize(10f)
                                    .Bold();
                            }
                            else
                            {
                                table.Cell().Border(0.25f)
                                    .Padding(1f)
                                    .AlignRight()
                                    .Text(a1PartTop[j, 2])
                                    .FontSize(10f);
                            }
                            itemNumber++;
                        }
                    }
                    else
                    {
                        table.Cell().Border(0.25f)
                            .Padding(1f)
                            .AlignCenter()
                            .Text(itemNumber)
                            .FontSize(10f);
                        if (SqlFunc.CalStringWidth(a1PartTop[j, 1]) > FormViewInCome_BNV121)
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 1], FormViewInCome_BNV127, false))
                                .FontSize(8f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(a1PartTop[j, 1])
                                .FontSize(10f);
                        }
                        if (a1PartTop[j, 3] == "")
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 2])
                                .FontSize(10f)
                                .Bold();
                        }
                        else
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 2])
                                .FontSize(10f);
                        }
                        itemNumber++;
                    }
                    // The first expense block starts here. Its number is shown as given in
                    // a1PartTop[j, 3] and is not counted like itemNumber.
                    table.Cell().Border(0.25f)
                        .Padding(1f)
                        .AlignCenter()
                        .Text(a1PartTop[j, 3])
                        .FontSize(10f);
                    // An expense label containing "▲" gets a lavender background on its label and
                    // amount cells. It is also centred rather than left-aligned.
                    if (a1PartTop[j, 4].Contains("▲"))
                    {
                        if (SqlFunc.CalStringWidth(a1PartTop[j, 4]) > FormViewInCome_BNV121)
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignCenter()
                                .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 4], FormViewInCome_BNV127, false))
                                .FontSize(8f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignCenter()
                                .Text(a1PartTop[j, 4])
                                .FontSize(10f);
                        }
                        // The amount is bold when a1PartTop[j, 6] is empty. That is the number
                        // cell of the second expense block.
                        if (a1PartTop[j, 6] == "")
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 5])
                                .FontSize(10f)
                                .Bold();
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 5])
                                .FontSize(10f);
                        }
                    }
                    else
                    {
                        if (SqlFunc.CalStringWidth(a1PartTop[j, 4]) > FormViewInCome_BNV121)
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 4], FormViewInCome_BNV127, false))
                                .FontSize(8f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(a1PartTop[j, 4])
                                .FontSize(10f);
                        }
                        if (a1PartTop[j, 6] == "")
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 5])
                                .FontSize(10f)
                                .Bold();
                        }
                        else
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignRight()
                                .Text(a1PartTop[j, 5])
                                .FontSize(10f);
                        }
                    }
                    // The second expense block reads columns 6 to 8, so a1PartTop must have at
                    // least nine columns.
                    table.Cell().Border(0.25f)
                        .Padding(1f)
                        .AlignCenter()
                        .Text(a1PartTop[j, 6])
                        .FontSize(10f);
                    if (a1PartTop[j, 7].Contains("▲"))
                    {
                        if (SqlFunc.CalStringWidth(a1PartTop[j, 7]) > FormViewInCome_BNV121)
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignCenter()
                                .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 7], FormViewInCome_BNV127, false))
                                .FontSize(8f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f).Background("#ccccff")
                                .Padding(1f)
                                .AlignCenter()
                                .Text(a1PartTop[j, 7])
                                .FontSize(10f);
                        }
                        // Unlike the other two blocks, this amount is never set in bold.
                        table.Cell().Border(0.25f).Background("#ccccff")
                            .Padding(1f)
                            .AlignRight()
                            .Text(a1PartTop[j, 8])
                            .FontSize(10f);
                    }
                    else
                    {
                        if (SqlFunc.CalStringWidth(a1PartTop[j, 7]) > FormViewInCome_BNV121)
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(SqlFunc.GetStringMaxWidth(a1PartTop[j, 7], FormViewInCome_BNV127, false))
                                .FontSize(8f);
                        }
                        else
                        {
                            table.Cell().Border(0.25f)
                                .Padding(1f)
                                .AlignLeft()
                                .Text(a1PartTop[j, 7])
                                .FontSize(10f);
                        }
                        table.Cell().Border(0.25f)
                            .Padding(1f)
                            .AlignRight()
                            .Text(a1PartTop[j, 8])
                            .FontSize(10f);
                    }
                }
                // The sum row spans all nine columns. Its nested table comes from the delegate
                // kept in SummarySumRowCache, which is created on first use and reused afterwards.
                table.Cell().ColumnSpan(9u).Border(0.25f)
                    .Table(SummarySumRowCache ?? (SummarySumRowCache = ComposeSummarySumRow));
            }
        }
    }
}
