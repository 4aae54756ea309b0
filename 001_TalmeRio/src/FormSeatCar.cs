/*
 * Edits one parking-space record, or creates a new one, and saves it through
 * SqliteFunc.SaveSeatCar. ShowWindow fills the text boxes from a record array and ShowAdd clears
 * them; both then show the form at a fixed spot. The form is hidden by moving it far off-screen,
 * so the same instance and its fields carry over to the next call. The fields snoIdx, optP1, optP2
 * and taxNoPlus are shared by the button handlers, the fee calculation and the save path. The fee
 * shown is the configured fee for the chosen options plus a signed adjustment; choosing the second
 * ownership option hands the record over to FormSeatCarP.
 */
#region 引用函式
using TalmeRio.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace TalmeRio
{
    public partial class FormSeatCar : Form
    {
        #region 元件索引
        // Forms Button Index
        private const int FormSeatCar_BN0 = 0;
        /// <summary>
        /// Each BN value matches the index of a button in bns and the case label in BnAcc that
        /// handles it.
        /// </summary>
        private const int FormSeatCar_BN1 = 1;
        private const int FormSeatCar_BN2 = 2;
        private const int FormSeatCar_BN3 = 3;
        private const int FormSeatCar_BN4 = 4;
        private const int FormSeatCar_BN5 = 5;
        private const int FormSeatCar_BN6 = 6;
  
        // Form TextBox Index
        private const int FormSeatCar_TX0 = 0;
        /// <summary>
        /// These TX values are also used as plain numbers: as indices 11 to 15 into the record
        /// array in ShowWindow, and as the size 13 of the save array in SaveData.
        /// </summary>
        private const int FormSeatCar_TX1 = 1;
        private const int FormSeatCar_TX2 = 2;
        private const int FormSeatCar_TX3 = 3;
        private const int FormSeatCar_TX4 = 4;
        private const int FormSeatCar_TX5 = 5;
        private const int FormSeatCar_TX6 = 6;
        private const int FormSeatCar_TX7 = 7;
        private const int FormSeatCar_TX8 = 8;
        private const int FormSeatCar_TX9 = 9;
        private const int FormSeatCar_TX10 = 10;
        private const int FormSeatCar_TX11 = 11;
        private const int FormSeatCar_TX12 = 12;
        private const int FormSeatCar_TX13 = 13;
        private const int FormSeatCar_TX14 = 14;
        private const int FormSeatCar_TX15 = 15;
        private const int FormSeatCar_TX16 = 16;
        /// <summary>
        /// bns holds the form's own buttons; bns2 holds the option buttons inside panel1 and
        /// panel2, and only indices 0 to 5 are filled.
        /// </summary>
        private ImgBn[] bns;
        private ImgBn[] bns2;
        /// <summary>
        /// Only indices 0 to 16 of txs are created and added to the form.
        /// </summary>
        private System.Windows.Forms.TextBox[] txs;
        #endregion

        #region 參數宣告
        /// <summary>
        /// Set to -1 when the record has no household.
        /// </summary>
        private int hhnIdx;
        /// <summary>
        /// -1 while a new record is being entered; otherwise the stored id of the space. It is
        /// replaced by the id returned from a successful save.
        /// </summary>
        private int snoIdx;
        /// <summary>
        /// optP1 is the ownership choice (0 or 1) and optP2 the space type (0 to 3); together they
        /// select the configured fee.
        /// </summary>
        private int optP1 = 0;
        private int optP2 = 0;
        /// <summary>
        /// Configured fee before the adjustment in txs[16] is added. It is cached here because
        /// CheckSave reuses it rather than asking FeeBox again.
        /// </summary>
        private double taxNoPlus;
        /// <summary>
        /// Case labels in BnAcc2; each matches an index in bns2.
        /// </summary>
        private const int FormSeatCarPOpt_BN0 = 0;
        private const int FormSeatCarPOpt_BN1 = 1;
        private const int FormSeatCarPOpt_BN2 = 2;
        private const int FormSeatCarPOpt_BN3 = 3;
        private const int FormSeatCarPOpt_BN4 = 4;
        private const int FormSeatCarPOpt_BN5 = 5;
        #endregion
        #region 類別宣告
        #endregion
        #region 建構函式
        public FormSeatCar()
        {
            InitializeComponent();
            // The scaling factor is applied after InitializeComponent has already created the
            // panels.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            // ResBox is cleared before this form's buttons are registered with it.
            ResBox.Clear();
            bns2 = new ImgBn[8];
            bns2[0] = new ImgBn("car_a1", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, FormSeatCar_TX11));
            bns2[1] = new ImgBn("car_a2", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, 53));
            bns2[2] = new ImgBn("car_a3", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, FormSeatCar_TX11));
            bns2[3] = new ImgBn("car_a4", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, 53));
            bns2[4] = new ImgBn("car_a5", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, 95));
            bns2[5] = new ImgBn("car_a6", new System.Drawing.Size(158, 38), new System.Drawing.Point(19, 137));
            // The string passed to SetEvent comes back as the first argument of the handler, which
            // parses it to choose the case.
            bns2[0].SetEvent(BnAcc2, 0.ToString());
            ResBox.ImgBnAdd(ref bns2[0]);
            bns2[1].SetEvent(BnAcc2, 1.ToString());
            ResBox.ImgBnAdd(ref bns2[1]);
            bns2[2].SetEvent(BnAcc2, 2.ToString());
            ResBox.ImgBnAdd(ref bns2[2]);
            bns2[3].SetEvent(BnAcc2, 3.ToString());
            ResBox.ImgBnAdd(ref bns2[3]);
            bns2[4].SetEvent(BnAcc2, 4.ToString());
            ResBox.ImgBnAdd(ref bns2[4]);
            bns2[5].SetEvent(BnAcc2, 5.ToString());
            ResBox.ImgBnAdd(ref bns2[5]);
            // The first two option buttons (ownership) go in panel1 and the other four (space
            // type) go in panel2.
            panel1.Controls.Add(bns2[0]);
            panel1.Controls.Add(bns2[1]);
            panel2.Controls.Add(bns2[2]);
            panel2.Controls.Add(bns2[3]);
            panel2.Controls.Add(bns2[4]);
            panel2.Controls.Add(bns2[5]);
            bns = new ImgBn[7];
            bns[0] = new ImgBn("public_b1", new System.Drawing.Size(50, 28), new System.Drawing.Point(911, 1));  // 系統
            bns[1] = new ImgBn("public_a6", new System.Drawing.Size(40, 40), new System.Drawing.Point(226, 127));   // 選項
            bns[2] = new ImgBn("public_a6", new System.Drawing.Size(40, 40), new System.Drawing.Point(226, 176)); // 選項
            bns[3] = new ImgBn("public_b7", new System.Drawing.Size(130, 74), new System.Drawing.Point(811, 39));  // 輸入
            bns[4] = new ImgBn("public_b2", new System.Drawing.Size(130, 74), new System.Drawing.Point(811, 123));
            bns[5] = new ImgBn("public_b8", new System.Drawing.Size(130, 50), new System.Drawing.Point(811, 297));
            bns[6] = new ImgBn("public_a2", new System.Drawing.Size(130, 50), new System.Drawing.Point(811, 357));
            bns[0].SetEvent(BnAcc, 0.ToString());
            ResBox.ImgBnAdd(ref bns[0]);
            bns[1].SetEvent(BnAcc, 1.ToString());
            ResBox.ImgBnAdd(ref bns[1]);
            bns[2].SetEvent(BnAcc, 2.ToString());
            ResBox.ImgBnAdd(ref bns[2]);
            bns[3].SetEvent(BnAcc, 3.ToString());
            ResBox.ImgBnAdd(ref bns[3]);
            bns[4].SetEvent(BnAcc, 4.ToString());
            ResBox.ImgBnAdd(ref bns[4]);
            bns[5].SetEvent(BnAcc, 5.ToString());
            ResBox.ImgBnAdd(ref bns[5]);
            bns[6].SetEvent(BnAcc, 6.ToString());
            ResBox.ImgBnAdd(ref bns[6]);
            // ImgBnRun and ImgBnInit are called only after every button in both arrays has been
            // registered.
            ResBox.ImgBnRun("3cb.zip");
            ResBox.ImgBnInit();
            Controls.Add(bns[0]);
            Controls.Add(bns[1]);
            Controls.Add(bns[2]);
            Controls.Add(bns[3]);
            Controls.Add(bns[4]);
            Controls.Add(bns[5]);
            Controls.Add(bns[6]);
            txs = new System.Windows.Forms.TextBox[32];
            txs[0] = ToolUI.MakeTextBox(new System.Drawing.Size(205, 1), new System.Drawing.Point((71), (7)), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 31, 151, 119), 18F, 2, true, false, 0, 8, 0, 0);
            txs[1] = ToolUI.MakeTextBox(new System.Drawing.Size(106, 1), new System.Drawing.Point(116, (137)), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 5, 0, 0);
            txs[2] = ToolUI.MakeTextBox(new System.Drawing.Size(106, 1), new System.Drawing.Point(116, (186)), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 5, 0, 0);
            txs[3] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(116, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 8, 0, 0);
            txs[4] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 8, 1, 0);
            txs[5] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, 88), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 8, 0, 0);
            txs[6] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, (137)), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 8, 0, 0);
            txs[7] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, (186)), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 8, 0, 0);
            txs[8] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, (235)), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, 0, 8, 0, 0);
            txs[9] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((36), (324)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 3, 0);
            txs[10] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((195), (324)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 4, 0);
            txs[11] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((354), (324)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 5, 0);
            txs[12] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((36), (373)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 6, 0);
            txs[13] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((195), (373)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 7, 0);
            txs[14] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point((354), (373)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 8, 0);
            txs[15] = ToolUI.MakeTextBox(new System.Drawing.Size(266, 91), new System.Drawing.Point((521), (313)), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 500, 0, 0);
            txs[16] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, (137)), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, 0, 10, 2, 0);
            // Pressing Enter in these boxes moves focus to the next control in tab order.
            txs[4].KeyDown += FormSeatCar_EnterKeyDown;
            txs[9].KeyDown += FormSeatCar_EnterKeyDown;
            txs[10].KeyDown += FormSeatCar_EnterKeyDown;
            txs[11].KeyDown += FormSeatCar_EnterKeyDown;
            txs[12].KeyDown += FormSeatCar_EnterKeyDown;
            txs[13].KeyDown += FormSeatCar_EnterKeyDown;
            txs[14].KeyDown += FormSeatCar_EnterKeyDown;
            Controls.Add(txs[0]);
            Controls.Add(txs[1]);
            Controls.Add(txs[2]);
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
            // The rent adjustment accepts a minus sign, so it can lower the configured fee.
            txs[16].KeyPress += NumMinusKeyPress;
            txs[9].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[10].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[11].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[12].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[13].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[14].KeyPress += FormSeatCar_OnlyEngNumKeyPress;
            txs[0].CharacterCasing = CharacterCasing.Upper;
            txs[3].CharacterCasing = CharacterCasing.Upper;
            txs[4].CharacterCasing = CharacterCasing.Upper;
            txs[9].CharacterCasing = CharacterCasing.Upper;
            txs[10].CharacterCasing = CharacterCasing.Upper;
            txs[11].CharacterCasing = CharacterCasing.Upper;
            txs[12].CharacterCasing = CharacterCasing.Upper;
            txs[13].CharacterCasing = CharacterCasing.Upper;
            txs[14].CharacterCasing = CharacterCasing.Upper;
            // Editing the rent adjustment recomputes the fee straight away. Editing the space
            // number copies it into the heading box txs[0].
            txs[16].TextChanged += FormSeatCarTagChange_TextChanged1;
            txs[3].TextChanged += FormSeatCar_TextChanged;
            // Both option panels start off-screen; BnAcc moves them into view and BnAcc2 moves
            // them back out.
            panel1.Location = new System.Drawing.Point(10000, 0);
            panel2.Location = new System.Drawing.Point(10000, 0);
            // KeyPreview lets Form_KeyDown see arrow keys and F2 even when a text box has focus.
            KeyPreview = true;
            KeyDown += Form_KeyDown;
        }
        // 快捷鍵
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // GlobalState.carUps maps a space id to the id of the space shown above it. For
            // example, with {5: 3}, pressing Up on space 5 shows space 3.
            if (e.KeyCode == Keys.Up)  // up 上一車
            {
                if (GlobalState.carUps.ContainsKey(snoIdx))
                {
                    GlobalState.ShowSeat(GlobalState.carUps[snoIdx]);
                }
            }
            else if (e.KeyCode == Keys.Down)  // down 下一車
            {
                // Down does the reverse lookup: it finds the key whose value is the current id.
                // With {5: 3}, pressing Down on space 3 shows space 5. If several keys share that
                // value, the first one found is used.
                if (GlobalState.carUps.ContainsValue(snoIdx))
                {
                    int idx = -1;
                    foreach (var item in GlobalState.carUps)
                    {
                        if (item.Value == snoIdx)
                        {
                            idx = item.Key;
                            break;
                        }
                    }
                    if (idx >= 0) GlobalState.ShowSeat(idx);
                }
            }
            else if (e.KeyCode == Keys.F2)  // 儲存 
            {
                // SaveData shows its own error messages, so a toast appears only when the save
                // succeeds.
                int res = SaveData();
                if (res > 0) ToastForm.ShowToast("存檔完成‧");
            }
        }
        #endregion
        #region FormSet - 元件事件
        private void NumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows the digits 0 to 9, backspace (8), minus (45) and period (46). Setting Handled
            // to true drops any other key.
            if ((((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == 8 || e.KeyChar == 45)) || e.KeyChar == 46)
            {
                e.Handled = false;  // 可作用在按鈕
            }
            else
            {
                e.Handled = true;  // 輸入無作用
            }
        }
        private void FormSeatCarTagChange_TextChanged1(object sender, EventArgs e)
        {
            // Uses the current optP1 and optP2, so those must already be set whenever this box's
            // text changes.
            SeatFeeAcc();
        }
        private void FormSeatCar_TextChanged(object sender, EventArgs e)
        {
            // Keeps the heading box in step with the space number, including when ShowWindow or
            // ShowAdd set the number.
            txs[0].Text = txs[3].Text;
        }
        private void BnAcc(string t, string arp)
        {
            // t is the index string given to SetEvent in the constructor.
            switch (Convert.ToInt32(t))
            {
                case FormSeatCar_BN0:
                    // Hides the form without saving.
                    Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormSeatCar_BN1:
                    panel1.Location = new System.Drawing.Point(226, 95);
                    break;
                case FormSeatCar_BN2:
                    panel2.Location = new System.Drawing.Point(226, 106);
                    break;
                case FormSeatCar_BN3:
                    // Saves, then hides the form only if the save passed its checks and the
                    // database accepted it.
                    var resGoOut = SaveData();
                    if (resGoOut > 0)
                        Location = new System.Drawing.Point(10000, 0);
                    break;
                case FormSeatCar_BN4:
                    // Saves, then clears the form for another new entry. The button for this case
                    // is visible only in add mode.
                    var resGo = SaveData();
                    if (resGo > 0)
                    {
                        ShowAdd();
                    }
                    break;
                case FormSeatCar_BN5:
                    // Opens the payment history for the current id; for a new record that id is
                    // -1.
                    FormPayList.ShowSeat("車位繳費記錄", snoIdx);
                    break;
                case FormSeatCar_BN6:
                    // The household is looked up by the tag typed in txs[4]; a negative result
                    // means no match.
                    var resHhn = SqliteFunc.GetHouseIDFormTag(txs[4].Text);  // 找不到戶號
                    if (resHhn < 0)
                    {
                        var str1 = "查無此戶號!! [ " + txs[4].Text + " ]";
                        MessageBox.Show(str1);
                    }
                    else
                    {
                        FormHouseAdd.ShowWindow(resHhn);
                    }
                    break;
                default:
                    break;
            }
        }
        private void BnAcc2(string t, string arp)
        {
            // opChg records whether the picked option differs from the current one, so the alert
            // appears only on a real change.
            bool opChg = false;
            switch (Convert.ToInt32(t))
            {
                case FormSeatCarPOpt_BN0:
                    if (optP1 != 0) opChg = true;
                    panel1.Location = new System.Drawing.Point(10000, 0);
                    optP1 = 0;
                    txs[1].Text = "自有車位";
                    SeatFeeAcc();
                    if (opChg) FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatCarPOpt_BN1:
                    if (optP1 != 1) opChg = true;
                    panel1.Location = new System.Drawing.Point(10000, 0);
                    optP1 = 1;
                    txs[1].Text = "公有車位";
                    // The fee is recomputed with the new ownership value before this form is
                    // hidden and the record is passed on.
                    SeatFeeAcc();
                    Location = new System.Drawing.Point(10000, 0);
                    // FormSeatCarP is created the first time it is needed and kept in GlobalState
                    // after that.
                    if (GlobalState.formSeatCarP == null)
                        GlobalState.formSeatCarP = new FormSeatCarP();
                    // A new record opens FormSeatCarP in add mode; an existing one is reloaded
                    // from the database by its id and shown there.
                    if (snoIdx < 0)
                    {
                        GlobalState.formSeatCarP.ShowAdd();
                    }
                    else
                    {
                        var sno = SqliteFunc.GetSeatOneInfo(snoIdx);
                        GlobalState.formSeatCarP.ShowWindow(sno);
                    }
                    if (opChg) FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatCarPOpt_BN2:
                    if (optP2 != 0) opChg = true;
                    panel2.Location = new System.Drawing.Point(10000, 0);
                    optP2 = 0;
                    txs[2].Text = "平面一般";
                    SeatFeeAcc();
                    if (opChg) FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatCarPOpt_BN3:
                    if (optP2 != 1) opChg = true;
                    panel2.Location = new System.Drawing.Point(10000, 0);
                    optP2 = 1;
                    txs[2].Text = "平面子母";
                    SeatFeeAcc();
                    if (opChg) FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatCarPOpt_BN4:
                    if (optP2 != 2) opChg = true;
                    panel2.Location = new System.Drawing.Point(10000, 0);
                    optP2 = 2;
                    txs[2].Text = "機械升降";
                    SeatFeeAcc();
                    if (opChg) FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    break;
                case FormSeatCarPOpt_BN5:
                    if (optP2 != 3) opChg = true;
                    panel2.Location = new System.Drawing.Point(10000, 0);
                    optP2 = 3;
                    txs[2].Text = "機械循環";
                    SeatFeeAcc();
                    if (opChg) FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    break;
                default:
                    break;
            }
        }
        private void SeatFeeAcc()
        {
            // Shown fee = configured fee for (optP1, optP2) plus the adjustment. For example, 500
            // and "-100" give 400, while 500 and "-600" give -100, which is shown as the error
            // text.
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(optP1, optP2));
            var tax = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (tax < 0)
            {
                txs[7].Text = "設定錯誤";
            }
            else
            {
                txs[7].Text = tax.ToString();
            }
        }
        private void FormSeatCar_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == 8)) || e.KeyChar == 46)
            {
                e.Handled = false;  // 可作用在按鈕
            }
            else
            {
                e.Handled = true;  // 輸入無作用
            }
        }
        private void FormSeatCar_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 97) && (e.KeyChar <= 122)) || ((e.KeyChar >= 65) && (e.KeyChar <= 90)) || ((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == 45 || e.KeyChar == 8 || e.KeyChar == 46)) || e.KeyChar == 47)
            {
                e.Handled = false;  // 可作用在按鈕
            }
            else
            {
                e.Handled = true;  // 輸入無作用
            }
        }
        private void FormSeatCar_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == 8 || e.KeyChar == 46)) || e.KeyChar == 47)
            {
                e.Handled = false;  // 可作用在按鈕
            }
            else
            {
                e.Handled = true;  // 輸入無作用
            }
        }
        private void FormSeatCar_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((((e.KeyChar >= 97) && (e.KeyChar <= 122)) || ((e.KeyChar >= 65) && (e.KeyChar <= 90)) || ((e.KeyChar >= 48) && (e.KeyChar <= 57)) || (e.KeyChar == 45 || e.KeyChar == 8 || e.KeyChar == 46)) || e.KeyChar == 47)
            {
                e.Handled = false;  // 可作用在按鈕
            }
            else
            {
                e.Handled = true;  // 輸入無作用
            }
        }
        private void FormSeatCar_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion
        #region 外部函式區
        public void CloseAll()
        {
            Location = new System.Drawing.Point(10000, 0);
        }
        /// <summary>
        /// dats is a stored record: 0 is the id, 1 and 2 select the fee, 2 is the type 0 to 3, 3 is
        /// the number, 4 is the household id, 5 to 7 are the tenant, contract date and expiry, 11
        /// to 16 go to the six uppercase boxes, 17 is the note and 18 is the rent adjustment.
        /// </summary>
        public void ShowWindow(string[] dats)
        {
            // In edit mode the save-and-add button is hidden.
            bns[4].Visible = false;
            snoIdx = Convert.ToInt32(dats[0]);
            var idx = Convert.ToInt32(dats[0]);
            txs[0].Text = dats[3];  // id
            txs[3].Text = dats[3];  // 車位名稱
            txs[1].Text = "自有車位";
            optP1 = 0;
            // If the type is outside 0 to 3, txs[2] keeps the text it showed before.
            optP2 = Convert.ToInt32(dats[2]);
            switch (optP2)
            {
                case 0:
                    txs[2].Text = "平面一般";
                    break;
                case 1:
                    txs[2].Text = "平面子母";
                    break;
                case 2:
                    txs[2].Text = "機械升降";
                    break;
                case 3:
                    txs[2].Text = "機械循環";
                    break;
                default:
                    break;
            }
            // The empty-string test comes first because Convert.ToInt32 throws a FormatException
            // on an empty string.
            if (dats[4] == "")  // 戶號為空戶號的值
            {
                txs[4].Text = "";
                hhnIdx = -1;
            }
            else if (Convert.ToInt32(dats[4]) < 0)
            {
                txs[4].Text = "";
                hhnIdx = -1;
            }
            else
            {
                txs[4].Text = SqliteFunc.GetHouseTagFormID(Convert.ToInt32(dats[4]));
                hhnIdx = Convert.ToInt32(dats[4]);
            }
            // Setting this text can fire SeatFeeAcc with the optP1 and optP2 just assigned; the
            // lines below then overwrite txs[7] using the fee chosen by dats[1] and dats[2].
            txs[16].Text = dats[18]; // 車位租金
            txs[5].Text = dats[5];  // 承租人
            txs[6].Text = dats[6];  // 訂約日
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(Convert.ToInt32(dats[1]), Convert.ToInt32(dats[2])));
            var tax = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (tax < 0)
            {
                txs[7].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[7].Text = tax.ToString();
            }
            txs[8].Text = SqlFunc.TimeToRocYM(dats[7]);  // 清潔費到期日
            txs[9].Text = dats[FormSeatCar_TX11];
            txs[10].Text = dats[FormSeatCar_TX12];
            txs[11].Text = dats[FormSeatCar_TX13];
            txs[12].Text = dats[FormSeatCar_TX14];
            txs[13].Text = dats[FormSeatCar_TX15];
            txs[14].Text = dats[16];
            txs[15].Text = dats[17];
            // The ownership option button is hidden in edit mode and shown in add mode.
            bns[1].Visible = false;
            Location = new System.Drawing.Point(479, 300);
            Show();
            BringToFront();
        }
        public void ShowAdd()
        {
            bns[4].Visible = true;
            // -1 marks a new record, both for saving and for the payment-history button.
            snoIdx = -1;
            txs[0].Text = "";  // 設id為空
            txs[1].Text = "自有車位";  // 自有公有
            optP1 = 0;
            optP2 = 0;
            txs[2].Text = "平面一般";
            txs[3].Text = "";  // 車位號碼
            hhnIdx = -1;
            txs[16].Text = "";  // 車位租金
            txs[5].Text = "";  // 承租人
            txs[6].Text = "";  // 訂約日
            // txs[7] is written here and again by SeatFeeAcc at the end of this method, and the
            // later value is the one shown.
            var res = FeeBox.GetCfgSeatFee(optP1, optP2);
            if (res < 0)
            {
                txs[7].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
            {
                txs[7].Text = res.ToString();
            }
            txs[8].Text = SqlFunc.GetRocYM(-1);  // 清潔費到期日
            txs[9].Text = "";
            txs[10].Text = "";
            txs[11].Text = "";
            txs[12].Text = "";
            txs[13].Text = "";
            txs[14].Text = "";
            txs[15].Text = "";
            SeatFeeAcc();  // 清潔費
            bns[1].Visible = true;
            Location = new System.Drawing.Point(479, 300);
            Show();
            BringToFront();
        }
        #endregion
        #region 內部函式區
        /// <summary>
        /// Returns -1 after showing a message when a check fails, and 1 otherwise. The fee is
        /// checked against the cached taxNoPlus, so a fee calculation must have run before this.
        /// </summary>
        private int CheckSave()
        {
            if (txs[3].Text.Length <= 0)
            {
                MessageBox.Show("車位號碼不可空白!!");
                return -1;
            }
            var tax = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[16].Text);
            if (tax < 0)
            {
                MessageBox.Show("清潔費不可小於零!!");
                return -1;
            }
            if (SqliteFunc.CheckHhn(txs[4].Text) == false)  // 查無此戶號 
            {
                // A missing or unknown household does not block the save; it only asks the user,
                // and answering No cancels the save.
                if (FormAlert.Show("無戶號 或 此戶號不存在!! 確定不設定戶號嗎?", false) == System.Windows.Forms.DialogResult.No) return -1;
            }
            return 1;
        }
        private int SaveData()
        {
            if (CheckSave() < 0) return -1;
            // 13 slots, filled at indices 0 to 12 in the order SqliteFunc.SaveSeatCar reads them.
            string[] strs = new string[FormSeatCar_TX13];
            // -1 for a new record; otherwise the id to update.
            strs[0] = snoIdx.ToString();
            strs[1] = txs[3].Text;
            // The ownership field is always saved as 0 from this form.
            strs[2] = "0";
            strs[3] = optP2.ToString();
            strs[4] = txs[4].Text;
            strs[5] = txs[16].Text;
            strs[6] = txs[15].Text;
            strs[7] = txs[9].Text;
            strs[8] = txs[10].Text;
            strs[9] = txs[11].Text;
            strs[10] = txs[12].Text;
            strs[11] = txs[13].Text;
            strs[12] = txs[14].Text;

            int res = SqliteFunc.SaveSeatCar(strs);
            if (res < 0)
            {
                // -1 from SaveSeatCar means the space number is already used. Any other negative
                // value is reported as a general save failure.
                if (res == -1)
                {
                    FormAlert.Show("車位號重覆!!", true);
                    return -1;
                }
                FormAlert.Show("存檔失敗!!", true);
                return -1;
            }
            // A new space keeps the id it was stored under, so a later save (F2) updates it.
            snoIdx = res;
            // After a successful save, the other views that show seat data are refreshed.
            FormHouseAdd.ForceRefreshNext();
            FormCar.UpdateWeb();
            PanelRight.UpdateInfo(-1);
            return 1;
        }
        #endregion
    }
}
