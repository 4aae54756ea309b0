/*
 * Builds a multi-page PDF report from the InComeInfo passed to the form's constructor and opens it
 * in the QuestPDF previewer. The record's item type picks a heading label shown on every page.
 * Each key in alim.itemTitles gets its own page, holding a twelve-column table of that key's rows
 * from alim.itemOthers, a running index, amounts split into eight digit-place cells, and a grand
 * total row. A final page carries only a header with the same label and a signature-page caption.
 */
using ICSharpCode.SharpZipLib.Zip;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using QuestPDF.Previewer;
using SkiaSharp;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Dynamic;
using System.IO;
using System.Management;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Only alim is used here; names is accepted but not read in this constructor.
        /// </summary>
        public FormViewInCome(List<InComeInfoComm> names, InComeInfo alim)
        {
            InitializeComponent();

            // The license is set before Document.Create runs, because QuestPDF requires one before
            // generating a document.
            QuestPDF.Settings.License = QuestPDF.Infrastructure.LicenseType.Community;

            this.alim = alim;

            // An itemType outside the four handled cases leaves typeName empty, so the heading
            // cells are drawn blank rather than failing.
            string typeName = "";
            switch (alim.itemType)
            {
                case "insNo":
                    typeName = "財產=>常規動產";
                    break;
                case "chaNo":
                    typeName = "財產=>現金/銀行";
                    break;
                case "movNo":
                    typeName = "財產=>設備/資產";
                    break;
                case "numNo":
                    typeName = "財產=>遞延科目";
                    break;
            }
            
            // The whole report is built and then handed to ShowInPreviewer inside the constructor,
            // so the preview opens as soon as the form is constructed.
            QuestPDF.Fluent.Document.Create(container =>
            {
                // Each title key yields one page, in the order itemTitles enumerates them; an
                // empty itemTitles leaves only the signature page.
                foreach (var one in alim.itemTitles)
                {
                    container.Page(page =>
                    {
                        page.Margin(10);

                        // The whole table sits in the page content, so a group's rows can run
                        // over several pages.
                        page.Content().Table(table =>
                        {
                            // The weights add up to 29: 2+3+3+13 for index, category, date and
                            // item, plus eight columns of weight 1 for the digit places. The item
                            // column therefore gets 13/29 of the width.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(3);
                                columns.RelativeColumn(13);
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                                columns.RelativeColumn();
                            });

                            // Cells fill the grid left to right and wrap after twelve columns.
                            // Every row must total twelve, here 1 + 2 + 9, or later rows shift out
                            // of line.
                            table.Cell().Border(0).Background("#000000").AlignCenter().Text(one.Key.ToString()).FontColor("#ffffff").FontSize(16);
                            table.Cell().ColumnSpan(2).Border(0).Background("#e0e0e0").AlignLeft().PaddingLeft(5).Text(typeName).FontSize(16);
                            table.Cell().ColumnSpan(9).Border(0).Background("#e0e0e0").AlignRight().AlignMiddle().Text("製表日期:" + SqlFunc.RocNowYMD());
                            // This empty full-width cell five units high only separates the title
                            // band from the column headings.
                            table.Cell().ColumnSpan(12).Border(0).Height(5);

                            // Heavier edges (1) on the top, left and right frame the table, while
                            // inner lines stay at 0.25. The same left and right pattern repeats on
                            // data and total rows.
                            table.Cell().Border(0.25f).BorderTop(1).BorderLeft(1).BorderColor("#000000").AlignCenter().Text("項次").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("收入類別").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("日期").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("收入項目").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("萬").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("千").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("百").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderColor("#000000").AlignCenter().Text("十").FontSize(10);
                            table.Cell().Border(0.25f).BorderTop(1).BorderRight(1).BorderColor("#000000").AlignCenter().Text("元").FontSize(10);

                            // sumNum is reset for each page, so every total covers only its own
                            // key's rows. idx restarts at 1 on each page.
                            int sumNum = 0, idx = 1;
                            // Each row is read by position: two[0] category, two[1] date, two[2]
                            // item text and two[3] amount. A group with no rows prints just the
                            // headings and a total built from 0.
                            foreach (var two in alim.itemOthers[one.Key])
                            {
                                table.Cell().Border(0.25f).BorderLeft(1).BorderColor("#000000").AlignCenter().Text(idx.ToString()).FontSize(14).Bold();
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).Text(two[0]).FontSize(12).Bold();
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().PaddingLeft(5).Text(two[1]).FontSize(12).Bold();
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignLeft().PaddingLeft(5).Text(two[2]).FontSize(12).Bold();

                                // The eight entries read from str fill the eight digit-place
                                // columns in order, index 0 under the leftmost heading and index 7
                                // under the last.
                                var str = SqlFunc.GetListNum(two[3]);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[0]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[1]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[2]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[3]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[4]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[5]).FontSize(14);
                                table.Cell().Border(0.25f).BorderColor("#000000").AlignCenter().Text(str[6]).FontSize(14);
                                table.Cell().Border(0.25f).BorderRight(1).BorderColor("#000000").AlignCenter().Text(str[7]).FontSize(14);

                                // The total is accumulated from the raw two[3] string through
                                // GetNumIntNoErr, not from the split digits. For amounts 1200 and
                                // 350, sumNum becomes 1550.
                                sumNum += SqlFunc.GetNumIntNoErr(two[3]);
                                idx++;
                            }

                            // The sum is converted back to text and split the same way as each
                            // row's amount, so the total lines up under the same place columns.
                            var sums = SqlFunc.GetListNum(sumNum.ToString());
                            // The label spans the first four columns so the eight sum cells that
                            // follow complete the twelve-column row.
                            table.Cell().ColumnSpan(4).Border(0.25f).BorderLeft(1).BorderColor("#000000").Background("#e0e0e0")
                                .AlignRight().AlignMiddle().PaddingRight(5).Text("合  計").FontSize(10);

                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[0]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[1]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[2]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[3]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[4]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[5]).FontSize(14);
                            table.Cell().Border(0.25f).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[6]).FontSize(14);
                            table.Cell().Border(0.25f).BorderRight(1).BorderColor("#000000").Background("#e0e0e0").AlignCenter().Text(sums[7]).FontSize(14);
                        });                        
                    });                    
                }

                // This closing page has no content area, only a header, leaving the body free for
                // signatures.
                container.Page(page =>
                {
                    page.Margin(10);

                    // Two equal relative columns put the type label on the left and the page
                    // caption on the right.
                    page.Header().Table(table =>
                    {
                        table.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn();
                            columns.RelativeColumn();
                        });

                        table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5).Text(typeName);
                        table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5).Text("委員簽章頁");
                    });
                });
            })
            .ShowInPreviewer();

        }
    }
}
