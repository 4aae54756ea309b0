/*
 * Edits a table of kind names and numbered pairs that SqliteFunc stores, shown as a fixed grid of
 * 120 text boxes on one reusable MDI child form. ShowWindow creates the form once and keeps it in
 * the static Core. ShowPanel then records whether FormCfgTmpBill should be reopened, and KindShow
 * fills the grid from GetInComeKind. Boxes 0–29 hold 30 names under keys 1–30, and boxes 30–74
 * with 75–119 hold 45 number-and-name pairs under keys 1001–1045. The save button runs KindSave,
 * which checks every named pair against 1–30 before writing anything. The close button only hides
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio
{
    /// <summary>
    /// A borderless form that its own buttons hide rather than close. The instance in Core
    /// therefore keeps its controls and any unsaved text between displays.
    /// </summary>
    public class FormCfgKind : System.Windows.Forms.Form
    {
        /// <summary>
        /// The single instance that ShowWindow hands out. The constructor assigns it last, after
        /// InitKind has built every control, and ShowWindow assigns the same object again.
        /// </summary>
        public static FormCfgKind Core;
        /// <summary>
        /// The two image buttons built in InitKind: slot 0 hides the form and slot 1 saves. Each
        /// slot index, turned into a string, is also the tag that BnAccKind receives and switches
        /// on.
        /// </summary>
        private ImgBn[] bnsKind;
        /// <summary>
        /// All 120 grid boxes, addressed by the TXKind constants. KindShow and KindSave rely on the
        /// fixed block starts 0, 30 and 75, so the array size, the block starts and both loops must
        /// change together.
        /// </summary>
        private TextBox[] txsKind;

        /// <summary>
        /// Indices into bnsKind and, as strings, the tags passed to SetEvent. KindSave also uses
        /// BNKind0 simply as the value 0, to pick the number element of a pair.
        /// </summary>
        private const int FormInComeMain_BNKind0 = 0;
        private const int FormInComeMain_BNKind1 = 1;
        /// <summary>
        /// BnAccKind has a case for this value that runs the same save steps as BNKind1.
        /// </summary>
        private const int FormInComeMain_BNKind2 = 2;

        /// <summary>
        /// Indices into txsKind. 0–14 and 15–29 are two columns of 15 name boxes for keys 1–30, and
        /// the index is the key minus one, so key 1 is box 0 and key 30 is box 29. KindSave also
        /// uses TXKind0, TXKind30 and TXKind45 as the plain numbers 0, 30 and 45 in its loop
        /// bounds.
        /// </summary>
        private const int FormInComeMain_TXKind0 = 0;
        private const int FormInComeMain_TXKind1 = 1;
        private const int FormInComeMain_TXKind2 = 2;
        private const int FormInComeMain_TXKind3 = 3;
        private const int FormInComeMain_TXKind4 = 4;
        private const int FormInComeMain_TXKind5 = 5;
        private const int FormInComeMain_TXKind6 = 6;
        private const int FormInComeMain_TXKind7 = 7;
        private const int FormInComeMain_TXKind8 = 8;
        private const int FormInComeMain_TXKind9 = 9;
        private const int FormInComeMain_TXKind10 = 10;
        private const int FormInComeMain_TXKind11 = 11;
        private const int FormInComeMain_TXKind12 = 12;
        private const int FormInComeMain_TXKind13 = 13;
        private const int FormInComeMain_TXKind14 = 14;
        private const int FormInComeMain_TXKind15 = 15;
        private const int FormInComeMain_TXKind16 = 16;
        private const int FormInComeMain_TXKind17 = 17;
        private const int FormInComeMain_TXKind18 = 18;
        private const int FormInComeMain_TXKind19 = 19;
        private const int FormInComeMain_TXKind20 = 20;
        private const int FormInComeMain_TXKind21 = 21;
        private const int FormInComeMain_TXKind22 = 22;
        private const int FormInComeMain_TXKind23 = 23;
        private const int FormInComeMain_TXKind24 = 24;
        private const int FormInComeMain_TXKind25 = 25;
        private const int FormInComeMain_TXKind26 = 26;
        private const int FormInComeMain_TXKind27 = 27;
        private const int FormInComeMain_TXKind28 = 28;
        private const int FormInComeMain_TXKind29 = 29;
        /// <summary>
        /// 30–74 are the number half of the 45 pairs, stored under key 1001 + (index − 30). Each
        /// one sits in the same row as the name box 45 positions later, for example box 46 beside
        /// box 91.
        /// </summary>
        private const int FormInComeMain_TXKind30 = 30;
        private const int FormInComeMain_TXKind31 = 31;
        private const int FormInComeMain_TXKind32 = 32;
        private const int FormInComeMain_TXKind33 = 33;
        private const int FormInComeMain_TXKind34 = 34;
        private const int FormInComeMain_TXKind35 = 35;
        private const int FormInComeMain_TXKind36 = 36;
        private const int FormInComeMain_TXKind37 = 37;
        private const int FormInComeMain_TXKind38 = 38;
        private const int FormInComeMain_TXKind39 = 39;
        private const int FormInComeMain_TXKind40 = 40;
        private const int FormInComeMain_TXKind41 = 41;
        private const int FormInComeMain_TXKind42 = 42;
        private const int FormInComeMain_TXKind43 = 43;
        private const int FormInComeMain_TXKind44 = 44;
        private const int FormInComeMain_TXKind45 = 45;
        private const int FormInComeMain_TXKind46 = 46;
        private const int FormInComeMain_TXKind47 = 47;
        private const int FormInComeMain_TXKind48 = 48;
        private const int FormInComeMain_TXKind49 = 49;
        private const int FormInComeMain_TXKind50 = 50;
        private const int FormInComeMain_TXKind51 = 51;
        private const int FormInComeMain_TXKind52 = 52;
        private const int FormInComeMain_TXKind53 = 53;
        private const int FormInComeMain_TXKind54 = 54;
        private const int FormInComeMain_TXKind55 = 55;
        private const int FormInComeMain_TXKind56 = 56;
        private const int FormInComeMain_TXKind57 = 57;
        private const int FormInComeMain_TXKind58 = 58;
        private const int FormInComeMain_TXKind59 = 59;
        private const int FormInComeMain_TXKind60 = 60;
        private const int FormInComeMain_TXKind61 = 61;
        private const int FormInComeMain_TXKind62 = 62;
        private const int FormInComeMain_TXKind63 = 63;
        private const int FormInComeMain_TXKind64 = 64;
        private const int FormInComeMain_TXKind65 = 65;
        private const int FormInComeMain_TXKind66 = 66;
        private const int FormInComeMain_TXKind67 = 67;
        private const int FormInComeMain_TXKind68 = 68;
        private const int FormInComeMain_TXKind69 = 69;
        private const int FormInComeMain_TXKind70 = 70;
        private const int FormInComeMain_TXKind71 = 71;
        private const int FormInComeMain_TXKind72 = 72;
        private const int FormInComeMain_TXKind73 = 73;
        private const int FormInComeMain_TXKind74 = 74;
        /// <summary>
        /// 75–119 are the name half of the pairs. A name box's index − 75 equals its partner's
        /// index − 30, which is the offset that both KindShow and KindSave add to their loop
        /// variable or key.
        /// </summary>
        private const int FormInComeMain_TXKind75 = 75;
        private const int FormInComeMain_TXKind76 = 76;
        private const int FormInComeMain_TXKind77 = 77;
        private const int FormInComeMain_TXKind78 = 78;
        private const int FormInComeMain_TXKind79 = 79;
        private const int FormInComeMain_TXKind80 = 80;
        private const int FormInComeMain_TXKind81 = 81;
        private const int FormInComeMain_TXKind82 = 82;
        private const int FormInComeMain_TXKind83 = 83;
        private const int FormInComeMain_TXKind84 = 84;
        private const int FormInComeMain_TXKind85 = 85;
        private const int FormInComeMain_TXKind86 = 86;
        private const int FormInComeMain_TXKind87 = 87;
        private const int FormInComeMain_TXKind88 = 88;
        private const int FormInComeMain_TXKind89 = 89;
        private const int FormInComeMain_TXKind90 = 90;
        private const int FormInComeMain_TXKind91 = 91;
        private const int FormInComeMain_TXKind92 = 92;
        private const int FormInComeMain_TXKind93 = 93;
        private const int FormInComeMain_TXKind94 = 94;
        private const int FormInComeMain_TXKind95 = 95;
        private const int FormInComeMain_TXKind96 = 96;
        private const int FormInComeMain_TXKind97 = 97;
        private const int FormInComeMain_TXKind98 = 98;
        private const int FormInComeMain_TXKind99 = 99;
        private const int FormInComeMain_TXKind100 = 100;
        private const int FormInComeMain_TXKind101 = 101;
        private const int FormInComeMain_TXKind102 = 102;
        private const int FormInComeMain_TXKind103 = 103;
        private const int FormInComeMain_TXKind104 = 104;
        private const int FormInComeMain_TXKind105 = 105;
        private const int FormInComeMain_TXKind106 = 106;
        private const int FormInComeMain_TXKind107 = 107;
        private const int FormInComeMain_TXKind108 = 108;
        private const int FormInComeMain_TXKind109 = 109;
        private const int FormInComeMain_TXKind110 = 110;
        private const int FormInComeMain_TXKind111 = 111;
        private const int FormInComeMain_TXKind112 = 112;
        private const int FormInComeMain_TXKind113 = 113;
        private const int FormInComeMain_TXKind114 = 114;
        private const int FormInComeMain_TXKind115 = 115;
        private const int FormInComeMain_TXKind116 = 116;
        private const int FormInComeMain_TXKind117 = 117;
        private const int FormInComeMain_TXKind118 = 118;
        private const int FormInComeMain_TXKind119 = 119;

        /// <summary>
        /// Builds the form in a fixed order. FormMain.Core must already be set to an MDI container,
        /// because WinForms throws ArgumentException when MdiParent is given a form that is not
        /// one.
        /// </summary>
        public FormCfgKind()
        {
            // Runs first so that the DPI scale mode, the 1362×774 client size and the background
            // image are in place before the scaling baseline and the child controls are applied.
            InitializeComponent();
            // Replaces the scaling baseline with the value from ToolFunc. With AutoScaleMode.Dpi,
            // WinForms compares this baseline with the current DPI when it scales the form and its
            // children.
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            // Makes the form a child of the main window, so the Location set later in KindShow is
            // measured inside the parent's client area.
            MdiParent = FormMain.Core;
            // Creates all buttons and boxes exactly once. Later displays through ShowPanel only
            // refill their text.
            InitKind();
            Core = this;
        }

        /// <summary>
        /// Set on every ShowPanel call and read by BnAccKind. When true, closing or a successful
        /// save opens FormCfgTmpBill again. A failed save returns before that step, so the other
        /// window is not reopened in that case.
        /// </summary>
        private bool closeOpenTmpBillState = false;

        /// <summary>
        /// KindShow sets this to true on every display, and nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool isClickEditItemForOtherIncome = false;

        /// <summary>
        /// The designer container. The InitializeComponent shown here creates no components, so
        /// this stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Entry point for other forms: it creates the single instance on first use and then shows
        /// it. Passing true makes the form reopen FormCfgTmpBill when it is left by the close
        /// button or by a successful save.
        /// </summary>
        public static void ShowWindow(bool closeOpenTmpBill = false)
        {
            // The instance is reused, so text typed but not saved stays in a box until KindShow
            // overwrites it with a stored value for that box's key.
            if (Core == null) Core = new FormCfgKind();
            // ShowPanel runs on every call, so the grid is reloaded from the store each time the
            // form is requested.
            Core.ShowPanel(closeOpenTmpBill);
        }

        /// <summary>
        /// Can also be called on the existing instance directly. The flag is stored before KindShow
        /// runs, so it reflects the most recent caller rather than the first one.
        /// </summary>
        public void ShowPanel(bool closeOpenTmpBill = false)
        {
            closeOpenTmpBillState = closeOpenTmpBill;
            KindShow();
        }

        /// <summary>
        /// Builds the two image buttons, then the 120 boxes, then their Enter and key-filter
        /// handlers, in that order. The handler blocks index txsKind, so every box must exist
        /// before they run.
        /// </summary>
        private void InitKind()
        {
            // Size 2 matches the two buttons created below, and BNKind0 and BNKind1 are the only
            // slots filled.
            bnsKind = new ImgBn[2];
            
            // Clears ResBox first, then registers both buttons, then calls ImgBnRun with the
            // archive name and ImgBnInit. The buttons are added to Controls only after that
            // sequence has finished.
            ResBox.Clear();
            // Close button near the top-right corner: it starts at x 1311 and is 50 wide, so it
            // ends at 1361, inside the 1362-pixel client width.
            bnsKind[FormInComeMain_BNKind0] = new ImgBn("public_b1", new Size(50, 28), new Point(1311, 1));
            // Save button at the lower right. It spans x 1201–1331 and y 669–743, below the last
            // grid row at y 630.
            bnsKind[FormInComeMain_BNKind1] = new ImgBn("public_b7", new Size(130, 74), new Point(1201, 669));

            // The index string given here comes back as BnAccKind's first argument, which converts
            // it to an int to choose the case.
            bnsKind[FormInComeMain_BNKind0].SetEvent(BnAccKind, FormInComeMain_BNKind0.ToString());
            // Passed by ref, so ResBox receives the array slot itself. Whatever object ResBox
            // leaves in that slot is the one Controls.Add picks up later.
            ResBox.ImgBnAdd(ref bnsKind[FormInComeMain_BNKind0]);
            bnsKind[FormInComeMain_BNKind1].SetEvent(BnAccKind, FormInComeMain_BNKind1.ToString());
            ResBox.ImgBnAdd(ref bnsKind[FormInComeMain_BNKind1]);
            // Called after both buttons are registered and before ImgBnInit. The archive name is
            // passed as given.
            ResBox.ImgBnRun("2kind.zip");
            ResBox.ImgBnInit();
            // The buttons are added before the boxes, so they come first in the Controls
            // collection.
            Controls.Add(bnsKind[FormInComeMain_BNKind0]);
            Controls.Add(bnsKind[FormInComeMain_BNKind1]);

            // Every slot from 0 to 119 is filled below. Rows are 39 pixels apart starting at y 84,
            // so row r is at 84 + 39·r and the fifteenth row (r = 14) is at 630.
            txsKind = new TextBox[120];
            // First name column at x 86, for keys 1–15. Box 0 is the only name box with the
            // background (192, 220, 228); the rest of its column uses (219, 229, 232).
            txsKind[FormInComeMain_TXKind0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 84),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 192, 220, 228), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 123),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind1, 1);
            txsKind[FormInComeMain_TXKind2] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 162),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind2, 1);
            txsKind[FormInComeMain_TXKind3] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 201),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind3, 1);
            txsKind[FormInComeMain_TXKind4] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 240),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 148, FormInComeMain_TXKind4, 1);
            txsKind[FormInComeMain_TXKind5] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 279),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind5, 1);
            txsKind[FormInComeMain_TXKind6] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 318),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind6, 1);
            txsKind[FormInComeMain_TXKind7] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 357),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind7, 1);
            txsKind[FormInComeMain_TXKind8] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 396),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind8, 1);
            txsKind[FormInComeMain_TXKind9] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 435),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind9, 1);
            txsKind[FormInComeMain_TXKind10] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 474),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind10, 1);
            txsKind[FormInComeMain_TXKind11] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 513),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind11, 1);
            txsKind[FormInComeMain_TXKind12] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 552),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind12, 1);
            txsKind[FormInComeMain_TXKind13] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 591),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind13, 1);
            txsKind[FormInComeMain_TXKind14] = ToolUI.MakeTextBox(new Size(150, 1), new Point(86, 630),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind14, 1);

            // Second name column at x 306, for keys 16–30. It uses the same rows as the first
            // column, so key 16 (box 15) sits beside key 1 (box 0).
            txsKind[FormInComeMain_TXKind15] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 84),
               Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind15, 1);
            txsKind[FormInComeMain_TXKind16] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 123),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind16, 1);
            txsKind[FormInComeMain_TXKind17] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 162),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind17, 1);
            txsKind[FormInComeMain_TXKind18] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 201),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind18, 1);
            txsKind[FormInComeMain_TXKind19] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 240),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind19, 1);
            txsKind[FormInComeMain_TXKind20] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 279),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind20, 1);
            txsKind[FormInComeMain_TXKind21] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 318),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind21, 1);
            txsKind[FormInComeMain_TXKind22] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 357),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind22, 1);
            txsKind[FormInComeMain_TXKind23] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 396),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind23, 1);
            txsKind[FormInComeMain_TXKind24] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 435),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind24, 1);
            txsKind[FormInComeMain_TXKind25] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 474),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind25, 1);
            txsKind[FormInComeMain_TXKind26] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 513),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind26, 1);
            txsKind[FormInComeMain_TXKind27] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 552),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind27, 1);
            txsKind[FormInComeMain_TXKind28] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 591),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind28, 1);
            txsKind[FormInComeMain_TXKind29] = ToolUI.MakeTextBox(new Size(150, 1), new Point(306, 630),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 219, 229, 232), 14, 1, false, false, 0, 14, FormInComeMain_TXKind29, 1);



            // First number column at x 506, 61 wide, for pairs 1001–1015. Boxes 30–35 use a teal
            // foreground and pass 0 in the second-to-last argument. From box 36 onward that
            // argument instead runs from TXKind30 upward, six below each box's own index (36→30,
            // 44→38).
            txsKind[FormInComeMain_TXKind30] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 84),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind31] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 123),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind32] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 162),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind33] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 201),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind34] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 240),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind35] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 279),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, 0, 0);
            txsKind[FormInComeMain_TXKind36] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 318),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind30, 0);
            txsKind[FormInComeMain_TXKind37] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 357),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind31, 0);
            txsKind[FormInComeMain_TXKind38] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 396),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind32, 0);
            txsKind[FormInComeMain_TXKind39] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 435),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind33, 0);
            txsKind[FormInComeMain_TXKind40] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 474),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind34, 0);
            txsKind[FormInComeMain_TXKind41] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 513),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind35, 0);
            txsKind[FormInComeMain_TXKind42] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 552),
               Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind36, 0);
            txsKind[FormInComeMain_TXKind43] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 591),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind37, 0);
            txsKind[FormInComeMain_TXKind44] = ToolUI.MakeTextBox(new Size(61, 1), new Point(506, 630),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind38, 0);



            // Second number column at x 786, for pairs 1016–1030. Each box ends at 786 + 61 = 847,
            // leaving a 9-pixel gap before its name box at x 856.
            txsKind[FormInComeMain_TXKind45] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 84),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind39, 0);
            txsKind[FormInComeMain_TXKind46] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 123),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind40, 0);
            txsKind[FormInComeMain_TXKind47] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 162),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind41, 0);
            txsKind[FormInComeMain_TXKind48] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 201),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind42, 0);
            txsKind[FormInComeMain_TXKind49] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 240),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind43, 0);
            txsKind[FormInComeMain_TXKind50] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 279),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind44, 0);
            txsKind[FormInComeMain_TXKind51] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 318),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind45, 0);
            txsKind[FormInComeMain_TXKind52] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 357),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind46, 0);
            txsKind[FormInComeMain_TXKind53] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 396),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind47, 0);
            txsKind[FormInComeMain_TXKind54] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 435),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind48, 0);
            txsKind[FormInComeMain_TXKind55] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 474),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind49, 0);
            txsKind[FormInComeMain_TXKind56] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 513),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind50, 0);
            txsKind[FormInComeMain_TXKind57] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 552),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind51, 0);
            txsKind[FormInComeMain_TXKind58] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 591),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind52, 0);
            txsKind[FormInComeMain_TXKind59] = ToolUI.MakeTextBox(new Size(61, 1), new Point(786, 630),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind53, 0);


            // Third number column at x 1066, for pairs 1031–1045, paired with the name boxes at x
            // 1136. The running argument continues at box index minus six (60→54, 74→68).
            txsKind[FormInComeMain_TXKind60] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 84),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind54, 0);
            txsKind[FormInComeMain_TXKind61] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 123),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind55, 0);
            txsKind[FormInComeMain_TXKind62] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 162),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind56, 0);
            txsKind[FormInComeMain_TXKind63] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 201),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind57, 0);
            txsKind[FormInComeMain_TXKind64] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 240),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind58, 0);
            txsKind[FormInComeMain_TXKind65] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 279),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind59, 0);
            txsKind[FormInComeMain_TXKind66] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 318),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2,FormInComeMain_TXKind60, 0);
            txsKind[FormInComeMain_TXKind67] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 357), 
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2,FormInComeMain_TXKind61, 0);
            txsKind[FormInComeMain_TXKind68] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 396),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 2, FormInComeMain_TXKind62, 0);
            // Boxes 69–74, the last six rows of this column, pass true in the first flag position
            // and use a background of 214 instead of 226. Their name partners 114–119 receive the
            // same two changes.
            txsKind[FormInComeMain_TXKind69] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 435),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind63, 0);
            txsKind[FormInComeMain_TXKind70] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 474),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind64, 0);
            txsKind[FormInComeMain_TXKind71] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 513),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind65, 0);
            txsKind[FormInComeMain_TXKind72] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 552),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind66, 0);
            txsKind[FormInComeMain_TXKind73] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 591),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind67, 0);
            txsKind[FormInComeMain_TXKind74] = ToolUI.MakeTextBox(new Size(61, 1), new Point(1066, 630),
                Color.FromArgb(255, 159, 65, 183), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 2, 2, FormInComeMain_TXKind68, 0);

            // First pair-name column at x 576, 190 wide, to the right of the number column (506 +
            // 61 = 567, a 9-pixel gap). Boxes 75–80 share the teal foreground of 30–35 and pass 0
            // and 1 as the last two arguments.
            txsKind[FormInComeMain_TXKind75] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 84),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind76] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 123),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind77] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 162),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind78] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 201),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind79] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 240),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);
            txsKind[FormInComeMain_TXKind80] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 279),
                Color.FromArgb(255, 26, 118, 144), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind0, 1);

            // From box 81 the second-to-last argument resumes at 69, twelve below the box index
            // (81→69, 119→107), and the foreground changes to dark grey (45, 45, 45).
            txsKind[FormInComeMain_TXKind81] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 318),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind69, 1);
            txsKind[FormInComeMain_TXKind82] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 357),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind70, 1);
            txsKind[FormInComeMain_TXKind83] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 396),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind71, 1);
            txsKind[FormInComeMain_TXKind84] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 435),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind72, 1);
            txsKind[FormInComeMain_TXKind85] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 474),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind73, 1);
            txsKind[FormInComeMain_TXKind86] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 513),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind74, 1);
            txsKind[FormInComeMain_TXKind87] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 552),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind75, 1);
            txsKind[FormInComeMain_TXKind88] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 591),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind76, 1);
            txsKind[FormInComeMain_TXKind89] = ToolUI.MakeTextBox(new Size(190, 1), new Point(576, 630),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind77, 1);


            // Second pair-name column at x 856, for keys 1016–1030. Its rows line up one for one
            // with number boxes 45–59.
            txsKind[FormInComeMain_TXKind90] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 84),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind78, 1);
            txsKind[FormInComeMain_TXKind91] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 123),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind79, 1);
            txsKind[FormInComeMain_TXKind92] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 162),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind80, 1);
            txsKind[FormInComeMain_TXKind93] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 201), 
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind81, 1);
            txsKind[FormInComeMain_TXKind94] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 240), 
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind82, 1);
            txsKind[FormInComeMain_TXKind95] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 279),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind83, 1);
            txsKind[FormInComeMain_TXKind96] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 318),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind84, 1);
            txsKind[FormInComeMain_TXKind97] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 357), 
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind85, 1);
            txsKind[FormInComeMain_TXKind98] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 396),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind86, 1);
            txsKind[FormInComeMain_TXKind99] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 435), 
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind87, 1);
            txsKind[FormInComeMain_TXKind100] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 474),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind88, 1);
            txsKind[FormInComeMain_TXKind101] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 513),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind89, 1);
            txsKind[FormInComeMain_TXKind102] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 552),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind90, 1);
            txsKind[FormInComeMain_TXKind103] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 591),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind91, 1);
            txsKind[FormInComeMain_TXKind104] = ToolUI.MakeTextBox(new Size(190, 1), new Point(856, 630),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind92, 1);


            // Third pair-name column at x 1136, for keys 1031–1045. Its right edge is 1136 + 190 =
            // 1326, inside the 1362-pixel client width.
            txsKind[FormInComeMain_TXKind105] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 84),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind93, 1);
            txsKind[FormInComeMain_TXKind106] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 123),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind94, 1);
            txsKind[FormInComeMain_TXKind107] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 162),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind95, 1);
            txsKind[FormInComeMain_TXKind108] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 201),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind96, 1);
            txsKind[FormInComeMain_TXKind109] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 240),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind97, 1);
            txsKind[FormInComeMain_TXKind110] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 279),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind98, 1);
            txsKind[FormInComeMain_TXKind111] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 318),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind99, 1);
            txsKind[FormInComeMain_TXKind112] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 357),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind100, 1);
            txsKind[FormInComeMain_TXKind113] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 396),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 0, 14, FormInComeMain_TXKind101, 1);
            txsKind[FormInComeMain_TXKind114] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 435),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind102, 1);
            txsKind[FormInComeMain_TXKind115] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 474),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind103, 1);
            txsKind[FormInComeMain_TXKind116] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 513),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind104, 1);
            txsKind[FormInComeMain_TXKind117] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 552),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind105, 1);
            txsKind[FormInComeMain_TXKind118] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 591),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind106, 1);
            txsKind[FormInComeMain_TXKind119] = ToolUI.MakeTextBox(new Size(190, 1), new Point(1136, 630),
                Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 214, 214, 214), 14, 1, true, false, 0, 14, FormInComeMain_TXKind107, 1);

            // Pressing Enter moves focus to the next tab stop in the boxes wired here. The blocks
            // below cover 1–28, 36–73, 81–89, 90–104 and 105–118. Boxes 0, 29, 30–35, 74–80 and
            // 119 are not wired in this method.
            txsKind[FormInComeMain_TXKind1].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind2].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind3].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind4].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind5].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind6].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind7].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind8].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind9].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind10].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind11].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind12].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind13].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind14].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);


            // Second name column, boxes 15–28. Box 29 (key 30) is not in this list.
            txsKind[FormInComeMain_TXKind15].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind16].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind17].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind18].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind19].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind20].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind21].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind22].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind23].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind24].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind25].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind26].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind27].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind28].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);

            // Number boxes from 36 through 73. Boxes 30–35 and 74 are not in this list.
            txsKind[FormInComeMain_TXKind36].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind37].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind38].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind39].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind40].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind41].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind42].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind43].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind44].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind45].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind46].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind47].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind48].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind49].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind50].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind51].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind52].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind53].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind54].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind55].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind56].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind57].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind58].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind59].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind60].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind61].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind62].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind63].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind64].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind65].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind66].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind67].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind68].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind69].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind70].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind71].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind72].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind73].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);


            // Pair-name boxes from 81. Boxes 75–80 are not in this list.
            txsKind[FormInComeMain_TXKind81].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind82].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind83].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind84].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind85].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind86].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind87].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind88].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind89].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);


            txsKind[FormInComeMain_TXKind90].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind91].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind92].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind93].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind94].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind95].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind96].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind97].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind98].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind99].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind100].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind101].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind102].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind103].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind104].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);


            // Third pair-name column through box 118. Box 119 is not in this list.
            txsKind[FormInComeMain_TXKind105].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind106].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind107].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind108].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind109].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind110].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind111].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind112].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind113].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind114].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind115].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind116].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind117].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            txsKind[FormInComeMain_TXKind118].KeyDown += new KeyEventHandler(FormInComeMain_EnterKeyDown);
            // Adds every box from 0 to 119 in index order, after the two buttons. A box created
            // above but not added here would exist in txsKind without ever being displayed.
            Controls.Add(txsKind[FormInComeMain_TXKind0]);
            Controls.Add(txsKind[FormInComeMain_TXKind1]);
            Controls.Add(txsKind[FormInComeMain_TXKind2]);
            Controls.Add(txsKind[FormInComeMain_TXKind3]);
            Controls.Add(txsKind[FormInComeMain_TXKind4]);
            Controls.Add(txsKind[FormInComeMain_TXKind5]);
            Controls.Add(txsKind[FormInComeMain_TXKind6]);
            Controls.Add(txsKind[FormInComeMain_TXKind7]);
            Controls.Add(txsKind[FormInComeMain_TXKind8]);
            Controls.Add(txsKind[FormInComeMain_TXKind9]);
            Controls.Add(txsKind[FormInComeMain_TXKind10]);
            Controls.Add(txsKind[FormInComeMain_TXKind11]);
            Controls.Add(txsKind[FormInComeMain_TXKind12]);
            Controls.Add(txsKind[FormInComeMain_TXKind13]);
            Controls.Add(txsKind[FormInComeMain_TXKind14]);
            Controls.Add(txsKind[FormInComeMain_TXKind15]);
            Controls.Add(txsKind[FormInComeMain_TXKind16]);
            Controls.Add(txsKind[FormInComeMain_TXKind17]);
            Controls.Add(txsKind[FormInComeMain_TXKind18]);
            Controls.Add(txsKind[FormInComeMain_TXKind19]);
            Controls.Add(txsKind[FormInComeMain_TXKind20]);
            Controls.Add(txsKind[FormInComeMain_TXKind21]);
            Controls.Add(txsKind[FormInComeMain_TXKind22]);
            Controls.Add(txsKind[FormInComeMain_TXKind23]);
            Controls.Add(txsKind[FormInComeMain_TXKind24]);
            Controls.Add(txsKind[FormInComeMain_TXKind25]);
            Controls.Add(txsKind[FormInComeMain_TXKind26]);
            Controls.Add(txsKind[FormInComeMain_TXKind27]);
            Controls.Add(txsKind[FormInComeMain_TXKind28]);
            Controls.Add(txsKind[FormInComeMain_TXKind29]);
            Controls.Add(txsKind[FormInComeMain_TXKind30]);
            Controls.Add(txsKind[FormInComeMain_TXKind31]);
            Controls.Add(txsKind[FormInComeMain_TXKind32]);
            Controls.Add(txsKind[FormInComeMain_TXKind33]);
            Controls.Add(txsKind[FormInComeMain_TXKind34]);
            Controls.Add(txsKind[FormInComeMain_TXKind35]);
            Controls.Add(txsKind[FormInComeMain_TXKind36]);
            Controls.Add(txsKind[FormInComeMain_TXKind37]);
            Controls.Add(txsKind[FormInComeMain_TXKind38]);
            Controls.Add(txsKind[FormInComeMain_TXKind39]);
            Controls.Add(txsKind[FormInComeMain_TXKind40]);
            Controls.Add(txsKind[FormInComeMain_TXKind41]);
            Controls.Add(txsKind[FormInComeMain_TXKind42]);
            Controls.Add(txsKind[FormInComeMain_TXKind43]);
            Controls.Add(txsKind[FormInComeMain_TXKind44]);
            Controls.Add(txsKind[FormInComeMain_TXKind45]);
            Controls.Add(txsKind[FormInComeMain_TXKind46]);
            Controls.Add(txsKind[FormInComeMain_TXKind47]);
            Controls.Add(txsKind[FormInComeMain_TXKind48]);
            Controls.Add(txsKind[FormInComeMain_TXKind49]);
            Controls.Add(txsKind[FormInComeMain_TXKind50]);
            Controls.Add(txsKind[FormInComeMain_TXKind51]);
            Controls.Add(txsKind[FormInComeMain_TXKind52]);
            Controls.Add(txsKind[FormInComeMain_TXKind53]);
            Controls.Add(txsKind[FormInComeMain_TXKind54]);
            Controls.Add(txsKind[FormInComeMain_TXKind55]);
            Controls.Add(txsKind[FormInComeMain_TXKind56]);
            Controls.Add(txsKind[FormInComeMain_TXKind57]);
            Controls.Add(txsKind[FormInComeMain_TXKind58]);
            Controls.Add(txsKind[FormInComeMain_TXKind59]);
            Controls.Add(txsKind[FormInComeMain_TXKind60]);
            Controls.Add(txsKind[FormInComeMain_TXKind61]);
            Controls.Add(txsKind[FormInComeMain_TXKind62]);
            Controls.Add(txsKind[FormInComeMain_TXKind63]);
            Controls.Add(txsKind[FormInComeMain_TXKind64]);
            Controls.Add(txsKind[FormInComeMain_TXKind65]);
            Controls.Add(txsKind[FormInComeMain_TXKind66]);
            Controls.Add(txsKind[FormInComeMain_TXKind67]);
            Controls.Add(txsKind[FormInComeMain_TXKind68]);
            Controls.Add(txsKind[FormInComeMain_TXKind69]);
            Controls.Add(txsKind[FormInComeMain_TXKind70]);
            Controls.Add(txsKind[FormInComeMain_TXKind71]);
            Controls.Add(txsKind[FormInComeMain_TXKind72]);
            Controls.Add(txsKind[FormInComeMain_TXKind73]);
            Controls.Add(txsKind[FormInComeMain_TXKind74]);
            Controls.Add(txsKind[FormInComeMain_TXKind75]);
            Controls.Add(txsKind[FormInComeMain_TXKind76]);
            Controls.Add(txsKind[FormInComeMain_TXKind77]);
            Controls.Add(txsKind[FormInComeMain_TXKind78]);
            Controls.Add(txsKind[FormInComeMain_TXKind79]);
            Controls.Add(txsKind[FormInComeMain_TXKind80]);

            Controls.Add(txsKind[FormInComeMain_TXKind81]);
            Controls.Add(txsKind[FormInComeMain_TXKind82]);
            Controls.Add(txsKind[FormInComeMain_TXKind83]);
            Controls.Add(txsKind[FormInComeMain_TXKind84]);
            Controls.Add(txsKind[FormInComeMain_TXKind85]);
            Controls.Add(txsKind[FormInComeMain_TXKind86]);
            Controls.Add(txsKind[FormInComeMain_TXKind87]);
            Controls.Add(txsKind[FormInComeMain_TXKind88]);
            Controls.Add(txsKind[FormInComeMain_TXKind89]);

            Controls.Add(txsKind[FormInComeMain_TXKind90]);
            Controls.Add(txsKind[FormInComeMain_TXKind91]);
            Controls.Add(txsKind[FormInComeMain_TXKind92]);
            Controls.Add(txsKind[FormInComeMain_TXKind93]);
            Controls.Add(txsKind[FormInComeMain_TXKind94]);
            Controls.Add(txsKind[FormInComeMain_TXKind95]);
            Controls.Add(txsKind[FormInComeMain_TXKind96]);
            Controls.Add(txsKind[FormInComeMain_TXKind97]);
            Controls.Add(txsKind[FormInComeMain_TXKind98]);
            Controls.Add(txsKind[FormInComeMain_TXKind99]);
            Controls.Add(txsKind[FormInComeMain_TXKind100]);
            Controls.Add(txsKind[FormInComeMain_TXKind101]);
            Controls.Add(txsKind[FormInComeMain_TXKind102]);
            Controls.Add(txsKind[FormInComeMain_TXKind103]);
            Controls.Add(txsKind[FormInComeMain_TXKind104]);

            Controls.Add(txsKind[FormInComeMain_TXKind105]);
            Controls.Add(txsKind[FormInComeMain_TXKind106]);
            Controls.Add(txsKind[FormInComeMain_TXKind107]);
            Controls.Add(txsKind[FormInComeMain_TXKind108]);
            Controls.Add(txsKind[FormInComeMain_TXKind109]);
            Controls.Add(txsKind[FormInComeMain_TXKind110]);
            Controls.Add(txsKind[FormInComeMain_TXKind111]);
            Controls.Add(txsKind[FormInComeMain_TXKind112]);
            Controls.Add(txsKind[FormInComeMain_TXKind113]);
            Controls.Add(txsKind[FormInComeMain_TXKind114]);
            Controls.Add(txsKind[FormInComeMain_TXKind115]);
            Controls.Add(txsKind[FormInComeMain_TXKind116]);
            Controls.Add(txsKind[FormInComeMain_TXKind117]);
            Controls.Add(txsKind[FormInComeMain_TXKind118]);
            Controls.Add(txsKind[FormInComeMain_TXKind119]);



            // Digit filter, allowing digits, '.' and backspace, on number boxes 36–74. Boxes 30–35
            // are not given this filter here.
            txsKind[FormInComeMain_TXKind36].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind37].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind38].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind39].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind40].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind41].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind42].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind43].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind44].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind45].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind46].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind47].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind48].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind49].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind50].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind51].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind52].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind53].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind54].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind55].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind56].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind57].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind58].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind59].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind60].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind61].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind62].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind63].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind64].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind65].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind66].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind67].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind68].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind69].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind70].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind71].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind72].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind73].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
            txsKind[FormInComeMain_TXKind74].KeyPress += new KeyPressEventHandler(FormInComeMain_OnlyNumKeyPress);
        }

        /// <summary>
        /// Button handler registered through SetEvent. t is the button's index string, and arp is
        /// not read. Close hides at once. Save leaves the form on screen when KindSave reports a
        /// failure, so the entries can be corrected.
        /// </summary>
        private void BnAccKind(string t, string arp)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric string. The tags set in
            // InitKind are "0" and "1".
            switch (Convert.ToInt32(t))
            {
                case FormInComeMain_BNKind0:
                    // Hides without saving. Typed text stays in the boxes until KindShow
                    // overwrites it on the next display.
                    Hide();
                    if (closeOpenTmpBillState) FormCfgTmpBill.ShowWindow();
                    break;
                case FormInComeMain_BNKind1:
                    // KindSave hides the form itself on success, so this case has no Hide call of
                    // its own.
                    int e = KindSave();
                    // On −1 (a bad number or a failed write) the form stays visible and
                    // FormCfgTmpBill is not reopened.
                    if (e < 0) return;
                    if (closeOpenTmpBillState) FormCfgTmpBill.ShowWindow();
                    break;
                // Runs the same steps as BNKind1.
                case FormInComeMain_BNKind2:
                    int p = KindSave();
                    if (p < 0) return;
                    if (closeOpenTmpBillState) FormCfgTmpBill.ShowWindow();
                    break;
            }
        }

        /// <summary>
        /// Loads the stored entries into the grid and shows the form. It writes only the boxes
        /// whose keys come back from GetInComeKind and never clears the others, so a key missing
        /// from the store leaves its box with whatever text it had before.
        /// </summary>
        private void KindShow()
        {
            // Set before the store is read, so it is already true even if GetInComeKind fails.
            isClickEditItemForOtherIncome = true;
            // Each entry has an int Key and a string array Value. The keys KindSave writes, 1–30
            // and 1001–1045, all map onto existing boxes.
            var kindnames = SqliteFunc.GetInComeKind();
            // Different keys target different boxes, so the order in which the store returns
            // entries does not change the result.
            foreach (var k in kindnames)
            {
                // Keys below 1000 are names. Only element 1 is shown; element 0, which KindSave
                // stores as "0", is ignored.
                if (k.Key < 1000)
                {
                    var ss = k.Value;
                    // Relies on keys below 1000 being 1–30, the range KindSave writes; key k fills
                    // box k − 1. For example, key 7 fills box 6 at x 86, y 318.
                    txsKind[k.Key - 1].Text = ss[1];
                }
                else
                {
                    var ss = k.Value;
                    // Pair keys map by their offset from 1001. Key 1017 puts element 0 in box 46
                    // (x 786, y 123) and element 1 in box 91 (x 856, y 123).
                    txsKind[FormInComeMain_TXKind30+ k.Key - 1001].Text = ss[0];
                    // The largest pair key, 1045, maps to boxes 74 and 119, the last slots of the
                    // two pair blocks.
                    txsKind[FormInComeMain_TXKind75 + k.Key - 1001].Text = ss[1];
                }
            }
            // Location is set after Show, so the default placement of the first display is
            // replaced. Every display ends at (279, 150) in the parent's client area.
            Show();
            Location = new Point(279, 150);
            // Raises the form above any other MDI children that overlap it.
            BringToFront();
        }

        /// <summary>
        /// Collects all 75 entries, validates the pairs, and writes them in one SaveInComeKind
        /// call, then hides the form and calls FormInComeMain.SSetKindBnInfo. Returns 1 on success
        /// and −1 on any failure. Validation finishes before the single write, so a rejected pair
        /// stops the save before anything is stored.
        /// </summary>
        private int KindSave()
        {
            // Keys are 1–30 and 1001–1045, each added once, so Add never meets a duplicate.
            var kindnames = new System.Collections.Generic.Dictionary<int, string[]>();
            // The 30 names: key i + 1 holds ["0", text of box i]. This is the layout KindShow
            // reads back through element 1.
            for (int i = FormInComeMain_TXKind0; i < FormInComeMain_TXKind30; i++)
            {
                var ss = new System.Collections.Generic.List<string>();
                // The fixed "0" as element 0 keeps every stored value a two-element array,
                // matching the pair entries.
                ss.Add("0");
                ss.Add(txsKind[i].Text);
                kindnames.Add(i + 1, ss.ToArray());
            }
            // The 45 pairs: the loop runs i = 0..44, and key i + 1001 holds [number box 30 + i,
            // name box 75 + i].
            for (int i = FormInComeMain_TXKind0; i < FormInComeMain_TXKind45; i++)
            {
                var ss = new System.Collections.Generic.List<string>();
                // The number is stored as the text typed. The check below parses it into a
                // separate variable and does not change ss.
                ss.Add(txsKind[FormInComeMain_TXKind30 + i].Text);
                ss.Add(txsKind[FormInComeMain_TXKind75 + i].Text);
                // A pair with an empty name is saved as it stands, without checking its number.
                // Only named pairs must point at a valid name key.
                if (ss[1].Length > 0)
                {
                    // ss[BNKind0] is ss[0], the number text from box 30 + i.
                    int num = SqlFunc.GetNumIntNoErr(ss[FormInComeMain_BNKind0]);
                    // The number must refer to one of the 30 name keys. Values 1–30 pass, while 0,
                    // a negative value, or 31 and above stops the save. For example, a filled name
                    // with the number "31" is rejected.
                    if(num<=0 || num>30)
                    {
                        string s = ss[1] + " 對應編號尚未填寫確實!!";
                        // Shows the pair's name followed by a note that its number is not filled
                        // in correctly. The method then returns before SaveInComeKind, so nothing
                        // from this attempt is stored and the form stays open.
                        FormAlert.Show(s,true);
                        return -1;
                    }
                }
                // Unnamed pairs and valid ones are both added, so a save that gets past the loop
                // always holds all 45 pair keys.
                kindnames.Add(i + 1001, ss.ToArray());
            }
            // A negative result from the store counts as a failed write. The form then stays
            // visible with its text intact.
            if (SqliteFunc.SaveInComeKind(kindnames) < 0)
            {
                // Shows a save-error message box and reports −1 to BnAccKind.
                MessageBox.Show("存檔錯誤!!");
                return -1;
            }

            // Hide and the main-form call run only after a successful write.
            Hide();
            // Runs only after the new set has been stored, never after a rejected or failed save.
            FormInComeMain.SSetKindBnInfo();
            return 1;

        }

        /// <summary>
        /// Key filter allowing digits, backspace (char 8), '.' and '-'; any other character is
        /// marked Handled and the TextBox drops it. It checks each key on its own rather than the
        /// resulting text, so several '.' characters or a '-' in the middle can still be typed.
        /// </summary>
        private void FormInComeMain_OnlyNumKeyCanMinusPress(object sender, KeyPressEventArgs e)
        {
            // Trace: '5' makes the inner test false, so the negation lets it through. 'x' makes
            // the inner test true and is blocked. '-' is blocked by the inner test but let through
            // by the OR on the right.
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != (char)8) && (e.KeyChar != '.')) || (e.KeyChar == '-'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// A stricter filter that allows digits and backspace only, so '.', '-' and '/' are all
        /// dropped.
        /// </summary>
        private void FormInComeMain_PureNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // Trace: '7' passes the first test and backspace passes the second. '.' passes neither
            // and is marked Handled.
            if (!(e.KeyChar < '0' || e.KeyChar > '9') || (e.KeyChar == (char)8))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// The filter attached to number boxes 36–74 in InitKind. It allows digits, backspace and
        /// '.', and drops '-', so a minus sign cannot be typed into those boxes.
        /// </summary>
        private void FormInComeMain_OnlyNumKeyPress(object sender, KeyPressEventArgs e)
        {
            // Trace: '.' makes the inner test true and would be blocked, but the OR on the right
            // lets it through. Enter (char 13) fails both tests and is marked Handled.
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)8) || (e.KeyChar == '.'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts the same characters as FormInComeMain_OnlyNumKeyCanMinusPress: digits,
        /// backspace, '.' and '-'.
        /// </summary>
        private void FormInComeMain_OnlyNumBarKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != (char)8) && (e.KeyChar != '.')) || (e.KeyChar == '-'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts ASCII letters a–z and A–Z, digits, '-', '.' and backspace through the inner
        /// test, and '/' through the OR on the right. Spaces and other punctuation are dropped.
        /// </summary>
        private void FormInComeMain_OnlyEngNumKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!((e.KeyChar < 'a' || e.KeyChar > 'z') &&
                (e.KeyChar < 'A' || e.KeyChar > 'Z') &&
                (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '-')
                && (e.KeyChar != (char)8) && (e.KeyChar != '.')) || (e.KeyChar == '/'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts digits, backspace and '/' only. Like the other filters, it checks each key on
        /// its own, so '/' can appear any number of times.
        /// </summary>
        private void FormInComeMain_OnlyYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)8) || (e.KeyChar == '/'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts the same characters as FormInComeMain_OnlyEngNumKeyPress.
        /// </summary>
        private void FormInComeMain_OnlyEngNumSlashKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!((e.KeyChar < 'a' || e.KeyChar > 'z') &&
                (e.KeyChar < 'A' || e.KeyChar > 'Z') &&
                (e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar != '-')
                && (e.KeyChar != (char)8) && (e.KeyChar != '.')) || (e.KeyChar == '/'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Accepts the same characters as FormInComeMain_OnlyYearMKeyPress: digits, backspace and
        /// '/'.
        /// </summary>
        private void FormInComeMain_PureYearMKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != (char)8) || (e.KeyChar == '/'))
            {
                e.Handled = false;
                return;
            }
            else
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Attached in InitKind to most grid boxes. Enter moves focus forward to the next tab stop,
        /// descending into nested containers and wrapping from the last stop to the first. Other
        /// keys pass through unchanged.
        /// </summary>
        private void FormInComeMain_EnterKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // ActiveControl is the form's focused child, the box where Enter was pressed, so
                // the search starts from that box.
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// Moves focus to the next field on Enter, the same way FormInComeMain_EnterKeyDown does.
        /// </summary>
        private void txsBank_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SelectNextControl(ActiveControl, true, true, true, true);
            }
        }

        /// <summary>
        /// 清理任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called through Dispose(), not from the
            // finalizer. Because components stays null here, this branch is skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Lets the base Form release its window handle and child controls, which include the
            // buttons and boxes added in InitKind.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormCfgKind
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackgroundImage = global::TalmeRio.Properties.Resources.control_back1;
            this.ClientSize = new System.Drawing.Size(1362, 774);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormCfgKind";
            this.ShowInTaskbar = false;
            this.Text = "FormCfgKind";
            this.ResumeLayout(false);

        }
    }
}
