/*
 * Runs a single form instance that adds a new household record or shows and edits an existing one.
 * The constructor builds the image buttons, two pop-up panels (use type and fee category) and an
 * array of text boxes. ShowWindow sends a negative index to ShowForAdd, which blanks the fields,
 * and any other index to ShowForLook, which loads that record from SqliteFunc and fills the seat
 * list and fees. Button clicks reach BnAcc, BnAcc2 and BnAcc3 as index strings. These set the
 * shared choices areaOpt, panelOpt1 and panelOpt2, and Save checks them, writes the record and
 * refreshes the other views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TalmeRio
{
    public class FormHouseAdd : Form
    {
        /// <summary>
        /// The one live instance, set by the constructor and created on demand by ShowWindow; the
        /// static helpers do nothing while it is null.
        /// </summary>
        public static FormHouseAdd Core;
        /// <summary>
        /// Callback that Save invokes with ("houseAdd", "done") only when the add or update returns
        /// a positive result; assigned through SetEvent.
        /// </summary>
        public String2Delegate editEvent;
        // ------------------------
        private bool isAddMode; // 是否為新增模式
        /// <summary>
        /// Index of the record on screen. RefreshLook reloads only when it is above zero,
        /// ForceRefreshNext sets it to -1, and the Up/Down keys look it up in GlobalState.hhnUps.
        /// </summary>
        public int hhnIdx;
        private Img[] imgs;
        private ImgBn[] bns;
        /// <summary>
        /// Three use-type buttons inside panelUseType; the index each passes to BnAcc2 becomes
        /// panelOpt1.
        /// </summary>
        private ImgBn[] bns2;
        /// <summary>
        /// Four fee-category buttons inside panelPayType, made mutually exclusive in the
        /// constructor; the index each passes to BnAcc3 becomes panelOpt2.
        /// </summary>
        private ImgBn[] bns3;
        /// <summary>
        /// 36 slots. The trailing number on each creation is a field number, not the slot: slot 19
        /// carries 14, slot 20 carries 15, and so on. Slots 14 to 18 are not created in the
        /// constructor, so the clearing loops skip null entries.
        /// </summary>
        private TextBox[] txs;
        private Panel panelPayType;
        private Panel panelUseType;
        private Label labelPayType4;
        private Label labelPayType3;
        private Label label5;
        private Label label4;
        private Label labelPayType2;
        private Label label2;
        private Label labelPayType1;
        private Label label1;

        private RichTextBox txSeats;
        //
        private int[] seatsMoney = new int[10];
        private string[] seatsDat = new string[10];
        private int[] seatsNum = new int[10];
        /// <summary>
        /// One flag per SeatAcc slot 1 to 6, stored at slot minus one; a set flag makes Save show a
        /// seat error.
        /// </summary>
        private bool[] seatsNeedFix = new bool[6];
        /// <summary>
        /// Chosen area text; an empty value makes Save refuse with an alert.
        /// </summary>
        private string areaOpt = "";
        /// <summary>
        /// Use type 0 to 2, which decides which of bns[2], bns[13] and bns[14] is visible.
        /// </summary>
        private int panelOpt1 = 0;
        /// <summary>
        /// Fee category 0 to 3. It indexes FeeBox.cfgsForTmp.cfgHousesType/cfgHouses, the bns3
        /// buttons and the four pay-type labels, and starts at 1.
        /// </summary>
        private int panelOpt2 = 1;
        /// <summary>
        /// Owner text as loaded by ShowForLook; Save compares the edited owner with it to ask for
        /// confirmation and to build a change note.
        /// </summary>
        private string oldOwner = "";
        // ------------------------
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because panelUseType, panelPayType, the labels and
        /// txSeats are used right after it. Every ImgBn and Img is registered with ResBox before
        /// ImgBnRun and ImgBnInit are called.
        /// </summary>
        public FormHouseAdd()
        {
            Core = this;
            InitializeComponent();
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            MdiParent = FormMain.Core;
            txSeats.BackColor = Color.FromArgb(0xff, 0xda, 0xda, 0xda);
            txSeats.ForeColor = Color.FromArgb(0xff, 0x1a, 0x76, 0x90);
            txSeats.Font = ToolUI.GetFont(14f, true);
            // Empties ResBox before this form's buttons and images are registered, so the run that
            // follows works on this form's set.
            ResBox.Clear();
            //
            bns2 = new ImgBn[3];
            bns2[0] = new ImgBn("house_b3", new Size(158, 38), new Point(19, 11));
            bns2[1] = new ImgBn("house_b4", new Size(158, 38), new Point(19, 53));
            bns2[2] = new ImgBn("house_b5", new Size(158, 38), new Point(19, 95));
            for (int c = 0; c < 3; c++)
            {
                bns2[c].SetEvent(BnAcc2, c.ToString());
                ResBox.ImgBnAdd(ref bns2[c]);
                panelUseType.Controls.Add(bns2[c]);
            }
            panelUseType.Visible = false;
            //
            bns3 = new ImgBn[4];
            bns3[0] = new ImgBn("bank_a3", new Size(58, 48), new Point(20, 12));
            bns3[1] = new ImgBn("bank_a3", new Size(58, 48), new Point(20, 61));
            bns3[2] = new ImgBn("bank_a3", new Size(58, 48), new Point(20, 110));
            bns3[3] = new ImgBn("bank_a3", new Size(58, 48), new Point(20, 159));
            for (int c=0;c<4;c++)
            {
                bns3[c].SetEvent(BnAcc3, c.ToString());
                ResBox.ImgBnAdd(ref bns3[c]);
                panelPayType.Controls.Add(bns3[c]);
            }
            panelPayType.Visible = false;
            // Makes each button lockable and links it to the other three, so 4 × 3 = 12 links in
            // all. Selecting one clears the others through those links.
            for (int c = 0; c < 4; c++)
            {
                bns3[c].SetCanLock();
                for (int ci = 0; ci < 4; ci++)
                {
                    if (c == ci)
                    {
                        continue;
                    } else
                    {
                        bns3[c].AddXOR(bns3[ci]);
                    }
                }                
            }
            //
            bns = new ImgBn[15];
            imgs = new Img[2];
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(1229, 1));
            bns[1] = new ImgBn("area_a1", new Size(158, 38), new Point(120, 55));
            bns[2] = new ImgBn("house_b3", new Size(158, 38), new Point(120, 96));
            bns[13] = new ImgBn("house_b4", new Size(158, 38), new Point(120, 96));
            bns[14] = new ImgBn("house_b5", new Size(158, 38), new Point(120, 96));
            bns[3] = new ImgBn("public_a6", new Size(40, 40), new Point(234, 240));
            bns[6] = new ImgBn("car_a10", new Size(110, 50), new Point(999, 333));
            //
            bns[10] = new ImgBn("public_b7", new Size(130, 74), new Point(1129, 39));
            bns[11] = new ImgBn("public_b2", new Size(130, 74), new Point(1129, 123));
            bns[12] = new ImgBn("public_b8", new Size(130, 50), new Point(1129, 333));
            imgs[0] = new Img("house_a1", new Size(127, 38), new Point(459, 47));
            for (int c = 0; c < 15; c++)
            {
                if (bns[c]==null) { continue; }
                bns[c].SetEvent(BnAcc, c.ToString());
                ResBox.ImgBnAdd(ref bns[c]);
                Controls.Add(bns[c]);
            }
            // Only imgs[0] is created, so this loop runs once.
            for (int i = 0; i < 1; i++)
            {
                ResBox.ImgAdd(ref imgs[i]);
                Controls.Add(imgs[i]);
            }
            ResBox.ImgBnRun("3.zip"); ResBox.ImgBnInit();
            //
            bns[13].Hide(); bns[14].Hide();
            //
            
            txs = new TextBox[36];
            // Read-only header that FormHouseAdd_TextChanged keeps equal to txs[1].
            txs[0] = ToolUI.MakeTextBox(
                new Size(260, 1), new Point(16, 10),
                Color.FromArgb(255, 0xff, 0xff, 0xff), Color.FromArgb(255, 0x35, 0x8e, 0xa3),
                fontSize: 20f, fontStyle: 2, readOnly: true, multiLine: false, verCenter: 0,
                limit: 10, tag: 0, convWidth: 0);    // 0戶號標籤
            txs[1] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(124, 152),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 10, tag: 1, convWidth: 0); // 1戶號
            txs[2] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(124, 201),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 10, tag: 2, convWidth: 0); // 2坪數
            // Read-only display of the chosen category's fee text, copied from the matching
            // pay-type label or from FeeBox.
            txs[3] = ToolUI.MakeTextBox(
                new Size(106, 1), new Point(124, 250),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 14f, fontStyle: 1, readOnly: true, multiLine: false, verCenter: 0,
                limit: 6, tag: 0, convWidth: 0); // 3每坪費用
            // Read-only computed fee, rewritten by FormHouseAdd2_TextChanged, BnAcc3 and
            // ShowForLook.
            txs[4] = ToolUI.MakeTextBox(
                new Size(110, 1), new Point(124, 301),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 14f, fontStyle: 1, readOnly: true, multiLine: false, verCenter: 0,
                limit: 6, tag: 0, convWidth: 0); // 4管理費
            txs[5] = ToolUI.MakeTextBox(
                new Size(92, 1), new Point(261, 302),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 5, tag: 3, convWidth: 0); // 5特貼費用
            // Read-only seat-fee totals. SeatAcc writes sums here, and ShowForLook writes
            // per-house values here. Save stores txs[7] in le[6].
            txs[6] = ToolUI.MakeTextBox(
                new Size(110, 1), new Point(124, 373),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 14f, fontStyle: 1, readOnly: true, multiLine: false, verCenter: 0,
                limit: 6, tag: 0, convWidth: 0); // 6汽車管理費
            txs[7] = ToolUI.MakeTextBox(
                new Size(92, 1), new Point(250, 373),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 14f, fontStyle: 1, readOnly: true, multiLine: false, verCenter: 0,
                limit: 5, tag: 4, convWidth: 0); // 7機車管理費
            //            
            txs[8] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 103),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 5, convWidth: 1); // 8所有權人
            txs[9] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 152),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 6, convWidth: 1); // 9聯絡電話
            txs[10] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 201),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 7, convWidth: 1); // 10管理聯絡人
            txs[11] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 250),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 8, convWidth: 0); // 11聯絡電話
            txs[12] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 299),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 9, convWidth: 0); // 12戶籍地址
            txs[13] = ToolUI.MakeTextBox(
                new Size(369, 1), new Point(484, 348),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 40, tag: 10, convWidth: 0); // 13聯絡方式
            //
            txs[19] = ToolUI.MakeTextBox(
                new Size(106, 47), new Point(888, 333),
                Color.FromArgb(255, 0x1a, 0x76, 0x90), Color.FromArgb(255, 0xcd, 0xcd, 0xcd),
                fontSize: 12f, fontStyle: 2, readOnly: true, multiLine: true, verCenter: 0,
                limit: 100, tag: 0, convWidth: 0); // 14車位號
            //
            txs[20] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(46, 457),
                Color.FromArgb(255,0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xcf, 0xdc, 0xe3),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 8, tag: 11, convWidth: 1); // 15緊急聯絡人
            txs[21] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(205, 457),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xcf, 0xdc, 0xe3),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 12, convWidth: 0); // 16緊急聯絡人電話
            txs[22] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(364, 457),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 13, convWidth: 0); // 17另一緊急聯絡人
            txs[23] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(523, 457),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 14, convWidth: 1); // 18另一緊急聯絡人電話
            //
            txs[24] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(46, 506),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 8, tag: 15, convWidth: 1); // 19租戶
            txs[25] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(205, 506),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 16, convWidth: 0); // 20租戶電話
            txs[26] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(364, 506),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 17, convWidth: 0); // 21另一租戶
            txs[27] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(523, 506),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 18, convWidth: 1); // 22另一租戶電話
            //
            txs[28] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(46, 555),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 8, tag: 19, convWidth: 1); // 23列印名稱
            txs[29] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(205, 555),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 20, convWidth: 0); // 24戶籍電話
            txs[30] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(364, 555),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 21, convWidth: 0); // 25所有權人電話
            txs[31] = ToolUI.MakeTextBox(
                new Size(150, 1), new Point(523, 555),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: false, verCenter: 0,
                limit: 12, tag: 22, convWidth: 1); // 26其他聯絡電話
            //
            txs[32] = ToolUI.MakeTextBox(
                new Size(413, 139), new Point(692, 446),
                Color.FromArgb(255, 0x2d, 0x2d, 0x2d), Color.FromArgb(255, 0xe2, 0xe2, 0xe2),
                fontSize: 14f, fontStyle: 1, readOnly: false, multiLine: true, verCenter: 0,
                limit: 500, tag: 0, convWidth: 1); // 27備註說明
            //
            txs[33] = ToolUI.MakeTextBox(
                new Size(122, 42), new Point(1133, 446),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 12f, fontStyle: 1, readOnly: true, multiLine: true, verCenter: 2,
                limit: 12, tag: 0, convWidth: 0); // 28住戶絀額
            txs[34] = ToolUI.MakeTextBox(
                new Size(122, 42), new Point(1133, 495),
                Color.FromArgb(255, 0x9f, 0x41, 0xb7), Color.FromArgb(255, 0xda, 0xda, 0xda),
                fontSize: 12f, fontStyle: 1, readOnly: true, multiLine: true, verCenter: 2,
                limit: 12, tag: 0, convWidth: 0); // 29管理費繳至
            //
            txs[35] = ToolUI.MakeTextBox(
                new Size(158, 1), new Point(127, 63),
                Color.FromArgb(255, 0x3a, 0x44, 0x58), Color.FromArgb(255, 0xb1, 0xc0, 0xdb),
                fontSize: 16f, fontStyle: 1, readOnly: true, multiLine: false, verCenter: 2,
                limit: 8, tag: 0, convWidth: 0); // 區棟
            //
            for (int ci=0;ci < 35; ci++)
            {
                this.Controls.Add(txs[ci]);
            }
            // On these editable fields, Enter moves focus to the next control through txs_KeyDown.
            txs[1].KeyDown += new KeyEventHandler(txs_KeyDown);            
            txs[2].KeyDown += new KeyEventHandler(txs_KeyDown);            
            txs[5].KeyDown += new KeyEventHandler(txs_KeyDown);            
            txs[8].KeyDown += new KeyEventHandler(txs_KeyDown);            
            txs[9].KeyDown += new KeyEventHandler(txs_KeyDown);            
            txs[10].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[11].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[12].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[13].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[20].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[21].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[22].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[23].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[24].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[25].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[26].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[27].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[28].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[29].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[30].KeyDown += new KeyEventHandler(txs_KeyDown);
            txs[31].KeyDown += new KeyEventHandler(txs_KeyDown);
            //
            txs[13].KeyPress += new KeyPressEventHandler(FormHouseAdd_BankCodeNoKeyPress);
            //
            txs[1].CharacterCasing = CharacterCasing.Upper;
            txs[1].TextChanged += new EventHandler(FormHouseAdd_TextChanged);
            txs[2].TextChanged += new EventHandler(FormHouseAdd2_TextChanged);
            txs[2].KeyPress += new KeyPressEventHandler(FormHouseAdd_KeyPress);
            // Placeholder text on the area button until SetArea replaces it.
            bns[1].SetLabel("請點此選擇", Color.FromArgb(1, 255, 255, 255), 18);
            imgs[0].Hide();
            // Fills the four category labels from FeeBox config keys "0" to "3", so txs[3] can be
            // copied from a label by category index.
            labelPayType1.Text = FeeBox.GetCfgHouseFee("0");
            labelPayType2.Text = FeeBox.GetCfgHouseFee("1");
            labelPayType3.Text = FeeBox.GetCfgHouseFee("2");
            labelPayType4.Text = FeeBox.GetCfgHouseFee("3");
            //
            KeyPreview = true; KeyDown += new KeyEventHandler(FormHouseAdd_KeyDown);
        }
        /// <summary>
        /// GlobalState.hhnUps maps an index to the record shown by Up. Down searches for the key
        /// whose value is the current index. Example: with {5: 7}, Up on record 5 opens 7, and Down
        /// on record 7 opens 5. The has &gt;= 0 check stops a -1 from reaching ShowWindow, which
        /// would switch to add mode.
        /// </summary>
        private void FormHouseAdd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                if (GlobalState.hhnUps.ContainsKey(hhnIdx))
                {
                    ShowWindow(GlobalState.hhnUps[hhnIdx]);
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (GlobalState.hhnUps.ContainsValue(hhnIdx))
                {
                    int has = -1;
                    foreach (KeyValuePair<int, int> kvp in GlobalState.hhnUps)
                    {
                        if (kvp.Value == hhnIdx) { has = kvp.Key; break; }
                    }
                    if (has >= 0) ShowWindow(has);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                // F2 saves; only a positive result shows the toast, while errors and a declined
                // owner change return -1, -99 or 0.
                int chkSaveRes = Save();
                if (chkSaveRes > 0) ToastForm.ShowToast("存檔完成‧");
            }
        }
        /// <summary>
        /// Only ASCII codes 48 to 57 (digits 0–9) and '/' are let through; every other key
        /// character is marked handled and discarded.
        /// </summary>
        private void FormHouseAdd_BankCodeNoKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == '/') { e.Handled = false; }
            else { e.Handled = true; }
        }
        /// <summary>
        /// Safe to call before any instance exists; it returns at once when Core is null.
        /// </summary>
        public static void HideWindow()
        {
            if (Core == null) return;
            Core.CloseAll();
        }
        /// <summary>
        /// Also hides the fee-category panel, so it is closed the next time the form appears.
        /// </summary>
        public void CloseAll()
        {
            panelPayType.Hide();
            Hide();
        }
        public void SetEvent(String2Delegate func)
        {
            editEvent = func;
        }
        /// <summary>
        /// With "12.5" already typed, a second '.' is rejected, while Backspace, as a control
        /// character, still passes.
        /// </summary>
        private void FormHouseAdd_KeyPress(object sender, KeyPressEventArgs e)
        {
            //只能输入数字和小数点和删除键
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }
            // 小数点只能输入一次 
            if (e.KeyChar == '.' && ((TextBox)sender).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }
        private void FormHouseAdd_TextChanged(object sender, EventArgs e)
        {
            txs[0].Text = txs[1].Text;
        }
        /// <summary>
        /// For a fixed-amount category, the fee is the configured amount after GetNumRuleAcc.
        /// Otherwise it is the category rate times the area. Example: rate 50 and area 30.5 give
        /// 1525 before GetNumRuleAcc. An empty area shows 0.
        /// </summary>
        private void FormHouseAdd2_TextChanged(object sender, EventArgs e)
        {
            string areaText = txs[2].Text;            
            if (FeeBox.cfgsForTmp.cfgHousesType[panelOpt2]) {     // 固定金額
                txs[4].Text = FeeBox.GetNumRuleAcc(FeeBox.cfgsForTmp.cfgHouses[panelOpt2]).ToString();
            } else {
                if (txs[2].Text == "")
                {
                    txs[4].Text = "0";
                }
                else
                {
                    txs[4].Text = FeeBox.GetNumRuleAcc(SqlFunc.GetNumDoubleNoErr(FeeBox.cfgsForTmp.cfgHouses[panelOpt2].ToString())
                        * SqlFunc.GetNumDoubleNoErr(txs[2].Text)).ToString();
                }
            }            
        }
        /// <summary>
        /// Enter moves forward through tab order, wrapping at the end and including nested
        /// controls.
        /// </summary>
        private void txs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        /// <summary>
        /// Resets the form for a new record. Clearing txs[2] fires the area handler, which writes
        /// txs[4]; the loop that follows clears txs[4] again, so the fee starts blank. With
        /// panelOpt2 reset to 1, txs[3] is taken from labelPayType2.
        /// </summary>
        public void ShowForAdd()
        {
            FeeBox.SetTmpCfgNow(true);
            // The save-and-add-next button is offered only in add mode.
            bns[11].Visible = true;
            isAddMode = true;
            
            txs[1].Text = "";            
            txs[2].Text = "";            
            for (int ci = 4; ci < 35; ci++)
            {
                if (txs[ci] == null) continue;
                txs[ci].Text = "";
            }
            panelOpt2 = 1;
            for (int ci=0;ci<10;ci++)
            {
                seatsDat[ci] = ""; seatsMoney[ci] = 0; seatsNum[ci] = 0;
            }
            for (int ci=0;ci<6;ci++)
            {
                seatsNeedFix[ci] = false;
            }
            //
            txSeats.Text = "";
            //
            switch (panelOpt2)
            {
                case 0:
                    txs[3].Text = labelPayType1.Text;
                    break;
                case 1:
                    txs[3].Text = labelPayType2.Text;
                    break;
                case 2:
                    txs[3].Text = labelPayType3.Text;
                    break;
                case 3:
                    txs[3].Text = labelPayType4.Text;
                    break;
            }
            //
            Show();
            // Position is set after Show, so each call brings the form back to the same spot.
            Location = new Point(320, 400);
            BringToFront();
        }
        /// <summary>
        /// Static entry that reloads the current record, if one is loaded.
        /// </summary>
        public static void RefreshShow()
        {
            if (Core == null) return;
            Core.RefreshLook();
        }
        private void RefreshLook()
        {
            // Index 0 and the -1 set by ForceRefreshNext both count as nothing loaded, so no
            // reload happens.
            if (hhnIdx > 0)
            {
                ShowForLook(hhnIdx);
            }
        }
        /// <summary>
        /// Sets hhnIdx to -1 so a later RefreshShow does not reload, then hides the form.
        /// </summary>
        public static void ForceRefreshNext()
        {
            if (Core == null) return;
            Core.hhnIdx = -1; Core.Hide();
        }
        /// <summary>
        /// Creates the form on first use. The default -1, or any negative value, opens add mode;
        /// any other value loads that record.
        /// </summary>
        public static void ShowWindow(int hhni = -1)
        {
            if (Core == null) Core = new FormHouseAdd();
            if (hhni < 0) {
                Core.ShowForAdd();
            } else
            {
                Core.ShowForLook(hhni);
            }
        }
        /// <summary>
        /// Loads record idx into every field. The row array is read by position: 0 area, 1 use
        /// type, 2 house number, 3 area size, 4 category, 5 special fee, 7–12 owner and contact
        /// fields, 13–25 the lower contact rows and note, 26 the key for the surplus lookup, and 27
        /// the paid-until time.
        /// </summary>
        public void ShowForLook(int idx)
        {
            FeeBox.SetTmpCfgNow(false);
            bns[11].Visible = false;
            isAddMode = false;
            hhnIdx = idx;
            string[] temp = SqliteFunc.GetHouse(idx);
            //
            panelOpt1 = Convert.ToInt32(temp[1]);
            switch (panelOpt1)
            {
                case 0:
                    bns[2].Show(); bns[13].Hide(); bns[14].Hide();
                    break;
                case 1:
                    bns[2].Hide(); bns[13].Show(); bns[14].Hide();
                    break;
                case 2:
                    bns[2].Hide(); bns[13].Hide(); bns[14].Show();
                    break;
            }
            //
            for (int ci = 4; ci < 35; ci++)
            {
                if (txs[ci] == null) continue;
                txs[ci].Text = "";
            }
            for (int ci = 0; ci < 10; ci++)
            {
                seatsDat[ci] = ""; seatsMoney[ci] = 0; seatsNum[ci] = 0;
            }
            for (int ci = 0; ci < 6; ci++)
            {
                seatsNeedFix[ci] = false;
            }
            //
            SetArea(temp[0]);
            txs[0].Text = temp[2]; 
            // Setting txs[2] fires the area handler while panelOpt2 still holds its old value.
            // txs[4] is rewritten from the loaded category a few lines later, so that intermediate
            // value does not last.
            txs[1].Text = temp[2];
            txs[2].Text = temp[3];
            panelOpt2 = Convert.ToInt32(temp[4]);
            switch(panelOpt2)
            {
                case 0:
                    txs[3].Text = labelPayType1.Text;
                    break;
                case 1:
                    txs[3].Text = labelPayType2.Text;
                    break;
                case 2:
                    txs[3].Text = labelPayType3.Text;
                    break;
                case 3:
                    txs[3].Text = labelPayType4.Text;
                    break;
            }

            // The switch above copies a label, and then txs[3] is replaced directly from FeeBox
            // config for the loaded category, the same source the labels are filled from.
            string cfgsForTmpText = FeeBox.GetCfgHouseFee(temp[4]);
            txs[3].Text = cfgsForTmpText;
            // temp[3] must parse as a float for Convert.ToSingle.
            txs[4].Text = FeeBox.GetNumRuleAcc(FeeBox.GetHouseFee(temp[4], 
                Convert.ToSingle(temp[3]))).ToString();
            txs[5].Text = temp[5];
            oldOwner = temp[7];
            txs[8].Text = temp[7];
            txs[9].Text = temp[8];
            txs[10].Text = temp[9];
            txs[11].Text = temp[10];
            txs[12].Text = temp[11];
            txs[13].Text = temp[12];
            Dictionary<int, List<string>> newSeats;//
            for (int ci = 0; ci < 10; ci++)
            {
                seatsNum[ci] = 0;
            }
            // Seat names grouped by kind number. Kinds 0–4 are listed in blue, kinds 5–9 in green
            // with a "(租)" prefix, and any higher kind in red with "(其它)". Only kinds 0–9 are
            // counted in seatsNum.
            newSeats = SqliteFunc.GetSeatInfo(hhnIdx);
            txSeats.Text = "";
            foreach (var mi in newSeats)
            {
                if (mi.Key < 5)
                {
                    string carOrp = "";
                    switch(mi.Key)
                    {
                        case 0:
                            carOrp = "(平面)";
                            break;
                        case 1:
                            carOrp = "(子母)";
                            break;
                        case 2:
                            carOrp = "(升降)";
                            break;
                        case 3:
                            carOrp = "(循環)";
                            break;
                        case 4:
                            carOrp = "(機車位)";
                            break;
                    }
                    List<string> miItem = mi.Value;
                    foreach (var miItem2 in miItem)
                    {
                        // SelectionColor is set before AppendText so that the appended line takes
                        // that colour.
                        txSeats.SelectionColor = Color.Blue;
                        txSeats.AppendText(miItem2 + carOrp + "\r\n");
                        seatsNum[mi.Key] += 1;
                    }
                } else if (mi.Key < 10)
                {
                    string carOrp = "";
                    switch (mi.Key)
                    {
                        case 5:
                            carOrp = "(平面)";
                            break;
                        case 6:
                            carOrp = "(子母)";
                            break;
                        case 7:
                            carOrp = "(升降)";
                            break;
                        case 8:
                            carOrp = "(循環)";
                            break;
                        case 9:
                            carOrp = "(機車位)";
                            break;
                    }
                    //
                    List<string> miItem = mi.Value;
                    foreach (var miItem2 in miItem)
                    {                      
                        //
                        txSeats.SelectionColor = Color.Green;
                        txSeats.AppendText("(租)" + miItem2 + carOrp + "\r\n");
                        seatsNum[mi.Key] += 1;
                    }
                } else
                {
                    List<string> miItem = mi.Value;
                    foreach (var miItem2 in miItem)
                    {
                        //
                        txSeats.SelectionColor = Color.Red;
                        txSeats.AppendText("(其它)" + miItem2 + "\r\n");
                    }
                }
            }
            //
            for (int ci = 0; ci < 10; ci++)
            {
                // Fee per kind is found from the count of that kind, one FeeBox.GetSeatFee call
                // per kind.
                seatsMoney[ci] = FeeBox.GetSeatFee(ci, seatsNum[ci]);
            }
            int[] seatsFeeItem = new int[10] { seatsMoney[0], seatsMoney[1], seatsMoney[2], seatsMoney[3],
                seatsMoney[4], seatsMoney[5], seatsMoney[6], seatsMoney[7], seatsMoney[8], seatsMoney[9] };
            // Cars are kinds 0–3 and 5–8, scooters are kinds 4 and 9. Example: two owned 平面 seats
            // and one rented 機車位 give "汽車:2" and "機車:1".
            txs[19].Text = "汽車:" + (seatsNum[0] + seatsNum[1] + seatsNum[2] + seatsNum[3] + seatsNum[5] + seatsNum[6] + seatsNum[7] + seatsNum[8]).ToString() + "\r\n";
            txs[19].Text += "機車:" + (seatsNum[4] + seatsNum[9]).ToString();
            //
            txs[6].Text = SqliteFunc.GetHouseOneSeatFee(idx, 0).ToString();
            txs[7].Text = SqliteFunc.GetHouseOneSeatFee(idx, 1).ToString();
            //
            txs[20].Text = temp[13]; // 15
            txs[21].Text = temp[14]; // 16
            txs[22].Text = temp[15]; // 17
            txs[23].Text = temp[16]; // 18
            txs[24].Text = temp[17];
            txs[25].Text = temp[18];
            txs[26].Text = temp[19];
            txs[27].Text = temp[20];
            txs[28].Text = temp[21];
            txs[29].Text = temp[22];
            txs[30].Text = temp[23];
            txs[31].Text = temp[24];
            txs[32].Text = temp[25];
            // 
            txs[33].Text = "住戶絀額\r\n" + SqliteFunc.GetHouseSurplus(Convert.ToInt32(temp[26]));
            txs[34].Text = "管理費繳至\r\n" + SqlFunc.TimeToRocYM(temp[27]);
            Show();
            Location = new Point(320, 400);
            BringToFront();
        }
        /// <summary>
        /// Toggles the fee-category panel. When opening, it reloads the labels from FeeBox and
        /// marks the button for the current panelOpt2.
        /// </summary>
        private void ShowPayType()
        {
            if (panelPayType.Visible)
            {
                panelPayType.Visible = false;
            } else
            {
                labelPayType1.Text = FeeBox.GetCfgHouseFee("0");
                labelPayType2.Text = FeeBox.GetCfgHouseFee("1");
                labelPayType3.Text = FeeBox.GetCfgHouseFee("2");
                labelPayType4.Text = FeeBox.GetCfgHouseFee("3");
                bns3[panelOpt2].SetOpted();
                //
                panelPayType.Visible = true;
            }
        }
        /// <summary>
        /// t is a slot number "1" to "6" and v is the seat text. If SeatCheckHouse reports
        /// conflicts, the slot is flagged, an error is shown and the raw text is kept. Otherwise
        /// the slot's kinds are filled: slot 1 splits v into kinds 0 and 1, slot 2 into kinds 2 and
        /// 3, slot 3 is kind 4, slot 4 splits into kinds 5 and 6, slot 5 into kinds 7 and 8, and
        /// slot 6 is kind 9.
        /// </summary>
        private void SeatAcc(string t, string v)
        {
            int tInt = Convert.ToInt32(t);
            string show;
            // 先檢查有沒有被汽機併存
            List<string[]> newSeats = SqliteFunc.SeatCheckHouse(v, txs[1].Text);
            if (newSeats.Count > 0)
            {
                // tInt must be 1 to 6, because it indexes the six-entry flag array at tInt minus
                // one.
                seatsNeedFix[tInt - 1] = true;
                ErrorFunc.ShowSeatBeHouse(newSeats);
                show = "待修正";
                switch (tInt)
                {
                    case 1:
                        txs[14].Text = show;
                        seatsDat[0] = v;
                        break;
                    case 2:
                        txs[15].Text = show;
                        seatsDat[2] = v;
                        break;
                    case 3:
                        txs[16].Text = show;
                        seatsDat[4] = v;
                        break;
                    case 4:
                        txs[17].Text = show;
                        seatsDat[5] = v;
                        break;
                    case 5:
                        txs[18].Text = show;
                        seatsDat[7] = v;
                        break;
                    case 6:
                        txs[19].Text = show;
                        seatsDat[9] = v;
                        break;
                }
            } else
            {
                seatsNeedFix[tInt - 1] = false;
                show = SqliteFunc.GetSeatShow(v);
                int tx1 = SqliteFunc.GetSeatNum(v);
                switch (tInt)
                {
                    case 1: txs[14].Text = show; break;
                    case 2: txs[15].Text = show; break;
                    case 3: txs[16].Text = show; break;
                    case 4: txs[17].Text = show; break;
                    case 5: txs[18].Text = show; break;
                    case 6: txs[19].Text = show; break;
                }

                if (tInt == 1)
                {
                    string[] tx2 = SqliteFunc.HouseSeatSplit(v, 1);
                    seatsDat[0] = tx2[0];
                    seatsDat[1] = tx2[1];
                    seatsNum[0] = SqliteFunc.GetSeatNum(tx2[0]);
                    seatsNum[1] = SqliteFunc.GetSeatNum(tx2[1]);
                    seatsMoney[0] = FeeBox.GetSeatFee(0, seatsNum[0]);
                    seatsMoney[1] = FeeBox.GetSeatFee(1, seatsNum[1]);
                } else if (tInt == 2)
                {
                    string[] tx2 = SqliteFunc.HouseSeatSplit(v, 3);
                    seatsDat[2] = tx2[0];
                    seatsDat[3] = tx2[1];
                    seatsNum[2] = SqliteFunc.GetSeatNum(tx2[0]);
                    seatsNum[3] = SqliteFunc.GetSeatNum(tx2[1]);
                    seatsMoney[2] = FeeBox.GetSeatFee(2, seatsNum[2]);
                    seatsMoney[3] = FeeBox.GetSeatFee(3, seatsNum[3]);
                } else if (tInt == 3)
                {
                    seatsDat[4] = v; seatsNum[4] = tx1;
                    seatsMoney[4] = FeeBox.GetSeatFee(4, seatsNum[4]);
                } else if (tInt == 4)
                {
                    string[] tx2 = SqliteFunc.HouseSeatSplit(v, 1);
                    seatsDat[5] = tx2[0];
                    seatsDat[6] = tx2[1];
                    seatsNum[5] = SqliteFunc.GetSeatNum(tx2[0]);
                    seatsNum[6] = SqliteFunc.GetSeatNum(tx2[1]);
                    seatsMoney[5] = FeeBox.GetSeatFee(5, seatsNum[5]);
                    seatsMoney[6] = FeeBox.GetSeatFee(6, seatsNum[6]);
                } else if (tInt == 5)
                {
                    string[] tx2 = SqliteFunc.HouseSeatSplit(v, 3);
                    seatsDat[7] = tx2[0];
                    seatsDat[8] = tx2[1];
                    seatsNum[7] = SqliteFunc.GetSeatNum(tx2[0]);
                    seatsNum[8] = SqliteFunc.GetSeatNum(tx2[1]);
                    seatsMoney[7] = FeeBox.GetSeatFee(7, seatsNum[7]);
                    seatsMoney[8] = FeeBox.GetSeatFee(8, seatsNum[8]);
                } else if (tInt == 6)
                {
                    seatsDat[9] = v;
                    seatsNum[9] = tx1;
                    seatsMoney[9] = FeeBox.GetSeatFee(9, seatsNum[9]);
                }

                // Owned fees (kinds 0–4) and rented fees (kinds 5–9) are summed separately.
                // Example: seatsMoney[0] = 100 and seatsMoney[4] = 50 give "150" in txs[6].
                int tx2i = 0; int tx3i = 0;
                for (int ci = 0; ci < 5; ci++) tx2i += seatsMoney[ci];
                for (int ci = 5; ci < 10; ci++) tx3i += seatsMoney[ci];
                txs[6].Text = tx2i.ToString();
                txs[7].Text = tx3i.ToString();
            }
        }
        /// <summary>
        /// Called back by GlobalState.ShowKeySno with the typed seat tag. A negative result from
        /// ShowSeat means no seat matched, and a message says so.
        /// </summary>
        private void SnoAcc(string arp, string v)
        {
            int tx1 = GlobalState.ShowSeat(SqliteFunc.GetSeatIDFormTag(v));
            if (tx1 < 0)
            {
                MessageBox.Show("無此車位號!!");
            }
        }
        /// <summary>
        /// The case number is the bns slot set in the constructor. Case 10 saves and closes on
        /// success, case 11 saves and starts a fresh add, and cases 2, 13 and 14 all open the
        /// use-type panel.
        /// </summary>
        private void BnAcc(string t, string arp)
        {
            int tInt = Convert.ToInt32(t);
            switch (tInt)
            {
                case 0:
                    Hide();
                    break;
                case 1:
                    FormHouseArea.ShowWindow(true);
                    break;
                case 2:
                    panelUseType.Visible = true;
                    break;
                case 3:
                    ShowPayType();
                    break;
                case 6:
                    GlobalState.ShowKeySno(SnoAcc, "");
                    break;
                case 10:
                    int iii2 = Save();
                    if (iii2 > 0) Hide();
                    break;
                case 11:
                    int iii3 = Save();
                    if (iii3 > 0) ShowForAdd();
                    break;
                case 12:
                    FormPayList.ShowHouse("住戶繳費記錄", hhnIdx);
                    break;
                case 13:
                    panelUseType.Visible = true;
                    break;
                case 14:
                    panelUseType.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// Shows the use-type button matching the choice, stores the choice in panelOpt1, and
        /// closes the panel.
        /// </summary>
        private void BnAcc2(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case 0:
                    bns[2].Show(); bns[13].Hide(); bns[14].Hide();
                    break;
                case 1:
                    bns[2].Hide(); bns[13].Show(); bns[14].Hide();
                    break;
                case 2:
                    bns[2].Hide(); bns[13].Hide(); bns[14].Show();
                    break;
            }
            panelOpt1 = Convert.ToInt32(t);
            panelUseType.Hide();
        }
        /// <summary>
        /// Indices of 4 and up fold back by 4, so 5 would map to category 1. The chosen category
        /// then sets txs[3], closes the panel and recomputes txs[4].
        /// </summary>
        private void BnAcc3(string t, string arp)
        {
            int tx1 = Convert.ToInt32(t);
            if (tx1 < 4)
            {
                panelOpt2 = tx1;
            }
            else
            {
                panelOpt2 = tx1 - 4;
            }
            //
            switch (panelOpt2)
            {
                case 0:
                    txs[3].Text = labelPayType1.Text;
                    break;
                case 1:
                    txs[3].Text = labelPayType2.Text;
                    break;
                case 2:
                    txs[3].Text = labelPayType3.Text;
                    break;
                case 3:
                    txs[3].Text = labelPayType4.Text;
                    break;
            }
            panelPayType.Hide();
            //
            if (FeeBox.cfgsForTmp.cfgHousesType[panelOpt2])
            {     // 固定金額
                // In a fixed category, the fixed amount is shown. For a rate-based category with
                // no area, 0 is shown. Otherwise GetHouseFee works from the category and the
                // area.
                txs[4].Text = FeeBox.GetNumRuleAcc(FeeBox.cfgsForTmp.cfgHouses[panelOpt2]).ToString();
            }
            else
            {
                if (txs[2].Text == "")
                {
                    txs[4].Text = "0";

                }
                else
                {
                    // Unlike FormHouseAdd2_TextChanged, this path calls FeeBox.GetHouseFee with
                    // the category as a string.
                    txs[4].Text = FeeBox.GetNumRuleAcc(FeeBox.GetHouseFee(panelOpt2.ToString(), SqlFunc.GetNumDoubleNoErr(txs[2].Text))).ToString();
                }
            }
        }
        /// <summary>
        /// Sets the area button text and areaOpt together, so the value Save checks matches what is
        /// displayed.
        /// </summary>
        public void SetArea(string t)
        {
            bns[1].SetLabelText(t); areaOpt = t;
        }
        /// <summary>
        /// Returns -1 on a validation failure, -99 when the test build blocks adding, and 0 when
        /// the owner change is declined. Otherwise it returns the value from HouseAdd or
        /// UpdateHouse.
        /// </summary>
        public int Save()
        {

            // 檢查車位
            for (int ci = 0; ci < 6; ci++)
            {
                // Shows the error only for the first flagged slot; the save continues after it.
                if (seatsNeedFix[ci])
                {
                    ErrorFunc.ShowSeatNeedFix(ci + 1);
                    break;
                }
            }
            // An empty owner is filled from the first emergency-contact field before saving.
            if (txs[8].Text == "")
            {
                txs[8].Text = txs[20].Text;
            }
            string rpNo = txs[1].Text;
            // The duplicate house-number check runs only in add mode, so an edit keeps its own
            // number without a clash.
            if (rpNo.Length > 0)
            {
                if (isAddMode)
                {
                    if (SqliteFunc.CheckHouseID(rpNo))
                    {
                        FormAlert.Show("戶號 已存在!!", true); return -1;
                    }
                }
            }
            else if (rpNo.Length == 0)
            {
                FormAlert.Show("請輸入 戶號!!", true); return -1;
            }
            if (areaOpt == "")
            {
                FormAlert.Show("請先選擇 棟區分類!!", true); return -1;
            }
            else if (panelOpt2 < 0)
            {
                FormAlert.Show("請先選擇 每坪管理費!!", true); return -1;
            }
            // A negative area is refused; the parsed value, not the raw text, is what goes into
            // le[3].
            double chkArea = SqlFunc.GetNumDoubleNoErr(txs[2].Text);
            if (chkArea < 0)
            {
                FormAlert.Show("坪數 不可低於零!!", true); return -1;
            }
            // Slot layout: 0 area, 1 use type, 2 house number, 3 area size, 4 category, 5 special
            // fee, 6 txs[7], 27–45 the text fields, and 46 the owner-change note. Slots 7 to 26
            // stay null.
            string[] le = new string[47];
            le[0] = areaOpt; le[1] = panelOpt1.ToString(); le[2] = txs[1].Text; le[3] = chkArea.ToString();
            le[4] = panelOpt2.ToString();            
            le[5] = txs[5].Text; le[6] = txs[7].Text;
            le[27] = txs[8].Text; le[28] = txs[9].Text; le[29] = txs[10].Text;
            le[30] = txs[11].Text; le[31] = txs[12].Text; le[32] = txs[13].Text;
            le[33] = txs[20].Text; le[34] = txs[21].Text; le[35] = txs[22].Text;
            le[36] = txs[23].Text; le[37] = txs[24].Text; le[38] = txs[25].Text;
            le[39] = txs[26].Text; le[40] = txs[27].Text; le[41] = txs[28].Text;
            le[42] = txs[29].Text; le[43] = txs[30].Text; le[44] = txs[31].Text;
            le[45] = txs[32].Text; le[46] = "";
            int todo;
            if (isAddMode)
            {
                // A config value that starts with "TT" blocks adding; Substring(0, 2) needs the
                // value to be at least two characters long.
                if (GlobalState.cfgapp[0].Substring(0,2) == "TT")
                {
                    FormAlert.Show("測試版不可新增住戶!!詳情請詢問服務人員", true); return -99;
                }
                todo = SqliteFunc.HouseAdd(le);
            } else
            {
                // When the owner text differs from the loaded one, the user must confirm.
                // Answering No returns 0 with nothing written; answering Yes records "old >> new"
                // in le[46].
                if (oldOwner != le[27])
                {
                    if (FormAlert.Show("確定更新所有權人?", false) == DialogResult.No)
                    {
                        return 0;
                    }
                    le[46] = "更新所有權人 " + oldOwner + " >> " + le[27];
                }
                //
                todo = SqliteFunc.UpdateHouse(hhnIdx, le);
            }
            SqliteFunc.InitDataHouse();
            FormInComeMain.SUpdateHtml(true);
            FormCBalance.SUpdateHtml();
            FormHouseMain.SUpdateHtml();
            FormCar.SUpdateHtml();
            FormBike.SUpdateHtml();
            if (todo > 0) if (editEvent != null) editEvent.Invoke("houseAdd", "done");
            return todo;
        }
        /// <summary>
        /// Disposes the designer component container along with the form.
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
        /// Builds the two pop-up panels, their labels and the read-only seat list. The sample label
        /// texts here are replaced by the constructor with FeeBox values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHouseAdd));
            this.panelPayType = new System.Windows.Forms.Panel();
            this.labelPayType4 = new System.Windows.Forms.Label();
            this.labelPayType3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelPayType2 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelPayType1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelUseType = new System.Windows.Forms.Panel();
            this.txSeats = new System.Windows.Forms.RichTextBox();
            this.panelPayType.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPayType
            // 
            this.panelPayType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelPayType.BackgroundImage")));
            this.panelPayType.Controls.Add(this.labelPayType4);
            this.panelPayType.Controls.Add(this.labelPayType3);
            this.panelPayType.Controls.Add(this.label5);
            this.panelPayType.Controls.Add(this.label4);
            this.panelPayType.Controls.Add(this.labelPayType2);
            this.panelPayType.Controls.Add(this.label2);
            this.panelPayType.Controls.Add(this.labelPayType1);
            this.panelPayType.Controls.Add(this.label1);
            this.panelPayType.Location = new System.Drawing.Point(289, 152);
            this.panelPayType.Name = "panelPayType";
            this.panelPayType.Size = new System.Drawing.Size(249, 219);
            this.panelPayType.TabIndex = 0;
            // 
            // labelPayType4
            // 
            this.labelPayType4.AutoSize = true;
            this.labelPayType4.BackColor = System.Drawing.Color.Transparent;
            this.labelPayType4.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labelPayType4.ForeColor = System.Drawing.Color.Teal;
            this.labelPayType4.Location = new System.Drawing.Point(85, 183);
            this.labelPayType4.Name = "labelPayType4";
            this.labelPayType4.Size = new System.Drawing.Size(98, 21);
            this.labelPayType4.TabIndex = 7;
            this.labelPayType4.Text = "固定1000元";
            // 
            // labelPayType3
            // 
            this.labelPayType3.AutoSize = true;
            this.labelPayType3.BackColor = System.Drawing.Color.Transparent;
            this.labelPayType3.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labelPayType3.ForeColor = System.Drawing.Color.Teal;
            this.labelPayType3.Location = new System.Drawing.Point(85, 133);
            this.labelPayType3.Name = "labelPayType3";
            this.labelPayType3.Size = new System.Drawing.Size(82, 21);
            this.labelPayType3.TabIndex = 6;
            this.labelPayType3.Text = "店面1234";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label5.ForeColor = System.Drawing.Color.Teal;
            this.label5.Location = new System.Drawing.Point(85, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 21);
            this.label5.TabIndex = 5;
            this.label5.Text = "其他";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label4.ForeColor = System.Drawing.Color.Teal;
            this.label4.Location = new System.Drawing.Point(85, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 21);
            this.label4.TabIndex = 4;
            this.label4.Text = "辦公室";
            // 
            // labelPayType2
            // 
            this.labelPayType2.AutoSize = true;
            this.labelPayType2.BackColor = System.Drawing.Color.Transparent;
            this.labelPayType2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labelPayType2.ForeColor = System.Drawing.Color.Teal;
            this.labelPayType2.Location = new System.Drawing.Point(85, 86);
            this.labelPayType2.Name = "labelPayType2";
            this.labelPayType2.Size = new System.Drawing.Size(132, 21);
            this.labelPayType2.TabIndex = 3;
            this.labelPayType2.Text = "店面123421332";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.ForeColor = System.Drawing.Color.Teal;
            this.label2.Location = new System.Drawing.Point(85, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 21);
            this.label2.TabIndex = 2;
            this.label2.Text = "住宅";
            // 
            // labelPayType1
            // 
            this.labelPayType1.AutoSize = true;
            this.labelPayType1.BackColor = System.Drawing.Color.Transparent;
            this.labelPayType1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labelPayType1.ForeColor = System.Drawing.Color.Teal;
            this.labelPayType1.Location = new System.Drawing.Point(85, 37);
            this.labelPayType1.Name = "labelPayType1";
            this.labelPayType1.Size = new System.Drawing.Size(82, 21);
            this.labelPayType1.TabIndex = 1;
            this.labelPayType1.Text = "店面1234";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label1.ForeColor = System.Drawing.Color.Teal;
            this.label1.Location = new System.Drawing.Point(85, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "店面";
            // 
            // panelUseType
            // 
            this.panelUseType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelUseType.BackgroundImage")));
            this.panelUseType.Location = new System.Drawing.Point(289, 39);
            this.panelUseType.Name = "panelUseType";
            this.panelUseType.Size = new System.Drawing.Size(188, 144);
            this.panelUseType.TabIndex = 1;
            // 
            // txSeats
            // 
            this.txSeats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txSeats.Font = new System.Drawing.Font("微軟正黑體", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.txSeats.Location = new System.Drawing.Point(890, 93);
            this.txSeats.Name = "txSeats";
            this.txSeats.ReadOnly = true;
            this.txSeats.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.txSeats.Size = new System.Drawing.Size(214, 233);
            this.txSeats.TabIndex = 4;
            this.txSeats.Text = "";
            // 
            // FormHouseAdd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.house_back1;
            this.ClientSize = new System.Drawing.Size(1280, 619);
            this.Controls.Add(this.txSeats);
            this.Controls.Add(this.panelPayType);
            this.Controls.Add(this.panelUseType);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(320, 400);
            this.Name = "FormHouseAdd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "住戶資料";
            this.panelPayType.ResumeLayout(false);
            this.panelPayType.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
