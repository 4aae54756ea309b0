/*
 * Lays out income voucher tables with QuestPDF in an eleven-column grid. Each grid has a title row
 * and a column header row. Each item row holds an item number, the item name, a count, and the
 * amount split one digit per column across eight place-value columns. A total row ends the grid.
 * ComposeKindTable draws one such grid from the form's kindDetails list for one kind type. Root
 * instead builds a whole document with one page section for each FormViewInKind.Core.onrms entry
 * whose key divided by 1000 equals the kind number. It draws the same grid inline with lighter
 * borders, opens the PDF, then closes the FormStart window it opened.
 */
using System.Linq;
using System.Windows.Forms;
using Dapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;
using QuestPDF.Infrastructure;
using QuestPDF.Fluent;
using QuestPDF.Drawing;
using System.Windows;


namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// kindNo is only printed in the black title cell, while kindTypeNo picks the rows from
        /// kindDetails, so the two can differ. Cells are placed left to right and wrap after eleven
        /// column units, so every row below must add up to exactly eleven or all later cells shift.
        /// </summary>
        void ComposeKindTable(TableDescriptor table, int kindNo, int kindTypeNo, string titleSub)
        {
            table.ColumnsDefinition(columns =>
            {
                // Relative widths total 26 units: the item name column takes 13 of them (half the
                // width), and each of the eight digit columns takes 1/26.
                columns.RelativeColumn(2);
                columns.RelativeColumn(13);
                columns.RelativeColumn(3);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
                columns.RelativeColumn(1);
            });
            // Title row: 1 + 2 + 8 spanned columns = 11, so the spacer row below starts on a fresh
            // line.
            table.Cell().
            Border(0).Background("#000000").
            AlignCenter().Text(kindNo.ToString()).
            FontColor("#ffffff").FontSize(16);
            table.Cell().ColumnSpan(2)
            .Border(0).Background("#e0e0e0").
            AlignLeft().PaddingLeft(5).
            Text(titleSub).
            FontSize(16);
            table.Cell().ColumnSpan(8).
            Border(0).Background("#e0e0e0").
            AlignRight().AlignMiddle().
            Text("製表日期:" + SqlFunc.RocNowYMD());
            // A single borderless cell spanning all eleven columns acts as a 5-unit vertical gap.
            table.Cell().ColumnSpan(11).
            Border(0).Height(5);
            // Border(0.25f) sets thin lines on all sides, and BorderLeft/BorderTop then thicken
            // the outer edge; the last header cell also thickens the right edge to close the
            // frame.
            table.Cell().
            Border(0.25f).BorderLeft(1).BorderTop(1).BorderColor("#000000").AlignCenter().Text("項次").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("項目").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("筆   數").FontSize(10);
            // These eight headers label the digit places from left to right, with the rightmost
            // one for the units place; they line up with the eight entries of the split amount
            // below.
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("萬").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
            table.Cell().
            Border(0.25f).BorderTop(1).BorderRight(1).BorderColor("#000000").AlignCenter().Text("元").FontSize(10);

            // Running sum of every row amount, printed in the total row; with an empty list it
            // stays 0 and only the header and a total row are drawn.
            var total = 0;

            // Item numbers start at 1 and count the rows in list order.
            int rows = 1;
            // Each entry is read by position: r[0] is the item name, r[1] fills the count column,
            // and r[2] is the amount.
            foreach (string[] r in kindDetails[kindTypeNo])
            {
                table.Cell().
                Border(0.25f).BorderLeft(1).BorderColor("#000000").AlignCenter().
                Text(rows.ToString()).FontSize(14).Bold();

                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignLeft().PaddingLeft(5).
                Text(r[0]).FontSize(12).Bold();

                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).
                Text(r[1]).FontSize(12).Bold();

                // The amount string is split by SqlFunc.GetListNum, and its first eight entries
                // fill the eight digit columns in order; fewer than eight would throw when
                // indexed.
                string[] t = SqlFunc.GetListNum(r[2]);

                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[0]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[1]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[2]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[3]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[4]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[5]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderColor("#000000").AlignCenter().
                Text(t[6]).FontSize(14);
                table.Cell().
                Border(0.25f).BorderRight(1).BorderColor("#000000").AlignCenter().
                Text(t[7]).FontSize(14);

                // The total uses SqlFunc.GetNumIntNoErr on the same r[2] string that was split for
                // display, so the total row is the integer sum of those amounts.
                total += SqlFunc.GetNumIntNoErr(r[2]);
                rows++;
            }
            // The total is split the same way as each row amount so that its digits line up under
            // the same place columns.
            string[] allTotal = SqlFunc.GetListNum(total.ToString());
            // The label spans the first three columns (item number, name, count), leaving the
            // eight digit cells to complete the eleven-unit row.
            table.Cell().
            ColumnSpan(3).
            Border(0.25f).
            BorderLeft(1).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignRight().
            AlignMiddle().
            PaddingRight(5).
            Text("合  計").
            FontSize(12);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[0]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[1]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[2]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[3]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[4]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[5]).
            FontSize(14);
            table.Cell().
            Border(0.25f).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[6]).
            FontSize(14);
            // The last total cell carries the thick right edge that closes the outer frame.
            table.Cell().
            Border(0.25f).
            BorderRight(1).
            BorderColor("#000000").
            Background("#e0e0e0").
            AlignCenter().
            Text(allTotal[7]).
            FontSize(14);
        }

        /// <summary>
        /// Builds the full voucher document on its own rather than through ComposeKindTable,
        /// repeating that grid layout with different borders.
        /// </summary>
        class Root
        {
            /// <summary>
            /// Set at the start of each GeneratePdfAndShow call and read by every page's title row.
            /// </summary>
            string titleSub = "";
            /// <summary>
            /// msg is only passed to FormStart. kindNo chooses both the onrms entries and the page
            /// title text. The document's compose lambda, and with it the data query, runs when
            /// document.GeneratePdfAndShow generates the PDF.
            /// </summary>
            public void GeneratePdfAndShow(int kindNo, string msg)
            {
                // The FormStart window is created before any work and closed only after the PDF
                // has been generated and shown.
                var start = new FormStart(msg);
                // Read once per call, so every page of one document shows the same title text.
                this.titleSub = FormOut.fo.cbItem.GetNowName();
                var document = Document.Create(container =>
                {
                    // Key / 1000 keeps the thousands part of the key, so with kindNo 3 a key of
                    // 3015 gives 3 and is included, while 4015 gives 4 and is not; ordering by Key
                    // fixes the page order.
                    var nRows = from a in FormViewInKind.Core.onrms
                                where SqlFunc.GetNumInt((a.Key / 1000).ToString()) == kindNo
                                orderby a.Key
                                select a;

                    // Each matching entry becomes its own page section, which QuestPDF may spread
                    // over several physical pages if its table is long.
                    foreach (var one in nRows)
                    {
                        string typeName;
                        // kindNo 3 gets one title text, and any other kindNo, including 4, gets
                        // the second.
                        if (kindNo == 3)
                        {
                            typeName = "銀行存款";
                        }
                        else
                        {
                            typeName = "非現金科目";
                        }
                        container.Page(page =>
                        {
                            // The default style applies to every text on the page unless a cell
                            // overrides the size.
                            page.DefaultTextStyle(x => x.FontSize(12).FontFamily("標楷體"));
                            page.Header()
                                .Column(column =>
                                {
                                    // PageVars is given the voucher title and the number 100 and
                                    // is rendered as dynamic content in the page header.
                                    column.Item().Dynamic(new PageVars(typeName + "收入傳票", 100));
                                    // ShowOnce: a 10-unit gap appears only on the first page of
                                    // this section.
                                    column.Item().ShowOnce().Height(10);
                                    // SkipOnce: from the second page of the section on, a 50-unit
                                    // gap replaces the 10-unit one.
                                    column.Item().SkipOnce().Height(50);
                                });

                            page.Content()
                                .Column(x =>
                                {
                                    // An empty padded text item pushes the centered title down
                                    // from the header.
                                    x.Item().Padding(10).Text("");
                                    x.Item()
                                        .AlignCenter()
                                        .Text(typeName + "收入傳票")
                                        .FontSize(22);

                                    x.Item()
                                        .PaddingHorizontal(10)
                                        .Table(table =>
                                    {
                                        // Same 26-unit column split as ComposeKindTable, so both
                                        // layouts line up the same way.
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.RelativeColumn(2);
                                            columns.RelativeColumn(13);
                                            columns.RelativeColumn(3);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                            columns.RelativeColumn(1);
                                        });
                                        // Shows the full onrms key (for example 3015), not kindNo.
                                        table.Cell().
                                        Border(0).Background("#000000").
                                        AlignCenter().Text(one.Key.ToString()).
                                        FontSize(16).FontColor("#ffffff");
                                        table.Cell().ColumnSpan(2)
                                        .Border(0).Background("#e0e0e0").
                                        PaddingLeft(5).
                                        AlignLeft().Text(titleSub).
                                        FontSize(16);
                                        // Together with the 1-column key cell and the 2-column
                                        // title cell, this completes the first eleven-unit row.
                                        table.Cell().ColumnSpan(8).
                                        Border(0).Background("#e0e0e0").
                                        AlignRight().AlignMiddle().
                                        Text("製表日期:" + SqlFunc.RocNowYMD());
                                        table.Cell().ColumnSpan(11).
                                        Border(0).Height(5);
                                        // Header cells set each side explicitly: a thin top line,
                                        // plus a thick left line on the first cell and a thick
                                        // right line on the last, so only the outer frame is
                                        // heavy.
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(1).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("項次").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("項目").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("筆   數").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("萬").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                                        table.Cell().
                                        BorderTop(0.25f).BorderLeft(0).BorderRight(1).BorderBottom(0).BorderColor("#000000").AlignCenter().Text("元").FontSize(10);

                                        // Sum of this entry's row amounts only; it is reset for
                                        // each page section.
                                        var total = 0;

                                        int rows = 1;
                                        // one.Value rows use the same positions as in
                                        // ComposeKindTable: name, count, then the amount string in
                                        // r[2].
                                        foreach (var r in one.Value)
                                        {
                                            // Body cells set no top border and a zero bottom
                                            // border, so rows are separated only by the header's
                                            // top line and the outer left and right lines.
                                            table.Cell().
                                            BorderLeft(1).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(rows.ToString()).Bold().FontSize(14);

                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignLeft().PaddingLeft(5).
                                            Text(r[0]).Bold().FontSize(12);

                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().PaddingLeft(5).
                                            Text(r[1]).Bold().FontSize(12);


                                            // Split into eight digit strings for the place
                                            // columns, and any shorter result would throw at the
                                            // higher indexes.
                                            string[] t = SqlFunc.GetListNum(r[2]);

                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[0]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[1]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[2]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[3]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[4]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[5]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(0).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[6]).FontSize(14);
                                            table.Cell().
                                            BorderLeft(0).BorderRight(1).BorderBottom(0).BorderColor("#000000").AlignCenter().
                                            Text(t[7]).FontSize(14);

                                            // Summed as an integer from the same string that is
                                            // displayed, so the printed total matches the
                                            // displayed row amounts when they parse.
                                            total += SqlFunc.GetNumIntNoErr(r[2]);
                                            rows++;

                                        }
                                        // The total goes through the same split as the rows so its
                                        // digits fall under the matching place columns.
                                        string[] allTotal = SqlFunc.GetListNum(total.ToString());
                                        // Spans the three leading columns. Its thin left line
                                        // differs from the thick frame used on the item rows.
                                        table.Cell().
                                        ColumnSpan(3).
                                        Background("#e0e0e0").
                                        BorderLeft(0.25f).
                                        BorderRight(0).
                                        BorderBottom(0).
                                        PaddingRight(5).
                                        AlignRight().
                                        AlignMiddle().
                                        Text("合  計").
                                        FontSize(12);
                                        // These digit cells set a border color but no border
                                        // width, so they draw the grey background only.
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[0]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[1]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[2]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[3]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[4]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[5]).
                                        FontSize(14);
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        AlignCenter().
                                        Text(allTotal[6]).
                                        FontSize(14);
                                        // Only the last total cell gets a thick right edge,
                                        // continuing the frame line from the rows above.
                                        table.Cell().
                                        Background("#e0e0e0").
                                        BorderColor("#000000").
                                        BorderRight(1).
                                        AlignCenter().
                                        Text(allTotal[7]).
                                        FontSize(14);
                                    });

                                });

                        });
                    }
                });
                // This is the QuestPDF document extension, not the enclosing method of the same
                // name: it runs the compose lambda, which reads onrms at this point, writes the
                // PDF and opens it.
                document.GeneratePdfAndShow();
                // Reached only after generation returns, so the FormStart window stays open for
                // the whole build.
                start.CloseForm();
            }
        }
    }
}
