/*
 * Builds and shows a monthly outlay report for the selected pack. SetInfo loads the pack's main
 * row into datMains and records idxNow. MakePDF then uses QuestPDF to build the cover, expense
 * sections, detail table, vouchers, payment memos and remittance list, merges them into one PDF in
 * memory and loads it into the PdfiumViewer control pv1. While doing so, MakePDF fills cfgBns with
 * slot-to-page entries and labels up to FormViewOutlay_BNV136 jump buttons from PdfVars.PageInfos,
 * which BnAccV1 later resolves through ShowPage. BnAccV1 is the one dispatcher for print, save,
 * hide, zoom, jump and page-step commands, and the builders all read idxNow or datMains, so
 * SetInfo must run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PdfiumViewer;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using QuestPDF.Fluent;
using System.Linq;
using System.IO;
using System.Threading;

namespace TalmeRio
{
    public partial class FormViewOutlay : Form
    {
        /// <summary>
        /// Dispatches a toolbar command code to its action; arp is not read here. Codes 5 through
        /// 41 are page jumps that pass a cfgBns slot to ShowPage, and 42 to 46 handle zoom and
        /// single-page stepping.
        /// </summary>
        void BnAccV1(string t, string arp)
        {
            // Convert.ToInt32 turns a null string into 0, which falls into the do-nothing case,
            // while non-numeric text throws FormatException before any case runs.
            switch (Convert.ToInt32(t))
            {
                case 0:
                    break;
                case 1:
                    ShowPrint();
                    break;
                case 2://存檔
                    SavePDF();
                    break;
                case 3://單頁/連續                    
                    break;
                case 4://隱藏
                    // Hides the form by moving it far off screen instead of closing it, so pv1 and
                    // its loaded document stay alive; MakePDF moves it back to posMain.
                    this.Location = new Point(10000, 0);
                    break;
                // The literal cases map in order: code 5 asks ShowPage for slot 0, the cover, and
                // code 9 for slot 4. The named constants below continue the same pattern.
                case 5: ShowPage(0); break;
                case 6: ShowPage(1); break;
                case 7: ShowPage(2); break;
                case 8: ShowPage(3); break;
                case 9: ShowPage(4); break;
                case FormViewOutlay_BNV110:
                    ShowPage(5);
                    break;
                case FormViewOutlay_BNV111:
                    ShowPage(6);
                    break;
                case FormViewOutlay_BNV112:
                    ShowPage(7);
                    break;
                case FormViewOutlay_BNV113:
                    ShowPage(8);
                    break;
                case FormViewOutlay_BNV114:
                    ShowPage(9);
                    break;
                case FormViewOutlay_BNV115:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV110);
                    break;
                case 16:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV111);
                    break;
                case FormViewOutlay_BNV117:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV112);
                    break;
                case FormViewOutlay_BNV118:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV113);
                    break;
                case FormViewOutlay_BNV119:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV114);
                    break;
                case FormViewOutlay_BNV120:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV115);
                    break;
                case FormViewOutlay_BNV121:
                    ShowPage(16);
                    break;
                case FormViewOutlay_BNV122:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV117);
                    break;
                case FormViewOutlay_BNV123:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV118);
                    break;
                case FormViewOutlay_BNV124:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV119);
                    break;
                case FormViewOutlay_BNV125:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV120);
                    break;
                case FormViewOutlay_BNV126:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV121);
                    break;
                case FormViewOutlay_BNV127:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV122);
                    break;
                case FormViewOutlay_BNV128:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV123);
                    break;
                case FormViewOutlay_BNV129:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV124);
                    break;
                case FormViewOutlay_BNV130:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV125);
                    break;
                case FormViewOutlay_BNV131:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV126);
                    break;
                case FormViewOutlay_BNV132:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV127);
                    break;
                case FormViewOutlay_BNV133:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV128);
                    break;
                case FormViewOutlay_BNV134:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV129);
                    break;
                case FormViewOutlay_BNV135:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV130);
                    break;
                case FormViewOutlay_BNV136:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV131);
                    break;
                case 37:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV132);
                    break;
                case 38:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV133);
                    break;
                case 39:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV134);
                    break;
                case FormViewOutlay_BNV140:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV135);
                    break;
                case 41:
                    ShowPage(FormViewOutlay.FormViewOutlay_BNV136);
                    break;
                case 42:
                    ShowCenter();
                    break;
                case 43:
                    ShowWidth();
                    break;
                case 44:
                    ShowHeight();
                    break;
                case 45://往上一頁
                    // Renderer.Page is zero-based, so the first page is 0 and stepping back stops
                    // there.
                    int pNow = pv1.Renderer.Page;
                    if (pNow > 0)
                        pv1.Renderer.Page = pNow - 1;
                    break;
                case 46://往下一頁
                    int pNow1 = pv1.Renderer.Page;
                    // PageCount is one-based, so the last valid index is PageCount - 1; with 12
                    // pages, stepping forward stops at index 11.
                    int plast = pv1.Document.PageCount;
                    if (pNow1 < plast - 1)
                        pv1.Renderer.Page = pNow1 + 1;
                    break;
            }
        }
        private void FormViewOutlay_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter is handled; other keys pass through untouched.
            if (e.KeyCode == Keys.Return)//如果按下的是Enter
            {
                // Moves focus forward to the next tab-stop control, descending into nested
                // containers and wrapping to the first control after the last.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        private void FormViewOutlay_Load(object sender, EventArgs e)
        {
            // Arms the flag that makes Renderer_DisplayRectangleChanged skip its first event.
            pdfLoding = true;
            // The handler is attached once on load, so it stays subscribed across every later
            // document swap done by MakePDF.
            pv1.Renderer.DisplayRectangleChanged += Renderer_DisplayRectangleChanged;

        }

        private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
        {
            // The first display-rectangle change after load only consumes the flag and does not
            // write the page indicator.
            if (pdfLoding)
            {
                pdfLoding = false;
                return;
            }
            // Without a loaded document there is no page count to show, so the indicator is left
            // unchanged.
            if (pv1.Document == null) return;
            // Shows the current page as one-based text against the total, so renderer page 0 of 12
            // appears as "1/12".
            txsV1[1].SetValueAndReadOnly((pv1.Renderer.Page + 1).ToString() + "/" + pv1.Document.PageCount.ToString());
        }

        private void SavePDF()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // The suggested folder is nested as root, then cfgapp[3], then a year folder and a
            // month folder derived from datMains[0]. The missing levels are created only when the
            // root already exists.
            string dataG = GlobalState.cfgapp[FormViewOutlay.FormViewOutlay_BNV112];
            string data1 = dataG + "\\" + GlobalState.cfgapp[3];
            string data2 = data1 + "\\" + SqlFunc.TimeToRocY(datMains[0]);
            string data3 = data2 + "\\" + SqlFunc.TimeToM(datMains[0]);
            if (Directory.Exists(dataG))
            {
                if (!Directory.Exists(data1))
                    Directory.CreateDirectory(data1);
                if (!Directory.Exists(data2))
                    Directory.CreateDirectory(data2);
                if (!Directory.Exists(data3))
                    Directory.CreateDirectory(data3);
                // When the root folder is absent, InitialDirectory is left unset and the dialog
                // opens in its own default location.
                saveFileDialog.InitialDirectory = data3;
            }
            // The suggested name combines the report month from datMains[0] with today's date from
            // GetRocYMDForFile.
            saveFileDialog.FileName = "支出報表" + SqlFunc.TimeToRocYMForFile(datMains[0]) + "月份[" + SqlFunc.GetRocYMDForFile() + "].pdf";
            saveFileDialog.Title = "選擇存檔位置";
            saveFileDialog.Filter = "PDF Files (*.pdf)|*.*";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string file_path = saveFileDialog.FileName;
                // Writes the PDF that is currently loaded in pv1, that is, the merged document
                // MakePDF produced, not a fresh rebuild.
                pv1.Document.Save(file_path);
            }
        }

        /// <summary>
        /// Prepares the viewer for pack idx and returns MakePDF's result: 1 on success, or -999
        /// when the outlay limit stops the build.
        /// </summary>
        int SetInfo(int idx)
        {
            // idxNow must be set before MakePDF, because MakePdfA2, MakePdfPayMemo and the detail
            // and remittance queries all read it.
            idxNow = idx;
            bnsV1[5].SetLabel("支出報表封面", Color.FromArgb(255, 61, 68, 101), FormViewOutlay.FormViewOutlay_BNV112);
            // datMains is shared state read by the cover, the expense sections, SavePDF and the
            // memo builder.
            datMains = SqliteFunc.GetPdfOutlayMain(idx, false);
            txsV1[0].SetValueAndReadOnly(SqlFunc.TimeToRocCYM(datMains[0]) + " 支出報表");
            int ret = MakePDF();
            return ret;
        }

        void ShowPage(int ptype)
        {
            // cfgBns turns a jump slot into a zero-based page index. MakePDF fills it as slot 0 to
            // page 0, then slot n to page n for each PageInfos entry, so the lookup relies on
            // MakePDF having added that slot.
            pv1.Renderer.Page = cfgBns[ptype];
        }
        private void ShowPrint()
        {
            PrintDialog print1 = new PrintDialog();
            // Printing the current page is disabled in the dialog.
            print1.AllowCurrentPage = false;
            // CreatePrintDocument wraps the loaded PDF, so a document must already be in pv1 when
            // this is called.
            print1.Document = pv1.Document.CreatePrintDocument();
            if (print1.ShowDialog() == DialogResult.OK)
            {
                print1.Document.Print();
            }
        }
        void ShowCenter()
        {
            // Resets the renderer zoom factor to 1.
            pv1.Renderer.Zoom = 1;
        }
        void ShowWidth()
        {
            // Steps the renderer one zoom level in.
            pv1.Renderer.ZoomIn();
        }
        void ShowHeight()
        {
            // Steps the renderer one zoom level out.
            pv1.Renderer.ZoomOut();
        }
        /// <summary>
        /// Rebuilds the whole report for idxNow, loads it into pv1, rebuilds the jump buttons and
        /// cfgBns, and then shows the form. It returns 1 on success or -999 when MakePdfA2 refuses
        /// the data.
        /// </summary>
        int MakePDF()
        {
            // The loading window stays up for the whole build, and both the early return and the
            // normal end hide it.
            FormLoading.ShowWindow();
            Thread.Sleep(100);
            // PdfVars is reset before the builders run, because they append to its PageInfos and
            // read its pageCounts.
            PdfVars.Init();
            PdfVars.SetType(new int[] { 2, 3, 7, 9 });
            int cnt1 = 0;
            int cnt2 = 0;
            // Clearing cfgBns first lets it be re-filled from scratch for each build, so no slots
            // from a previous pack remain.
            cfgBns.Clear();
            var doc1 = MakePDfTitle();

            // Generate the PDF document
            var doc2 = MakePdfA2();
            // A null from MakePdfA2 means the outlay row count went over its limit. The viewer
            // keeps whatever document it had, and the form is not shown again.
            if (doc2 == null)
            {
                FormAlert.Show("支出超過40筆，請合併同廠商支出項目", true);
                FormLoading.HideWindow();
                return -999;
            }

            var doc3 = MakePdfA3();
            var doc4 = MakePdfPayMemo();
            // 支出明細表: the pack's outlays as { vendor idx, idx, item, amount, vendor, 已匯款 or its note }
            var outlays = SqliteFunc.GetOutlayPno(idxNow, false).Select(r => new[] { r[2], r[0], r[3], r[5], r[12], r[13] == "1" ? "已匯款" : r[10] }).ToList();
            // The last element of the totals array is the summed amount column; with amounts "300"
            // and "1200", it becomes 1500.
            var doc5 = PdfCreateDetail(outlays, new[] { 0, 0, 0, outlays.Sum(r => SqlFunc.GetNumIntNoErr(r[3])) });
            // 支出匯款名單: the vendors paid by transfer as { .., .., notes, total, vendor, bank branch account }
            var remits = new List<string[]>();
            SqliteFunc.GetPdfOutlayMemo(idxNow, ref remits, false);
            // Each remittance row repeats m[1] as the vendor column and joins m[4], m[5] and,
            // after a space, m[6] into one bank text. The grand total sums m[3].
            var doc6 = PdfCreate(remits.Select(m => new[] { m[0], m[1], m[2], m[3], m[1], m[4] + m[5] + " " + m[6] }).ToList(), remits.Sum(m => SqlFunc.GetNumIntNoErr(m[3])));
            MemoryStream ms = new MemoryStream();
            // The cover, expense sections, 支出明細表, vouchers, payment memos and 支出匯款名單 are
            // merged in this order, which fixes the page order that the jump slots point into.
            var doc = new MergedDocument(DocumentMetadata.Default, doc1, doc2, doc5, doc3, doc4, doc6);
            doc.GeneratePdf(ms);

            // The merged PDF never touches disk; pv1 loads it from the memory stream, and SavePDF
            // later writes that loaded copy.
            pv1.Document = PdfDocument.Load(ms);
            // Every jump button from bnsV1[6] onward is hidden first, so buttons left over from a
            // previous build do not stay visible.
            for (int n = 0; n < FormViewOutlay.FormViewOutlay_BNV136; n++)
            {
                bnsV1[6 + n].Visible = false;
            }
            // Slot 0 always points at page 0, the cover.
            cfgBns.Add(0, 0);
            foreach (string t in PdfVars.PageInfos)
            {
                // cnt1 counts PageInfos entries and cnt2 counts buttons shown. Both rise by one
                // per pass until the cap, so entry n is labelled on bnsV1[5 + n] and stored as
                // slot n for page n.
                cnt1++;
                // At most FormViewOutlay_BNV136 buttons are filled; any further PageInfos entries
                // get no button or slot.
                if (cnt2 >= FormViewOutlay.FormViewOutlay_BNV136) break;
                bnsV1[6 + cnt2].SetLabelText(t);
                bnsV1[6 + cnt2].Visible = true;
                cnt2++;
                cfgBns.Add(cnt2, cnt1);
            }
            FormLoading.HideWindow();
            this.Location = posMain;
            this.Show();
            this.BringToFront();
            return 1;

        }

        /// <summary>
        /// Builds the single cover page.
        /// </summary>
        QuestPDF.Fluent.Document MakePDfTitle()
        {
            var doc1 = QuestPDF.Fluent.Document.Create(document =>
            {
                document.Page(page =>
                {
                    page.DefaultTextStyle(x => x.FontFamily("chinesfont"));
                    // The background image is stretched to the full page, ignoring its aspect
                    // ratio.
                    page.Background().Image(GlobalState.HtmlPathRoot + "img\\pdfBack.png").FitUnproportionally();
                    page.Content().Column(x =>
                    {
                        // The fixed-height blank items act as spacers. They place the committee
                        // name, the ROC year-month line and cfgapp[2] at set heights over the
                        // background.
                        x.Item().Height(145).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[3] + "管理委員會").FontSize(24).FontColor("#000000");
                        x.Item().Height(190).Text("");
                        x.Item().AlignCenter().Text("中華民國" + SqlFunc.TimeToRocCYM(datMains[0])  + "份").FontSize(26).FontColor("#175160");
                        x.Item().Height(390).Text("");
                        x.Item().AlignCenter().Text(GlobalState.cfgapp[2]).FontSize(24).FontColor("#000000");
                    });
                });
            });
            return doc1;
        }
        /// <summary>
        /// Loads the pack's outlay rows and vendor groups into the shared fields outlayM, comInfos,
        /// outlayMed and comInfosed, plus vendor and grand totals. It returns null when there are
        /// too many outlay rows.
        /// </summary>
        QuestPDF.Fluent.Document MakePdfA2()
        {
            var comGolds = new Dictionary<int, int>();//廠商金額總和
            var sumGolds = new int[4]; //合計金額
            var comGoldsed = new Dictionary<int, int>();//廠商金額總和
            int[] sumGoldssp = new int[4];

            // Both queries fill their collections through ref parameters, so the document lambda
            // below reads the fields they leave behind.
            int cntdo = SqliteFunc.GetPdfOutlayMains(idxNow, ref outlayM, ref comInfos, ref comGolds, ref sumGolds, false);
            int cntdosp = SqliteFunc.GetPdfOutlayMainsSp(idxNow, ref outlayMed, ref comInfosed, ref comGoldsed, ref sumGoldssp, false);
            // The limit check runs after loading but before any layout, so an oversized pack costs
            // no rendering.
            if (outlayM.Count() > FormViewOutlay.FormViewOutlay_BNV140) return null;
            var doc2 = QuestPDF.Fluent.Document.Create(document =>
            {
                int pcnt1 = 0;
                int pcntused = 0;
                int sumAmt = 0;

                // Lays out a header block of bank fields and the period, then walks
                // PdfVars.pageCounts to decide which section each non-zero entry fills. Index 2
                // uses the comInfosed groups, index 3 the outlayM rows, and the rest the comInfos
                // groups.
                void DayContent(QuestPDF.Infrastructure.IContainer container)
                {
                    var oneInfo = new OneInfoBlock()
                    {
                        Bank1 = datMains[4],
                        Bank2 = datMains[5],
                        Bank3 = datMains[6],
                        Bank4 = datMains[7],
                        Bank5 = datMains[8],
                        Bank6 = datMains[9],
                        SumPin = sumAmt.ToString(),
                        Time = SqlFunc.TimeToRocCYM(datMains[0])
                    };

                    // SumPin takes sumAmt as it stands when the block is built, and nothing here
                    // changes it from 0.
                    container.PaddingHorizontal(20, Unit.Millimetre)
                            .PaddingVertical(10, Unit.Millimetre)
                            .Extend().Height(350)
                            .Component(oneInfo);

                    int hasCnt = 0;
                    // Renders one vendor group as a column: a first item, then one item for every
                    // further entry in comInfo. It only renders the items that come after the
                    // first pcnt1 counted ones.
                    void comp1(List<string[]> comInfoV)
                    {
                        for (int h = 0; h < comInfoV.Count; h++)
                        {
                            hasCnt++;
                            // hasCnt is not reset per call, so items already counted in this
                            // section, up to pcnt1, are skipped.
                            if (hasCnt <= pcnt1) continue;
                            container.PaddingHorizontal(20, Unit.Millimetre)
                                .PaddingBottom(10, Unit.Millimetre)
                                .ExtendVertical()
                                .Column(column1 =>
                                {
                                    var comInfo = comInfoV[h];
                                    // The first entry of a group gets a 1985-high item, and each
                                    // later entry gets a 1666-high forced-extend item.
                                    column1.Item().Extend().Height(1985)
                                    .says(1)
                                    .ComponentRetFirst(cf => compitem(cf, comInfo));
                                    for (int n = 1; n < comInfo.Length; n++)
                                    {
                                        column1.Item().ForceExtend().Height(1666)
                                        .says(n)
                                        .ComponentRetFirst(cf => compitemNo(cf, comInfo, n));
                                    }
                                });
                            // Rendering stops once pageCounts[pcntused] items past pcnt1 have been
                            // placed. With pcnt1 = 2 and a count of 3, items 3, 4 and 5 are drawn,
                            // and the loop breaks after item 5.
                            if (hasCnt >= pcnt1 + PdfVars.pageCounts[pcntused])
                            {
                                break;
                            }
                        }
                    }
                    // Once every pageCounts entry has been used, no further sections are laid out.
                    if (pcntused >= PdfVars.pageCounts.Count) return;
                    for (int i = 0; i < PdfVars.pageCounts.Count; i++)
                    {
                        // A zero count only advances pcnt1; pcntused is not advanced for that
                        // entry.
                        if (PdfVars.pageCounts[i] == 0)
                        {
                            pcnt1++;
                            continue;
                        }
                        if (i == 2)
                        {
                            comp1(comInfosed[pcnt1]);
                            // pcnt1 advances by the number of groups in comInfosed, not by the
                            // number of items drawn.
                            pcnt1 += comInfosed.Count;
                        }
                        else if (i == 3)
                        {
                            // hasCnt is reset, so skipping in the outlay section counts outlay
                            // rows from 1 against pcnt1.
                            int cntm = outlayM.Count;
                            hasCnt = 0;
                            for (int m = 0; m < cntm; m++)
                            {
                                hasCnt++;
                                if (hasCnt <= pcnt1) continue;
                                container.PaddingHorizontal(20, Unit.Millimetre)
                                .PaddingVertical(10, Unit.Millimetre)
                                .Extend().Height(800)
                                .Component(new OneInfoBlock()
                                {
                                    Rmks1 = datMains[13],
                                    Rmks2 = datMains[14],
                                    Rmks3 = datMains[15],
                                    Rmks4 = datMains[16],
                                    Bkacc = datMains[12],
                                    Comacc = datMains[10],
                                    Comacc1 = datMains[10],
                                    Accntacc = datMains[11],
                                    fconmo = datMains[17],
                                    fcbank = datMains[18],
                                    fcHost = datMains[19],
                                    fcbkacc = datMains[8],
                                    fcItem = datMains[20],

                                    BankSP1 = datMains[21],
                                    BankSP2 = datMains[22],
                                    BankSP3 = datMains[23],
                                    BankSP4 = datMains[24],
                                    BankSP5 = datMains[25],
                                    BankSP6 = datMains[26],
                                    BankSP7 = datMains[27],
                                    BankSP8 = datMains[28],
                                    BankSP9 = datMains[6],
                                    BankSP10 = datMains[7],
                                    BankSP11 = datMains[8],
                                    BankSP12 = datMains[9],
                                    BankSP13 = datMains[29],
                                    BankSP14 = datMains[30],
                                    BankSP15 = datMains[31],
                                    BankSP16 = datMains[32],

                                });
                            // Passes the first eighteen columns of the row in order, then the ROC
                            // date of column 21, then columns 18 to 20. The date is formatted
                            // here, while the other columns pass through as raw strings.
                            compitem1(container, outlayM[m][0], 20, Unit.Millimetre
                                , 10, Unit.Millimetre, outlayM[m][0], outlayM[m][1], outlayM[m][2], outlayM[m][3], outlayM[m][4], outlayM[m][5]
                                , outlayM[m][6], outlayM[m][7], outlayM[m][8], outlayM[m][9], outlayM[m][10], outlayM[m][11]
                                , outlayM[m][12], outlayM[m][13], outlayM[m][14], outlayM[m][15], outlayM[m][16], outlayM[m][17]
                                , SqlFunc.TimeToRocCYMDall(outlayM[m][21]), outlayM[m][18], outlayM[m][19], outlayM[m][20]
                                );
                                if (hasCnt >= pcnt1 + PdfVars.pageCounts[pcntused])
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            comp1(comInfos[pcnt1]);
                            pcnt1 += comInfos.Count;
                        }
                        pcntused++;
                    }
                }
            });
            return doc2;
        }
        /// <summary>
        /// Builds the payment memo section from the pack's memo rows and the repair memo in
        /// datMains[3], using the same pageCounts windowing as MakePdfA2.
        /// </summary>
        QuestPDF.Fluent.Document MakePdfPayMemo()
        {
            // This local list shadows the outlayM field, so the memo rows never disturb the outlay
            // rows that MakePdfA2 stored.
            var outlayM = new List<string[]>();
            var sumGolds = 0; //合計金額

            // The same query feeds the remittance list in MakePDF, which reads the rows' columns 0
            // to 6. Here only columns 0 to 3 are read, as year, month, day and mark.
            int cntdo = SqliteFunc.GetPdfOutlayMemo(idxNow, ref outlayM, false);
            var doc2 = QuestPDF.Fluent.Document.Create(document =>
            {
                int pcnt1 = 0;
                int pcntused = 0;

                // Draws the repair memo header. Only the pageCounts entry at index 4 then adds one
                // memo block per row, and other non-zero entries just advance pcntused.
                void DayContent(QuestPDF.Infrastructure.IContainer container)
                {
                    var oneInfo = new OneInfoBlock()
                    {
                        RepairMemo = datMains[3],
                    };
                    container.PaddingHorizontal(20, Unit.Millimetre)
                            .PaddingVertical(10, Unit.Millimetre)
                            .Extend().Height(350)
                            .Component(oneInfo);
                    int hasCnt = 0;

                    if (pcntused >= PdfVars.pageCounts.Count) return;
                    for (int i = 0; i < PdfVars.pageCounts.Count; i++)
                    {
                        if (PdfVars.pageCounts[i] == 0)
                        {
                            pcnt1++;
                            continue;
                        }
                        if (i == 4)
                        {
                            hasCnt = 0;
                            for (int j = 0; j < outlayM.Count; j++)
                            {
                                hasCnt++;
                                // Rows up to pcnt1 are skipped, matching the windowing used in
                                // MakePdfA2.
                                if (hasCnt <= pcnt1) continue;
                                container.PaddingHorizontal(20, Unit.Millimetre)
                                .PaddingVertical(10, Unit.Millimetre)
                                .Extend().Height(350)
                                .Component(new OneInfoBlock()
                                {
                                    Year = outlayM[j][0],
                                    Month = outlayM[j][1],
                                    Day = outlayM[j][2],
                                    Mark = outlayM[j][3]
                                });
                                // Stops after pageCounts[pcntused] memo rows past pcnt1 have been
                                // placed.
                                if (hasCnt >= pcnt1 + PdfVars.pageCounts[pcntused])
                                {
                                    break;
                                }
                            }
                        }
                        pcntused++;
                    }
                }
            });
            return doc2;
        }
    }
}
