/*
 * Builds the monthly deduction report, shows it in the pv1 PdfiumViewer control and handles the
 * viewer's toolbar. SetInfo stores the record index, loads datMains and sets the title text, then
 * calls MakePDF. MakePDF composes two QuestPDF documents, merges them into a memory stream and
 * loads the result into pv1. MakePdfA2 gives the deduction and receipt pages; MakePdfPayMemo gives
 * the transfer notes and list. MakePDF also rebuilds cfgBns and the page-jump buttons, which
 * BnAccV1 and ShowPage use to move the viewer. The page builders read idxNow, datMains, outlayM
 * and comInfos, so SetInfo must run before them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using static System.Windows.Forms.AxHost;
using static System.Windows.Forms.LinkLabel;
using IContainer = QuestPDF.Infrastructure.IContainer;

namespace TalmeRio
{
    public partial class FormViewOutlayed : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs a toolbar action chosen by the number in t, parsed with Convert.ToInt32, so text
        /// that is not an integer throws. Codes with no action, such as 0 and 3, and codes above 46
        /// do nothing. Cases 45 and 46 step pages themselves instead of going through ShowPage.
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    break;
                case 1:
                    ShowPrint();
                    break;
                case 2:
                    SavePDF();
                    break;
                case 3:
                    break;
                case 4:
                    // Moves the form far to the right of its usual position; MakePDF moves it back
                    // to posMain when a report has been built.
                    this.Location = new Point(10000, 0);
                    break;
                // Cases 5 to 14 pass literal cfgBns keys 0 to 9. From 15 on the keys come from the
                // FormViewOutlayed_BNV constants, except 21, which uses 16 directly.
                case 5:
                    ShowPage(0);
                    break;
                case 6:
                    ShowPage(1);
                    break;
                case 7:
                    ShowPage(2);
                    break;
                case 8:
                    ShowPage(3);
                    break;
                case 9:
                    ShowPage(4);
                    break;
                case 10:
                    ShowPage(5);
                    break;
                case 11:
                    ShowPage(6);
                    break;
                case 12:
                    ShowPage(7);
                    break;
                case 13:
                    ShowPage(8);
                    break;
                case 14:
                    ShowPage(9);
                    break;
                case 15:
                    ShowPage(FormViewOutlayed_BNV110);
                    break;
                case 16:
                    ShowPage(FormViewOutlayed_BNV111);
                    break;
                case 17:
                    ShowPage(FormViewOutlayed_BNV112);
                    break;
                case 18:
                    ShowPage(FormViewOutlayed_BNV113);
                    break;
                case 19:
                    ShowPage(FormViewOutlayed_BNV114);
                    break;
                case 20:
                    ShowPage(FormViewOutlayed_BNV115);
                    break;
                case 21:
                    ShowPage(16);
                    break;
                case 22:
                    ShowPage(FormViewOutlayed_BNV117);
                    break;
                case 23:
                    ShowPage(FormViewOutlayed_BNV118);
                    break;
                case 24:
                    ShowPage(FormViewOutlayed_BNV119);
                    break;
                case 25:
                    ShowPage(FormViewOutlayed_BNV120);
                    break;
                case 26:
                    ShowPage(FormViewOutlayed_BNV121);
                    break;
                case 27:
                    ShowPage(FormViewOutlayed_BNV122);
                    break;
                case 28:
                    ShowPage(FormViewOutlayed_BNV123);
                    break;
                case 29:
                    ShowPage(FormViewOutlayed_BNV124);
                    break;
                case 30:
                    ShowPage(FormViewOutlayed_BNV125);
                    break;
                case 31:
                    ShowPage(FormViewOutlayed_BNV126);
                    break;
                case 32:
                    ShowPage(FormViewOutlayed_BNV127);
                    break;
                case 33:
                    ShowPage(FormViewOutlayed_BNV128);
                    break;
                case 34:
                    ShowPage(FormViewOutlayed_BNV129);
                    break;
                case 35:
                    ShowPage(FormViewOutlayed_BNV130);
                    break;
                case 36:
                    ShowPage(FormViewOutlayed_BNV131);
                    break;
                case 37:
                    ShowPage(FormViewOutlayed_BNV132);
                    break;
                case 38:
                    ShowPage(FormViewOutlayed_BNV133);
                    break;
                case 39:
                    ShowPage(FormViewOutlayed_BNV134);
                    break;
                case 40:
                    ShowPage(FormViewOutlayed_BNV135);
                    break;
                case 41:
                    ShowPage(FormViewOutlayed_BNV136);
                    break;
                case 42:
                    // Resets the renderer to its base zoom of 1.
                    ShowCenter();
                    break;
                case 43:
                    // Cases 43 and 44 change the zoom by one renderer step in and out; they do not
                    // fit the page to width or height.
                    ShowWidth();
                    break;
                case 44:
                    ShowHeight();
                    break;
                case 45:
                    {
                        // Renderer pages are zero-based, so on page 0 the step back is skipped.
                        int current = pv1.Renderer.Page;
                        if (current > 0)
                            pv1.Renderer.Page = current - 1;
                    }
                    break;
                case 46:
                    {
                        int current = pv1.Renderer.Page;
                        int total = pv1.Document.PageCount;
                        // The last page index is total - 1; with 5 pages, page 4 is the end and
                        // the step forward is skipped.
                        if (current < total - 1)
                            pv1.Renderer.Page = current + 1;
                    }
                    break;
            }
        }

        /// <summary>
        /// On Return, moves focus to the next control in tab order, forward, tab stops only, into
        /// nested controls, wrapping after the last one. Enter then acts like Tab.
        /// </summary>
        private void FormViewOutlayed_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        private void FormViewOutlayed_Load(object sender, EventArgs e)
        {
            // The flag marks that the first DisplayRectangleChanged after load is to be ignored;
            // the handler clears it on that first event.
            pdfLoding = true;
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }

        /// <summary>
        /// The first event after Load only clears pdfLoding. Each later one writes the page counter
        /// as one-based "current/total"; renderer page 2 of 7 shows "3/7".
        /// </summary>
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            if(pdfLoding)
            { 
                pdfLoding = false;
            }
            else
            {
                // pv1 has no document until MakePDF loads one, so events before then change
                // nothing.
                if(pv1.Document == null)return;
                txsV1[1].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
            }
        }

        /// <summary>
        /// Asks where to save and writes the PDF shown in pv1 there; cancelling the dialog saves
        /// nothing.
        /// </summary>
        private void SavePDF()
        {
            SaveFileDialog sfd = new SaveFileDialog();

            // The default folder nests the cfgapp[12] base, then cfgapp[3], then the ROC year,
            // then the month of datMains[0].
            string path = GlobalState.cfgapp[12];
            string mpath = path + "\\" + GlobalState.cfgapp[3];
            string yPath = mpath + "\\" + SqlFunc.TimeToRocY(datMains[0]).ToString();
            string mPath = yPath + "\\" + SqlFunc.TimeToM(datMains[0]).ToString();

            // Subfolders are created only when the base folder exists; otherwise InitialDirectory
            // is left unset and the dialog opens at its own default.
            if (Directory.Exists(path))
            {
                if (!Directory.Exists(mpath))
                    Directory.CreateDirectory(mpath);
                if (!Directory.Exists(yPath))
                    Directory.CreateDirectory(yPath);
                if (!Directory.Exists(mPath))
                    Directory.CreateDirectory(mPath);

                sfd.InitialDirectory = mPath;
            }
            // The name carries the report's ROC year-month and, in brackets, today's ROC date from
            // SqlFunc.GetRocYMDForFile.
            sfd.FileName = "支出報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";

            sfd.Title = "選擇存檔位置";
            // The filter's pattern is *.*, so every file is listed under the PDF label.
            sfd.Filter = "PDF Files (*.pdf)|*.*";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string path2 = sfd.FileName;
                // Saves the merged document already loaded in pv1 rather than generating it again.
                pv1.Document.Save(path2);
            }
        }

        /// <summary>
        /// Loads record idx and builds its report. Returns MakePDF's result: 1 when the report is
        /// shown, -999 when MakePdfA2 finds too many rows. The title must be set before MakePDF,
        /// because MakePdfA2 prints txsV1[0].Text as its summary line.
        /// </summary>
        private int SetInfo(int idx)
        {
            idxNow = idx;
            // Button 5 is relabelled as the cover button, with FormViewOutlayed_BNV112 passed as
            // its third argument.
            bnsV1[5].SetLabel("扣款報表封面", Color.FromArgb(255, 61, 68, 101), FormViewOutlayed_BNV112);
            // datMains[0] supplies the time behind the report title, the cover and note titles,
            // the save folder and the file name.
            datMains = SqliteFunc.GetPdfOutlayMain(idx, true);
            txsV1[0].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[0]) + " 扣款報表");

            int result = MakePDF();
            return result;
        }

        private void ShowPage(int ptype)
        {
            // cfgBns maps a button key to a zero-based renderer page. MakePDF fills it so key k
            // goes to page k; only the keys it added are present.
            pv1.Renderer.Page = cfgBns[ptype];
        }

        private void ShowPrint()
        {
            PrintDialog printDialog = new PrintDialog();
            // With the current-page choice off, only all pages or a page range can be chosen.
            printDialog.AllowCurrentPage = false;
            // The print document is created from pv1.Document, so printing always uses the report
            // on screen.
            printDialog.Document = pv1.Document.CreatePrintDocument();
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.Document.Print();
            }
        }

        private void ShowCenter()
        {
            pv1.Renderer.Zoom = 1;
        }

        private void ShowWidth()
        {
            pv1.Renderer.ZoomIn();
        }

        private void ShowHeight()
        {
            pv1.Renderer.ZoomOut();
        }

        /// <summary>
        /// Builds, merges and shows the whole report. It returns 1, or -999 without loading
        /// anything into pv1 when MakePdfA2 returns null.
        /// </summary>
        private int MakePDF()
        {
            FormLoading.ShowWindow();
            // Waits 100 ms after showing the loading window before the building work begins.
            Thread.Sleep(100);

            // PdfVars is set up here, before either document is composed, and its PageInfos is
            // read after generation below.
            PdfVars.Init();
            PdfVars.SetType(new int[]{ 2,3,7,9 });

            int cnt = 0;
            int cnt2 = 0;
            // cfgBns is emptied so the keys added below replace those of any earlier report.
            cfgBns.Clear();
            QuestPDF.Fluent.Document A2 = MakePdfA2();
            if (A2 == null)
            {
                // The alert says there are more than 40 expense entries and asks to merge items of
                // the same vendor. The loading window is hidden first so it is not left open on
                // this early return.
                FormAlert.Show("支出超過40筆，請合併同廠商支出項目", true);
                FormLoading.HideWindow();
                return -999;
                    
            }
            QuestPDF.Fluent.Document A3 = MakePdfPayMemo();
                

            MemoryStream stream1 = new MemoryStream();

            // A2 comes before A3, so the 扣款明細表 and the spending and income pages come before
            // the transfer-note and 支出匯款名單 pages in the merged file.
            MergedDocument merged = new MergedDocument(QuestPDF.Infrastructure.DocumentMetadata.Default, new QuestPDF.Infrastructure.IDocument[] { A2, A3 });

            // GeneratePdf lays out both documents in order and writes the merged bytes into
            // stream1, which pv1 then loads.
            merged.GeneratePdf(stream1);

            // Replacing pv1.Document makes save, print and the page buttons act on this report.
            pv1.Document = PdfiumViewer.PdfDocument.Load(stream1);

            // Hide every page-jump button first so buttons left over from a previous, longer
            // report do not stay visible; only as many as there are PageInfos entries are shown
            // again, capped at FormViewOutlayed_BNV136.
            for (int j = 0; j < FormViewOutlayed_BNV136; j++)
            {
                bnsV1[6 + j].Visible = false;
            }
            // Key 0 always means the first page. Each PageInfos entry n (from 1) then maps to page
            // n. With three entries cfgBns holds 0→0, 1→1, 2→2, 3→3, and buttons 6, 7 and 8 show
            // the three labels.
            cfgBns.Add(0, 0);
            foreach (string a in PdfVars.PageInfos)
            {
                cnt++;
                // The cap check runs after cnt is raised but before cnt2 is, so the two are equal
                // in every pair that is added.
                if(cnt2 >= FormViewOutlayed_BNV136)
                    break;
                bnsV1[6 + cnt2].SetLabelText(a);
                bnsV1[6 + cnt2].Visible = true;
                cnt2++;
                cfgBns.Add(cnt2, cnt);
            }

            FormLoading.HideWindow();
            // Button 0 is hidden, and the form returns from wherever case 4 placed it to posMain
            // and is brought to the front.
            bnsV1[0].Visible = false;
            this.Location = posMain;
            this.Show();
            this.BringToFront();

            return 1;
        }

        /// <summary>
        /// Composes a one-page cover with a background image stretched to the full page. The page
        /// shows the committee name, the ROC year-month and cfgapp[2], spaced by blank items of
        /// 145, 190 and 390 points.
        /// </summary>
        private QuestPDF.Fluent.Document MakePDfTitle()
        {
            var document = QuestPDF.Fluent.Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content()
                        .Column(x =>
                        {
                            x.Item().Height(145).Text("");
                            x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                            x.Item().Height(190).Text("");
                            x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[0]) + "份").FontSize(26).FontColor("#175160");
                            x.Item().Height(390).Text("");
                            x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                        });
                });
            });
            return document;
        }

        /// <summary>
        /// Fetches the report rows and returns null when outlayM has more entries than
        /// FormViewOutlayed_BNV140. Otherwise it composes the funDeductions pages, then one receipt
        /// page whose table comes from comInfos and comGolds.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfA2()
        {
            Dictionary<int, List<string>> sumInfos = new Dictionary<int, List<string>>();

            Dictionary<int, int> comGolds = new Dictionary<int, int>();
            int[] sumGolds = new int[4] { 0, 0, 0, 0 };
            // GetPdfOutlayMains fills the form fields outlayM and comInfos and the local comGolds,
            // which holds one total per group key.
            int outlayms = SqliteFunc.GetPdfOutlayMains(idxNow, ref outlayM, ref comInfos, ref comGolds, ref sumGolds, true);
            if (outlayM.Count() > (FormViewOutlayed_BNV140))
            {
                return null;
            }

            var document = QuestPDF.Fluent.Document.Create(container =>
            {
                // 扣款明細表 first, then the 著領明細表 page below, both from the rows fetched above.
                funDeductions(container, comGolds, sumGolds);
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // The background image is fitted to the page area rather than stretched as on
                    // the cover.
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack2.png").FitArea();
                    page.Content()
                        .Column(x =>
                        {
                            x.Item().Height(40).Text("");
                            x.Item().AlignCenter()
                                .Text(GlobalState.cfgapp[3] + "管理委員會著領明細表").FontSize(12).FontColor("#000000");

                            x.Item().Height(15).Text("");
                            x.Item().AlignCenter().Text("摘要:" + txsV1[0].Text).FontSize(12).FontColor("#1E90FF");
                            x.Item().Height(10).Text("");

                            x.Item().Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    // The receipt table has four fixed columns of 100 points each.
                                    columns.ConstantColumn(100);
                                    columns.ConstantColumn(100);
                                    columns.ConstantColumn(100);
                                    columns.ConstantColumn(100);
                                });
                                table.Footer(footer => { });

                                // The three header styles differ only in horizontal alignment:
                                // centered, left and right.
                                static IContainer HeaderCellStyle(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignCenter().AlignMiddle()
                                        .PaddingVertical(2);
                                }
                                static IContainer HeaderCellStyle2(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignLeft().AlignMiddle()
                                        .PaddingVertical(2);
                                }
                                static IContainer HeaderCellStyle3(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignRight().AlignMiddle()
                                        .PaddingVertical(2);
                                }

                                // Body cells use a thinner 0.5 border than headers and default to
                                // left alignment; cells override it with AlignCenter or AlignRight
                                // where needed.
                                static IContainer ContentCellStyle(IContainer container)
                                {
                                    return container.BorderColor(Colors.Grey.Darken3).Border(0.5f)
                                        .AlignLeft().AlignMiddle().PaddingVertical(2);
                                }

                                // rowitems counts toward the FormViewOutlayed_BNV140 cap. Each
                                // header cell adds 1, so a header adds 4, and each data row adds
                                // 1.
                                int rowitems = 0;

                                foreach (var comInfo in comInfos)
                                {
                                    int comname = comInfo.Key;
                                    // A negative group total selects the cost layout; zero or a
                                    // positive total selects the income layout.
                                    if (comGolds[comname] < 0)
                                    {
                                        // The third header cell shows column 6 of the group's
                                        // outlayM row instead of fixed text.
                                        string[] rowcom = ["費用項目", "單據日期", $"{outlayM[comname][6]}", ""];
                                        for (int j = 0; j < rowcom.Length; j++)
                                        {
                                            // When the cap is reached inside the header, the
                                            // remaining header cells are skipped.
                                            if (rowitems++ >= (FormViewOutlayed_BNV140)) break;
                                            if (j == 3)
                                            {
                                                table.Cell().Element(HeaderCellStyle3).Text(rowcom[j]);
                                            }
                                            else if (j == 2)
                                            {
                                                table.Cell().Element(HeaderCellStyle2).Text(rowcom[j]);

                                            }
                                            else
                                            {
                                                table.Cell().Element(HeaderCellStyle).Text(rowcom[j]);
                                            }
                                        }
                                        foreach (var user in comInfo.Value)
                                        {
                                            if (rowitems++ >= (FormViewOutlayed_BNV140)) break;
                                            // Amounts use en-US grouping, so "12345" prints as
                                            // "$12,345"; int.Parse throws on text that is not an
                                            // integer.
                                            string[] rocymd = [$"{SqlFunc.TimeToRocCYMD(user[3])}", user[4], user[5], "$" + int.Parse(user[2]).ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US"))];
                                            table.Cell().Element(ContentCellStyle).AlignCenter().Text(rocymd[0]);
                                            table.Cell().Element(ContentCellStyle).Text(rocymd[1]);
                                            table.Cell().Element(ContentCellStyle).Text(rocymd[2]);
                                            table.Cell().Element(ContentCellStyle).AlignRight().Text(rocymd[3]);


                                        }
                                        // When fewer than two cap slots remain (cap N and rowitems
                                        // N - 1 or more), it adds a totals table and a page break
                                        // and stops the group loop.
                                        if (((FormViewOutlayed_BNV140)) - rowitems < 2)
                                        {
                                            // This table is appended to column x after the item
                                            // that holds the main table, so it prints below it.
                                            x.Item().Table(table =>
                                            {
                                                table.ColumnsDefinition(columns =>
                                                {
                                                    columns.RelativeColumn(2);
                                                    columns.RelativeColumn(1);
                                                    columns.RelativeColumn(2);
                                                    columns.RelativeColumn(1);
                                                });

                                                // Group keys below 300 label the amount "小計項目:" and
                                                // others "費用合計:"; the amount is the group's comGolds
                                                // total with en-US grouping.
                                                string[] allVal = ["合計：", "", comname < 300 ? "小計項目:" : "費用合計:", $"${comGolds[comname].ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US"))}"];

                                                table.Cell().Element(ContentCellStyle).Text(allVal[0]);
                                                table.Cell().Element(ContentCellStyle).Text(allVal[1]);
                                                table.Cell().Background(Colors.LightGreen.Lighten4).Element(ContentCellStyle).AlignRight().Text(allVal[2]);
                                                table.Cell().Element(ContentCellStyle).AlignRight().Text(allVal[3]);
                                            });
                                            x.Item().PageBreak();
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        string[] rowsum = ["項目名稱", "單據日期", "收入項目", "收入金額"];
                                        for (int j = 0; j < rowsum.Length; j++)
                                        {
                                            if (rowitems++ >= (FormViewOutlayed_BNV140)) break;
                                            if (j == 3)
                                            {
                                                table.Cell().Element(HeaderCellStyle3).Text(rowsum[j]);
                                            }
                                            else if (j == 2)
                                            {
                                                table.Cell().Element(HeaderCellStyle2).Text(rowsum[j]);
                                            }
                                            else
                                            {
                                                table.Cell().Element(HeaderCellStyle).Text(rowsum[j]);
                                            }
                                        }
                                        foreach (var user in comInfo.Value)
                                        {
                                            if (rowitems++ >= (FormViewOutlayed_BNV140)) break;
                                            // The first column falls back to user[4] when user[5]
                                            // is "-".
                                            string[] rocymd = [$"{(user[5] == "-" ? user[4] : user[5])}", $"{SqlFunc.TimeToRocCYMD(user[3])}", user[4], "$" + int.Parse(user[2]).ToString("N0", System.Globalization.CultureInfo.GetCultureInfo("en-US"))];
                                            table.Cell().Element(ContentCellStyle).Text(rocymd[0]);
                                            table.Cell().Element(ContentCellStyle).AlignCenter().Text(rocymd[1]);
                                            table.Cell().Element(ContentCellStyle).Text(rocymd[2]);
                                            table.Cell().Element(ContentCellStyle).AlignRight().Text(rocymd[3]);


                                        }
                                        // The loop ends after this group, so no group after the
                                        // first one with a non-negative total is drawn.
                                        break;
                                    }
                                }
                                for (int i = 0; i < sumInfos.Count; i++)
                                {
                                    table.Cell().ColumnSpan(4).ShowEntire().Border(1)
                                        .BorderColor(Colors.Grey.Darken3).Padding(2.5f).Row(x =>
                                        {
                                            x.RelativeItem().BorderColor(Colors.Grey.Darken4).Border(0)
                                                .Column(x =>
                                                {
                                                    x.Item().AlignLeft().PaddingLeft(-2.5f).Text($"{sumInfos[i][0]}");
                                                });
                                            x.RelativeItem().BorderColor(Colors.Grey.Darken4).Border(0)
                                                .Column(x =>
                                                {
                                                    x.Item().AlignRight().Text($"{sumInfos[i][1]}元");
                                                });
                                        });
                                    if (i == 0)
                                        table.Cell().ColumnSpan(4)
                                            .Text("");
                                }
                            });
                        });
                });
            });
            return document;
        }

        /// <summary>
        /// Composes the transfer-note page from the GetPdfOutlayMemo rows for idxNow. The same rows
        /// then go to funOutlayed for the transfer-list pages.
        /// </summary>
        private QuestPDF.Fluent.Document MakePdfPayMemo()
        {
            List<string[]> outlayMemo = new List<string[]>();

            Dictionary<int, List<string>> sumInfos = new Dictionary<int, List<string>>();

            int sumValue = 0;
            int outlayms = SqliteFunc.GetPdfOutlayMemo(idxNow, ref outlayMemo, true);

            // funOutlayed's result is applied to this same container, so its pages follow the
            // notes page. Each list row gets a one-based number, so the first memo row is "1", and
            // it joins memo columns 4 and 5 into one field.
            var document = QuestPDF.Fluent.Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack3.png").FitArea();
                    page.Content()
                        .Column(x =>
                        {
                            // The title uses the same ROC year-month text as the saved file name.
                            x.Item().AlignCenter()
                                .Text(GlobalState.cfgapp[3] + "管理委員會" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月匯款備註").FontSize(14).FontColor("#000000");

                            x.Item().Height(15).Text("");

                            x.Item().Table(table =>
                            {
                                table.ColumnsDefinition(columns =>
                                {
                                    // The columns are in a 1:3:1 ratio, so the personal-note
                                    // column is widest.
                                    columns.RelativeColumn(1);
                                    columns.RelativeColumn(3);
                                    columns.RelativeColumn(1);
                                });
                                table.Footer(footer => { });

                                static IContainer HeaderCellStyle(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignCenter().AlignMiddle()
                                        .PaddingVertical(2);
                                }
                                static IContainer HeaderCellStyle2(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignLeft().AlignMiddle()
                                        .PaddingVertical(2);
                                }
                                static IContainer HeaderCellStyle3(IContainer container)
                                {
                                    return container.Background(Colors.Grey.Lighten4)
                                        .BorderColor(Colors.Grey.Darken4).Border(1.25f).AlignRight().AlignMiddle()
                                        .PaddingVertical(2);
                                }

                                static IContainer ContentCellStyle(IContainer container)
                                {
                                    return container.BorderColor(Colors.Grey.Darken3).Border(0.5f)
                                        .AlignLeft().AlignMiddle().PaddingVertical(2);
                                }

                                string[] rowcom = ["真實姓名", "個人備註", "匯款備註"];
                                for (int j = 0; j < rowcom.Length; j++)
                                {
                                    // Only the third header is left-aligned; the other two are
                                    // centered.
                                    if (j == 2)
                                    {
                                        table.Cell().Element(HeaderCellStyle2).Text(rowcom[j]);

                                    }
                                    else
                                    {
                                        table.Cell().Element(HeaderCellStyle).Text(rowcom[j]);
                                    }
                                }
                                foreach (var user in outlayMemo)
                                {
                                    // Column 0 is turned into a display name through
                                    // GlobalState.GetTrueName. Columns 1 and 2 pass through
                                    // SqlFunc.ToNull before printing.
                                    string[] userj = [GlobalState.GetTrueName(user[0]), 
                                        SqlFunc.ToNull(user[1]), SqlFunc.ToNull(user[2])];
                                    table.Cell().Element(ContentCellStyle).AlignCenter().Text(userj[0]);
                                    table.Cell().Element(ContentCellStyle).Text(userj[1]);
                                    table.Cell().Element(ContentCellStyle).AlignCenter().Text(userj[2]);
                                }

                            });
                        });
                });
                // 支出匯款名單 after the notes: each transfer vendor's account name, bank and branch,
                // account and total.
                funOutlayed(outlayMemo.Select((m, i) => new[] { (i + 1).ToString(), "銀行匯款", m[0], m[4] + m[5], m[6], m[3] }).ToList())(container);
            });

            return document;
        }
    }
}
