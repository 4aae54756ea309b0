/*
 * Shows and edits one bike parking spot in a borderless window that is hidden by moving it to x =
 * 10000 rather than by closing it. ShowWindow fills the fields from a string array for an existing
 * spot, and ShowAdd clears them for a new one. Both set snoIdx, which saving, the payment list and
 * Up/Down navigation all use. Image buttons report their id string to BnAcc or BnAcc2, which open
 * the two choice panels, save, hand over to FormSeatBike, or open related forms. The displayed fee
 * is recomputed as taxNoPlus plus the adjustment in TX8, and SaveData validates through CheckSave
 * before packing sixteen fields for SqliteFunc.SaveSeatCarP.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormSeatBikeP : Form
    {
        /// <summary>
        /// The BN values equal the slot each button occupies in bns or bns2, and they are passed as
        /// id strings to SetEvent so BnAcc and BnAcc2 can switch on them. The TX values index txs
        /// but are also reused as plain numbers in positions, MakeTextBox arguments and dats
        /// indices, so changing one of them moves more than a text box.
        /// </summary>
        const int FormSeatBikeP_BN0 = 0;
        const int FormSeatBikeP_BN1 = 1;
        const int FormSeatBikeP_BN3 = 3;
        const int FormSeatBikeP_BN4 = 4;
        const int FormSeatBikeP_BN5 = 5;
        const int FormSeatBikeP_BN6 = 6;
        const int FormSeatBikeP_BN7 = 7;
        const int FormSeatBikeP_TX0 = 0;
        const int FormSeatBikeP_TX1 = 1;
        const int FormSeatBikeP_TX2 = 2;
        const int FormSeatBikeP_TX4 = 4;
        const int FormSeatBikeP_TX5 = 5;
        const int FormSeatBikeP_TX6 = 6;
        const int FormSeatBikeP_TX7 = 7;
        const int FormSeatBikeP_TX8 = 8;
        const int FormSeatBikeP_TX9 = 9;
        const int FormSeatBikeP_TX10 = 10;
        const int FormSeatBikeP_TX11 = 11;
        const int FormSeatBikeP_TX12 = 12;
        const int FormSeatBikeP_TX13 = 13;
        const int FormSeatBikeP_TX14 = 14;
        const int FormSeatBikeP_TX15 = 15;
        const int FormSeatBikeP_TX16 = 16;
        const int FormSeatBikeP_TX17 = 17;
        const int FormSeatBikeP_TX18 = 18;
        const int FormSeatBikeP_TX19 = 19;
        const int FormSeatCarPOpt_BN0 = 0;
        const int FormSeatCarPOpt_BN1 = 1;
        const int FormSeatCarPOpt_BN2 = 2;
        const int FormSeatCarPOpt_BN3 = 3;
        const int FormSeatCarPOpt_BN4 = 4;
        const int FormSeatCarPOpt_BN5 = 5;
        const int FormSeatCarPOpt_BN6 = 6;
        const int FormSeatCarPOpt_BN7 = 7;
        /// <summary>
        /// Buttons placed directly on the form; slot 2 is never filled.
        /// </summary>
        ImgBn[] bns;
        /// <summary>
        /// Panel buttons: slots 0 and 1 live in panel1, slots 6 and 7 live in panel3, and slots 2
        /// to 5 stay null.
        /// </summary>
        ImgBn[] bns2;
        TextBox[] txs;
        /// <summary>
        /// Set to 0 by bns2[0] and to 1 by bns2[1]; it is saved as q[2] and is the first key passed
        /// to FeeBox.GetCfgSeatFee.
        /// </summary>
        int optP1 = 0;
        /// <summary>
        /// Only ShowAdd sets this, to 4, for its single fee lookup.
        /// </summary>
        int optP2 = 0;
        /// <summary>
        /// 0 or 1, chosen by bns2[6] or bns2[7] and saved as q[4].
        /// </summary>
        int optP3 = 0;
        /// <summary>
        /// Household id taken from dats[4] in ShowWindow, or -1 when that field is empty or
        /// negative.
        /// </summary>
        int hhnIdx;
        /// <summary>
        /// Id of the spot on screen, or -1 while adding a new one. SaveData replaces it with the
        /// stored id, and Form_KeyDown uses it as the key into GlobalState.bikeUps.
        /// </summary>
        int snoIdx;
        /// <summary>
        /// Base fee from FeeBox before the TX8 adjustment; each fee display and CheckSave add the
        /// two together.
        /// </summary>
        double taxNoPlus;
        public FormSeatBikeP()
        {
            InitializeComponent();

            // AutoScaleMode is Dpi from the designer; the dimensions it scales against come from
            // ToolFunc's configuration.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            // ResBox is cleared before this form's buttons are registered. ImgBnRun and ImgBnInit
            // are called only after all eight ImgBn objects have gone through ImgBnAdd.
            ResBox.Clear();

            // panel1 -------------------

            bns2 = new ImgBn[8];
            // FormSeatBikeP_TX19 and FormSeatBikeP_TX11 are used here as plain numbers, so this
            // point is (19, 11). Renumbering those constants moves the button.
            bns2[0] = new ImgBn("car_a1", new Size(158, 38), point: new Point(FormSeatBikeP_TX19, FormSeatBikeP_TX11));
            // The pairs bns2[0]/[1] and bns2[6]/[7] use the same two points because each pair sits
            // in its own panel.
            bns2[1] = new ImgBn("car_a2", new Size(158, 38), point: new Point(FormSeatBikeP_TX19, 53));

            bns2[6] = new ImgBn("car_a8", new Size(158, 38), point: new Point(FormSeatBikeP_TX19, FormSeatBikeP_TX11));
            bns2[7] = new ImgBn("car_a7", new Size(158, 38), point: new Point(FormSeatBikeP_TX19, 53));

            // The id string given to SetEvent is what BnAcc2 later receives as t and converts back
            // to an int.
            bns2[0].SetEvent(BnAcc2, FormSeatBikeP_BN0.ToString());
            ResBox.ImgBnAdd(ref bns2[0]);

            bns2[1].SetEvent(BnAcc2, FormSeatBikeP_BN1.ToString());
            ResBox.ImgBnAdd(ref bns2[1]);

            bns2[6].SetEvent(BnAcc2, FormSeatBikeP_BN6.ToString());
            ResBox.ImgBnAdd(ref bns2[6]);

            bns2[7].SetEvent(BnAcc2, FormSeatBikeP_BN7.ToString());
            ResBox.ImgBnAdd(ref bns2[7]);

            bns = new ImgBn[8];

            // The small top-right button hides the window through BnAcc case BN0.
            bns[0] = new ImgBn("public_b1", new Size(50, 28), point: new Point(911, 1));

            // bns[1] moves panel1 into view and bns[3] does the same for panel3; both panels wait
            // at x = 10000 until then.
            bns[1] = new ImgBn("public_a6", new Size(40, 40), point: new Point(226, 127)); // 自有公有
            bns[3] = new ImgBn("public_a6", new Size(40, 40), point: new Point(226, 176)); // 開始 停止

            // In BnAcc, bns[4] saves and hides, bns[5] saves and starts a new entry, bns[6] opens
            // the payment list, and bns[7] opens the household form.
            bns[4] = new ImgBn("public_b7", new Size(130, 74), point: new Point(811, 39));
            bns[5] = new ImgBn("public_b2", new Size(130, 74), point: new Point(811, 123));
            bns[6] = new ImgBn("public_b8", new Size(130, 50), point: new Point(811, 297));
            bns[7] = new ImgBn("public_a2", new Size(130, 50), point: new Point(811, 357));

            bns[0].SetEvent(BnAcc, FormSeatBikeP_BN0.ToString());
            ResBox.ImgBnAdd(ref bns[0]);
            bns[1].SetEvent(BnAcc, FormSeatBikeP_BN1.ToString());
            ResBox.ImgBnAdd(ref bns[1]);

            bns[3].SetEvent(BnAcc, FormSeatBikeP_BN3.ToString());
            ResBox.ImgBnAdd(ref bns[3]);

            bns[4].SetEvent(BnAcc, FormSeatBikeP_BN4.ToString());
            ResBox.ImgBnAdd(ref bns[4]);
            bns[5].SetEvent(BnAcc, FormSeatBikeP_BN5.ToString());
            ResBox.ImgBnAdd(ref bns[5]);
            bns[6].SetEvent(BnAcc, FormSeatBikeP_BN6.ToString());
            ResBox.ImgBnAdd(ref bns[6]);
            bns[7].SetEvent(BnAcc, FormSeatBikeP_BN7.ToString());
            ResBox.ImgBnAdd(ref bns[7]);

            ResBox.ImgBnRun("3cb.zip");
            ResBox.ImgBnInit();
            // bns[3] starts hidden, along with TX4, which shows the optP3 state.
            bns[3].Visible = false;

            // Panel buttons are added to the panels, so their points are relative to the panel,
            // not to the form.
            panel1.Controls.Add(bns2[0]);
            panel1.Controls.Add(bns2[1]);

            panel3.Controls.Add(bns2[6]);
            panel3.Controls.Add(bns2[7]);

            Controls.Add(bns[0]);
            Controls.Add(bns[1]);
            Controls.Add(bns[3]);    // 開始 停止
            Controls.Add(bns[4]);
            Controls.Add(bns[5]);
            Controls.Add(bns[6]);
            Controls.Add(bns[7]);

            // The array is indexed by the FormSeatBikeP_TX constants, not by position, so slots
            // without a text box stay null.
            txs = new TextBox[35];

            // Large header box; FormSeatBikeP_TextChanged keeps it equal to TX1.
            txs[FormSeatBikeP_TX0] = ToolUI.MakeTextBox(new Size(205, 1), new Point(71, 7), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 31, 151, 119), 18f, 2, true, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0);

            txs[FormSeatBikeP_TX1] = ToolUI.MakeTextBox(new Size(152, 1), new Point(116, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 號碼
            txs[FormSeatBikeP_TX2] = ToolUI.MakeTextBox(new Size(106, 1), new Point(116, 137), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, FormSeatBikeP_TX0, 5, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 公有
            txs[FormSeatBikeP_TX4] = ToolUI.MakeTextBox(new Size(106, 1), new Point(116, 186), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 207, 220, 227), 14f, 1, true, false, FormSeatBikeP_TX0, 5, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 開始 停止

            txs[FormSeatBikeP_TX5] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX1, FormSeatBikeP_TX0); //租約期限

            // TX6 and TX7 are the two year-month fields that CheckSave tests with SqlFunc.IsRocYM.
            // They start hidden but are still saved as q[6] and q[7].
            txs[FormSeatBikeP_TX6] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 137), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, 9, FormSeatBikeP_TX2, FormSeatBikeP_TX0);
            txs[FormSeatBikeP_TX7] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 186), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, 9, 3, FormSeatBikeP_TX0);
            // TX8 sits at the same point as the hidden TX6. It holds the signed fee adjustment,
            // and NumMinusKeyPress limits what can be typed into it.
            txs[FormSeatBikeP_TX8] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 137), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX4, FormSeatBikeP_TX0);

            txs[FormSeatBikeP_TX9] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 88), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 幣別

            txs[FormSeatBikeP_TX10] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 137), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 加/減費用
            // Output only: handlers overwrite it with taxNoPlus plus TX8, or with an error text
            // when that sum is negative.
            txs[FormSeatBikeP_TX11] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 186), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 租金
            txs[FormSeatBikeP_TX12] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 235), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14f, 1, true, false, FormSeatBikeP_TX0, 8, FormSeatBikeP_TX0, FormSeatBikeP_TX0); // 押金

            // TX13 to TX18 form a two-row grid that is filled from dats[11] to dats[16] and saved
            // as q[10] to q[15].
            txs[FormSeatBikeP_TX13] = ToolUI.MakeTextBox(new Size(152, 1), new Point(36, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX5, FormSeatBikeP_TX0);
            txs[FormSeatBikeP_TX14] = ToolUI.MakeTextBox(new Size(152, 1), new Point(195, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX6, FormSeatBikeP_TX0);
            txs[FormSeatBikeP_TX15] = ToolUI.MakeTextBox(new Size(152, 1), new Point(354, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX7, FormSeatBikeP_TX0);

            txs[FormSeatBikeP_TX16] = ToolUI.MakeTextBox(new Size(152, 1), new Point(36, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX8, FormSeatBikeP_TX0);
            txs[FormSeatBikeP_TX17] = ToolUI.MakeTextBox(new Size(152, 1), new Point(195, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX9, FormSeatBikeP_TX0);
            txs[FormSeatBikeP_TX18] = ToolUI.MakeTextBox(new Size(152, 1), new Point(354, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, FormSeatBikeP_TX10, FormSeatBikeP_TX10, FormSeatBikeP_TX0);

            // The 266 by 91 box is filled from dats[17] and saved as q[9].
            txs[FormSeatBikeP_TX19] = ToolUI.MakeTextBox(new Size(266, 91), new Point(521, 313), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, FormSeatBikeP_TX0, 500, FormSeatBikeP_TX0, FormSeatBikeP_TX0);

            // TX4, TX6 and TX7 are created and added to the form but start hidden.
            txs[FormSeatBikeP_TX4].Visible = false; // 開始 停止
            txs[FormSeatBikeP_TX6].Visible = false;
            txs[FormSeatBikeP_TX7].Visible = false;

            // Pressing Enter in these boxes moves focus to the next control through
            // FormSeatBikeP_EnterKeyDown.
            txs[FormSeatBikeP_TX5].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX6].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX7].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX13].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX14].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX15].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX16].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);
            txs[FormSeatBikeP_TX17].KeyDown += new KeyEventHandler(FormSeatBikeP_EnterKeyDown);


            Controls.Add(txs[FormSeatBikeP_TX0]);
            Controls.Add(txs[FormSeatBikeP_TX1]);
            Controls.Add(txs[FormSeatBikeP_TX2]);
            Controls.Add(txs[FormSeatBikeP_TX4]);
            Controls.Add(txs[FormSeatBikeP_TX5]);
            Controls.Add(txs[FormSeatBikeP_TX6]);
            Controls.Add(txs[FormSeatBikeP_TX7]);
            Controls.Add(txs[FormSeatBikeP_TX8]);
            Controls.Add(txs[FormSeatBikeP_TX9]);
            Controls.Add(txs[FormSeatBikeP_TX10]);
            Controls.Add(txs[FormSeatBikeP_TX11]);
            Controls.Add(txs[FormSeatBikeP_TX12]);
            Controls.Add(txs[FormSeatBikeP_TX13]);
            Controls.Add(txs[FormSeatBikeP_TX14]);
            Controls.Add(txs[FormSeatBikeP_TX15]);
            Controls.Add(txs[FormSeatBikeP_TX16]);
            Controls.Add(txs[FormSeatBikeP_TX17]);
            Controls.Add(txs[FormSeatBikeP_TX18]);
            Controls.Add(txs[FormSeatBikeP_TX19]);

            txs[FormSeatBikeP_TX8].KeyPress += new KeyPressEventHandler(NumMinusKeyPress);
            txs[FormSeatBikeP_TX13].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            txs[FormSeatBikeP_TX14].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            txs[FormSeatBikeP_TX15].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            txs[FormSeatBikeP_TX16].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            txs[FormSeatBikeP_TX17].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            txs[FormSeatBikeP_TX18].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyEngNumKeyPress);
            // The year-month boxes accept only digits, '.', '/' and backspace.
            txs[FormSeatBikeP_TX6].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyYearMKeyPress);
            txs[FormSeatBikeP_TX7].KeyPress += new KeyPressEventHandler(FormSeatBikeP_OnlyYearMKeyPress);

            // Letters typed into the number, household and grid boxes are stored in upper case.
            txs[FormSeatBikeP_TX1].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX5].CharacterCasing = CharacterCasing.Upper;

            txs[FormSeatBikeP_TX13].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX14].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX15].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX16].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX17].CharacterCasing = CharacterCasing.Upper;
            txs[FormSeatBikeP_TX18].CharacterCasing = CharacterCasing.Upper;

            // These TextChanged handlers also fire on programmatic Text assignments, including
            // those in ShowWindow and ShowAdd.
            txs[FormSeatBikeP_TX8].TextChanged += FormSeatBikePTagPlus_TextChanged;
            txs[FormSeatBikeP_TX1].TextChanged += FormSeatBikeP_TextChanged;

            // Both panels start off-screen; BnAcc moves them in, and BnAcc2 moves them out again
            // after a choice.
            panel1.Location = new Point(10000, 0);
            panel3.Location = new Point(10000, 0);

            // KeyPreview lets Form_KeyDown see Up, Down and F2 even while a text box has focus.
            KeyPreview = true;
            this.KeyDown += Form_KeyDown;
        }

        /// <summary>
        /// Up jumps to the seat that GlobalState.bikeUps maps snoIdx to, and Down does the reverse
        /// lookup, taking the first key whose value is snoIdx. For example, with bikeUps {5: 7}, Up
        /// on spot 5 shows spot 7 and Down on spot 7 shows spot 5.
        /// </summary>
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                if (GlobalState.bikeUps.ContainsKey(snoIdx))
                {
                    GlobalState.ShowSeat(GlobalState.bikeUps[snoIdx]);
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (GlobalState.bikeUps.ContainsValue(snoIdx))
                {
                    int seq = -1;
                    foreach (var m in GlobalState.bikeUps)
                    {
                        if (m.Value == snoIdx)
                        {
                            seq = m.Key;
                            break;
                        }
                    }
                    // A key below zero is not shown.
                    if (seq >= 0)
                        GlobalState.ShowSeat(seq);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                // SaveData returns 1 only after CheckSave passes and the store call succeeds; only
                // then does the toast appear.
                int ret = SaveData();
                if (ret > 0)
                    ToastForm.ShowToast("存檔完成‧");
            }
        }

        /// <summary>
        /// Runs on every change to TX8. With taxNoPlus 300 and TX8 "-50" the fee shows 250, while
        /// "-400" gives -100 and shows the error text instead.
        /// </summary>
        private void FormSeatBikePTagPlus_TextChanged(object sender, EventArgs e)
        {
            double tmp = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatBikeP_TX8].Text);
            if (tmp < 0)
            {
                txs[FormSeatBikeP_TX11].Text = "設定錯誤";
            }
            else
            {
                txs[FormSeatBikeP_TX11].Text = tmp.ToString();
            }
        }

        /// <summary>
        /// Mirrors the spot number into the TX0 header on every change.
        /// </summary>
        private void FormSeatBikeP_TextChanged(object sender, EventArgs e)
        {
            txs[FormSeatBikeP_TX0].Text = txs[FormSeatBikeP_TX1].Text;
        }

        /// <summary>
        /// Reloads taxNoPlus for the current optP1 with the second key fixed at 4, the same value
        /// SaveData writes into q[3], then redisplays the adjusted fee.
        /// </summary>
        private void SeatFeeAcc()
        {
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(optP1, 4));

            double tmp = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatBikeP_TX8].Text);
            if (tmp < 0)
            {
                txs[FormSeatBikeP_TX11].Text = "設定錯誤";
            }
            else
            {
                txs[FormSeatBikeP_TX11].Text = tmp.ToString();
            }
        }

        // ==============================================================
        public void CloseAll()
        {
            // Hides the window by moving it off-screen; the form stays created and shown.
            Location = new Point(10000, 0);
        }

        /// <summary>
        /// Loads an existing spot, reading dats by index: 0 spot id, 1 and 2 fee lookup keys, 3
        /// number, 4 household id, 5 and 6 the TX9 and TX10 texts, 7 a time converted to
        /// year-month, 11 to 16 the grid, 17 TX19, 18 fee adjustment. optP1 is reset to 1 and optP3
        /// to 0 whatever dats holds.
        /// </summary>
        public void ShowWindow(string[] dats)
        {
            // The save-and-next button is hidden while editing; ShowAdd shows it again.
            bns[5].Visible = false;

            snoIdx = Convert.ToInt32(dats[0]);
            int idx = Convert.ToInt32(dats[0]);
            txs[FormSeatBikeP_TX0].Text = dats[3];
            txs[FormSeatBikeP_TX1].Text = dats[3];
            txs[FormSeatBikeP_TX2].Text = "公有車位";
            optP1 = 1;
            optP3 = 0;
            txs[FormSeatBikeP_TX4].Text = "開始使用";
            // The empty case is tested first because Convert.ToInt32 throws on an empty string.
            // Empty and negative values both mean no household.
            if (dats[4] == "")
            {
                txs[FormSeatBikeP_TX5].Text = "";
                hhnIdx = -1;
            }
            else if (Convert.ToInt32(dats[4]) < 0)
            {
                txs[FormSeatBikeP_TX5].Text = "";
                hhnIdx = -1;
            }
            else
            {
                txs[FormSeatBikeP_TX5].Text = SqliteFunc.GetHouseTagFormID(Convert.ToInt32(dats[4]));
                hhnIdx = Convert.ToInt32(dats[4]);
            }
            txs[FormSeatBikeP_TX19].Text = dats[17];

            // Setting TX8 fires FormSeatBikePTagPlus_TextChanged with the previous taxNoPlus. TX11
            // is computed again below once the new taxNoPlus is loaded.
            txs[FormSeatBikeP_TX8].Text = dats[18]; // 加減
            txs[FormSeatBikeP_TX9].Text = dats[5]; // 幣別
            txs[FormSeatBikeP_TX10].Text = dats[6]; // 加減原因

            // Here the fee keys come from dats[1] and dats[2], not from optP1 and the fixed 4 that
            // SeatFeeAcc uses.
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(Convert.ToInt32(dats[1]), Convert.ToInt32(dats[2]))); // 租金

            double tmp = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatBikeP_TX8].Text);
            if (tmp < 0)
            {
                txs[FormSeatBikeP_TX11].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[FormSeatBikeP_TX11].Text = tmp.ToString();
            }
            txs[FormSeatBikeP_TX12].Text = SqlFunc.TimeToRocYM(dats[7]); // 押金
            // The FormSeatBikeP_TX constants serve here as raw dats indices, 11 through 15.
            txs[FormSeatBikeP_TX13].Text = dats[FormSeatBikeP_TX11];
            txs[FormSeatBikeP_TX14].Text = dats[FormSeatBikeP_TX12];
            txs[FormSeatBikeP_TX15].Text = dats[FormSeatBikeP_TX13];
            txs[FormSeatBikeP_TX16].Text = dats[14];
            txs[FormSeatBikeP_TX17].Text = dats[FormSeatBikeP_TX15];
            txs[FormSeatBikeP_TX18].Text = dats[16];
            // The button that opens panel1 is hidden for existing spots; ShowAdd shows it again.
            bns[1].Visible = false;

            // ShowWindow and ShowAdd both place the form at (479, 300), which undoes the
            // off-screen position used for hiding.
            Location = new Point(479, 300);
            Show();
            this.BringToFront();
        }

        /// <summary>
        /// Resets every field for a new spot and sets snoIdx to -1, so SaveData sends -1 as q[0].
        /// </summary>
        public void ShowAdd()
        {
            bns[5].Visible = true;

            snoIdx = -1;

            txs[FormSeatBikeP_TX0].Text = "";
            txs[FormSeatBikeP_TX1].Text = "";
            txs[FormSeatBikeP_TX2].Text = "公有車位";
            optP1 = 1;
            optP2 = 4;
            optP3 = 0;
            txs[FormSeatBikeP_TX4].Text = "開始使用";
            txs[FormSeatBikeP_TX5].Text = "";
            hhnIdx = -1;
            txs[FormSeatBikeP_TX6].Text = "";
            txs[FormSeatBikeP_TX7].Text = "";

            txs[FormSeatBikeP_TX8].Text = "";
            txs[FormSeatBikeP_TX9].Text = "";
            txs[FormSeatBikeP_TX10].Text = "";

            // This direct lookup checks its own int result for a negative value. SeatFeeAcc then
            // loads taxNoPlus and overwrites TX11 with the adjusted sum.
            int tmp = FeeBox.GetCfgSeatFee(optP1, optP2);
            if (tmp < 0)
            {
                txs[FormSeatBikeP_TX11].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[FormSeatBikeP_TX11].Text = tmp.ToString();
            }
            txs[FormSeatBikeP_TX12].Text = SqlFunc.GetRocYM(-1);
            txs[FormSeatBikeP_TX13].Text = "";
            txs[FormSeatBikeP_TX14].Text = "";
            txs[FormSeatBikeP_TX15].Text = "";
            txs[FormSeatBikeP_TX16].Text = "";
            txs[FormSeatBikeP_TX17].Text = "";
            txs[FormSeatBikeP_TX18].Text = "";
            txs[FormSeatBikeP_TX19].Text = "";
            SeatFeeAcc();
            bns[1].Visible = true;

            Location = new Point(479, 300);
            Show();
            this.BringToFront();
        }

        // ==============================================================
        private void BnAcc(string t, string arp)
        {
            // Dispatches on the id string that was registered with SetEvent.
            switch (Convert.ToInt32(t))
            {
                case FormSeatBikeP_BN0:
                    Location = new Point(10000, 0); // 關閉
                    break;
                case FormSeatBikeP_BN1:
                    panel1.Location = new Point(226, 95);
                    break;
                case FormSeatBikeP_BN3:
                    panel3.Location = new Point(226, 196);
                    break;
                // Save and close: the window hides only if SaveData returned 1, so a failed check
                // leaves the entries in place.
                case FormSeatBikeP_BN4:
                    int retD = SaveData();
                    if (retD > 0)
                        Location = new Point(10000, 0);
                    break;
                // Save and next: after a successful save, ShowAdd clears the form for another new
                // spot.
                case FormSeatBikeP_BN5:
                    int retF = SaveData();
                    if (retF > 0)
                    {
                        ShowAdd();
                    }
                    break;
                case FormSeatBikeP_BN6:
                    // Opens the payment list for snoIdx, which is -1 while the spot is unsaved.
                    FormPayList.ShowSeat("機車位繳費記錄", snoIdx);
                    break;
                case FormSeatBikeP_BN7:
                    // txs[5] is the household tag field (FormSeatBikeP_TX5). A negative id from the
                    // lookup means the tag is unknown.
                    int hhnid = SqliteFunc.GetHouseIDFormTag(txs[5].Text);
                    if (hhnid < 0)
                    {
                        string msg = "查無此戶號!! [ " + txs[5].Text + " ]";
                        FormAlert.Show(msg, true);
                    }
                    else
                    {
                        FormHouseAdd.ShowWindow(hhnid);
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Allows digits, '-', '.' and backspace ((char)8); any other character is swallowed by
        /// setting Handled.
        /// </summary>
        private void NumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == (char)8) || (e.KeyChar == '-')) || (e.KeyChar == ('.')))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows digits, '.' and backspace only.
        /// </summary>
        private void FormSeatBikeP_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == (char)8)) || (e.KeyChar == ('.')))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Allows ASCII letters, digits, '-', '.', '/' and backspace; CharacterCasing.Upper on
        /// these boxes then turns letters into upper case.
        /// </summary>
        private void FormSeatBikeP_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')) || ((e.KeyChar >= '0') && (e.KeyChar <= '9')) ||
                  ((e.KeyChar == '-') || (e.KeyChar == (char)8))) || (e.KeyChar == ('.')) || (e.KeyChar == '/'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void FormSeatBikeP_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= '0') && (e.KeyChar <= '9')) || (e.KeyChar == (char)8)) || (e.KeyChar == ('.'))
                || (e.KeyChar == ('/')))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts the same characters as FormSeatBikeP_OnlyEngNumKeyPress.
        /// </summary>
        private void FormSeatBikeP_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')) || ((e.KeyChar >= '0') && (e.KeyChar <= '9')) ||
                ((e.KeyChar == '-') || (e.KeyChar == (char)8))) || (e.KeyChar == ('.')) || (e.KeyChar == '/'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Return moves focus forward in tab order, including nested controls, and wraps past the
        /// last control.
        /// </summary>
        private void FormSeatBikeP_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Handles the panel choices. flag records whether the choice actually changed optP1, and
        /// the reminder alert appears only then. BN0 also hides this form and hands the spot to
        /// GlobalState.formSeatBike, creating it on first use; that form is given
        /// SqliteFunc.GetSeatOneInfo data for a saved spot, or opened empty for a new one.
        /// </summary>
        private void BnAcc2(string t, string arp)
        {
            bool flag = false;
            switch (Convert.ToInt32(t))
            {
                case FormSeatBikeP_BN0:
                    if (optP1 != 0)
                        flag = true;
                    panel1.Location = new Point(10000, 0);
                    optP1 = 0;
                    txs[FormSeatBikeP_TX2].Text = "自有車位";
                    SeatFeeAcc();

                    Location = new Point(10000, 0);
                    if (GlobalState.formSeatBike == null)
                        GlobalState.formSeatBike = new FormSeatBike();
                    if (snoIdx < 0)
                    {
                        GlobalState.formSeatBike.ShowAdd();
                    }
                    else
                    {
                        string[] dat = SqliteFunc.GetSeatOneInfo(snoIdx);
                        GlobalState.formSeatBike.ShowWindow(dat);
                    }
                    if (flag)
                        FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatBikeP_BN1:
                    if (!(optP1 == 1))
                        flag = true;
                    panel1.Location = new Point(10000, 0);
                    optP1 = 1;
                    txs[FormSeatBikeP_TX2].Text = "公有車位";
                    SeatFeeAcc();
                    if (flag)
                        FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
                // BN6 and BN7 set optP3 and the TX4 label without showing any alert.
                case FormSeatBikeP_BN6:
                    panel3.Location = new Point(10000, 0);
                    optP3 = 0;
                    txs[FormSeatBikeP_TX4].Text = "開始使用";
                    break;
                case FormSeatBikeP_BN7:
                    panel3.Location = new Point(10000, 0);
                    optP3 = 1;
                    txs[FormSeatBikeP_TX4].Text = "停止使用";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns -1 to block the save for an empty number, a negative adjusted fee, or a No
        /// answer to the household prompt that appears when SqliteFunc.CheckHhn rejects TX5.
        /// Otherwise it returns 1.
        /// </summary>
        private int CheckSave()
        {
            if (txs[FormSeatBikeP_TX1].Text.Length <= 0)
            {
                FormAlert.Show("車位號碼不可空白!!", true);
                return -1;
            }

            // Uses the same sum as the display: taxNoPlus 200 with TX8 "-250" gives -50 and stops
            // the save.
            double tmp = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatBikeP_TX8].Text);
            if (tmp < 0)
            {
                FormAlert.Show("租金不可小於零!!", true);
                return -1;
            }

            if (!SqliteFunc.CheckHhn(txs[FormSeatBikeP_TX5].Text))
            {
                if (FormAlert.Show("無戶號 或 此戶號不存在!! 確定不設定戶號嗎?", false) == DialogResult.No)
                    return -1;
            }

            // The year-month checks run only when either date field has text.
            if ((txs[FormSeatBikeP_TX6].Text.Length > 0) || (txs[FormSeatBikeP_TX7].Text.Length > 0))
            {
                if (!SqlFunc.IsRocYM(txs[FormSeatBikeP_TX6].Text))
                    FormAlert.Show("租約開始格式錯誤!!", true);

                if (!SqlFunc.IsRocYM(txs[FormSeatBikeP_TX7].Text))
                {
                    FormAlert.Show("租約到期格式錯誤!!", true);
                }
            }
            return 1;
        }

        /// <summary>
        /// Packs the fields into q by position: 0 spot id, 2 optP1, 3 the fixed 4, 4 optP3, 5
        /// household tag, 6 and 7 the year-month fields, 9 TX19, 10 to 15 the grid. SaveSeatCarP
        /// returns -1 for a duplicate number, another negative value for other failures, or the
        /// stored id.
        /// </summary>
        private int SaveData()
        {
            if (CheckSave() < 0)
                return -1;
            string[] q = new string[16];
            q[0] = snoIdx.ToString();
            q[1] = txs[FormSeatBikeP_TX1].Text; // 車位
            q[2] = optP1.ToString();
            q[3] = "4"; // 自行車
            q[4] = optP3.ToString();
            q[5] = txs[FormSeatBikeP_TX5].Text;
            q[6] = txs[FormSeatBikeP_TX6].Text;
            q[7] = txs[FormSeatBikeP_TX7].Text;
            q[8] = txs[FormSeatBikeP_TX8].Text; // 加減
            q[9] = txs[FormSeatBikeP_TX19].Text;
            q[10] = txs[FormSeatBikeP_TX13].Text;
            q[11] = txs[FormSeatBikeP_TX14].Text;
            q[12] = txs[FormSeatBikeP_TX15].Text;
            q[13] = txs[FormSeatBikeP_TX16].Text;
            q[14] = txs[FormSeatBikeP_TX17].Text;
            q[15] = txs[FormSeatBikeP_TX18].Text;
            int ret = SqliteFunc.SaveSeatCarP(q);
            if (ret < 0)
            {
                if (ret == -1)
                {
                    FormAlert.Show("車位號重覆!!", true);
                    return -1;
                }
                FormAlert.Show("存檔失敗!!", true);
                return -1;
            }
            // A new spot keeps the id it was stored under, so a later save (F2) updates it.
            snoIdx = ret;

            // These refresh calls run only after a successful store.
            FormHouseAdd.ForceRefreshNext(); // 通知下一次 HouseAdd 重新整理
            FormBike.UpdateWeb();
            PanelRight.UpdateInfo(-1);
            return 1;
        }

        /// <summary>
        /// Calls SeatSignDown with false. The form hides only on a positive result, while the
        /// returned message and the FormBike refresh happen either way.
        /// </summary>
        private void SeatDownNow()
        {
            string rd;
            int ret = SqliteFunc.SeatSignDown(snoIdx, false, out rd);
            if (ret > 0)
                Location = new Point(10000, 0);
            FormAlert.Show(rd, true);
            FormBike.SUpdateHtml();
        }

        /// <summary>
        /// Works like SeatDownNow but passes true to SeatSignDown.
        /// </summary>
        private void SeatDownLast()
        {
            string rd;
            int ret = SqliteFunc.SeatSignDown(snoIdx, true, out rd);
            if (ret > 0)
                Location = new Point(10000, 0);
            FormAlert.Show(rd, true);
            FormBike.SUpdateHtml();
        }

        /// <summary>
        /// Requires a household tag in TX5 before calling SeatSignUp. On a negative result the
        /// message is shown and the form stays; otherwise the form hides, shows the message through
        /// ShowMsg and refreshes FormBike.
        /// </summary>
        private void SeatUp()
        {
            string rd;
            string hhn = txs[FormSeatBikeP_TX5].Text;
            if (hhn.Length == 0)
            {
                FormAlert.Show("請先輸入戶號!!", true);
            }
            else
            {
                int ret = SqliteFunc.SeatSignUp(snoIdx, hhn, out rd);
                if (ret < 0)
                {
                    FormAlert.Show(rd, true);
                }
                else
                {
                    Location = new Point(10000, 0);
                    FormAlert.ShowMsg(rd, true);
                    FormBike.SUpdateHtml();
                }
            }

        }

    }
}
