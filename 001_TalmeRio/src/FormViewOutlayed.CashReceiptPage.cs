/*
 * Builds the cash receipt PDF for the outlay form and holds the form's designer setup. MakePdfA7
 * walks outlayM in key order and emits one page per entry whose field 7 is "0", drawing the whole
 * receipt from that entry's item, content and amount fields. GetListNum splits a whole number into
 * eight right-aligned digit slots. InitializeComponent places a single PdfViewer on a borderless
 * form and hooks the Load handler, and Dispose releases the designer components.
 */
using PdfiumViewer;
using QuestPDF.Elements;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// If no entry has field 7 equal to "0", no page is added to the returned document.
        /// </summary>
        private Document MakePdfA7()
        {
            return Document.Create(container =>
            {
                // Sorting by key fixes the page order regardless of the dictionary's enumeration
                // order; keys 3, 1, 2 yield pages for 1, 2, 3.
                foreach (KeyValuePair<int, string[]> i in outlayM.OrderBy(i => i.Key))
                {
                    int key = i.Key;
                    string[] mDat = outlayM[key];
                    // Only entries whose field 7 is exactly the string "0" get a receipt; any
                    // other value, including "00" or " 0", is skipped.
                    if (mDat[7] != "0")
                        continue;
                    container.Page(page =>
                    {
                        page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                        page.Header().Text(x =>
                        {
                            x.Element().Dynamic(new PageVars("現金簽收單", 7));
                        });
                        // The whole receipt sits in the footer, so it is laid out at the bottom of
                        // each page, below the cut-line label.
                        page.Footer().Column(x =>
                        {
                            x.Item().AlignCenter().Text("裁切線").FontSize(10);
                            //底線
                            x.Item().Height(1).Canvas((canvas, space) =>
                            {
                                // The dash pattern alternates 1 unit drawn and 3 units blank, and
                                // StrokeWidth follows the 1-point item height so the dashes fill
                                // it.
                                var paint = new SkiaSharp.SKPaint
                                {
                                    StrokeWidth = space.Height,
                                    PathEffect = SkiaSharp.SKPathEffect.CreateDash(new float[] { 1f, 3f }, 0)
                                };
                                canvas.DrawLine(0, 0, space.Width, 0, paint);
                            });
                            x.Item().AlignCenter().Text(" ").FontSize(10);
                            // The 180-point side padding narrows the title and date table; its
                            // 4:3:3:3 columns give the date label 4/13 of that width, and the
                            // right-aligned year, month and day cells leave blank space for a
                            // handwritten date.
                            x.Item().PaddingHorizontal(180).Table(handler =>
                            {
                                handler.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(4);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(3);
                                });
                                handler.Cell()
                                    .ColumnSpan(4)
                                    .Border(0)
                                    .AlignCenter()
                                    .Text("現 金 簽 收 單").FontSize(20);
                                //上底線
                                handler.Cell()
                                    .ColumnSpan(4)
                                    .Border(0)
                                    .Height(3)
                                    .LineHorizontal(1)
                                    .LineColor("#616161");
                                //下底線
                                handler.Cell()
                                    .ColumnSpan(4)
                                    .Border(0)
                                    .Height(3)
                                    .LineHorizontal(1)
                                    .LineColor("#616161");
                                //領款日期
                                handler.Cell().Border(0).PaddingVertical(5).Text("領款日期：").FontSize(14);
                                //年
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("年").FontSize(14);
                                //月
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("月").FontSize(14);
                                //日
                                handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("日").FontSize(14);
                            });
                            // The 1:4 split gives the label cells one fifth of the width and the
                            // entry's values the rest.
                            x.Item().PaddingHorizontal(80).PaddingTop(5).Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(4);
                                });
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("項目").FontSize(16);
                                // Fields 1 and 2 fill the item and content rows; the array needs
                                // at least eight elements, since field 7 is read above.
                                table.Cell().Border(1).AlignMiddle().AlignLeft().Padding(10).Text(mDat[1]).FontSize(16);
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("領款內容").FontSize(16);
                                table.Cell().Border(1).AlignMiddle().AlignLeft().Padding(10).Text(mDat[2]).FontSize(16);
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("金額").FontSize(16);
                                table.Cell().Border(1).AlignMiddle().AlignLeft().Padding(10).Text(text =>
                                {
                                    text.Span("新台幣 ").FontSize(16);
                                    // Field 3 goes through SqlFunc.GetCNum before printing, and
                                    // the underlined result is framed by the currency prefix and
                                    // the closing word.
                                    text.Span(SqlFunc.GetCNum(mDat[3]) + "元").Underline(true).FontSize(16);
                                    text.Span(" 整").FontSize(16);
                                });
                                // The signature cell below is fixed at 80 points, and its 50-point
                                // top padding pushes the small caption toward the bottom right,
                                // leaving room to sign above it.
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("領款人").FontSize(16);
                                //文字垂直靠下
                                table.Cell().Border(1).AlignRight().Height(80).Padding(5).PaddingTop(50).Text("(簽章)").FontSize(12);
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("備註").FontSize(16);
                                // The remarks cell is left empty for handwriting.
                                table.Cell().Border(1).AlignMiddle().AlignCenter().Padding(10).Text("").FontSize(16);
                            });
                            x.Item().AlignCenter().Text("本簽收單請於廠商簽領完畢後，貼回傳票以作憑證。").FontSize(10);
                            // Adds 20 points of vertical space after the receipt.
                            x.Item().PaddingVertical(20);
                        });
                    });
                }
            });
        }


        /// <summary>
        /// Splits a whole number into eight digit slots aligned to the right, leaving the leading
        /// slots empty. For "0042", Convert.ToInt32 drops the leading zeros to give "42", which is
        /// padded to "XXXXXX42", so the result is six empty strings followed by "4" and "2". A
        /// non-numeric string makes Convert.ToInt32 throw. With more than eight digits, no padding
        /// is added and only the first eight characters are placed.
        /// </summary>
        private string[] GetListNum(string numberString)
        {
            numberString = Convert.ToInt32(numberString).ToString();
            string[] arrNum = new string[8];
            for (int i = 0; i < 8; i++)
            {
                arrNum[i] = "";
            }

            int blankLen = 8 - numberString.Length;

            for (int i = 0; i < blankLen; i++)
            {
                numberString = "X" + numberString;
            }

            for (int i = 0; i < 8; i++)
            {
                if (numberString.Substring(i, 1) != "X")
                {
                    arrNum[i] = numberString.Substring(i, 1);
                }
            }

            return arrNum;
        }

        /// <summary>
        /// Releases the designer components container before the base form disposes itself; when
        /// disposing is false, only the base call runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 1000 by 1000 PDF viewer on a 1667 by 1040 borderless form that stays out of
        /// the taskbar and is placed by its Location property; FormViewOutlayed_Load runs when the
        /// form loads.
        /// </summary>
        private void InitializeComponent()
        {
            pv1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // 
            // pv1
            // 
            this.pv1.Location = new System.Drawing.Point(FormViewOutlayed_BNV110, FormViewOutlayed_BNV110);
            this.pv1.Name = "pv1";
            this.pv1.Size = new System.Drawing.Size(1000, 1000);
            this.pv1.TabIndex = 0;
            // 
            // FormViewOutlay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(201)))), ((int)(((byte)(201)))));
            this.BackgroundImage = global::TalmeRio.Properties.Resources.report_back1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(1667, 1040);
            this.Controls.Add(this.pv1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormViewOutlay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormViewOutlay";
            this.Load += new System.EventHandler(this.FormViewOutlayed_Load);
            this.ResumeLayout(false);
        }
    }
}
