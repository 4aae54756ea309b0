/*
 * Builds a monthly financial report as a PDF with QuestPDF, shows it in the PdfiumViewer control
 * pv1, and turns numeric command codes into navigation, zoom, save and print actions. SetInfo
 * stores idxNow and loads datMains, then calls MakePDF, which composes the title page
 * (MakePDfTitle) and the A1 pages (MakePdfA1), merges them, renders them into a memory stream and
 * loads that stream into pv1. After loading, MakePDF labels the section buttons from
 * PdfVars.PageInfos and fills cfgBns, which ShowPage uses to turn a section key into a page index.
 * BnAccV1 dispatches the command codes, and Renderer_DisplayRectangleChanged keeps the
 * "page/count" box in txsV1[1] current. Commands that touch pv1.Document (save, print, next page)
 * need a document loaded by SetInfo first.
 */
using PdfiumViewer;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace TalmeRio
{
    public partial class FormViewInCome : Form
    {
        /// <summary>
        /// Dispatches one command code given as text. Convert.ToInt32 throws FormatException on
        /// non-numeric text and OverflowException on values outside the int range. Codes with no
        /// case fall through the switch and do nothing.
        /// </summary>
        private void BnAccV1(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // Codes 0 and 3 are accepted but do nothing.
                case 0:
                    break;
                // Code 1 prints, but ShowPrint opens the save dialog before the print dialog.
                case 1:
                    ShowPrint();
                    break;
                case 2:
                    SavePDF();
                    break;
                case 3:
                    break;
                case 4:
                    // Code 4 moves the form to x = 10000 instead of closing or hiding it, so pv1
                    // keeps its document and cfgBns keeps its mapping. In this code, only a later
                    // MakePDF moves the form back to posMain.
                    Location = new Point(10000, 0);
                    break;
                // Codes 5 to 14 ask for section keys 0 to 9. Key 0 is always the first page; keys
                // from 1 up exist only for sections that MakePDF registered, and ShowPage ignores
                // any other key.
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
                // Codes 15 to 41 pass the FormViewInCome_BNV constants as section keys, except
                // code 21, which passes the literal 16. Each key is still checked against cfgBns,
                // so a key with no section leaves the page unchanged.
                case 15:
                    ShowPage(FormViewInCome_BNV110);
                    break;
                case 16:
                    ShowPage(FormViewInCome_BNV111);
                    break;
                case 17:
                    ShowPage(FormViewInCome_BNV112);
                    break;
                case 18:
                    ShowPage(FormViewInCome_BNV113);
                    break;
                case 19:
                    ShowPage(FormViewInCome_BNV114);
                    break;
                case 20:
                    ShowPage(FormViewInCome_BNV115);
                    break;
                case 21:
                    ShowPage(16);
                    break;
                case 22:
                    ShowPage(FormViewInCome_BNV117);
                    break;
                case 23:
                    ShowPage(FormViewInCome_BNV118);
                    break;
                case 24:
                    ShowPage(FormViewInCome_BNV119);
                    break;
                case 25:
                    ShowPage(FormViewInCome_BNV120);
                    break;
                case 26:
                    ShowPage(FormViewInCome_BNV121);
                    break;
                case 27:
                    ShowPage(FormViewInCome_BNV122);
                    break;
                case 28:
                    ShowPage(FormViewInCome_BNV123);
                    break;
                case 29:
                    ShowPage(FormViewInCome_BNV124);
                    break;
                case 30:
                    ShowPage(FormViewInCome_BNV125);
                    break;
                case 31:
                    ShowPage(FormViewInCome_BNV126);
                    break;
                case 32:
                    ShowPage(FormViewInCome_BNV127);
                    break;
                case 33:
                    ShowPage(FormViewInCome_BNV128);
                    break;
                case 34:
                    ShowPage(FormViewInCome_BNV129);
                    break;
                case 35:
                    ShowPage(FormViewInCome_BNV130);
                    break;
                case 36:
                    ShowPage(FormViewInCome_BNV131);
                    break;
                case 37:
                    ShowPage(FormViewInCome_BNV132);
                    break;
                case 38:
                    ShowPage(FormViewInCome_BNV133);
                    break;
                case 39:
                    ShowPage(FormViewInCome_BNV134);
                    break;
                case 40:
                    ShowPage(FormViewInCome_BNV135);
                    break;
                case 41:
                    ShowPage(FormViewInCome_BNV136);
                    break;
                case 42:
                    // Code 42 resets the zoom factor to 1.
                    ShowCenter();
                    break;
                case 43:
                    // Code 43 zooms in one step through the renderer's own ZoomIn.
                    ShowWidth();
                    break;
                case 44:
                    // Code 44 zooms out one step through ZoomOut.
                    ShowHeight();
                    break;
                case 45:
                    // Code 45 goes back one page. Renderer.Page is zero-based, so the guard stops
                    // at the first page: at page 0 nothing changes.
                    int p = pv1.Renderer.Page;
                    if (p > 0) pv1.Renderer.Page = p - 1;
                    break;
                case 46:
                    // Code 46 goes forward one page, but only while p1 is below PageCount - 1.
                    // With 5 pages, p1 = 3 moves to 4, and p1 = 4 stays. PageCount is read from
                    // pv1.Document, so a document must already be loaded.
                    int p1 = pv1.Renderer.Page;
                    int pc = pv1.Document.PageCount;
                    if (p1 < pc - 1) pv1.Renderer.Page = p1 + 1;
                    break;
            }
        }

        /// <summary>
        /// Makes Return act like Tab. The arguments to SelectNextControl mean: move forward, only
        /// to controls with TabStop set, include nested controls, and wrap from the last control
        /// back to the first.
        /// </summary>
        private void FormViewInCome_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// The flag is set before the handler is attached, so the first DisplayRectangleChanged
        /// event after the form loads is swallowed. The cast works because the PdfiumViewer
        /// renderer is a CustomScrollControl, and that type exposes this event.
        /// </summary>
        private void FormViewInCome_Load(object sender, EventArgs e)
        {
            pdfLoding = true;
            ((PdfiumViewer.CustomScrollControl)pv1.Renderer).DisplayRectangleChanged += Renderer_DisplayRectangleChanged;
        }
        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // The first event after Load only clears pdfLoding and leaves the page box alone.
            // Every later event rewrites the box.
            if (pdfLoding)
            {
                pdfLoding = false;
            }
            else
            {
                // Before any PDF has been loaded there is no page count, so the box is left as it
                // is.
                if (pv1.Document == null) return;
                // Renderer.Page is zero-based, so it is shown plus one. For example, index 2 in a
                // 5-page document shows "3/5".
                txsV1[1].SetValueAndReadOnly((pv1.Renderer.Page + 1) + "/" + pv1.Document.PageCount);
            }
        }
        /// <summary>
        /// Asks where to save pv1's current document and writes it there. The suggested folder is
        /// built from configuration and the report month, and the file name from the report month
        /// and today's date.
        /// </summary>
        private void SavePDF()
        {

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The folder chain is: pa1 from cfgapp[FormViewInCome_BNV112], then the folder named
            // by cfgapp[3], then the year text of datMains[0], then its month text. datMains must
            // already be loaded by SetInfo.
            string pa1 = GlobalState.cfgapp[FormViewInCome_BNV112];
            string pa2 = pa1 + "\\" + GlobalState.cfgapp[3];
            string pa3 = pa2 + "\\" + SqlFunc.TimeToRocY(datMains[0]);
            string pa4 = pa3 + "\\" + SqlFunc.TimeToM(datMains[0]);
            // Subfolders are created one level at a time, and only when the root pa1 exists. If it
            // doesn't, InitialDirectory stays unset and the dialog opens at its own default
            // folder.
            if (Directory.Exists(pa1))
            {
                if (!Directory.Exists(pa2)) Directory.CreateDirectory(pa2);
                if (!Directory.Exists(pa3)) Directory.CreateDirectory(pa3);
                if (!Directory.Exists(pa4)) Directory.CreateDirectory(pa4);
                saveFileDialog1.InitialDirectory = pa4;
            }

            // The suggested name joins "財務報表", the report's year-month text from datMains[0],
            // "月份[", today's date text from GetRocYMDForFile, and "].pdf".
            saveFileDialog1.FileName = "財務報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            saveFileDialog1.Title = "選擇存檔位置";
            saveFileDialog1.Filter = "PDF Files (*.pdf)|*.*";
            // If the dialog is cancelled, nothing is written. On OK, the loaded PdfDocument is
            // saved to the chosen path exactly as it is shown.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string imgpath = saveFileDialog1.FileName;
                pv1.Document.Save(imgpath);
            }
        }
        /// <summary>
        /// Prepares and builds the report for one record index. It returns MakePDF's result: 1 when
        /// the PDF was built and shown, -999 when MakePdfA1 refused the data.
        /// </summary>
        private int SetInfo(int idx)
        {
            // MakePdfA1 reads idxNow to fetch its pack row and its income rows, so it must be set
            // before MakePDF runs.
            idxNow = idx;
            // Relabels button bnsV1[5] as the cover button on each build. MakePDF relabels the
            // section buttons after it from index 6 up.
            bnsV1[5].SetLabel("財務報表封面", Color.FromArgb(255, 61, 68, 101), FormViewInCome_BNV112);
            // datMains[0] is the period start, which the title, the save path and the A1 headers
            // use. datMains[1] is the end date of the range printed on the A1 background.
            datMains = SqliteFunc.GetPdfInComeMain(idx, false);
            txsV1[0].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[0]) + " 財務報表");
            // The PDF is built only after the title box is set. A -999 result from MakePDF passes
            // straight back to the caller.
            int isOk = MakePDF();
            return isOk;
        }

        /// <summary>
        /// Looks up a section key in cfgBns and jumps to the mapped page. An unknown key, including
        /// one from a section that was never registered, returns without any change.
        /// </summary>
        private void ShowPage(int ptype)
        {
            if (!cfgBns.ContainsKey(ptype)) return;
            // cfgBns values are zero-based page indexes, the same scale Renderer.Page uses.
            pv1.Renderer.Page = cfgBns[ptype];
        }
        private void ShowPrint()
        {
            // The save dialog comes first. Whether it is confirmed or cancelled, the print dialog
            // still opens afterwards.
            SavePDF();
            PrintDialog printDialog = new PrintDialog();
            // Hides the "current page" choice, so only all pages or a page range can be picked.
            printDialog.AllowCurrentPage = false;
            // The print document is created from pv1.Document, so this needs a PDF loaded by
            // MakePDF.
            printDialog.Document = pv1.Document.CreatePrintDocument();

            // Printing happens only on OK. The dialog writes the chosen printer and page range
            // into the document's PrinterSettings, so Print uses them.
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDialog.Document.Print();
            }

        }
        /// <summary>
        /// Sets the renderer zoom factor back to 1.
        /// </summary>
        private void ShowCenter()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).Zoom = 1;
        }
        /// <summary>
        /// Zooms in by one of the renderer's own steps.
        /// </summary>
        private void ShowWidth()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).ZoomIn();
        }
        /// <summary>
        /// Zooms out by one of the renderer's own steps.
        /// </summary>
        private void ShowHeight()
        {
            ((PanningZoomingScrollControl)pv1.Renderer).ZoomOut();
        }

        /// <summary>
        /// Builds the merged PDF, loads it into pv1, and rebuilds the section buttons and the
        /// cfgBns page map. The form is kept off screen at x = 10000 while it works and is moved
        /// back to posMain and shown only on success.
        /// </summary>
        private int MakePDF()
        {
            Location = new Point(10000, 0);
            // The loading window is shown before the form is moved off screen. It is hidden on
            // both the success path and the -999 path.
            FormLoading.ShowWindow();

            // Blocks the calling thread for 100 ms after the loading window appears and before the
            // report is built.
            Thread.Sleep(100);
            // PdfVars is reset and given its type list before any layout runs, because the report
            // pages are laid out later, when GeneratePdf is called.
            PdfVars.Init();
            PdfVars.SetType(new int[] { 2, FormViewInCome_BNV110, FormViewInCome_BNV120, FormViewInCome_BNV130, FormViewInCome_BNV140, 50, 60, 70, 80, 90, 100 });
            int n = 0;
            int m = 0;
            // Clears the previous report's section map before the new one is built. On the -999
            // path it stays empty, so ShowPage then ignores every key.
            cfgBns.Clear();

            // The title document is passed to the merge first, so its page becomes page index 0,
            // which is where key 0 in cfgBns points.
            var QDTitle = MakePDfTitle();
            var QDA1 = MakePdfA1();
            // MakePdfA1 returns null when the data layer reports -999 as the first number. The
            // alert then asks for income items beyond twenty to be merged, the form is hidden, and
            // pv1 keeps whatever document it had.
            if (QDA1 == null)
            {
                FormAlert.Show("收入超過20項，請合併其餘收入項目", true);
                FormLoading.HideWindow();
                Location = new Point(10000, 0);
                Hide();
                return -999;
            }
            // The PDF is rendered into memory, not to a file. SavePDF writes a file later, from
            // pv1's loaded copy.
            MemoryStream stream = new MemoryStream();
            var finalDocument = new MergedDocument(
                DocumentMetadata.Default,
                QDTitle,
                QDA1
            );
            // Document.Create only stores the layout callbacks, so the layout code in MakePDfTitle
            // and MakePdfA1 actually runs here. Exceptions from those callbacks, such as an empty
            // sumLists, surface at this call.
            finalDocument
                .GeneratePdf(stream);

            // Replaces pv1's document with the new one. The page box in txsV1[1] updates through
            // the DisplayRectangleChanged handler.
            pv1.Document = PdfDocument.Load(stream);
            // Hides all FormViewInCome_BNV136 section buttons, starting at bnsV1[6], so buttons
            // left over from a previous report with more sections don't stay visible.
            for (int i = 0; i < FormViewInCome_BNV136; i++)
            {
                bnsV1[6 + i].Visible = false;
            }
            // Key 0 points to page 0, the title page, whatever PageInfos holds.
            cfgBns.Add(0, 0);
            // PageInfos is read only after GeneratePdf has run. n and m both rise by one for each
            // entry until the break, so section key k maps to page index k. For example, three
            // entries label bnsV1[6], bnsV1[7] and bnsV1[8], and cfgBns becomes {0:0, 1:1, 2:2,
            // 3:3}.
            foreach (string s in PdfVars.PageInfos)
            {
                n++;
                // Stops once FormViewInCome_BNV136 section buttons are labelled. Extra PageInfos
                // entries get no button and no cfgBns key, so ShowPage ignores them.
                if (m >= FormViewInCome_BNV136)
                {
                    break;
                }
                else
                {
                    // Button 6 + m shows the m-th section name. m is increased before it is used
                    // as the key, so the first section gets key 1.
                    bnsV1[6 + m].SetLabelText(s);
                    bnsV1[6 + m].Visible = true;
                    m++;
                    cfgBns.Add(m, n);
                }
            }
            FormLoading.HideWindow();
            // posMain is the position the form returns to after each successful build, undoing the
            // move to x = 10000 made at the start.
            Location = posMain;
            Show();
            BringToFront();
            // 1 tells SetInfo that a report was built and is on screen.
            return 1;
        }
    

    
        /// <summary>
        /// Lays out the single title page: a full-page background image and three centred text
        /// lines placed at fixed heights.
        /// </summary>
        private Document MakePDfTitle()
        {
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    // Every text on the page uses the font family registered under the name
                    // "chinesfont".
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // FitUnproportionally stretches the image to cover the whole page without
                    // keeping its aspect ratio.
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfIncome.png").FitUnproportionally();
                    page.Content()
                    .Column(x =>
                    {
                        // The empty Text items with fixed heights (145, 190 and 390 points) act
                        // only as vertical spacers that place the three text lines. Changing a
                        // height moves every line below it.
                        x.Item().Height(145f).Text("");
                        // The first line is cfgapp[3] followed by "管理委員會", in black at size 24.
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190f).Text("");
                        // The report month from datMains[0] is printed between "中華民國" and "份", in
                        // the teal colour, at size 26.
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[0]) + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390f).Text("");
                        // The last line shows cfgapp[2] in black at size 24.
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            // The document is returned without being rendered. MakePDF merges it and renders it.
            return document;
        }
        /// <summary>
        /// Gathers every data set of the A1 report for idxNow, derives the top table, the totals
        /// and the bank figures, then lays out a continuous-height A1 page plus a 收支總表 summary
        /// page. It returns null when the data layer returns fromPno as -999.
        /// </summary>
        private Document MakePdfA1()
        {

            // m is the pack row for idxNow. Its field FormViewInCome_BNV111 is the report month
            // that drives most of the later queries.
            string[] m = SqliteFunc.GetInComePackOne(idxNow);
            string d1 = m[FormViewInCome_BNV111];
            // When pdfmsame is false, the outlay list for the top table uses the month before the
            // report month. a1Part4 and the bank data still use the report month itself.
            if (!GlobalState.pdfmsame)
            {
                d1 = SqlFunc.TimeAddMonth(m[FormViewInCome_BNV111], -1);
            }
            bool isCombinePack = false;
            string combinePno = "";
            string enb = m[FormViewInCome_BNV126];
            // A pack flagged "1" in field FormViewInCome_BNV126 is a combined pack. Its number
            // from field FormViewInCome_BNV113 is passed to the income query; otherwise an empty
            // number is passed, and the background shows only the income total instead of the
            // sumLists lines.
            if (enb == "1")
            {
                isCombinePack = true;
                combinePno = m[FormViewInCome_BNV113];
            }

            int a1Part1Sum = 0;
            int sumC1Part1 = 0;
            Dictionary<int, string[]> c4Part = new Dictionary<int, string[]>();
            List<string[]> c9Part = new List<string[]>();
            List<string[]> c8Part = new List<string[]>();
            List<string[]> c711Part = new List<string[]>();
            int fromPno;
            List<string[]> sumLists = new List<string[]>();
            // One query fills the income rows (a1Part1) and all the side tables drawn in the page
            // columns: c1Part1, c1Part2, kindDetails, c4Part, c9Part, c8Part, c711Part, the
            // monthly counts and sums (c2SeatGGSums), fromPno and sumLists. The a1Part1Sum it
            // returns is later replaced by a sum computed from a1Part1.
            List<string[]> a1Part1 = SqliteFunc.GetInComePnoForPdfA1(idxNow, combinePno, out a1Part1Sum
                , out List<string[]> c1Part1, out sumC1Part1, out List<string[]> c1Part2, out List<string[]> kindPdfs
                , out List<string[]> kindDetails, out List<string[]> itemOthers, out c4Part, out c9Part
                , out c8Part, out c711Part, out List<int[]>
                c2SeatGGSums, out fromPno, out sumLists);
            // -999 in fromPno is the refusal signal. MakePDF turns the null into the alert and the
            // -999 result.
            if (fromPno == -999) return null;

            // Outlay rows for month d1. Column 2 is "0" for a data row and anything else for a
            // subtotal row.
            List<string[]> a1Part2 = SqliteFunc.GetOuylayListForViewInCome(d1);
            string[] a1Part3 = new string[FormViewInCome_BNV110];
            // Monthly outlay figures for the report month, as int arrays. Column 1 is drawn in the
            // bottom table, columns 1 and 2 feed a1Part4V, and a1Part4[0][4] is the text shown
            // when c3Sort[3] isn't "1".
            List<int[]> a1Part4 = SqliteFunc.GetInComeOutlaysForMonth(m[FormViewInCome_BNV111]);
            // m[FormViewInCome_BNV115] must be integer text, or Convert.ToInt32 throws.
            List<string[]> incomeBanks = SqliteFunc.GetInComePackBacnk(Convert.ToInt32(m[FormViewInCome_BNV115]), m[FormViewInCome_BNV111]);
            // c2Part1 supplies the rows of the bottom-left table. c2Sums holds totals and counts
            // used by a1Part3 and the background, including index FormViewInCome_BNV112.
            List<string[]> c2Part1 = SqliteFunc.GetInComePdfC2(m[FormViewInCome_BNV111], out List<string[]> c2Part1notes, out string[] c2Sums);
            int a1Part2Sum = 0;
            bool[] a1TopMore = new bool[2];
            int n = 0;
            // limitCount is the row count of the top table: FormViewInCome_BNV124 by default, or
            // FormViewInCome_BNV120 when pdforShowYearIO is "1" or "2".
            int limitCount = FormViewInCome_BNV124;
            if (GlobalState.pdforShowYearIO == "1"
                || GlobalState.pdforShowYearIO == "2") limitCount = FormViewInCome_BNV120;
            // Columns of a row of the top table: 1 and 2 hold income name and amount; 3, 4 and 5
            // hold number, name and amount of an outlay row among the first limitCount; 6, 7 and 8
            // hold the same for overflow outlay rows. The summary block also reads column 0.
            string[,] a1PartTop = new string[limitCount, 9];
            // Maps each income row to its flag from column 2, for A1SummaryReport.
            Dictionary<int, string> a1PartTopForBackColor = new Dictionary<int, string>();
            // Every cell starts as an empty string, so cells the loops don't fill are drawn blank
            // instead of holding null.
            for (int i = 0; i < limitCount; i++)
            {
                for (int j = 0; j < 9; j++) a1PartTop[i, j] = "";
            }


            // The sum is rebuilt from a1Part1 itself, so the value returned by the query is not
            // used.
            a1Part1Sum = 0;
            n = 0;
            foreach (string[] s in a1Part1)
            {
                // With pdfkomu on, names for which IsNeedKomu returns 1 get the "管理費收入-" prefix.
                // Other names, and all names with pdfkomu off, are used unchanged.
                if (GlobalState.pdfkomu)
                {
                    if (SqlFunc.IsNeedKomu(s[0]) == 1)
                    {
                        a1PartTop[n, 1] = "管理費收入-" + s[0];
                    }
                    else
                    {
                        a1PartTop[n, 1] = s[0];
                    }
                }
                else
                {
                    a1PartTop[n, 1] = s[0];
                }

                a1PartTop[n, 2] = SqlFunc.GetNumTag(s[1]);
                // Each row keeps its own flag. n is unique per row, so Add never meets a duplicate
                // key here.
                a1PartTopForBackColor.Add(n, s[2]);
                n++;
                // Rows flagged "1" are listed but left out of the total. For example, rows (A,
                // 100, "0") and (B, 50, "1") give a1Part1Sum = 100.
                if (s[2] != "1")  a1Part1Sum += SqlFunc.GetNumIntNoErr(s[1]);
            }

            n = 0;
            // pn numbers data rows only, starting at 1. Subtotal rows get no number and don't
            // advance pn.
            int pn = 1;
            int ptotal = 0;
            int ptotal1 = 0;
            bool isFirstData = false;
            bool isSumRow = false;
            foreach (string[] s2 in a1Part2)
            {
                // Rows past limitCount are skipped in this pass: n isn't increased and the amount
                // isn't added here. The second pass below places and sums them.
                if (n < limitCount)
                {
                    a1PartTop[n, 3] = pn + "";
                    if (s2[2] == "0")
                    {
                        a1PartTop[n, 4] = s2[0];
                        a1PartTop[n, 5] = SqlFunc.GetNumTag(s2[1]);
                        // Data rows before the first subtotal add to ptotal; data rows after any
                        // subtotal add to ptotal1.
                        if (!isFirstData)
                        {
                            ptotal += SqlFunc.GetNumIntNoErr(s2[1]);
                        }
                        else
                        {
                            ptotal1 += SqlFunc.GetNumIntNoErr(s2[1]);
                        }
                        pn++;
                    }
                    else
                    {
                        a1PartTop[n, 3] = "";
                        a1PartTop[n, 4] = s2[0];
                        // The first subtotal row shows ptotal; every later subtotal shows ptotal1,
                        // which is never reset. For example, rows D1 30, D2 20, S1, D3 10, S2 give
                        // S1 = 50 and S2 = 10, numbered D1 = 1, D2 = 2, D3 = 3.
                        if (!isSumRow)
                        {
                            a1PartTop[n, 5] = SqlFunc.GetNumTag(ptotal);
                            isSumRow = true;
                        }
                        else
                        {
                            a1PartTop[n, 5] = SqlFunc.GetNumTag(ptotal1);
                        }
                        isFirstData = true;
                    }
                }
                else
                {
                    continue;
                }
                n++;
                // a1Part2Sum adds column 1 of every row placed in the top table, subtotal rows
                // included.
                a1Part2Sum += SqlFunc.GetNumIntNoErr(s2[1]);
            }
            // Second pass over the same rows: it skips the first limitCount rows and puts the rest
            // into columns 6 to 8.
            int bn = 0;
            foreach (string[] s2 in a1Part2)
            {
                if (bn < limitCount)
                {
                    bn++;
                    continue;
                }
                else
                {
                    // After the first pass, n equals limitCount whenever rows overflow, so the
                    // first overflow row lands in row 0, the next in row 1, and so on. Numbering
                    // and both running totals continue from the first pass.
                    a1PartTop[n - limitCount, 6] = pn + "";
                    if (s2[2] == "0")
                    {
                        a1PartTop[n - limitCount, 7] = s2[0];
                        a1PartTop[n - limitCount, 8] = SqlFunc.GetNumTag(s2[1]);
                        if (!isFirstData)
                        {
                            ptotal += SqlFunc.GetNumIntNoErr(s2[1]);
                        }
                        else
                        {
                            ptotal1 += SqlFunc.GetNumIntNoErr(s2[1]);
                        }
                        pn++;
                    }
                    else
                    {
                        a1PartTop[n - limitCount, 6] = "";
                        a1PartTop[n - limitCount, 7] = s2[0];
                        if (!isSumRow)
                        {
                            a1PartTop[n - limitCount, 8] = SqlFunc.GetNumTag(ptotal);
                            isSumRow = true;
                        }
                        else
                        {
                            a1PartTop[n - limitCount, 8] = SqlFunc.GetNumTag(ptotal1);
                        }
                        isFirstData = true;
                    }

                    n++;
                    a1Part2Sum += SqlFunc.GetNumIntNoErr(s2[1]);
                }
            }
            // Records that outlay rows spilled over into the second set of columns.
            if (a1Part2.Count > limitCount) a1TopMore[0] = true;

            // Copies FormViewInCome_BNV110 consecutive fields of m, starting at index 16, so m
            // must have at least 16 + FormViewInCome_BNV110 fields.
            for (int i = 0; i < FormViewInCome_BNV110; i++)
            {
                a1Part3[i] = m[16 + i];
            }
            // c2Sums[0] must be integer text, or Convert.ToInt32 throws. Slot 0 ends up holding
            // the GetNumTag text of c2Sums[0].
            a1Part3[0] = Math.Abs(Convert.ToInt32(c2Sums[0])).ToString();
            a1Part3[0] = SqlFunc.GetNumTag(c2Sums[0]);
            // Slots 1 and 3 wrap the counts from c2Sums[2] and c2Sums[3] in parentheses with "戶".
            // Slots 0 and 2 hold the matching amounts.
            a1Part3[1] = "(" + c2Sums[2] + "戶)";
            a1Part3[2] = SqlFunc.GetNumTag(c2Sums[1]);
            a1Part3[3] = "(" + c2Sums[3] + "戶)";

            // Slots 4, 6 and 8 become formatted amounts; slots 5 and 7 become counts in
            // parentheses with "筆"; slot 9 is formatted and put in parentheses. The summary block
            // shows slots 4, 2, 3 and 8.
            a1Part3[4] = SqlFunc.GetNumTag(a1Part3[4]);
            a1Part3[5] = "(" + a1Part3[5] + "筆)";
            a1Part3[6] = SqlFunc.GetNumTag(a1Part3[6]);
            a1Part3[7] = "(" + a1Part3[7] + "筆)";
            a1Part3[8] = SqlFunc.GetNumTag(a1Part3[8]);
            a1Part3[9] = "(" + SqlFunc.GetNumTag(a1Part3[9]) + ")";

            a1TopMore[1] = false;
            // Set when there are five or more bank rows.
            if (incomeBanks.Count >= 5) a1TopMore[1] = true;

            // One column per bank. Row 0 holds the bank name and rows 1 to 3 hold its three
            // formatted amounts, all starting as empty strings.
            string[,] a1banksV = new string[4, FormViewInCome_BNV110];
            for (int i = 0; i < FormViewInCome_BNV110; i++)
            {
                for (int j = 0; j < 4; j++) a1banksV[j, i] = "";
            }
            int a1banksVSum = 0;
            int a1Part2SumBanlance = 0;
            int a1Part2SumBalanceDebit = 0;
            n = 0;
            foreach (string[] s2 in incomeBanks)
            {
                a1banksV[0, n] = s2[0];
                a1banksV[1, n] = SqlFunc.GetNumTag(s2[1]);
                a1banksV[2, n] = SqlFunc.GetNumTag(s2[2]);
                a1banksV[3, n] = SqlFunc.GetNumTag(s2[3]);
                // a1banksVSum totals the third amount of every bank; a1Part2SumBalanceDebit totals
                // the first.
                a1banksVSum += SqlFunc.GetNumIntNoErr(s2[3]);
                a1Part2SumBalanceDebit += SqlFunc.GetNumIntNoErr(s2[1]);
                n++;
            }
            // Balance = first bank amounts + income - outlays - third bank amounts. For example,
            // 1000 + 500 - 300 - 200 = 1000.
            a1Part2SumBanlance = a1Part2SumBalanceDebit + a1Part1Sum - a1Part2Sum - a1banksVSum;

            // Four parallel text arrays of length FormViewInCome_BNV112, all starting as empty
            // strings.
            string[] a1Part4V1 = new string[FormViewInCome_BNV112];
            string[] a1Part4V2 = new string[FormViewInCome_BNV112];
            string[] a1Part4V3 = new string[FormViewInCome_BNV112];
            string[] a1Part4V4 = new string[FormViewInCome_BNV112];
            for (int i = 0; i < FormViewInCome_BNV112; i++)
            {
                a1Part4V1[i] = "";
                a1Part4V2[i] = "";
                a1Part4V3[i] = "";
                a1Part4V4[i] = "";
            }
            // Rows are filled from index FormViewInCome_BNV111 downwards: the first row goes there
            // and each next row one index lower.
            n = FormViewInCome_BNV111;
            foreach (int[] wn in a1Part4)
            {
                a1Part4V1[n] = wn[0] + "";
                a1Part4V2[n] = wn[1] + "";
                a1Part4V3[n] = wn[2] + "";
                // V4 holds column 1 minus column 2 as text. For example, 800 and 300 give "500".
                a1Part4V4[n] = (wn[1] - wn[2]) + "";
                n--;
            }
            

            bool[] pdfCfgSystemVarAndHde = SqliteFunc.GetPdfCfgShowSystemVarAndHde();
            List<string[]> cheques = SqliteFunc.GetInComesFakeForC2();
            float borderArp = 1;
            string borderColor = "#000000";
            // Document.Create only stores this callback. It runs when MakePDF calls GeneratePdf,
            // and it reads the locals captured here at that time.
            var document = Document.Create(container =>
            {
                container.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // ContinuousSize gives the page a width of 775 mm and a height that grows with
                    // the content. With margin 0, the background and the content both start at the
                    // page edge.
                    page.ContinuousSize(775f, Unit.Millimetre);
                    page.Margin(0);
                    // The background column is drawn behind the content: a logo band, then a
                    // layered band that holds the red sum lines and the fixed-height text column.
                    page.Background().Column(column =>
                    {
                        column.Item().Height(FormViewInCome_BNV134.ToPdfMM()).Image(GlobalState.HtmlPathRoot + "img\\pdflogo1.jpg")
                        .FitArea();
                        // The layered band has height FormViewInCome_BNV133 after ToPdfMM. Its
                        // layers overlap, so each layer positions its own items from the top of
                        // the band.
                        column.Item().AlignCenter().AlignMiddle().Height(FormViewInCome_BNV133.ToPdfMM()).Layers(layers =>
                        {
                           
                            if (isCombinePack)
                            {
                                layers.Layer().Column(columnD =>
                                {
                                    // The gap between sum lines shrinks as lines are added: t = 7
                                    // - count × 0.7611424131 before ToPdfMM. For example, 3 lines
                                    // give 7 - 2.2834 ≈ 4.7166.
                                    float t = 7-(sumLists.Count*0.7611424131f);
                                    t = t.ToPdfMM();
                                    int nt = sumLists.Count;
                                    if (nt < 5) nt = 5;
                                    columnD.Spacing(t);
                                    foreach(string[] s in sumLists)
                                    {
                                        // Column 2 is parsed as a double and multiplied by 1000 to
                                        // give extra height; text that doesn't parse counts as 0.
                                        // For example, "0.002" gives tint 2, so that line is
                                        // 4.97385621 + 2 tall before conversion.
                                        int tint = Convert.ToInt32((double.TryParse(s[2], out double f2) ? f2 : 0) * 1000);

                                        string shows = s[1];
                                        // Unless showa1pd is set, line codes 8, 9, 10, 14 and 15
                                        // in column 0 get a label in front of the value in column
                                        // 1. Other codes show the bare value.
                                        if (!GlobalState.showa1pd)
                                        {
                                            if (s[0] == "8")
                                            {
                                                shows = "5%管理費:$"+shows;
                                            }
                                            else if (s[0] == "9")
                                            {
                                                shows = "積欠管理費:$" + shows;
                                            }
                                            else if (s[0] == "10")
                                            {
                                                shows = "各項合計:$" + shows;
                                            }
                                            else if (s[0] == "14")
                                            {
                                                shows = "溢收金額:" + shows;
                                            }
                                            else if (s[0] == "15")
                                            {
                                                shows = "費用減免:$" + shows;
                                            }
                                        }
                                        // Each sum line has a fixed width and a height of
                                        // 4.97385621 plus tint, and is drawn as red text at size
                                        // 11.
                                        columnD.Item().Height((4.97385621f+tint).ToPdfMM()).Width(91.7967987f.ToPdfMM()).ExtendVertical()
                                        .AlignLeft().AlignCenter().PaddingLeft(7)
                                        .Text(shows).FontSize(11).FontColor("#FF0000");
                                    }
                                    
                                });
                            }
                            else
                            {
                                layers.Layer().Column(columnD =>
                                {
                                    // This branch reads sumLists[0], so the query must return at
                                    // least one entry even for a pack that isn't combined.
                                    // Otherwise GeneratePdf throws.
                                    int tint = Convert.ToInt32((double.TryParse(sumLists[0][2], out double f2) ? f2 : 0) * 1000);
                                    Console.Write(tint.ToString());
                                    // Without a combined pack, only the income total a1Part1Sum is
                                    // printed, in red. The item below is empty and only reserves 6
                                    // + tint of height.
                                    columnD.Item().Height((7f).ToPdfMM()).AlignLeft().AlignCenter().PaddingLeft(8)
                                    .Text(SqlFunc.GetNumTag(a1Part1Sum, false)).FontSize(11).FontColor("#FF0000");
                                    columnD.Item().Height((6f+tint).ToPdfMM()).AlignLeft().AlignCenter().PaddingLeft(0)
                                    .Text("").FontSize(11).FontColor("#FF0000");
                                });
                            }
                            // A column of fixed-height items whose heights place each text on the
                            // background band; changing one height moves every item below it.
                            // FormViewInCome_BNV129 items are plain spacers.
                            layers.Layer().Column(columnD =>
                            {
                                columnD.Item().Height(FormViewInCome_BNV129.ToPdfMM());
                                // The pack number returned by the query, printed after "NO".
                                columnD.Item().Height(5.77470398f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text("NO" + fromPno).FontSize(7.31355906f);
                                columnD.Item().Height(FormViewInCome_BNV129.ToPdfMM());
                                columnD.Item().Height(16).AlignCenter().AlignMiddle()
                                .Text(GlobalState.cfgapp[FormViewInCome_BNV112] + "12345").FontSize(14);
                                columnD.Item().Height(91.7967987f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text("");
                                columnD.Item().Height(2f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text("");
                                // The report period, from datMains[0] to datMains[1], in dotted
                                // form.
                                columnD.Item().Height(7.56756735f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text(SqlFunc.TimeToRocYDot(datMains[0])+" - " + SqlFunc.TimeToRocYDot(datMains[1])).FontSize(7.31f);
                                // The start month of the period in dotted form, followed by ".1".
                                columnD.Item().Height(4.87209988f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text(SqlFunc.TimeToRocCYMDot(datMains[0]) + ".1").FontSize(5.31f);
                                columnD.Item().Height(8.6f.ToPdfMM());
                                // Today's date, printed when the PDF is generated.
                                columnD.Item().Height(7.77170467f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text(SqlFunc.GetRocYMD()).FontSize(7.31f);
                                // The month label of the period start in large text, followed by
                                // c2Sums[FormViewInCome_BNV112] at size 16.
                                columnD.Item().Height(23.1810608f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text(SqlFunc.TimeToNoYearForMonthShow(datMains[0])).FontSize(18);
                                columnD.Item().Height(18.1810608f.ToPdfMM()).AlignCenter().AlignMiddle()
                                .Text(c2Sums[FormViewInCome_BNV112]).FontSize(16);
                                columnD.Item().Height(5f.ToPdfMM());
                            });
                        });
                    });

                    page.Content()
                    .Column(x =>
                    {
                        // The first layer only holds a spacer of height FormViewInCome_BNV138. The
                        // primary layer carries the data column, FormViewInCome_BNV137 wide and
                        // centred.
                        x.Item().Layers(layers =>
                        {
                            layers.Layer().Column(column =>
                            {
                                column.Item().Height(FormViewInCome_BNV138);
                            });
                            layers.PrimaryLayer().Width(FormViewInCome_BNV137)
                            .AlignCenter().Column(columnData =>
                            {
                                columnData.Item().Height(FormViewInCome_BNV123);
                                columnData.Item().Height(FormViewInCome_BNV15).Row(rowData =>
                                {
                                    // Header label with the month text of datMains[0] and
                                    // "月份->分攤表".
                                    rowData.ConstantItem(FormViewInCome_BNV709).AlignMiddle().Height(FormViewInCome_BNV15).PaddingLeft(5)
                                    .Text(datMains[0] + "月份->分攤表");
                                    var months = new SortedDictionary<int, string>();
                                    // With pdforShowC2 on, c2SeatGGSums must hold at least 12
                                    // rows, each with a count at index 0 and an amount at index 1.
                                    // The SortedDictionary keeps keys 1 to 13 in month order.
                                    if (GlobalState.pdforShowC2)
                                    {
                                        months.Add(1, "1月:" + c2SeatGGSums[0][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[0][1]));
                                        months.Add(2, "2月:" + c2SeatGGSums[1][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[1][1]));
                                        months.Add(3, "3月:" + c2SeatGGSums[2][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[2][1]));
                                        months.Add(4, "4月:" + c2SeatGGSums[3][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[3][1]));
                                        months.Add(5, "5月:" + c2SeatGGSums[4][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[4][1]));
                                        months.Add(6, "6月:" + c2SeatGGSums[5][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[5][1]));
                                        months.Add(7, "7月:" + c2SeatGGSums[6][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[6][1]));
                                        months.Add(8, "8月:" + c2SeatGGSums[7][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[7][1]));
                                        months.Add(9, "9月:" + c2SeatGGSums[8][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[8][1]));
                                        months.Add(10, "10月:" + c2SeatGGSums[9][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[9][1]));
                                        months.Add(11, "11月:" + c2SeatGGSums[10][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[10][1]));
                                        months.Add(12, "12月:" + c2SeatGGSums[11][0] + "筆 | " + SqlFunc.GetNumTag(c2SeatGGSums[11][1]));
                                        // Key 13 totals all twelve months. For example, January
                                        // with 2 entries for 300 and February with 1 entry for
                                        // 100, all other months empty, give "3筆" and the formatted
                                        // 400.
                                        int countSum = 0;
                                        int moneySum = 0;
                                        for(int i = 0; i < 12; i++)
                                        {
                                            countSum += c2SeatGGSums[i][0];
                                            moneySum += c2SeatGGSums[i][1];
                                        }
                                        
                                        months.Add(13, "小計(前年度帳目):" + countSum.ToString() + "筆 | " + SqlFunc.GetNumTag(moneySum));
                                    }
                                      // With pdforShowC2 off, months stays empty. The month text
                                      // is passed only when pdfoutlayshowym is on, otherwise an
                                      // empty string.
                                      AddHeadTable3Ox9(ref rowData, 90, GlobalState.pdfoutlayshowym ? SqlFunc.TimeToNoYearForOutlayMonth(datMains[0]) : "", months);
                                    
                                });
                                columnData.Item().Height(2.533f);
                                columnData.Item().Height(28f).Row(RowData =>
                                {
                                    RowData.ConstantItem(FormViewInCome_BNV709).AlignMiddle().Height(28f).PaddingLeft(5)
                                    .Text("項目");
                                    AddHeadTable3Ox9(ref RowData, 91);
                                });
                                columnData.Item().Height(2f);
                                // Main band: fixed-width tables side by side, each started at the
                                // top.
                                columnData.Item().Extend().Row(row =>
                                {
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                    .Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                        });
                                        // At most 55 c1Part1 rows are drawn; index 55 and above is
                                        // dropped.
                                        for (int i = 0; i < c1Part1.Count; i++)
                                        {
                                            if (i >= 55) break;
                                            // The style argument is 653 - 10 × i, so row 0 passes
                                            // 653, row 1 643 and row 2 633.
                                            table.Cell().Background().Element(CellStyleTableNn,653 - (10 * i)).Layers(layers =>
                                            {
                                                layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text(c1Part1[i][0]).FontSize(10.8f);
                                                layers.Layer().AlignCenter().AlignMiddle().Text(c1Part1[i][1]).FontSize(12);
                                                layers.Layer().AlignCenter().AlignMiddle().Text(c1Part1[i][2]).FontSize(12).FontColor(Colors.Grey.Medium);
                                            });
                                        }
                                    });
                                    // pn1 is shared. The second table lowers it as it draws, and
                                    // the third table's c9Part/c4Part branch goes on from the
                                    // value the second table left.
                                    int pn1 = 57;
                                    bool isEnbla = false;
                                    List<Tuple<string, string>> hb = new List<Tuple<string, string>>();
                                    // First pass over c1Part2, made before drawing. It collects
                                    // rows flagged "1" into hb so they can be placed separately.
                                    // isEnbla is set when the loop reaches index
                                    // FormViewInCome_BNV123 while pdfoutlayShowOne is false, which
                                    // means more rows exist than will be drawn.
                                    for (int i = 0; i < c1Part2.Count; i++)
                                    {
                                        if (i >= FormViewInCome_BNV127) break;
                                        if (GlobalState.pdfoutlayShowOne && i >= FormViewInCome_BNV124) break;
                                        if (!GlobalState.pdfoutlayShowOne && i >= FormViewInCome_BNV123)
                                        {
                                            isEnbla = true;
                                            break;
                                        }

                                        if (c1Part2[i][2] == "1")
                                        {
                                            hb.Add(Tuple.Create<string, string>(c1Part2[i][0], c1Part2[i][1]));
                                        }
                                    }

                                    // Outlay-side table with two columns (name and amount). Rows
                                    // flagged "1" are held back in hb and drawn only by the steps
                                    // below.
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                    .Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                            columns.ConstantColumn(FormViewInCome_BNV718);
                                        });
                                        // MinusRow counts down the rows after an inserted pair of
                                        // cells. An hb entry can be placed only once MinusRow is
                                        // back at 0.
                                        int MinusRow = 0;

                                        // When more rows exist than fit, two "...更多" cells are
                                        // drawn first, taking one table row.
                                        if (isEnbla)
                                        {
                                            table.Cell().Background().Element(CellStyle2Table2, pn1).Layers(layers =>
                                            {
                                                layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text("...更多").FontSize(10.8f);
                                                layers.Layer().AlignCenter().AlignMiddle().Text("...更多").FontSize(12);
                                                layers.Layer().AlignRight().AlignMiddle().Text("...更多")
                                                .FontSize(12).FontColor(Colors.Grey.Medium);
                                            });
                                            table.Cell().Background().Element(CellStyle2Table2, pn1).Layers(layers =>
                                            {
                                                layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text("...更多").FontSize(10.8f);
                                                layers.Layer().AlignCenter().AlignMiddle().Text("...更多").FontSize(12);
                                                layers.Layer().AlignRight().AlignMiddle().Text("...更多")
                                                .FontSize(12).FontColor(Colors.Grey.Medium);
                                            });
                                            pn1 -= 2;
                                            MinusRow = 3;
                                        }
                                        // With incomePayAheadView on, hb entries named "預收管理費" are
                                        // drawn first and removed from hb, so the main loop won't
                                        // place them again.
                                        if (GlobalState.incomePayAheadView)
                                        {
                                            // Walking hb backwards lets RemoveAt(i) drop the
                                            // current entry without shifting the entries not yet
                                            // visited.
                                            for (int i = hb.Count - 1; i >= 0; i--)
                                            {
                                                if(hb[i].Item1 == "預收管理費")
                                                {
                                                    table.Cell().Background().Element(CellStyle2Table2, pn1).Layers(layers =>
                                                    {
                                                        layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text(hb[i].Item1).FontSize(10.8f);
                                                        layers.Layer().AlignCenter().AlignMiddle().Text(hb[i].Item1);
                                                        layers.Layer().AlignRight().AlignMiddle();
                                                    });
                                                    table.Cell().Background().Element(CellStyle2Table2, pn1).Layers(layers =>
                                                    {
                                                        layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text(hb[i].Item2).FontSize(10.8f);
                                                        layers.Layer().AlignCenter().AlignMiddle().Text(hb[i].Item2);
                                                        layers.Layer().AlignRight().AlignMiddle();
                                                    });
                                                    pn1 -= 2;
                                                    MinusRow = 3;
                                                    hb.RemoveAt(i);
                                                }
                                            }
                                        }
                                        // hbIdx is the row index at which a held-back entry may be
                                        // inserted. It starts at 24 when pdfoutlayShowOne is on
                                        // and at 23 otherwise, and it drops by 2 for each row
                                        // drawn while i rises by 1.
                                        int hbIdx = GlobalState.pdfoutlayShowOne ? 24 : 23;
                                        for (int i = 0; i < c1Part2.Count; i++)
                                        {
                                            // Flagged rows are skipped here; they were already
                                            // collected in hb. Skipping them raises i without
                                            // lowering hbIdx or pn1.
                                            if (c1Part2[i][2] == "1") continue;
                                            if (i >= FormViewInCome_BNV127) break;
                                            if (GlobalState.pdfoutlayShowOne && i >= FormViewInCome_BNV124) break;
                                            if (!GlobalState.pdfoutlayShowOne && i >= FormViewInCome_BNV123) break;

                                            // An hb entry is drawn just before row i only when its
                                            // amount is at most row i's amount, MinusRow is 0, and
                                            // hbIdx equals i.
                                            for(int j = 0; j < hb.Count; j++)
                                            {
                                                // Both amounts must be integer text, or
                                                // Convert.ToInt32 throws while the PDF is being
                                                // generated.
                                                if(Convert.ToInt32(hb[j].Item2) <= Convert.ToInt32(c1Part2[i][1]))
                                                {
                                                    if (MinusRow == 0 && hbIdx == i)
                                                    {
                                                        table.Cell().Background().Element(CellStyle2Table, pn1).Layers(layers =>
                                                        {
                                                            layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).
                                                            Text(hb[j].Item1 + "").FontSize(10.8f);
                                                            layers.Layer().AlignCenter().AlignMiddle().Text(hb[j].Item1 + "");
                                                            layers.Layer().AlignRight().AlignMiddle().Text(hb[j].Item1 + "")
                                                            .FontSize(12).FontColor(Colors.Grey.Medium);
                                                        });
                                                        table.Cell().Background().Element(CellStyle2Table, pn1).Layers(layers =>
                                                        {
                                                            layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).
                                                            Text(hb[j].Item2).FontSize(10.8f);
                                                            layers.Layer().AlignCenter().AlignMiddle().Text(hb[j].Item2);
                                                            layers.Layer().AlignRight().AlignMiddle().Text(hb[j].Item2)
                                                            .FontSize(12).FontColor(Colors.Grey.Medium);
                                                        });
                                                        pn1 -= 2;
                                                        hbIdx -= 2;
                                                        MinusRow = 3;
                                                        hb.RemoveAt(j);
                                                    }
                                                }
                                            }


                                            // Each c1Part2 row adds two cells, name and amount,
                                            // each drawn in three layers at the current pn1.
                                            table.Cell().Background().Element(CellStyle2Table, pn1).Layers(layers =>
                                            {
                                                layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text(c1Part2[i][0]).FontSize(10.8f);
                                                layers.Layer().AlignCenter().AlignMiddle().Text(c1Part2[i][0] + "");
                                                layers.Layer().AlignRight().AlignMiddle().Text(c1Part2[i][0] + "")
                                                .FontSize(12).FontColor(Colors.Grey.Medium);
                                            });
                                            table.Cell().Background().Element(CellStyle2Table, pn1).Layers(layers =>
                                            {
                                                layers.PrimaryLayer().AlignLeft().AlignMiddle().PaddingLeft(5).Text(c1Part2[i][1]).FontSize(10.8f);
                                                layers.Layer().AlignCenter().AlignMiddle().Text(c1Part2[i][1]);
                                                layers.Layer().AlignRight().AlignMiddle().Text(c1Part2[i][1]).FontSize(12).FontColor(Colors.Grey.Medium);
                                            });
                                            pn1 -= 2;
                                            hbIdx -= 2;
                                            // After an insertion, MinusRow counts down one per row
                                            // drawn from 3, so two more rows must pass before
                                            // another hb entry can be inserted.
                                            if (MinusRow > 0) MinusRow--;
                                        }
                                    });
                                    // pn4 is the first c4Part key; later keys count down from 57.
                                    // pLimit caps the c4Part rows and pLimit1 caps the c711Part
                                    // rows, both depending on pdfoutlayShowOne.
                                    int pn4 = 57;
                                    int pLimit = (GlobalState.pdfoutlayShowOne) ? 24 : 23;
                                    int pLimit1 = (GlobalState.pdfoutlayShowOne) ? 50 : 46;

                                    if (kindDetails.Count > c4Part.Count) isEnbla = true;

                                    // With pdfshowhdcname on, the third table lists kindDetails
                                    // instead of the c9Part and c4Part rows.
                                    if (GlobalState.pdfshowhdcname)
                                    {
                                        row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                        .Table(table =>
                                        {
                                            table.ColumnsDefinition(columns =>
                                            {
                                                columns.ConstantColumn(FormViewInCome_BNV709f);
                                                columns.ConstantColumn(FormViewInCome_BNV718);
                                            });
                                            int a2sum = 0;
                                            for (int i = 0; i < kindDetails.Count; i++)
                                            {
                                                // Row i looks up key pn4 - i, so row 0 checks key 57
                                                // and row 3 checks key 54. A "--" detail or a
                                                // missing key leaves the amount cell empty, and
                                                // a2sum stays 0 in every row.
                                                if (kindDetails[i][1].Trim() == "--" || !c4Part.ContainsKey(pn4 - i))
                                                {
                                                    CellPnd4_1(ref table, pn4 - i, kindDetails[i][0], a2sum);
                                                    CellPnd4_2(ref table, pn4 - i, "");
                                                }
                                                else
                                                {
                                                    CellPnd4_1(ref table, pn4 - i, kindDetails[i][0], a2sum);
                                                    CellPnd4_2(ref table, pn4 - i, kindDetails[i][1]);
                                                }
                                            }

                                        });
                                    }
                                    else
                                    {
                                        row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                        .Table(table =>
                                        {
                                            table.ColumnsDefinition(columns =>
                                            {
                                                columns.ConstantColumn(FormViewInCome_BNV709f);
                                                columns.ConstantColumn(FormViewInCome_BNV718);
                                            });
                                            int n111 = 0;
                                            int n12 = 0;
                                            // Every c9Part row is drawn at the same pn1, which
                                            // drops only once after the loop. n12 builds the
                                            // running total of c9Part amounts that the c4Part
                                            // cells receive.
                                            for (int i = 0; i < c9Part.Count; i++)
                                            {
                                                n111 = SqlFunc.GetNumIntNoErr(c9Part[i][0]);
                                                n12 += n111;
                                                CellPnd4_1(ref table, pn1, c9Part[i][1], n111);
                                                CellPnd4_2(ref table, pn1, c9Part[i][0]);
                                            }
                                            pn1 -= 2;
                                            // Up to pLimit c4Part rows are read by key pn4 - i,
                                            // that is 57, 56 and so on. A missing key throws
                                            // KeyNotFoundException during generation.
                                            for (int i = 0; i < c4Part.Count; i++)
                                            {
                                                if (i >= pLimit) break;
                                                // A row labelled "支出金額" with value "0" is drawn
                                                // through the overloads that take the extra true
                                                // argument.
                                                if (c4Part[pn4 - i][1].Trim() == "支出金額" && c4Part[pn4 - i][2].Trim() == "0")
                                                {
                                                    CellPnd4_1(ref table, pn1, c4Part[pn4 - i][0], n12, true);
                                                    CellPnd4_2(ref table, pn1, c4Part[pn4 - i][2], true);
                                                }
                                                else
                                                {
                                                    CellPnd4_1(ref table, pn1, c4Part[pn4 - i][0], n12);
                                                    if (SqlFunc.GetNumIntNoErr(c4Part[pn4 - i][2]) >= 0)
                                                    {
                                                        CellPnd4_2(ref table, pn1, c4Part[pn4 - i][2]);
                                                    }
                                                    else
                                                    {
                                                        CellPnd4_2(ref table, pn1, c4Part[pn4 - i][2]);
                                                    }
                                                }
                                                pn1 -= 2;
                                            }
                                        });
                                    }
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                    .Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                            columns.ConstantColumn(FormViewInCome_BNV718);
                                        });
                                        int pn2 = 57;
                                        // At most 46 c8Part rows, with pn2 dropping by 2 from 57
                                        // for each row.
                                        for (int i = 0; i < c8Part.Count; i++)
                                        {
                                            if (i >= 46) break;
                                            CellPnd4_1(ref table, pn2, c8Part[i][0], " ");
                                            CellPnd4_2(ref table, pn2, c8Part[i][1], false);
                                            pn2 -= 2;
                                        }

                                    });
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                    .Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                            columns.ConstantColumn(FormViewInCome_BNV718);
                                        });
                                        int pn2 = 57;
                                        // Columns 0 and 1 of c711Part go in this table and columns
                                        // 2 and 3 in the next. Both stop at pLimit1 rows, so their
                                        // rows stay level.
                                        for (int i = 0; i < c711Part.Count; i++)
                                        {
                                            if (i >= pLimit1) break;
                                            CellPnd4_1(ref table, pn2, c711Part[i][0], " ");
                                            CellPnd4_2(ref table, pn2, c711Part[i][1], false);
                                            pn2 -= 2;
                                        }
                                    });
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().Height(58.5f).PaddingLeft(5)
                                    .Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                            columns.ConstantColumn(FormViewInCome_BNV718);
                                        });
                                        int pn22 = 57;
                                        for (int i = 0; i < c711Part.Count; i++)
                                        {
                                            if (i >= pLimit1) break;
                                            CellPnd4_1(ref table, pn22, c711Part[i][2], " ");
                                            CellPnd4_2(ref table, pn22, c711Part[i][3], false);
                                            pn22 -= 2;
                                        }
                                    });
                                });
                                columnData.Item().Height(FormViewInCome_BNV123);
                                columnData.Item().Height(1f).Background(Colors.Grey.Medium).AlignCenter().SkipWhenNothingToShow();
                                // c3Sort switches layout parts: index 2 chooses between spacers
                                // and the summary block, index 3 hides the a1Part4 text, and index
                                // 1 hides the FormViewInCome_BNV120 spacer. The "!= 1" branch
                                // needs a1Part4 to hold a first row with at least five values.
                                if (c3Sort[2] != "1") columnData.Item().Height(FormViewInCome_BNV123);
                                if (c3Sort[3] != "1") columnData.Item().Height(40).AlignCenter().AlignMiddle().Text(a1Part4[0][4]);
                                columnData.Item().PaddingVertical(FormViewInCome_BNV7 / 3).LineVertical(0.3f)
                                .LineColor(Colors.Grey.Darken3);

                                if (c3Sort[2] != "1") columnData.Item().Height(FormViewInCome_BNV123);
                                columnData.Item().LineHorizontal(1f).LineColor(Colors.Grey.Darken3);

                                if (c3Sort[1] != "1") columnData.Item().Height(FormViewInCome_BNV120);
                                // The summary block pairs each label with one value in the next
                                // column: 上期結存 slot 4, 本期收入 the income total, 實際收入 slots 2 and 3,
                                // 本期支出 the outlay total, 累積結餘 slot 8, and 本期損益 income minus
                                // outlays.
                                if (c3Sort[2] == "1")
                                {
                                    columnData.Item().Height(79.3f).Row(row =>
                                    {
                                        row.Spacing(FormViewInCome_BNV2);
                                        row.ConstantItem(FormViewInCome_BNV710).Height(71.333f).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 12.666666f, 22, "上期結存");
                                            AddText(ref column11, 16.666666f, 22, "本期收入");
                                            AddText(ref column11, 16.666666f, 22, "實際收入");
                                            AddText(ref column11, 16.666666f, 22, "本期支出");
                                            AddText(ref column11, 16.666666f, 22, "累積結餘");
                                            AddText(ref column11, 16.666666f, 22, "本期損益");
                                        });

                                        row.ConstantItem(FormViewInCome_BNV710).Height(71).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 25.414f, 22, a1Part3[4] + "元");
                                            AddText(ref column11, 19.414f, 22, SqlFunc.GetNumTag(a1Part1Sum, false) + "元");
                                            AddText(ref column11, 18f, 22, a1Part3[2] + "元\n" + a1Part3[3]);
                                            AddText(ref column11, 18f, 22, SqlFunc.GetNumTag(a1Part2Sum, false) + "元");
                                            AddText(ref column11, 16f, 22, a1Part3[8] + "元");
                                            // 本期損益 is a1Part1Sum - a1Part2Sum. For example, 500
                                            // and 300 give 200.
                                            AddText(ref column11, 16f, 22, SqlFunc.GetNumTag(a1Part1Sum - a1Part2Sum, false) + "元");
                                            
                                        });
                                        row.RelativeItem().ExtendVertical().Element(CellStyle5Table);
                                        row.RelativeItem().ExtendVertical().Element(CellStyle6Table);
                                        

                                        // Reads rows 10 down to 7 of a1PartTop, so limitCount must
                                        // be above 10. Column 6 holds the overflow row's number
                                        // and column 7 its name.
                                        row.ConstantItem(FormViewInCome_BNV710).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 12.666666f, 22, FormViewInCome_BNV6);
                                            for (int i = 10; i >= 7; i--)
                                            {
                                                AddText(ref column11, 16.666666f, 21, SqlFunc.GetNumTag(a1PartTop[i, 6]) + "、" + a1PartTop[i, 7]);
                                            }
                                            AddText(ref column11, 16.666666f, 22, " T6項目");
                                            AddText(ref column11, 16.666666f, 22, " T7項目");
                                        });
                                        // Shows the overflow amounts from column 8 for the same
                                        // rows, 10 down to 7.
                                        row.ConstantItem(FormViewInCome_BNV710).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 12.666666f, 22, FormViewInCome_BNV6);
                                            for (int i = 10; i >= 7; i--)
                                            {
                                                AddText(ref column11, 16.666666f, 21, a1PartTop[i, 8]);
                                            }
                                            AddText(ref column11, 16.666666f, 22, " T8項目");
                                            AddText(ref column11, 16.666666f, 22, " T9項目");
                                        });
                                        // Shows column 0 for the same rows, 10 down to 7.
                                        row.ConstantItem(FormViewInCome_BNV712).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 12.666666f, 22, FormViewInCome_BNV6);
                                            for (int i = 10; i >= 7; i--)
                                            {
                                                AddText(ref column11, 16.666666f, 21, a1PartTop[i, 0]);
                                            }
                                            AddText(ref column11, 16.666666f, 22, FormViewInCome_BNV6);
                                            AddText(ref column11, 16.666666f, 22, FormViewInCome_BNV6);
                                        });

                                        row.ConstantItem(FormViewInCome_BNV712).ExtendVertical().Column(column11 =>
                                        {
                                            AddText(ref column11, 12.666666f, 22, FormViewInCome_BNV6);
                                            for (int i = 10; i >= 7; i--)
                                            {
                                                AddText(ref column11, 16.666666f, 22, "T10項目");
                                            }
                                            AddText(ref column11, 16.666666f, 22, " T8補充收項");
                                            AddText(ref column11, 16.666666f, 22, " T9補充收項");
                                        });
                                    });
                                }
                                columnData.Item().Height(9f);
                                columnData.Item().Height(7, Unit.Millimetre).Row(RowData =>
                                {
                                    RowData.ConstantItem(FormViewInCome_BNV709).AlignMiddle().Height(7, Unit.Millimetre).PaddingLeft(5)
                                    .Text("項目");
                                    AddHeadTable3Ox9(ref RowData, 91, "表碼");
                                });
                                columnData.Item().Height(2f);
                                columnData.Item().Height(5.786f).Row(RowData =>
                                {
                                    RowData.ConstantItem(FormViewInCome_BNV709).AlignMiddle().Height(5.786f).PaddingLeft(5)
                                    .AlignCenter().Text("銀行-紀錄表");
                                    // Bank record header: three header cells for entry date,
                                    // year-month total and bank name, at widths 162, 110 and 281.
                                    AddHeadTable9ThreeCell1(ref RowData, 162, "入帳日");
                                    AddHeadTable9ThreeCell11(ref RowData, 110, "合計【 年月 】");
                                    AddHeadTable9ThreeCell14(ref RowData, 281, "銀行【 名稱 】");
                                });
                                columnData.Item().Height(1);
                                // Bottom band: the c2Part1 rows, the monthly outlay amounts from
                                // a1Part4, a spacer of FormViewInCome_BNV2, and the bank table.
                                columnData.Item().Height(53.7f).Row(row =>
                                {
                                    row.ConstantItem(FormViewInCome_BNV709).AlignTop().PaddingLeft(5)
                                    .Height(FormViewInCome_BNV712 - 16).Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV709f);
                                            columns.ConstantColumn(FormViewInCome_BNV718);
                                        });
                                        int pn4 = 57;
                                        // The check runs after the row is drawn, so up to
                                        // printPageCount + 1 rows appear. For example,
                                        // printPageCount 3 draws rows 0 to 3.
                                        int maxcell = GlobalState.printPageCount;
                                        for (int i = 0; i < c2Part1.Count; i++)
                                        {
                                            // Row i passes pn4 - 2i, giving 57, 55, 53 and so on.
                                            CellPnd4_1(ref table, pn4 - (2 * i), c2Part1[i][0], c2Part1[i][2]);
                                            CellPnd4_2(ref table, pn4 - (2 * i), c2Part1[i][3]);
                                            if (i >= maxcell) break;

                                        }
                                    });
                                    row.ConstantItem(FormViewInCome_BNV710).AlignTop().PaddingLeft(5)
                                    .Height(FormViewInCome_BNV712 - 16).Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV710f);
                                        });
                                        int pn4 = 57;
                                        for (int i = 0; i < a1Part4.Count; i++)
                                        {
                                            // Shows column 1 of each a1Part4 row. From row 24 on,
                                            // the overload with the extra " " argument is used.
                                            if (i < 24) CellPnd4_1(ref table, pn4 - (2 * i), SqlFunc.GetNumTag(a1Part4[i][1]));
                                            else CellPnd4_1(ref table, pn4 - (2 * i), SqlFunc.GetNumTag(a1Part4[i][1]), " ");
                                        }
                                    });
                                    row.ConstantItem(FormViewInCome_BNV2).ExtendVertical();
                                    row.ConstantItem(FormViewInCome_BNV711).AlignTop().PaddingLeft(5)
                                    .Height(FormViewInCome_BNV712 - 16).Table(table =>
                                    {
                                        table.ColumnsDefinition(columns =>
                                        {
                                            columns.ConstantColumn(FormViewInCome_BNV711f);
                                            columns.ConstantColumn(FormViewInCome_BNV710f);
                                            columns.ConstantColumn(FormViewInCome_BNV710f + 8f);
                                            columns.ConstantColumn(FormViewInCome_BNV710f);
                                        });
                                        int pn3 = 57;
                                        int maxcell = GlobalState.printPageCount;

                                        for (int i = 0; i < incomeBanks.Count; i++)
                                        {
                                            // Each bank row shows its name and the three amounts
                                            // formatted earlier in a1banksV. a1banksV has
                                            // FormViewInCome_BNV110 columns, so there must be no
                                            // more banks than that.
                                            CellPnd4_1(ref table, pn3 - (2 * i), incomeBanks[i][0], true, " ");
                                            CellPnd4_2(ref table, pn3 - (2 * i), a1banksV[1, i], true);

                                            CellPnd4_2(ref table, pn3 - (2 * i), a1banksV[2, i], true);

                                            CellPnd4_2(ref table, pn3 - (2 * i), a1banksV[3, i], true);

                                            // As in the c2Part1 table, the break comes after
                                            // drawing, so up to printPageCount + 1 banks are
                                            // listed.
                                            if (i >= maxcell) break;
                                        }
                                    });
                                });
                            });
                        });
                    });
                });
                // A1 收支總表: the income items beside the outlays of a1Part2, with both totals (A1SummaryReport.ComposeSummaryTable, ComposeSummarySumRow).
                container.Page(page =>
                {
                    // The summary page sets no page size, so QuestPDF's default page size applies.
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // The header is rebuilt for each page through PageVars, with the title "收支總表"
                    // and the value 2.
                    page.Header().Dynamic(new PageVars("收支總表", 2));
                    // The summary table gets the same a1PartTop, row flags, both totals and
                    // limitCount built above, so it matches the A1 page.
                    page.Content().Padding(10).Table(new A1SummaryReport { a1PartTop = a1PartTop, a1PartTopForBackColor = a1PartTopForBackColor,
                        a1Part1Sum = a1Part1Sum, a1Part2Sum = a1Part2Sum, limitCount = limitCount }.ComposeSummaryTable);
                });
            });
            // The two-page document is returned without being rendered; MakePDF merges and
            // generates it.
            return document;
        }
    }
}
