/*
 * Edits one company record in one of two layouts, payable or receivable, built as parallel sets of
 * image buttons and text boxes on a single borderless MDI child form. The constructor builds both
 * sets. ShowWindow, through SetUseCPay, blanks one set for a new record, and ShowOne loads a
 * stored record by index. The fields idxNow, optNow, opt2Now, keyDatMode and oldFullName carry
 * state from those calls to the button handlers. Save1 and Save2 copy the visible boxes into a
 * string array, check it in a fixed order and pass it to SqliteFunc.SaveCompany.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormCompanyAdd : Form
    {
        public static FormCompanyAdd Core = null;
        /// <summary>
        /// Background images for the two layouts. SetUseCPay and ShowOne use imgBacks[0] for
        /// payable and imgBacks[1] for receivable; the constructor loads them.
        /// </summary>
        private Image[] imgBacks = null;

        /// <summary>
        /// The three choice buttons inside panelOpt for the payable method. Each passes its index,
        /// as a string, to BnAccOpt.
        /// </summary>
        ImgBn[] bnsOpt;
        /// <summary>
        /// The three choice buttons inside panelOpt2 for the receivable method. Each passes its
        /// index, as a string, to BnAccOpt2.
        /// </summary>
        ImgBn[] bnsOpt2;
        /// <summary>
        /// Indices into bnsCPay. InitCPay turns each value into the string tag given to SetEvent,
        /// and BnAccCPay parses that tag back and switches on these same constants, so index, tag
        /// and case label must stay equal. In BnAccCPay, 0 closes, 1 saves, 2 calls
        /// GlobalState.ShowComPayGet, 3 deletes, 4 hides, 5 unhides and 6 opens panelOpt.
        /// </summary>
        const int FormCompanyAdd_BNCPay0 = 0;
        const int FormCompanyAdd_BNCPay1 = 1;
        const int FormCompanyAdd_BNCPay2 = 2;
        const int FormCompanyAdd_BNCPay3 = 3;
        const int FormCompanyAdd_BNCPay4 = 4;
        const int FormCompanyAdd_BNCPay5 = 5;
        const int FormCompanyAdd_BNCPay6 = 6;
        /// <summary>
        /// The payable buttons built by InitCPay. SetUseCPay and ShowOne decide which of them are
        /// visible each time the form is filled.
        /// </summary>
        ImgBn[] bnsCPay;

        /// <summary>
        /// Indices into txsCPay, whose length is FormCompanyAdd_TXCPay20 + 1, or 21. Box 0 mirrors
        /// box 1 as a title line, and box 8 holds the label of the chosen payment method.
        /// </summary>
        const int FormCompanyAdd_TXCPay0 = 0;
        const int FormCompanyAdd_TXCPay1 = 1;
        const int FormCompanyAdd_TXCPay2 = 2;
        const int FormCompanyAdd_TXCPay3 = 3;
        const int FormCompanyAdd_TXCPay4 = 4;
        const int FormCompanyAdd_TXCPay5 = 5;
        const int FormCompanyAdd_TXCPay6 = 6;
        const int FormCompanyAdd_TXCPay7 = 7;
        const int FormCompanyAdd_TXCPay8 = 8;
        const int FormCompanyAdd_TXCPay9 = 9;
        const int FormCompanyAdd_TXCPay10 = 10;
        const int FormCompanyAdd_TXCPay11 = 11;
        const int FormCompanyAdd_TXCPay12 = 12;
        const int FormCompanyAdd_TXCPay13 = 13;
        const int FormCompanyAdd_TXCPay14 = 14;
        const int FormCompanyAdd_TXCPay15 = 15;
        const int FormCompanyAdd_TXCPay16 = 16;
        const int FormCompanyAdd_TXCPay17 = 17;
        const int FormCompanyAdd_TXCPay18 = 18;
        const int FormCompanyAdd_TXCPay19 = 19;
        const int FormCompanyAdd_TXCPay20 = 20;
        /// <summary>
        /// Payable text boxes. For f from 1 to 19, ShowOne fills box f from coms[f + 1] and Save1
        /// writes box f to contents[f - 1]. Box 8 is the exception on both sides: its slot carries
        /// optNow instead of text. For example, box 12 is read from coms[13] and saved as
        /// contents[11].
        /// </summary>
        TextBoxPro[] txsCPay;

        /// <summary>
        /// Indices into bnsCRev, with the same tag scheme as the payable set but dispatched by
        /// BnAccCRev. The roles match the payable buttons, except that 4 and 5 reload the record
        /// through ShowOne instead of closing the form.
        /// </summary>
        const int FormCompanyAdd_BNCRev0 = 0;
        const int FormCompanyAdd_BNCRev1 = 1;
        const int FormCompanyAdd_BNCRev2 = 2;
        const int FormCompanyAdd_BNCRev3 = 3;
        const int FormCompanyAdd_BNCRev4 = 4;
        const int FormCompanyAdd_BNCRev5 = 5;
        const int FormCompanyAdd_BNCRev6 = 6;
        /// <summary>
        /// The receivable buttons built by InitCRev. SetUseCPay and ShowOne show them only when the
        /// payable set is hidden.
        /// </summary>
        ImgBn[] bnsCRev;

        /// <summary>
        /// Indices into txsCRev. InitCRev sizes that array with FormCompanyAdd_TXCPay19, which
        /// gives 19 slots, indices 0 to 18, so TXCRev18 is the last valid index.
        /// </summary>
        const int FormCompanyAdd_TXCRev0 = 0;
        const int FormCompanyAdd_TXCRev1 = 1;
        const int FormCompanyAdd_TXCRev2 = 2;
        const int FormCompanyAdd_TXCRev3 = 3;
        const int FormCompanyAdd_TXCRev4 = 4;
        const int FormCompanyAdd_TXCRev5 = 5;
        const int FormCompanyAdd_TXCRev6 = 6;
        const int FormCompanyAdd_TXCRev7 = 7;
        const int FormCompanyAdd_TXCRev8 = 8;
        const int FormCompanyAdd_TXCRev9 = 9;
        const int FormCompanyAdd_TXCRev10 = 10;
        const int FormCompanyAdd_TXCRev11 = 11;
        const int FormCompanyAdd_TXCRev12 = 12;
        const int FormCompanyAdd_TXCRev13 = 13;
        const int FormCompanyAdd_TXCRev14 = 14;
        const int FormCompanyAdd_TXCRev15 = 15;
        const int FormCompanyAdd_TXCRev16 = 16;
        const int FormCompanyAdd_TXCRev17 = 17;
        const int FormCompanyAdd_TXCRev18 = 18;
        /// <summary>
        /// Receivable text boxes. The visibility loops in SetUseCPay and ShowOne also use
        /// FormCompanyAdd_TXCPay19 as their bound, and that value equals this array's length.
        /// </summary>
        TextBoxPro[] txsCRev;

        /// <summary>
        /// Index of the chosen payable method, or -1 when none is chosen. SetUseCPay resets it, and
        /// BnAccOpt and ShowOne set it. Save1 stores it as contents[7] and refuses to save while it
        /// is negative.
        /// </summary>
        int optNow = -1;
        /// <summary>
        /// Index of the chosen receivable method, or -1. It follows the same rule as optNow, with
        /// SetUseCPay, BnAccOpt2, ShowOne and Save2 in those roles.
        /// </summary>
        int opt2Now = -1;
        /// <summary>
        /// Index of the record being edited, or -1 for a new one. ShowOne sets it and SetUseCPay
        /// resets it. It is passed to SaveCompany, to the duplicate-name count and to every record
        /// button handler.
        /// </summary>
        int idxNow = -1;
        /// <summary>
        /// Set from ShowWindow's second argument. When it is true, a successful Save1 also calls
        /// FormOutLay.Core.AfterAddCom. ShowOne leaves it as it was.
        /// </summary>
        bool keyDatMode = false;
        /// <summary>
        /// The coms[13] value that the last payable ShowOne loaded. Save1 compares box 12 with it
        /// before saving an existing record.
        /// </summary>
        string oldFullName = "";

        /// <summary>
        /// Builds both layouts and both option panels before either is shown. ResBox is used
        /// through its type name, so it holds one shared batch at a time. InitCPay and InitCRev
        /// each clear it and run their own batch. The two panel batches below are each preceded by
        /// ResBox.Clear, so that an earlier batch is not run a second time.
        /// </summary>
        public FormCompanyAdd()
        {
            InitializeComponent();

            // Applied after InitializeComponent, which set AutoScaleMode to Dpi. Scaling then uses
            // the dimensions that ToolFunc.GetScalingFactorCfg returns.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

            // Makes the form an MDI child of FormMain.Core. The Location values set later in
            // ShowWindow and ShowOne are then measured inside that parent's client area.
            this.MdiParent = FormMain.Core;
            InitCPay();
            InitCRev();

            // Seventeen slots are allocated, but only the first two names are filled. The form
            // reads only imgBacks[0] and imgBacks[1].
            string[] backNames = new string[17];
            backNames[0] = "repair_back1";
            backNames[1] = "repair_back3";
            // The two backgrounds come from the archive 10b.zip. The ResBox.Clear that follows
            // empties the shared batch before the panelOpt buttons are added to it.
            imgBacks = ResBoxLoader.LoadImgs(backNames, "10b.zip");
            ResBox.Clear();

            // The panel buttons are stacked 41 pixels apart, at y = 10, 51 and 92, inside the 188
            // by 144 panel. The loop index becomes the tag, so button i reports "i" to BnAccOpt.
            bnsOpt = new ImgBn[3];
            bnsOpt[0] = new ImgBn("repair_c1", new Size(158, 38), new Point(20, 10));
            bnsOpt[1] = new ImgBn("repair_c2", new Size(158, 38), new Point(20, 51));
            bnsOpt[2] = new ImgBn("repair_c3", new Size(158, 38), new Point(20, 92));
            for (int i = 0; i < bnsOpt.Length; i++)
            {
                bnsOpt[i].SetEvent(BnAccOpt, i.ToString());
                ResBox.ImgBnAdd( ref bnsOpt[i]);
                panelOpt.Controls.Add(bnsOpt[i]);
            }

            // Runs the batch of buttons collected by ImgBnAdd since the last Clear, using archive
            // 10a.zip, and then initializes it. Every ImgBnAdd of the batch must come before these
            // two calls.
            ResBox.ImgBnRun("10a.zip");
            ResBox.ImgBnInit();


            // Cleared again so that the second batch holds only the three panelOpt2 buttons.
            ResBox.Clear();
            // Same positions and size as panelOpt's buttons. The literal loop bound 3 equals the
            // array length, and indices 0 to 2 are reported to BnAccOpt2.
            bnsOpt2 = new ImgBn[3];
            bnsOpt2[0] = new ImgBn("repair_c1", new Size(158, 38), new Point(20, 10));
            bnsOpt2[1] = new ImgBn("repair_c3", new Size(158, 38), new Point(20, 51));
            bnsOpt2[2] = new ImgBn("repair_c5", new Size(158, 38), new Point(20, 92));
            for (int i = 0; i < 3; i++)
            {
                bnsOpt2[i].SetEvent(BnAccOpt2, i.ToString());
                ResBox.ImgBnAdd(ref bnsOpt2[i]);
                panelOpt2.Controls.Add(bnsOpt2[i]);
            }
            ResBox.ImgBnRun("10a.zip");
            ResBox.ImgBnInit();

            // Both panels are parked at x = 10000, far outside the 1093-pixel client, instead of
            // being hidden. ShowOpt and ShowOpt2 move them back into view.
            panelOpt.Location = new System.Drawing.Point(10000, 0);
            panelOpt2.Location = new System.Drawing.Point(10000, 0);
        }

        /// <summary>
        /// Moves panelOpt into view at (440, 190), just right of picker button 6, which ends at x
        /// 432. BringToFront puts it above the text boxes. Show is needed again after BnAccOpt has
        /// hidden the panel.
        /// </summary>
        void ShowOpt()
        {
            panelOpt.Location = new System.Drawing.Point(440, 190);
            panelOpt.BringToFront();
            panelOpt.Show();
        }

        /// <summary>
        /// Receivable counterpart of ShowOpt. It places panelOpt2 10 pixels lower, at y 200, and
        /// opens it from receivable button 6.
        /// </summary>
        void ShowOpt2()
        {
            panelOpt2.Location = new System.Drawing.Point(440, 200);
            panelOpt2.BringToFront();
            panelOpt2.Show();
        }

        /// <summary>
        /// Handles a click on a panelOpt button. t is the tag set in the constructor. It becomes
        /// optNow and chooses the label that goes into box 8: cash for 0, payment slip for 1,
        /// remittance for 2 and automatic debit for 3. Hiding the panel afterwards means the next
        /// choice has to go through ShowOpt again.
        /// </summary>
        void BnAccOpt(string t, string arp)
        {
            optNow = Convert.ToInt32(t);
            switch (optNow)
            {
                case 0:
                    txsCPay[FormCompanyAdd_TXCPay8].SetValueAndReadOnly("現金");
                    break;
                case 1:
                    txsCPay[FormCompanyAdd_TXCPay8].SetValueAndReadOnly("繳款單");
                    break;
                case 2:
                    txsCPay[FormCompanyAdd_TXCPay8].SetValueAndReadOnly("匯款");
                    break;
                case 3:
                    txsCPay[FormCompanyAdd_TXCPay8].SetValueAndReadOnly("自動扣款");
                    break;
            }
            panelOpt.Hide();
        }

        /// <summary>
        /// Handles a click on a panelOpt2 button. opt2Now takes the index, and box 8 of the
        /// receivable set shows cash for 0, remittance for 1 or cheque for 2. Save2 later stores
        /// opt2Now as contents[7].
        /// </summary>
        void BnAccOpt2(string t, string arp)
        {
            opt2Now = Convert.ToInt32(t);
            switch (opt2Now)
            {
                case 0:
                    txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("現金");
                    break;
                case 1:
                    txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("匯款");
                    break;
                case 2:
                    txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("支票");
                    break;
            }
            panelOpt2.Hide();
        }

        /// <summary>
        /// Entry point for a new record. SetUseCPay blanks the chosen layout and resets idxNow to
        /// -1. The form is then shown at (413, 247) in the MDI client and raised above other
        /// children. keyDatTmp decides whether a successful Save1 notifies FormOutLay.
        /// </summary>
        public void ShowWindow(bool isPay = true, bool keyDatTmp = false)
        {
            keyDatMode = keyDatTmp;
            SetUseCPay(isPay);
            Show();
            Location = new Point(413, 247);
            this.BringToFront();
        }

        /// <summary>
        /// Switches the form to a blank new-record layout. With used true it shows the payable
        /// controls and hides the receivable ones; with false it does the reverse.
        /// </summary>
        void SetUseCPay(bool used)
        {
            // -1 makes the next save insert a new record and keeps the record-only buttons
            // meaningless until ShowOne sets a real index.
            idxNow = -1;

            // Moves any option panel left open from an earlier record back off screen.
            panelOpt.Location = new System.Drawing.Point(10000, 0);
            panelOpt2.Location = new System.Drawing.Point(10000, 0);

            // The bounds are last index + 1, covering 7 buttons and 21 payable boxes. The
            // receivable box loop stops at FormCompanyAdd_TXCPay19, or 19, which equals the length
            // of txsCRev.
            for (int i = 0; i < FormCompanyAdd_BNCPay6 + 1; i++)
            {
                bnsCPay[i].Visible = used;
            }
            for (int i = 0; i < FormCompanyAdd_TXCPay20 + 1; i++)
            {
                txsCPay[i].Visible = used;
            }
            for (int i = 0; i < FormCompanyAdd_BNCRev6 + 1; i++)
            {
                bnsCRev[i].Visible = !used;
            }
            for (int i = 0; i < FormCompanyAdd_TXCPay19; i++)
            {
                txsCRev[i].Visible = !used;
            }
            // In the payable branch, boxes 0 to 19 are emptied and optNow is reset to -1, so Save1
            // refuses to save until a method is picked. Box 20 keeps its contents.
            if (used)
            {
                BackgroundImage = imgBacks[0];

                txsCPay[FormCompanyAdd_TXCPay0].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay1].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay2].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay3].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay4].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay5].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay6].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay7].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay8].SetValueAndNotReadOnly("");
                optNow = -1;
                txsCPay[FormCompanyAdd_TXCPay9].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay10].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay11].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay12].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay13].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay14].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay15].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay16].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay17].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay18].SetValueAndNotReadOnly("");
                txsCPay[FormCompanyAdd_TXCPay19].SetValueAndNotReadOnly("");

                // A new record shows only close (left on by the loop above), save and the method
                // picker. Buttons 2 to 5 act on idxNow, which is -1 here, so they stay hidden.
                bnsCPay[FormCompanyAdd_BNCPay1].Visible = true;
                bnsCPay[FormCompanyAdd_BNCPay2].Visible = false;
                bnsCPay[FormCompanyAdd_BNCPay3].Visible = false;
                bnsCPay[FormCompanyAdd_BNCPay4].Visible = false;
                bnsCPay[FormCompanyAdd_BNCPay5].Visible = false;
                bnsCPay[FormCompanyAdd_BNCPay6].Visible = true;
            }
            else
            {
                // In the receivable branch, boxes 0 to 17 are emptied and opt2Now is reset to -1.
                // Box 18 keeps its contents.
                BackgroundImage = imgBacks[1];

                txsCRev[FormCompanyAdd_TXCRev0].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev1].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev2].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev3].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev4].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev5].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev6].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev7].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev8].SetValueAndNotReadOnly("");
                opt2Now = -1;
                txsCRev[FormCompanyAdd_TXCRev9].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev10].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev11].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev12].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev13].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev14].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev15].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev16].SetValueAndNotReadOnly("");
                txsCRev[FormCompanyAdd_TXCRev17].SetValueAndNotReadOnly("");

                // Same rule as the payable branch: save and the picker are on, and record buttons
                // 2 to 5 are off.
                bnsCRev[FormCompanyAdd_BNCRev1].Visible = true;
                bnsCRev[FormCompanyAdd_BNCRev2].Visible = false;
                bnsCRev[FormCompanyAdd_BNCRev3].Visible = false;
                bnsCRev[FormCompanyAdd_BNCRev4].Visible = false;
                bnsCRev[FormCompanyAdd_BNCRev5].Visible = false;
                bnsCRev[FormCompanyAdd_BNCRev6].Visible = true;
            }
        }

        /// <summary>
        /// Loads record idx through SqliteFunc.GetComInfo and shows it in the layout that coms[1]
        /// picks: "0" means payable, and any other value means receivable. Unlike SetUseCPay, it
        /// fills every box from coms and shows the record buttons. coms must have at least 23
        /// entries, because coms[22] is read; a shorter array throws IndexOutOfRangeException.
        /// </summary>
        public void ShowOne(int idx)
        {
            // Any option panel from an earlier session is moved back off screen first.
            panelOpt.Location = new System.Drawing.Point(10000, 0);
            panelOpt2.Location = new System.Drawing.Point(10000, 0);

            // Stored before the lookup, so that Save1, Save2 and the record buttons act on this
            // index afterwards.
            idxNow = idx;
            string[] coms = SqliteFunc.GetComInfo(idx);
            bool isPay = false;
            if (coms[1] == "0") isPay = true;
            for (int i = 0; i < FormCompanyAdd_BNCPay6 + 1; i++)
            {
                bnsCPay[i].Visible = isPay;
            }
            for (int i = 0; i < FormCompanyAdd_TXCPay20 + 1; i++)
            {
                txsCPay[i].Visible = isPay;
            }
            for (int i = 0; i < FormCompanyAdd_BNCRev6 + 1; i++)
            {
                bnsCRev[i].Visible = !isPay;
            }
            for (int i = 0; i < FormCompanyAdd_TXCPay19; i++)
            {
                txsCRev[i].Visible = !isPay;
            }

            if (isPay)
            {
                // imgBacks[0] is the payable background.
                BackgroundImage = imgBacks[0];

                // The short name coms[2] fills both title box 0 and editable box 1. From box 1
                // onward, box f takes coms[f + 1].
                txsCPay[0].SetValueAndNotReadOnly(coms[2]);
                txsCPay[1].SetValueAndNotReadOnly(coms[2]);
                txsCPay[2].SetValueAndNotReadOnly(coms[3]);
                txsCPay[3].SetValueAndNotReadOnly(coms[4]);
                // Both contract dates go through SqlFunc.TimeToRocYM. Any result shorter than five
                // characters is shown as empty: a four-character result is blanked, while a
                // five-character one is kept.
                string ym1 = SqlFunc.TimeToRocYM(coms[5]);
                if (ym1.Length < 5) ym1 = "";
                txsCPay[4].SetValueAndNotReadOnly(ym1);

                string ym2 = SqlFunc.TimeToRocYM(coms[6]);
                if (ym2.Length < 5) ym2 = "";
                txsCPay[5].SetValueAndNotReadOnly(ym2);


                txsCPay[6].SetValueAndNotReadOnly(coms[7]);
                txsCPay[7].SetValueAndNotReadOnly(coms[8]);

                // coms[9] is the stored method index. Convert.ToInt32 throws on text that is not
                // an integer. A value outside 0 to 3 leaves box 8 holding whatever text it had
                // before.
                optNow = Convert.ToInt32(coms[9]);
                switch (optNow)
                {
                    case 0:
                        txsCPay[8].SetValueAndReadOnly("現金");
                        break;
                    case 1:
                        txsCPay[8].SetValueAndReadOnly("超商繳款");
                        break;
                    case 2:
                        txsCPay[8].SetValueAndReadOnly("匯款");
                        break;
                    case 3:
                        txsCPay[8].SetValueAndReadOnly("自動扣款");
                        break;

                }


                // Boxes 9 to 19 continue the pattern with coms[10] to coms[20]. coms[21] is not
                // read, and coms[22] drives the hide buttons below.
                txsCPay[9].SetValueAndNotReadOnly(coms[10]);
                txsCPay[10].SetValueAndNotReadOnly(coms[11]);
                txsCPay[11].SetValueAndNotReadOnly(coms[12]);
                txsCPay[12].SetValueAndNotReadOnly(coms[13]);
                // Only this payable branch sets oldFullName. A receivable load leaves the value
                // from an earlier payable record.
                oldFullName = coms[13];
                txsCPay[13].SetValueAndNotReadOnly(coms[14]);
                txsCPay[14].SetValueAndNotReadOnly(coms[15]);
                txsCPay[15].SetValueAndNotReadOnly(coms[16]);
                txsCPay[16].SetValueAndNotReadOnly(coms[17]);
                txsCPay[17].SetValueAndNotReadOnly(coms[18]);
                txsCPay[18].SetValueAndNotReadOnly(coms[19]);
                txsCPay[19].SetValueAndNotReadOnly(coms[20]);

                // A stored record shows save, button 2 and delete. When coms[22] equals "1",
                // button 5 (unhide) is shown instead of button 4 (hide). The two share one
                // position at (943, 475), so exactly one of them is visible at a time.
                bnsCPay[FormCompanyAdd_BNCPay1].Visible = true;
                bnsCPay[FormCompanyAdd_BNCPay2].Visible = true;
                bnsCPay[FormCompanyAdd_BNCPay3].Visible = true;
                if (coms[22] == "1")
                {
                    bnsCPay[FormCompanyAdd_BNCPay4].Visible = false;
                    bnsCPay[FormCompanyAdd_BNCPay5].Visible = true;
                }
                else
                {
                    bnsCPay[FormCompanyAdd_BNCPay4].Visible = true;
                    bnsCPay[FormCompanyAdd_BNCPay5].Visible = false;
                }

                bnsCPay[FormCompanyAdd_BNCPay6].Visible = true;
            }
            else
            {
                // imgBacks[1] is the receivable background.
                BackgroundImage = imgBacks[1];

                txsCRev[FormCompanyAdd_TXCRev0].SetValueAndNotReadOnly(coms[2]);
                txsCRev[FormCompanyAdd_TXCRev1].SetValueAndNotReadOnly(coms[2]);
                txsCRev[FormCompanyAdd_TXCRev2].SetValueAndNotReadOnly(coms[3]);
                txsCRev[FormCompanyAdd_TXCRev3].SetValueAndNotReadOnly(coms[4]);
                // Receivable dates are formatted with SqlFunc.TimeToRocYMDBe and shown as
                // returned, with no length test.
                txsCRev[FormCompanyAdd_TXCRev4].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMDBe(coms[5]));
                txsCRev[FormCompanyAdd_TXCRev5].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMDBe(coms[6]));
                txsCRev[FormCompanyAdd_TXCRev6].SetValueAndNotReadOnly(coms[7]);
                txsCRev[FormCompanyAdd_TXCRev7].SetValueAndNotReadOnly(coms[8]);

                // Same conversion as the payable branch. Values 0 to 2 get a label, and any other
                // value leaves box 8 unchanged.
                opt2Now = Convert.ToInt32(coms[9]);
                switch (opt2Now)
                {
                    case 0:
                        txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("現金");
                        break;
                    case 1:
                        txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("匯款");
                        break;
                    case 2:
                        txsCRev[FormCompanyAdd_TXCRev8].SetValueAndReadOnly("支票");
                        break;

                }

                // Receivable field 9 takes coms[12] and fields 10 to 16 take coms[14] to coms[20];
                // coms[10], coms[11] and coms[13] are not shown here, and field 17 has no slot.
                txsCRev[FormCompanyAdd_TXCRev9].SetValueAndNotReadOnly(coms[12]);
                txsCRev[FormCompanyAdd_TXCRev10].SetValueAndNotReadOnly(coms[14]);
                txsCRev[FormCompanyAdd_TXCRev11].SetValueAndNotReadOnly(coms[15]);
                txsCRev[FormCompanyAdd_TXCRev12].SetValueAndNotReadOnly(coms[16]);
                txsCRev[FormCompanyAdd_TXCRev13].SetValueAndNotReadOnly(coms[17]);
                txsCRev[FormCompanyAdd_TXCRev14].SetValueAndNotReadOnly(coms[18]);
                txsCRev[FormCompanyAdd_TXCRev15].SetValueAndNotReadOnly(coms[19]);
                txsCRev[FormCompanyAdd_TXCRev16].SetValueAndNotReadOnly(coms[20]);
                txsCRev[FormCompanyAdd_TXCRev17].SetValueAndNotReadOnly("");

                // Same coms[22] rule as the payable branch, applied to receivable buttons 4 and 5
                // at their shared position.
                bnsCRev[FormCompanyAdd_BNCRev1].Visible = true;
                bnsCRev[FormCompanyAdd_BNCRev2].Visible = true;
                bnsCRev[FormCompanyAdd_BNCRev3].Visible = true;
                if (coms[22] == "1")
                {
                    bnsCRev[FormCompanyAdd_BNCRev4].Visible = false;
                    bnsCRev[FormCompanyAdd_BNCRev5].Visible = true;
                }
                else
                {
                    bnsCRev[FormCompanyAdd_BNCRev4].Visible = true;
                    bnsCRev[FormCompanyAdd_BNCRev5].Visible = false;
                }

                bnsCRev[FormCompanyAdd_BNCRev6].Visible = true;
            }
            // Shown at the same spot as ShowWindow uses. keyDatMode is not touched here.
            Show();
            Location = new Point(413, 247);
            this.BringToFront();
        }

        /// <summary>
        /// Validates and saves the payable layout. It fills contents slots 0 to 18 of the 20, with
        /// box f in slot f - 1 and optNow in slot 7. It then runs its checks in order and stops at
        /// the first one that fails, showing an alert. Only when every check passes does it call
        /// SaveCompany, with type 0 and idxNow.
        /// </summary>
        void Save1()
        {
            string[] contents = new string[20];
            contents[0] = txsCPay[FormCompanyAdd_TXCPay1].GetSaveValue();
            contents[1] = txsCPay[FormCompanyAdd_TXCPay2].GetSaveValue();
            contents[2] = txsCPay[FormCompanyAdd_TXCPay3].GetSaveValue();

            contents[3] = txsCPay[FormCompanyAdd_TXCPay4].GetSaveValue();
            contents[4] = txsCPay[FormCompanyAdd_TXCPay5].GetSaveValue();

            contents[5] = txsCPay[FormCompanyAdd_TXCPay6].GetSaveValue();
            contents[6] = txsCPay[FormCompanyAdd_TXCPay7].GetSaveValue();

            // optNow goes in as text. The check further down converts it back and treats a
            // negative value as no method chosen.
            contents[7] = optNow.ToString();

            contents[8] = txsCPay[FormCompanyAdd_TXCPay9].GetSaveValue();
            contents[9] = txsCPay[FormCompanyAdd_TXCPay10].GetSaveValue();

            contents[10] = txsCPay[FormCompanyAdd_TXCPay11].GetSaveValue();
            // Only this field is trimmed before the comparison that follows.
            contents[11] = txsCPay[FormCompanyAdd_TXCPay12].GetSaveValue().Trim();
            contents[12] = txsCPay[FormCompanyAdd_TXCPay13].GetSaveValue();
            contents[13] = txsCPay[FormCompanyAdd_TXCPay14].GetSaveValue();
            contents[14] = txsCPay[FormCompanyAdd_TXCPay15].GetSaveValue();
            contents[15] = txsCPay[FormCompanyAdd_TXCPay16].GetSaveValue();
            contents[16] = txsCPay[FormCompanyAdd_TXCPay17].GetSaveValue();
            contents[17] = txsCPay[FormCompanyAdd_TXCPay18].GetSaveValue();
            contents[18] = txsCPay[FormCompanyAdd_TXCPay19].GetSaveValue();

            // Field 12 is trimmed and compared with oldFullName, the value ShowOne loaded from
            // coms[13]. When editing a stored record, any difference asks for confirmation first.
            // Answering No returns before the other checks run, and nothing is saved.
            if (idxNow >= 0 && oldFullName != contents[11])
            {

                DialogResult dr = FormAlert.Show("是否為同廠商?\r\n(新公司請使用新增廠商)", false);
                if (dr == System.Windows.Forms.DialogResult.No) return;

            }
            
            // The short name is trimmed only after the confirmation above. A name made only of
            // spaces then has length 0 and raises the short-name alert.
            contents[0] = contents[0].Trim();
            if (contents[0].Length == 0)
            {
                FormAlert.Show("請輸入 公司簡稱!!", true);
            }
            else
            {
                // Counts stored companies with the same short name, passing idxNow as well. Any
                // count above zero blocks the save.
                int idxTmp0 = SqliteFunc.GetComCnsCount(contents[0], idxNow);
                if (idxTmp0 > 0)
                {
                    FormAlert.Show("公司簡稱重覆!!", true);
                }
                else if (contents[1].Length == 0)
                {
                    FormAlert.Show("請輸入 聯絡人!!", true);
                }
                else if (contents[2].Length == 0)
                {
                    FormAlert.Show("請輸入 電話!!", true);
                }
                else if (Convert.ToInt32(contents[7]) < 0)
                {
                    // The test above fails only while optNow is still -1, as SetUseCPay left it.
                    FormAlert.Show("請輸入 請款方式!!", true);
                }
                else
                {
                    // The contract group: if any of the start date, end date, fixed expense name
                    // or amount has text, all four are required, and both dates must pass
                    // SqlFunc.CheckDateTime. The two date tests here read the boxes' Text, while
                    // the other two read the save values. For example, an amount of 500 with no
                    // dates raises the contract-period alert, and four empty fields skip the whole
                    // group.
                    if ((txsCPay[FormCompanyAdd_TXCPay4].Text.Length > 0 || txsCPay[FormCompanyAdd_TXCPay5].Text.Length > 0 || contents[5].Length > 0)
                    || contents[6].Length > 0)
                    {
                        if (contents[3].Length == 0 || contents[4].Length == 0)
                        {
                            FormAlert.Show("請輸入 合約期限!!", true);
                            return;
                        }
                        else if (contents[5].Length == 0)
                        {
                            FormAlert.Show("請輸入 固定支出名稱!!", true);
                            return;
                        }
                        else if (contents[6].Length == 0)
                        {
                            FormAlert.Show("請輸入 金額!!", true);
                            return;
                        }

                        if (!SqlFunc.CheckDateTime(contents[3]))
                        {
                            MessageBox.Show("請先輸入正確 合約期限!!");
                            return;
                        }

                        if (!SqlFunc.CheckDateTime(contents[4]))
                        {
                            MessageBox.Show("請先輸入正確 合約期限!!");
                            return;
                        }
                    }

                    // Type 0 marks the payable kind. A negative return is treated as a failed
                    // save, and the form stays open with its contents.
                    int sqlReturn = SqliteFunc.SaveCompany(contents, 0, idxNow);

                    if (sqlReturn < 0)
                    {
                        FormAlert.Show("存檔錯誤!!", true);
                    }
                    else
                    {
                        // On success the form hides. In keyDatMode, FormOutLay.Core, if it exists,
                        // is also told through AfterAddCom.
                        Hide();
                        if (keyDatMode)
                        {
                            if (FormOutLay.Core != null)
                                FormOutLay.Core.AfterAddCom();

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Receivable counterpart of Save1, saving with type 1. The checks differ in three ways:
        /// the short name is not trimmed, box 12 is not compared with oldFullName, and box 9,
        /// stored in slot 10, is required after the method check.
        /// </summary>
        void Save2()
        {
            string[] contents = new string[20];
            contents[0] = txsCRev[FormCompanyAdd_TXCRev1].GetSaveValue();
            contents[1] = txsCRev[FormCompanyAdd_TXCRev2].GetSaveValue();
            contents[2] = txsCRev[FormCompanyAdd_TXCRev3].GetSaveValue();

            contents[3] = txsCRev[FormCompanyAdd_TXCRev4].GetSaveValue();
            contents[4] = txsCRev[FormCompanyAdd_TXCRev5].GetSaveValue();

            contents[5] = txsCRev[FormCompanyAdd_TXCRev6].GetSaveValue();
            contents[6] = txsCRev[FormCompanyAdd_TXCRev7].GetSaveValue();

            // -1 here means no choice was made in panelOpt2, which the method check rejects.
            contents[7] = opt2Now.ToString();

            // Slots 8 and 9 are left empty, so contents[k] still lines up with coms[k + 2] in
            // ShowOne. Box 9 goes to slot 10 and is read back as coms[12].
            contents[8] = "";
            contents[9] = "";

            contents[10] = txsCRev[FormCompanyAdd_TXCRev9].GetSaveValue();
            // Slot 11 repeats the short name from box 1. Slots 12 to 18 take boxes 10 to 16.
            contents[11] = txsCRev[FormCompanyAdd_TXCRev1].GetSaveValue();
            contents[12] = txsCRev[FormCompanyAdd_TXCRev10].GetSaveValue();
            contents[13] = txsCRev[FormCompanyAdd_TXCRev11].GetSaveValue();
            contents[14] = txsCRev[FormCompanyAdd_TXCRev12].GetSaveValue();
            contents[15] = txsCRev[FormCompanyAdd_TXCRev13].GetSaveValue();
            contents[16] = txsCRev[FormCompanyAdd_TXCRev14].GetSaveValue();
            contents[17] = txsCRev[FormCompanyAdd_TXCRev15].GetSaveValue();
            contents[18] = txsCRev[FormCompanyAdd_TXCRev16].GetSaveValue();
            // Not trimmed here, so a name made only of spaces passes this test.
            if (contents[0].Length == 0)
            {
                FormAlert.Show("請輸入 公司簡稱!!", true);
            }
            else
            {
                int idxTmp0 = SqliteFunc.GetComCnsCount(contents[0], idxNow);
                if (idxTmp0 > 0)
                {
                    FormAlert.Show("公司簡稱重覆!!", true);
                }
                else if (contents[1].Length == 0)
                {
                    FormAlert.Show("請輸入 聯絡人!!", true);
                }
                else if (contents[2].Length == 0)
                {
                    FormAlert.Show("請輸入 電話!!", true);
                }
                else if (Convert.ToInt32(contents[7]) < 0)
                {
                    FormAlert.Show("請輸入 請款方式!!", true);
                }
                else if (contents[10].Length == 0)
                {
                    // Box 9 is required, and the alert asks for the remittance account.
                    FormAlert.Show("請輸入 匯款帳號!!", true);
                }
                else
                {

                    // Same contract group as Save1, but all four tests use the save values. The
                    // name alert here asks for the fixed income name.
                    if ((contents[3].Length > 0 || contents[4].Length > 0 || contents[5].Length > 0)
                        || contents[6].Length > 0)
                    {
                        if (contents[3].Length == 0 || contents[4].Length == 0)
                        {
                            FormAlert.Show("請輸入 合約期限!!", true);
                            return;
                        }
                        else if (contents[5].Length == 0)
                        {
                            FormAlert.Show("請輸入 固定收入名稱!!", true);
                            return;
                        }
                        else if (contents[6].Length == 0)
                        {
                            FormAlert.Show("請輸入 金額!!", true);
                            return;
                        }
                        if (!SqlFunc.CheckDateTime(contents[3]))
                        {
                            MessageBox.Show("請先輸入正確 合約期限!!");
                            return;
                        }

                        if (!SqlFunc.CheckDateTime(contents[4]))
                        {
                            MessageBox.Show("請先輸入正確 合約期限!!");
                            return;
                        }
                    }

                    // Type 1. ShowOne picks the payable layout only when the stored coms[1] is
                    // "0".
                    int sqlReturn = SqliteFunc.SaveCompany(contents, 1, idxNow);

                    if (sqlReturn < 0)
                    {
                        FormAlert.Show("存檔錯誤!!", true);
                    }
                    else
                    {
                        // On success the form only hides. Unlike Save1, it sends no FormOutLay
                        // notice.
                        Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the payable buttons and boxes and adds them to the form's own Controls. The
        /// buttons form one ResBox batch from 10k.zip, so every ImgBnAdd must come before ImgBnRun.
        /// The method ends with button 3 hidden, but SetUseCPay and ShowOne set visibility again
        /// before the form is shown.
        /// </summary>
        void InitCPay()
        {
            bnsCPay = new ImgBn[7];
            ResBox.Clear();
            // Button 0 is a 50 by 28 button in the top-right corner of the 1093-pixel-wide client.
            // Buttons 1 to 5 form a column at x 942 to 943, with 4 and 5 on one spot. Button 6 is
            // a 40-pixel button at (392, 259), right after box 8, which spans x 123 to 384.
            bnsCPay[0] = new ImgBn("repair_b1", new Size(50, 28), new Point(1042, 1));
            bnsCPay[1] = new ImgBn("public_b7", new Size(130, 74), new Point(942, 39));
            bnsCPay[2] = new ImgBn("repair_b2", new Size(130, 50), new Point(943, 355));
            bnsCPay[3] = new ImgBn("repair_b3", new Size(130, 50), new Point(943, 415));
            bnsCPay[4] = new ImgBn("repair_b4", new Size(130, 50), new Point(943, 475));
            bnsCPay[5] = new ImgBn("repair_b5", new Size(130, 50), new Point(943, 475));
            bnsCPay[6] = new ImgBn("public_a6", new Size(40, 40), new Point(392, 259));


            // Each tag is the constant's text, for example "3" for delete, which BnAccCPay turns
            // back into a number with Convert.ToInt32.
            bnsCPay[0].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay0.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[0]);
            bnsCPay[1].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay1.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[1]);
            bnsCPay[2].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay2.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[2]);
            bnsCPay[3].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay3.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[3]);
            bnsCPay[4].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay4.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[4]);
            bnsCPay[5].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay5.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[5]);
            bnsCPay[6].SetEvent(BnAccCPay, FormCompanyAdd_BNCPay6.ToString());
            ResBox.ImgBnAdd(ref bnsCPay[6]);

            ResBox.ImgBnRun("10k.zip");
            ResBox.ImgBnInit();

            // The buttons are added to the form before the text boxes.
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay0]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay1]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay2]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay3]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay4]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay5]);
            Controls.Add(bnsCPay[FormCompanyAdd_BNCPay6]);

            // 21 slots, indices 0 to 20.
            txsCPay = new TextBoxPro[FormCompanyAdd_TXCPay20 + 1];

            // Box 0 at (6, 5) is the title line. It gets no Init call or Enter handler;
            // FormCompanyAdd_Leave and the fill methods write to it.
            txsCPay[FormCompanyAdd_TXCPay0] =
               ToolUI.MakeTextBoxPro(new Size(260, 30), new Point(6, 5),
               Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 106, 122, 182),
               20, 1, true, false, 0, 5, 0, 1);
            txsCPay[FormCompanyAdd_TXCPay1] =
                ToolUI.MakeTextBoxPro(new Size(309, 30), new Point(123, 70),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 1, 1);
            txsCPay[FormCompanyAdd_TXCPay2] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 2, 1);
            txsCPay[FormCompanyAdd_TXCPay3] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(282, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 12, 3, 0);
            txsCPay[FormCompanyAdd_TXCPay4] =
               ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 166),
               Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
               14, 1, false, false, 0, 9, 4, 0);
            txsCPay[FormCompanyAdd_TXCPay5] =
                ToolUI.MakeTextBoxPro(new Size(123, 30), new Point(305, 166),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 9, 5, 0);
            txsCPay[FormCompanyAdd_TXCPay6] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 220),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 6, 1);
            txsCPay[FormCompanyAdd_TXCPay7] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(282, 220),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 7, 0);
            // Box 8 shows the method label chosen from panelOpt. Like box 0, it has no Init call
            // or Enter handler.
            txsCPay[FormCompanyAdd_TXCPay8] =
               ToolUI.MakeTextBoxPro(new Size(261, 30), new Point(123, 269),
               Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218),
               14, 1, true, false, 0, 4, 0, 1);
            txsCPay[FormCompanyAdd_TXCPay9] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 321),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 8, 1);
            txsCPay[FormCompanyAdd_TXCPay10] =
                ToolUI.MakeTextBoxPro(new Size(105, 30), new Point(282, 321),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 5, 9, 1);
            txsCPay[FormCompanyAdd_TXCPay11] =
                ToolUI.MakeTextBoxPro(new Size(309, 30), new Point(123, 371),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 24, 10, 0);
            txsCPay[FormCompanyAdd_TXCPay12] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 70),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 11, 1);
            txsCPay[FormCompanyAdd_TXCPay13] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 12, 1);
            txsCPay[FormCompanyAdd_TXCPay14] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 168),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 13, 0);
            txsCPay[FormCompanyAdd_TXCPay15] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 218),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 14, 0);
            txsCPay[FormCompanyAdd_TXCPay16] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 266),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 15, 0);
            txsCPay[FormCompanyAdd_TXCPay17] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 315),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 16, 0);
            txsCPay[FormCompanyAdd_TXCPay18] =
                ToolUI.MakeTextBoxPro(new Size(794, 30), new Point(123, 441),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 41, 0, 0);
            txsCPay[FormCompanyAdd_TXCPay19] =
                ToolUI.MakeTextBoxPro(new Size(794, 30), new Point(123, 490),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 41, 0, 0);

            // Box 20 sits in the right-hand button column, between button 1 and button 2, at y 303
            // to 345.
            txsCPay[FormCompanyAdd_TXCPay20] =
                ToolUI.MakeTextBoxPro(new Size(122, 42), new Point(946, 303),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218),
                12, 1, true, true, 2, 12, 0, 0);

            // Enter in boxes 1 to 7 and 9 to 17 moves focus on. Boxes 0, 8, 18, 19 and 20 get no
            // handler.
            txsCPay[FormCompanyAdd_TXCPay1].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay2].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay3].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay4].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay5].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay6].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay7].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay9].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay10].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay11].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay12].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay13].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay14].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay15].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay16].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCPay[FormCompanyAdd_TXCPay17].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);

            // Each TextBoxPro adds its inner txtBox to the form as the actual control.
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay0].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay1].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay2].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay3].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay4].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay5].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay6].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay7].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay8].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay9].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay10].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay11].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay12].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay13].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay14].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay15].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay16].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay17].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay18].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay19].txtBox);
            Controls.Add(txsCPay[FormCompanyAdd_TXCPay20].txtBox);

            // Init is called for boxes 1 to 19 except 8. The first argument is 1 only for the two
            // contract date boxes, which ShowOne fills with TimeToRocYM output. The third argument
            // names the key filter for each box, such as NumMinusKeyPress for box 3 and
            // EMailKeyPress for box 17.
            txsCPay[FormCompanyAdd_TXCPay1].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay2].Init(0, "姓名", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay3].Init(0, "電話", KeyPressType.NumMinusKeyPress, false, false);
            txsCPay[FormCompanyAdd_TXCPay4].Init(1, "", KeyPressType.YearMonthKeyPress, false, false);
            txsCPay[FormCompanyAdd_TXCPay5].Init(1, "", KeyPressType.YearMonthKeyPress, false, false);
            txsCPay[FormCompanyAdd_TXCPay6].Init(0, "固定支出名", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay7].Init(0, "固定金額", KeyPressType.NumKeyPress, false, false);
            txsCPay[FormCompanyAdd_TXCPay9].Init(0, "銀行", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay10].Init(0, "分行", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay11].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay12].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay13].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay14].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay15].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay16].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay17].Init(0, "請輸入電子信箱", KeyPressType.EMailKeyPress, false, false);
            txsCPay[FormCompanyAdd_TXCPay18].Init(0, "", KeyPressType.All, false, false);
            txsCPay[FormCompanyAdd_TXCPay19].Init(0, "", KeyPressType.All, false, false);

            // Whenever box 1 loses focus, its text is copied into title box 0.
            txsCPay[1].txtBox.Leave += new EventHandler(FormCompanyAdd_Leave);

            bnsCPay[3].Visible = false;
        }

        /// <summary>
        /// Copies box 1 to box 0 on every Leave. Any text put in box 0 directly is overwritten the
        /// next time box 1 is left.
        /// </summary>
        void FormCompanyAdd_Leave(object sender, EventArgs e)
        {
            txsCPay[FormCompanyAdd_TXCPay0].Text = txsCPay[FormCompanyAdd_TXCPay1].Text;

        }

        /// <summary>
        /// Dispatches payable button clicks by the tag parsed from t. arp is not read.
        /// </summary>
        void BnAccCPay(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                case FormCompanyAdd_BNCPay0:
                    // Close hides this form and also calls FormCPay.CloseWindow.
                    Hide();
                    FormCPay.CloseWindow();
                    break;
                case FormCompanyAdd_BNCPay1:
                    // The list refresh runs after Save1 whether or not the save passed its checks,
                    // and only when FormCompany.Core exists.
                    Save1();
                    if(FormCompany.Core != null)
                        FormCompany.Core.UpdateHtml();
                    break;
                case FormCompanyAdd_BNCPay2:
                    GlobalState.ShowComPayGet(idxNow);
                    break;
                case FormCompanyAdd_BNCPay3:
                    // Deletion is refused while GetComPayReCord reports any record for this
                    // company. Otherwise, answering No to the confirmation returns before anything
                    // is deleted.
                    int comPayReCordCount = SqliteFunc.GetComPayReCord(idxNow);
                    if (comPayReCordCount > 0)
                    {
                        FormAlert.Show("有記錄不可刪除!!", true);
                    }
                    else
                    {
                        DialogResult dialogResult = FormAlert.Show("確定要刪除?", false);
                        if (dialogResult == DialogResult.No) return;
                        SqliteFunc.DelCompany(idxNow);
                        Hide();
                        FormCompany.Core.UpdateHtml();
                    }
                    break;
                case FormCompanyAdd_BNCPay4:
                    // Hides the company, closes this form and refreshes the list through the
                    // static FormCompany.SUpdateHtml.
                    SqliteFunc.HideCompany(idxNow, true);
                    Hide();
                    FormCompany.SUpdateHtml();
                    break;
                case FormCompanyAdd_BNCPay5:
                    // Unhiding is capped. When GetComPayCount returns 45 or more, the alert asks
                    // to hide a company first. For example, 44 lets the unhide through, and 45
                    // blocks it.
                    int sqlReturnTmp = SqliteFunc.GetComPayCount();
                    if (sqlReturnTmp >= 45)
                    {
                        FormAlert.Show("顯示廠商已達45個，請先隱藏廠商", true);
                    }
                    else
                    {
                        SqliteFunc.HideCompany(idxNow, false);
                        Hide();
                        FormCompany.SUpdateHtml();
                    }
                    break;
                case FormCompanyAdd_BNCPay6:
                    // Opens panelOpt. The chosen method then reaches box 8 and optNow through
                    // BnAccOpt.
                    ShowOpt();
                    break;
            }
        }

        /// <summary>
        /// Builds the receivable set with the same pattern, button positions and batch archive as
        /// InitCPay, with button 2 using a different image. Receivable boxes 10 to 18 sit where
        /// payable boxes 12 to 20 sit, and box 9 is one 309-wide box at y 318.
        /// </summary>
        void InitCRev()
        {
            bnsCRev = new ImgBn[7];
            ResBox.Clear();
            bnsCRev[0] = new ImgBn("repair_b1", new Size(50, 28), new Point(1042, 1));
            bnsCRev[1] = new ImgBn("public_b7", new Size(130, 74), new Point(942, 39));
            bnsCRev[2] = new ImgBn("repair_b6", new Size(130, 50), new Point(943, 355));
            bnsCRev[3] = new ImgBn("repair_b3", new Size(130, 50), new Point(943, 415));
            bnsCRev[4] = new ImgBn("repair_b4", new Size(130, 50), new Point(943, 475));
            bnsCRev[5] = new ImgBn("repair_b5", new Size(130, 50), new Point(943, 475));
            bnsCRev[6] = new ImgBn("public_a6", new Size(40, 40), new Point(392, 259));


            bnsCRev[0].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev0.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[0]);
            bnsCRev[1].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev1.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[1]);
            bnsCRev[2].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev2.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[2]);
            bnsCRev[3].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev3.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[3]);
            bnsCRev[4].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev4.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[4]);
            bnsCRev[5].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev5.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[5]);
            bnsCRev[6].SetEvent(BnAccCRev, FormCompanyAdd_BNCRev6.ToString());
            ResBox.ImgBnAdd(ref bnsCRev[6]);

            ResBox.ImgBnRun("10k.zip");
            ResBox.ImgBnInit();

            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev0]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev1]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev2]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev3]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev4]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev5]);
            Controls.Add(bnsCRev[FormCompanyAdd_BNCRev6]);

            // Sized with the payable constant TXCPay19, which gives 19 slots, indices 0 to 18.
            txsCRev = new TextBoxPro[FormCompanyAdd_TXCPay19];

            // Title box 0 matches the payable title except for its second colour.
            txsCRev[FormCompanyAdd_TXCRev0] =
                ToolUI.MakeTextBoxPro(new Size(260, 30), new Point(6, 5),
                Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 47, 126, 148), 20, 1, true, false, 0, 5, 0, 1);
            txsCRev[FormCompanyAdd_TXCRev1] =
                ToolUI.MakeTextBoxPro(new Size(309, 30), new Point(123, 70),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 1, 1);
            txsCRev[FormCompanyAdd_TXCRev2] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 2, 1);
            txsCRev[FormCompanyAdd_TXCRev3] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(282, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 12, 3, 0);
            txsCRev[FormCompanyAdd_TXCRev4] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 166),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 9, 4, 0);
            txsCRev[FormCompanyAdd_TXCRev5] =
                ToolUI.MakeTextBoxPro(new Size(123, 30), new Point(305, 166),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 9, 5, 0);
            txsCRev[FormCompanyAdd_TXCRev6] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(123, 220),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 6, 1);
            txsCRev[FormCompanyAdd_TXCRev7] =
                ToolUI.MakeTextBoxPro(new Size(150, 30), new Point(282, 220),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 7, 0);
            txsCRev[FormCompanyAdd_TXCRev8] =
                ToolUI.MakeTextBoxPro(new Size(261, 30), new Point(123, 269),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 218, 218, 218),
                14, 1, true, false, 0, 4, 0, 1);
            // Box 9 takes the row where the payable layout has boxes 9 and 10. Save2 requires it
            // and saves it as slot 10.
            txsCRev[FormCompanyAdd_TXCRev9] =
                ToolUI.MakeTextBoxPro(new Size(309, 30), new Point(123, 318),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 8, 8, 0);
            txsCRev[FormCompanyAdd_TXCRev10] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 70),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 11, 1);
            txsCRev[FormCompanyAdd_TXCRev11] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 119),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 12, 1);
            txsCRev[FormCompanyAdd_TXCRev12] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 168),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 13, 0);
            txsCRev[FormCompanyAdd_TXCRev13] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 218),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 14, 0);
            txsCRev[FormCompanyAdd_TXCRev14] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 266),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 15, 0);
            txsCRev[FormCompanyAdd_TXCRev15] =
                ToolUI.MakeTextBoxPro(new Size(380, 30), new Point(537, 315),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 20, 16, 0);
            txsCRev[FormCompanyAdd_TXCRev16] =
                ToolUI.MakeTextBoxPro(new Size(794, 30), new Point(123, 441),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 41, 0, 0);
            txsCRev[FormCompanyAdd_TXCRev17] =
                ToolUI.MakeTextBoxPro(new Size(794, 30), new Point(123, 490),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226),
                14, 1, false, false, 0, 41, 0, 0);


            // Box 18 takes the same place as payable box 20.
            txsCRev[FormCompanyAdd_TXCRev18] =
                ToolUI.MakeTextBoxPro(new Size(122, 42), new Point(946, 303),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 218, 218, 218),
                12, 1, true, true, 2, 12, 0, 0);

            // Enter handlers go on boxes 1 to 7 and 9 to 15. Boxes 0, 8 and 16 to 18 have none.
            txsCRev[FormCompanyAdd_TXCRev1].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev2].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev3].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev4].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev5].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev6].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev7].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev9].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev10].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev11].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev12].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev13].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev14].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);
            txsCRev[FormCompanyAdd_TXCRev15].txtBox.KeyDown
                += new KeyEventHandler(FormCompanyAdd_EnterKeyDown);

            Controls.Add(txsCRev[FormCompanyAdd_TXCRev0].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev1].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev2].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev3].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev4].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev5].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev6].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev7].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev8].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev9].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev10].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev11].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev12].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev13].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev14].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev15].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev16].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev17].txtBox);
            Controls.Add(txsCRev[FormCompanyAdd_TXCRev18].txtBox);

            txsCRev[FormCompanyAdd_TXCRev1].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev2].Init(0, "姓名", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev3].Init(0, "電話", KeyPressType.NumMinusKeyPress, false, false);

            // The receivable date boxes use 2 as the first Init argument. ShowOne fills them from
            // TimeToRocYMDBe.
            txsCRev[FormCompanyAdd_TXCRev4].Init(2, "", KeyPressType.YearMonthKeyPress, false, false);
            txsCRev[FormCompanyAdd_TXCRev5].Init(2, "", KeyPressType.YearMonthKeyPress, false, false);

            txsCRev[FormCompanyAdd_TXCRev6].Init(0, "固定收入名", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev7].Init(0, "固定金額", KeyPressType.NumKeyPress, false, false);

            txsCRev[FormCompanyAdd_TXCRev9].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev10].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev11].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev12].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev13].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev14].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev15].Init(0, "請輸入電子信箱", KeyPressType.EMailKeyPress, false, false);
            txsCRev[FormCompanyAdd_TXCRev16].Init(0, "", KeyPressType.All, false, false);
            txsCRev[FormCompanyAdd_TXCRev17].Init(0, "", KeyPressType.All, false, false);
            // Keeps title box 0 in step with box 1, as the payable set does.
            txsCRev[FormCompanyAdd_TXCRev1].txtBox.Leave += new EventHandler(FormCompanyAdd_Leave1);

            bnsCRev[3].Visible = false;
        }

        /// <summary>
        /// Receivable mirror of FormCompanyAdd_Leave: copies box 1 into title box 0 each time box 1
        /// loses focus.
        /// </summary>
        void FormCompanyAdd_Leave1(object sender, EventArgs e)
        {
            txsCRev[FormCompanyAdd_TXCRev0].Text = txsCRev[FormCompanyAdd_TXCRev1].Text;

        }

        /// <summary>
        /// Dispatches receivable button clicks. The tags equal the bnsCRev indices, and arp is not
        /// read.
        /// </summary>
        void BnAccCRev(string t, string arp)
        {
            switch (Convert.ToInt32(t))
            {
                // Close only hides the form. Unlike the payable close, it does not call
                // FormCPay.CloseWindow.
                case FormCompanyAdd_BNCRev0:
                    Hide();
                    break;
                case FormCompanyAdd_BNCRev1:
                    Save2();
                    FormCompany.Core.UpdateHtml();
                    break;
                case FormCompanyAdd_BNCRev2:
                    GlobalState.ShowComPayGet(idxNow);
                    break;
                case FormCompanyAdd_BNCRev3:
                    // Delete asks only for confirmation. There is no record-count check here.
                    DialogResult dialogResult = FormAlert.Show("確定要刪除?", false);
                    if (dialogResult == DialogResult.No) return;
                    SqliteFunc.DelCompany(idxNow);
                    Hide();
                    FormCompany.Core.UpdateHtml();
                    break;
                case FormCompanyAdd_BNCRev4:
                    // Hide and unhide keep the form open. ShowOne reloads idxNow, so coms[22]
                    // switches which of buttons 4 and 5 is shown, and then the list is refreshed.
                    // No 45-company limit applies here.
                    SqliteFunc.HideCompany(idxNow, true);
                    ShowOne(idxNow);
                    FormCompany.Core.UpdateHtml();
                    break;
                case FormCompanyAdd_BNCRev5:
                    SqliteFunc.HideCompany(idxNow, false);
                    ShowOne(idxNow);
                    FormCompany.Core.UpdateHtml();
                    break;
                case FormCompanyAdd_BNCRev6:
                    ShowOpt2();
                    break;
            }
        }

        /// <summary>
        /// Shared KeyDown handler for the text boxes. Enter moves focus to the next tab-stop
        /// control, searching nested controls and wrapping past the last one. Other keys pass
        /// through untouched.
        /// </summary>
        void FormCompanyAdd_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }
    }
}
