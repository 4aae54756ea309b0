/*
 * Builds two QuestPDF expense reports for this form and returns each as a Document without
 * generating it: a detail report that merges related rows, and a remittance list that prints every
 * input row as-is. Each input row is a string array read by position: field 0 is a grouping key, 2
 * a description, 3 an amount, 4 the text shown under the vendor-name heading, and 5 a status.
 * PdfCreateDetail first sorts rows into unremitted and remitted groups that share one sequence
 * counter, merging rows with the same positive key, and then lays out both listings, a total and a
 * signature row. Both reports take their title from GlobalState.cfgapp and their period from the
 * form's datMains field.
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
        /// <summary>
        /// Returns null, after showing a "no expense records for this period" message, when no row
        /// has a positive key. Otherwise it returns a report with two listings: unremitted rows
        /// (status other than "已匯款") with a header row and a total, then remitted rows marked as
        /// paid, then signature boxes. The printed total is sumGolds[3] as passed in, not a sum of
        /// the listed amounts.
        /// </summary>
        public Document PdfCreateDetail(List<string[]> outlayM, int[] sumGolds)
        {
            // Only the count of this dictionary is used below. The per-key sums it builds are not
            // read again.
            var outlayGolds = new Dictionary<int, int>();
            foreach (var itm in outlayM)
            {
                int iKey = SqlFunc.GetNumIntNoErr(itm[0]);
                // Rows whose key is zero or negative add nothing here. A list made up only of such
                // rows therefore takes the null return below, even though it is not empty.
                if (iKey > 0)
                {
                    if (outlayGolds.ContainsKey(iKey))
                    { outlayGolds[iKey] += SqlFunc.GetNumIntNoErr(itm[3]); }
                    else
                    { outlayGolds.Add(iKey, SqlFunc.GetNumIntNoErr(itm[3])); }
                }
            }
            if (outlayGolds.Count < 1) { MessageBox.Show("該期無支出紀錄"); return null; }
            // Both dictionaries are keyed by the shared counter stxk, so each holds one entry per
            // printed row. Each entry stores fields 0, 4, 2, 3 and 5 of the first input row seen
            // for that row, in that order.
            var outlayMs = new Dictionary<int, string[]>();
            var outlayMed = new Dictionary<int, string[]>();
            // Totals and description lists per positive key, kept separately for unremitted and
            // remitted rows. A key that appears with both statuses therefore prints once in each
            // listing.
            var comGolds = new Dictionary<int, int>();
            var comGoldsed = new Dictionary<int, int>();
            var comInfos = new Dictionary<int, List<string[]>>();
            var comInfosed = new Dictionary<int, List<string[]>>();
            // One counter numbers rows in both dictionaries, so each dictionary's keys rise in
            // input order but leave gaps where the other dictionary took a number.
            int stxk = 0;
            foreach (var itm in outlayM)
            {
                int iKey = SqlFunc.GetNumIntNoErr(itm[0]);
                if (iKey > 0)
                {
                    // Only the exact status "已匯款" counts as remitted. Any other value, including
                    // an empty one, goes to the unremitted listing.
                    switch (itm[5])
                    {
                        case "已匯款":
                            // Only the first row of a key creates a printed entry and takes a
                            // sequence number. Later rows with that key only add to its total and
                            // description list. For example, key 5 rows "A" 100 and "B" 50 give
                            // one entry, a total of 150 and two descriptions.
                            if (!comGoldsed.ContainsKey(iKey))
                            {
                                comGoldsed.Add(iKey, 0);
                                comInfosed.Add(iKey, new List<string[]>());
                                outlayMed.Add(stxk, new string[] { itm[0], itm[4], itm[2], itm[3], itm[5] });
                                stxk++;
                            }
                            comGoldsed[iKey] += SqlFunc.GetNumIntNoErr(itm[3]);
                            // Each description pair keeps the raw amount string, which is
                            // formatted when it is printed.
                            comInfosed[iKey].Add(new string[] { itm[2], itm[3] });
                            break;
                        default:
                            if (!comGolds.ContainsKey(iKey))
                            {
                                comGolds.Add(iKey, 0);
                                comInfos.Add(iKey, new List<string[]>());
                                outlayMs.Add(stxk, new string[] { itm[0], itm[4], itm[2], itm[3], itm[5] });
                                stxk++;
                            }
                            comGolds[iKey] += SqlFunc.GetNumIntNoErr(itm[3]);
                            comInfos[iKey].Add(new string[] { itm[2], itm[3] });
                            break;
                    }
                }
                else
                {
                    // Rows without a positive key are never merged. Each one gets its own entry
                    // and number, and its own fields are printed.
                    switch (itm[5])
                    {
                        case "已匯款":
                            outlayMed.Add(stxk, new string[] { itm[0], itm[4], itm[2], itm[3], itm[5] });
                            stxk++;
                            break;
                        default:
                            outlayMs.Add(stxk, new string[] { itm[0], itm[4], itm[2], itm[3], itm[5] });
                            stxk++;
                            break;
                    }
                }
            }
            var document = Document.Create(container =>
            {
                container.Page(ppage =>
                {
                    // The font is applied to every text element on the page. A CJK-capable font is
                    // needed to render the Chinese headings.
                    ppage.DefaultTextStyle(x => x.FontFamily("Microsoft JhengHei"));
                    // The page header is a dynamic component built from PageVars with the report
                    // title and a number.
                    ppage.Header().Text(x => x.Element().Dynamic(new PageVars("支出明細表", 2)));
                    ppage.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");
                        x.Item()
                           .AlignCenter()
                           .Text($"{GlobalState.cfgapp[3]} {SqlFunc.TimeToRocCYM(datMains[0])}支出明細表")
                           .FontSize(28);
                        // The period line prints datMains[1] through datMains[2], each formatted
                        // by SqlFunc.TimeToRocYMD.
                        x.Item()
                           .AlignRight()
                           .PaddingRight(20)
                           .Text($"帳務期間{SqlFunc.TimeToRocYMD(datMains[1])}-{SqlFunc.TimeToRocYMD(datMains[2])}")
                           .FontSize(12);
                        x.Item()
                            .PaddingHorizontal(20)
                            .Border(0)
                            .Table(table =>
                            {
                                // Three fixed widths, one flexible column and one more fixed
                                // width. The amount column takes whatever page width is left.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.ConstantColumn(80);
                                    columns.ConstantColumn(170);
                                    columns.ConstantColumn(120);
                                    columns.RelativeColumn();
                                    columns.ConstantColumn(100);
                                });
                                // Cells fill the table left to right and wrap after five, so each
                                // row must add exactly five cells. The if/else below keeps the
                                // header at five cells whichever label is chosen.
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("廠商名稱");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("支出項目");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("請款金額");
                                if (GlobalState.pdforShowSoidAndOtherSum)
                                {
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註/合約金額");
                                }
                                else
                                {
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註");
                                }
                                int ihead = 1;
                                // Sorting by the shared sequence key gives unpaid rows in input
                                // order. The keys have gaps where paid rows were numbered, so
                                // ihead supplies the running number shown for every row.
                                foreach (var item in outlayMs.OrderBy(i => i.Key))
                                {
                                    // The entry is looked up again by key, which gives the same
                                    // array as item.Value.
                                    string[] mDat = outlayMs[item.Key];
                                    int comIdxTmp = SqlFunc.GetNumIntNoErr(mDat[0]);
                                    if (comIdxTmp > 0)
                                    {
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(ihead.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[1]);
                                        // For merged rows, ShowEntire keeps the description cell
                                        // on one page, and EnsureSpace(120) starts a new page when
                                        // less than 120 points remain.
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().EnsureSpace(120).Text(text =>
                                        {
                                            // A key with a single row prints its plain
                                            // description. Two or more rows print numbered
                                            // "n.description(amount)" lines, for example
                                            // "1.A(100)" then "2.B(50)".
                                            int itxCom = comInfos[comIdxTmp].Count;
                                            if (itxCom == 1)
                                            {
                                                text.Span(mDat[2]);
                                            }
                                            else
                                            {
                                                int itmTmp = 0;
                                                foreach (var itm in comInfos[comIdxTmp])
                                                {
                                                    itmTmp++;
                                                    // Line ends each entry with a line break, while the
                                                    // last entry uses Span, so the cell ends without a
                                                    // trailing blank line.
                                                    if (itmTmp < itxCom)
                                                    {
                                                        text.Line($"{itmTmp}.{itm[0]}({SqlFunc.GetNumTag(itm[1])})");
                                                    }
                                                    else text.Span($"{itmTmp}.{itm[0]}({SqlFunc.GetNumTag(itm[1])})");
                                                }
                                            }

                                        });
                                        // The amount shown is the merged total for the key, not
                                        // the amount of the first row stored in mDat[3].
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().Text(SqlFunc.GetNumTag(comGolds[comIdxTmp]));
                                        // The remark column prints the stored status (field 5) in
                                        // small type. The header label above depends only on the
                                        // config flag.
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[4]).FontSize(8);
                                    }
                                    else
                                    {
                                        // An unmerged row prints its own fields. Each cell is
                                        // ShowEntire, so the row is not split across pages.
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(ihead.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mDat[1]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().Text(mDat[2]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().ShowEntire().EnsureSpace(170).Text(SqlFunc.GetNumTag(mDat[3]));
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mDat[4]).FontSize(8);
                                    }
                                    ihead++;
                                }
                                // This total is added to the outer column, not to the table, so it
                                // appears below the unremitted listing. If not even 200 points
                                // remain, it moves to a new page.
                                x.Item().PaddingHorizontal(20).EnsureSpace(200).Table(handler =>
                                {
                                    handler.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn();
                                    });
                                    handler.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(text =>
                                    {
                                        text.Span("支出合計");
                                        // Index 3 of the caller's array is the only element read
                                        // here.
                                        text.Span(SqlFunc.GetNumTag(sumGolds[3])).FontSize(30).Bold();
                                    });
                                });
                            });
                        // The remitted listing has no header row. Its columns share the width in
                        // 1:2:6:2:2 proportions, unlike the fixed widths of the table above.
                        x.Item()
                            .PaddingHorizontal(20)
                            .PaddingVertical(5)
                            .Border(0)
                            .Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(6);
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                });
                                // Numbering restarts at 1 for this listing, independent of the
                                // unremitted rows.
                                int ihead = 1;
                                foreach (var item in outlayMed.OrderBy(i => i.Key))
                                {
                                    string[] mDat = outlayMed[item.Key];
                                    int comIdxTmp = SqlFunc.GetNumIntNoErr(mDat[0]);
                                    // The same merge rules apply as above, but totals and
                                    // descriptions come from the remitted dictionaries.
                                    if (comIdxTmp > 0)
                                    {
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(ihead.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[1]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().EnsureSpace(120).Text(text =>
                                        {
                                            int itxCom = comInfosed[comIdxTmp].Count;
                                            if (itxCom == 1)
                                            {
                                                text.Span(mDat[2]);
                                            }
                                            else
                                            {
                                                int itmTmp = 0;
                                                foreach (var itm in comInfosed[comIdxTmp])
                                                {
                                                    itmTmp++;
                                                    if (itmTmp < itxCom)
                                                    {
                                                        text.Line($"{itmTmp}.{itm[0]}({SqlFunc.GetNumTag(itm[1])})");
                                                    }
                                                    else text.Span($"{itmTmp}.{itm[0]}({SqlFunc.GetNumTag(itm[1])})");
                                                }
                                            }
                                        });
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().Text(SqlFunc.GetNumTag(comGoldsed[comIdxTmp]));
                                        // Every remitted row shows the fixed label "已付款" in place
                                        // of its stored status.
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text("已付款").FontSize(8);
                                    }
                                    else
                                    {
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(ihead.ToString());
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mDat[1]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().Text(mDat[2]);
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().ShowEntire().EnsureSpace(170).Text(SqlFunc.GetNumTag(mDat[3]));
                                        table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text("已付款").FontSize(8);
                                    }
                                    ihead++;
                                }
                                // The signature block is also appended to the outer column, so it
                                // follows the remitted listing.
                                x.Item().PaddingHorizontal(20).EnsureSpace(200).Table(handler =>
                                {
                                    handler.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn();
                                    });
                                    handler.Cell().Border(0.25f).Table(handler2 =>
                                    {
                                        // Signature box labels come from config entry 11, split on
                                        // "/". Empty pieces are dropped, so "A//B" yields two
                                        // boxes. An empty setting yields a table with no columns.
                                        string[] rsTmp = GlobalState.cfgapp[11].Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                        // One flexible column per label, so all labels share a
                                        // single row with equal widths, each cell 100 points tall.
                                        handler2.ColumnsDefinition(columns =>
                                        {
                                            for (int y = 0; y < rsTmp.Count(); y++)
                                            {
                                                columns.RelativeColumn();
                                            }
                                        });
                                        foreach (string v in rsTmp)
                                        {
                                            handler2.Cell().AlignCenter().Height(100).Text(v);
                                        }
                                    });
                                });
                            });
                    });
                });
            });
            // The caller receives the document unrendered, and must handle the null return above.
            return document;
        }

        /// <summary>
        /// Prints one row per input row in list order, with no grouping by key and no check for an
        /// empty list. An empty list still yields a page with only the headings and the total. The
        /// total printed is the sumGolds argument, not a sum of the rows.
        /// </summary>
        public Document PdfCreate(List<string[]> outlayM, int sumGolds)
        {
            var document = Document.Create(container =>
            {
                container.Page(ppage =>
                {
                    ppage.DefaultTextStyle(x => x.FontFamily("Microsoft JhengHei"));
                    // Same page setup as the detail report, with a different title and header
                    // number.
                    ppage.Header().Text(x => x.Element().Dynamic(new PageVars("支出匯款名單", 9)));
                    ppage.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");
                        x.Item()
                           .AlignCenter()
                           .Text($"{GlobalState.cfgapp[3]} {SqlFunc.TimeToRocCYM(datMains[0])}支出匯款名單")
                           .FontSize(28);
                        x.Item()
                           .AlignRight()
                           .PaddingRight(20)
                           .Text($"帳務期間{SqlFunc.TimeToRocYMD(datMains[1])}-{SqlFunc.TimeToRocYMD(datMains[2])}")
                           .FontSize(12);
                        x.Item()
                            .PaddingHorizontal(20)
                            .Border(0)
                            .Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.ConstantColumn(80);
                                    columns.ConstantColumn(170);
                                    columns.ConstantColumn(120);
                                    columns.RelativeColumn();
                                    columns.ConstantColumn(100);
                                });
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("廠商名稱");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("支出項目");
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("請款金額");
                                if (GlobalState.pdforShowSoidAndOtherSum)
                                {
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註/合約金額");
                                }
                                else
                                {
                                    table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("備註");
                                }
                                int ihead = 1;
                                // Keys and statuses are not examined here, so remitted and
                                // unremitted rows are listed together, in the order given.
                                foreach (var itm in outlayM)
                                {
                                    table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(ihead.ToString());
                                    // Field 4 fills the vendor-name column and field 2 the
                                    // description, with the same layout as an unmerged row in the
                                    // detail report.
                                    table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(itm[4]);
                                    table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().Text(itm[2]);
                                    table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().Text(SqlFunc.GetNumTag(itm[3]));
                                    // The remark column prints each row's status (field 5) in
                                    // small type.
                                    table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(itm[5]).FontSize(8);
                                    ihead++;
                                }
                                // The total table reuses the five column widths of the list. The
                                // total spans the first four columns, then a one-space cell
                                // follows it.
                                x.Item().PaddingHorizontal(20).EnsureSpace(200).Table(handler =>
                                {
                                    handler.ColumnsDefinition(columns =>
                                    {
                                        columns.ConstantColumn(80);
                                        columns.ConstantColumn(170);
                                        columns.ConstantColumn(120);
                                        columns.RelativeColumn();
                                        columns.ConstantColumn(100);
                                    });
                                    handler.Cell().ColumnSpan(4).Border(0.25f).AlignMiddle().AlignCenter().Text(text =>
                                    {
                                        text.Span("支出合計");
                                        text.Span(SqlFunc.GetNumTag(sumGolds)).FontSize(30).Bold();
                                    });
                                    handler.Cell().Border(0).Text(" ");
                                });
                            });
                    });
                });
            });
            // Unlike PdfCreateDetail, this method never returns null.
            return document;
        }
    }
}
