/*
 * Runs a borderless, topmost fee-settings window. A WebView2 page summarises the stored
 * management, cleaning, prepayment-discount and public-parking-rent settings, and native edit
 * panels laid over it let the user change them. FormCfgs_Load builds every button and text box in
 * code into the fixed-slot arrays bns, bns2, txs and txs2, and the rest of the class reaches
 * controls only through those slot numbers. A page image calls sp(n), which hands n to the
 * HtmlCall host object, and ShowPanel(n) uses the same numbers to load one panel from
 * SqliteFunc.GetCfgPanelN or GetCfgPanelReN and show it. Save buttons go through BnAcc to
 * panelSaveN, which checks the boxes, writes a string array through SqliteFunc.CfgSaveN and, on a
 * positive result, rebuilds the page with UpdateHtml; picker state is shared across panels in
 * p7useFor, p8useFor, p7opt and p8opt.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using Dapper;

namespace TalmeRio
{
    public partial class FormCfgs : Form
    {
        /// <summary>
        /// Core holds whichever instance was constructed last, since the constructor assigns it
        /// right after InitializeComponent. It is public and static, so any code can reach the form
        /// through it, and a second instance would replace the first.
        /// </summary>
        public static FormCfgs Core;
        /// <summary>
        /// bns has 44 slots indexed by button number. Each button passes its own slot number as the
        /// string argument to BnAcc, so a slot and its switch case must stay equal. Slots 2, 15 to
        /// 17 and 20 to 24 are never assigned in FormCfgs_Load and remain null.
        /// </summary>
        ImgBn[] bns;
        /// <summary>
        /// bns2 holds three buttons per revision panel, fifteen in all. Slots 3k, 3k+1 and 3k+2
        /// belong to revision panel k+1, and BnAcc2 receives the slot number as its case, so the
        /// first two of each group hide the panel and the third deletes.
        /// </summary>
        ImgBn[] bns2;
        /// <summary>
        /// txs uses fixed slot ranges per panel, matching the add loops in FormCfgs_Load: 0–10
        /// panel1, 11–16 panel2, 17–32 panel3, 33–48 panel4, 49–55 panel5 and 56–61 panel6. Only
        /// some slots in each range are created, and the add loops skip the null ones.
        /// </summary>
        TextBox[] txs;
        /// <summary>
        /// txs2 holds the boxes of the revision panels, filled by ConfigPanel1f to ConfigPanel5f:
        /// 0–5 panel1f, 7–12 panel2f, 13–29 panel3f, slot 33 with the even slots 34–42 for panel4f,
        /// and 44–48 panel5f.
        /// </summary>
        TextBox[] txs2;
        /// <summary>
        /// p7useFor and p8useFor are both set to the panel number in every case of _ShowPanel, and
        /// Panel7Acc and Panel8Acc read them to decide which text box receives the chosen label.
        /// They start at 0, which matches no case in either method.
        /// </summary>
        int p7useFor = 0;
        int p8useFor = 0;
        /// <summary>
        /// Each of these is one value shared by every panel, and both start at -1 until a picker
        /// button is pressed. p7opt is saved as it stands by panelSave1, panelSave5 and panelSave6.
        /// ConfigPanel6 resets it to 0 when no discount is stored and otherwise reloads it from the
        /// stored setting. p8opt is reloaded
        /// from the stored setting by ConfigPanel1 and saved by panelSave1.
        /// </summary>
        int p7opt = -1;
        /// <summary>
        /// The values 0, 1 and 2 map to "無", "減至0" and "減至0或5" in Panel8Acc and HtmlMakePanel1.
        /// Panel8Acc stores the number before mapping it, so any other value is kept and labelled
        /// "請選擇".
        /// </summary>
        int p8opt = -1;

        /// <summary>
        /// InitializeComponent must run first, since wv1 and every panel are created there.
        /// EnsureCoreWebView2Async is started but not awaited, so the constructor returns while the
        /// web view is still starting, and the first page is drawn later by
        /// wv1_CoreWebView2InitializationCompleted.
        /// </summary>
        public FormCfgs()
        {
            InitializeComponent();//必要
            Core = this;

            // Both arguments are null, so the web view starts with the default environment and
            // controller options.
            wv1.EnsureCoreWebView2Async(null, null);
            // AutoScaleDimensions is replaced after InitializeComponent with the value from
            // ToolFunc.GetScalingFactorCfg. The web view zoom, 1 in the designer, is replaced by
            // ToolFunc.GetScalingFactorCfgWeb, so the native controls and the HTML page take their
            // scale from two separate values.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

        }
        /// <summary>
        /// Adds one extended window style bit to whatever base.CreateParams returns, keeping every
        /// style the base class set. WinForms reads CreateParams when the window handle is created,
        /// so the bit applies from the first handle on.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #region 視窗------------------------------------------------------------------*/

        /// <summary>
        /// FormCfgs_Load builds the whole native UI in an order the later calls rely on. ResBox is
        /// cleared, every bns and bns2 button is created, given its BnAcc or BnAcc2 event and
        /// registered with ResBox.ImgBnAdd, and only then are ImgBnRun and ImgBnInit called. Text
        /// boxes are made next, given key handlers and added to their panels, after which every
        /// panel is hidden, sized and placed, so nothing is visible until ShowPanel picks a panel.
        /// </summary>
        private void FormCfgs_Load(object sender, EventArgs e)
        {
            ResBox.Clear();
            bns = new ImgBn[44];
            // panel1管理費
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(657, 1));
            // bns[1] is the rounding picker of panel1. BnAcc case 1 places panel7 at (800, 460)
            // and calls ShowPanelSub(1), which hides all three picker panels and opens
            // FormCfgHelp's window.
            bns[1] = new ImgBn("public_a6", new Size(40, 40), new Point(176, 291));
            // bns[3] is the panel1 save button. BnAcc case 3 runs panelSave1, which closes the
            // panel itself once a save has been attempted.
            bns[3] = new ImgBn("public_b7", new Size(130, 74), new Point(557, 59));
            // panel2清潔費
            bns[4] = new ImgBn("public_b1", new Size(50, 28), new Point(657, 1));
            // bns[5] saves panel2 through panelSave2, and bns[4] above cancels it with ClosePanel.
            bns[5] = new ImgBn("public_b7", new Size(130, 74), new Point(557, 59));
            // panel3預繳優惠
            bns[6] = new ImgBn("public_b1", new Size(50, 28), new Point(820, 1));
            // bns[7] to bns[14] are eight toggles in a two-column grid, one row per prepayment
            // tier at y 60, 109, 158 and 207. The left column (odd slots) holds each tier's
            // parking flag and the right column (even slots) its start-month flag, as ConfigPanel3
            // loads them and panelSave3 saves them.
            bns[7] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 60));
            bns[8] = new ImgBn("bank_a3", new Size(58, 48), new Point(641, 60));
            bns[9] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 109));
            bns[10] = new ImgBn("bank_a3", new Size(58, 48), new Point(641, 109));
            bns[11] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 158));
            bns[12] = new ImgBn("bank_a3", new Size(58, 48), new Point(641, 158));
            bns[13] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 207));
            bns[14] = new ImgBn("bank_a3", new Size(58, 48), new Point(641, 207));
            // panel4公設租金      
            bns[18] = new ImgBn("public_b7", new Size(130, 74), new Point(720, 59));
            // bns[19] is the cancel button placed on panel4. BnAcc case 19 hides panel4 alone
            // rather than calling ClosePanel.
            bns[19] = new ImgBn("public_b1", new Size(50, 28), new Point(657, 1));
            // panel5 會議折扣
            bns[25] = new ImgBn("public_b7", new Size(130, 74), new Point(557, 59));
            // bns[26] cancels panel5 through ClosePanel.
            bns[26] = new ImgBn("public_b1", new Size(50, 28), new Point(820, 1));
            // bns[27] and bns[28] are the parking toggles of panel5's on-site and proxy rows.
            // ConfigPanel5 loads them from res[4] and res[5], and panelSave5 writes them back as
            // data[4] and data[5].
            bns[27] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 60));
            bns[28] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 109));
            bns[29] = new ImgBn("public_a6", new Size(40, 40), new Point(219, 291));
            // panel6折扣
            bns[30] = new ImgBn("public_b7", new Size(130, 74), new Point(720, 59));
            // bns[31] cancels panel6, bns[32] is its single toggle, read by panelSave6 as data[3],
            // and bns[33] is its rounding picker.
            bns[31] = new ImgBn("public_b1", new Size(50, 28), new Point(820, 1));
            bns[32] = new ImgBn("bank_a3", new Size(58, 48), new Point(582, 173));
            bns[33] = new ImgBn("public_a6", new Size(40, 40), new Point(219, 291));
            // panel7 選單
            bns[34] = new ImgBn("public_b7", new Size(130, 74), new Point(720, 59));
            // Despite the heading above, the loop for slots 31 to 35 further down adds bns[34] and
            // bns[35] to panel6. BnAcc case 34 saves panel6, and case 35 deletes its stored
            // discount with SqliteFunc.DelCfgRe6.
            bns[35] = new ImgBn("public_b4", new Size(130, 50), new Point(720, 286));
            // panel8 選單
            bns[36] = new ImgBn("cost_b1", new Size(158, 38), new Point(19, 11));
            // bns[36] to bns[38] are the three choices on panel7 and call Panel7Acc with 0, 1 and
            // 2. bns[39] to bns[41] do the same for panel8 through Panel8Acc. The two groups reuse
            // the same positions because each sits in its own panel.
            bns[37] = new ImgBn("cost_b2", new Size(158, 38), new Point(19, 53));
            bns[38] = new ImgBn("cost_b3", new Size(158, 38), new Point(19, 95));
            bns[39] = new ImgBn("cost_b4", new Size(158, 38), new Point(19, 11));
            bns[40] = new ImgBn("cost_b5", new Size(158, 38), new Point(19, 53));
            bns[41] = new ImgBn("cost_b6", new Size(158, 38), new Point(19, 95));
            // panel9 選單
            bns[42] = new ImgBn("early_b1", new Size(280, 70), new Point(19, 11));
            // bns[42] and bns[43] sit on panel9. BnAcc cases 42 and 43 hide panel9 and write a
            // label into txs[29].
            bns[43] = new ImgBn("early_b2", new Size(280, 70), new Point(19, 85));

            // The string given to SetEvent is the slot number, and BnAcc turns it back into an int
            // with Convert.ToInt32 to pick its case. Moving a button to another slot means
            // changing the index, this string and the matching case together.
            bns[0].SetEvent(new TwoStringDelegate(BnAcc), "0");
            bns[1].SetEvent(new TwoStringDelegate(BnAcc), "1");
            bns[3].SetEvent(new TwoStringDelegate(BnAcc), "3");
            bns[4].SetEvent(new TwoStringDelegate(BnAcc), "4");
            bns[5].SetEvent(new TwoStringDelegate(BnAcc), "5");
            bns[6].SetEvent(new TwoStringDelegate(BnAcc), "6");
            bns[7].SetEvent(new TwoStringDelegate(BnAcc), "7");
            bns[8].SetEvent(new TwoStringDelegate(BnAcc), "8");
            bns[9].SetEvent(new TwoStringDelegate(BnAcc), "9");
            bns[10].SetEvent(new TwoStringDelegate(BnAcc), "10");
            bns[11].SetEvent(new TwoStringDelegate(BnAcc), "11");
            bns[12].SetEvent(new TwoStringDelegate(BnAcc), "12");
            bns[13].SetEvent(new TwoStringDelegate(BnAcc), "13");
            bns[14].SetEvent(new TwoStringDelegate(BnAcc), "14");

            bns[18].SetEvent(new TwoStringDelegate(BnAcc), "18");
            bns[19].SetEvent(new TwoStringDelegate(BnAcc), "19");

            bns[25].SetEvent(new TwoStringDelegate(BnAcc), "25");
            bns[26].SetEvent(new TwoStringDelegate(BnAcc), "26");
            bns[27].SetEvent(new TwoStringDelegate(BnAcc), "27");
            bns[28].SetEvent(new TwoStringDelegate(BnAcc), "28");

            bns[30].SetEvent(new TwoStringDelegate(BnAcc), "30");
            bns[31].SetEvent(new TwoStringDelegate(BnAcc), "31");
            bns[32].SetEvent(new TwoStringDelegate(BnAcc), "32");
            bns[33].SetEvent(new TwoStringDelegate(BnAcc), "33");

            bns[34].SetEvent(new TwoStringDelegate(BnAcc), "34");
            bns[35].SetEvent(new TwoStringDelegate(BnAcc), "35");

            bns[36].SetEvent(new TwoStringDelegate(BnAcc), "36");
            bns[37].SetEvent(new TwoStringDelegate(BnAcc), "37");
            bns[38].SetEvent(new TwoStringDelegate(BnAcc), "38");

            bns[39].SetEvent(new TwoStringDelegate(BnAcc), "39");
            bns[40].SetEvent(new TwoStringDelegate(BnAcc), "40");
            bns[41].SetEvent(new TwoStringDelegate(BnAcc), "41");

            bns[42].SetEvent(new TwoStringDelegate(BnAcc), "42");
            bns[43].SetEvent(new TwoStringDelegate(BnAcc), "43");

            // Each button is passed by ref to ResBox.ImgBnAdd. Every call here names a slot that
            // was assigned above, so the null slots are never handed over.
            ResBox.ImgBnAdd(ref bns[0]);
            ResBox.ImgBnAdd(ref bns[1]);
            ResBox.ImgBnAdd(ref bns[3]);
            ResBox.ImgBnAdd(ref bns[4]);
            ResBox.ImgBnAdd(ref bns[5]);
            ResBox.ImgBnAdd(ref bns[6]);
            ResBox.ImgBnAdd(ref bns[7]);
            ResBox.ImgBnAdd(ref bns[8]);
            ResBox.ImgBnAdd(ref bns[9]);
            ResBox.ImgBnAdd(ref bns[10]);
            ResBox.ImgBnAdd(ref bns[11]);
            ResBox.ImgBnAdd(ref bns[12]);
            ResBox.ImgBnAdd(ref bns[13]);
            ResBox.ImgBnAdd(ref bns[14]);
            // panel4公設租金
            ResBox.ImgBnAdd(ref bns[18]);
            ResBox.ImgBnAdd(ref bns[19]);
            // panel5會議折扣
            ResBox.ImgBnAdd(ref bns[25]);
            ResBox.ImgBnAdd(ref bns[26]);
            ResBox.ImgBnAdd(ref bns[27]);
            ResBox.ImgBnAdd(ref bns[28]);
            // panel6折扣
            ResBox.ImgBnAdd(ref bns[30]);
            ResBox.ImgBnAdd(ref bns[31]);
            ResBox.ImgBnAdd(ref bns[32]);
            ResBox.ImgBnAdd(ref bns[33]);
            // panel7
            ResBox.ImgBnAdd(ref bns[34]);
            ResBox.ImgBnAdd(ref bns[35]);
            // panel8
            ResBox.ImgBnAdd(ref bns[36]);
            ResBox.ImgBnAdd(ref bns[37]);
            ResBox.ImgBnAdd(ref bns[38]);
            ResBox.ImgBnAdd(ref bns[39]);
            ResBox.ImgBnAdd(ref bns[40]);
            ResBox.ImgBnAdd(ref bns[41]);
            // panel9
            ResBox.ImgBnAdd(ref bns[42]);
            ResBox.ImgBnAdd(ref bns[43]);

            // panel1管理費
            panel1.Controls.Add(bns[0]);
            panel1.Controls.Add(bns[1]);
            panel1.Controls.Add(bns[3]);
            // panel2清潔費            
            for (int n = 4; n < 6; n++)
                panel2.Controls.Add(bns[n]);
            // panel3預繳優惠 
            for (int n = 6; n < 17; n++)
                panel3.Controls.Add(bns[n]);
            // bns[18] is built under the panel4 heading but is added to panel3, and BnAcc case 18
            // runs panelSave3, so it acts as panel3's save button. At x 720 it relies on the
            // 871-pixel width that panel3 is given at the end of this method.
            panel3.Controls.Add(bns[18]);
            // panel4公設租金 
            for (int n = 19; n < 26; n++)
                panel4.Controls.Add(bns[n]);
            // panel5會議折扣   
            for (int n = 26; n < 29; n++)
                panel5.Controls.Add(bns[n]);
            // bns[30] is added to panel5 and saves it through panelSave5. The loop for slots 19 to
            // 25 just above puts bns[25] on panel4, where BnAcc case 25 runs panelSave4.
            panel5.Controls.Add(bns[30]);
            // panel6折扣               
            for (int n = 31; n < 36; n++)
                panel6.Controls.Add(bns[n]);
            // panel7
            for (int n = 36; n < 39; n++)
                panel7.Controls.Add(bns[n]);
            // panel8
            for (int n = 39; n < 42; n++)
                panel8.Controls.Add(bns[n]);
            // panel9
            for (int n = 42; n < 44; n++)
                panel9.Controls.Add(bns[n]);

            // Only slots 7 to 14, 27, 28 and 32 get SetOnOff(). These are the buttons whose
            // GetOnOffState is read by ForceSameDonMonth, panelSave3, panelSave5 and panelSave6;
            // every other button is only clicked.
            bns[7].SetOnOff();
            bns[8].SetOnOff();
            bns[9].SetOnOff();
            bns[10].SetOnOff();
            bns[11].SetOnOff();
            bns[12].SetOnOff();
            bns[13].SetOnOff();
            bns[14].SetOnOff();
            bns[27].SetOnOff();
            bns[28].SetOnOff();
            bns[32].SetOnOff();

            #region 修改
            // panel1修改
            bns2 = new ImgBn[15];
            // Each revision panel gets the same three buttons at the same positions, one at the
            // top right and two stacked below. BnAcc2 hides the panel for the first two and
            // deletes the stored revision for the third.
            bns2[0] = new ImgBn("public_c1", new Size(50, 28), new Point(598, 1));
            bns2[1] = new ImgBn("cost_d1", new Size(130, 50), new Point(498, 59));
            bns2[2] = new ImgBn("public_b4", new Size(130, 50), new Point(498, 119));
            // panel2修改
            bns2[3] = new ImgBn("public_c1", new Size(50, 28), new Point(598, 1));
            bns2[4] = new ImgBn("cost_d1", new Size(130, 50), new Point(498, 59));
            bns2[5] = new ImgBn("public_b4", new Size(130, 50), new Point(498, 119));
            // panel3修改
            bns2[6] = new ImgBn("public_c1", new Size(50, 28), new Point(598, 1));
            bns2[7] = new ImgBn("cost_d1", new Size(130, 50), new Point(498, 59));
            bns2[8] = new ImgBn("public_b4", new Size(130, 50), new Point(498, 119));
            // panel4修改
            bns2[9] = new ImgBn("public_c1", new Size(50, 28), new Point(598, 1));
            bns2[10] = new ImgBn("cost_d1", new Size(130, 50), new Point(498, 59));
            bns2[11] = new ImgBn("public_b4", new Size(130, 50), new Point(498, 119));
            // panel5修改
            bns2[12] = new ImgBn("public_c1", new Size(50, 28), new Point(598, 1));
            bns2[13] = new ImgBn("cost_d1", new Size(130, 50), new Point(498, 59));
            bns2[14] = new ImgBn("public_b4", new Size(130, 50), new Point(498, 119));

            // One loop both attaches BnAcc2, with the slot number as its string, and registers the
            // button, so every one of the fifteen bns2 slots must be created above it.
            for (int n = 0; n < 15; n++)
            {
                bns2[n].SetEvent(new TwoStringDelegate(BnAcc2), n.ToString());
                ResBox.ImgBnAdd(ref bns2[n]);
            }

            // The slots are split three per panel in order, matching the groups of three that
            // BnAcc2's cases assume.
            for (int n = 0; n < 3; n++)
                panel1f.Controls.Add(bns2[n]);
            for (int n = 3; n < 6; n++)
                panel2f.Controls.Add(bns2[n]);
            for (int n = 6; n < 9; n++)
                panel3f.Controls.Add(bns2[n]);
            for (int n = 9; n < 12; n++)
                panel4f.Controls.Add(bns2[n]);
            for (int n = 12; n < 15; n++)
                panel5f.Controls.Add(bns2[n]);

            #endregion

            // ImgBnRun receives "6.zip" only after every ImgBnAdd call above, and ImgBnInit
            // follows it.
            ResBox.ImgBnRun("6.zip");
            ResBox.ImgBnInit();

            // panel1 文字管理費
            txs = new TextBox[62];
            // Panel1 has two columns for the same four rows: txs[0] to txs[3] at x 225 hold fixed
            // totals, and txs[4] to txs[7] at x 384 hold per-area amounts. Row r pairs txs[r] with
            // txs[r+4] in the key-down handlers, in ConfigPanel1 and in panelSave1.
            txs[0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(225, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 1);
            txs[1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(225, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 2);
            txs[2] = ToolUI.MakeTextBox(new Size(150, 1), new Point(225, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 3);
            txs[3] = ToolUI.MakeTextBox(new Size(150, 1), new Point(225, 222), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 4);

            // The per-area column gets FormCfgs_KeyPressF2 and FormCfgs_TextChangedF2 further
            // down, so these are the only panel1 boxes kept to at most two decimal places.
            txs[4] = ToolUI.MakeTextBox(new Size(150, 1), new Point(384, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 5);
            txs[5] = ToolUI.MakeTextBox(new Size(150, 1), new Point(384, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 6);
            txs[6] = ToolUI.MakeTextBox(new Size(150, 1), new Point(384, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 7);
            txs[7] = ToolUI.MakeTextBox(new Size(150, 1), new Point(384, 222), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 8);

            // txs[8] shows the rounding text. ConfigPanel1 fills it from GlobalState.nukeVer,
            // SetNuke fills it from FormCfgHelp.nukeVer, and Panel7Acc writes its label here when
            // p7useFor is 1. txs[10] is panel1's year/month box, which panelSave1 requires.
            txs[8] = ToolUI.MakeTextBox(new Size(106, 1), new Point(66, 301), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 226, 226, 226), 14f, 1, true, false, 2, 5);
            txs[10] = ToolUI.MakeTextBox(new Size(150, 1), new Point(225, 301), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6);

            // panel2 文字清潔費
            txs[11] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 1);
            // Panel2 has five charge boxes, txs[11] to txs[15], one per parking type in page order
            // (一般平面, 平面子母, 機械升降, 機械循環, 機車位), with txs[16] below them for the year/month.
            txs[12] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 2);
            txs[13] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 3);
            txs[14] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 221), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 4);
            txs[15] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 270), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 5);
            txs[16] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 321), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 6);

            // panel3 文字優惠
            txs[17] = ToolUI.MakeTextBox(new Size(110, 1), new Point(109, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 2, 1);
            // Panel3 has one row per tier with three boxes each: txs[17+3i] months, txs[18+3i]
            // fixed reduction and txs[19+3i] rate, for i from 0 to 3 at y 74, 123, 172 and 221.
            // ConfigPanel3 and panelSave3 walk the same stride of three.
            txs[18] = ToolUI.MakeTextBox(new Size(125, 1), new Point(293, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 2);
            txs[19] = ToolUI.MakeTextBox(new Size(125, 1), new Point(427, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 4, 3);

            txs[20] = ToolUI.MakeTextBox(new Size(110, 1), new Point(109, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 2, 4);
            txs[21] = ToolUI.MakeTextBox(new Size(125, 1), new Point(293, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 5);
            txs[22] = ToolUI.MakeTextBox(new Size(125, 1), new Point(427, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 4, 6);

            txs[23] = ToolUI.MakeTextBox(new Size(110, 1), new Point(109, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 2, 7);
            txs[24] = ToolUI.MakeTextBox(new Size(125, 1), new Point(293, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 8);
            txs[25] = ToolUI.MakeTextBox(new Size(125, 1), new Point(427, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 4, 9);

            txs[26] = ToolUI.MakeTextBox(new Size(110, 1), new Point(109, 221), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 2, 10);
            txs[27] = ToolUI.MakeTextBox(new Size(125, 1), new Point(293, 221), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 11);
            txs[28] = ToolUI.MakeTextBox(new Size(125, 1), new Point(427, 221), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 4, 12);

            // txs[32] is panel3's year/month box, which panelSave3 sends as data[23].
            txs[32] = ToolUI.MakeTextBox(new Size(150, 1), new Point(109, 301), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6);

            // panel4 文字公設租金
            txs[33] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 1);
            // Panel4 uses every third slot, txs[33], 36, 39, 42 and 45, for its five parking types
            // and txs[48] for the year/month. The slots between stay null, and the add loop skips
            // them.
            txs[36] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 4);
            txs[39] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 172), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 7);
            txs[42] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 221), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 7);
            txs[45] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 270), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8, 10);
            txs[48] = ToolUI.MakeTextBox(new Size(190, 1), new Point(264, 321), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6);

            // panel5 文字會議折扣
            txs[49] = ToolUI.MakeTextBox(new Size(126, 1), new Point(292, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 1);
            // Panel5's on-site row is txs[49] (amount) and txs[50] (months), and its proxy row is
            // txs[51] and txs[52], as ConfigPanel5f labels them. txs[54], created further down
            // under the panel6 heading, falls in the loop for slots 49 to 55 and so sits on
            // panel5, where panelSave5 sends it as data[7].
            txs[50] = ToolUI.MakeTextBox(new Size(110, 1), new Point(427, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 2);

            txs[51] = ToolUI.MakeTextBox(new Size(126, 1), new Point(292, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 3);
            txs[52] = ToolUI.MakeTextBox(new Size(110, 1), new Point(427, 123), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 4);

            // panel6 文字折扣
            txs[54] = ToolUI.MakeTextBox(new Size(150, 1), new Point(109, 301), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 8);

            // txs[56] is the discount name that panelSave6 requires. txs[57] and txs[58] below are
            // the amount and months pair that empty each other when typed in, and txs[59] shows
            // the rounding label that ConfigPanel6 and Panel7Acc write.
            txs[56] = ToolUI.MakeTextBox(new Size(309, 1), new Point(268, 74), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 20, 1, 1);

            txs[57] = ToolUI.MakeTextBox(new Size(125, 1), new Point(293, 187), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 2);
            txs[58] = ToolUI.MakeTextBox(new Size(110, 1), new Point(427, 187), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 3);

            txs[59] = ToolUI.MakeTextBox(new Size(106, 1), new Point(109, 301), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 2, 6, 0, 0);

            // panel1 管理費keydown
            txs[0].KeyDown += new KeyEventHandler(txs_KeyDown);
            // txs_KeyDown is attached here, before the pairing handlers further down, so on a
            // shared box it runs first. Enter moves focus, and most pairing handlers then see
            // Enter and leave the partner box alone.
            txs[1].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[2].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[4].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[5].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[6].KeyDown += new KeyEventHandler(txs_KeyDown);
            // panel2清潔費
            txs[11].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[12].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[13].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[14].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[15].KeyDown += new KeyEventHandler(txs_KeyDown);
            // panel3預繳優惠         
            txs[17].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[18].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[20].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[21].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[23].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[24].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[26].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[27].KeyDown += new KeyEventHandler(txs_KeyDown);
            // panel4公設租金
            txs[33].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[36].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[39].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[42].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[45].KeyDown += new KeyEventHandler(txs_KeyDown);
            // panel5會議折扣
            txs[49].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[51].KeyDown += new KeyEventHandler(txs_KeyDown);
            // panel6折扣
            txs[56].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[57].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[58].KeyDown += new KeyEventHandler(txs_KeyDown);


            // panel1
            for (int n = 0; n < 11; n++)
                if (txs[n] != null)
                    panel1.Controls.Add(txs[n]);
            // panel2            
            for (int n = 11; n < 17; n++)
                if (txs[n] != null)
                    panel2.Controls.Add(txs[n]);
            // panel3
            for (int n = 17; n < 33; n++)
                if (txs[n] != null)
                    panel3.Controls.Add(txs[n]);
            // panel4
            for (int n = 33; n < 49; n++)
                if (txs[n] != null)
                    panel4.Controls.Add(txs[n]);
            // panel5
            for (int n = 49; n < 56; n++)
                if (txs[n] != null)
                    panel5.Controls.Add(txs[n]);
            // panel6
            for (int n = 56; n < 62; n++)
                if (txs[n] != null)
                    panel6.Controls.Add(txs[n]);

            // txs[0] to txs[3] accept digits and one '.'. Even so, panelSave1 reads a filled fixed
            // box with GetNumIntNoErr, while the per-area boxes are read with GetNumDoubleNoErr.
            for (int n = 0; n < 4; n++)
                txs[n].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            for (int n = 4; n < 8; n++)
            {
                txs[n].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPressF2);
                txs[n].TextChanged += new EventHandler(FormCfgs_TextChangedF2);
            }
            // The tiers' month, amount and rate boxes, txs[17] to txs[28], all share the filter of
            // digits and one decimal point.
            for (int n = 17; n < 29; n++)
                txs[n].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[33].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[36].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[39].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[42].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[45].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            for (int n = 49; n < 52; n++)
                txs[n].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            // panel6折扣
            txs[57].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[58].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);

            // The year/month boxes of panels 1 to 5 (txs[10], 16, 32, 48 and 54) take digits,
            // control keys and one '/', and nothing else.
            txs[10].KeyPress += new KeyPressEventHandler(FormCfgsMonth_KeyPress);
            txs[16].KeyPress += new KeyPressEventHandler(FormCfgsMonth_KeyPress);
            txs[32].KeyPress += new KeyPressEventHandler(FormCfgsMonth_KeyPress);
            txs[48].KeyPress += new KeyPressEventHandler(FormCfgsMonth_KeyPress);
            txs[54].KeyPress += new KeyPressEventHandler(FormCfgsMonth_KeyPress);

            // KeyDown
            // panel1
            txs[0].KeyDown += new KeyEventHandler(FormCfgsP1_1_KeyDown);
            txs[1].KeyDown += new KeyEventHandler(FormCfgsP1_2_KeyDown);
            txs[2].KeyDown += new KeyEventHandler(FormCfgsP1_3_KeyDown);
            txs[3].KeyDown += new KeyEventHandler(FormCfgsP1_4_KeyDown);
            txs[4].KeyDown += new KeyEventHandler(FormCfgsP1_5_KeyDown);
            txs[5].KeyDown += new KeyEventHandler(FormCfgsP1_6_KeyDown);
            txs[6].KeyDown += new KeyEventHandler(FormCfgsP1_7_KeyDown);
            txs[7].KeyDown += new KeyEventHandler(FormCfgsP1_8_KeyDown);
            // panel3
            txs[18].KeyDown += new KeyEventHandler(FormCfgsP3_1_KeyDown);
            txs[19].KeyDown += new KeyEventHandler(FormCfgsP3_2_KeyDown);
            txs[21].KeyDown += new KeyEventHandler(FormCfgsP3_3_KeyDown);
            txs[22].KeyDown += new KeyEventHandler(FormCfgsP3_4_KeyDown);
            txs[24].KeyDown += new KeyEventHandler(FormCfgsP3_5_KeyDown);
            txs[25].KeyDown += new KeyEventHandler(FormCfgsP3_6_KeyDown);
            txs[27].KeyDown += new KeyEventHandler(FormCfgsP3_7_KeyDown);
            txs[28].KeyDown += new KeyEventHandler(FormCfgsP3_8_KeyDown);
            // panel5
            txs[49].KeyDown += new KeyEventHandler(FormCfgsP5_1_KeyDown);
            txs[50].KeyDown += new KeyEventHandler(FormCfgsP5_2_KeyDown);
            txs[51].KeyDown += new KeyEventHandler(FormCfgsP5_3_KeyDown);
            txs[52].KeyDown += new KeyEventHandler(FormCfgsP5_4_KeyDown);
            // panel6
            txs[57].KeyDown += new KeyEventHandler(FormCfgsP6_1_KeyDown);
            txs[58].KeyDown += new KeyEventHandler(FormCfgsP6_2_KeyDown);

            // Q錢號
            txs[11].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            // The five panel2 charge boxes get their digit filter here. txs[16], the panel2
            // year/month box, already has the '/' filter above.
            txs[12].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[13].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[14].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);
            txs[15].KeyPress += new KeyPressEventHandler(FormCfgs_KeyPress);


            #region 修改填寫
            // Fifty slots are needed because panel5f's boxes end at slot 48.
            txs2 = new TextBox[50];
            // panel1修改
            txs2[0] = ToolUI.MakeTextBox(new Size(547, 1), new Point(4, 4), Color.FromArgb(255, 229, 226, 68), Color.FromArgb(255, 135, 89, 148), 14f, 2, true, false, 2, 40);
            // In each revision panel the first box (txs2[0], 7, 13, 33 and 44) is a wide heading
            // at the top, filled with a stored value followed by "更新-" and the setting name. The
            // narrower boxes below show one stored value each.
            txs2[1] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[2] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[3] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 127), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[4] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 158), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[5] = ToolUI.MakeTextBox(new Size(110, 1), new Point(26, 256), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            // panel2修改
            txs2[7] = ToolUI.MakeTextBox(new Size(547, 1), new Point(4, 4), Color.FromArgb(255, 229, 226, 68), Color.FromArgb(255, 135, 89, 148), 14f, 2, true, false, 2, 40);
            txs2[8] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[9] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[10] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 127), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[11] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 158), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[12] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 189), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            // panel3修改
            txs2[13] = ToolUI.MakeTextBox(new Size(547, 1), new Point(4, 4), Color.FromArgb(255, 229, 226, 68), Color.FromArgb(255, 135, 89, 148), 14f, 2, true, false, 2, 40);
            // Panel3f is a four-by-four grid. For tier n, txs2[14+4n] shows the months,
            // txs2[15+4n] the reduction or rate, txs2[16+4n] the parking flag and txs2[17+4n] the
            // start month, which is the stride of four that ConfigPanel3f writes with.
            txs2[14] = ToolUI.MakeTextBox(new Size(100, 1), new Point(26, 65), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[15] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[16] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 65), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[17] = ToolUI.MakeTextBox(new Size(100, 1), new Point(373, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);

            txs2[18] = ToolUI.MakeTextBox(new Size(100, 1), new Point(26, 96), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[19] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[20] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 96), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[21] = ToolUI.MakeTextBox(new Size(100, 1), new Point(373, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);

            txs2[22] = ToolUI.MakeTextBox(new Size(100, 1), new Point(26, 127), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[23] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 127), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[24] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 127), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[25] = ToolUI.MakeTextBox(new Size(100, 1), new Point(373, 127), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);

            txs2[26] = ToolUI.MakeTextBox(new Size(100, 1), new Point(26, 158), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[27] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 158), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[28] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 158), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[29] = ToolUI.MakeTextBox(new Size(100, 1), new Point(373, 158), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            // panel4修改
            txs2[33] = ToolUI.MakeTextBox(new Size(547, 1), new Point(4, 4), Color.FromArgb(255, 229, 226, 68), Color.FromArgb(255, 135, 89, 148), 14f, 2, true, false, 2, 40);
            // Panel4f uses only the even slots 34 to 42 for its five values, so they are added one
            // by one below instead of by a loop.
            txs2[34] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[36] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[38] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 127), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[40] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 158), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[42] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 189), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            // panel5修改
            txs2[44] = ToolUI.MakeTextBox(new Size(547, 1), new Point(4, 4), Color.FromArgb(255, 229, 226, 68), Color.FromArgb(255, 135, 89, 148), 14f, 2, true, false, 2, 40);
            // Panel5f shows the on-site row in txs2[45] and txs2[46] and the proxy row in txs2[47]
            // and txs2[48]; the second box of each row holds the parking flag.
            txs2[45] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 65), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[46] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 65), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[47] = ToolUI.MakeTextBox(new Size(120, 1), new Point(135, 96), Color.FromArgb(255, 59, 154, 108), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);
            txs2[48] = ToolUI.MakeTextBox(new Size(100, 1), new Point(264, 96), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, 2, 12);


            // panel1修改
            for (int n = 0; n < 6; n++)
                panel1f.Controls.Add(txs2[n]);
            // panel2修改
            for (int n = 7; n < 13; n++)
                panel2f.Controls.Add(txs2[n]);
            // panel3修改
            for (int n = 13; n < 30; n++)
                panel3f.Controls.Add(txs2[n]);
            // panel4修改
            panel4f.Controls.Add(txs2[33]);
            panel4f.Controls.Add(txs2[34]);
            panel4f.Controls.Add(txs2[36]);
            panel4f.Controls.Add(txs2[38]);
            panel4f.Controls.Add(txs2[40]);
            panel4f.Controls.Add(txs2[42]);
            // panel5修改
            for (int n = 44; n < 49; n++)
                panel5f.Controls.Add(txs2[n]);
            #endregion

            // All fourteen panels start hidden. ShowPanel and ShowPanelSub are the only methods
            // that show one again.
            panel1.Hide();
            panel2.Hide();
            panel3.Hide();
            panel4.Hide();
            panel5.Hide();
            panel6.Hide();
            panel7.Hide();
            panel8.Hide();
            panel9.Hide();
            panel1f.Hide();
            panel2f.Hide();
            panel3f.Hide();
            panel4f.Hide();
            panel5f.Hide();

            // 在此要配置各panel的size及位置屬性 變動才會生效
            panel1.Size = new Size(708, 454);
            // These sizes replace the designer's, which are around 200 pixels wide. Panels 3, 5
            // and 6 are 871 wide to hold buttons placed near x 720 and x 820, and panel3, at 485,
            // is the tallest of the six.
            panel2.Size = new Size(708, 454);
            panel3.Size = new Size(871, 485);
            panel4.Size = new Size(708, 454);
            panel5.Size = new Size(871, 454);
            panel6.Size = new Size(871, 454);

            // Panel4 sits at (524, 198), slightly higher than the others at y 223.
            panel1.Location = new Point(606, 223);
            panel2.Location = new Point(606, 223);
            panel3.Location = new Point(521, 223);
            panel4.Location = new Point(524, 198);
            panel5.Location = new Point(521, 223);
            panel6.Location = new Point(521, 223);

            // All five revision panels share one size and one position, so they overlap exactly,
            // and _ShowPanel hides every one before showing another.
            panel1f.Size = new Size(649, 303);
            panel2f.Size = new Size(649, 303);
            panel3f.Size = new Size(649, 303);
            panel4f.Size = new Size(649, 303);
            panel5f.Size = new Size(649, 303);

            panel1f.Location = new Point(635, 299);
            panel2f.Location = new Point(635, 299);
            panel3f.Location = new Point(635, 299);
            panel4f.Location = new Point(635, 299);
            panel5f.Location = new Point(635, 299);
        }
        /// <summary>
        /// Allows control keys such as Backspace, digits and one '.', judged against the current
        /// Text only. Example: with "12.5" in the box a typed '.' is refused. The two-decimal limit
        /// is left to FormCfgs_TextChangedF2.
        /// </summary>
        private void FormCfgs_KeyPressF2(object sender, KeyPressEventArgs e)
        {
            // Allow control characters (like backspace) and digits
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            // Check if there's already a decimal point and only allow one
            if (e.KeyChar == '.' && (sender as TextBox).Text.Contains("."))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The trim runs after every change, typed or pasted. Example: "3.14159" splits into "3"
        /// and "14159" and is rewritten as "3.14", with the caret moved to the end. Writing Text
        /// raises TextChanged again, but the second pass finds only two decimals and stops.
        /// </summary>
        private void FormCfgs_TextChangedF2(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;

            // Ensure only two digits after the decimal
            if (textBox.Text.Contains("."))
            {
                var parts = textBox.Text.Split('.');
                if (parts.Length > 1 && parts[1].Length > 2)
                {
                    textBox.Text = parts[0] + "." + parts[1].Substring(0, 2);
                    textBox.SelectionStart = textBox.Text.Length; // Move cursor to the end
                }
            }
        }
        /// <summary>
        /// Uses the same key filter as FormCfgs_KeyPressF2, but no decimal trimming is attached
        /// alongside it, so boxes with this handler take any number of digits after the point.
        /// </summary>
        private void FormCfgs_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar)
            && e.KeyChar != '.')
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.'
                && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }

        }
        /// <summary>
        /// Takes digits, control keys and a single '/'; a second '/' is refused while one is
        /// already in the text. The format is then checked by SqlFunc.CheckRocYMForFutrue in
        /// panelSave1, panelSave2 and panelSave3, and only by length in panelSave4.
        /// </summary>
        private void FormCfgsMonth_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
            && !char.IsDigit(e.KeyChar)
            && e.KeyChar != '/')
            {
                e.Handled = true;
            }

            // only allow one slash
            if (e.KeyChar == '/'
                && (sender as TextBox).Text.IndexOf('/') > -1)
            {
                e.Handled = true;
            }
        }
        // panel1管理費
        private void FormCfgsP1_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Each key down in a fixed box empties its per-area partner, and the reverse. The
            // pairs are (0,4), (1,5), (2,6) and (3,7), so while editing only one box of a row
            // keeps a value. Enter, used to move to the next box, does not count.
            if (e.KeyCode != Keys.Return) txs[4].Text = "";
        }
        private void FormCfgsP1_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[5].Text = "";
        }
        private void FormCfgsP1_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[6].Text = "";
        }
        private void FormCfgsP1_4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[7].Text = "";
        }
        private void FormCfgsP1_5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[0].Text = "";
        }
        private void FormCfgsP1_6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[1].Text = "";
        }
        private void FormCfgsP1_7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[2].Text = "";
        }
        private void FormCfgsP1_8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[3].Text = "";
        }
        // panel3預繳優惠
        private void FormCfgsP3_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Within a panel3 tier, the amount box (18, 21, 24, 27) and the rate box (19, 22, 25,
            // 28) empty each other on any key down but Enter. ConfigPanel3f shows the rate when the amount
            // is empty.
            if (e.KeyCode != Keys.Return) txs[19].Text = "";
        }
        private void FormCfgsP3_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[18].Text = "";
        }
        private void FormCfgsP3_3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[22].Text = "";
        }
        private void FormCfgsP3_4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[21].Text = "";
        }

        private void FormCfgsP3_5_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[25].Text = "";
        }
        private void FormCfgsP3_6_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[24].Text = "";
        }
        private void FormCfgsP3_7_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[28].Text = "";
        }
        private void FormCfgsP3_8_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[27].Text = "";
        }
        // panel5 會議折扣
        private void FormCfgsP5_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Typing in the on-site amount empties the on-site months and switches the row's
            // parking toggle off with SetOptNot. Enter returns early, so moving focus changes
            // nothing. BnAcc case 27 keeps the same rule from the toggle's side.
            if (e.KeyCode == Keys.Return) return;
            txs[50].Text = "";
            bns[27].SetOptNot();
        }
        private void FormCfgsP5_2_KeyDown(object sender, KeyEventArgs e)
        {
            // The reverse direction only empties the amount and leaves bns[27] as it is.
            if (e.KeyCode != Keys.Return) txs[49].Text = "";
        }
        private void FormCfgsP5_3_KeyDown(object sender, KeyEventArgs e)
        {
            // The proxy row follows the on-site row: typing an amount empties txs[52] and turns
            // bns[28] off.
            if (e.KeyCode == Keys.Return) return;
            txs[52].Text = "";
            bns[28].SetOptNot();
        }
        /// <summary>
        /// There is no Enter check here, so every key down in txs[52], Enter included, empties
        /// txs[51].
        /// </summary>
        private void FormCfgsP5_4_KeyDown(object sender, KeyEventArgs e)
        {
            txs[51].Text = "";
        }
        // panel6、優惠名稱 折扣
        private void FormCfgsP6_1_KeyDown(object sender, KeyEventArgs e)
        {
            // Likewise any key down in txs[57], Enter included, empties txs[58]; txs[58]'s own
            // handler below skips Enter.
            txs[58].Text = "";
        }
        private void FormCfgsP6_2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return) txs[57].Text = "";
        }
        /// <summary>
        /// SetNuke is public. It copies FormCfgHelp.nukeVer into txs[8] and then rebuilds the page.
        /// </summary>
        public void SetNuke()
        {
            txs[8].Text = FormCfgHelp.nukeVer;
            UpdateHtml();
        }
        /*--------------------------------------------------------------------*/

        #endregion

        #region 對外功能------------------------------------------------------
        public delegate void DoFunc(int n);
        /// <summary>
        /// ShowPanel uses Invoke, so _ShowPanel always runs on the form's UI thread and the caller
        /// waits until it finishes. Invoke needs the window handle to exist, so the form must
        /// already have been created.
        /// </summary>
        public void ShowPanel(int n)
        {
            this.Invoke(new DoFunc(_ShowPanel), n);
        }
        /// <summary>
        /// _ShowPanel hides every panel first, then loads and shows the one for n: 1 to 6 open the
        /// edit panels and 11 to 15 the revision panels. For 26 only the two useFor fields change,
        /// 7 to 10 only hide, and any other n hides everything and leaves the useFor fields as they
        /// were.
        /// </summary>
        public void _ShowPanel(int n)
        {
            panel1.Hide();
            panel2.Hide();
            panel3.Hide();
            panel4.Hide();
            panel5.Hide();
            panel6.Hide();
            panel7.Hide();
            panel8.Hide();
            panel9.Hide();

            panel1f.Hide();
            panel2f.Hide();
            panel3f.Hide();
            panel4f.Hide();
            panel5f.Hide();

            switch (n)
            {
                // The ConfigPanel call comes before Show, so the panel appears already holding the
                // stored values instead of whatever was left from its last use.
                case 1:
                    ConfigPanel1();
                    panel1.Show();
                    p7useFor = 1;
                    p8useFor = 1;
                    break;
                case 2:
                    ConfigPanel2();
                    panel2.Show();
                    p7useFor = 2;
                    p8useFor = 2;
                    break;
                case 3:
                    ConfigPanel3();
                    panel3.Show();
                    p7useFor = 3;
                    p8useFor = 3;
                    break;
                case 4:
                    ConfigPanel4();
                    panel4.Show();
                    p7useFor = 4;
                    p8useFor = 4;
                    break;
                case 5:
                    ConfigPanel5();
                    panel5.Show();
                    p7useFor = 5;
                    p8useFor = 5;
                    break;
                case 6:
                    ConfigPanel6();
                    panel6.Show();
                    p7useFor = 6;
                    p8useFor = 6;
                    break;

                // Cases 11 to 15 match the sp(11) to sp(15) images that the HtmlMakePanel methods
                // add only when their stored revision value is not empty.
                case 11:
                    ConfigPanel1f();
                    panel1f.Show();
                    p7useFor = 11;
                    p8useFor = 11;
                    break;
                case 12:
                    ConfigPanel2f();
                    panel2f.Show();
                    p7useFor = 12;
                    p8useFor = 12;
                    break;
                case 13:
                    ConfigPanel3f();
                    panel3f.Show();
                    p7useFor = 13;
                    p8useFor = 13;
                    break;
                case 14:
                    ConfigPanel4f();
                    panel4f.Show();
                    p7useFor = 14;
                    p8useFor = 14;
                    break;
                case 15:
                    ConfigPanel5f();
                    panel5f.Show();
                    p7useFor = 15;
                    p8useFor = 15;
                    break;

                // Case 26 matches sp(26) from HtmlMakePanel6. It records 26 for the pickers but
                // loads and shows nothing.
                case 26:
                    p7useFor = 26;
                    p8useFor = 26;
                    break;
                case 7:                    
                    break;
                case 8:                    
                    break;
                case 9:                    
                    break;
                case 10:
                    break;
            }
        }


        /// <summary>
        /// CloseAll moves the form to x 10000 instead of hiding or closing it, so the form, its
        /// panels and the web view stay alive; ShowWindow brings it back to (0, 140).
        /// </summary>
        public void CloseAll()
        {
            this.Location = new Point(10000, 0);
        }

        public void ShowWindow()
        {
            // The page is rebuilt before the form returns on screen, so the summary is regenerated
            // from storage each time the window is shown; if the web view is not ready yet, the
            // call does nothing.
            UpdateHtml();
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();

        }
        #endregion

        #region private 功能--------------------------------------------------
        /// <summary>
        /// Hides the same fourteen panels as _ShowPanel but leaves p7useFor and p8useFor unchanged.
        /// </summary>
        void ClosePanel()
        {
            panel1.Hide();
            panel2.Hide();
            panel3.Hide();
            panel4.Hide();
            panel5.Hide();
            panel6.Hide();
            panel7.Hide();
            panel8.Hide();
            panel9.Hide();

            panel1f.Hide();
            panel2f.Hide();
            panel3f.Hide();
            panel4f.Hide();
            panel5f.Hide();
        }

        #region 這個視窗的功能 ---------------------------           
        /// <summary>
        /// BnAcc receives the bns slot number as text in t; arp is not read. Save cases call a
        /// panelSave method, cancel cases hide panels, and picker cases pass 0, 1 or 2 to Panel7Acc
        /// or Panel8Acc.
        /// </summary>
        void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // panel1取消
                case 0:
                    ClosePanel();
                    break;
                // panel1四捨五入
                case 1:
                    panel7.Location = new Point(800, 460);
                    ShowPanelSub(1);
                    break;
                //panel3  優惠減至選單
                case 2:
                    panel8.Location = new Point(866, 378);
                    ShowPanelSub(2);
                    break;
                // panel1 存檔
                case 3:
                    panelSave1();
                    break;
                // panel2 取消
                case 4:
                    ClosePanel();
                    break;
                // panel2 存檔
                case 5:
                    panelSave2();
                    break;
                // panel3 取消
                case 6:
                    ClosePanel();
                    break;

                // panel3 連月
                case 7:
                    // Cases 7, 9, 11 and 13 do nothing more here; panelSave3 reads the state of
                    // these toggles directly.
                    break;
                case 8:
                    // A click on any start-month toggle makes all four follow it through
                    // ForceSameDonMonth, so the four tiers always share one start-month setting.
                    ForceSameDonMonth(8);
                    break;
                // panel3 滿額
                case 9:
                    break;
                case 10:
                    ForceSameDonMonth(10);
                    break;
                // panel3 比例
                case 11:
                    break;
                case 12:
                    ForceSameDonMonth(12);
                    break;
                // panel3 坪數
                case 13:
                    break;
                case 14:
                    ForceSameDonMonth(14);
                    break;
                // panel3  優惠減至選單
                case 15:
                    panel9.Location = new Point(500, 300);
                    ShowPanelSub(0);
                    break;
                // panel4 四捨五入
                case 16:
                    panel7.Location = new Point(740, 460);
                    ShowPanelSub(1);
                    break;
                //panel4 折扣減至選單
                case 17:
                    panel8.Location = new Point(866, 378);
                    ShowPanelSub(2);
                    break;
                // panel3 存檔
                case 18:
                    panelSave3();
                    break;
                // panel4 取消
                case 19:
                    panel4.Hide();
                    break;
                case 20:
                    break;
                case 21:
                    break;
                case 22:
                    break;
                case 23:
                    break;
                case 24:
                    break;
                // panel4 存檔
                case 25:
                    panelSave4();
                    break;
                // panel5 取消
                case 26:
                    ClosePanel();
                    break;
                // panel5 現場
                case 27:
                    // If GetNumIntNoErr returns a positive number for txs[49], the toggle is
                    // switched back off. Example: with "200" in the amount box a click on bns[27]
                    // leaves it off, while with the box empty the toggle can stay on. Together
                    // with FormCfgsP5_1_KeyDown this keeps the parking flag off while an amount is
                    // entered.
                    int a1 = SqlFunc.GetNumIntNoErr(txs[49].Text);
                    if (a1 > 0) bns[27].SetOptNot();
                    break;
                // panel5 委託
                case 28:
                    int a2 = SqlFunc.GetNumIntNoErr(txs[51].Text);
                    if (a2 > 0) bns[28].SetOptNot();
                    break;
                // panel5 四捨五入
                case 29:
                    panel7.Location = new Point(866, 378);
                    ShowPanelSub(1);
                    break;
                // panel5 存檔
                case 30:
                    // ClosePanel runs after panelSave5 whether or not the save passed its checks,
                    // since panelSave5 never closes the panel itself.
                    panelSave5();
                    ClosePanel();
                    break;
                // panel6 取消 
                case 31:
                    ClosePanel();
                    break;
                // panel折扣
                case 32:
                    break;
                // panel6 四捨五入
                case 33:
                    panel7.Location = new Point(866, 378);
                    ShowPanelSub(1);
                    break;
                // panel6 存檔
                case 34:
                    panelSave6();
                    ClosePanel();
                    break;
                // panel6 刪除 
                case 35:
                    // Deleting removes the stored panel6 discount and hides panel6, and the page
                    // is then rebuilt.
                    SqliteFunc.DelCfgRe6();
                    panel6.Hide();
                    UpdateHtml();
                    break;
                // panel7四捨五入
                case 36:
                    Panel7Acc(0);
                    break;
                // panel7無條件進位
                case 37:
                    Panel7Acc(1);
                    break;
                // panel7無條件捨去
                case 38:
                    Panel7Acc(2);
                    break;
                // panel8 無
                case 39:
                    Panel8Acc(0);
                    break;
                // panel8 減至0
                case 40:
                    Panel8Acc(1);
                    break;
                // panel8 減至0或5
                case 41:
                    Panel8Acc(2);
                    break;
                // 以單月
                case 42:
                    panel9.Hide();
                    txs[29].Text = "以單月";

                    break;
                // 以坪數
                case 43:
                    panel9.Hide();
                    txs[29].Text = "以坪數";
                    break;
            }
        }
        /// <summary>
        /// Reads the state that bns[bnNo] reports when the click is handled and copies it to all
        /// four start-month toggles: state 1 calls SetOpted on each, and any other state calls
        /// SetOptNot. Example: pressing bns[10] while it reports 1 sets bns[8], 10, 12 and 14 with
        /// SetOpted.
        /// </summary>
        void ForceSameDonMonth(int bnNo)
        {
            bool r = false;
            if (bns[bnNo].GetOnOffState() == 1)
                r = true;
            if (r)
            {
                bns[8].SetOpted();
                bns[10].SetOpted();
                bns[12].SetOpted();
                bns[14].SetOpted();
            }
            else
            {
                bns[8].SetOptNot();
                bns[10].SetOptNot();
                bns[12].SetOptNot();
                bns[14].SetOptNot();
            }
        }
        /// <summary>
        /// BnAcc2 receives the bns2 slot number in t. For revision panel k (k from 1 to 5), slots
        /// 3(k−1) and 3(k−1)+1 only hide it, and slot 3(k−1)+2 deletes the stored revision with
        /// SqliteFunc.DelCfgReN, hides the panel and rebuilds the page.
        /// </summary>
        void BnAcc2(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // panel1 取消
                case 0:
                    panel1f.Hide();
                    break;
                // panel1 關閉
                case 1:
                    panel1f.Hide();
                    break;
                // panel1 刪除
                case 2:
                    SqliteFunc.DelCfgRe1();
                    panel1f.Hide();
                    UpdateHtml();
                    break;

                // panel2 取消
                case 3:
                    panel2f.Hide();
                    break;
                // panel2 關閉
                case 4:
                    panel2f.Hide();
                    break;
                // panel2 刪除
                case 5:
                    SqliteFunc.DelCfgRe2();
                    panel2f.Hide();
                    UpdateHtml();
                    break;

                // panel3 取消
                case 6:
                    panel3f.Hide();
                    break;                
                // panel3 關閉
                case 7:
                    panel3f.Hide();
                    break;
                // panel3 刪除
                case 8:
                    SqliteFunc.DelCfgRe3();
                    panel3f.Hide();
                    UpdateHtml();
                    break;

                // panel4 取消
                case 9:
                    panel4f.Hide();
                    break;
                // panel4 關閉
                case 10:
                    panel4f.Hide();
                    break;
                // panel4 刪除
                case 11:
                    SqliteFunc.DelCfgRe4();
                    panel4f.Hide();
                    UpdateHtml();
                    break;

                // panel5 取消
                case 12:
                    panel5f.Hide();
                    break;
                // panel5 關閉
                case 13:
                    panel5f.Hide();
                    break;
                // panel5 刪除
                case 14:
                    SqliteFunc.DelCfgRe5();
                    panel5f.Hide();
                    UpdateHtml();
                    break;
            }
        }
        /// <summary>
        /// Panel7Acc stores the choice in p7opt before anything else, then picks a label and writes
        /// it into the box for the panel recorded in p7useFor: 1 goes to txs[8], 5 to txs[53] and 6
        /// to txs[59]. For 3 and every other value no label is written, but p7opt still keeps the
        /// choice for the next save.
        /// </summary>
        void Panel7Acc(int n)
        {
            p7opt = n;
            string t = "請選擇";
            switch (p7opt)
            {
                case 0:
                    t = "四捨五入";
                    break;
                case 1:
                    t = "無條件進位";
                    break;
                case 2:
                    t = "無條件捨去";
                    break;
            }
            switch (p7useFor)
            {
                case 1:
                    txs[8].Text = t;
                    break;
                case 3:
                    break;
                case 5:
                    txs[53].Text = t;
                    break;
                case 6:
                    txs[59].Text = t;
                    break;
            }
            panel7.Hide();
        }
        /// <summary>
        /// Works like Panel7Acc with p8opt and p8useFor, writing the label to txs[9] for panel 1
        /// and txs[31] for panel 3 and nowhere else, then hides panel8.
        /// </summary>
        void Panel8Acc(int n)
        {
            p8opt = n;
            string t = "請選擇";
            switch (p8opt)
            {
                case 0:
                    t = "無";
                    break;
                case 1:
                    t = "減至0";
                    break;
                case 2:
                    t = "減至0或5";
                    break;
            }
            switch (p8useFor)
            {
                case 1:
                    txs[9].Text = t;
                    break;
                case 3:
                    txs[31].Text = t;
                    break;
            }
            panel8.Hide();
        }
        // Enter 跳至下一欄
        void txs_KeyDown(object sender, KeyEventArgs e)
        {
            // SelectNextControl is called with forward, tab-stop-only, nested and wrap all true,
            // so Enter moves focus to the next tab stop in the form and wraps to the first one
            // after the last.
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion

        #region 各panel功能
        /// <summary>
        /// ShowPanelSub hides the three picker panels and then shows at most one: 0 shows panel9, 2
        /// shows panel8, and 1 opens FormCfgHelp's window with false and leaves panel7 hidden. Any
        /// other n only hides.
        /// </summary>
        void ShowPanelSub(int n)
        {
            panel7.Hide();
            panel8.Hide();
            panel9.Hide();
            switch (n)
            {
                case 0:
                    panel9.Show();
                    break;
                case 1:
                    FormCfgHelp.ShowWindow(false);
                    break;
                case 2:
                    panel8.Show();
                    break;                
            }
        }
        // panel1管理費
        void ConfigPanel1()
        {
            // res[0] to res[3] are the four amounts, res[4] to res[7] their kind flags, res[8] the
            // rounding choice and res[9] the reduce choice. A flag of "0" puts the amount in the
            // per-area column and empties the fixed box, and any other flag does the reverse.
            // Example: res[5] "0" with res[1] "35" gives txs[5] "35" and txs[1] "".
            string[] res = SqliteFunc.GetCfgPanel1();

            //管理費
            if (res[4] == "0")
            {
                txs[4].Text = res[0];
                txs[0].Text = "";
            }
            else
            {
                txs[0].Text = res[0];
                txs[4].Text = "";
            }
            //店面
            if (res[5] == "0")
            {
                txs[5].Text = res[1];
                txs[1].Text = "";

            }
            else
            {
                txs[1].Text = res[1];
                txs[5].Text = "";
            }
            //住宅
            if (res[6] == "0")
            {
                txs[6].Text = res[2];
                txs[2].Text = "";
            }
            else
            {
                txs[2].Text = res[2];
                txs[6].Text = "";

            }
            //辦公室
            if (res[7] == "0")
            {
                txs[7].Text = res[3];
                txs[3].Text = "";
            }
            else
            {
                txs[3].Text = res[3];
                txs[7].Text = "";
            }

            // txs[8] is refilled from GlobalState.nukeVer every time panel1 opens, replacing any
            // label left by SetNuke or Panel7Acc.
            txs[8].Text = GlobalState.nukeVer;

            // Both choices are read with Convert.ToInt32, which throws if the stored text is empty
            // or not a whole number. The loaded values replace whatever p7opt and p8opt held from
            // another panel.
            p8opt = Convert.ToInt32(res[9]);
            p7opt = Convert.ToInt32(res[8]);
        }
        /// <summary>
        /// panelSave1 first requires each of the four rows to have at least one box filled and
        /// shows the same alert for whichever row fails first. When both boxes of a row hold text
        /// the fixed box wins, because it is tested first. Fixed amounts go through GetNumIntNoErr
        /// and per-area ones through GetNumDoubleNoErr, and data[4] to data[7] get "1" or "0" for
        /// the kind.
        /// </summary>
        void panelSave1()
        {
            if (txs[0].Text == "" && txs[4].Text == "")
                FormAlert.Show("固定總金額 與 每坪金額 請選填一項!!", true);
            else if (txs[1].Text == "" && txs[5].Text == "")
                FormAlert.Show("固定總金額 與 每坪金額 請選填一項!!", true);
            else if (txs[2].Text == "" && txs[6].Text == "")
                FormAlert.Show("固定總金額 與 每坪金額 請選填一項!!", true);
            else if (txs[3].Text == "" && txs[7].Text == "")
                FormAlert.Show("固定總金額 與 每坪金額 請選填一項!!", true);
            else
            {
                int n;
                string[] data = new string[11];
                // Example: txs[0] empty and txs[4] "12.50". If GetNumDoubleNoErr returns 12.5,
                // data[0] becomes "12.5" and data[4] "0", which ConfigPanel1 later puts back into
                // the per-area box.
                if (txs[0].Text == "")
                {
                    data[0] = SqlFunc.GetNumDoubleNoErr(txs[4].Text).ToString();
                    data[4] = "0";
                }
                else
                {
                    data[0] = SqlFunc.GetNumIntNoErr(txs[0].Text).ToString();
                    data[4] = "1";
                }
                if (txs[1].Text == "")
                {
                    data[1] = SqlFunc.GetNumDoubleNoErr(txs[5].Text).ToString();
                    data[5] = "0";
                }
                else
                {
                    data[1] = SqlFunc.GetNumIntNoErr(txs[1].Text).ToString();
                    data[5] = "1";
                }
                if (txs[2].Text == "")
                {
                    data[2] = SqlFunc.GetNumDoubleNoErr(txs[6].Text).ToString();
                    data[6] = "0";
                }
                else
                {
                    data[2] = SqlFunc.GetNumIntNoErr(txs[2].Text).ToString();
                    data[6] = "1";
                }
                if (txs[3].Text == "")
                {
                    data[3] = SqlFunc.GetNumDoubleNoErr(txs[7].Text).ToString();
                    data[7] = "0";
                }
                else
                {
                    data[3] = SqlFunc.GetNumIntNoErr(txs[3].Text).ToString();
                    data[7] = "1";
                }
                // The picker values are saved as they stand, so the stored choices are whatever
                // ConfigPanel1 loaded unless a picker changed them while the panel was open.
                data[8] = p7opt.ToString();
                data[9] = p8opt.ToString();

                // The year/month is required and must pass SqlFunc.CheckRocYMForFutrue. Both
                // failures return before ClosePanel, so the panel stays open with its values for
                // correction.
                data[10] = txs[10].Text;
                if (data[10].Length > 0)
                {
                    if (!SqlFunc.CheckRocYMForFutrue(data[10]))
                    {
                        FormAlert.Show("年月必須大於本月!!", true);
                        return;
                    }
                }
                else
                {
                    FormAlert.Show("請先輸入實行年月!!", true);
                    return;
                }

                // The second argument is false here and in the other two-argument save calls. A
                // positive result rebuilds the page and calls FeeBox.SetTmpCfgNow(true), and the
                // panel closes whatever the result.
                n = SqliteFunc.CfgSave1(data, false);
                if (n > 0)
                {
                    UpdateHtml();
                    FeeBox.SetTmpCfgNow(true);
                }
                ClosePanel();
            }
        }

        // panel1修改
        void ConfigPanel1f()
        {
            // The revision view reads GetCfgPanelRe1 with the same indexes as ConfigPanel1 and
            // prefixes each amount with "每坪" when its flag is "0" and "固定" otherwise. res[10]
            // starts the heading. A res[8] outside 0 to 2 leaves txs2[5] holding its previous
            // text.
            string[] res = SqliteFunc.GetCfgPanelRe1();
            txs2[0].Text = res[10] + "更新-管理費";
            if (res[4] == "0")//管理費
            {
                txs2[1].Text = "每坪" + res[0];
            }
            else
            {
                txs2[1].Text = "固定" + res[0];
            }
            if (res[5] == "0")//店面
            {
                txs2[2].Text = "每坪" + res[1];
            }
            else
            {
                txs2[2].Text = "固定" + res[1];
            }
            if (res[6] == "0")//住宅
            {
                txs2[3].Text = "每坪" + res[2];
            }
            else
            {
                txs2[3].Text = "固定" + res[2];
            }
            if (res[7] == "0")//辦公室
            {
                txs2[4].Text = "每坪" + res[3];
            }
            else
            {
                txs2[4].Text = "固定" + res[3];
            }
            switch (Convert.ToInt32(res[8]))
            {
                case 0:
                    txs2[5].Text = "四捨五入";
                    break;
                case 1:
                    txs2[5].Text = "無條件進位";
                    break;
                case 2:
                    txs2[5].Text = "無條件捨去";
                    break;
            }
        }


        // panel2清潔費
        void ConfigPanel2()
        {
            // Copies the five stored charges as text and always empties the year/month box, so
            // every save needs a new date to be typed.
            string[] res = SqliteFunc.GetCfgPanel2();
            txs[11].Text = res[0];
            txs[12].Text = res[1];
            txs[13].Text = res[2];
            txs[14].Text = res[3];
            txs[15].Text = res[4];
            txs[16].Text = "";
        }
        void panelSave2()
        {
            // A box fails only when its parsed value is below zero, and the checks stop at the
            // first failing box in page order.
            if (SqlFunc.GetNumDoubleNoErr(txs[11].Text) < 0)
            {
                MessageBox.Show("請輸入 一般平面!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[12].Text) < 0)
            {
                MessageBox.Show("請輸入 平面子母 !!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[13].Text) < 0)
            {
                MessageBox.Show("請輸入 機械升降!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[14].Text) < 0)
            {
                MessageBox.Show("請輸入 機械循環!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[15].Text) < 0)
            {
                MessageBox.Show("請輸入 機車位!!");
            }
            else
            {
                int n;
                string[] data = new string[6];
                // The five charges are stored after parsing and converting back to text, not as
                // typed.
                data[0] = SqlFunc.GetNumDoubleNoErr(txs[11].Text).ToString();
                data[1] = SqlFunc.GetNumDoubleNoErr(txs[12].Text).ToString();
                data[2] = SqlFunc.GetNumDoubleNoErr(txs[13].Text).ToString();
                data[3] = SqlFunc.GetNumDoubleNoErr(txs[14].Text).ToString();
                data[4] = SqlFunc.GetNumDoubleNoErr(txs[15].Text).ToString();
                data[5] = txs[16].Text;

                if (data[5].Length > 0)
                {
                    if (!SqlFunc.CheckRocYMForFutrue(data[5]))
                    {
                        FormAlert.Show("年月必須大於本月!!", true);
                        return;
                    }
                }
                else
                {
                    FormAlert.Show("請先輸入實行年月!!", true);
                    return;
                }

                // On a positive result from CfgSave2 the page is rebuilt and
                // FeeBox.SetTmpCfgNow(true) is called, as after panelSave1; the panel closes
                // either way.
                n = SqliteFunc.CfgSave2(data, false);
                if (n > 0)
                {
                    UpdateHtml();
                    FeeBox.SetTmpCfgNow(true);
                }
                ClosePanel();
            }
        }
        // panel2修改
        void ConfigPanel2f()
        {
            // res[5] starts the heading, and res[0] to res[4] fill the five rows in the same order
            // as the edit panel.
            string[] res = SqliteFunc.GetCfgPanelRe2();
            txs2[7].Text = res[5] + "更新-自有車位清潔費";
            txs2[8].Text = res[0];
            txs2[9].Text = res[1];
            txs2[10].Text = res[2];
            txs2[11].Text = res[3];
            txs2[12].Text = res[4];
        }
        // panel3 預繳優惠
        void ConfigPanel3()
        {
            // res[0] to res[11] hold the four tiers with three values each, followed by the
            // parking flags in res[12] to res[15] and the start-month flags in res[16] to res[19].
            // Inside the loop i steps by three through the text values and j by two through the
            // toggle pairs. Example n = 2: txs[23], 24 and 25 get res[6], 7 and 8, bns[11] follows
            // res[14] and bns[12] follows res[18].
            string[] res = SqliteFunc.GetCfgPanel3();
            for (int n = 0; n < 4; n++)
            {
                int i = 3 * n;
                int j = 2 * n;
                txs[17 + i].Text = res[0 + i];
                txs[18 + i].Text = res[1 + i];
                txs[19 + i].Text = res[2 + i];

                if (res[12 + n] == "1")
                {
                    bns[7 + j].SetOnOff(true);
                }
                else
                {
                    bns[7 + j].SetOnOff(false);
                }

                // The start-month toggles are loaded inverted: a stored "1" gives SetOnOff(false).
                // panelSave3 writes "1" when GetOnOffState returns 0, so a load followed by a save
                // keeps the stored value.
                if (res[16 + n] == "1")
                {
                    bns[8 + j].SetOnOff(false);

                }
                else
                {
                    bns[8 + j].SetOnOff(true);
                }
            }
        }
        // panel3修改
        void ConfigPanel3f()
        {
            // Copies the first 19 strings of res into tmp, then overwrites tmp with a stride of
            // four while reading res with a stride of three. Example n1 = 1: res[3] "6", res[4] ""
            // and res[5] "95" give tmp[4] "6個月" and tmp[5] "95折". res[21] is read with
            // Convert.ToInt32, which throws if it is empty or not a whole number.
            string[] res = SqliteFunc.GetCfgPanelRe3();
            string[] tmp = new string[19];
            for (int n = 0; n < 19; n++) tmp[n] = res[n];

            for (int n1 = 0; n1 < 4; n1++)
            {
                int i = n1 * 4;
                int j = n1 * 3;
                tmp[0 + i] = res[0 + j] + "個月";
                if (res[1 + j] == "")
                    tmp[1 + i] = res[2 + j] + "折";
                else
                    tmp[1 + i] = "減" + res[1 + j];
                // Unlike the edit panel, the flags are not inverted here: "1" in res[16+n1] reads
                // "下月起" and anything else "當月".
                if (res[12 + n1] == "1")
                    tmp[2 + i] = "含車位";
                else
                    tmp[2 + i] = "不含車位";
                if (res[16 + n1] == "1")
                    tmp[3 + i] = "下月起";
                else
                    tmp[3 + i] = "當月";
            }
            switch (Convert.ToInt32(res[21]))
            {
                case 0:
                    tmp[17] = "四捨五入";
                    break;
                case 1:
                    tmp[17] = "無條件進位";
                    break;
                case 2:
                    tmp[17] = "無條件捨去";
                    break;
            }
            for (int n2 = 0; n2 < 4; n2++)
            {
                int i = n2 * 4;
                txs2[14 + i].Text = tmp[0 + i];
                txs2[15 + i].Text = tmp[1 + i];
                txs2[16 + i].Text = tmp[2 + i];
                txs2[17 + i].Text = tmp[3 + i];
            }
        }
        // panel3儲存
        void panelSave3()
        {
            // Only tiers whose month box parses above zero are checked, and such a tier needs
            // either the amount or the rate. Example i = 1: when txs[20] holds "6", txs[21] and
            // txs[22] may not both be empty. The first failing tier is named by its number, i + 1,
            // and the save stops.
            string[] data;
            int n;

            // 檢查各優惠的月數與減免欄位
            for (int i = 0; i < 4; i++)
            { 
                if (SqlFunc.GetNumInt(txs[17 + i*3].Text) > 0)
                {
                    if (txs[18 + i*3].Text == "" && txs[19 + i*3].Text == "")
                    {
                        String ss = "請輸入 優惠" + (i + 1).ToString() + "的 固定減免金額 或 管理費打折!!";
                        FormAlert.Show(ss, true);
                        return;
                    }
                }
            }

            // data[0] to data[11] are the twelve tier boxes as typed; unlike panels 1 and 2,
            // nothing is parsed before storing.
            data = new string[24];
            for (int n0 = 0; n0 < 12; n0++)
            {
                data[n0] = txs[17 + n0].Text;
            }
            data[12] = bns[7].GetOnOffState().ToString();
            data[13] = bns[9].GetOnOffState().ToString();
            data[14] = bns[11].GetOnOffState().ToString();
            data[15] = bns[13].GetOnOffState().ToString();
            // tmp turns each start-month toggle's state into the stored flag: state 0 gives "1",
            // and any other state leaves "0". data[20] to data[22] below are always "0".
            string[] tmp = new string[] { "0", "0", "0", "0" };
            if (bns[8].GetOnOffState() == 0) tmp[0] = "1";
            if (bns[10].GetOnOffState() == 0) tmp[1] = "1";
            if (bns[12].GetOnOffState() == 0) tmp[2] = "1";
            if (bns[14].GetOnOffState() == 0) tmp[3] = "1";

            data[16] = tmp[0];
            data[17] = tmp[1];
            data[18] = tmp[2];
            data[19] = tmp[3];
            data[20] = "0";
            data[21] = "0";
            data[22] = "0";
            data[23] = txs[32].Text;// 實行年月
            // The same year/month rule as panelSave1 applies: an empty date or one refused by
            // CheckRocYMForFutrue returns without saving and leaves the panel open.
            if (data[23].Length > 0)
            {
                if (!SqlFunc.CheckRocYMForFutrue(data[23]))
                {
                    FormAlert.Show("年月必須大於本月!!", true);
                    return;
                }
            }
            else
            {
                FormAlert.Show("請先輸入實行年月!!", true);
                return;
            }

            n = SqliteFunc.CfgSave3(data, false);
            if (n > 0)
            {
                UpdateHtml();
                FeeBox.SetTmpCfgNow(true);
            }
            ClosePanel();
        }

        // panel4公設租金
        void ConfigPanel4()
        {
            // Writes res[0] to res[4] into the every-third-slot boxes and empties the year/month
            // box, as ConfigPanel2 does.
            string[] res = SqliteFunc.GetCfgPanel4();
            txs[33].Text = res[0];
            txs[36].Text = res[1];
            txs[39].Text = res[2];
            txs[42].Text = res[3];
            txs[45].Text = res[4];
            txs[48].Text = ""; // 清空年月
        }
        // panel4公設租金 修改
        void ConfigPanel4f()
        {
            // res[10] starts the heading, and res[0] to res[4] fill the even slots 34 to 42.
            string[] res = SqliteFunc.GetCfgPanelRe4();
            txs2[33].Text = res[10] + "更新-公設車位租金";
            txs2[34].Text = res[0];
            txs2[36].Text = res[1];
            txs2[38].Text = res[2];
            txs2[40].Text = res[3];
            txs2[42].Text = res[4];
        }
        // panel4公設租金 儲存
        void panelSave4()
        {

            // The same negative-value checks as panelSave2 are run over panel4's boxes, stopping
            // at the first box whose value is below zero.
            if (SqlFunc.GetNumDoubleNoErr(txs[33].Text) < 0)
            {
                MessageBox.Show("請輸入 一般平面!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[36].Text) < 0)
            {
                MessageBox.Show("請輸入 平面子母 !!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[39].Text) < 0)
            {
                MessageBox.Show("請輸入 機械升降!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[42].Text) < 0)
            {
                MessageBox.Show("請輸入 機械循環!!");
            }
            else if (SqlFunc.GetNumDoubleNoErr(txs[45].Text) < 0)
            {
                MessageBox.Show("請輸入 機車位!!");
            }
            else
            {
                int n;
                string[] data = new string[11];
                data[0] = SqlFunc.GetNumDoubleNoErr(txs[33].Text).ToString();
                data[1] = SqlFunc.GetNumDoubleNoErr(txs[36].Text).ToString();
                data[2] = SqlFunc.GetNumDoubleNoErr(txs[39].Text).ToString();
                data[3] = SqlFunc.GetNumDoubleNoErr(txs[42].Text).ToString();
                data[4] = SqlFunc.GetNumDoubleNoErr(txs[45].Text).ToString();
                // data[5] to data[9] are always "0".
                data[5] = "0";
                data[6] = "0";
                data[7] = "0";
                data[8] = "0";
                data[9] = "0";
                //試算時的參考年月
                data[10] = txs[48].Text;
                // The year/month here is optional: an empty box takes SqlFunc.RocNowYM(), text
                // shorter than five characters is refused, and anything of five or more characters
                // is saved without CheckRocYMForFutrue. Example: a four-character entry stops the
                // save, while a five-character one passes.
                if (data[10].Length == 0)
                //年月不填則直接套用本月
                {
                    data[10] = SqlFunc.RocNowYM();
                }
                else if (data[10].Length < 5)
                {
                    FormAlert.Show("請先輸入正確實行年月!!", true);
                    return;
                }


                // On a positive result FeeBox.SetTmpCfgNow(true) follows, as in panels 1 to 3, and
                // the panel closes either way.
                n = SqliteFunc.CfgSave4(data, false);
                if (n > 0)
                {
                    UpdateHtml();
                    FeeBox.SetTmpCfgNow(true);
                }
                ClosePanel();
            }
        }

        // panel5會議折扣
        void ConfigPanel5()
        {
            // Copies the four amount and month boxes, sets the two toggles from res[4] and res[5],
            // and takes the rounding choice from res[6] through GetNumIntNoErr instead of
            // Convert.ToInt32. txs[54] is always emptied.
            string[] res = SqliteFunc.GetCfgPanel5();
            txs[49].Text = res[0];
            txs[50].Text = res[1];

            txs[51].Text = res[2];
            txs[52].Text = res[3];

            if (res[4] == "1")
                bns[27].SetOnOff(true);
            else
                bns[27].SetOnOff(false);
            if (res[5] == "1")
                bns[28].SetOnOff(true);
            else
                bns[28].SetOnOff(false);
            p7opt = SqlFunc.GetNumIntNoErr(res[6]);


            txs[54].Text = "";
        }

        // panel5會議折扣 修改
        void ConfigPanel5f()
        {
            // For each row a non-empty amount wins: res[0] shows as "減" plus the amount with a
            // blank parking box, and otherwise res[1] shows as months with the parking flag from
            // res[4]. The proxy row does the same with res[2], res[3] and res[5], and res[7]
            // starts the heading.
            string[] res = SqliteFunc.GetCfgPanelRe5();
            txs2[44].Text = res[7] + "更新-區權會出席折扣";
            if (res[0].Length > 0)
            {
                txs2[45].Text = "減" + res[0];
                txs2[46].Text = "";
            }
            else
            {
                txs2[45].Text = "減" + res[1] + "個月";

                if (res[4] == "1")
                    txs2[46].Text = "含車位";
                else
                    txs2[46].Text = "不含車位";
            }

            if (res[2].Length > 0)
            {
                txs2[47].Text = "減" + res[2];
                txs2[48].Text = "";
            }
            else
            {
                txs2[47].Text = "減" + res[3] + "個月";

                if (res[5] == "1")
                    txs2[48].Text = "含車位";
                else
                    txs2[48].Text = "不含車位";
            }


        }
        // panel5會議折扣 儲存
        void panelSave5()
        {
            // panelSave5 needs at least one box per row and then stores all four boxes as typed,
            // the two toggle states, p7opt and txs[54]. Nothing is parsed and no year/month is
            // required. A positive result runs SqliteFunc.CfgMeetAcc before rebuilding the page,
            // and FeeBox is not called here.
            if (txs[49].Text == "" && txs[50].Text == "")
                MessageBox.Show("現場 請選填一項!!");
            else if (txs[51].Text == "" && txs[52].Text == "")
                MessageBox.Show("委託 請選填一項!!");
            else
            {
                int n;
                string[] data = new string[8];
                data[0] = txs[49].Text;
                data[1] = txs[50].Text;

                data[2] = txs[51].Text;
                data[3] = txs[52].Text;

                data[4] = bns[27].GetOnOffState().ToString();
                data[5] = bns[28].GetOnOffState().ToString();

                data[6] = p7opt.ToString();

                data[7] = txs[54].Text;

                n = SqliteFunc.CfgSave5(data);
                if (n > 0)
                {
                    SqliteFunc.CfgMeetAcc();
                    UpdateHtml();
                }
            }
        }



        // panel6 折扣
        void ConfigPanel6()
        {
            // An empty name in res[0] counts as no stored discount, so the toggle is cleared and
            // txs[59] shows "四捨五入". Otherwise the toggle follows res[3], and p7opt is read from
            // res[4] with Convert.ToInt32; a value outside 0 to 2 leaves txs[59] as it was.
            string[] res = SqliteFunc.GetCfgPanel6();
            txs[56].Text = res[0];
            txs[57].Text = res[1];
            txs[58].Text = res[2];
            if (res[0] == "")
            {
                bns[32].SetOnOff(false);
                txs[59].Text = "四捨五入";
                p7opt = 0;
            }
            else
            {
                if (res[3] == "1")
                {
                    bns[32].SetOnOff(true);
                }
                else
                {
                    bns[32].SetOnOff(false);
                }

                p7opt = Convert.ToInt32(res[4]);
                switch (p7opt)
                {
                    case 0:
                        txs[59].Text = "四捨五入";
                        break;
                    case 1:
                        txs[59].Text = "無條件進入";
                        break;
                    case 2:
                        txs[59].Text = "無條件捨去";
                        break;
                }
            }
        }
        // panel6 儲存
        void panelSave6()
        {
            // The amount-or-months check runs before the name check, so with everything empty the
            // first message is about the amounts. A positive result calls
            // GlobalState.RefreshConfig and then rebuilds the page.
            if (txs[57].Text == "" && txs[58].Text == "")
            {
                MessageBox.Show("減免固定金額 與 減免管理費 請選填一項!!");
            }
            else if (txs[56].Text == "")
            {
                MessageBox.Show("輸入折扣名稱!!");
            }
            else
            {
                int n;
                string[] data = new string[5];
                data[0] = txs[56].Text;
                data[1] = txs[57].Text;
                data[2] = txs[58].Text;
                data[3] = bns[32].GetOnOffState().ToString();
                data[4] = p7opt.ToString();

                n = SqliteFunc.CfgSave6(data);
                if (n > 0)
                {
                    GlobalState.RefreshConfig();
                    UpdateHtml();
                }
            }
        }

        #endregion


        /// <summary>
        /// Returns quietly while CoreWebView2 is null, so calls made before initialisation draw
        /// nothing; wv1_CoreWebView2InitializationCompleted calls it again once the web view is
        /// ready. Each call registers a new HtmlCall under the name that the page's sp function
        /// looks up, and then loads the whole page as a string.
        /// </summary>
        void UpdateHtml()
        {
            if (wv1.CoreWebView2 == null)
                return;

            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the virtual host talmerio onto the HTML folder so the images in the generated
            // page can be fetched. The mapping is made before NavigateToString, so it already
            // exists when the page requests its images.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, Microsoft.Web.WebView2.Core.CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        /// <summary>
        /// Concatenates the page from HtmlFunc.GetHtml, a head with the base address and styles, a
        /// warning banner, one table row for each of HtmlMakePanel1 to HtmlMakePanel4, and a script
        /// block. Each panel method queries storage itself, so every rebuild reads panels 1 to 4
        /// again.
        /// </summary>
        string HmtlMake()
        {
            string s0 = "";
            s0 = HtmlFunc.GetHtml();

            s0 += "<head><base href='http://talmerio' target='_blank'>";
            s0 += "<style> .hr{margin:0px;height:1px;color:#BCBCBC;}";
            s0 += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight: bold;}";

            s0 += ".sno{color:#1A7690;font-size:18pt;}";
            s0 += ".snop{color:#3B9A6C;font-size:18pt;}";

            s0 += ".c{color:#1A7690;font-size:16pt;text-align:center}";
            s0 += ".cp{color:#3B9A6C;font-size:16pt;text-align:center}";
            s0 += ".cpink{color:#9F41B7;font-size:16pt;text-align:center}";
            s0 += ".carno{color:#BCBCBC;font-size:16pt;text-align:left}";
            s0 += ".cm{color:#D43A7F;font-size:16pt;text-align:center;font-weight: bold;}";
            s0 += ".ce{color:#9F41B7;font-size:16pt;text-align:center;font-weight: bold;}";
            s0 += ".ctv{color:#3b9a6c;font-size:16pt;text-align:left;font-weight: bold;}";


            s0 += ".cb th{color:#1a7690;font-size:16pt;text-align:center;font-weight: bold;}";
            s0 += ".cb td{color:#3b9a6c;font-size:16pt;text-align:center;font-weight: bold;}";
            s0 += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            s0 += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            s0 += "</style>";

            s0 += "</head>";
            // Returning false from oncontextmenu stops the page's right-click menu.
            s0 += "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";
            s0 += "<table border=0 width=100%>";
            s0 += "<tr><td colspan=99 style='background-color:#FF8000;color:#FFFFFF;text-align:center;font-weight: bold;font-size:16pt;'>請注意！修改費用需提前月份設定，並填入實行(年/月)</td></tr>";
            s0 += "<tr><td class=tdw>";
            s0 += HtmlMakePanel1();
            s0 += "</td></tr>";
            s0 += "<tr><td class=tdw>";
            s0 += HtmlMakePanel2();
            s0 += "</td></tr>";
            s0 += "<tr><td class=tdw>";
            s0 += HtmlMakePanel3();
            s0 += "</td></tr>";
            s0 += "<tr><td class=tdw>";
            s0 += HtmlMakePanel4();
            s0 += "</td></tr>";
            s0 += "</table>";

            // sp(n) passes the number from an image's onclick to FormCfgShow on the HtmlCall host
            // object and awaits it; those numbers are the ones ShowPanel's switch handles. The two
            // HtmlFunc scripts are appended inside the same script element before it is closed.
            s0 += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s0 += "await hobj.FormCfgShow(n);";
            s0 += "}";

            s0 += HtmlFunc.GetScriptBind();
            s0 += HtmlFunc.GetScriptImgBn();

            s0 += "</script>";
            s0 += "</body></html>";
            return s0;
        }
        /// <summary>
        /// Applies ConfigPanel1's flag rule to label each amount "每坪" or "固定", shows
        /// GlobalState.nukeVer and the reduce choice from res[9] on the left, and adds the revision
        /// image only when res[10] is not empty. A res[9] outside 0 to 2 leaves tmp[5] null, which
        /// string concatenation turns into nothing.
        /// </summary>
        string HtmlMakePanel1()
        {
            string[] res = SqliteFunc.GetCfgPanel1();
            string[] tmp = new string[7];

            if (res[4] == "0")
                tmp[0] = "每坪" + res[0];
            else
                tmp[0] = "固定" + res[0];
            if (res[5] == "0")
                tmp[1] = "每坪" + res[1];
            else
                tmp[1] = "固定" + res[1];
            if (res[6] == "0")
                tmp[2] = "每坪" + res[2];
            else
                tmp[2] = "固定" + res[2];
            if (res[7] == "0")
                tmp[3] = "每坪" + res[3];
            else
                tmp[3] = "固定" + res[3];
            tmp[4] = GlobalState.nukeVer;
            switch (Convert.ToInt32(res[9]))
            {
                case 0:
                    tmp[5] = "無";
                    break;
                case 1:
                    tmp[5] = "減至0";
                    break;
                case 2:
                    tmp[5] = "減至0或5";
                    break;
            }

            // 修改制
            tmp[6] = "&nbsp;";
            // The revision image calls sp(11), and 11 is ShowPanel's case for panel1f.
            if (res[10] != "")
            {
                tmp[6] = " <img src=\"img/cost_d2_1.png\" onclick=\"sp(11);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            }


            // The three outer cells hold the title, the value table and the action images; the
            // sp(1) image leads to ShowPanel's case for the edit panel.
            string s = "<table border=0><tr><td>";
            s += "<table border=0 width=316px height=150px><tr><td style='color:#175160;font-size:20pt;font-weight: bold;'> 管理費 </td></tr><tr><td class=ctv>" + tmp[4] + "<br>" + tmp[5] + "</td></tr></table>";
            s += "</td><td width=500px>";
            s += "<table border=1  height=150px class=cb><tr><th width=110px> 店面 </td><td width=130px>" + tmp[0] + "</td></tr><tr><th> 住宅 </td><td>" + tmp[1] + "</td></tr>";
            s += "<tr><th> 辦公室 </td><td> " + tmp[2] + "</td></tr>";
            s += "<tr><th> 其它 </td><td>" + tmp[3] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=0 width=200px height=150px><tr><td align=right>";
            s += "<img src = \"img/cost_a1_1.png\" onclick=\"sp(1);\"  onmouseover=\"cimg.call(this)\" onmouseout=\"rimg.call(this)\"></td></tr>";
            s += "<tr><td align=right>" + tmp[6] + "</td></tr></table>";
            s += "</td></tr></table>";
            return s;
        }
        /// <summary>
        /// Shows the five stored charges unchanged and adds the sp(12) revision image only when
        /// res[5] is not empty.
        /// </summary>
        string HtmlMakePanel2()
        {
            string[] res = SqliteFunc.GetCfgPanel2();
            string[] tmp = new string[7];
            for (int n = 0; n < 5; n++)
            {
                tmp[n] = res[n];
            }

            // 修改制
            tmp[5] = "&nbsp;";
            if (res[5] != "")
            {
                tmp[5] = " <img src=\"img/cost_d2_1.png\" onclick=\"sp(12);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            }

            string s = "<table border=0><tr><td>";
            s += "<table border=0 width=316px height=150px><tr><td style='color:#175160;font-size:20pt;font-weight: bold;'> 自有車位清潔費 </td></tr></table>";
            s += "</td><td width=500px>";
            s += "<table border=1 height=150px class=cb><tr><th width=110px> 一般平面 </td><td width=130px>" + tmp[0] + "</td></tr><tr><th> 平面子母 </td><td>" + tmp[1] + "</td></tr><tr><th> 機械升降 </td><td>" + tmp[2] + "</td></tr><tr><th> 機械循環 </td><td>" + tmp[3] + "</td></tr><tr><th> 機車位 </td><td>" + tmp[4] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=0 width=200px height=150px><tr><td align=right>";
            s += "<img src = \"img/cost_a1_1.png\" onclick=\"sp(2);\"  onmouseover=\"cimg.call(this)\" onmouseout=\"rimg.call(this)\"></td></tr>";
            s += "<tr><td align=right>" + tmp[5] + "</td></tr></table>";
            s += "</td></tr></table>";

            return s;
        }
        /// <summary>
        /// Builds the same four tier rows as ConfigPanel3f but chooses between amount and rate by
        /// value: an amount that GetNumIntNoErr turns into 0 shows the rate with "折". Example:
        /// res[1] "0" and res[2] "9" give "9折" here. The sp(13) revision image depends on res[23].
        /// </summary>
        string HtmlMakePanel3()
        {
            string[] res = SqliteFunc.GetCfgPanel3();
            string[] tmp = new string[20];
            for (int n = 0; n < 20; n++)
            {
                tmp[n] = res[n];
            }

            // month1
            tmp[0] = res[0] + "個月";
            if (SqlFunc.GetNumIntNoErr(res[1]) == 0)
                tmp[1] = res[2] + "折";
            else
                tmp[1] = "減" + res[1];
            if (res[12] == "1")
                tmp[2] = "含車位";
            else
                tmp[2] = "不含車位";
            if (res[16] == "1")
                tmp[3] = "下月起";
            else
                tmp[3] = "當月";

            // month2
            tmp[4] = res[3] + "個月";
            if (SqlFunc.GetNumIntNoErr(res[4]) == 0)
                tmp[5] = res[5] + "折";
            else
                tmp[5] = "減" + res[4];
            if (res[13] == "1")
                tmp[6] = "含車位";
            else
                tmp[6] = "不含車位";
            if (res[17] == "1")
                tmp[7] = "下月起";
            else
                tmp[7] = "當月";

            // month3
            tmp[8] = res[6] + "個月";
            if (SqlFunc.GetNumIntNoErr(res[7]) == 0)
                tmp[9] = res[8] + "折";
            else
                tmp[9] = "減" + res[7];
            if (res[14] == "1")
                tmp[10] = "含車位";
            else
                tmp[10] = "不含車位";
            if (res[18] == "1")
                tmp[11] = "下月起";
            else
                tmp[11] = "當月";

            // month4
            tmp[12] = res[9] + "個月";
            if (SqlFunc.GetNumIntNoErr(res[10]) == 0)
                tmp[13] = res[11] + "折";
            else
                tmp[13] = "減" + res[10];
            if (res[15] == "1")
                tmp[14] = "含車位";
            else
                tmp[14] = "不含車位";
            if (res[19] == "1")
                tmp[15] = "下月起";
            else
                tmp[15] = "當月";

            // tmp[17] is set empty, so the left column under the title shows only a line break.
            tmp[17] = "";

            // 修改制
            tmp[19] = "&nbsp;";
            if (res[23] != "")
            {
                tmp[19] = " <img src=\"img/cost_d2_1.png\" onclick=\"sp(13);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            }

            string s;
            s = "<table border=0><tr><td>";
            s += "<table border=0 width=316px height=150px><tr><td style='color:#d43a7f;font-size:20pt;font-weight: bold;'> 預繳優惠 </td></tr><tr><td class=ctv>" + tmp[17] + "<br></td></tr></table>";
            s += "</td><td width=500px>";
            s += "<table border=1 height=150px class=cb>";
            s += "<tr><th width=110px>" + tmp[0] + "</td><td width=130px>" + tmp[1] + "</td><th width=110px>" + tmp[2] + "</td><td width=130px>" + tmp[3] + "</td></tr>";
            s += "<tr><th>" + tmp[4] + "</td><td>" + tmp[5] + "</td><th>" + tmp[6] + "</td><td>" + tmp[7] + "</td></tr>";
            s += "<tr><th>" + tmp[8] + "</td><td>" + tmp[9] + "</td><th>" + tmp[10] + "</td><td>" + tmp[11] + "</td></tr>";
            s += "<tr><th>" + tmp[12] + "</td><td>" + tmp[13] + "</td><th>" + tmp[14] + "</td><td>" + tmp[15] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=0 width=200px height=150px><tr><td align=right>";
            s += "<img src = \"img/cost_a1_1.png\" onclick=\"sp(3);\"  onmouseover=\"cimg.call(this)\" onmouseout=\"rimg.call(this)\"></td></tr>";
            s += "<tr><td align=right>" + tmp[19] + "</td></tr></table>";
            s += "</td></tr></table>";
            return s;
        }
        /// <summary>
        /// Copies the five stored rents and adds the sp(14) revision image when res[10] is not
        /// empty; without it the cell holds an empty string rather than "&amp;nbsp;".
        /// </summary>
        string HtmlMakePanel4()
        {
            string[] res = SqliteFunc.GetCfgPanel4();
            string[] tmp = new string[11];
            for (int n = 0; n < 5; n++)
            {
                tmp[n] = res[n];
            }

            // 修改制
            tmp[10] = "";
            if (res[10] != "")
            {
                tmp[10] = " <img src=\"img/cost_d2_1.png\" onclick=\"sp(14);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            }

            string s = "<table border=0><tr><td>";
            s += "<table border=0 width=316px height=150px><tr><td style='color:#1a7690;font-size:20pt;font-weight: bold;'> 公設車位租金 </td></tr></table>";
            s += "</td><td width=500px>";
            s += "<table border=1 height=150px class=cb><tr><th width=110px> 一般平面 </td><td width=130px>" + tmp[0] + "</td></tr>";
            s += "<tr><th> 平面子母 </td><td>" + tmp[1] + "</td></tr>";
            s += "<tr><th> 機械升降 </td><td>" + tmp[2] + "</td></tr>";
            s += "<tr><th> 機械循環 </td><td>" + tmp[3] + "</td></tr>";
            s += "<tr><th> 機車位 </td><td>" + tmp[4] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=0 width=200px height=150px><tr><td align=right>";
            s += "<img src = \"img/cost_a1_1.png\" onclick=\"sp(4);\"  onmouseover=\"cimg.call(this)\" onmouseout=\"rimg.call(this)\"></td></tr>";
            s += "<tr><td align=right>" + tmp[10] + "</td></tr></table>";
            s += "</td></tr></table>";
            return s;
        }
        /// <summary>
        /// Builds panel5's row with the same amount-or-months rule as ConfigPanel5f, plus an sp(5)
        /// edit image and an sp(15) revision image when res[7] is not empty.
        /// </summary>
        string HtmlMakePanel5()
        {
            string[] res = SqliteFunc.GetCfgPanel5();
            string[] tmp = new string[6];

            if (res[0].Length > 0)
            {
                tmp[1] = "減" + res[0];
                tmp[2] = "&nbsp;";
            }
            else
            {
                tmp[1] = "減" + res[1] + "個月";
                if (res[4] == "1")
                    tmp[2] = "含車位";
                else
                    tmp[2] = "不含車位";
            }

            if (res[2].Length > 0)
            {
                tmp[3] = "減" + res[2];
                tmp[4] = "&nbsp;";
            }
            else
            {
                tmp[3] = "減" + res[3] + "個月";
                if (res[4] == "1")
                    tmp[4] = "含車位";
                else
                    tmp[4] = "不含車位";
            }

            tmp[0] = "";
            tmp[5] = "";
            // 修改制
            if (res[7] != "")
            {
                tmp[5] = " <img src=\"img/cost_d2_1.png\" onclick=\"sp(15);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            }

            string s = "<table border=0><tr><td>";
            s += "<table border=0 width=316px height=150px><tr><td style='color:#9f41b7;font-size:20pt;font-weight: bold;'> 區權會出席折扣 </td></tr><tr><td class=ctv>" + tmp[0] + "</td></tr></table>";
            s += "</td><td width=500px>";
            s += "<table border=1 height=150px class=cb><tr><th width=110px> 現場 </td><td width=110px>" + tmp[1] + "</td><th width=130px>" + tmp[2] + "</td></tr>";
            s += "<tr><th width=110px>委託</td><td width=130px>" + tmp[3] + "</td><th width=110px>" + tmp[4] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=0 width=200px height=150px><tr><td align=right>";
            s += "<img src = \"img/cost_a1_1.png\" onclick=\"sp(5);\"  onmouseover=\"cimg.call(this)\" onmouseout=\"rimg.call(this)\"></td></tr>";
            s += "<tr><td align=right>" + tmp[5] + "</td></tr></table>";
            s += "</td></tr></table>";
            return s;
        }
        /// <summary>
        /// Starts every cell as "&amp;nbsp;" and fills the discount, the rounding label and the
        /// sp(26) image only when a name is stored in res[0]. The sp(6) image is always added.
        /// </summary>
        string HtmlMakePanel6()
        {
            string[] res = SqliteFunc.GetCfgPanel6();
            string[] tmp = new string[4];
            for (int n = 0; n < 4; n++) tmp[n] = "&nbsp;";
            if (res[0] != "")
            {
                if (res[1].Length > 0)
                {
                    tmp[1] = "減" + res[1];
                    tmp[2] = "&nbsp;";
                }
                else
                {
                    tmp[1] = "減" + res[2] + "個月";
                    if (res[3] == "1")
                        tmp[2] = "含車位";
                    else
                        tmp[2] = "不含車位";
                }
                switch (Convert.ToInt32(res[4]))
                {
                    case 0:
                        tmp[0] = "四捨五入";
                        break;
                    case 1:
                        tmp[0] = "無條件進入";
                        break;
                    case 2:
                        tmp[0] = "無條件捨去";
                        break;
                }
                tmp[3] = "<img src=\"img/cost_d3_1.png\" onclick=\"sp(26);\"  onmouseover=\"cimg3.call(this)\" onmouseout=\"rimg3.call(this)\">";
            }

            string s = "<table border=0><tr><td>";
            s += "<table border=0 width=200px height=150px><tr><td> 新增活動折扣 </td></tr><tr><td class=ctv>" + tmp[0] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=1 width=600px height=150px class=cb><tr><td>" + tmp[1] + "</td><td>" + tmp[2] + "</td></tr></table>";
            s += "</td><td>";
            s += "<table border=1 width=200px height=150px class=cb><tr><td align=right>";
            s += tmp[3] + "<img src=\"img/cost_d2_1.png\" onclick=\"sp(6);\"  onmouseover=\"cimgr.call(this)\" onmouseout=\"rimgr.call(this)\">";
            s += "</td></tr></table>";
            s += "</td></tr></table>";
            return s;
        }
        #endregion

        #region wv1原生化
        /// <summary>
        /// A failed initialisation is ignored, so the page stays blank. On success the first page
        /// is drawn here, since earlier UpdateHtml calls returned before doing anything.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            UpdateHtml();
        }
        #endregion
    }
}
