/*
 * Lays out a payment list in a QuestPDF column. A six-column table gets a grey header row, then
 * one row per entry of outlayM, and each entry's sixth value is added to a running integer total.
 * A second table with the same column widths follows, with one row showing that total.
 */
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {
        private void pdfPage(ColumnDescriptor column)
        { int sumGolds = 0;
            column.Item().Table(table =>
            {
                // QuestPDF fills cells left to right and wraps after the sixth column, so each row
                // below must add exactly six cells.
                table.ColumnsDefinition(columns =>
                {
                    columns.ConstantColumn(30);
                    columns.ConstantColumn(120);
                    columns.ConstantColumn(120);
                    columns.ConstantColumn(80);
                    columns.ConstantColumn(150);
                    columns.ConstantColumn(80); 
                });

                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次");
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("繳費方式");
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("廠商全名(項目)");
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("銀行");
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("帳號");
                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("金額");

                foreach (var outlayU in outlayM)
                {
                        // Values 0 to 4 are printed as they are. Index 5 is the amount, which gets
                        // formatted and summed below.
                        for (int j = 0; j < 5; j++)
                        {
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(outlayU.Value[j]);
                        }
                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(SqlFunc.GetNumTag(outlayU.Value[5], false));
                        sumGolds += SqlFunc.GetNumIntNoErr(outlayU.Value[5]);
                }

                // EnsureSpace(200) pushes the totals table to a new page when less than 200 points
                // remain on the current one.
                column.Item().PaddingHorizontal(20).EnsureSpace(200).Table(sumTable =>
                {
                    sumTable.ColumnsDefinition(columns =>
                    {
                        columns.ConstantColumn(30);
                        columns.ConstantColumn(120);
                        columns.ConstantColumn(120);
                        columns.ConstantColumn(80);
                        columns.ConstantColumn(150);
                        columns.ConstantColumn(80);
                    });

                    // Four blank cells shift the label and total into the fifth and sixth columns.
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("");
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("");
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("");
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("");
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("總計");
                    sumTable.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(SqlFunc.GetNumTag(sumGolds.ToString()))
                               .FontSize(rowFontSize);
                });
            });
        }
    }
}
