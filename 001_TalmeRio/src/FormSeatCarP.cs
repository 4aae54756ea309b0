/*
 * Edits one public parking space in a borderless WinForms window that is hidden by moving it
 * off-screen rather than closing it, so one instance keeps its fields between uses. ShowWindow
 * fills the text boxes from a row of strings, and ShowAdd resets them for a new space. Three
 * pop-up panels set the option fields optP1–optP3 through BnAcc2. The displayed total is the
 * FeeBox fee for optP1 and optP2 plus the adjustment typed in txs[8], kept in step by SeatFeeAcc
 * and the text-changed handler. SaveData runs CheckSave, packs the fields into a 16-slot array for
 * SqliteFunc.SaveSeatCarP, keeps the returned id in snoIdx and refreshes other views.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace TalmeRio
{
    public partial class FormSeatCarP : System.Windows.Forms.Form
    {
        /// <summary>
        /// Indices of the eight image buttons in bns and bns2. Each index is also passed as the
        /// string id that BnAcc and BnAcc2 parse back with Convert.ToInt32 to pick their switch
        /// case.
        /// </summary>
        private const int FormSeatCarP_BN0 = 0;
        private const int FormSeatCarP_BN1 = 1;
        private const int FormSeatCarP_BN2 = 2;
        private const int FormSeatCarP_BN3 = 3;
        private const int FormSeatCarP_BN4 = 4;
        private const int FormSeatCarP_BN5 = 5;
        private const int FormSeatCarP_BN6 = 6;
        private const int FormSeatCarP_BN7 = 7;
        /// <summary>
        /// Buttons placed directly on the form: 0 parks the form off-screen, 1–3 open
        /// panel1–panel3, 4 saves and hides, 5 saves and starts a new record, 6 opens the payment
        /// list, 7 opens the household form for the typed code.
        /// </summary>
        private ImgBn[] bns;
        /// <summary>
        /// Option buttons inside the pop-up panels: 0–1 in panel1 set optP1, 2–5 in panel2 set
        /// optP2, and 6–7 in panel3 set optP3. All of them route to BnAcc2.
        /// </summary>
        private ImgBn[] bns2;
        /// <summary>
        /// Text box indices into txs. These constants are also used as plain numbers: as switch
        /// labels in BnAcc2 and ShowWindow, as slot indices into dats and sqlParas, and as the x
        /// and y of the bns2 buttons (19 and 11). Changing a value changes every one of those uses.
        /// </summary>
        private const int FormSeatCarP_TX0 = 0;
        private const int FormSeatCarP_TX1 = 1;
        private const int FormSeatCarP_TX2 = 2;
        private const int FormSeatCarP_TX3 = 3;
        private const int FormSeatCarP_TX4 = 4;
        private const int FormSeatCarP_TX5 = 5;
        private const int FormSeatCarP_TX6 = 6;
        private const int FormSeatCarP_TX7 = 7;
        private const int FormSeatCarP_TX8 = 8;
        private const int FormSeatCarP_TX9 = 9;
        private const int FormSeatCarP_TX10 = 10;
        private const int FormSeatCarP_TX11 = 11;
        private const int FormSeatCarP_TX12 = 12;
        private const int FormSeatCarP_TX13 = 13;
        private const int FormSeatCarP_TX14 = 14;
        private const int FormSeatCarP_TX15 = 15;
        private const int FormSeatCarP_TX16 = 16;
        private const int FormSeatCarP_TX17 = 17;
        private const int FormSeatCarP_TX18 = 18;
        private const int FormSeatCarP_TX19 = 19;
        /// <summary>
        /// Twenty text boxes fill slots 0–19 of a 35-slot array. Slots 20–34 are never assigned and
        /// stay null.
        /// </summary>
        private TextBox[] txs;
        /// <summary>
        /// optP1 is 0 or 1, set from panel1 and set to 1 by both ShowWindow and ShowAdd. optP2 is
        /// 0–3 from panel2, and optP3 is 0 or 1 from panel3. The first two form the FeeBox fee key,
        /// and all three are saved as sqlParas slots 2–4.
        /// </summary>
        int optP1 = 0;
        int optP2 = 0;
        int optP3 = 0;
        /// <summary>
        /// Household id taken from dats slot 4. It is -1 when that slot is empty or negative, and
        /// ShowAdd also resets it to -1.
        /// </summary>
        int hhnIdx;
        /// <summary>
        /// Id of the space being edited. It is -1 in add mode until SaveData stores the id returned
        /// by SaveSeatCarP. Form_KeyDown, the payment list and the sign up/down calls all key on
        /// it.
        /// </summary>
        int snoIdx;
        /// <summary>
        /// Configured fee for the current optP1/optP2, without the adjustment in txs[8]. Every
        /// place that shows or checks the total adds the two again, so this must be refreshed
        /// whenever optP1 or optP2 changes; SeatFeeAcc does that.
        /// </summary>
        double taxNoPlus;
        /// <summary>
        /// Pop-up choice panels. They are hidden by parking them at x 10000 and shown by moving
        /// them beside the picker button that opens them.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.ComponentModel.IContainer components = null;

        private const int FormSeatCarPOpt_BN0 = 0;
        private const int FormSeatCarPOpt_BN1 = 1;
        private const int FormSeatCarPOpt_BN2 = 2;
        private const int FormSeatCarPOpt_BN3 = 3;
        private const int FormSeatCarPOpt_BN4 = 4;
        private const int FormSeatCarPOpt_BN5 = 5;
        private const int FormSeatCarPOpt_BN6 = 6;
        private const int FormSeatCarPOpt_BN7 = 7;

        /// <summary>
        /// Builds the image buttons and text boxes in code on top of the designer layout, wires
        /// their handlers, and leaves the form ready for ShowWindow or ShowAdd.
        /// </summary>
        public FormSeatCarP()
        {
            InitializeComponent();

            // Scaling comes from the program's config and is set after InitializeComponent has
            // run.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            // ResBox is emptied before this form's sixteen buttons are registered with it below.
            ResBox.Clear();

            bns2 = new ImgBn[8];
            // The x and y here come from the TX constants, 19 and 11. Buttons that share a panel
            // are stacked 42 pixels apart (11, 53, 95, 137), and each panel restarts at the top.
            bns2[FormSeatCarP_BN0] = new ImgBn("car_a1", new Size(158, 38), new Point(FormSeatCarP_TX19, FormSeatCarP_TX11));
            bns2[FormSeatCarP_BN1] = new ImgBn("car_a2", new Size(158, 38), new Point(FormSeatCarP_TX19, 53));
            bns2[FormSeatCarP_BN2] = new ImgBn("car_a3", new Size(158, 38), new Point(FormSeatCarP_TX19, FormSeatCarP_TX11));
            bns2[FormSeatCarP_BN3] = new ImgBn("car_a4", new Size(158, 38), new Point(FormSeatCarP_TX19, 53));
            bns2[FormSeatCarP_BN4] = new ImgBn("car_a5", new Size(158, 38), new Point(FormSeatCarP_TX19, 95));
            bns2[FormSeatCarP_BN5] = new ImgBn("car_a6", new Size(158, 38), new Point(FormSeatCarP_TX19, 137));
            bns2[FormSeatCarP_BN6] = new ImgBn("car_a8", new Size(158, 38), new Point(FormSeatCarP_TX19, FormSeatCarP_TX11));
            bns2[FormSeatCarP_BN7] = new ImgBn("car_a7", new Size(158, 38), new Point(FormSeatCarP_TX19, 53));

            // Each button gets the handler and its own index as the id string, then is handed to
            // ResBox by reference.
            bns2[FormSeatCarP_BN0].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN0.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN0]);
            bns2[FormSeatCarP_BN1].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN1.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN1]);
            bns2[FormSeatCarP_BN2].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN2.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN2]);
            bns2[FormSeatCarP_BN3].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN3.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN3]);
            bns2[FormSeatCarP_BN4].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN4.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN4]);
            bns2[FormSeatCarP_BN5].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN5.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN5]);
            bns2[FormSeatCarP_BN6].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN6.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN6]);
            bns2[FormSeatCarP_BN7].SetEvent(new TwoStringDelegate(this.BnAcc2), FormSeatCarP_BN7.ToString());
            ResBox.ImgBnAdd(ref bns2[FormSeatCarP_BN7]);

            bns = new ImgBn[8];
            // Close button at the top right, three 40×40 pickers beside the option boxes
            // txs[2]–txs[4], and action buttons down the right edge.
            bns[FormSeatCarP_BN0] = new ImgBn("public_b1", new Size(50, 28), new Point(911, 1));
            bns[FormSeatCarP_BN1] = new ImgBn("public_a6", new Size(40, 40), new Point(226, 127));
            bns[FormSeatCarP_BN2] = new ImgBn("public_a6", new Size(40, 40), new Point(226, 176));
            bns[FormSeatCarP_BN3] = new ImgBn("public_a6", new Size(40, 40), new Point(226, 225));
            bns[FormSeatCarP_BN4] = new ImgBn("public_b7", new Size(130, 74), new Point(811, 39));
            bns[FormSeatCarP_BN5] = new ImgBn("public_b2", new Size(130, 74), new Point(811, 123));
            bns[FormSeatCarP_BN6] = new ImgBn("public_b8", new Size(130, 50), new Point(811, 297));
            bns[FormSeatCarP_BN7] = new ImgBn("public_a2", new Size(130, 50), new Point(811, 357));

            bns[FormSeatCarP_BN0].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN0.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN0]);
            bns[FormSeatCarP_BN1].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN1.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN1]);
            bns[FormSeatCarP_BN2].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN2.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN2]);
            bns[FormSeatCarP_BN3].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN3.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN3]);
            bns[FormSeatCarP_BN4].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN4.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN4]);
            bns[FormSeatCarP_BN5].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN5.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN5]);
            bns[FormSeatCarP_BN6].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN6.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN6]);
            bns[FormSeatCarP_BN7].SetEvent(new TwoStringDelegate(this.BnAcc), FormSeatCarP_BN7.ToString());
            ResBox.ImgBnAdd(ref bns[FormSeatCarP_BN7]);


            // ImgBnRun with the archive name, then ImgBnInit, are called only after all sixteen
            // buttons have gone through ImgBnAdd.
            ResBox.ImgBnRun("3cb.zip");
            ResBox.ImgBnInit();

            // The picker for panel3 stays hidden, as does its text box txs[4] further down.
            bns[3].Visible = false;


            // Option buttons become children of their panel, so they move with it when the panel
            // is shown or parked off-screen.
            panel1.Controls.Add(bns2[0]);
            panel1.Controls.Add(bns2[1]);
            panel2.Controls.Add(bns2[2]);
            panel2.Controls.Add(bns2[3]);
            panel2.Controls.Add(bns2[4]);
            panel2.Controls.Add(bns2[5]);
            panel3.Controls.Add(bns2[6]);
            panel3.Controls.Add(bns2[7]);

            this.Controls.Add(bns[0]);
            this.Controls.Add(bns[1]);
            this.Controls.Add(bns[2]);
            this.Controls.Add(bns[3]);
            this.Controls.Add(bns[4]);
            this.Controls.Add(bns[5]);
            this.Controls.Add(bns[6]);
            this.Controls.Add(bns[7]);

            txs = new TextBox[35];
            // txs[0] is the heading and mirrors txs[1], the space number. txs[2]–txs[4] show the
            // option texts, and txs[5] holds the household code. txs[8] is the fee adjustment and
            // txs[11] the total; txs[12] holds a year-month and txs[19] is the large note box.
            txs[FormSeatCarP_TX0] = ToolUI.MakeTextBox(new System.Drawing.Size(205, 1), new System.Drawing.Point(71, 7), Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 31, 151, 119), 18F, 2, true, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX1] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(116, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX2] = ToolUI.MakeTextBox(new System.Drawing.Size(106, 1), new System.Drawing.Point(116, 137), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 5, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX3] = ToolUI.MakeTextBox(new System.Drawing.Size(106, 1), new System.Drawing.Point(116, 186), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 5, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX4] = ToolUI.MakeTextBox(new System.Drawing.Size(106, 1), new System.Drawing.Point(116, 235), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 207, 220, 227), 14F, 1, true, false, FormSeatCarP_TX0, 5, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX5] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, 88), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX1, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX6] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, 137), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 9, FormSeatCarP_TX2, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX7] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, 186), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 9, FormSeatCarP_TX3, FormSeatCarP_TX0);
            // txs[8] sits at the same point as txs[6]. Because txs[6] is hidden below, only txs[8]
            // shows there.
            txs[FormSeatCarP_TX8] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(376, 137), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX4, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX9] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, 88), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX10] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, 137), Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX11] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, 186), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX12] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(636, 235), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 14F, 1, true, false, FormSeatCarP_TX0, 8, FormSeatCarP_TX0, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX13] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(36, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX5, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX14] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(195, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX6, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX15] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(354, 324), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX7, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX16] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(36, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX8, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX17] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(195, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX9, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX18] = ToolUI.MakeTextBox(new System.Drawing.Size(152, 1), new System.Drawing.Point(354, 373), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 10, FormSeatCarP_TX10, FormSeatCarP_TX0);
            txs[FormSeatCarP_TX19] = ToolUI.MakeTextBox(new System.Drawing.Size(266, 91), new System.Drawing.Point(521, 313), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14F, 1, false, false, FormSeatCarP_TX0, 500, FormSeatCarP_TX0, FormSeatCarP_TX0);

            // Enter in these boxes moves focus to the next tab stop through
            // FormSeatCarP_EnterKeyDown.
            txs[FormSeatCarP_TX5].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX6].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX7].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX13].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX14].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX15].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX16].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);
            txs[FormSeatCarP_TX17].KeyDown += new KeyEventHandler(this.FormSeatCarP_EnterKeyDown);

            this.Controls.Add(txs[0]);
            this.Controls.Add(txs[1]);
            this.Controls.Add(txs[2]);
            this.Controls.Add(txs[3]);
            this.Controls.Add(txs[4]);
            this.Controls.Add(txs[5]);
            this.Controls.Add(txs[6]);
            this.Controls.Add(txs[7]);
            this.Controls.Add(txs[8]);
            this.Controls.Add(txs[9]);
            this.Controls.Add(txs[10]);
            this.Controls.Add(txs[11]);
            this.Controls.Add(txs[12]);
            this.Controls.Add(txs[13]);
            this.Controls.Add(txs[14]);
            this.Controls.Add(txs[15]);
            this.Controls.Add(txs[16]);
            this.Controls.Add(txs[17]);
            this.Controls.Add(txs[18]);
            this.Controls.Add(txs[19]);

            // Hidden boxes still take part in ShowAdd, CheckSave and SaveData. txs[6] and txs[7]
            // are saved as sqlParas slots 6 and 7, and they are checked as ROC year-months
            // whenever either holds text.
            txs[4].Visible = false;
            txs[6].Visible = false;
            txs[7].Visible = false;

            // Key filters: txs[8] also takes '-' so a negative adjustment can be typed. The code
            // boxes take letters, digits, '-', '.' and '/', and the date boxes take digits, '.'
            // and '/'.
            txs[8].KeyPress += new KeyPressEventHandler(NumMinusKeyPress);
            txs[1].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[13].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[14].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[15].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[16].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[17].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[18].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyEngNumKeyPress);
            txs[6].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyYearMKeyPress);
            txs[7].KeyPress += new KeyPressEventHandler(FormSeatCarP_OnlyYearMKeyPress);

            // Codes typed into these boxes come out in upper case, and SaveData sends the box text
            // as it stands.
            txs[1].CharacterCasing = CharacterCasing.Upper;
            txs[5].CharacterCasing = CharacterCasing.Upper;
            txs[13].CharacterCasing = CharacterCasing.Upper;
            txs[14].CharacterCasing = CharacterCasing.Upper;
            txs[15].CharacterCasing = CharacterCasing.Upper;
            txs[16].CharacterCasing = CharacterCasing.Upper;
            txs[17].CharacterCasing = CharacterCasing.Upper;
            txs[18].CharacterCasing = CharacterCasing.Upper;


            // Editing the adjustment recomputes the total at once, and typing the space number
            // copies it into the heading.
            txs[8].TextChanged += new EventHandler(this.FormSeatCarPTaxChange_TextChanged1);
            txs[1].TextChanged += new EventHandler(this.FormSeatCarP_TextChanged);

            // InitializeComponent placed the panels at their shown positions, so they are parked
            // off-screen here until a picker opens them.
            panel1.Location = new Point(10000, 0);
            panel2.Location = new Point(10000, 0);
            panel3.Location = new Point(10000, 0);

            // KeyPreview lets Form_KeyDown see Up, Down and F2 before the focused text box does.
            this.KeyPreview = true;
            this.KeyDown += Form_KeyDown;
        }

        /// <summary>
        /// Up shows the space that carUps maps snoIdx to, and Down shows the key whose value is
        /// snoIdx. With carUps holding 5→8, Up on space 5 shows 8 and Down on space 8 shows 5. F2
        /// saves without hiding the form.
        /// </summary>
        private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Up)
            {
                if (GlobalState.carUps.ContainsKey(snoIdx)) {
                    GlobalState.ShowSeat(GlobalState.carUps[snoIdx]);
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (GlobalState.carUps.ContainsValue(snoIdx))
                {
                    // Reverse lookup: this takes the first key whose value is snoIdx, in the
                    // dictionary's enumeration order, and k stays -1 if none matches.
                    int k = -1;
                    foreach (var p in GlobalState.carUps) 
                    { 
                        if (p.Value == snoIdx) { 
                            k = p.Key; 
                            break; 
                        } 
                    }
                    
                    if (k >= 0)
                        GlobalState.ShowSeat(k);
                }
            }
            else if (e.KeyCode == Keys.F2)
            {
                // SaveData returns a positive value only after a successful store. Every failure
                // path has already shown its own alert, so only success needs the toast.
                int ret = SaveData();
                if (ret > 0)
                    ToastForm.ShowToast("存檔完成‧");
            }
        }

        /// <summary>
        /// Char 8 is backspace, which is let through so the filter does not block deleting. Every
        /// other rejected key is swallowed by setting Handled.
        /// </summary>
        private void NumMinusKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8)
                || (e.KeyChar == '-') || (e.KeyChar == '.'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Total = configured fee + adjustment. With taxNoPlus 1500 and "-200" typed, t1 is 1300.
        /// With "-2000" it is -500, and the error text replaces the number.
        /// </summary>
        private void FormSeatCarPTaxChange_TextChanged1(object sender, EventArgs e)
        {
            double t1 = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatCarP_TX8].Text);
            if(t1 < 0)
                txs[FormSeatCarP_TX11].Text = "設定錯誤";
            else
                txs[FormSeatCarP_TX11].Text = t1.ToString();
        }

        /// <summary>
        /// Keeps the heading box in step with the space number on every change.
        /// </summary>
        private void FormSeatCarP_TextChanged(object sender, EventArgs e)
        {
            txs[0].Text = txs[1].Text;
        }

        /// <summary>
        /// Hiding only moves the form, so the same instance and its fields are reused by the next
        /// ShowWindow or ShowAdd.
        /// </summary>
        public void CloseAll()
        {
            this.Location = new Point(10000, 0);
        }
        /// <summary>
        /// dats is one stored row read by fixed slots: 0 the id, 1 and 2 the fee keys, 3 the
        /// number, 4 the household id, 5 and 6 into txs[9] and txs[10], 7 a time for the year-month
        /// box, 11–17 into txs[13]–txs[19], and 18 the adjustment. Non-numeric text in a numeric
        /// slot makes Convert throw.
        /// </summary>
        public void ShowWindow(string[] dats)
        {
            // Called before any fee lookup on this form; ShowAdd does the same.
            FeeBox.SetTmpCfgNow(false);

            // Edit mode hides the save-and-new button here and the panel1 picker further down.
            bns[FormSeatCarP_BN5].Visible = false;
            snoIdx = Convert.ToInt32(dats[FormSeatCarP_BN0]);
            int optn = Convert.ToInt32(dats[FormSeatCarP_BN0]);
            txs[FormSeatCarP_TX0].Text = dats[FormSeatCarP_TX3];
            txs[FormSeatCarP_TX1].Text = dats[FormSeatCarP_TX3];
            txs[FormSeatCarP_TX2].Text = "公有車位";
            // optP1 is set to 1 to match the text just written into txs[2].
            optP1 = 1;
            optP2 = Convert.ToInt32(dats[FormSeatCarP_TX2]);
            // A value outside 0–3 leaves txs[3] showing whatever it held before.
            switch (optP2)
            {
                case FormSeatCarP_TX0:
                    txs[FormSeatCarP_TX3].Text = "平面一般";
                    break;
                case FormSeatCarP_TX1:
                    txs[FormSeatCarP_TX3].Text = "平面子母";
                    break;
                case FormSeatCarP_TX2:
                    txs[FormSeatCarP_TX3].Text = "機械升降";
                    break;
                case FormSeatCarP_TX3:
                    txs[FormSeatCarP_TX3].Text = "機械循環";
                    break;
                default:
                    break;
            }
            optP3 = FormSeatCarP_TX0;
            txs[FormSeatCarP_TX4].Text = "開始使用";
            // An empty or negative slot 4 means no household, so the code box is cleared and
            // hhnIdx becomes -1. Otherwise the id is turned into its code for display.
            if (dats[FormSeatCarP_TX4] == "")
            {
                txs[FormSeatCarP_TX5].Text = "";
                hhnIdx = -1;
            }
            else if (Convert.ToInt32(dats[FormSeatCarP_TX4]) < 0)
            {
                txs[FormSeatCarP_TX5].Text = "";
                hhnIdx = -1;
            }
            else
            {
                txs[FormSeatCarP_TX5].Text = SqliteFunc.GetHouseTagFormID(Convert.ToInt32(dats[FormSeatCarP_TX4]));
                hhnIdx = Convert.ToInt32(dats[FormSeatCarP_TX4]);
            }
            txs[FormSeatCarP_TX8].Text = dats[FormSeatCarP_TX18];
            txs[FormSeatCarP_TX9].Text = dats[FormSeatCarP_TX5];
            txs[FormSeatCarP_TX10].Text = dats[FormSeatCarP_TX6];

            // The base fee is keyed by slots 1 and 2. If the assignment to txs[8] above changed
            // its text, the handler already ran with the previous taxNoPlus, so the total is
            // computed again here with the new value.
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(Convert.ToInt32(dats[FormSeatCarP_TX1]), Convert.ToInt32(dats[FormSeatCarP_TX2])));

            double t1 = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatCarP_TX8].Text);
            // A negative total is also written to the error log with code 103.
            if(t1 < 0)
            {
                txs[FormSeatCarP_TX11].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
                txs[FormSeatCarP_TX11].Text = t1.ToString();

            // Slot 7 is converted by TimeToRocYM for display.
            txs[FormSeatCarP_TX12].Text = SqlFunc.TimeToRocYM(dats[FormSeatCarP_TX7]);

            txs[FormSeatCarP_TX13].Text = dats[FormSeatCarP_TX11];
            txs[FormSeatCarP_TX14].Text = dats[FormSeatCarP_TX12];
            txs[FormSeatCarP_TX15].Text = dats[FormSeatCarP_TX13];
            txs[FormSeatCarP_TX16].Text = dats[FormSeatCarP_TX14];
            txs[FormSeatCarP_TX17].Text = dats[FormSeatCarP_TX15];
            txs[FormSeatCarP_TX18].Text = dats[FormSeatCarP_TX16];
            txs[FormSeatCarP_TX19].Text = dats[FormSeatCarP_TX17];

            bns[FormSeatCarP_TX1].Visible = false;

            // The form is placed at a fixed screen point, then shown and raised above other
            // windows.
            this.Location = new Point(479, 300);
            base.Show();
            this.BringToFront();
        }
        /// <summary>
        /// Resets every field for a new space. snoIdx becomes -1 so SaveData stores a new row; the
        /// public kind, type 0 and in-use state are chosen; there is no household; and txs[12] gets
        /// GetRocYM(-1).
        /// </summary>
        public void ShowAdd()
        {
            FeeBox.SetTmpCfgNow(false);

            bns[FormSeatCarP_BN5].Visible = true;
            snoIdx = -1;
            txs[FormSeatCarP_TX0].Text = "";
            txs[FormSeatCarP_TX1].Text = "";
            txs[FormSeatCarP_TX2].Text = "公有車位";
            optP1 = 1;
            optP2 = 0;
            txs[FormSeatCarP_TX3].Text = "平面一般";
            optP3 = FormSeatCarP_TX0;
            txs[FormSeatCarP_TX4].Text = "開始使用";
            txs[FormSeatCarP_TX5].Text = "";
            hhnIdx = -1;
            txs[FormSeatCarP_TX6].Text = "";
            txs[FormSeatCarP_TX7].Text = "";
            txs[FormSeatCarP_TX8].Text = "";
            txs[FormSeatCarP_TX9].Text = "";
            txs[FormSeatCarP_TX10].Text = "";

            // The int fee is shown as the total without an adjustment, since txs[8] was just
            // cleared. SeatFeeAcc below sets taxNoPlus and recomputes the same value.
            int t1 = FeeBox.GetCfgSeatFee(optP1, optP2);
            if (t1 < 0)
            {
                txs[FormSeatCarP_TX11].Text = "設定錯誤";
                ErrorFunc.LogError("車位不屬於任何租金!!", 103);
            }
            else
                txs[FormSeatCarP_TX11].Text = t1.ToString();

            txs[FormSeatCarP_TX12].Text = SqlFunc.GetRocYM(-1);

            txs[FormSeatCarP_TX13].Text = "";
            txs[FormSeatCarP_TX14].Text = "";
            txs[FormSeatCarP_TX15].Text = "";
            txs[FormSeatCarP_TX16].Text = "";
            txs[FormSeatCarP_TX17].Text = "";
            txs[FormSeatCarP_TX18].Text = "";
            txs[FormSeatCarP_TX19].Text = "";
            SeatFeeAcc();

            // Add mode offers the own/public picker, alongside the save-and-new button made
            // visible above.
            bns[FormSeatCarP_TX1].Visible = true;

            this.Location = new Point(479, 300);
            base.Show();
            this.BringToFront();
        }

        /// <summary>
        /// t is the index string given in SetEvent; arp is not read here.
        /// </summary>
        private void BnAcc(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormSeatCarP_BN0:
                    this.Location = new Point(10000, 0);
                    break;
                case FormSeatCarP_BN1:
                    panel1.Location = new Point(226, 95);
                    break;
                case FormSeatCarP_BN2:
                    panel2.Location = new Point(226, 106);
                    break;
                case FormSeatCarP_BN3:
                    panel3.Location = new Point(226, 196);
                    break;
                case FormSeatCarP_BN4://"編輯完成"
                    {
                        // The form is parked only when SaveData succeeds. On failure it stays
                        // open, with the alert already shown.
                        int t0 = this.SaveData();
                        if (t0 > 0)
                            this.Location = new Point(10000, 0);
                    }
                    break;
                case FormSeatCarP_BN5://"再增新一"
                    {
                        // After a successful save, ShowAdd clears the form for the next space and
                        // resets snoIdx to -1.
                        int t0 = this.SaveData();
                        if (t0 > 0)
                        {
                            this.ShowAdd();
                        }
                    }
                    break;
                case FormSeatCarP_BN6://"收款記錄"
                    // Opens the payment history for snoIdx, which in add mode before any save is
                    // -1.
                    FormPayList.ShowSeat("汽車位繳費記錄", snoIdx);
                    break;
                case FormSeatCarP_BN7:
                    {
                        // A negative id means the typed code is unknown, and the alert quotes it.
                        // Otherwise the household form opens for that id.
                        int t1 = SqliteFunc.GetHouseIDFormTag(txs[FormSeatCarP_TX5].Text);
                        if (t1 < 0)
                        {
                            var msg = "查無此戶號!! [ " + txs[FormSeatCarP_TX5].Text + " ]";
                            FormAlert.Show(msg, true);
                        }
                        else
                        {
                            FormHouseAdd.ShowWindow(t1);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Accepts digits, '.' and backspace; every other key is swallowed.
        /// </summary>
        private void FormSeatCarP_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8)
                || (e.KeyChar == '.'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Accepts ASCII letters, digits, '-', '.', '/' and backspace.
        /// </summary>
        private void FormSeatCarP_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                    || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar == '-') || (e.KeyChar == 8) || (e.KeyChar == '.') || (e.KeyChar == '/'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Accepts year-month characters: digits, '.', '/' and backspace.
        /// </summary>
        private void FormSeatCarP_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8)
                || (e.KeyChar == '.') || (e.KeyChar == '/'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// Accepts the same characters as FormSeatCarP_OnlyEngNumKeyPress.
        /// </summary>
        private void FormSeatCarP_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                    || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar == '-') || (e.KeyChar == 8) || (e.KeyChar == '.') || (e.KeyChar == '/'))
                e.Handled = false;
            else
                e.Handled = true;
        }

        /// <summary>
        /// The SelectNextControl arguments mean forward, tab stops only, nested controls included,
        /// and wrap to the first control after the last.
        /// </summary>
        private void FormSeatCarP_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Each choice parks its panel, stores the option and updates the matching text box.
        /// Choices that touch optP1 or optP2 recompute the fee. mdf is set only when the value
        /// really changed, and only then does the alert remind the user to confirm with the save
        /// button.
        /// </summary>
        private void BnAcc2(string t, string arp)
        {
            bool mdf = false;
            switch (Convert.ToInt32(t))
            {
                case FormSeatCarP_BN0://"改為 自有車位"
                    {
                        // Choosing own hands the record to FormSeatCar. This form is parked, the
                        // other form is created once and kept in GlobalState, and it opens blank
                        // for a new space or loaded through GetSeatOneInfo for an existing one.
                        if(optP1 != 0)
                            mdf = true;

                        panel1.Location = new Point(10000, 0);
                        optP1 = FormSeatCarP_TX0;
                        txs[FormSeatCarP_TX2].Text = "自有車位";
                        SeatFeeAcc();
                        this.Location = new Point(10000, 0);
                        if (GlobalState.formSeatCar == null)
                            GlobalState.formSeatCar = new FormSeatCar();

                        if (snoIdx < 0)
                        {
                            GlobalState.formSeatCar.ShowAdd();
                        }
                        else
                        {
                            string[] dats = SqliteFunc.GetSeatOneInfo(snoIdx);
                            GlobalState.formSeatCar.ShowWindow(dats);
                        }
                        if(mdf)
                            FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                case FormSeatCarP_TX1://"改為 公有車位"
                    {
                        // Same flow for the public choice, but this form stays open.
                        if(optP1 != FormSeatCarP_TX1) mdf = true;

                        panel1.Location = new Point(10000, 0);
                        optP1 = FormSeatCarP_TX1;
                        txs[FormSeatCarP_TX2].Text = "公有車位";
                        SeatFeeAcc();
                        if(mdf)
                            FormAlert.Show("自有公有已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                case FormSeatCarP_TX2://"設置為 平面 1"
                    {
                        // Case labels 2–5 map to optP2 values 0–3 in order. Each one recomputes
                        // the fee, because the type is part of the FeeBox lookup key.
                        if(optP2 != 0)
                            mdf = true;

                        panel2.Location = new Point(10000, 0);
                        optP2 = FormSeatCarP_TX0;
                        txs[FormSeatCarP_TX3].Text = "平面一般";
                        SeatFeeAcc();
                        if(mdf)
                            FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                case FormSeatCarP_TX3://"設置為 平面 2"
                    {
                        if(optP2 != FormSeatCarP_TX1) mdf = true;

                        panel2.Location = new Point(10000, 0);
                        optP2 = FormSeatCarP_TX1;
                        txs[FormSeatCarP_TX3].Text = "平面子母";
                        SeatFeeAcc();
                        if(mdf)
                            FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                case FormSeatCarP_TX4:
                    {
                        if(optP2 != 2) mdf = true;

                        panel2.Location = new Point(10000, 0);
                        optP2 = FormSeatCarP_TX2;
                        txs[FormSeatCarP_TX3].Text = "機械升降";
                        SeatFeeAcc();
                        if(mdf)
                            FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                case FormSeatCarP_TX5:
                    {
                        if(optP2 != 3) mdf = true;

                        panel2.Location = new Point(10000, 0);
                        optP2 = FormSeatCarP_TX3;
                        txs[FormSeatCarP_TX3].Text = "機械循環";
                        SeatFeeAcc();
                        if(mdf)
                            FormAlert.Show("車位類型已修改，確定修改請按編輯完成!!", true);
                    }
                    break;
                // The use state in optP3 is not part of the fee key, so these cases skip
                // SeatFeeAcc and the change alert.
                case FormSeatCarP_TX6:
                    panel3.Location = new Point(10000, 0);
                    optP3 = FormSeatCarP_TX0;
                    txs[FormSeatCarP_TX4].Text = "開始使用";
                    break;
                case FormSeatCarP_TX7:
                    panel3.Location = new Point(10000, 0);
                    optP3 = FormSeatCarP_TX1;
                    txs[FormSeatCarP_TX4].Text = "停止使用";
                    break;
            }
        }

        /// <summary>
        /// Recomputes taxNoPlus from the current options and redisplays the total. The arithmetic
        /// matches FormSeatCarPTaxChange_TextChanged1 and CheckSave, so all three must change
        /// together.
        /// </summary>
        private void SeatFeeAcc()
        {
            taxNoPlus = Convert.ToDouble(FeeBox.GetCfgSeatFee(optP1, optP2));
            double t1 = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatCarP_TX8].Text);
            if (t1 < 0)
                txs[FormSeatCarP_TX11].Text = "設定錯誤";
            else
                txs[FormSeatCarP_TX11].Text = t1.ToString();

        }

        /// <summary>
        /// Returns -1 at the first failed rule and 1 when all pass. A number is required, and fee
        /// plus adjustment must not be negative. An unknown household code needs the user's Yes to
        /// go on, and the code is then saved as typed.
        /// </summary>
        private int CheckSave()
        {
            if (txs[FormSeatCarP_TX1].Text.Length <= 0)
            {
                FormAlert.Show("車位號碼不可空白!!", true);
                return -1;
            }

            double t = taxNoPlus + SqlFunc.GetNumDoubleNoErr(txs[FormSeatCarP_TX8].Text);
            if (t < 0)
            {
                FormAlert.Show("租金不可小於零!!", true);
                return -1;
            }

            if (txs[FormSeatCarP_TX5].Text.Length > 0)
            {
                if (!SqliteFunc.CheckHhn(txs[FormSeatCarP_TX5].Text))
                {
                    if (FormAlert.Show("無戶號 或 此戶號不存在!! 確定不設定戶號嗎?", false) == DialogResult.No)
                        return -1;
                }
            }

            // Once either date box has text, both are checked with IsRocYM, so an empty box beside
            // a filled one is checked as well.
            if (txs[FormSeatCarP_TX6].Text.Length > 0 || txs[FormSeatCarP_TX7].Text.Length > 0)
            {
                if (!SqlFunc.IsRocYM(txs[FormSeatCarP_TX6].Text))
                    FormAlert.Show("租約開始格式錯誤!!", true);
                if (!SqlFunc.IsRocYM(txs[FormSeatCarP_TX7].Text))
                {
                    FormAlert.Show("租約到期格式錯誤!!", true);
                    return -1;
                }
            }

            // The household form is refreshed once the checks pass, before the store itself.
            FormHouseAdd.RefreshShow();
            return 1;
        }
        /// <summary>
        /// Returns 1 on success and -1 on any failure, each failure having shown its alert. The 16
        /// slots are: id, number, three options, household code, two lease dates, adjustment, note
        /// from txs[19], then txs[13]–txs[18].
        /// </summary>
        private int SaveData()
        {
            if (CheckSave() < 0)
                return -1;

            string[] sqlParas = new string[16];
            sqlParas[FormSeatCarP_TX0] = snoIdx.ToString();
            sqlParas[FormSeatCarP_TX1] = txs[FormSeatCarP_TX1].Text;
            sqlParas[FormSeatCarP_TX2] = optP1.ToString();
            sqlParas[FormSeatCarP_TX3] = optP2.ToString();
            sqlParas[FormSeatCarP_TX4] = optP3.ToString();
            sqlParas[FormSeatCarP_TX5]= txs[FormSeatCarP_TX5].Text;
            sqlParas[FormSeatCarP_TX6] = txs[FormSeatCarP_TX6].Text;
            sqlParas[FormSeatCarP_TX7] = txs[FormSeatCarP_TX7].Text;
            sqlParas[FormSeatCarP_TX8] = txs[FormSeatCarP_TX8].Text;
            sqlParas[FormSeatCarP_TX9] = txs[FormSeatCarP_TX19].Text;
            sqlParas[FormSeatCarP_TX10] = txs[FormSeatCarP_TX13].Text;
            sqlParas[FormSeatCarP_TX11] = txs[FormSeatCarP_TX14].Text;
            sqlParas[FormSeatCarP_TX12] = txs[FormSeatCarP_TX15].Text;
            sqlParas[FormSeatCarP_TX13] = txs[FormSeatCarP_TX16].Text;
            sqlParas[FormSeatCarP_TX14] = txs[FormSeatCarP_TX17].Text;
            sqlParas[FormSeatCarP_TX15] = txs[FormSeatCarP_TX18].Text;

            // -1 means a duplicate number, another negative value means any other failure, and a
            // non-negative value is the stored id.
            int ret = SqliteFunc.SaveSeatCarP(sqlParas);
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

            // Other views are told about the change only after a successful store.
            FormHouseAdd.ForceRefreshNext();

            FormCar.UpdateWeb();
            PanelRight.UpdateInfo(-1);

            return 1;
        }
        /// <summary>
        /// Calls SeatSignDown with false. The form is parked on success, the returned message is
        /// shown either way, and the car HTML view is refreshed.
        /// </summary>
        private void SeatDownNow()
        {
            string msg = "";
            int ret = SqliteFunc.SeatSignDown(snoIdx, false, out msg);
            if (ret > 0)
                this.Location = new Point(10000, 0);

            FormAlert.Show(msg, true);
            FormCar.SUpdateHtml();
        }
        /// <summary>
        /// Same as SeatDownNow, but passes true to SeatSignDown.
        /// </summary>
        private void SeatDownLast()
        {
            string msg = "";
            int ret = SqliteFunc.SeatSignDown(snoIdx, true, out msg);
            if (ret > 0)
                this.Location = new Point(10000, 0);
            FormAlert.Show(msg, true);
            FormCar.SUpdateHtml();
        }

        /// <summary>
        /// Needs a household code in txs[5]. On failure the returned message is shown as an alert;
        /// on success the form is parked, the message is shown and the car HTML view is refreshed.
        /// </summary>
        private void SeatUp()
        {
            string msg = "";
            string hhn = txs[FormSeatCarP_TX5].Text;

            if (hhn.Length == 0)
            {
                FormAlert.Show("請先輸入戶號!!", true);
                return;
            }
            int ret = SqliteFunc.SeatSignUp(snoIdx, hhn, out msg);
            if (ret < 0)
            {
                FormAlert.Show(msg, true);
            }
            else
            {
                this.Location = new Point(10000, 0);
                FormAlert.ShowMsg(msg, true);
                FormCar.SUpdateHtml();
            }
        }

        /// <summary>
        /// 清除任何使用的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel1.Location = new System.Drawing.Point(226, 95);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(188, 102);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_4;
            this.panel2.Location = new System.Drawing.Point(226, 106);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(188, 186);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::TalmeRio.Properties.Resources.ico_back_2;
            this.panel3.Location = new System.Drawing.Point(226, 196);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(188, 102);
            this.panel3.TabIndex = 2;
            // 
            // FormSeatCarP
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.car_back1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(962, 439);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormSeatCarP";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "公設汽車位";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
