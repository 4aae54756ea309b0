/*
 * Builds a QuestPDF document of payment vouchers: one voucher page per record in outlayM and, for
 * each record whose payment-mode field is "0", a cash receipt page right after it. A first pass
 * walks outlayM in ascending page number and fills two dictionaries keyed by that number. details
 * holds the table rows (item number, item, content, amount) and arps holds six summary strings per
 * page. Rows come from comInfos and SqliteFunc.GetPdfOutlayA3Coms when the record's type field is
 * "1", and from the record's own fields otherwise. A second pass inside Document.Create reads both
 * dictionaries back, so every key put in arps must also be in details.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using QuestPDF.Fluent;
using System.IO;
using static TalmeRio.SqlFunc;
using System.Linq;
using QuestPDF.Infrastructure;
using QuestPDF.Previewer;
using File = System.IO.File;
using SkiaSharp;
using static TalmeRio.GlobalState;
using System.Drawing;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {

        /// <summary>
        /// Only builds the document description and returns it; nothing is rendered or written to
        /// disk here, so the caller decides whether to generate, save or preview it.
        /// </summary>
        Document MakePdfA3()
        {

            // Page number to the ordered rows of that page's detail table; each row is a
            // four-string array holding item number, item, content and amount text.
            Dictionary<int, List<string[]>> details = new Dictionary<int, List<string[]>>();
            // Page number to six summary strings: [0] total amount, [1] payment-mode code, [2] to
            // [4] the three bank-remittance cells, [5] the heading text shown top-left and in the
            // footer.
            Dictionary<int, string[]> arps = new Dictionary<int, string[]>();

            // Sorting by key makes arps and details receive pages in ascending page number, and
            // the second pass emits pages in the order arps enumerates.
            foreach (var pageOne in outlayM.OrderBy(i => i.Key))
            {
                int pageSN = pageOne.Key;
                string[] mDat = outlayM[pageSN];
                List<string[]> infos = new List<string[]>();

                // Type "1" records expand into one or more rows per entry of comInfos and sum
                // their own total. Every other type becomes a single row whose total is taken
                // straight from the record.
                if (mDat[6] == "1")
                {
                    // mDat[0] is parsed with GetNumIntNoErr and then used as the comInfos key; the
                    // indexer throws if that key is absent.
                    int MtNum = GetNumIntNoErr(mDat[0]);
                    List<string[]> cData = comInfos[MtNum];
                    // Running total of every amount placed in this page's rows; it becomes arps[0]
                    // and is drawn in the 合計 (total) row.
                    int Summerize = 0;
                    // Item number printed in the first column; it advances once per comInfos
                    // entry, not once per printed row.
                    int idx = 1;
                    foreach (string[] cs in cData)
                    {
                        // An entry whose cs[4] is "0" gives exactly one row: cs[0] as the item,
                        // the record's mDat[FormViewOutlay_BNV112] as the content and cs[1] as the
                        // amount.
                        if (cs[4] == "0")
                        {
                            string[] @in = new string[4];

                            @in[0] = idx.ToString();
                            @in[1] = cs[0];
                            @in[2] = mDat[FormViewOutlay_BNV112];
                            @in[3] = cs[1];
                            // The first row for a page adds the local list to details, so later
                            // rows that fetch details[pageSN] get that same list object back, and
                            // appends land in the dictionary's list.
                            if (!details.ContainsKey(pageSN))
                            {
                                infos.Add(@in);
                                details.Add(pageSN, infos);
                            }
                            else
                            {
                                infos = details[pageSN];
                                infos.Add(@in);
                                details[pageSN] = infos;
                            }

                            // Amounts that GetNumIntNoErr parses go into the total as integers;
                            // for example two direct entries with amounts "1200" and "300" give
                            // Summerize 1500.
                            Summerize = Summerize + GetNumIntNoErr(cs[1]);

                        }
                        else
                        {
                            // Other entries look up sub-rows by the id in cs[3]; each sub-row
                            // gives content in [0] and amount in [1].
                            List<string[]> subDats = SqliteFunc.GetPdfOutlayA3Coms(GetNumIntNoErr(cs[3]));

                            // With no sub-rows the entry still prints one row. Its item column
                            // comes from cs[5] and its content from cs[0], unlike the direct case
                            // above.
                            if (subDats.Count == 0)
                            {
                                string[] @in = new string[] { "", "", "", "" };
                                @in[0] = idx.ToString();
                                @in[1] = cs[5];
                                @in[2] = cs[0];
                                @in[3] = cs[1];
                                if (!details.ContainsKey(pageSN))
                                {
                                    infos.Add(@in);
                                    details.Add(pageSN, infos);
                                }
                                else
                                {
                                    infos = details[pageSN];
                                    infos.Add(@in);
                                    details[pageSN] = infos;
                                }

                                Summerize = Summerize + GetNumIntNoErr(cs[1]);
                            }
                            else
                            {
                                // Only the first sub-row carries the item number and cs[0]; later
                                // sub-rows leave both blank so they read as a continuation of one
                                // item.
                                bool isFirst = true;
                                foreach (string[] subDat in subDats)
                                {
                                    string[] @in = new string[] { "","","","" };
                                    if (isFirst)
                                    {
                                        @in[0] = idx.ToString();
                                        @in[1] = cs[0];
                                        @in[2] = subDat[0];
                                        @in[3] = subDat[1];
                                        isFirst = false;

                                        if (!details.ContainsKey(pageSN))
                                        {
                                            infos.Add(@in);
                                            details.Add(pageSN, infos);
                                        }
                                        else
                                        {
                                            infos = details[pageSN];
                                            infos.Add(@in);
                                            details[pageSN] = infos;
                                        }
                                    }
                                    else
                                    {
                                        // Blank number and item cells mark this row as part of the
                                        // entry above it. For example an entry with three
                                        // sub-rows, following a single-row entry, prints numbers
                                        // 1, 2, "", "".
                                        @in[0] = "" ;
                                        @in[1] = "";
                                        @in[2] = subDat[0];
                                        @in[3] = subDat[1];

                                        if (!details.ContainsKey(pageSN))
                                        {
                                            infos.Add(@in);
                                            details.Add(pageSN, infos);
                                        }
                                        else
                                        {
                                            infos = details[pageSN];
                                            infos.Add(@in);
                                            details[pageSN] = infos;
                                        }
                                    }
                                    // For entries with sub-rows the total adds each sub-row's
                                    // amount; the entry's own cs[1] is not added on this path.
                                    Summerize = Summerize + GetNumIntNoErr(subDat[1]);
                                }
                                
                            }
                        }
                        // Runs after any branch, so the next comInfos entry gets the next number
                        // however many rows this one printed.
                        idx++;
                    }

                    // Summary for a type "1" page: the computed total, payment mode mDat[7], and
                    // remittance cells mDat[8], mDat[9] joined to mDat[FormViewOutlay_BNV110] with
                    // a hyphen, and mDat[FormViewOutlay_BNV111]. The heading text is mDat[1].
                    string[] arpMainInfos = new string[6];
                    arpMainInfos[0] = Summerize.ToString();
                    arpMainInfos[1] = mDat[7];
                    arpMainInfos[2] = mDat[8];
                    arpMainInfos[3] = mDat[9] + "-" + mDat[FormViewOutlay_BNV110];
                    arpMainInfos[4] = mDat[FormViewOutlay_BNV111];
                    arpMainInfos[5] = mDat[1];
                    arps.Add(pageSN, arpMainInfos);
                }
                else if ((mDat[6] == "3"))
                {
                    // Type "3" records print a single row numbered "1" from mDat[1], mDat[2] and
                    // mDat[3], and mDat[3] alone is used as the total.
                    string[] @in = new string[4];
                    @in[0] = "1";
                    @in[1] = mDat[1];
                    @in[2] = mDat[2];
                    @in[3] = mDat[3];
                    infos.Add(@in);
                    details.Add(pageSN, infos);

                    // Payment mode and remittance cells are left empty, so the payment-mode table
                    // below draws no row for this page and the heading and footer text are blank.
                    string[] arpMainInfos = new string[6];
                    arpMainInfos[0] = mDat[3];
                    arpMainInfos[1] = "";
                    arpMainInfos[2] = "";
                    arpMainInfos[3] = "";
                    arpMainInfos[4] = "";
                    arpMainInfos[5] = "";
                    arps.Add(pageSN, arpMainInfos);
                }
                else
                {
                    // Any type other than "1" and "3" builds the same single row and summary as
                    // type "3".
                    string[] @in = new string[4];
                    @in[0] = "1";
                    @in[1] = mDat[1];
                    @in[2] = mDat[2];
                    @in[3] = mDat[3];
                    infos.Add(@in);
                    details.Add(pageSN, infos);

                    string[] arpMainInfos = new string[6];
                    arpMainInfos[0] = mDat[3];
                    arpMainInfos[1] = "";
                    arpMainInfos[2] = "";
                    arpMainInfos[3] = "";
                    arpMainInfos[4] = "";
                    arpMainInfos[5] = "";
                    arps.Add(pageSN, arpMainInfos);
                }

            }

            // Second pass: each arps entry becomes a voucher page and may be followed by a cash
            // receipt page. The loop locals are fresh on each iteration, so each page lambda sees
            // its own page's values.
            var document = QuestPDF.Fluent.Document.Create(container =>
            {
                foreach (var pageOne in arps)
                {
                    string[] mainInfos = pageOne.Value;

                    container.Page(page =>
                        {
                            page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                            page.Header().Text(x =>
                            {
                                // The header gets a dynamic PageVars component built from the
                                // voucher title and the number 3.
                                x.Element().Dynamic(new PageVars("支出傳票", 3));
                            });

                            page.Content().Column(x =>
                            {
                                x.Item().Padding(10).Text("");
                                x.Item().AlignCenter().Text("支出傳票").FontSize(20);
                                // Eleven columns: item number, item and content at relative widths
                                // 2, 4 and 12, then eight equal digit-position columns for the
                                // amount.
                                x.Item().PaddingHorizontal(10).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(4);
                                        columns.RelativeColumn(12);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(1);
                                    });
                                    // Title row: one black cell, the heading text across two
                                    // columns and the print date across eight, filling all eleven
                                    // columns.
                                    table.Cell().Border(0).Background("#000000").AlignCenter().Text("").FontColor("#ffffff").FontSize(16);
                                    table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text(mainInfos[5]).FontSize(16);
                                    table.Cell().ColumnSpan(8).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text("製表日期：" + GetRocYMD());

                                    // An empty five-point-high row across the full width separates
                                    // the title row from the table head.
                                    table.Cell().ColumnSpan(11).Border(0).Height(5);

                                    // The eight digit headers run from the highest place down to 元
                                    // (units), so an amount is written one digit per cell; the
                                    // outer edges use a heavier border of 1.
                                    table.Cell().Border(.25f).BorderLeft(1).BorderTop(1).AlignCenter().Text("項次").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("項目").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("內     容").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("千").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("百").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("十").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("萬").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("千").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("百").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).AlignCenter().Text("十").FontSize(10);
                                    table.Cell().Border(.25f).BorderTop(1).BorderRight(1).AlignCenter().Text("元").FontSize(10);


                                    // Reads the rows gathered in the first pass; the indexer
                                    // throws if this page key never received a row in details.
                                    List<string[]> mDetails = details[pageOne.Key];
                                    foreach (string[] m in mDetails)
                                    {
                                        table.Cell().Border(.25f).BorderLeft(1).AlignCenter().Text(m[0]).FontSize(14).Bold();
                                        table.Cell().Border(.25f).AlignLeft().PaddingLeft(5).Text(m[1]).FontSize(12).Bold();
                                        table.Cell().Border(.25f).AlignLeft().PaddingLeft(5).Text(m[2]).FontSize(12).Bold();

                                        // GetListNum's result is read at indexes 0 to 7, one
                                        // string per digit column from left to right, so it must
                                        // hold at least eight entries.
                                        string[] mInfos = GetListNum(m[3]);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[0]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[1]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[2]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[3]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[4]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[5]).FontSize(14);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mInfos[6]).FontSize(14);
                                        table.Cell().Border(.25f).BorderRight(1).AlignCenter().AlignMiddle().Text(mInfos[7]).FontSize(14);

                                    }

                                    // The total row spans the first three columns with the 合計
                                    // label and splits arps[0] into the same eight digit cells as
                                    // the detail rows.
                                    string[] sumDats = GetListNum(mainInfos[0]);
                                    table.Cell().ColumnSpan(3).Border(.25f).BorderLeft(1).Background("#e0e0e0").AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[0]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[1]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[2]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[3]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[4]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[5]).FontSize(14);
                                    table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter().Text(sumDats[6]).FontSize(14);
                                    table.Cell().Border(.25f).BorderRight(1).Background("#e0e0e0").AlignCenter().Text(sumDats[7]).FontSize(14);

                                });

                                // Payment-method row. Code "2" shows a bank-remittance label
                                // followed by the three remittance cells. Code "0" shows cash and
                                // "1" shows a payment slip, each across all four columns. Any
                                // other code, including the empty string, adds no cell.
                                x.Item().PaddingHorizontal(10).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                    });
                                    if (mainInfos[1] == "2")
                                    {
                                        table.Cell().Border(.25f).BorderLeft(1).AlignCenter().AlignMiddle().Text("《銀行匯款》").FontSize(12);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mainInfos[2]).FontSize(12);
                                        table.Cell().Border(.25f).AlignCenter().AlignMiddle().Text(mainInfos[3]).FontSize(12);
                                        table.Cell().Border(.25f).BorderRight(1).AlignCenter().AlignMiddle().Text(mainInfos[4]).FontSize(14);
                                    }
                                    else if (mainInfos[1] == "0")
                                    {
                                        table.Cell().ColumnSpan(4).Border(.25f).BorderLeft(1).BorderRight(1).AlignCenter().AlignMiddle().Text("《現金》").FontSize(12);
                                    }
                                    else if (mainInfos[1] == "1")
                                    {
                                        table.Cell().ColumnSpan(4).Border(.25f).BorderLeft(1).BorderRight(1).AlignCenter().AlignMiddle().Text("《繳款單》").FontSize(12);
                                    }
                                });


                                // Signature boxes: one equal-width column per entry of the
                                // configured text, each 100 points high with no inner borders.
                                x.Item().PaddingHorizontal(10).Border(.25f).Table(table =>
                                {
                                    // Splitting on "/" with empty entries removed means "A//B/"
                                    // gives two boxes, A and B.
                                    string[] rs = GlobalState.cfgapp[FormViewOutlay_BNV111].Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

                                    table.ColumnsDefinition(columns =>
                                    {
                                        for (int lp = 0; lp < rs.Count(); lp++)
                                        {
                                            columns.RelativeColumn(1);
                                        }
                                    });

                                    int idxr = 0;
                                    foreach (string rd in rs)
                                    {
                                        // Only the outer boxes get side borders; with a single
                                        // entry it takes the first branch and gets only the left
                                        // border.
                                        if (idxr == 0)
                                        {
                                            table.Cell().Border(0).BorderLeft(1).AlignCenter().Height(100).Text(rd);
                                        }
                                        else if (idxr == rs.Length - 1)
                                        {
                                            table.Cell().Border(0).BorderRight(1).AlignCenter().Height(100).Text(rd);
                                        }
                                        else
                                        {
                                            table.Cell().Border(0).AlignCenter().Height(100).Text(rd);
                                        }
                                        idxr++;
                                    }

                                });



                                // A one-cell table for the area where paper receipts are pasted.
                                x.Item().PaddingHorizontal(10).Border(.25f).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                    });

                                    table.Cell().Row(row =>
                                    {
                                        // ExtendVertical lets this cell stretch over the page
                                        // space left below the tables, so the pasting area grows
                                        // or shrinks with the number of detail rows.
                                        row.RelativeItem().BorderLeft(1).BorderRight(1).BorderBottom(1).PaddingTop(5).ExtendVertical().AlignCenter().Text("單據憑證黏貼處").FontSize(20).FontColor("#8c8c8c");
                                    });

                                });

                            });




                            // Footer bar in two equal halves: the heading text on the left and a
                            // fixed 委員會簽章頁 (committee signature page) label on the right.
                            page.Footer().Padding(10).Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(1);
                                });

                                table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(mainInfos[5]);
                                table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員會簽章頁");

                            });




                        });

                    // The receipt check reads outlayM directly, not arps, so type "3" and other
                    // pages, whose arps[1] is blank, still get a receipt when their mDat[7] is
                    // "0".
                    int thisPageSN = pageOne.Key;
                    string[] thisDat = outlayM[thisPageSN];
                    // Skips the receipt page unless the record's payment-mode field is "0", the
                    // code the payment table shows as cash.
                    if (thisDat[7] != "0")
                        continue;

                    // The whole cash receipt lives in the page footer, so it sits at the bottom of
                    // the sheet with the content area left empty above it.
                    container.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Text(x =>
                        {
                            // The header gets a dynamic PageVars component built from the receipt
                            // title and the number 7.
                            x.Element().Dynamic(new PageVars("現金簽收單", 7));
                        });
                        #region Footer
                        page.Footer().Column(x =>
                        {
                            x.Item().AlignCenter().Text("裁切線").FontSize(10);
                            // A one-point-high canvas draws the dashed cut line: the stroke width
                            // equals the canvas height and the dash pattern is 1 on, 3 off.
                            x.Item().Height(1).Canvas((canvas, space) =>
                            {
                                var paint = new SKPaint
                                {
                                    StrokeWidth = space.Height,
                                    PathEffect = SKPathEffect.CreateDash(new[] { 1.0f, 3.0f }, phase: 0f)
                                };

                                canvas.DrawLine(0, 0, space.Width, 0, paint);
                            });

                            // A blank line of text adds a small gap between the cut line and the
                            // receipt title.
                            x.Item().AlignCenter().Text(" ").FontSize(10); ;

                            // Heavy side padding narrows the title block. Two thin rules sit under
                            // the title, and then the year, month and day labels are printed with
                            // space left for a handwritten date.
                            x.Item().PaddingHorizontal(180).Table(handler =>
                            {
                                handler.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(4);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                });
                                handler.Cell().ColumnSpan(4).Border(0).AlignCenter().Text("現 金 簽 收 單").FontSize(20);
                                handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");
                                handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");

                                handler.Cell().Border(0).PaddingVertical(5).Text("領款日期：").FontSize(14);
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("年").FontSize(14);
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("月").FontSize(14);
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("日").FontSize(14);
                            });

                            // Four label and value rows: item from thisDat[1], receipt content
                            // from thisDat[2], the amount, and an empty signature box; a remarks
                            // row follows.
                            x.Item().PaddingHorizontal(80).PaddingTop(5).Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(4);
                                });
                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("項目").FontSize(16);
                                table.Cell().Border(0.25f).AlignLeft().AlignMiddle().Padding(10).Text(thisDat[1]).FontSize(16);
                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("領款內容").FontSize(16);
                                table.Cell().Border(0.25f).AlignLeft().AlignMiddle().Padding(10).Text(thisDat[2]).FontSize(16);
                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("金額").FontSize(16);

                                // The amount is written in words form as 新台幣 (New Taiwan dollars),
                                // then the GetNumTag text of thisDat[3] with 元 underlined, then 整,
                                // as on a formal receipt.
                                table.Cell().Border(0.25f).AlignLeft().AlignMiddle().Padding(10).Text(text =>
                                {
                                    text.Span("新台幣 ").FontSize(16);
                                    text.Span(GetNumTag(thisDat[3], false) + "元").Underline().FontSize(16);
                                    text.Span(" 整").FontSize(16);
                                });

                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("領款人").FontSize(16);
                                // The tall cell with large top padding leaves room to sign and
                                // puts the (簽章) signature hint at its lower right.
                                table.Cell().Border(0.25f).AlignRight().Height(80).Padding(5).PaddingTop(50).Text("(簽章)").FontSize(12);
                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("備註").FontSize(16);
                                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Padding(10).Text("").FontSize(16);

                            });

                            // The printed note tells the payee to paste the signed receipt back
                            // onto the voucher as proof.
                            x.Item().AlignCenter().Text("本簽收單請於簽領完畢後，貼回傳票以作憑證。").FontSize(10);

                            // An empty padded item adds twenty points of space under the note, at
                            // the bottom of the footer.
                            x.Item().PaddingVertical(20);


                        });
                        #endregion
                    });

                }
            });


            // The returned Document holds closures over details, arps and outlayM, so those values
            // are read again whenever the document is generated.
            return document;
        }


    }
}
