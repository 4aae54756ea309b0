/*
 * Lays out a household deficit report as a PDF page with QuestPDF. The page overload of
 * PdfBuildingIncome writes the title and date, then a seven-column table with one row per entry of
 * c2Part1, followed by a totals row from c2Sums and a fixed notice. It can then add the
 * bank-deposit block, the sum lists and a cheque table, depending on GlobalState flags and on
 * whether cheques has entries. The first flag of pdfCfgSystemVarAndHde switches both the deposit
 * block and each row's nested table between a detailed and a shorter layout.
 * PdfBuildingOutlayBNV112 builds a separate month-by-month table from the a1Part4V1 to a1Part4V4
 * arrays. Every figure is read from fields, so they must be filled before the document is
 * generated.
 */
using Dapper;
using QuestPDF.Fluent;
using SkiaSharp;
using Sunny.UI;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using static System.Security.Cryptography.RSAEncryptionPadding;
using Control = System.Windows.Forms.Control;
using DashStyle = System.Drawing.Drawing2D.DashStyle;
using FlowDirection = System.Windows.Forms.FlowDirection;
using Label = System.Windows.Forms.Label;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Fills the bank-deposit summary table. With pdfCfgSystemVarAndHde[0] set, it shows the
        /// bank total a1banksVSum in large bold digits beside a smaller system-computed total
        /// a1Part2SumBanlance. Otherwise it shows only the bank total. QuestPDF places cells left
        /// to right, so the detailed branch fills only the first two of its three equal columns.
        /// </summary>
        public void PdfBuildingIncome(QuestPDF.Fluent.TableDescriptor table2)
        {
            if (pdfCfgSystemVarAndHde[0])
            {
                table2.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(2);
                    columns.RelativeColumn(2);
                    columns.RelativeColumn(2);
                });
                table2.Cell().PaddingVertical(2).AlignRight().Text(text =>
                {
                    text.Span("銀行存款合計");
                    text.Span(SqlFunc.GetNumTag(a1banksVSum)).FontSize(30).Bold();
                });
                // AlignBottom puts the small system figure at the foot of its cell, level with the
                // bottom of the size-30 bank total next to it, which sets the row height.
                table2.Cell().PaddingVertical(2).AlignRight().AlignBottom().Text(text =>
                {
                    text.Span("系統計算-存款合計=").FontColor("#2f75b5");
                    text.Span(SqlFunc.GetNumTag(a1Part2SumBanlance)).FontSize(10).Bold();
                });
            }
            else
            {
                // The short layout gives the first column 3 of 6 width units and places the single
                // centred bank-total cell in it.
                table2.ColumnsDefinition(columns =>
                {
                    columns.RelativeColumn(3);
                    columns.RelativeColumn(1);
                    columns.RelativeColumn(2);
                });
                table2.Cell().PaddingVertical(2).AlignCenter().Text(text =>
                {
                    text.Span("銀行存款合計");
                    text.Span(SqlFunc.GetNumTag(a1banksVSum)).FontSize(30).Bold();
                });
            }
        }


        /// <summary>
        /// Builds four rows, one each for month, income, expense and balance. Each row is a label
        /// cell plus FormViewInCome_BNV112 value cells.
        /// </summary>
        public void PdfBuildingOutlayBNV112(QuestPDF.Fluent.TableDescriptor table)
        {
            // There are thirteen columns, one label and twelve values. Cells flow left to right,
            // so rows stay aligned only when FormViewInCome_BNV112 is 12. The a1Part4V1 to
            // a1Part4V4 arrays must each hold at least that many entries.
            table.ColumnsDefinition(columns =>
            {
                // The label column gets 2 width units and each value column gets 3, so labels take
                // less room than the figures.
                columns.RelativeColumn(2);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
                columns.RelativeColumn(3);
            });
            // The month row is shaded like a header, while the income, expense and balance rows
            // below use the default background and a slightly smaller value font.
            table.Cell().Border(0.25f).PaddingVertical(1).Background("#bdd7ee").AlignCenter().AlignMiddle().Text("月份").FontSize(10);
            for (int i = 0; i < FormViewInCome_BNV112; i++)
                table.Cell().Border(0.25f).Background("#bdd7ee").AlignCenter().AlignMiddle().Text(a1Part4V1[i]).FontSize(10);

            table.Cell().Border(0.25f).PaddingVertical(1).AlignCenter().Text("收入").FontSize(10);
            for (int i = 0; i < FormViewInCome_BNV112; i++)
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(a1Part4V2[i]).FontSize(9.5f);

            table.Cell().Border(0.25f).PaddingVertical(1).AlignCenter().Text("支出").FontSize(10);
            for (int i = 0; i < FormViewInCome_BNV112; i++)
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(a1Part4V3[i]).FontSize(9.5f);

            table.Cell().Border(0.25f).PaddingVertical(1).AlignCenter().Text("結餘").FontSize(10);
            for (int i = 0; i < FormViewInCome_BNV112; i++)
                table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(a1Part4V4[i]).FontSize(9.5f);
        }

        public void PdfBuildingIncome(QuestPDF.Fluent.PageDescriptor page)
        {
            // Setting the font at page level makes every text cell, including the Chinese labels,
            // use GlobalState.pdfFontStyle unless a cell overrides it.
            page.DefaultTextStyle(x => x.FontFamily(GlobalState.pdfFontStyle));
            // The header is built by FormViewShareFinance.PdfRedCompanyTitleLogo, which is passed
            // directly as the column-building callback.
            page.Header().Column(FormViewShareFinance.PdfRedCompanyTitleLogo);

            page.Content().Column(x =>
            {
                // The padded empty text acts as a spacer above the title.
                x.Item().Padding(10).Text("");
                // The title puts cfgapp[3] in front of the fixed heading text.
                x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + " 住戶絀額明細表").FontSize(22);
                x.Item().AlignRight().PaddingRight(20).Text("產生資料日期:" + SqlFunc.RocNowYMD()).FontSize(14);

                x.Item().PaddingTop(5).PaddingHorizontal(10).Border(0).Table(
                    table =>
                    {
                        // These seven columns match the seven header cells below and the seven
                        // cells each loop pass adds. The fifth column, which holds the nested
                        // record table, gets 6 of 16 width units.
                        table.ColumnsDefinition(columns => {
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(2);
                            columns.RelativeColumn(6);
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(2);
                        });

                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("項次").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("戶號").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("新增記錄").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("暫收款").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("欠繳月數").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("住戶絀額").FontSize(10);
                        table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text("合計").FontSize(10);
                        // cn is the 1-based row count shown in the first column, independent of
                        // the household number in m[0].
                        int cn = 1;
                        // Each m is indexed as a string array. Each pass must add exactly seven
                        // cells in header order: the row count, the nested detail table, the
                        // record table, then m[6], m[3], m[4] and m[5]. If any cell were skipped,
                        // every later row would shift by one column.
                        foreach (var m in c2Part1)
                        {
                            table.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignCenter().Text(cn.ToString());

                            // ShowEntire stops the nested table from being split across a page
                            // break. Its contents depend on pdfCfgSystemVarAndHde[0].
                            table.Cell().Border(0.25f).ShowEntire().PaddingVertical(2).AlignCenter().Table(table2 =>
                            {
                                if (pdfCfgSystemVarAndHde[0])
                                {
                                    // The detailed layout places, in order, m[0], m[6], the status
                                    // text, m[1], m[2], m[3], m[4], m[5] and the difference of
                                    // m[4] and m[5].
                                    table2.ColumnsDefinition(columns => {
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                    });
                                    // The parity of the household number picks the shade. For
                                    // example, m[0] "15" gives 15 & 1 = 1 and so #ccffff, while
                                    // "16" gives #dee6ef, so consecutive household numbers
                                    // alternate colour.
                                    var oddSumN = (SqlFunc.GetNumInt(m[0]) & 1) == 1;
                                    var u2fg1S1 = (SqlFunc.GetNumIntNoErr(m[6]) != 0);    // 原本

                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(m[0]);
                                    // When m[6] reads as zero, a blank shaded cell is still added
                                    // so the following cells keep their columns.
                                    if (!u2fg1S1) table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text("");
                                    else table2.Cell().Border(0.25f).PaddingVertical(2).AlignRight().AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(SqlFunc.GetNumTag(m[6]));

                                    // Status code m[7] maps "1", "2" and "3" to three labels. Any
                                    // other value, including an empty string, leaves the status
                                    // cell blank.
                                    string sz = "";
                                    if (m[7] == "1") sz = "請款";
                                    else if (m[7] == "2") sz = "已發";
                                    else if (m[7] == "3") sz = "掛帳";
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(sz);
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(m[1]);
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(m[2]);
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(m[3]);

                                    // An empty string and "0" both render as an empty cell rather
                                    // than a formatted zero, but the cell itself is always added.
                                    if (m[4] == "" || m[4] == "0") table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignRight().Background(oddSumN ? "#ccffff" : "#dee6ef").Text("");
                                    else table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignRight().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(SqlFunc.GetNumTag(m[4]));

                                    if (m[5] == "" || m[5] == "0") table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignRight().Background(oddSumN ? "#ccffff" : "#dee6ef").Text("");
                                    else table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignRight().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(SqlFunc.GetNumTag(m[5]));

                                    // The row's closing figure is m[4] minus m[5]. For example,
                                    // 1200 and 300 give 900, and it turns negative when m[5] is
                                    // larger.
                                    int s = (SqlFunc.GetNumIntNoErr(m[4])) - (SqlFunc.GetNumIntNoErr(m[5]));
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignMiddle().AlignRight().Background(oddSumN ? "#ccffff" : "#dee6ef").Text(SqlFunc.GetNumTag(s));
                                }
                                else
                                {
                                    // The short layout adds four cells: m[0], m[3], m[4] (blank
                                    // when "" or "0") and m[5].
                                    table2.ColumnsDefinition(columns => {
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(6);
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(2);
                                        columns.RelativeColumn(2);
                                    });
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().Text(m[0]);
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignCenter().Text(m[3]);
                                    if (m[4] == "" || m[4] == "0") table2.Cell().Border(0.25f).PaddingVertical(2).AlignRight().Text("");
                                    else table2.Cell().Border(0.25f).PaddingVertical(2).AlignRight().Text(SqlFunc.GetNumTag(m[4], true));

                                    // Unlike m[4], m[5] has no blank check here, so it is printed
                                    // even when zero.
                                    int od = SqlFunc.GetNumIntNoErr(m[5]);
                                    table2.Cell().Border(0.25f).PaddingVertical(2).AlignRight().Text(SqlFunc.GetNumTag(od, true));
                                }
                            });
                            // The third cell hands the same row m to PdfBuildingIncomeRecord to
                            // build its nested record table.
                            table.Cell().Border(0.25f).ShowEntire().PaddingVertical(2).AlignCenter().Table(table3 => PdfBuildingIncomeRecord(table3, m));
                            // m[6] fills the 暫收款 column and is left blank for "" or "0".
                            if (m[6] == "" || m[6] == "0") table.Cell().Border(0.25f).Padding(2).AlignMiddle().AlignRight().Text("");
                            else table.Cell().Border(0.25f).Padding(2).AlignMiddle().AlignRight().Text(SqlFunc.GetNumTag(m[6]));
                            // m[3] fills the 欠繳月數 column and m[4] the 住戶絀額 column, matching the
                            // header order.
                            table.Cell().Border(0.25f).Padding(2).AlignCenter().AlignMiddle().Text(m[3]);
                            if (m[4] == "" || m[4] == "0") table.Cell().Border(0.25f).Padding(2).AlignMiddle().AlignRight().Text("");
                            else table.Cell().Border(0.25f).Padding(2).AlignMiddle().AlignRight().Text(SqlFunc.GetNumTag(m[4], true));

                            // m[5] fills the last column, 合計, and is printed even when zero.
                            var u2fg1s = SqlFunc.GetNumIntNoErr(m[5]);   // 欄位用

                            table.Cell().Border(0.25f).Padding(2).AlignMiddle().AlignRight().Text(SqlFunc.GetNumTag(u2fg1s, true));
                            cn++;
                        }

                        // ColumnSpan(7) stretches the totals cell across the whole row. Inside it,
                        // two equal columns show c2Sums[0] as the household arrears total and
                        // c2Sums[1] as the household temporary-receipts total.
                        table.Cell().ColumnSpan(7).Border(0.25f).Background("#eeeeee").AlignCenter().Table(
                            table2 =>
                            {
                                table2.ColumnsDefinition(columns => {
                                    columns.RelativeColumn(2);
                                    columns.RelativeColumn(2);
                                });

                                table2.Cell().PaddingVertical(2).AlignCenter().Text(text => {
                                    text.Span("住戶欠款合計(");
                                    text.Span(SqlFunc.GetNumTag(c2Sums[0]) + ")").FontSize(12).Bold();
                                });

                                table2.Cell().PaddingVertical(2).AlignCenter().Text(text =>
                                {
                                    text.Span("住戶暫收合計(");
                                    text.Span(SqlFunc.GetNumTag(c2Sums[1]) + ")").FontSize(12).Bold();
                                });
                            });

                    });
                // This notice is printed under the table whatever the report options are.
                x.Item().PaddingTop(5).PaddingHorizontal(10).Border(0).AlignCenter().Text("※請注意【手動增減絀額】是修改帳務，並非特殊紀錄顯示※");
                if (GlobalState.pdfshowPayRate)
                {
                    // Table expects an Action<TableDescriptor>, so the method group
                    // PdfBuildingIncome resolves to the table overload above, not to this page
                    // overload.
                    x.Item().PaddingTop(5).PaddingHorizontal(10).Border(0).Table(PdfBuildingIncome);
                }
                if (GlobalState.pdfShowSumLists)
                {
                    // ShowEntire keeps the sum-list table from being split across pages.
                    x.Item().PaddingTop(5).PaddingHorizontal(10).Border(0).ShowEntire().Table(PdfBuildingIncomeSumLists);
                }

                if (cheques.Count > 0)
                {
                    x.Item().PaddingTop(5).PaddingHorizontal(10).Border(0).Table(
                        table =>
                        {
                            // There are eight columns to match the eight header labels and the
                            // eight cells per cheque. The summary column takes 18 of 38 width
                            // units.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(18);
                                columns.RelativeColumn(3);
                            });
                            // The label order must match the order of the eight cells added for
                            // each cheque below.
                            var cheQueST = new string[] { "缴纳戶號", "支票", "存款", "银行账户", "支票人", "编码", "摘要", "损益" };
                            foreach (var cheQ in cheQueST)
                                table.Cell().Border(0.25f).Background("#eeeeee").AlignCenter().Text(cheQ).FontSize(10);

                            if (cheques != null) foreach (var cheQ in cheques)
                                {
                                    // An odd cheQ[0] gives a white row and an even one gives light
                                    // blue, following the same parity rule as the household rows.
                                    var oddQ = (SqlFunc.GetNumInt(cheQ[0]) & 1) == 1;
                                    var r = cheQ;
                                    Color bgColor = (oddQ) ? Color.FromArgb(255, 255, 255) : Color.FromArgb(238, 246, 250);
                                    // A value of "1" or "2" in r[10] replaces the parity colour
                                    // with green or grey.
                                    if (r[10] == "1") bgColor = Color.FromArgb(222, 237, 222);
                                    else if (r[10] == "2") bgColor = Color.FromArgb(187, 203, 206);

                                    // Each channel is formatted as two hex digits to suit
                                    // QuestPDF's colour string. For example, FromArgb(222, 237,
                                    // 222) becomes "#DEEDDE".
                                    var hexColor = $"#{bgColor.R:X2}{bgColor.G:X2}{bgColor.B:X2}";

                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[0]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[1]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[2]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[3]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[4]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[5]).FontSize(10);
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[6]).FontSize(10);
                                    // The last column shows r[7], with "-取消" appended when r[8] is
                                    // "1".
                                    table.Cell().Background(hexColor).Border(0.25f).PaddingVertical(2).AlignCenter().AlignMiddle().Text(r[8] == "1" ? r[7] + "-取消" : r[7]).FontSize(10);
                                }
                        });
                }
            });

            // An empty, padded footer leaves blank space at the bottom of the page.
            page.Footer().Padding(10).Text("");
        }

    }
}
