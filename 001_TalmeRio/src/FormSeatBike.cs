/*
 * Edits one parking-space record. Its fields arrive as a string array and leave as another string
 * array for SqliteFunc.SaveSeatCar. The constructor registers the image buttons with ResBox and
 * builds the text boxes. ShowWindow fills them for an existing row, and ShowAdd clears them for a
 * new one with snoIdx at -1. The fee in txs[7] is taxNoPlus, a configured base fee, plus the
 * adjustment typed into txs[16], and it is recomputed when either changes. SaveData runs CheckSave
 * first, then stores the row, keeps the returned id and refreshes other views. The form is hidden
 * by moving it to x = 10000.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// The form is kept and reused. Each close path here moves it to x = 10000 instead of hiding or
    /// disposing it, and ShowWindow or ShowAdd moves it back to (479, 300).
    /// </summary>
    public class FormSeatBike : Form
    {
        /// <summary>
        /// Tags for the bns buttons. They are passed as strings through SetEvent and parsed back in
        /// BnAcc. BN0 and BN1 also tag the two bns2 buttons, which BnAcc2 handles. There is no BN2,
        /// so slot 2 of bns stays null.
        /// </summary>
        private const int FormSeatBike_BN0 = 0;
        private const int FormSeatBike_BN1 = 1;
        private const int FormSeatBike_BN3 = 3;
        private const int FormSeatBike_BN4 = 4;
        private const int FormSeatBike_BN5 = 5;
        private const int FormSeatBike_BN6 = 6;

        /// <summary>
        /// Text box index names. TX13 also gives the 13 slots of the array SaveData hands to
        /// SqliteFunc.SaveSeatCar.
        /// </summary>
        private const int FormSeatBike_TX0 = 0;
        private const int FormSeatBike_TX1 = 1;
        private const int FormSeatBike_TX3 = 3;
        private const int FormSeatBike_TX4 = 4;
        private const int FormSeatBike_TX5 = 5;
        private const int FormSeatBike_TX6 = 6;
        private const int FormSeatBike_TX7 = 7;
        private const int FormSeatBike_TX8 = 8;
        private const int FormSeatBike_TX9 = 9;
        private const int FormSeatBike_TX10 = 10;
        private const int FormSeatBike_TX11 = 11;
        private const int FormSeatBike_TX12 = 12;
        private const int FormSeatBike_TX13 = 13;
        private const int FormSeatBike_TX14 = 14;
        private const int FormSeatBike_TX15 = 15;
        private const int FormSeatBike_TX16 = 16;

        private const int FormSeatCarPOpt_BN0 = 0;
        private const int FormSeatCarPOpt_BN1 = 1;
        private const int FormSeatCarPOpt_BN2 = 2;
        private const int FormSeatCarPOpt_BN3 = 3;
        private const int FormSeatCarPOpt_BN4 = 4;
        private const int FormSeatCarPOpt_BN5 = 5;

        /// <summary>
        /// Buttons placed on the form itself, indexed by their BN tag. Index 2 is left null.
        /// </summary>
        private ImgBn[] bns;
        /// <summary>
        /// The own/public choice buttons. They are hosted on panel1 rather than on the form, and
        /// only slots 0 and 1 are filled.
        /// </summary>
        private ImgBn[] bns2;
        /// <summary>
        /// Text boxes indexed as in ShowWindow and SaveData. Slot 2 and slots 17 to 31 stay null.
        /// </summary>
        private TextBox[] txs;

        /// <summary>
        /// Ownership option: 0 for an own space ("自有車位"), 1 for a public one ("公有車位"). It is passed
        /// as the first key to FeeBox.GetCfgSeatFee.
        /// </summary>
        int optP1 = 0;
        /// <summary>
        /// Second fee key. ShowWindow and ShowAdd both set it to 4.
        /// </summary>
        int optP2 = 0;
        /// <summary>
        /// House id of the loaded row, or -1 when the row has none.
        /// </summary>
        int hhnIdx;
        /// <summary>
        /// Id of the shown record, or -1 while a new one is being added. It keys the Up/Down
        /// navigation and the payment list, and it is the id SaveData sends.
        /// </summary>
        int snoIdx;
        /// <summary>
        /// Configured fee before the txs[16] adjustment. Every fee display adds the adjustment to
        /// this value.
        /// </summary>
        double taxNoPlus;
        private Panel panel1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Every button goes through ResBox.ImgBnAdd after ResBox.Clear and before ResBox.ImgBnRun
        /// and ImgBnInit. Both button arrays follow that same order.
        /// </summary>
        public FormSeatBike()
        {
            InitializeComponent();

            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            ResBox.Clear();

            bns2 = new ImgBn[8];
            bns2[0] = new ImgBn("car_a1", new Size(158, 38), new Point(19, 11));
            bns2[1] = new ImgBn("car_a2", new Size(158, 38), new Point(19, 53));

            // Both choice buttons route to BnAcc2, with tags 0 and 1 read there as own and public.
            bns2[0].SetEvent(new TwoStringDelegate(BnAcc2), FormSeatBike_BN0.ToString());
            ResBox.ImgBnAdd(ref bns2[0]);
            bns2[1].SetEvent(new TwoStringDelegate(BnAcc2), FormSeatBike_BN1.ToString());
            ResBox.ImgBnAdd(ref bns2[1]);

            // These buttons sit inside panel1, so they are reachable only while the BN1 button has
            // moved the panel on screen.
            panel1.Controls.Add(bns2[0]);
            panel1.Controls.Add(bns2[1]);

            bns = new ImgBn[7];
            bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(911, 1));
            bns[1] = new ImgBn("public_a6", new Size(40, 40), new Point(226, 127));
            bns[3] = new ImgBn("public_b7", new Size(130, 74), new Point(811, 39));
            bns[4] = new ImgBn("public_b2", new Size(130, 74), new Point(811, 123));
            bns[5] = new ImgBn("public_b8", new Size(130, 50), new Point(811, 297));
            bns[6] = new ImgBn("public_a2", new Size(130, 50), new Point(811, 357));

            // Each button's tag string is its BN constant, which BnAcc converts back with
            // Convert.ToInt32.
            bns[0].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN0.ToString());
            ResBox.ImgBnAdd(ref bns[0]);
            bns[1].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN1.ToString());
            ResBox.ImgBnAdd(ref bns[1]);

            bns[3].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN3.ToString());
            ResBox.ImgBnAdd(ref bns[3]);
            bns[4].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN4.ToString());
            ResBox.ImgBnAdd(ref bns[4]);
            bns[5].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN5.ToString());
            ResBox.ImgBnAdd(ref bns[5]);
            bns[6].SetEvent(new TwoStringDelegate(BnAcc), FormSeatBike_BN6.ToString());
            ResBox.ImgBnAdd(ref bns[6]);
            ResBox.ImgBnRun("3cb.zip");

            ResBox.ImgBnInit();

            Controls.Add(bns[0]);
            Controls.Add(bns[1]);
            Controls.Add(bns[3]);
            Controls.Add(bns[4]);
            Controls.Add(bns[5]);
            Controls.Add(bns[6]);

            txs = new TextBox[32];
            txs[0] = ToolUI.MakeTextBox(new Size(205, 1), new Point(71, 7),
              Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 31, 151, 119),
              18, 2, true, false, 0, 8);
            txs[1] = ToolUI.MakeTextBox(new Size(106, 1), new Point(116, 137),
              Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218),
              14, 1, true, false, 0, 5);
            txs[3] = ToolUI.MakeTextBox(new Size(152, 1), new Point(116, 88),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 8);
            txs[4] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 88),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 8, 1);
            txs[5] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 88),
              Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218),
              14, 1, true, false, 0, 8);
            txs[6] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 137),
              Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218),
              14, 1, true, false, 0, 8);
            txs[7] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 186),
              Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218),
              14, 1, true, false, 0, 8);
            txs[8] = ToolUI.MakeTextBox(new Size(152, 1), new Point(636, 235),
              Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218),
              14, 1, true, false, 0, 8);
            txs[9] = ToolUI.MakeTextBox(new Size(152, 1), new Point(36, 324),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 3);
            txs[10] = ToolUI.MakeTextBox(new Size(152, 1), new Point(195, 324),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 4);
            txs[11] = ToolUI.MakeTextBox(new Size(152, 1), new Point(354, 324),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 5);
            txs[12] = ToolUI.MakeTextBox(new Size(152, 1), new Point(36, 373),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 6);
            txs[13] = ToolUI.MakeTextBox(new Size(152, 1), new Point(195, 373),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 7);
            txs[14] = ToolUI.MakeTextBox(new Size(152, 1), new Point(354, 373),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 8);
            // txs[15] is the one tall box, 266 by 91. It passes 500 where the other boxes pass 5,
            // 8 or 10.
            txs[15] = ToolUI.MakeTextBox(new Size(266, 91), new Point(521, 313),
              Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 500);
            // txs[16] holds the signed adjustment that is added to the base fee.
            txs[16] = ToolUI.MakeTextBox(new Size(152, 1), new Point(376, 137),
              Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226),
              14, 1, false, false, 0, 10, 2);

            // Pressing Enter in these boxes moves focus on through FormSeatBike_EnterKeyDown.
            txs[4].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[9].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[10].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[11].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[12].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[13].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);
            txs[14].KeyDown += new KeyEventHandler(FormSeatBike_EnterKeyDown);

            Controls.Add(txs[0]);
            Controls.Add(txs[1]);
            Controls.Add(txs[3]);
            Controls.Add(txs[4]);
            Controls.Add(txs[5]);
            Controls.Add(txs[6]);
            Controls.Add(txs[7]);
            Controls.Add(txs[8]);
            Controls.Add(txs[9]);
            Controls.Add(txs[10]);
            Controls.Add(txs[11]);
            Controls.Add(txs[12]);
            Controls.Add(txs[13]);
            Controls.Add(txs[14]);
            Controls.Add(txs[15]);
            Controls.Add(txs[16]);

            // Only the adjustment box accepts a minus sign, so a negative adjustment can lower the
            // fee.
            txs[16].KeyPress += new KeyPressEventHandler(NumMinusKeyPress);

            // These boxes accept only ASCII letters, digits, '-', '.', '/' and backspace.
            txs[9].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[10].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[11].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[12].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[13].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[14].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);
            txs[15].KeyPress += new KeyPressEventHandler(FormSeatBike_OnlyEngNumKeyPress);

            // CharacterCasing converts whatever enters the box, so pasted text is upper-cased as
            // well as typed text.
            txs[0].CharacterCasing = CharacterCasing.Upper;
            txs[3].CharacterCasing = CharacterCasing.Upper;
            txs[4].CharacterCasing = CharacterCasing.Upper;
            txs[9].CharacterCasing = CharacterCasing.Upper;
            txs[10].CharacterCasing = CharacterCasing.Upper;
            txs[11].CharacterCasing = CharacterCasing.Upper;
            txs[12].CharacterCasing = CharacterCasing.Upper;
            txs[13].CharacterCasing = CharacterCasing.Upper;
            txs[14].CharacterCasing = CharacterCasing.Upper;

            // Editing the adjustment recomputes txs[7]. Editing the seat number copies it into
            // txs[0], the heading box at the top.
            txs[16].TextChanged += new EventHandler(FormSeatBikeTagChange_TextChanged);
            txs[3].TextChanged += new EventHandler(FormSeatBike_TextChanged);

            // The choice panel starts off screen. BN1 moves it in, and either choice moves it out
            // again.
            panel1.Location = new Point(10000, 0);

            // KeyPreview lets Form_KeyDown see Up, Down and F2 even while a text box has focus.
            KeyPreview = true;
            KeyDown += new KeyEventHandler(this.Form_KeyDown);
        }

        /// <summary>
        /// Up shows the record that GlobalState.bikeUps maps snoIdx to. Down does the reverse
        /// lookup and shows the first key whose value is snoIdx. With bikeUps holding 5 to 7, Up on
        /// record 5 shows 7 and Down on record 7 shows 5. F2 saves, and shows a toast only when
        /// SaveData returns a positive result.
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
                // ContainsValue is checked first, so the scan below runs only when a match exists.
                // The key >= 0 guard still skips a match whose key is negative.
                if (GlobalState.bikeUps.ContainsValue(snoIdx))
                {
                    int key = -1;
                    foreach (var x in GlobalState.bikeUps)
                    {
                        if (x.Value == snoIdx)
                        {
                            key = x.Key;
                            break;
                        }
                    }
                    if (key >= 0)
                        GlobalState.ShowSeat(key);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                int ret = SaveData();
                if (ret > 0)
                    ToastForm.ShowToast("存檔完成‧");
            }
        }

        /// <summary>
        /// Uses the same formula as SeatFeeAcc but keeps the current taxNoPlus. With a base of 300,
        /// typing -50 shows 250. Typing -400 gives a negative sum, so the error text appears
        /// instead of a number.
        /// </summary>
        private void FormSeatBikeTagChange_TextChanged(Object sender, EventArgs e)
        {
            double taxPlus = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (taxPlus < 0)
            {
                txs[7].Text = "設定錯誤";
            }
            else
            {
                txs[7].Text = taxPlus.ToString();
            }
        }

        /// <summary>
        /// Keeps the heading box in step with the seat number, whether it is typed or loaded.
        /// </summary>
        private void FormSeatBike_TextChanged(Object sender, EventArgs e)
        {
            txs[0].Text = txs[3].Text;
        }

        /// <summary>
        /// Dispatches the form buttons by tag. BN3 and BN4 both save first and act only on a
        /// positive result, so a failed check or store keeps the form open with its input. After
        /// that, BN4 starts a fresh blank entry through ShowAdd.
        /// </summary>
        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormSeatBike_BN0:
                    this.Location = new System.Drawing.Point(10000, 0);
                    break;
                // Brings the own/public choice panel on screen beside the button.
                case FormSeatBike_BN1:
                    panel1.Location = new System.Drawing.Point(226, 95);
                    break;
                case FormSeatBike_BN3:
                    int ret = SaveData();
                    if (ret > 0)
                        this.Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormSeatBike_BN4:
                    int ret4 = SaveData();
                    if (ret4 > 0)
                    {
                        this.ShowAdd();
                    }
                    break;
                case FormSeatBike_BN5:
                    // Opens the payment records for the current snoIdx, which is -1 for an entry
                    // that has not been saved yet.
                    FormPayList.ShowSeat("機車位繳費記錄", snoIdx);
                    break;
                case FormSeatBike_BN6:
                    // The house is looked up by the tag typed into txs[4]. A negative id means no
                    // match and raises an alert that names the tag.
                    int tag = SqliteFunc.GetHouseIDFormTag(txs[4].Text);
                    if (tag < 0)
                    {
                        String msg = "查無此戶號!! [ " + txs[4].Text + " ]";
                        FormAlert.Show(msg, true);
                    }
                    else
                    {
                        FormHouseAdd.ShowWindow(tag);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the own/public choice. shadow records whether the choice differs from optP1
        /// before optP1 is overwritten, so the reminder alert appears only on an actual change.
        /// Both cases hide the panel and recompute the fee with the new optP1.
        /// </summary>
        private void BnAcc2(string t, string arp)
        {
            bool shadow = false;
            switch (Convert.ToInt32(t))
            {
                case FormSeatBike_BN0:
                    if (optP1 != 0)
                        shadow = true;

                    panel1.Location = new System.Drawing.Point(10000, 0);
                    optP1 = 0;
                    txs[1].Text = "自有車位";
                    SeatFeeAcc();
                    if (shadow)
                        FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatBike_BN1:
                    if (optP1 != 1)
                        shadow = true;

                    panel1.Location = new System.Drawing.Point(10000, 0);
                    optP1 = 1;
                    txs[1].Text = "公有車位";
                    SeatFeeAcc();
                    // Choosing public also hides this form and hands the record to FormSeatBikeP,
                    // which is created once and kept in GlobalState. That form opens blank when
                    // snoIdx is -1; otherwise it opens with the row read back through
                    // SqliteFunc.GetSeatOneInfo.
                    this.Location = new System.Drawing.Point(10000, 0);
                    if (GlobalState.formSeatBikeP == null)
                        GlobalState.formSeatBikeP = new FormSeatBikeP();

                    if (snoIdx < 0)
                    {
                        GlobalState.formSeatBikeP.ShowAdd();
                    }
                    else
                    {
                        string[] dats = SqliteFunc.GetSeatOneInfo(snoIdx);
                        GlobalState.formSeatBikeP.ShowWindow(dats);
                    }
                    
                    if (shadow)
                        FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
            }
        }

        /// <summary>
        /// Accepts digits, '-', '.' and backspace (char 8). Any other key is swallowed by setting
        /// Handled to true.
        /// </summary>
        private void NumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 || e.KeyChar == '-') || e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same as NumMinusKeyPress but without the minus sign: digits, '.' and backspace.
        /// </summary>
        private void FormSeatBike_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8) || e.KeyChar == '.')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts ASCII letters, digits, '-', '.', '/' and backspace, and swallows every other
        /// key.
        /// </summary>
        private void FormSeatBike_OnlyEngNumKeyPress(object sender,
      KeyPressEventArgs e)
        {
            if (((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' &&
              e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == '.') || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts digits, '.', '/' and backspace only, with no letters.
        /// </summary>
        private void FormSeatBike_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8 ||
              e.KeyChar == '.') || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Accepts the same set as FormSeatBike_OnlyEngNumKeyPress: letters, digits, '-', '.', '/'
        /// and backspace.
        /// </summary>
        private void FormSeatBike_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if (((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' &&
              e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == 8 || e.KeyChar == '.') || e.KeyChar == '/')
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// On Return, SelectNextControl moves forward among tab-stop controls, nested ones
        /// included. From the last control it wraps back to the first.
        /// </summary>
        private void FormSeatBike_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Reloads the base fee for the current optP1 with 4 as the second key, then adds the
        /// txs[16] adjustment. A negative total shows the error text. It is called after each
        /// own/public choice and at the end of ShowAdd.
        /// </summary>
        void SeatFeeAcc()
        {
            taxNoPlus = Convert.ToDouble(
              FeeBox.GetCfgSeatFee(optP1, 4));
            double taxPlus = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (taxPlus < 0)
            {
                txs[7].Text = "設定錯誤";
            }
            else
            {
                txs[7].Text = taxPlus.ToString();
            }
        }

        /// <summary>
        /// Hides the form without disposing it by moving it off screen.
        /// </summary>
        public void CloseAll()
        {
            this.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Loads an existing row. dats[0] is the record id, dats[1] and dats[2] the fee keys,
        /// dats[3] the seat number, dats[4] a house id and dats[7] a time. dats[11] to dats[17]
        /// fill the detail boxes and dats[18] is the adjustment; dats[8] to dats[10] are not shown.
        /// The add-next and own/public buttons are hidden while editing.
        /// </summary>
        public void ShowWindow(string[] dats)
        {
            bns[4].Visible = false;

            snoIdx = Convert.ToInt32(dats[FormSeatBike_BN0]);
            int sno = Convert.ToInt32(dats[FormSeatBike_BN0]);

            txs[0].Text = dats[3];

            txs[3].Text = dats[3];


            // optP1 is reset to own here, but the fee base below comes from the stored dats[1] and
            // dats[2].
            txs[1].Text = "自有車位";
            optP1 = 0;

            optP2 = 4;

            // An empty or a negative house id both leave the house tag box blank with hhnIdx at
            // -1. Otherwise the id is turned into its tag for display. A non-numeric value makes
            // Convert.ToInt32 throw.
            if (dats[4] == "")
            {
                txs[4].Text = "";
                hhnIdx = -1;
            }
            else
            {
                if (Convert.ToInt32(dats[4]) < 0)
                {
                    txs[4].Text = "";
                    hhnIdx = -1;
                }
                else
                {
                    txs[4].Text = SqliteFunc.GetHouseTagFormID(Convert.ToInt32(dats[4]));
                    hhnIdx = Convert.ToInt32(dats[4]);
                }
            }
            // Setting txs[16] fires its TextChanged handler with the previous record's taxNoPlus.
            // The recomputation below replaces that result once the base for this row is loaded.
            txs[16].Text = dats[18];
            txs[5].Text = dats[5];
            txs[6].Text = dats[6];

            taxNoPlus = Convert.ToDouble(
              FeeBox.GetCfgSeatFee(Convert.ToInt32(dats[1]),
              Convert.ToInt32(dats[2])));
            double taxPlus = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (taxPlus < 0)
            {
                txs[7].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[7].Text = taxPlus.ToString();
            }

            // The stored time is shown as a year-month through SqlFunc.TimeToRocYM.
            txs[8].Text = SqlFunc.TimeToRocYM(dats[7]);
            txs[9].Text = dats[11];
            txs[10].Text = dats[12];
            txs[11].Text = dats[13];
            txs[12].Text = dats[14];
            txs[13].Text = dats[15];
            txs[14].Text = dats[16];
            txs[15].Text = dats[17];

            bns[1].Visible = false;
            this.Location = new System.Drawing.Point(479, 300);
            Show();
            this.BringToFront();
        }

        /// <summary>
        /// Prepares a blank entry. snoIdx -1 is the id SaveData will send for the new record. The
        /// add-next button is shown so that several spaces can be entered in a row.
        /// </summary>
        public void ShowAdd()
        {
            // FeeBox.SetTmpCfgNow(false) runs before any fee lookup in this method.
            FeeBox.SetTmpCfgNow(false);

            bns[4].Visible = true;
            snoIdx = -1;
            txs[0].Text = "";


            txs[1].Text = "自有車位";
            optP1 = 0;
            optP2 = 4;

            txs[3].Text = "";
            hhnIdx = -1;
            // Clearing txs[16] fires its handler with the old taxNoPlus; the fee is recomputed
            // below.
            txs[16].Text = "";
            txs[5].Text = "";
            txs[6].Text = "";

            // The base uses keys (0, 4). SeatFeeAcc at the end repeats the lookup with the same
            // keys, so both give the same txs[7].
            taxNoPlus = FeeBox.GetCfgSeatFee(optP1, optP2);
            double taxPlus = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (taxPlus < 0)
            {
                txs[7].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[7].Text = taxPlus.ToString();
            }

            // The time box starts at the year-month that SqlFunc.GetRocYM returns for -1.
            txs[8].Text = SqlFunc.GetRocYM(-1);
            txs[9].Text = "";
            txs[10].Text = "";
            txs[11].Text = "";
            txs[12].Text = "";
            txs[13].Text = "";
            txs[14].Text = "";
            txs[15].Text = "";
            SeatFeeAcc();
            bns[1].Visible = true;
            this.Location = new System.Drawing.Point(479, 300);
            Show();
            this.BringToFront();
        }

        /// <summary>
        /// Validates before any store call, returning -1 to stop the save or 1 to go on. An empty
        /// seat number and a negative fee total are hard stops; with a base of 200 and an
        /// adjustment of -250, the total of -50 stops the save. A house tag that
        /// SqliteFunc.CheckHhn rejects only asks for confirmation, and answering No stops the save.
        /// </summary>
        private int CheckSave()
        {
            if (!(txs[3].Text.Length > 0))
            {
                FormAlert.Show("車位號碼不可空白!!", true);
                return -1;
            }
            
            double taxPlus = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (taxPlus < 0)
            {
                FormAlert.Show("清潔費不可小於零!!", true);
                return -1;
            }
            if(!SqliteFunc.CheckHhn(txs[4].Text))
            {
                if (FormAlert.Show("無戶號 或 此戶號不存在!! 確定不設定戶號嗎?", false) == DialogResult.No)
                    return -1;
            }

            return 1;
        }

        /// <summary>
        /// Saves the current entry. It returns 1 on success, and -1 after an alert on any failure.
        /// </summary>
        private int SaveData()
        {
            if (CheckSave() < 0)
                return -1;

            // Row layout sent to the store: id, seat number, the fixed keys "0" and "4", the house
            // tag text as typed, the adjustment, the txs[15] text, then txs[9] to txs[14] in
            // order.
            string[] val = new string[FormSeatBike_TX13];
            val[0] = snoIdx.ToString();
            val[1] = txs[3].Text;
            val[2] = "0";
            val[3] = "4";
            val[4] = txs[4].Text;
            val[5] = txs[16].Text;
            val[6] = txs[15].Text;
            val[7] = txs[9].Text;
            val[8] = txs[10].Text;
            val[9] = txs[11].Text;
            val[10] = txs[12].Text;
            val[11] = txs[13].Text;
            val[12] = txs[14].Text;

            // SaveSeatCar reports -1 for a duplicate seat number and any other negative value for
            // a general failure. A non-negative result is taken as the stored id.
            int ret = SqliteFunc.SaveSeatCar(val);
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
            // A new space keeps the id it was stored under, so a later save (F2) updates it.
            snoIdx = ret;
            // FormHouseAdd, FormBike and PanelRight are refreshed only after a successful store.
            FormHouseAdd.ForceRefreshNext();
            FormBike.UpdateWeb();
            PanelRight.UpdateInfo(-1);
            return 1;
        }

        /// <summary>
        /// Standard designer disposal of the components container.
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
        /// Designer layout: a borderless 962 by 439 form, kept out of the taskbar, with manual
        /// placement and DPI scaling, holding panel1. The constructor later overrides the panel's
        /// position.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel1.Location = new System.Drawing.Point(235, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 102);
            this.panel1.TabIndex = 1;
            // 
            // FormSeatBike
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.car_back4;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(962, 439);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormSeatBike";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormSeatBike";
            this.ResumeLayout(false);

        }
    }
}
