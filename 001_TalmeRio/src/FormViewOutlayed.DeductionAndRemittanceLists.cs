/*
 * Lays out two QuestPDF pages for a monthly accounting report. The deduction page lists each row
 * of the form's outlayM. The remittance page lists the rows of a passed-in list and adds up their
 * amounts. Both pages take their title and period dates from the form's datMains and the name in
 * the title from GlobalState.cfgapp[3], so these must be filled before either page is composed.
 * funDeductions writes straight into a container it is given, while funOutlayed returns an action
 * that the caller runs later against a container.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary> 顯示祑款
    /// 
    /// </summary>
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// This composes the monthly deduction page. It reads the form's outlayM, comInfos and
        /// datMains, which must be loaded before it is called.
        /// </summary>
        public void funDeductions(IDocumentContainer document, Dictionary<int, int> comGolds, int[] sumGolds)
        {
            // The whole report is a single page definition; QuestPDF carries the table onto
            // further physical pages as it grows and repeats the header on each of them.
            document.Page(page =>
            {
                // MEI KAI must be available to QuestPDF for the Chinese text to render in that
                // face.
                page.DefaultTextStyle(x => x.FontFamily("MEI KAI"));

                page.Header().Column(x =>
                {
                    // Padding on an empty item adds 10 points on each side, leaving a 20-point gap
                    // above the header text.
                    x.Item().Padding(10);
                    // The header names the community's first account in use: bank, then branch
                    // and account.
                    x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " " + datMains[4] + "匯出");
                    x.Item().PaddingVertical(0).Border(0).Text(datMains[5] + " " + datMains[6]);

                });

                page.Content().Column(x =>
                {
                    x.Item().Padding(10).Text("");
                    // datMains[0] supplies the ROC year and month for the title, and datMains[1]
                    // and datMains[2] supply the start and end of the period.
                    x.Item().AlignCenter().Text($"{GlobalState.cfgapp[3]} {SqlFunc.TimeToRocCYM(datMains[0])}扣款明細表").FontSize(28);
                    x.Item().AlignRight().PaddingRight(20).Text($"帳務期間{SqlFunc.TimeToRocYMD(datMains[1])}-{SqlFunc.TimeToRocYMD(datMains[2])}").FontSize(12);
                    x.Item().PaddingHorizontal(20).Border(0).Table(table =>
                    {
                        // Relative widths 1:2:5:2:3 split the width into 13 parts, so the charge
                        // column gets 5/13, about 38 percent.
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(5);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(3);
                        });
                        // Cells fill the table row by row, left to right, so every row below must
                        // add exactly five cells or later columns shift.
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("項次");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("廠商名稱");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("扣款項目");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("請款金額");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("備註");

                        // nn starts at 1 and advances for rows of both kinds, though only rows
                        // tied to comInfos display it.
                        int nn = 1;
                        int maxR = outlayM.Count;
                        // Sorting by key prints rows in ascending key order whatever order they
                        // were added in.
                        foreach (KeyValuePair<int, string[]> mPair in outlayM.OrderBy(m => m.Key))
                        {
                            string[] mDat = outlayM[mPair.Key];
                            // A value in the first field that GetNumIntNoErr turns into a positive
                            // number ties the row to that comInfos entry; anything at 0 or below
                            // takes the else branch.
                            int comIdxTmp = SqlFunc.GetNumIntNoErr(mDat[0]);
                            if (comIdxTmp > 0)
                            {
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(nn.ToString());
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[1]);
                                // ShowEntire keeps this cell from splitting across pages, and
                                // EnsureSpace(120) starts a new page when less than 120 points
                                // remain.
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().EnsureSpace(120).Text(text =>
                                {
                                    var ic = comInfos[comIdxTmp].Count;
                                    // With exactly one charge, its item is shown instead of a
                                    // numbered list.
                                    if (ic == 1)
                                    {
                                        text.Span(comInfos[comIdxTmp][0][4]);
                                    }
                                    else
                                    {
                                        // Every charge but the last is written with Line, which
                                        // ends in a line break, and the last with Span, so the
                                        // cell has no trailing blank line; three charges A, B, C
                                        // show as "1.A(…)", "2.B(…)", "3.C(…)" on three lines.
                                        int mi1 = 0;
                                        foreach (string[] mDat1 in comInfos[comIdxTmp])
                                        {
                                            mi1++;
                                            if (mi1 < ic)
                                            {
                                                text.Line(mi1.ToString() + "." + mDat1[4] + "(" + SqlFunc.GetNumTag(mDat1[2], false) + ")");
                                            }
                                            else
                                            {
                                                text.Span(mi1.ToString() + "." + mDat1[4] + "(" + SqlFunc.GetNumTag(mDat1[2], false) + ")");
                                            }
                                        }
                                    }

                                });
                                // The absolute value is printed, so a stored -1500 shows as 1500;
                                // comGolds is a Dictionary, so a positive index with no entry
                                // throws KeyNotFoundException.
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().Text(SqlFunc.GetNumTag(Math.Abs(comGolds[comIdxTmp]), false));
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[4]);
                            }
                            else
                            {
                                // Rows without an index show their dictionary key instead of nn
                                // and take name, item and amount straight from mDat[1] to mDat[3].
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mPair.Key.ToString());
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mDat[1]);
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingLeft(5).ShowEntire().Text(mDat[2]);
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).PaddingRight(5).AlignRight().ShowEntire().EnsureSpace(170).Text(SqlFunc.GetNumTag(mDat[3], false));
                                table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().ShowEntire().Text(mDat[4]);
                            }

                            nn++;
                        }
                        //扣款金額合計
                        x.Item().PaddingHorizontal(20).EnsureSpace(200).Table(totalTable =>
                        {
                            totalTable.ColumnsDefinition(columns =>
                            {
                                // Two equal columns put the total in the left half and leave the
                                // right half blank.
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                            });
                            totalTable.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(text =>
                            {
                                text.Span("扣款合計");
                                // The total is sumGolds[3] as given by the caller; it is not
                                // summed from the rows printed here.
                                text.Span(SqlFunc.GetNumTag(sumGolds[3], false)).FontSize(30).Bold();
                            });
                            totalTable.Cell().Border(0).Text(" ");
                        });
                    });
                });
            });
        }

        /// <summary>
        /// The parameter outlayM hides the form's field of the same name, so the rows here come
        /// from the list passed in. Each row needs at least six fields, matched in order to the six
        /// header columns.
        /// </summary>
        public Action<IDocumentContainer> funOutlayed(List<string[]> outlayM)
        {
            int sumGolds = 0;
            // sumGolds sits outside the returned lambda, so it is shared by every run of that
            // lambda. Each time the action composes a document, the total is cleared before the
            // rows are summed.
            return document => document.Page(page =>
            {
                // Uses the same font as the deduction page.
                page.DefaultTextStyle(x => x.FontFamily("MEI KAI"));

                page.Header().Column(x =>
                {
                    // The header holds only a spacer; unlike the deduction page, no bank or
                    // account line is printed.
                    x.Item().Padding(10);
                });

                page.Content().Column(x =>
                {
                    x.Item().Padding(10).Text("");
                    x.Item().AlignCenter().Text($"{GlobalState.cfgapp[3]} {SqlFunc.TimeToRocCYM(datMains[0])}支出匯款名單").FontSize(28);
                    x.Item().AlignRight().PaddingRight(20).Text($"帳務期間{SqlFunc.TimeToRocYMD(datMains[1])}-{SqlFunc.TimeToRocYMD(datMains[2])}").FontSize(12);
                    x.Item().PaddingHorizontal(20).Border(0).Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            // Relative widths 1, 2.2, 5, 2, 4 and 3 add up to 17.2 parts, with the
                            // widest column for the name.
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(2.2f);
                            columns.RelativeColumn(5);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(4);
                            columns.RelativeColumn(3);
                        });
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("項次");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("繳費方式");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("廠商全名(項目)");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("銀行");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("帳號");
                        table.Cell().Border(0.25f).AlignCenter().Background("#eeeeee").Text("金額");
                        // Resetting here keeps a second run of the returned action from adding
                        // onto the previous total.
                        sumGolds = 0;
                        foreach (string[] mDat in outlayM)
                        {
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[0]);
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[1]);
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[2]);
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[3]);
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(mDat[4]);
                            // The amount is shown formatted by GetNumTag but summed as the integer
                            // from GetNumIntNoErr; rows of "1200" and "800" give a total of 2000.
                            table.Cell().Border(0.25f).AlignMiddle().PaddingVertical(5).AlignCenter().Text(SqlFunc.GetNumTag(mDat[5],false));
                            sumGolds += SqlFunc.GetNumIntNoErr(mDat[5]);
                        }

                        // The total is placed after the detail table and kept whole by
                        // EnsureSpace(200), as on the deduction page.
                        x.Item().PaddingHorizontal(20).EnsureSpace(200).Table(totalTable =>
                        {
                            totalTable.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                            });
                            totalTable.Cell().Border(0.25f).AlignMiddle().AlignCenter().Text(text =>
                            {
                                text.Span("支出合計");
                                // QuestPDF runs this lambda at the point where it appears, after
                                // the loop above has finished, so it reads the full sum.
                                text.Span(SqlFunc.GetNumTag(sumGolds, false)).FontSize(30).Bold();
                            });
                            totalTable.Cell().Border(0).Text(" ");
                        });
                    });
                });
            });
        }
    }
}
