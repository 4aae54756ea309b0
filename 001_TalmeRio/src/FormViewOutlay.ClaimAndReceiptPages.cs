/*
 * Builds two QuestPDF documents from the entries in outlayM. The first is a cash receipt slip, one
 * page for each entry whose field 7 is "0". The second is one ledger page that expands every entry
 * into rows of a five-column table and ends with a totals row. Both builders only compose a
 * Document, and the caller renders it. GetListNum spreads a number's digits over eight fixed
 * slots. The rest is the form's designer setup, which hosts a PdfiumViewer control and disposes
 * the component container.
 */
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 檢視_出納單
    /// </summary>
    public partial class FormViewOutlay : Form
    {
        #region 建立PDF A4  /  A7

        /// <summary>
        /// 建立PDF A7
        /// </summary>
        /// <returns></returns>
        private Document MakePdfA7()
        {
            // Document.Create only stores this composition lambda, and QuestPDF runs it when the
            // document is generated, so outlayM is read at render time rather than when this
            // method returns.
            var file = Document.Create(container =>
            {
                // 從字典中取出資料

                foreach (var i in outlayM.OrderBy(i => i.Key))
                {
                    int j = i.Key;
                    string[] mDat = outlayM[j];
                    // Only entries whose field 7 equals "0" get a slip, so the document can end up
                    // with no pages at all.
                    if (mDat[7] == "0")
                    {
                        container.Page(page =>
                        {
                            // Sets the default font family for every text element on this page by
                            // name, so that family must be available to QuestPDF at render time.
                            page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                            // 打印頭
                            page.Header()
                            .Text(x =>
                            {
                                x.Element().Dynamic(new PageVars("現金簽收單", 7));
                            });

                            //-----------------------------
                            // 打印內容
                            page.Footer()
                            .Column(column =>
                            {
                                // The whole slip is built inside the footer rather than the page
                                // content, which places it at the bottom of the page; this first
                                // item labels the cut line drawn just below it.
                                column.Item().AlignCenter().Text("裁切線").FontSize(10);

                                // This item is one unit high, and its canvas draws a dashed stroke
                                // across the full width. The dash array {1, 3} draws 1 unit and
                                // skips 3, and the stroke width equals the item's height.
                                column.Item().Height(1)
                                .Canvas((canvas, space) =>
                                {
                                    var paint = new SKPaint
                                    {
                                        StrokeWidth = space.Height,
                                        PathEffect = SKPathEffect.CreateDash(new float[] { 1, 3 }, 0),
                                    };
                                    canvas.DrawLine(0, 0, space.Width, 0, paint);
                                });

                                // A line holding a single space acts as a vertical gap between the
                                // cut line and the title table.
                                column.Item().AlignCenter().Text(" ").FontSize(10);

                                // 180 units of padding on each side narrow the title block, and
                                // the 4:3:3:3 columns give the date label 4/13 of the remaining
                                // width.
                                column.Item().PaddingHorizontal(180).Table(handler =>
                                {
                                    handler.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(4);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                        columns.RelativeColumn(3);
                                    });

                                    // The title spans all four columns. The two 3-high cells that
                                    // follow each draw a 1-unit rule, together forming a double
                                    // rule under it.
                                    handler.Cell().ColumnSpan(4).Border(0).AlignCenter().Text("現 金 簽 收 單")
                                    .FontSize(20);

                                    handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");
                                    handler.Cell().ColumnSpan(4).Border(0).Height(3).LineHorizontal(1).LineColor("#616161");

                                    // The year, month and day are left blank, and their unit
                                    // characters are right-aligned so the space before each one
                                    // stays free for writing by hand.
                                    handler.Cell().Border(0).PaddingVertical(5).Text("領款日期：").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("年").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("月").FontSize(14);
                                    handler.Cell().Border(0).PaddingVertical(5).AlignRight().Text("日").FontSize(14);

                                });

                                // Body grid of label and value at 1:4. Each Cell call fills the
                                // next free slot from left to right, so cells must be added in
                                // label/value pairs to keep the rows aligned.
                                column.Item().PaddingHorizontal(80).PaddingTop(5).Table(table =>
                                {
                                    table.ColumnsDefinition(columns =>
                                    {
                                        columns.RelativeColumn(1);
                                        columns.RelativeColumn(4);
                                    });

                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text("項目").FontSize(16);
                                    // Field 1 fills the item row and field 2 the content row.
                                    table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(mDat[1]).FontSize(16);

                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text("領款內容").FontSize(16);
                                    table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(mDat[2]).FontSize(16);

                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text("金額").FontSize(16);
                                    table.Cell().Border(1).AlignLeft().AlignMiddle().Padding(10).Text(text =>
                                    {
                                        text.Span("新台幣 ").FontSize(16);
                                        // Field 3 is passed to SqlFunc.GetCNum and followed by 元.
                                        // This middle span alone is underlined, sitting between
                                        // the unstyled prefix and suffix spans.
                                        text.Span($"{$"{SqlFunc.GetCNum(mDat[3])}元"}").FontSize(16).Underline();
                                        text.Span(" 整").FontSize(16);
                                    });

                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text("領款人").FontSize(16);
                                    // The signature cell is fixed at 80 high with 50 of top
                                    // padding, so the (簽章) mark sits near the bottom and leaves
                                    // blank space above it.
                                    table.Cell().Border(1).AlignRight().Height(80).Padding(5).PaddingTop(50).Text("(簽章)").FontSize(12);

                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text("備註").FontSize(16);
                                    // The remarks value is empty text, but the cell is still added
                                    // so the last row has its full label/value pair.
                                    table.Cell().Border(1).AlignCenter().AlignMiddle().Padding(10).Text($"").FontSize(16);

                                });
                                column.Item().AlignCenter().Text("本簽收單請於廠商簽領完畢後，貼回傳票以作憑證。").FontSize(10);

                                // Padding with no content adds 20 units of space under the
                                // instruction line.
                                column.Item().PaddingVertical(20);

                            });
                        });
                    }
                }

            });

            return file;
        }

        /// <summary>
        /// 建立PDF A4
        /// </summary>
        /// <returns></returns>
        private Document MakePdfA4()
        {
            // Holds one running sum per row kind j, collected across all entries. Only indexes 1
            // and 3 are printed, in the totals row.
            int[] sumGolds = new int[6];
            // comGolds counts how many entries produced each case-2 amount, keyed by amount value
            // rather than entry key. comGoldsed starts each new key at 0 and counts the case-3
            // rows whose amount matches an existing key.
            Dictionary<int, int> comGolds = new Dictionary<int, int>();
            Dictionary<int, int> comGoldsed = new Dictionary<int, int>();

            var file = Document.Create(container =>
            {
                // 從字典中取出資料

                // 封面
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));

                    // 打印頭
                    page.Header().Column(column =>
                    {
                        column.Item().Dynamic(new PageVars("請款明細表", 2));

                        // ShowOnce draws this 10-high spacer only on the first page the header
                        // appears on; SkipOnce draws the 70-high spacer on every later page
                        // instead.
                        column.Item().ShowOnce().Height(10);

                        column.Item().SkipOnce().Height(70);
                    });

                    // 打印內容
                    page.Content().Column(column =>
                    {
                        column.Item().Table(table =>
                        {
                            // Five columns at 1:2:6:2:2 hold the subject, the row number, the
                            // description and two amount cells, so every row below must add
                            // exactly five cells.
                            table.ColumnsDefinition(columns =>
                            {
                                columns.RelativeColumn(1);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(6);
                                columns.RelativeColumn(2);
                                columns.RelativeColumn(2);
                            });

                            foreach (var k in outlayM.OrderBy(i => i.Key))
                            {
                                int n = k.Key;
                                string[] mDat = outlayM[n];

                                // These are set once per entry before its six row kinds are
                                // walked; each case then overwrites the subject, description and
                                // amount.
                                string _Num = "";
                                string _comSubj = "";
                                string _cDes = "";
                                int _aGold = 0;
                                int _xaGold = 1;

                                // j selects the row kind, and its value is also printed as the row
                                // number in the second column.
                                for (int j = 0; j < 6; j++)
                                {
                                    _Num = j.ToString();
                                    switch (j)
                                    {
                                        case 0:
                                            _comSubj = "";
                                            _cDes = "";
                                            _aGold = GetIntX(mDat[6]);
                                            _xaGold = 0;
                                            _cDes = mDat[2];
                                            break;
                                        case 1:
                                            _comSubj = "";
                                            _cDes = "";
                                            _aGold = GetIntX(mDat[5]);
                                            _xaGold = 0;
                                            _cDes = mDat[2];
                                            break;
                                        case 2:
                                            _comSubj = "個人科目";
                                            _cDes = mDat[1];
                                            _aGold = GetIntX(mDat[4]);
                                            _xaGold = 0;
                                            // Case-2 amounts are tallied by value, so two entries
                                            // that both yield 500 give comGolds[500] = 2.
                                            if (!comGolds.ContainsKey(_aGold))
                                            {
                                                comGolds.Add(_aGold, 1);
                                                comGoldsed.Add(_aGold, 0);
                                            }
                                            else
                                            {
                                                comGolds[_aGold]++;
                                            }
                                            break;
                                        case 3:
                                            _comSubj = mDat[3];
                                            _cDes = mDat[2];
                                            _aGold = GetIntX(mDat[0]);
                                            if (_aGold == 0)
                                            {
                                                // Here continue applies to the for loop, not the
                                                // switch, so a zero amount skips both the cells and
                                                // the sum for this row. Cases 3, 4 and default all
                                                // read field 0, so a zero there drops all three
                                                // rows: the entry prints 3 rows (15 cells) instead
                                                // of 6 (30 cells).
                                                continue;
                                            }
                                            // A match counts only when some case-2 row, from this
                                            // entry or an earlier one, produced the same amount.
                                            // For example, if GetIntX yields 500 for both field 4
                                            // and field 0 of one entry, then comGolds[500] = 1 and
                                            // comGoldsed[500] = 1.
                                            if (comGolds.ContainsKey(_aGold))
                                            {
                                                comGoldsed[_aGold]++;
                                            }
                                            break;
                                        case 4:
                                            _comSubj = "出納簽章";
                                            _cDes = mDat[2];
                                            _aGold = GetIntX(mDat[0]);
                                            _xaGold = 0;
                                            if (_aGold == 0)
                                            {
                                                continue;
                                            }
                                            break;
                                        default:
                                            _comSubj = "會計科目";
                                            _cDes = mDat[2];
                                            _aGold = GetIntX(mDat[0]);
                                            if (_aGold == 0)
                                            {
                                                continue;
                                            }
                                            break;
                                    }
                                    table.Cell().Text(_comSubj);
                                    table.Cell().Text(_Num);
                                    table.Cell().Text(_cDes);
                                    // Both amount cells show the same value through GetIntX, with
                                    // second arguments 0 and 2. The border widths _xaGold and 1 -
                                    // _xaGold give the 1-unit border to exactly one of the two
                                    // cells, since _xaGold is only ever 0 or 1.
                                    table.Cell().Border(_xaGold).Text(GetIntX(_aGold, 0));
                                    table.Cell().Border(1 - _xaGold).Text(GetIntX(_aGold, 2));
                                    // This is reached only for rows that were not skipped, so each
                                    // sum matches the amounts actually printed for that row kind.
                                    sumGolds[j] += _aGold;
                                }
                            }

                            //合計
                            table.Cell().ColumnSpan(3).Border(1).Text(" 借貸發生額總計");
                            // Totals row: the label spans three columns and is followed by the
                            // sums for row kinds 3 and 1, which makes the five cells the columns
                            // require.
                            table.Cell().Border(1).Text(GetIntX(sumGolds[3]));
                            table.Cell().Border(1).Text(GetIntX(sumGolds[1]));

                        });
                    });

                    // The footer is two equal columns on a grey background, with one caption
                    // aligned left and the other aligned right.
                    page.Footer().Padding(10).Table(handler =>
                    {
                        handler.ColumnsDefinition(columns =>
                        {
                            columns.RelativeColumn(1);
                            columns.RelativeColumn(1);
                        });

                        handler.Cell().Background("#eeeeee").AlignLeft().Text("支出明細表");
                        handler.Cell().Background("#eeeeee").AlignRight().Text("委員會簽章頁");
                    });
                });

            });

            return file;
        }

        /// <summary>
        /// 取得單數字串
        /// </summary>
        /// <param name="numberString"></param>
        /// <returns></returns>
        private string[] GetListNum(string numberString)
        {
            // 轉整數再轉字串，去除字首"0"
            numberString = Convert.ToInt32(numberString).ToString();
            // Every slot starts as "", so positions without a digit come back empty rather than
            // null.
            string[] nums = new string[8];
            for (int i = 0; i < 8; i++)
            {
                nums[i] = "";
            }

            // The ToInt32 round trip above strips leading zeros and throws on non-numeric or
            // out-of-range text. For example, "00123" becomes "123", which gives 5 padding
            // characters.
            var space_Length = 8 - numberString.Length;

            // 依長度補"X"
            for (int i = 0; i < space_Length; i++)
            {
                // Left-padding with X right-aligns the digits in 8 characters, giving "XXXXX123"
                // in the example. If the number has more than 8 characters, the count is negative,
                // nothing is added, and only the first 8 characters are read below.
                numberString = "X" + numberString;
            }

            for (int i = 0; i < 8; i++)
            {
                // X positions stay "" and every other character is copied to its own slot.
                // "XXXXX123" yields five empty slots followed by "1", "2" and "3", and a minus
                // sign would take a slot of its own.
                if (numberString.Substring(i, 1) != "X")
                {
                    nums[i] = numberString.Substring(i, 1);
                }
            }
            return nums;
        }

        #endregion

        /// <summary>
        /// This is the designer's component container, released in Dispose and left null when the
        /// designer adds no components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call, not from a
            // finalizer; the base form is disposed in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 設計工具所需的方法 - 不要修改
        /// 使用程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pv1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // 
            // pv1
            // 
            this.pv1.Location = new System.Drawing.Point(FormViewOutlay_BNV110, FormViewOutlay_BNV110);
            this.pv1.Name = "pv1";
            this.pv1.Size = new System.Drawing.Size(1000, 1000);
            this.pv1.TabIndex = 0;
            // 
            // FormViewOutlay
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(202, 201, 201);
            this.BackgroundImage = TalmeRio.Properties.Resources.report_back1;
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
            this.Load += new System.EventHandler(this.FormViewOutlay_Load);
            this.ResumeLayout(false);

        }
    }
}
