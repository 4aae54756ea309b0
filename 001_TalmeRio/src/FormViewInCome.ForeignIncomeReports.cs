/*
 * Builds four receipt and income reports as PDFs with QuestPDF. Each PrintInCome method opens the
 * SQLite database named by GlobalState.talmerioSqliteConn and loads rows between
 * GlobalState.queryDate1 and the adjusted queryDate2 into a DataTable. It closes the connection
 * before any layout work starts. Next it calls TableHeaderFooterDraw with its own report number
 * and sets the shared totalDgt field from the row count and FormViewInCome_BNV140. It then adds
 * one landscape A4 page set for every page after the first, and PrintInCome1 also appends a
 * pasting sheet. Every report writes output.pdf in the working directory, replacing the previous
 * one, and calls PdfShow after that.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;


namespace TalmeRio {
    public partial class FormViewInCome : Form {
        /// <summary>
        /// Builds the cash-receipt income report from rows whose extrastr is '已收款' and whose
        /// billDate lies in the query range, with both bounds inclusive. Rows are sorted by room,
        /// then date, then account code. After the detail page sets, a single attachment sheet is
        /// always added, so this report is never without pages.
        /// </summary>
        private void PrintInCome1()
        {
            // The connection and command are scoped by using, but they are also closed right after
            // loading, so the database is released before the slower PDF layout begins.
            using var rs = new Microsoft.Data.Sqlite.SqliteConnection(GlobalState.talmerioSqliteConn);
            rs.Open();

            using var cmd = new Microsoft.Data.Sqlite.SqliteCommand();
            cmd.Connection = rs;

            // Columns are aliased to the Chinese report headings, and room and account names come
            // through LEFT JOINs, so a bill with no matching room or account still appears with
            // null names.
            cmd.CommandText = "SELECT A.billCode as 單號, A.billDate as 收據日期, A.roomCode as 房號,B.roomName as 姓名,A.accountCode as 科目代號,D.accountName as 名稱,A.brief as 摘要,'借' as 借貸, A.drAmt as 借方, '貸' as 借貸, A.crAmt as 貸方 ,A.billContent as 備註, A.billUser as 會計人員  FROM BillDetailInfo A LEFT JOIN RoomInfo B ON A.roomCode = B.roomCode LEFT join AccountInfo D on A.accountCode =D.accountCode WHERE A.extrastr='已收款' AND (A.billDate >= @S and A.billDate <=@E) ORDER BY A.roomCode,A.billDate,A.accountCode";
            cmd.Parameters.AddWithValue("@S", GlobalState.queryDate1);
            cmd.Parameters.AddWithValue("@E", Common.MaxOfDateTime(GlobalState.queryDate2));

            using var dt = new System.Data.DataTable();
            // DataTable.Load reads the whole result set into memory; below this point the method
            // only needs dt.Rows.Count to size the report.
            dt.Load(cmd.ExecuteReader());
            cmd.Dispose();
            rs.Close();

            // Both helpers run before totalDgt is computed and before the document is built. The
            // number passed to TableHeaderFooterDraw matches the method's own number (1 here, 2, 3
            // and 4 in the others).
            TableHeaderFooterDraw(1);
            TabcontrolMaPageCal(TableFooter.tabcontrolPayDetail.Name, out int dgvprintCount);

            // Rounded-up division: the +1 counts the cover, and the loop below emits totalDgt - 1
            // detail pages. If FormViewInCome_BNV140 were 20, 45 rows give 3 pages, totalDgt =
            // 4, and three detail pages. With 0 rows only the attachment sheet is produced.
            totalDgt = (dt.Rows.Count + FormViewInCome_BNV140 - 1) / FormViewInCome_BNV140 + 1;  //含封面總頁數
            // The document model is built and rendered in one chain; GeneratePdf lays it out and
            // writes output.pdf relative to the process working directory, overwriting any earlier
            // report.
            Document.Create(document =>
            {
                #region 收入明細表
                // The loop runs totalDgt - 1 times, leaving one page of the count for the cover.
                // The page lambda does not read i, so every detail page set is built in the same
                // way.
                for (int i = 0; i < totalDgt - 1; i++)
                {
                    document.Page(page =>
                    {
                        // Detail pages are A4 landscape with no margins set and use the font
                        // registered as 'chinesfont'.
                        page.Size(PageSizes.A4.Landscape());
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            // Within a page set that spans several physical pages, ShowOnce keeps
                            // the 10-point spacer to the first page and SkipOnce puts the 50-point
                            // spacer on each later page.
                            column.Item().Dynamic(new PageVars("現金(收據)收入明細表", FormViewInCome_BNV140));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(50);

                        });
                        page.Content().Column(column =>
                        {
                            column.Item().Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(1);
                                });

                                table.Header(header =>
                                {
                                    // The header cells carry ShowOnce, so their labels print only
                                    // on the first physical page of each set even though table
                                    // headers otherwise repeat.
                                    header.Cell().RowSpan(2).Border(1).ShowOnce().AlignCenter().Text("/");
                                    header.Cell().ColumnSpan(2).Border(1).ShowOnce().AlignCenter().Text("單據黏貼處");
                                });
                            });
                        });

                    }); //page

                }
                #endregion

                #region 收據黏存單
                // The attachment sheet is added once after the loop and sets no page size, so it
                // keeps QuestPDF's default instead of the landscape size used for the detail
                // pages.
                document.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Header().Column(column =>
                    {
                        // Unlike the detail pages, its PageVars receives the literal 50 rather
                        // than FormViewInCome_BNV140.
                        column.Item().Dynamic(new PageVars("收據黏存單", 50));
                        column.Item().ShowOnce().Height(10);
                        column.Item().SkipOnce().Height(50);
                    });
                    page.Content().Column(x =>
                    {
                        x.Item().Padding(10).Text("");
                        // The heading is prefixed with GlobalState.cfgapp[3], which is read each
                        // time the sheet is built, and it is shown at 22 points.
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " 單據黏貼處").FontSize(22);
                        x.Item().PaddingHorizontal(10).Padding(10).Border(0).Table(table =>
                        {
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                            });
                            // A single bordered cell with MinHeight(730) forms the pasting box.
                            // Its text is empty, so the minimum height alone fixes its size, and
                            // the box fills most of the page.
                            table.Cell().Border(1).MinHeight(730).Text("");
                        });
                    });
                }); //page
                #endregion

            }).GeneratePdf("output.pdf");
            // PdfShow is called only after GeneratePdf has returned, so output.pdf has been fully
            // written by then.
            PdfShow();
        }
        /// <summary>
        /// Builds the resident shortfall detail from BillDetailInfo_ReportDetail, whose columns
        /// already carry Chinese names, filtered and sorted by 紀錄日期. No cover or attachment sheet
        /// is built, so an empty range adds no pages at all.
        /// </summary>
        private void PrintInCome4()
        {
            using var rs = new Microsoft.Data.Sqlite.SqliteConnection(GlobalState.talmerioSqliteConn);
            rs.Open();

            using var cmd = new Microsoft.Data.Sqlite.SqliteCommand();
            cmd.Connection = rs;

            cmd.CommandText = "SELECT A.紀錄日期 as 紀錄日期 , A.摘要 as 摘要 , A.借方 as 借方 , A.貸方 as 貸方 , A.餘額 as 餘額 FROM BillDetailInfo_ReportDetail A WHERE  (A.紀錄日期 >= @S and A.紀錄日期 <=@E) ORDER BY A.紀錄日期 ";
            cmd.Parameters.AddWithValue("@S", GlobalState.queryDate1);
            cmd.Parameters.AddWithValue("@E", Common.MaxOfDateTime(GlobalState.queryDate2));

            using var dt = new System.Data.DataTable();
            dt.Load(cmd.ExecuteReader());
            cmd.Dispose();
            rs.Close();

            TableHeaderFooterDraw(4);

            // The page count divides by FormViewInCome_BNV140, while PageVars below receives
            // FormViewInCome_BNV120; the two values are independent, so changing one does not
            // adjust the other.
            totalDgt = (dt.Rows.Count + FormViewInCome_BNV140 - 1) / FormViewInCome_BNV140 + 1;  //含封面總頁數
            Document.Create(document =>
            {
                #region 現金明細
                for (int i = 0; i < totalDgt - 1; i++)
                {
                    document.Page(page =>
                    {
                        page.Size(PageSizes.A4.Landscape());
                        // Unlike the other reports, this one sets explicit margins of 20 points at
                        // top and bottom and 10 points at left and right.
                        page.MarginVertical(20);
                        page.MarginHorizontal(10);
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            column.Item().Dynamic(new PageVars("住戶絀額明細表", FormViewInCome_BNV120));
                            // There is no ShowOnce spacer here, so on the first physical page of a
                            // set the content starts directly under the dynamic header.
                            column.Item().SkipOnce().Height(50);
                        });
                        page.Content().Column(column =>
                        {
                            #region 檢查
                            {
                                column.Item().Padding(10).Table(table =>
                                {
                                    // Seven relative columns with widths 1:3:9:2:2:2:2 add up to
                                    // 21 units, so the description column gets 9/21, about 43
                                    // percent of the width.
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(9);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                    });
                                    // These labels are plain cells, not a table.Header, so they do
                                    // not repeat if the table breaks across pages. The amount,
                                    // interest and balance labels are right-aligned.
                                    table.Cell().Border(0).Text("月份");
                                    table.Cell().Border(0).Text("日期");
                                    table.Cell().Border(0).Text("說明");
                                    table.Cell().Border(0).AlignRight().Text("金額");
                                    table.Cell().Border(0).AlignRight().Text("利息");
                                    table.Cell().Border(0).AlignRight().Text("餘額");
                                    table.Cell().Border(0).Text("備註");
                                });
                            }//檢查
                            #endregion
                        });
                       
                    }); //page
                }
                #endregion

            }).GeneratePdf("output.pdf");
            PdfShow();
        }
        /// <summary>
        /// Builds the remittance income report from paid rows with accountLV above 3, ordered by
        /// drAmt and then billDate. Its header passes the literal 90 to PageVars and lists bill
        /// codes grouped by receipt date.
        /// </summary>
        private void PrintInCome3()
        {
            using var rs = new Microsoft.Data.Sqlite.SqliteConnection(GlobalState.talmerioSqliteConn);
            rs.Open();

            using var cmd = new Microsoft.Data.Sqlite.SqliteCommand();
            cmd.Connection = rs;

            // The SELECT order matters because the header below reads column 0 (單號) and column 1
            // (收據日期) by position; inserting a column ahead of them changes what gets printed.
            cmd.CommandText = "SELECT A.billCode as 單號, A.billDate as 收據日期, A.accountCode as 科目代號,C.accountName as 科目名稱, B.roomCode as 房號,B.roomName as 姓名,D.detail as 備註,A.dramt as 備連 FROM BillDetailInfo A LEFT JOIN RoomInfo B ON A.roomCode = B.roomCode LEFT join BillContentInfo D on D.detail =A.billContent LEFT join AccountInfo C on A.accountCode =C.accountCode WHERE A.extrastr='已收款' AND  A.accountLV >3 AND (A.billDate>=@S and A.billDate <=@E) ORDER BY A.drAmt,A.billDate";
            cmd.Parameters.AddWithValue("@S", GlobalState.queryDate1);
            cmd.Parameters.AddWithValue("@E", Common.MaxOfDateTime(GlobalState.queryDate2));


            using var dt = new System.Data.DataTable();
            dt.Load(cmd.ExecuteReader());
            cmd.Dispose();
            rs.Close();

            TableHeaderFooterDraw(3);

            totalDgt = (dt.Rows.Count + FormViewInCome_BNV140 - 1) / FormViewInCome_BNV140 + 1;  //含封面總頁數
            Document.Create(document =>
            {
                #region 匯款收入明細表
                for (int i = 0; i < totalDgt - 1; i++)
                {
                    document.Page(page =>
                    {
                        page.Size(PageSizes.A4.Landscape());
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            column.Item().Dynamic(new PageVars("匯款收入明細表", 90));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(50);
                        });
                        page.Content().Column(column =>
                        {
                            #region 金融明細
                            {
                                column.Item().Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        // The column count comes from FormViewInCome_BNV111, while
                                        // the header adds one cell per date group; in QuestPDF,
                                        // cells beyond that count wrap onto further rows.
                                        for (int c = 0; c < FormViewInCome_BNV111; c++)
                                        {
                                            columns.RelativeColumn(1);
                                        }

                                    });

                                    table.Header(header =>
                                    {
                                        // GroupBy keeps groups in the order each date first
                                        // appears, and rows are sorted by drAmt first, so dates
                                        // are not necessarily chronological. For example, rows A
                                        // on day 2, B on day 1 and C on day 2 give group day 2
                                        // with [A, C], then group day 1 with [B]. DateTime.Parse
                                        // throws on a null or unparseable billDate, and .Date
                                        // drops the time of day.
                                        foreach (var item in dt.Rows.Cast<System.Data.DataRow>().ToArray().GroupBy((item) => DateTime.Parse(item[1].ToString()).Date)
                                            .Select(k => new { Date = k.Key, commodities = k.Select(k => k[0]).ToArray() }).ToArray())
                                        {
                                            // Each date group becomes one header cell showing a
                                            // full-width bar followed by its bill codes joined by
                                            // commas, such as '｜A,C'. The grouping runs again for
                                            // every page set because it sits inside the loop.
                                            header.Cell().AlignCenter().ExtendHorizontal().DefaultTextStyle(x => x.FontSize(12)).Text($"｜{string.Join(",", item.commodities)}");
                                        }

                                    });

                                });

                            }//金融明細
                            #endregion
                        });

                    }); //page
                 

                }
                #endregion

            }).GeneratePdf("output.pdf");
            PdfShow();
        }
        /// <summary>
        /// Builds the per-resident income report from paid rows whose accountLV is above 4, or
        /// exactly 3 when the account's nobillFlag is '0'. Level 4 and levels below 3 are left out.
        /// Its column-heading table sits in the page header, so it is drawn on every physical page.
        /// </summary>
        private void PrintInCome2()
        {
            using var rs = new Microsoft.Data.Sqlite.SqliteConnection(GlobalState.talmerioSqliteConn);
            rs.Open();

            using var cmd = new Microsoft.Data.Sqlite.SqliteCommand();
            cmd.Connection = rs;

            // Both nobillFlag and the account code here come from the LEFT-JOINed AccountInfo.
            // When a bill's account has no match, both are NULL, so a level-3 row of that kind is
            // dropped and 科目代號 would be empty.
            cmd.CommandText = "SELECT A.billCode as 單號, A.billDate as 收據日期, A.roomCode as 房號,B.roomName as 姓名,B.roomArea as 坪數,D.accountCode as 科目代號,D.accountName as 名稱,A.drAmt as 借方,A.crAmt as 貸方  FROM BillDetailInfo A LEFT JOIN RoomInfo B ON A.roomCode = B.roomCode LEFT join AccountInfo D on A.accountCode =D.accountCode WHERE A.extrastr='已收款' AND  (A.accountLV > 4 or (A.accountLV=3 and D.nobillFlag='0')) AND  (A.billDate >= @S and A.billDate <=@E) ORDER BY A.roomCode,A.billDate,A.accountCode";
            cmd.Parameters.AddWithValue("@S", GlobalState.queryDate1);
            cmd.Parameters.AddWithValue("@E", Common.MaxOfDateTime(GlobalState.queryDate2));

            using var dt = new System.Data.DataTable();
            dt.Load(cmd.ExecuteReader());
            cmd.Dispose();
            rs.Close();

            TableHeaderFooterDraw(2);

            totalDgt = (dt.Rows.Count + FormViewInCome_BNV140 - 1) / FormViewInCome_BNV140 + 1;  //含封面總頁數
            Document.Create(document =>
            {
                #region 住戶收入明細表
                for (int i = 0; i < totalDgt - 1; i++)
                {
                    document.Page(page =>
                    {
                        page.Size(PageSizes.A4.Landscape());
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Column(column =>
                        {
                            column.Item().Dynamic(new PageVars("住戶收入明細表", FormViewInCome_BNV140));
                            column.Item().ShowOnce().Height(10);
                            column.Item().SkipOnce().Height(50);
                            #region 住戶明細
                            {
                                column.Item().Table(table =>
                                {

                                    // Nine columns form three 2:7:3 groups, and each group gets 12
                                    // of the 36 units, one third of the width. The date,
                                    // description and amount headings therefore repeat three times
                                    // across the page.
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(7);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(7);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(7);
                                        columns.RelativeColumn(3);
                                    });

                                    table.Header(header =>
                                    {
                                        header.Cell().Element(cell => cell.AlignCenter().DefaultTextStyle(x => x.FontSize(12))).Text("收據日期");
                                        header.Cell().Element(cell => cell.AlignCenter()).Text("說明");
                                        header.Cell().Element(cell => cell.AlignRight()).Text("金額");
                                        header.Cell().Element(cell => cell.AlignCenter().DefaultTextStyle(x => x.FontSize(12))).Text("收據日期");
                                        header.Cell().Element(cell => cell.AlignCenter().DefaultTextStyle(x => x.FontSize(12))).Text("說明");
                                        header.Cell().Element(cell => cell.AlignRight()).Text("金額");
                                        header.Cell().Element(cell => cell.AlignCenter().DefaultTextStyle(x => x.FontSize(12))).Text("收據日期");
                                        header.Cell().Element(cell => cell.AlignCenter()).Text("說明");
                                        header.Cell().Element(cell => cell.AlignRight()).Text("金額");

                                    });

                                });
                            }//住戶明細
                            #endregion 
                        });
                        page.Content().Column(column =>
                        {

                            // The content table uses the same two-column, ShowOnce header layout
                            // as the cash report, so its labels print only on the first physical
                            // page of each set.
                            column.Item().Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(1);
                                });

                                table.Header(header =>
                                {
                                    header.Cell().RowSpan(2).Border(1).ShowOnce().AlignCenter().Text("住戶號碼/月份");
                                    header.Cell().ColumnSpan(2).Border(1).ShowOnce().AlignCenter().Text("備註");
                                });
                            });
                        });
                 
                    }); //page

                }
                #endregion

            }).GeneratePdf("output.pdf");
            // As in the other reports, the PDF is shown only after output.pdf has been written.
            PdfShow();
        }
    }
}
