/*
 * Shows a borderless window with a WebView2 menu of nine report items, plus a set of small option
 * panels that open over it. The page is built in code: each item's image calls `sp(n)`, which
 * forwards the index to the host object `HtmlCall.FormPdfCommonlyShow`. `ForBnWebAcc` takes the
 * same 0–8 indexes and either shows the matching option panel or opens a viewer form. On each
 * panel, button 0 closes it and button 1 reads its toggles and text boxes, then passes them to a
 * viewer form's `ShowWindow`. That viewer form is created on first use and kept in its static
 * `Core`. The WebView2 starts asynchronously, so `initOk` keeps page loading off until
 * initialization has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Dapper;
using PdfiumViewer;

namespace TalmeRio
{
    public partial class FormPdfCommonly : Form
    {
        /// <summary>
        /// Set to this instance by the constructor, so other code can reach the form through the
        /// class.
        /// </summary>
        public static FormPdfCommonly Core;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style: the form and its child
                // controls are painted double-buffered in one pass, which cuts flicker when the
                // transparent image buttons overlap panels.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// Written by `ShowWindow` from its `showType` argument.
        /// </summary>
        private int pdfType = 0;
        /// <summary>
        /// The two scroll buttons placed straight on the form, next to the web view; `BnMainAcc`
        /// handles them.
        /// </summary>
        ImgBn[] bns;
        ImgBn[] bnsYear;
        TextBoxPro[] txsYear;

        ImgBn[] bnsPrint;
        TextBoxPro[] txsPrint;

        ImgBn[] bnsHouseFee;
        TextBoxPro[] txsHouseFee;

        ImgBn[] bnsPCar;
        ImgBn[] bnsPBike;
        ImgBn[] bnsCar;
        ImgBn[] bnsBike;

        ImgBn[] bnsPayment;
        TextBoxPro[] txsPayment;

        /// <summary>
        /// Stays false until `wv1_CoreWebView2InitializationCompleted` reports success;
        /// `UpdateHtml` checks it because `wv1.CoreWebView2` cannot be used before then.
        /// </summary>
        bool initOk = false;


        public FormPdfCommonly()
        {
            InitializeComponent();
            // Initialization is started here and not awaited. Its result arrives through the
            // `CoreWebView2InitializationCompleted` handler, which `InitializeComponent` wires up,
            // so that call has to come first.
            wv1.EnsureCoreWebView2Async();
            Core = this;

            // Applies the configured scaling to the form, and the matching zoom to the web view so
            // the page scales with the controls.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            bns = new ImgBn[2];
            bns[0] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[1] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // `ResBox` works in batches. `Clear` starts a batch, `ImgBnAdd` registers each button,
            // `ImgBnRun` loads the images from the named zip and `ImgBnInit` applies them. Buttons
            // added after a `Clear` get their images only from the next Run/Init pair.
            ResBox.Clear();
            for (int ti = 0; ti < 2; ti++)
            {
                // Each button reports its array index as a string; the handlers turn it back into
                // a number with `Convert.ToInt32` and switch on it.
                bns[ti].SetEvent(BnMainAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bns[ti]);
                this.Controls.Add(bns[ti]);
                bns[ti].BackColor = Color.Transparent;
            }
            // Loads the images for the two scroll buttons only, since the batch was cleared just
            // before they were added.
            ResBox.ImgBnRun("16.zip");
            ResBox.ImgBnInit();

            //panelYear
            bnsYear = new ImgBn[2];
            // Every panel follows the same layout: index 0 is the small close button in the
            // top-right corner and index 1 is the confirm button.
            bnsYear[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsYear[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            ResBox.Clear();
            for (int ti = 0; ti < 2; ti++)
            {
                bnsYear[ti].SetEvent(BnYearAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsYear[ti]);
                panelYear.Controls.Add(bnsYear[ti]);
                bnsYear[ti].BackColor = Color.Transparent;
            }
            // Year panel images come from their own zip, so the batch is cleared again right after
            // for the remaining panels.
            ResBox.ImgBnRun("b2.zip");
            ResBox.ImgBnInit();
            // The year-month entry; `BnYearAcc` passes its value unchanged to the yearly report
            // viewer.
            txsYear = new TextBoxPro[1];
            txsYear[0] = ToolUI.MakeTextBoxPro(new Size(256, 46),
                                          new Point(142, 152),
                                          Color.FromArgb(255, 159, 65, 183),
                                          Color.FromArgb(255, 226, 226, 226), 16, 1, false, false, 2, 20);
            panelYear.Controls.Add(txsYear[0].txtBox);
            txsYear[0].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);

            //panelPrint
            bnsPrint = new ImgBn[4];
            // Starts the batch shared by the print, house-fee, parking and payment panels. It
            // stays open until `ImgBnRun("12p.zip")` further down, so those panels have no images
            // until then.
            ResBox.Clear();
            bnsPrint[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsPrint[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsPrint[2] = new ImgBn("com_a2", new Size(40, 38), new Point(246, 205));
            bnsPrint[3] = new ImgBn("com_a2", new Size(40, 38), new Point(444, 205)); 
            for (int ti = 0; ti < 4; ti++)
            {
                panelPrint.Controls.Add(bnsPrint[ti]);
                bnsPrint[ti].SetEvent(BnPrintAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsPrint[ti]);
                bnsPrint[ti].BackColor = Color.Transparent;
            }
            // Turns the two option buttons into toggles; `BnPrintAcc` reads each one with
            // `GetOnOffState() == 1`.
            bnsPrint[2].SetOnOff();
            bnsPrint[3].SetOnOff();
            txsPrint = new TextBoxPro[1];
            txsPrint[0] = ToolUI.MakeTextBoxPro(new Size(54, 44),
                                          new Point(183, 153),
                                          Color.FromArgb(255, 159, 65, 183),
                                          Color.FromArgb(255, 226, 226, 226), 16, 1, false, false, 2, 2);
            txsPrint[0].Init(0, "", KeyPressType.NumKeyPress, false, false);
            panelPrint.Controls.Add(txsPrint[0].txtBox);
            panelPrint.Size = new Size(540, 330);
            // This panel is hidden by moving it off-screen to x = 10000, not by `Hide`.
            // `BnPrintAcc` moves it back there, and `PrintArrears` shows it and moves it
            // on-screen.
            panelPrint.Location = new Point(10000, 0);

            //panelHouseFee
            bnsHouseFee = new ImgBn[4];
            bnsHouseFee[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsHouseFee[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsHouseFee[2] = new ImgBn("com_a2", new Size(40, 38), new Point(54, 134));
            bnsHouseFee[3] = new ImgBn("com_a2", new Size(40, 38), new Point(54, 176));
            // Both option buttons are toggles. `BnHouseFeeAcc` maps index 2 to `signOk` and index
            // 3 to `simpleType`.
            bnsHouseFee[2].SetOnOff();
            bnsHouseFee[3].SetOnOff();
            for (int ti = 0; ti < 4; ti++)
            {
                panelHouseFee.Controls.Add(bnsHouseFee[ti]);
                bnsHouseFee[ti].SetEvent(BnHouseFeeAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsHouseFee[ti]);
                bnsHouseFee[ti].BackColor = Color.Transparent;
            }
            txsHouseFee = new TextBoxPro[1];
            txsHouseFee[0] = ToolUI.MakeTextBoxPro(new Size(50, 46),
                                          new Point(370, 78),
                                          Color.FromArgb(255, 159, 65, 183),
                                          Color.FromArgb(255, 226, 226, 226), 16, 1, false, false, 2, 2);
            txsHouseFee[0].Init(0, "", KeyPressType.NumKeyPress, false, false);
            panelHouseFee.Controls.Add(txsHouseFee[0].txtBox);
            // Starts the count at 1. `BnHouseFeeAcc` also accepts 0, since it only rejects values
            // below zero.
            txsHouseFee[0].Text = "1";



            //panelPCar
            bnsPCar = new ImgBn[4];
            bnsPCar[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsPCar[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsPCar[2] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 65));
            bnsPCar[3] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 119));
            for (int ti = 0; ti < 4; ti++)
            {
                panelPCar.Controls.Add(bnsPCar[ti]);
                bnsPCar[ti].SetEvent(BnPCarAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsPCar[ti]);
                bnsPCar[ti].BackColor = Color.Transparent;
            }
            bnsPCar[2].SetOnOff();
            bnsPCar[3].SetOnOff();
            // Links the two choice buttons to each other through `AddXOR`, in both directions. The
            // same pairing is repeated for each of the four parking panels.
            bnsPCar[2].AddXOR(bnsPCar[3]);
            bnsPCar[3].AddXOR(bnsPCar[2]);

            //panelPBike
            bnsPBike = new ImgBn[4];
            bnsPBike[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsPBike[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsPBike[2] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 65));
            bnsPBike[3] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 119));
            for (int ti = 0; ti < 4; ti++)
            {
                panelPBike.Controls.Add(bnsPBike[ti]);
                bnsPBike[ti].SetEvent(BnPBikeAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsPBike[ti]);
                bnsPBike[ti].BackColor = Color.Transparent;
            }
            bnsPBike[2].SetOnOff();
            bnsPBike[3].SetOnOff();
            bnsPBike[2].AddXOR(bnsPBike[3]);
            bnsPBike[3].AddXOR(bnsPBike[2]);

            //panelCar
            bnsCar = new ImgBn[4];
            bnsCar[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsCar[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsCar[2] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 65));
            bnsCar[3] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 119));
            for (int ti = 0; ti < 4; ti++)
            {
                panelCar.Controls.Add(bnsCar[ti]);
                bnsCar[ti].SetEvent(BnCarAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsCar[ti]);
                bnsCar[ti].BackColor = Color.Transparent;
            }
            bnsCar[2].SetOnOff();
            bnsCar[3].SetOnOff();
            bnsCar[2].AddXOR(bnsCar[3]);
            bnsCar[3].AddXOR(bnsCar[2]);

            //panelBike
            bnsBike = new ImgBn[4];
            bnsBike[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsBike[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 259));//confirm
            bnsBike[2] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 65));
            bnsBike[3] = new ImgBn("com_a2", new Size(40, 38), new Point(73, 119));
            for (int ti = 0; ti < 4; ti++)
            {
                panelBike.Controls.Add(bnsBike[ti]);
                bnsBike[ti].SetEvent(BnBikeAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsBike[ti]);
                bnsBike[ti].BackColor = Color.Transparent;
            }
            bnsBike[2].SetOnOff();
            bnsBike[3].SetOnOff();
            bnsBike[2].AddXOR(bnsBike[3]);
            bnsBike[3].AddXOR(bnsBike[2]);


            //panelPayment
            bnsPayment = new ImgBn[3];
            bnsPayment[0] = new ImgBn("public_b1", new Size(50, 28), new Point(489, 1));
            bnsPayment[1] = new ImgBn("bull_a1", new Size(160, 50), new Point(190, 639));//confirm
            bnsPayment[2] = new ImgBn("com_a2", new Size(40, 38), new Point(239, 145));
            for (int ti = 0; ti < 3; ti++)
            {
                panelPayment.Controls.Add(bnsPayment[ti]);
                bnsPayment[ti].SetEvent(BnPaymentAcc, ti.ToString());
                ResBox.ImgBnAdd(ref bnsPayment[ti]);
                bnsPayment[ti].BackColor = Color.Transparent;
            }
            bnsPayment[2].SetOnOff();
            // Entry 0 is the payment year-month. Entry 1 accepts any key and holds the free text,
            // which is saved to and reloaded from b2.txt.
            txsPayment = new TextBoxPro[2];
            txsPayment[0] = ToolUI.MakeTextBoxPro(new Size(196, 48),
                                          new Point(82, 78),
                                          Color.FromArgb(255, 145, 31, 214),
                                          Color.FromArgb(255, 226, 226, 226), 16, 1, false, false, 2, 14);
            txsPayment[0].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
            txsPayment[1] = ToolUI.MakeTextBoxPro(new Size(475, 388),
                                          new Point(32, 230),
                                          Color.FromArgb(255, 0, 0, 0),
                                          Color.FromArgb(255, 226, 226, 226), 14, 1, false, true, 0, 1000);
            txsPayment[1].Init(0, "", KeyPressType.All, false, false);
            panelPayment.Controls.Add(txsPayment[0].txtBox);
            panelPayment.Controls.Add(txsPayment[1].txtBox);



            // Loads images for every button added since the clear before the print panel: the
            // print, house-fee, four parking and payment panels.
            ResBox.ImgBnRun("12p.zip");
            ResBox.ImgBnInit();
            // Gives each parking panel a starting choice on index 2, after its images are in
            // place. The confirm handlers read only index 3, so this choice sends 0 to
            // `FormViewSeat`.
            bnsPCar[2].SetOpted();
            bnsPBike[2].SetOpted();
            bnsCar[2].SetOpted();
            bnsBike[2].SetOpted();




            // All single-purpose panels share one 540×330 slot at (690, 375) and start hidden.
            // Only the panel that `ForBnWebAcc` shows is visible.
            panelHouseFee.Size = new Size(540, 330);
            panelHouseFee.Location = new Point(690, 375);
            panelHouseFee.Hide();

            panelPCar.Size = new Size(540, 330);
            panelPCar.Location = new Point(690, 375);
            panelPCar.Hide();

            panelPBike.Size = new Size(540, 330);
            panelPBike.Location = new Point(690, 375);
            panelPBike.Hide();

            panelCar.Size = new Size(540, 330);
            panelCar.Location = new Point(690, 375);
            panelCar.Hide();

            panelBike.Size = new Size(540, 330);
            panelBike.Location = new Point(690, 375);
            panelBike.Hide();

            // The payment panel is taller (540×710) and placed higher, at y = 185, to fit the
            // large text box.
            panelPayment.Size = new Size(540, 710);
            panelPayment.Location = new Point(690, 185);
            panelPayment.Hide();
            // The form itself stays hidden until `ShowWindow` positions it and calls `Show`.
            this.Hide();

            panelYear.Size = new Size(540, 330);
            panelYear.Location = new Point(690, 375);
            panelYear.Hide();

        }
        /// <summary>
        /// Scrolls the web page by running script in it: 0 jumps to the top, 1 jumps to
        /// `document.body.scrollHeight`, which is the bottom.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: 
                    string js1 = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js1);
                    break;
                case 1:
                    string js2 = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(js2);
                    break;
            }
        }
        /// <summary>
        /// Confirm requires a non-empty year-month. An empty value shows an alert and leaves the
        /// panel open; otherwise the value goes to `FormViewYear` and the panel closes.
        /// </summary>
        private void BnYearAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelYear.Hide(); break;
                case 1:
                    string ym = txsYear[0].GetValue();
                    if (ym.Length == 0)
                    {
                        FormAlert.Show("請先輸入年月資料!!", true);
                    }
                    else
                    {
                        if (FormViewYear.Core == null) FormViewYear.Core = new FormViewYear();
                        FormViewYear.Core.ShowWindow(ym);
                        panelYear.Hide();
                    }
                    break;
            }
        }
        /// <summary>
        /// Confirm reads the number from the text box and returns with the panel still open when
        /// the number is below 1. Otherwise it passes the number and both toggle states to
        /// `FormViewHde`, then moves the panel off-screen.
        /// </summary>
        private void BnPrintAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelPrint.Location = new Point(10000, 0); break;
                case 1:
                    if (FormViewHde.Core == null) FormViewHde.Core = new FormViewHde();
                    int pos = SqlFunc.GetNumIntNoErr(txsPrint[0].Text);
                    if (pos < 1) return;
                    bool signOk = false;
                    bool simpleType = false;
                    if (bnsPrint[2].GetOnOffState() == 1) signOk = true;
                    if (bnsPrint[3].GetOnOffState() == 1) simpleType = true;

                    FormViewHde.Core.ShowWindow(pos, signOk, simpleType);
                    panelPrint.Location = new Point(10000, 0);
                    break;
            }
        }
        /// <summary>
        /// Same flow as the print panel, but only values below 0 are rejected, so 0 is passed
        /// through to `FormViewHouseFee`.
        /// </summary>
        private void BnHouseFeeAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelHouseFee.Hide(); break;
                case 1:
                    if (FormViewHouseFee.Core == null) FormViewHouseFee.Core = new FormViewHouseFee();
                    int pos = SqlFunc.GetNumIntNoErr(txsHouseFee[0].Text);
                    if (pos < 0) return;
                    bool signOk = false;
                    bool simpleType = false;
                    if (bnsHouseFee[2].GetOnOffState() == 1) signOk = true;
                    if (bnsHouseFee[3].GetOnOffState() == 1) simpleType = true;

                    FormViewHouseFee.Core.ShowWindow(pos, signOk, simpleType);
                    panelHouseFee.Hide();
                    break;
            }
        }
        /// <summary>
        /// The four parking handlers differ only in the first argument to
        /// `FormViewSeat.ShowWindow`: 0 here, 1 for PBike, 2 for Car and 3 for Bike. The second
        /// argument is 1 when toggle 3 is on, otherwise 0.
        /// </summary>
        private void BnPCarAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelPCar.Hide(); break;
                case 1:
                    if (FormViewSeat.Core == null) FormViewSeat.Core = new FormViewSeat();
                    int c = 0;
                    if (bnsPCar[3].GetOnOffState() == 1) c = 1;
                    FormViewSeat.Core.ShowWindow(0, c);
                    panelPCar.Hide();
                    break;
            }
        }
        private void BnPBikeAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelPBike.Hide(); break;
                case 1:
                    if (FormViewSeat.Core == null) FormViewSeat.Core = new FormViewSeat();
                    int c = 0;
                    if (bnsPBike[3].GetOnOffState() == 1) c = 1;
                    FormViewSeat.Core.ShowWindow(1, c);
                    panelPBike.Hide();
                    break;
            }
        }
        private void BnCarAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelCar.Hide(); break;
                case 1:
                    if (FormViewSeat.Core == null) FormViewSeat.Core = new FormViewSeat();
                    int c = 0;
                    if (bnsCar[3].GetOnOffState() == 1) c = 1;
                    FormViewSeat.Core.ShowWindow(2, c);
                    panelCar.Hide();
                    break;
            }
        }
        private void BnBikeAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelBike.Hide(); break;
                case 1:
                    if (FormViewSeat.Core == null) FormViewSeat.Core = new FormViewSeat();
                    int c = 0;
                    if (bnsBike[3].GetOnOffState() == 1) c = 1;
                    FormViewSeat.Core.ShowWindow(3, c);
                    panelBike.Hide();
                    break;
            }
        }

        /// <summary>
        /// Confirm checks the year-month before saving anything. A negative `ims[0]` means the text
        /// could not be parsed; `MBiIsLaster` true means the month is earlier than the current one.
        /// Each case shows an alert and returns.
        /// </summary>
        private void BnPaymentAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0: panelPayment.Hide(); break;
                case 1:
                    if (FormViewPayment.Core == null) FormViewPayment.Core = new FormViewPayment();
                    string[] arps = new string[2];//日期  住戶自訂
                    arps[0] = txsPayment[0].Text;
                    arps[1] = txsPayment[1].Text;
                    int[] ims = SqlFunc.RocYMsToMBis(arps[0]);
                    if (ims[0] < 0)
                    {
                        FormAlert.Show("管理費繳費年月 資料格式錯誤!!", true);
                        return;
                    }
                    if (SqlFunc.MBiIsLaster(ims[0]))
                    {
                        FormAlert.Show("管理費繳費年月 不可小於本月!!", true);
                        return;
                    }
                    // Overwrites b2.txt under `DBNowRoot` with the free text. Case 8 of
                    // `ForBnWebAcc` reads this file back the next time the panel opens.
                    string rootKey = GlobalState.DBNowRoot + "b2.txt";
                    StreamWriter sw = new StreamWriter(rootKey);
                    sw.WriteLine(arps[1]);
                    sw.Close();
                    bool signOk = false;
                    if (bnsPayment[2].GetOnOffState() == 1) signOk = true;
                    // Passes both strings, date and free text, along with the sign toggle.
                    FormViewPayment.Core.ShowWindow(arps, signOk);
                    panelPayment.Hide();
                    break;
            }
        }
        /// <summary>
        /// Hides the form by moving it off-screen instead of calling `Hide`, matching how
        /// `ShowWindow` places it on-screen by location.
        /// </summary>
        public void CloseAll()
        {
            this.Location = new Point(10000, 0);
        }
        /// <summary>
        /// The page is rebuilt on every show. Before initialization succeeds, `UpdateHtml` does
        /// nothing, and the completion handler renders the page later.
        /// </summary>
        public void ShowWindow(int showType = 0)
        {
            pdfType = showType;
            UpdateHtml();
            this.Location = new Point(0, 140);
            Show();
            this.BringToFront();
            PanelRight.Init(this); 
        }
        /// <summary>
        /// The indexes match the first column of the rows built in `HmtlMake`: 0 is the arrears
        /// list, 8 the payment notice.
        /// </summary>
        public void ForBnWebAcc(int idx)
        {
            switch (idx)
            {
                case 0://欠繳印單
                    PrintArrears();
                    break;
                case 1://年度報表
                    panelYear.Show();
                    break;
                case 2://住戶管理費
                    panelHouseFee.Show();
                    break;
                // This item has no option panel and opens its viewer form directly.
                case 3://生活公約
                    if (FormViewHouseContect.Core == null) FormViewHouseContect.Core = new FormViewHouseContect();
                    FormViewHouseContect.Core.ShowWindow();
                    break;
                case 4://公設汽車位
                    panelPCar.Show();
                    break;
                case 5://公設機車位
                    panelPBike.Show();
                    break;
                case 6://全汽車位
                    panelCar.Show();
                    break;
                case 7://全機車位
                    panelBike.Show();
                    break;
                case 8://繳費通知單
                    // Fills the free-text box before showing the panel. The saved copy under
                    // `DBNowRoot` is tried first, then the copy under `HtmlPathRoot`. If neither
                    // file exists, the box keeps its current text.
                    string rootKey = GlobalState.DBNowRoot + "b2.txt";
                    bool isOk = File.Exists(rootKey);
                    if (isOk)
                    {
                        string s = File.ReadAllText(rootKey);
                        txsPayment[1].Text = s;
                    }
                    else
                    {
                        string rootKey2 = GlobalState.HtmlPathRoot + "b2.txt";
                        bool isOk2 = File.Exists(rootKey2);
                        if (isOk2)
                        {
                            string s = File.ReadAllText(rootKey2);
                            txsPayment[1].Text = s;
                        }
                    }
                    panelPayment.Show();
                    break;
            }
        }


        /// <summary>
        /// Unlike the other panels, this one becomes visible through its location, so both `Show`
        /// and the move back on-screen are needed.
        /// </summary>
        private void PrintArrears()
        {
            panelPrint.Show();
            panelPrint.Location = new Point(690, 375);
        }
        public void UpdateHtml()
        {
            if (!initOk) return;
            // Registers a new `HtmlCall` under the name the page script uses
            // (`hostObjects.HtmlCall`) before the page is loaded.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // The page comes from NavigateToString and has no URL of its own. Mapping the host
            // "talmerio" to HtmlPathRoot before navigating lets relative paths such as
            // img/com_a1_1.png load from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
            "talmerio", GlobalState.HtmlPathRoot,
            Microsoft.Web.WebView2.Core.CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        /// <summary>
        /// Builds the whole page as one string: the prefix from `HtmlFunc.GetHtml`, styles, one row
        /// per menu item, then the script that bridges clicks back to the host.
        /// </summary>
        private string HmtlMake()
        {
            string rs = HtmlFunc.GetHtml();
            rs += @"<head><base href='http://talmerio' target='_blank'>";
            rs += "<style>";
            rs += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            rs += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}" +
                    "::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            rs += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;" +
                    "padding:0px;border-collapse:collapse;background-color:#DADADA;" +
                    "font-weight:bold;}";
            rs += ".tx1{color:#175160;font-size:20pt;text-align:left;font-weight: bold;}";
            rs += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }" +
                      ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            rs += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }" +
                      ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            rs += "</style>";
            rs += "</head>";
            rs += "<body class=bodyset oncontextmenu =\"return false\">";

            rs += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";
            rs += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
            rs += "<tr><td>";
            // Each entry is an index and a label. The index becomes the argument of `sp(...)` in
            // the page and reaches `ForBnWebAcc` as `idx`.
            List<string[]> bns = new List<string[]>();
            bns.Add(new string[] { "0", "1.管理費欠繳名單公告" });
            bns.Add(new string[] { "1", "2.年度財報" });
            bns.Add(new string[] { "2", "3.住戶管理費名單" });
            bns.Add(new string[] { "3", "4.住戶通訊名單" });
            bns.Add(new string[] { "4", "5.公設汽車位名單" });
            bns.Add(new string[] { "5", "6.公設機車位名單" });
            bns.Add(new string[] { "6", "7.全部汽車位名單" });
            bns.Add(new string[] { "7", "8.全部機車位名單" });
            bns.Add(new string[] { "8", "9.(現金)管理繳費通知單" });
            foreach (string[] arps in bns)
            {
                rs += HtmlMakePanelOne(arps);
            }
            rs += "</td></tr>";
            rs += "</table>";
            rs += "</td></tr>";
            rs += "</table>";
            // `sp(n)` awaits the host object call, because calls to host objects from page script
            // are asynchronous.
            rs += "<script type=\"text/javascript\">" +
                "async function sp(n){" +
                "var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            rs += "await hobj.FormPdfCommonlyShow(n);";
            rs += "}";

            // Image swap helpers, called with the image as `this`: `cf` on mouse-over, `rf` on
            // mouse-out to restore the normal picture, and `df` sets a third image.
            rs += "function rf(){this.setAttribute('src', 'img/com_a1_1.png');}" +
                  "function cf(){this.setAttribute('src','img/com_a1_2.png');}" +
                  "function df(){this.setAttribute('src','img/com_a1_3.png');}";
            rs += HtmlFunc.GetScriptBind() + HtmlFunc.GetScriptImgBn();
            rs += "</script>";
            rs += "</body></html>";
            return rs;
        }
        /// <summary>
        /// Returns one menu row: the label in a wide cell and a clickable image that calls `sp`
        /// with the index. Any empty entry is replaced by a space in the caller's array first.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps)
        {
            for (int ti = 0; ti < arps.Length; ti++)
            {
                if (arps[ti] == "") arps[ti] = " ";
            }
            string rs2 =
                @"<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td  class=tdw>";
            rs2 += "<table border=0 width=100%><tr>";
            rs2 += "<td width=800px class=tx1>" + arps[1] + @"</td>";
            // The index is written into the script without quotes, so it must be a plain number
            // for `sp(...)` to be valid script.
            rs2 += "<td width=100px><img src=\"img/com_a1_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";
            rs2 += "</tr></table>";
            rs2 += "</td></tr></table>";
            return rs2;
        }

        /// <summary>
        /// On failure the method returns, `initOk` stays false and the page is never loaded. On
        /// success it sets the flag and renders the first page.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }
    }
}
