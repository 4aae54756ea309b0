/*
 * Builds a QuestPDF document holding one expenditure voucher page for each entry of outlayM, with
 * a cash-receipt slip page after some of them. MakePdfA3 first walks the entries in key order and
 * fills two dictionaries that share the same keys. details holds the table rows of each voucher,
 * and arps holds its total, payment fields and title. Rows for type "1" entries come from comInfos
 * and, for some items, from SqliteFunc.GetPdfOutlayA3Coms; every other type gets one row taken
 * straight from the entry. The Document.Create callback then lays out a page per arps entry, reads
 * that page's rows from details, and looks back into outlayM to decide whether a receipt slip
 * follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;

namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// Returns the composed document without rendering it. Amounts travel as strings and are
        /// summed as ints through SqlFunc.GetNumIntNoErr.
        /// </summary>
        private Document MakePdfA3()
        {
            // Maps an outlayM key to that voucher's ordered rows, each {item number, item name,
            // content, amount}. A row with blank number and name continues the item above it.
            var details = new Dictionary<int, List<string[]>>() { };
            // Maps the same key to a six-slot summary: total, payment code, three payment detail
            // fields, and the title used in the header and footer. Only type "1" fills all six
            // slots.
            var arps = new Dictionary<int, string[]>() { };
            // Ordering by key fixes the order in which entries enter both dictionaries and
            // therefore the order of their rows.
            foreach (var outlayMKv in outlayM.OrderBy(i => i.Key))
            {
                int mID = outlayMKv.Key;
                // mVals[6] selects the voucher type. "1" builds rows from the linked item list,
                // while "3" and any other value produce a single row.
                string[] mVals = outlayM[mID];
                var mData = new List<string[]>() { };

                if (mVals[6] == "1")
                {
                    // mVals[0] is parsed into the comInfos key, and the dictionary indexer needs
                    // that key to be present.
                    int printCom = SqlFunc.GetNumIntNoErr(mVals[0]);
                    var infosCom = comInfos[printCom];
                    // printAmt collects the voucher total from every row added. printIH is the
                    // item number, starting at 1 and advancing once per item, however many rows
                    // that item produces.
                    int printAmt = 0, printIH = 1;

                    foreach (var Items in infosCom)
                    {
                        // Items[4] == "0" marks an item that yields one row using the entry's own
                        // content field. Any other value looks up sub-rows keyed by Items[3].
                        if (Items[4] == "0")
                        {
                            // Row layout: item number, item name Items[0], the entry's content
                            // field, and amount Items[1].
                            string[] childs = new string[4];
                            childs[0] = printIH.ToString();
                            childs[1] = Items[0];
                            childs[2] = mVals[FormViewOutlayed_BNV112];
                            childs[3] = Items[1];

                            // The first row for a key inserts mData itself into details. Later
                            // rows fetch that same list back, so every append lands in one list
                            // and the reassignment keeps the same reference. The blocks below
                            // repeat this pattern.
                            if (!details.ContainsKey(mID))
                            {
                                mData.Add(childs);
                                details.Add(mID, mData);
                            }
                            else
                            {
                                mData = details[mID];
                                mData.Add(childs);
                                details[mID] = mData;
                            }

                            // Only the amounts of rows actually added are summed, so the printed
                            // total matches the printed digit rows.
                            printAmt += SqlFunc.GetNumIntNoErr(Items[1]);
                        }
                        else
                        {
                            // Fetched once per item. Each returned array supplies the content in
                            // [0] and the amount in [1].
                            List<string[]> ChString =
                                SqliteFunc.GetPdfOutlayA3Coms(SqlFunc.GetNumIntNoErr(Items[3]));

                            // With no sub-rows the item still prints one row, naming it by
                            // Items[5], using Items[0] as content and Items[1] as amount.
                            if (ChString.Count == 0)
                            {
                                string[] childs = { "", "", "", "" };
                                childs[0] = printIH.ToString();
                                childs[1] = Items[5];
                                childs[2] = Items[0];
                                childs[3] = Items[1];

                                if (!details.ContainsKey(mID))
                                {
                                    mData.Add(childs);
                                    details.Add(mID, mData);
                                }
                                else
                                {
                                    mData = details[mID];
                                    mData.Add(childs);
                                    details[mID] = mData;
                                }

                                printAmt += SqlFunc.GetNumIntNoErr(Items[1]);
                            }
                            else
                            {
                                // Only the first sub-row carries the item number and name; later
                                // ones leave both blank so the item reads as one block. Example:
                                // sub-rows "A","100" and "B","50" under item 2 give {"2", name,
                                // "A", "100"} and {"", "", "B", "50"}, and add 150 to printAmt.
                                bool firts = true;

                                foreach (string[] cItems in ChString)
                                {
                                    string[] childs = { "", "", "", "" };

                                    if (firts)
                                    {
                                        childs[0] = printIH.ToString();
                                        childs[1] = Items[0];
                                        childs[2] = cItems[0];
                                        childs[3] = cItems[1];
                                        firts = false;

                                        if (!details.ContainsKey(mID))
                                        {
                                            mData.Add(childs);
                                            details.Add(mID, mData);
                                        }
                                        else
                                        {
                                            mData = details[mID];
                                            mData.Add(childs);
                                            details[mID] = mData;
                                        }

                                        printAmt += SqlFunc.GetNumIntNoErr(cItems[1]);
                                    }
                                    else
                                    {
                                        // Continuation row: blank number and name, its own content
                                        // and amount.
                                        childs[0] = "";
                                        childs[1] = "";
                                        childs[2] = cItems[0];
                                        childs[3] = cItems[1];

                                        if (!details.ContainsKey(mID))
                                        {
                                            mData.Add(childs);
                                            details.Add(mID, mData);
                                        }
                                        else
                                        {
                                            mData = details[mID];
                                            mData.Add(childs);
                                            details[mID] = mData;
                                        }

                                        printAmt += SqlFunc.GetNumIntNoErr(cItems[1]);
                                    }
                                }
                            }
                        }

                        // Advanced after each item of infosCom, so continuation rows never consume
                        // a number.
                        printIH++;
                    }

                    //暫借款
                    string[] totalAmt = new string[6];
                    // Slot 0 is the summed total printed in the closing row of the table.
                    totalAmt[0] = printAmt.ToString();
                    // mVals[7] becomes the payment code that the fifth row tests against "2", "0"
                    // and "1".
                    totalAmt[1] = mVals[7];
                    totalAmt[2] = mVals[8];
                    // Slot 3 joins two fields with a hyphen. The bank branch of the fifth row
                    // prints it in its third cell.
                    totalAmt[3] = mVals[9] + "-" + mVals[FormViewOutlayed_BNV110];
                    totalAmt[4] = mVals[FormViewOutlayed_BNV111];
                    // mVals[1] becomes the title shown in the header cell and in the footer.
                    totalAmt[5] = mVals[1];
                    arps.Add(mID, totalAmt);
                }
                else if (mVals[6] == "3")
                {
                    #region 先墊款
                    // One row numbered "1" with mVals[1], mVals[2] and mVals[3] as name, content
                    // and amount.
                    string[] totalAmt = new string[4];
                    totalAmt[0] = "1";
                    totalAmt[1] = mVals[1];
                    totalAmt[2] = mVals[2];
                    totalAmt[3] = mVals[3];

                    mData.Add(totalAmt);
                    // Add is used directly because this branch puts the only row for the key, and
                    // outlayM keys are distinct.
                    details.Add(mID, mData);

                    // The total is mVals[3] itself, equal to the single row's amount. Empty slot 1
                    // matches no payment case, so the fifth row gets no cells, and empty slot 5
                    // leaves the title cells blank.
                    string[] mainAmt = new string[6];
                    mainAmt[0] = mVals[3];
                    mainAmt[1] = "";
                    mainAmt[2] = "";
                    mainAmt[3] = "";
                    mainAmt[4] = "";
                    mainAmt[5] = "";

                    arps.Add(mID, mainAmt);
                    #endregion
                }
                else
                {
                    #region 現金通路
                    // Same single-row layout and summary as the type "3" branch.
                    string[] totalAmt = new string[4];
                    totalAmt[0] = "1";
                    totalAmt[1] = mVals[1];
                    totalAmt[2] = mVals[2];
                    totalAmt[3] = mVals[3];

                    mData.Add(totalAmt);
                    details.Add(mID, mData);

                    string[] mainAmt = new string[6];
                    mainAmt[0] = mVals[3];
                    mainAmt[1] = "";
                    mainAmt[2] = "";
                    mainAmt[3] = "";
                    mainAmt[4] = "";
                    mainAmt[5] = "";

                    arps.Add(mID, mainAmt);
                    #endregion
                }
            }

            // QuestPDF runs this callback when the document is generated, not here, so arps,
            // details, outlayM and GlobalState.cfgapp are read at that time.
            var document = Document.Create(container =>
            {
                // One voucher page per arps entry. For an entry whose outlayM slot 7 is "0", a
                // receipt slip page follows straight after it.
                foreach (var pageOne in arps)
                {
                    string[] mainInfos = pageOne.Value;
                    container.Page(page =>
                    {
                        // All text on the page uses the font family registered as "chinesfont".
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Text(x =>
                        {
                            // The header is a dynamic PageVars component given the voucher label
                            // and 3. The receipt page passes its own label and 7.
                            x.Element().Dynamic(new PageVars("支出傳票", 3));
                        });
                        page.Content().Column(x =>
                        {
                            // An empty padded item pushes the heading down by the padding.
                            x.Item().Padding(10).Text("");
                            x.Item().AlignCenter().Text("支出傳票").FontSize(20);

                            //文件前四行
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Eleven columns: item number, item name, content, then eight
                                // equal narrow columns holding one digit each, headed from
                                // ten-millions to units. Cells fill left to right and wrap, so
                                // each row below must supply exactly 11 cells or later rows shift.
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

                                #region 標題
                                // First row: 1 + 2 + 8 = 11 cells, made of a black cell, the title
                                // across two columns, and the print date from SqlFunc.GetRocYMD
                                // across the digit columns.
                                table.Cell().Border(0).Background("#000000").AlignCenter()
                                .Text("").FontColor("#ffffff").FontSize(16);
                                table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft()
                                .PaddingLeft(5).Text(mainInfos[5]).FontSize(16);
                                table.Cell().ColumnSpan(8).Border(0).Background("#e0e0e0")
                                .AlignRight().AlignMiddle().Text("製表日期：" + SqlFunc.GetRocYMD());
                                // A 5-high spacer across all 11 columns separates the title row
                                // from the grid.
                                table.Cell().ColumnSpan(11).Border(0).Height(5);

                                // The grid's outer edges use width 1 (left on the first column,
                                // right on the last, top on the heading row) while inner lines
                                // stay at .25.
                                table.Cell().Border(.25f).BorderLeft(1).BorderTop(1).AlignCenter()
                                .Text("項次").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("項目").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("內     容").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("千").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("百").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("十").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("萬").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("千").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("百").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).AlignCenter()
                                .Text("十").FontSize(10);
                                table.Cell().Border(.25f).BorderTop(1).BorderRight(1)
                                .AlignCenter().Text("元").FontSize(10);
                                #endregion

                                // The details lookup needs this key. Each row prints three text
                                // cells and then eight digit cells.
                                var pLists = details[pageOne.Key]; // 子項
                                foreach (string[] inx in pLists)
                                {
                                    table.Cell().Border(.25f).BorderLeft(1).AlignCenter()
                                    .Text(inx[0]).FontSize(14).Bold();
                                    table.Cell().Border(.25f).AlignLeft().PaddingLeft(5)
                                    .Text(inx[1]).FontSize(12).Bold();
                                    table.Cell().Border(.25f).AlignLeft().PaddingLeft(5)
                                    .Text(inx[2]).FontSize(12).Bold();

                                    // Elements 0 to 7 of GetListNum's result fill the eight digit
                                    // columns from left to right, so it must return at least eight
                                    // strings.
                                    string[] mAmt = GetListNum(inx[3]);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[0]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[1]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[2]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[3]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[4]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[5]).FontSize(14);
                                    table.Cell().Border(.25f).AlignMiddle().AlignCenter().Text(mAmt[6]).FontSize(14);
                                    table.Cell().Border(.25f).BorderRight(1).AlignMiddle().AlignCenter()
                                    .Text(mAmt[7]).FontSize(14);
                                }

                                //主項
                                string[] mainList = GetListNum(mainInfos[0]);
                                // The total row spans the three text columns with its label, then
                                // splits summary slot 0 the same way into 8 digit cells, closing
                                // the 11-column grid.
                                table.Cell().ColumnSpan(3).Border(.25f).BorderLeft(1).Background("#e0e0e0")
                                .AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);

                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[0]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[1]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[2]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[3]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[4]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[5]).FontSize(14);
                                table.Cell().Border(.25f).Background("#e0e0e0").AlignCenter()
                                .Text(mainList[6]).FontSize(14);
                                table.Cell().Border(.25f).BorderRight(1).Background("#e0e0e0")
                                .AlignCenter().Text(mainList[7]).FontSize(14);
                            });

                            //文件第五行
                            x.Item().PaddingHorizontal(10).Table(table =>
                            {
                                // Four columns in proportion 2:3:3:3 for the payment method line.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                });

                                // Code "2" prints a bank-transfer label and three detail fields.
                                // "0" and "1" print a single label across all four columns, and
                                // any other code leaves this table without cells.
                                if(mainInfos[1] == "2")
                                {
                                    table.Cell().Border(.25f).BorderLeft(1).AlignCenter().AlignMiddle()
                                    .Text("《銀行匯款》").FontSize(12);
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle()
                                    .Text(mainInfos[2]).FontSize(12);
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle()
                                    .Text(mainInfos[3]).FontSize(12);
                                    table.Cell().Border(.25f).BorderRight(1).AlignCenter().AlignMiddle()
                                    .Text(mainInfos[4]).FontSize(14);
                                }
                                else if(mainInfos[1] == "0")
                                {
                                    // Cash: one label spanning the full width with both outer
                                    // borders.
                                    table.Cell().ColumnSpan(4).Border(.25f).BorderLeft(1).BorderRight(1)
                                    .AlignCenter().AlignMiddle().Text("《現金》").FontSize(12);
                                }
                                else if(mainInfos[1] == "1") 
                                {
                                    table.Cell().ColumnSpan(4).Border(.25f).BorderLeft(1).BorderRight(1)
                                    .AlignCenter().AlignMiddle().Text("《繳款單》").FontSize(12);
                                }
                            });

                            //文件第六行
                            x.Item().PaddingHorizontal(10).Border(0.25f).Table(table =>
                            {
                                // Signature captions come from config entry
                                // FormViewOutlayed_BNV111, split on "/" with empty pieces dropped.
                                // "A//B" gives two captions.
                                string[] rsTmp = GlobalState.cfgapp[FormViewOutlayed_BNV111].Split(
                                    new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                table.ColumnsDefinition(columns =>
                                {
                                    // One equal-width column per caption, so all captions share a
                                    // single row.
                                    for (int lp = 0; lp < rsTmp.Count(); lp++)
                                    {
                                        columns.RelativeColumn();
                                    }
                                });

                                //寫入信息
                                int lp1 = 0;
                                foreach(string ms in rsTmp)
                                {
                                    // The first cell takes the left outer border and the last
                                    // takes the right. With a single caption only the left border
                                    // is drawn because the first test wins. Each cell is 100 tall
                                    // to leave room for signing.
                                    if(lp1 == 0)
                                    {
                                        table.Cell().Border(0).BorderLeft(1)
                                        .AlignCenter().Height(100).Text(ms);
                                    }
                                    else if(lp1 == rsTmp.Length-1)
                                    {
                                        table.Cell().Border(0).BorderRight(1)
                                        .AlignCenter().Height(100).Text(ms);
                                    }
                                    else
                                    {
                                        table.Cell().Border(0)
                                        .AlignCenter().Height(100).Text(ms);
                                    }

                                    lp1++;
                                }
                            });

                            //文件第七行
                            x.Item().PaddingHorizontal(10).Border(0.25f).Table(table =>
                            {
                                // A single full-width column holds the area for pasting receipts.
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn();
                                });

                                table.Cell().Row(row =>
                                {
                                    // ExtendVertical stretches this cell over the vertical space
                                    // left on the page, outlined on the left, right and bottom.
                                    row.RelativeItem().BorderLeft(1).BorderRight(1).BorderBottom(1)
                                    .PaddingTop(5).ExtendVertical().AlignCenter()
                                    .Text("單據憑證黏貼處").FontSize(20).FontColor("#8c8c8c");
                                });
                            });
                        });
                        // Footer in two equal halves: the voucher title on the left and the
                        // committee signature label on the right.
                        page.Footer().Padding(10).Table(table =>
                        {
                            table.ColumnsDefinition(x =>
                            {
                                x.RelativeColumn();
                                x.RelativeColumn();
                            });
                            table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(mainInfos[5]);
                            table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員會簽章頁");
                        });
                    });

                    // The slip decision reads slot 7 of the raw outlayM entry, not the summary. A
                    // type "3" or other entry whose slot 7 is "0" therefore also gets a slip,
                    // although its summary payment code is empty.
                    int invK = pageOne.Key;
                    string[] mDat = outlayM[invK];
                    if (mDat[7] == "0")
                    {
                        //現金簽收單

                        container.Page(page =>
                        {
                            page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                            page.Header().Text(x =>
                            {
                                // Same header component with the slip label and 7.
                                x.Element().Dynamic(new PageVars("現金簽收單", 7));
                            });
                            // The whole slip sits in the footer, so it lands at the bottom of the
                            // page beneath a dashed cut line and the body stays empty.
                            page.Footer().Column(x =>
                            {
                                x.Item().AlignCenter().Text("裁切線").FontSize(10);
                                x.Item().Height(1).Canvas((canvas, space) =>
                                {
                                    // The stroke width equals the item's height of 1. The dash
                                    // pattern is 1 on and 3 off, starting at phase 0.
                                    var skPaint = new SKPaint
                                    {
                                        StrokeWidth = space.Height,
                                        PathEffect = SKPathEffect.CreateDash(new[] { 1f, 3f }, 0)
                                    };

                                    // Drawn along the top edge of the item across its full width.
                                    canvas.DrawLine(0, 0, space.Width, 0, skPaint);
                                });
                                x.Item().AlignCenter().Text(" ").FontSize(10);

                                //第一列
                                x.Item().PaddingHorizontal(180).Table(handler =>
                                {
                                    // Date line in proportions 4:3:3:3: a label, then year, month
                                    // and day markers right-aligned with blanks for handwriting.
                                    handler.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(4);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                    });
                                    // The title spans all four columns. The two thin rules below
                                    // it form a double line.
                                    handler.Cell().ColumnSpan(4).Border(0).AlignCenter().Text("現 金 簽 收 單").FontSize(20);

                                    handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");
                                    handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");

                                    handler.Cell().Border(0).PaddingVertical(5).Text("領款日期：").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("年").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("月").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("日").FontSize(14);
                                });

                                //第二列
                                x.Item().PaddingHorizontal(80).PaddingTop(5).Table(table =>
                                {
                                    // A 1:4 label and value grid, one label cell followed by one
                                    // value cell per row.
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn();
                                        columns.RelativeColumn(4);
                                    });
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("項目").FontSize(16);
                                    // Item name and content come from mDat[1] and mDat[2].
                                    table.Cell().Border(.25f).AlignLeft().AlignMiddle().Padding(10).Text(mDat[1]).FontSize(16);
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("領款內容").FontSize(16);
                                    table.Cell().Border(.25f).AlignLeft().AlignMiddle().Padding(10).Text(mDat[2]).FontSize(16);
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("金額").FontSize(16);
                                    // The amount is mDat[3] formatted by SqlFunc.GetNumTag,
                                    // underlined, between a prefix and a suffix span.
                                    table.Cell().Border(.25f).AlignLeft().AlignMiddle().Padding(10).Text(text =>
                                    {
                                        text.Span("新台幣 ").FontSize(16);
                                        text.Span(SqlFunc.GetNumTag(mDat[3]) + "元").FontSize(16).Underline();
                                        text.Span(" 整").FontSize(16);
                                    });
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("領款人").FontSize(16);

                                    //簽字
                                    table.Cell().Border(.25f).AlignRight().Height(80).Padding(5).PaddingTop(50).Text("(簽章)").FontSize(12);
                                    // Before this row, an 80-high signature cell uses top padding
                                    // 50 to push its caption to the bottom. The remarks value cell
                                    // is left blank for handwriting.
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("備註").FontSize(16);
                                    table.Cell().Border(.25f).AlignCenter().AlignMiddle().Padding(10).Text("").FontSize(16);
                                });

                                // A note asking that the signed slip be pasted back onto the
                                // voucher as evidence.
                                x.Item().AlignCenter().Text("本簽收單請於簽領完畢後，貼回傳票以作憑證。").FontSize(10);
                                // An empty padded item leaves space below the slip at the page
                                // bottom.
                                x.Item().PaddingVertical(20);
                            });
                        });
                    }
                }
            });

            // The composed document, not yet rendered.
            return document;
        }
    }
}
