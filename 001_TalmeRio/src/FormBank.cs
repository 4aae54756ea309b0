/*
 * Shows a borderless child window for editing ten records keyed 1 to 10, laid out as one row per
 * record. Each row has two toggle image buttons, three plain text boxes and a pair of value boxes,
 * and three total boxes sit along the bottom. ShowWindow creates the single shared instance on
 * first use, and every call reloads all rows from SqliteFunc through Panel1BankEdit before showing
 * the form. Editing the first box of any value pair reruns Panel1BankSumRefresh, which compares
 * the current sum of those boxes with the sum loaded at open time. The save button packs each row
 * into a six-string array, writes all ten through SqliteFunc and, on success, passes the new sum
 * to PanelRight and hides the form; the close button only hides it, so the instance and its
 * controls are reused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormBank : Form
    {
        //.:静态单一:.
        public static FormBank Core;

        //.变量空间.
        int[] goldLasts = new int[10];
        /// <summary>
        /// goldRaw holds column 5 of each record as read by Panel1BankEdit, with index 0 to 9
        /// standing for keys 1 to 10. Panel1BankSumRefresh sums it as the fixed baseline, because
        /// the boxes that show the same values can be edited. goldLasts above it holds column 6 in
        /// the same order and is only summed during loading.
        /// </summary>
        int[] goldRaw = new int[10];

        //.::::纯粹作图::::.

        //.:参数界面[FormThg]:.
        //图片按钮
        private ImgBn[] bnsBank;
        /// <summary>
        /// These constants index bnsBank and also serve as the case labels in BnAccBank. 0 is the
        /// close button, 1 to 10 are the first button column (row k uses index 1+k), 11 to 20 are
        /// the second column (row k uses index 11+k), and 21 is the save button. FastOver,
        /// Panel1BankEdit and Panel1BankSave compute these indices as i+1 and i+11, so renumbering
        /// them means changing those loops as well.
        /// </summary>
        const Int32 FormInComeMain_BNBank0 = 0;
        const Int32 FormInComeMain_BNBank1 = 1;
        const Int32 FormInComeMain_BNBank2 = 2;
        const Int32 FormInComeMain_BNBank3 = 3;
        const Int32 FormInComeMain_BNBank4 = 4;
        const Int32 FormInComeMain_BNBank5 = 5;
        const Int32 FormInComeMain_BNBank6 = 6;
        const Int32 FormInComeMain_BNBank7 = 7;
        const Int32 FormInComeMain_BNBank8 = 8;
        const Int32 FormInComeMain_BNBank9 = 9;
        const Int32 FormInComeMain_BNBank10 = 10;
        const Int32 FormInComeMain_BNBank11 = 11;
        const Int32 FormInComeMain_BNBank12 = 12;
        const Int32 FormInComeMain_BNBank13 = 13;
        const Int32 FormInComeMain_BNBank14 = 14;
        const Int32 FormInComeMain_BNBank15 = 15;
        const Int32 FormInComeMain_BNBank16 = 16;
        const Int32 FormInComeMain_BNBank17 = 17;
        const Int32 FormInComeMain_BNBank18 = 18;
        const Int32 FormInComeMain_BNBank19 = 19;
        const Int32 FormInComeMain_BNBank20 = 20;
        const Int32 FormInComeMain_BNBank21 = 21;

        //文本监视
        private TextBox[] txsBank;
        /// <summary>
        /// These constants index txsBank. Boxes 0 to 29 come three per row (row k uses 3k, 3k+1 and
        /// 3k+2). Boxes 30 to 49 come in pairs (row k uses 30+2k and 31+2k). Boxes 50, 51 and 52
        /// hold the totals. InitBank also uses FormInComeMain_TXBank22 as the length of bnsBank,
        /// and its value 22 is exactly the number of button slots, 0 to 21.
        /// </summary>
        const Int32 FormInComeMain_TXBank0 = 0;
        const Int32 FormInComeMain_TXBank1 = 1;
        const Int32 FormInComeMain_TXBank2 = 2;
        const Int32 FormInComeMain_TXBank3 = 3;
        const Int32 FormInComeMain_TXBank4 = 4;
        const Int32 FormInComeMain_TXBank5 = 5;
        const Int32 FormInComeMain_TXBank6 = 6;
        const Int32 FormInComeMain_TXBank7 = 7;
        const Int32 FormInComeMain_TXBank8 = 8;
        const Int32 FormInComeMain_TXBank9 = 9;
        const Int32 FormInComeMain_TXBank10 = 10;
        const Int32 FormInComeMain_TXBank11 = 11;
        const Int32 FormInComeMain_TXBank12 = 12;
        const Int32 FormInComeMain_TXBank13 = 13;
        const Int32 FormInComeMain_TXBank14 = 14;
        const Int32 FormInComeMain_TXBank15 = 15;
        const Int32 FormInComeMain_TXBank16 = 16;
        const Int32 FormInComeMain_TXBank17 = 17;
        const Int32 FormInComeMain_TXBank18 = 18;
        const Int32 FormInComeMain_TXBank19 = 19;
        const Int32 FormInComeMain_TXBank20 = 20;
        const Int32 FormInComeMain_TXBank21 = 21;
        const Int32 FormInComeMain_TXBank22 = 22;
        const Int32 FormInComeMain_TXBank23 = 23;
        const Int32 FormInComeMain_TXBank24 = 24;
        const Int32 FormInComeMain_TXBank25 = 25;
        const Int32 FormInComeMain_TXBank26 = 26;
        const Int32 FormInComeMain_TXBank27 = 27;
        const Int32 FormInComeMain_TXBank28 = 28;
        const Int32 FormInComeMain_TXBank29 = 29;
        const Int32 FormInComeMain_TXBank30 = 30;
        const Int32 FormInComeMain_TXBank31 = 31;
        const Int32 FormInComeMain_TXBank32 = 32;
        const Int32 FormInComeMain_TXBank33 = 33;
        const Int32 FormInComeMain_TXBank34 = 34;
        const Int32 FormInComeMain_TXBank35 = 35;
        const Int32 FormInComeMain_TXBank36 = 36;
        const Int32 FormInComeMain_TXBank37 = 37;
        const Int32 FormInComeMain_TXBank38 = 38;
        const Int32 FormInComeMain_TXBank39 = 39;
        const Int32 FormInComeMain_TXBank40 = 40;
        const Int32 FormInComeMain_TXBank41 = 41;
        const Int32 FormInComeMain_TXBank42 = 42;
        const Int32 FormInComeMain_TXBank43 = 43;
        const Int32 FormInComeMain_TXBank44 = 44;
        const Int32 FormInComeMain_TXBank45 = 45;
        const Int32 FormInComeMain_TXBank46 = 46;
        const Int32 FormInComeMain_TXBank47 = 47;
        const Int32 FormInComeMain_TXBank48 = 48;
        const Int32 FormInComeMain_TXBank49 = 49;
        const Int32 FormInComeMain_TXBank50 = 50;
        const Int32 FormInComeMain_TXBank51 = 51;
        const Int32 FormInComeMain_TXBank52 = 52;

        /// <summary>
        /// Builds the form in a fixed order: parent link, designer controls, scaling, then the
        /// custom buttons and boxes. InitBank adds everything to panelBank, so it must run after
        /// InitializeComponent has created that panel.
        /// </summary>
        public FormBank()
        {
            // Makes the form an MDI child of FormMain.Core. The Windows Forms setter throws if the
            // form it is given is not an MDI container.
            MdiParent = FormMain.Core;
            InitializeComponent();
            // The designer sets AutoScaleMode to Dpi, and this line replaces the design-time
            // dimensions with the configured factor from ToolFunc.
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            InitBank();
            // Puts the panel back to the designer's 1108 by 651 client size. Every hard-coded
            // coordinate in InitBank is in this space, for example the close button at x 1057 with
            // width 50 reaches x 1107.
            panelBank.Size = new Size(1108, 651);
        }
        /// <summary>
        /// This is the only public way to open the window, and it always goes through the shared
        /// instance.
        /// </summary>
        public static void ShowWindow()
        {
            // Creates the instance once and keeps it. BnAccBank and Panel1BankSave only hide the
            // form, so Core stays valid after the window disappears.
            if (Core == null) Core = new FormBank();
            // Runs on every call, not just the first, so each opening discards unsaved edits and
            // shows the stored records again.
            Core.Panel1BankEdit();
        }
        //.:丙座:.
        private void InitBank()
        {
            //.全域窗口初始化.
            bnsBank = new ImgBn[FormInComeMain_TXBank22];
            // Empties ResBox before this form's buttons are registered, so the ImgBnAdd, ImgBnRun
            // and ImgBnInit calls below work on a list that starts empty.
            ResBox.Clear();
            //class_10
            bnsBank[FormInComeMain_BNBank0] = new ImgBn("public_b1", new System.Drawing.Size(50, 28), new System.Drawing.Point(1057, 1));//关闭

            // First button column at x 31, rows at y = 60 + 49k for k = 0 to 9. Buttons are 48
            // high, so neighbouring rows are separated by 1 pixel. For example, button 4 is row k
            // = 3 at y 207, and button 10 is row 9 at y 501.
            bnsBank[FormInComeMain_BNBank1] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 60));
            bnsBank[FormInComeMain_BNBank2] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 109));
            bnsBank[FormInComeMain_BNBank3] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 158));
            bnsBank[FormInComeMain_BNBank4] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 207));
            bnsBank[FormInComeMain_BNBank5] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 256));
            bnsBank[FormInComeMain_BNBank6] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 305));
            bnsBank[FormInComeMain_BNBank7] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 354));
            bnsBank[FormInComeMain_BNBank8] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 403));
            bnsBank[FormInComeMain_BNBank9] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 452));
            bnsBank[FormInComeMain_BNBank10] = new ImgBn("bank_a3", new System.Drawing.Size(58, 48), new System.Drawing.Point(31, 501));

            // Second button column at x 90, which is 31 + 58 + 1, just right of the first column.
            // It uses the same rows, so button 11+k sits beside button 1+k; for example, buttons 3
            // and 13 share y 158.
            bnsBank[FormInComeMain_BNBank11] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 60));
            bnsBank[FormInComeMain_BNBank12] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 109));
            bnsBank[FormInComeMain_BNBank13] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 158));
            bnsBank[FormInComeMain_BNBank14] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 207));
            bnsBank[FormInComeMain_BNBank15] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 256));
            bnsBank[FormInComeMain_BNBank16] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 305));
            bnsBank[FormInComeMain_BNBank17] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 354));
            bnsBank[FormInComeMain_BNBank18] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 403));
            bnsBank[FormInComeMain_BNBank19] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 452));
            bnsBank[FormInComeMain_BNBank20] = new ImgBn("bank_a1", new System.Drawing.Size(58, 48), new System.Drawing.Point(90, 501));

            // The save button is index 21 and sits at the top right, left of the close button. It
            // has a larger size than the row buttons.
            bnsBank[FormInComeMain_BNBank21] = new ImgBn("public_b7", new System.Drawing.Size(130, 74), new System.Drawing.Point(957, 59));//保存设置

            //class_10
            bnsBank[FormInComeMain_BNBank0].SetEvent(this.BnAccBank, 0.ToString());
            // The close button is wired and registered before the row buttons, matching the index
            // order used everywhere else.
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank0]);//.注册图片按钮.

            // Each button gets the shared BnAccBank handler plus its own index as a string.
            // BnAccBank turns its first argument back into an int and switches on the same
            // constants, so the string given here must match the button's array index.
            bnsBank[FormInComeMain_BNBank1].SetEvent(this.BnAccBank, 1.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank1]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank2].SetEvent(this.BnAccBank, 2.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank2]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank3].SetEvent(this.BnAccBank, 3.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank3]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank4].SetEvent(this.BnAccBank, 4.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank4]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank5].SetEvent(this.BnAccBank, 5.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank5]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank6].SetEvent(this.BnAccBank, 6.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank6]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank7].SetEvent(this.BnAccBank, 7.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank7]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank8].SetEvent(this.BnAccBank, 8.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank8]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank9].SetEvent(this.BnAccBank, 9.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank9]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank10].SetEvent(this.BnAccBank, 10.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank10]);//.注册图片按钮.

            bnsBank[FormInComeMain_BNBank11].SetEvent(this.BnAccBank, 11.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank11]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank12].SetEvent(this.BnAccBank, 12.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank12]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank13].SetEvent(this.BnAccBank, 13.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank13]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank14].SetEvent(this.BnAccBank, 14.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank14]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank15].SetEvent(this.BnAccBank, 15.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank15]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank16].SetEvent(this.BnAccBank, 16.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank16]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank17].SetEvent(this.BnAccBank, 17.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank17]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank18].SetEvent(this.BnAccBank, 18.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank18]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank19].SetEvent(this.BnAccBank, 19.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank19]);//.注册图片按钮.
            bnsBank[FormInComeMain_BNBank20].SetEvent(this.BnAccBank, 20.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank20]);//.注册图片按钮.

            bnsBank[FormInComeMain_BNBank21].SetEvent(this.BnAccBank, 21.ToString());
            ResBox.ImgBnAdd(ref bnsBank[FormInComeMain_BNBank21]);//.注册图片按钮.


            // Called only after all 22 buttons have been registered with ResBox, and before
            // SetOnOff is applied and the buttons go onto the panel. The trailing comment on
            // ImgBnInit says it assigns the positions and images.
            ResBox.ImgBnRun("2bank.zip");//注入資源包
            ResBox.ImgBnInit();//設置圖片按鈕的位置和圖片.

            //[FormThg]class_3
            bnsBank[FormInComeMain_BNBank0].SetOnOff();
            // Buttons 0 to 20 get SetOnOff, and save button 21 does not. Of these, buttons 1 to 20
            // are the ones whose state is later set by SetOpted and SetOptNot and read back by
            // GetOnOffState.
            bnsBank[FormInComeMain_BNBank1].SetOnOff();
            bnsBank[FormInComeMain_BNBank2].SetOnOff();
            bnsBank[FormInComeMain_BNBank3].SetOnOff();
            bnsBank[FormInComeMain_BNBank4].SetOnOff();
            bnsBank[FormInComeMain_BNBank5].SetOnOff();
            bnsBank[FormInComeMain_BNBank6].SetOnOff();
            bnsBank[FormInComeMain_BNBank7].SetOnOff();
            bnsBank[FormInComeMain_BNBank8].SetOnOff();
            bnsBank[FormInComeMain_BNBank9].SetOnOff();
            bnsBank[FormInComeMain_BNBank10].SetOnOff();

            bnsBank[FormInComeMain_BNBank11].SetOnOff();
            bnsBank[FormInComeMain_BNBank12].SetOnOff();
            bnsBank[FormInComeMain_BNBank13].SetOnOff();
            bnsBank[FormInComeMain_BNBank14].SetOnOff();
            bnsBank[FormInComeMain_BNBank15].SetOnOff();
            bnsBank[FormInComeMain_BNBank16].SetOnOff();
            bnsBank[FormInComeMain_BNBank17].SetOnOff();
            bnsBank[FormInComeMain_BNBank18].SetOnOff();
            bnsBank[FormInComeMain_BNBank19].SetOnOff();
            bnsBank[FormInComeMain_BNBank20].SetOnOff();

            //.主GUI界面.
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank0]);
            // All 22 buttons, close and save included, are placed directly on panelBank, so their
            // Point values are panel coordinates.
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank1]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank2]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank3]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank4]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank5]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank6]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank7]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank8]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank9]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank10]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank11]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank12]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank13]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank14]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank15]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank16]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank17]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank18]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank19]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank20]);
            panelBank.Controls.Add(bnsBank[FormInComeMain_BNBank21]);
            //class_4
            txsBank = new TextBox[53];
            // ea is the ninth argument for each of the 30 row text boxes below. The pair and total
            // boxes pass literal values in that position instead.
            const Int32 ea = 2;
            // Row boxes use three columns: x 153 and 312 with width 150, and x 471 with width 190.
            // They sit at y = 72 + 49k, 12 pixels below the matching button row. Box 3k+j shows
            // column 2+j of record k+1. For example, row 9 uses boxes 27, 28 and 29 at y 513.
            txsBank[FormInComeMain_TXBank0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 72), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 1, 1);
            txsBank[FormInComeMain_TXBank1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 72), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 2, 1);
            txsBank[FormInComeMain_TXBank2] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 72), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 3, 0);

            txsBank[FormInComeMain_TXBank3] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 121), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 4, 1);
            txsBank[FormInComeMain_TXBank4] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 121), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 5, 1);
            txsBank[FormInComeMain_TXBank5] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 121), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 6, 0);

            txsBank[FormInComeMain_TXBank6] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 170), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 7, 1);
            txsBank[FormInComeMain_TXBank7] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 170), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 8, 1);
            txsBank[FormInComeMain_TXBank8] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 170), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 9, 0);

            txsBank[FormInComeMain_TXBank9] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 219), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 10, 1);
            txsBank[FormInComeMain_TXBank10] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 219), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 11, 1);
            txsBank[FormInComeMain_TXBank11] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 219), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 12, 0);

            txsBank[FormInComeMain_TXBank12] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 268), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 13, 1);
            txsBank[FormInComeMain_TXBank13] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 268), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 14, 1);
            txsBank[FormInComeMain_TXBank14] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 268), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 15, 0);

            txsBank[FormInComeMain_TXBank15] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 317), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 16, 1);
            txsBank[FormInComeMain_TXBank16] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 317), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 17, 1);
            txsBank[FormInComeMain_TXBank17] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 317), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 18, 0);

            txsBank[FormInComeMain_TXBank18] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 366), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 19, 1);
            txsBank[FormInComeMain_TXBank19] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 366), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 20, 1);
            txsBank[FormInComeMain_TXBank20] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 366), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 21, 0);

            txsBank[FormInComeMain_TXBank21] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 415), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 22, 1);
            txsBank[FormInComeMain_TXBank22] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 415), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 23, 1);
            txsBank[FormInComeMain_TXBank23] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 415), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 24, 0);

            txsBank[FormInComeMain_TXBank24] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 464), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 25, 1);
            txsBank[FormInComeMain_TXBank25] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 464), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 26, 1);
            txsBank[FormInComeMain_TXBank26] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 464), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 27, 0);

            txsBank[FormInComeMain_TXBank27] = ToolUI.MakeTextBox(new Size(150, 1), new Point(153, 513), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 28, 1);
            txsBank[FormInComeMain_TXBank28] = ToolUI.MakeTextBox(new Size(150, 1), new Point(312, 513), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 6, 29, 1);
            txsBank[FormInComeMain_TXBank29] = ToolUI.MakeTextBox(new Size(190, 1), new Point(471, 513), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, ea, 20, 30, 0);


            // Value pairs use x 673 and x 832. Box 30+2k, at y 71 + 49k, shows column 5 and feeds
            // the totals; box 31+2k, at y 64 + 49k, shows column 7. For example, row 2 uses boxes
            // 34 and 35 at y 169 and 162.
            txsBank[FormInComeMain_TXBank30] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 71), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank31] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 64), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank32] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 120), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank33] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 113), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank34] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 169), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank35] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 162), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank36] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 218), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank37] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 211), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank38] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 267), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank39] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 260), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank40] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 316), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank41] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 309), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank42] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 365), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank43] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 358), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank44] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 414), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank45] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 407), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank46] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 463), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank47] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 456), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            txsBank[FormInComeMain_TXBank48] = ToolUI.MakeTextBox(new Size(150, 1), new Point(673, 512), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 226, 226, 226), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank49] = ToolUI.MakeTextBox(new Size(100, 22), new Point(832, 505), Color.FromArgb(255, 92, 92, 92), Color.FromArgb(255, 218, 218, 218), 12, 1, true, true, 2, 24, 0, 0);

            // The totals row at y 592 holds box 50 (the sum loaded at open time), box 51 (the sum
            // of the current value boxes) and box 52 (the GetNumMark text of their difference).
            // Panel1BankSumRefresh rewrites all three.
            txsBank[FormInComeMain_TXBank50] = ToolUI.MakeTextBox(new Size(150, 1), new Point(464, 592), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 218, 218, 218), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank51] = ToolUI.MakeTextBox(new Size(150, 1), new Point(623, 592), Color.FromArgb(255, 250, 134, 10), Color.FromArgb(255, 218, 218, 218), 16, 2, false, false, 1, 15, 0, 0);
            txsBank[FormInComeMain_TXBank52] = ToolUI.MakeTextBox(new Size(150, 1), new Point(782, 592), Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218), 16, 2, false, false, 1, 15, 0, 0);

            // Enter handling is wired only to the first two boxes of each row, indices 3k and
            // 3k+1. The third box of each row and all boxes from 30 up keep the default key
            // behaviour.
            txsBank[FormInComeMain_TXBank0].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank1].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank3].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank4].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank6].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank7].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank9].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank10].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank12].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank13].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank15].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank16].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank18].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank19].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank21].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank22].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank24].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank25].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank27].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsBank[FormInComeMain_TXBank28].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);

            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank0]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank1]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank2]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank3]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank4]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank5]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank6]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank7]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank8]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank9]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank10]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank11]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank12]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank13]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank14]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank15]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank16]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank17]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank18]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank19]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank20]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank21]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank22]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank23]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank24]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank25]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank26]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank27]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank28]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank29]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank30]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank31]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank32]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank33]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank34]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank35]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank36]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank37]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank38]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank39]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank40]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank41]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank42]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank43]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank44]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank45]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank46]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank47]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank48]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank49]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank50]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank51]);
            panelBank.Controls.Add(txsBank[FormInComeMain_TXBank52]);
            // Only the even boxes 30 to 48 trigger a total refresh. Changes to the odd boxes or to
            // boxes 0 to 29 leave boxes 50 to 52 untouched until the next even-box change.
            txsBank[FormInComeMain_TXBank30].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank32].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank34].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank36].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank38].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank40].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank42].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank44].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank46].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            txsBank[FormInComeMain_TXBank48].TextChanged += new EventHandler(FormInComeMain_TextChanged);
            // Sets both per-row arrays to zero before any record is loaded, so a refresh fired
            // before the first load sums to a goldRaw total of 0.
            for (int iLoop = 0; iLoop < 10; iLoop++)
            {
                goldLasts[iLoop] = 0;
                goldRaw[iLoop] = 0;
            }
        }
        /// <summary>
        /// Every text change on a value box recomputes all three totals. This includes the
        /// programmatic Text assignments in Panel1BankEdit, not just typing.
        /// </summary>
        private void FormInComeMain_TextChanged(object sender, EventArgs e)
        {
            Panel1BankSumRefresh();
        }
        //.:参数界面丁座:.
        private void FormInComeMain_EnterKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key is handled; every other key passes through to the box unchanged.
            if (e.KeyCode == Keys.Return)
            {
                // Moves focus forward to the next tab stop, searching nested controls and wrapping
                // at the end, so pressing Enter in the last wired box moves back toward the start.
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        //.[FormThg]:.
        private void BnAccBank(string t, string arp)
        {
            // t is the index string supplied through SetEvent. Convert.ToInt32 throws
            // FormatException if it is not numeric, and an index with no matching case does
            // nothing.
            switch (Convert.ToInt32(t))
            {
                case FormInComeMain_BNBank0:
                    // Hides rather than closes, so the shared instance survives. The next
                    // ShowWindow call reloads the stored data, which drops any unsaved edits.
                    this.Hide();
                    break;
                case FormInComeMain_BNBank1:
                    // Turns the clicked first-column button off when FastOver reports more than
                    // four first-column buttons at state 1. For example, if buttons 1, 2, 4 and 5
                    // are on and button 6 also reports on, the count reaches 5 and button 6 is
                    // switched off.
                    if (FastOver()) bnsBank[FormInComeMain_BNBank1].SetOptNot();
                    break;
                case FormInComeMain_BNBank2:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank2].SetOptNot();
                    break;
                case FormInComeMain_BNBank3:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank3].SetOptNot();
                    break;
                case FormInComeMain_BNBank4:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank4].SetOptNot();
                    break;
                case FormInComeMain_BNBank5:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank5].SetOptNot();
                    break;
                case FormInComeMain_BNBank6:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank6].SetOptNot();
                    break;
                case FormInComeMain_BNBank7:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank7].SetOptNot();
                    break;
                case FormInComeMain_BNBank8:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank8].SetOptNot();
                    break;
                case FormInComeMain_BNBank9:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank9].SetOptNot();
                    break;
                case FormInComeMain_BNBank10:
                    if (FastOver()) bnsBank[FormInComeMain_BNBank10].SetOptNot();
                    break;
                case FormInComeMain_BNBank11:
                    break;
                case FormInComeMain_BNBank12:
                    break;
                case FormInComeMain_BNBank13:
                    break;
                case FormInComeMain_BNBank14:
                    break;
                case FormInComeMain_BNBank15:
                    break;
                case FormInComeMain_BNBank16:
                    break;
                case FormInComeMain_BNBank17:
                    break;
                case FormInComeMain_BNBank18:
                    break;
                case FormInComeMain_BNBank19:
                    break;
                case FormInComeMain_BNBank20:
                    break;
                case FormInComeMain_BNBank21:
                    // Saving also hides the form, but only when the write succeeds.
                    Panel1BankSave();
                    break;
            }
        }
        /// <summary>
        /// Counts the first-column buttons, indices 1 to 10, whose GetOnOffState is 1. It returns
        /// true as soon as the count exceeds 4, and false if it never gets past 4.
        /// </summary>
        private bool FastOver()
        {
            Int32 indexS = 0;
            for (Int32 i = 0; i < 10; i++)
            {
                // i+1 maps loop index 0 to 9 onto button indices 1 to 10. Buttons 11 to 20 are not
                // counted.
                if (bnsBank[i + 1].GetOnOffState() == 1) indexS++;
                // The check inside the loop stops at the fifth on-state button found. For example,
                // with buttons 1, 3, 5, 7 and 9 on, it returns true at i = 8 without looking at
                // button 10.
                if (indexS > 4) return true;
            }
            return false;
        }
        //入口
        public void Panel1BankEdit()
        {
            // Expects keys 1 to 10, each with at least eight strings, since indices 0 to 7 are
            // read below. A missing key makes the Dictionary indexer throw KeyNotFoundException,
            // and a shorter array throws IndexOutOfRangeException.
            Dictionary<Int32, String[]> iDicTemp = SqliteFunc.GetInComeBanksInfo();
            // Record k+1 fills row boxes 3k, 3k+1 and 3k+2 from its columns 2, 3 and 4, the same
            // slots that Panel1BankSave reads back.
            txsBank[FormInComeMain_TXBank0].Text = iDicTemp[1][2];
            txsBank[FormInComeMain_TXBank1].Text = iDicTemp[1][3];
            txsBank[FormInComeMain_TXBank2].Text = iDicTemp[1][4];

            txsBank[FormInComeMain_TXBank3].Text = iDicTemp[2][2];
            txsBank[FormInComeMain_TXBank4].Text = iDicTemp[2][3];
            txsBank[FormInComeMain_TXBank5].Text = iDicTemp[2][4];

            txsBank[FormInComeMain_TXBank6].Text = iDicTemp[3][2];
            txsBank[FormInComeMain_TXBank7].Text = iDicTemp[3][3];
            txsBank[FormInComeMain_TXBank8].Text = iDicTemp[3][4];

            txsBank[FormInComeMain_TXBank9].Text = iDicTemp[4][2];
            txsBank[FormInComeMain_TXBank10].Text = iDicTemp[4][3];
            txsBank[FormInComeMain_TXBank11].Text = iDicTemp[4][4];

            txsBank[FormInComeMain_TXBank12].Text = iDicTemp[5][2];
            txsBank[FormInComeMain_TXBank13].Text = iDicTemp[5][3];
            txsBank[FormInComeMain_TXBank14].Text = iDicTemp[5][4];

            txsBank[FormInComeMain_TXBank15].Text = iDicTemp[6][2];
            txsBank[FormInComeMain_TXBank16].Text = iDicTemp[6][3];
            txsBank[FormInComeMain_TXBank17].Text = iDicTemp[6][4];

            txsBank[FormInComeMain_TXBank18].Text = iDicTemp[7][2];
            txsBank[FormInComeMain_TXBank19].Text = iDicTemp[7][3];
            txsBank[FormInComeMain_TXBank20].Text = iDicTemp[7][4];

            txsBank[FormInComeMain_TXBank21].Text = iDicTemp[8][2];
            txsBank[FormInComeMain_TXBank22].Text = iDicTemp[8][3];
            txsBank[FormInComeMain_TXBank23].Text = iDicTemp[8][4];

            txsBank[FormInComeMain_TXBank24].Text = iDicTemp[9][2];
            txsBank[FormInComeMain_TXBank25].Text = iDicTemp[9][3];
            txsBank[FormInComeMain_TXBank26].Text = iDicTemp[9][4];

            txsBank[FormInComeMain_TXBank27].Text = iDicTemp[10][2];
            txsBank[FormInComeMain_TXBank28].Text = iDicTemp[10][3];
            txsBank[FormInComeMain_TXBank29].Text = iDicTemp[10][4];

            //控制区

            txsBank[FormInComeMain_TXBank30].Text = iDicTemp[1][5];
            // Each even-box assignment here (box 30 just above, then 32 to 48) raises TextChanged
            // when the text actually changes. That runs Panel1BankSumRefresh during loading
            // against goldRaw from the previous load, or zeros the first time. The totals written
            // then are overwritten after the loop below.
            txsBank[FormInComeMain_TXBank31].Text = iDicTemp[1][7];

            txsBank[FormInComeMain_TXBank32].Text = iDicTemp[2][5];
            txsBank[FormInComeMain_TXBank33].Text = iDicTemp[2][7];

            txsBank[FormInComeMain_TXBank34].Text = iDicTemp[3][5];
            txsBank[FormInComeMain_TXBank35].Text = iDicTemp[3][7];

            txsBank[FormInComeMain_TXBank36].Text = iDicTemp[4][5];
            txsBank[FormInComeMain_TXBank37].Text = iDicTemp[4][7];

            txsBank[FormInComeMain_TXBank38].Text = iDicTemp[5][5];
            txsBank[FormInComeMain_TXBank39].Text = iDicTemp[5][7];

            txsBank[FormInComeMain_TXBank40].Text = iDicTemp[6][5];
            txsBank[FormInComeMain_TXBank41].Text = iDicTemp[6][7];

            txsBank[FormInComeMain_TXBank42].Text = iDicTemp[7][5];
            txsBank[FormInComeMain_TXBank43].Text = iDicTemp[7][7];

            txsBank[FormInComeMain_TXBank44].Text = iDicTemp[8][5];
            txsBank[FormInComeMain_TXBank45].Text = iDicTemp[8][7];

            txsBank[FormInComeMain_TXBank46].Text = iDicTemp[9][5];
            txsBank[FormInComeMain_TXBank47].Text = iDicTemp[9][7];

            txsBank[FormInComeMain_TXBank48].Text = iDicTemp[10][5];
            txsBank[FormInComeMain_TXBank49].Text = iDicTemp[10][7];
            // iR1 will be the sum of column 5 across the ten records, and iR2 the sum of column 6.
            Int32 iR1 = 0;
            Int32 iR2 = 0;
            for (Int32 i = 0; i < 10; i++)
            {
                // Column 0 controls first-column button i+1. Exactly the string "0" turns it off,
                // and any other value, including an empty string, turns it on.
                if (iDicTemp[i + 1][0] == "0")
                {
                    bnsBank[i + 1].SetOptNot();
                }
                else
                {
                    bnsBank[i + 1].SetOpted();
                }
                // Column 1 controls second-column button i+11 by the same rule.
                if (iDicTemp[i + 1][1] == "0")
                {
                    bnsBank[i + 11].SetOptNot();
                }
                else
                {
                    bnsBank[i + 11].SetOpted();
                }

                // Convert.ToInt32 returns 0 for a null string, but throws FormatException for
                // non-numeric text and OverflowException for values outside the Int32 range, which
                // would stop the load partway through.
                goldLasts[i] = Convert.ToInt32(iDicTemp[i + 1][6]);
                goldRaw[i] = Convert.ToInt32(iDicTemp[i + 1][5]);
                iR2 += goldLasts[i];
                iR1 += goldRaw[i];
            }
            //商户平准值
            txsBank[FormInComeMain_TXBank50].Text = iR1.ToString();
            // On opening, boxes 50 and 51 both show iR1, because the editable boxes have just been
            // filled with the same column 5 values, and box 52 starts at "0". The first later edit
            // to an even box replaces all three through Panel1BankSumRefresh.
            txsBank[FormInComeMain_TXBank51].Text = iR1.ToString();
            txsBank[FormInComeMain_TXBank52].Text = "0";
            SqlFunc.GetNumMark(iR1 - iR2);
            // The form is shown before it is positioned. With StartPosition set to Manual in the
            // designer, the point (406, 195) is used as given, measured in the MDI parent's client
            // area.
            this.Show();
            Location = new System.Drawing.Point(406, 195);
            BringToFront();
        }
        /// <summary>
        /// Adds goldRaw into iR1 and the parsed text of the ten editable boxes into iR2, then
        /// writes both sums and their marked difference. For example, a loaded total of 1000 and
        /// edited boxes summing to 1200 give 1000 in box 50, 1200 in box 51 and GetNumMark(200) in
        /// box 52.
        /// </summary>
        private void Panel1BankSumRefresh()
        {
            Int32 iR1 = 0;
            Int32 iR2 = 0;
            for (Int32 i = 0; i < 10; i++)
            {
                iR1 += goldRaw[i];
                // 30 + 2i picks the even boxes 30, 32 and so on up to 48; for example, i = 3 reads
                // box 36. Text in the odd boxes never enters the sum.
                iR2 += SqlFunc.GetNumIntNoErr(txsBank[FormInComeMain_TXBank30 + (i * 2)].Text);
            }
            txsBank[FormInComeMain_TXBank50].Text = iR1.ToString();
            txsBank[FormInComeMain_TXBank51].Text = iR2.ToString();
            // The difference is taken as edited minus loaded, so it is positive when the boxes now
            // add up to more than what was read from storage.
            txsBank[FormInComeMain_TXBank52].Text = SqlFunc.GetNumMark(iR2 - iR1);
        }
        //保存
        private void Panel1BankSave()
        {
            // ea is the number of plain text boxes per row, which gives both the row stride in
            // txsBank (i * 3) and the array length 2 * 3 = 6.
            const Int32 ea = 3;
            Int32 iR = 0;
            Dictionary<Int32, String[]> iDicTemp = new Dictionary<Int32, String[]>();
            for (Int32 i = 0; i < 10; i++)
            {
                String[] iDatS = new String[ea * 2];
                // iTTS is the first row box for row i. For example, row 4 uses boxes 12, 13 and
                // 14, matching where Panel1BankEdit put columns 2 to 4 of record 5.
                Int32 iTTS = i * ea;
                // Slots 0 and 1 store the two button states as integer strings, the same positions
                // that Panel1BankEdit reads back, where "0" means off.
                iDatS[0] = bnsBank[1 + i].GetOnOffState().ToString();
                iDatS[1] = bnsBank[11 + i].GetOnOffState().ToString();
                iDatS[2] = txsBank[iTTS + 0].Text;
                iDatS[3] = txsBank[iTTS + 1].Text;
                iDatS[4] = txsBank[iTTS + 2].Text;
                // Slot 5 is the last in the array and comes from even box 30 + 2i. This is the
                // same column 5 that Panel1BankEdit loads into that box.
                iDatS[5] = txsBank[(i * 2) + FormInComeMain_TXBank30].Text;
                iDicTemp.Add(i + 1, iDatS);
                // Sums with the same GetNumIntNoErr call that Panel1BankSumRefresh uses, so iR
                // matches what box 51 shows after a refresh.
                iR += SqlFunc.GetNumIntNoErr(iDatS[5]);
            }
            // A negative return from SqliteFunc means failure: an alert is shown and the form
            // stays open with the edits intact. Otherwise the summed value goes to
            // PanelRight.UpdateBankNow before the form hides.
            if (SqliteFunc.SaveInComeBanksInfo(iDicTemp) < 0) FormAlert.Show("存檔錯誤!!", true);
            else
            {
                //上电干活
                PanelRight.UpdateBankNow(iR);
                // Hidden rather than closed, so ShowWindow can reuse the same instance and will
                // reload from storage next time.
                this.Hide();
            }
        }
    }
}
