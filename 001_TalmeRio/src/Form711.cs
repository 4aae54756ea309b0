/*
 * Builds and drives one MDI child screen made of image buttons, text-box arrays, several overlay
 * panels and a WebView2 control. The constructor wires everything once. It registers the form in
 * the static Core slot, starts WebView2 set-up, reads the house-ID length setting from SQLite,
 * builds each panel's controls through the InitB methods and creates the one main button. Panels
 * and the form itself are put out of sight by moving them to x = 10000 rather than by hiding them.
 * PanelShow, ShowWindow and CloseAll bring them into view or send them away just by changing
 * Location and bringing them to front. Button clicks arrive as index strings that the handlers
 * parse back to integers and switch on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Data.Sqlite;
using Sunny.UI;
using Newtonsoft.Json.Linq;
using System.Diagnostics;


namespace TalmeRio
{
    public partial class Form711: Form
    {
        /// <summary>
        /// Static handle to the most recently constructed instance; the constructor assigns it, so
        /// it stays null until the first Form711 is built and a second construction replaces it.
        /// </summary>
        public static Form711 Core = null;
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x02000000 is the Win32 WS_EX_COMPOSITED extended style, which makes Windows
                // paint the form and all its child controls double-buffered in one pass. This cuts
                // flicker when the overlapping panels are moved in front of each other.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// Holds the single main button made in the constructor; its array index is also the click
        /// tag that BnMainAcc switches on.
        /// </summary>
        private ImgBn[] bnsMain;
        private int fastKeyin1 = 0;
        private int fastKeyin2 = 0;


        /// <summary>
        /// Four buttons of the panelB711 dialog, created by InitB711; the constants below name
        /// their slots 0 to 3.
        /// </summary>
        private ImgBn[] bnsB711;
        private const int Form711_BNB71101 = 0;
        private const int Form711_BNB71102 = 1;
        private const int Form711_BNB71103 = 2;
        private const int Form711_BNB71104 = 3;

        /// <summary>
        /// Button and text-box arrays for panelB1. The two runs of constants that follow are their
        /// slot numbers, contiguous from 0, with buttons up to 24 and boxes up to 139.
        /// </summary>
        private ImgBn[] bnsB1;
        private TextBoxPro[] txsB1;

        private const int Form711_BNB10 = 0;
        private const int Form711_BNB11 = 1;
        private const int Form711_BNB12 = 2;
        private const int Form711_BNB13 = 3;
        private const int Form711_BNB14 = 4;
        private const int Form711_BNB15 = 5;
        private const int Form711_BNB16 = 6;
        private const int Form711_BNB17 = 7;
        private const int Form711_BNB18 = 8;
        private const int Form711_BNB19 = 9;
        private const int Form711_BNB110 = 10;
        private const int Form711_BNB111 = 11;
        private const int Form711_BNB112 = 12;
        private const int Form711_BNB113 = 13;
        private const int Form711_BNB114 = 14;
        private const int Form711_BNB115 = 15;
        private const int Form711_BNB116 = 16;
        private const int Form711_BNB117 = 17;
        private const int Form711_BNB118 = 18;
        private const int Form711_BNB119 = 19;
        private const int Form711_BNB120 = 20;
        private const int Form711_BNB121 = 21;
        private const int Form711_BNB122 = 22;
        private const int Form711_BNB123 = 23;
        private const int Form711_BNB124 = 24;

        private const int Form711_TXB10 = 0;
        private const int Form711_TXB11 = 1;
        private const int Form711_TXB12 = 2;
        private const int Form711_TXB13 = 3;
        private const int Form711_TXB14 = 4;
        private const int Form711_TXB15 = 5;
        private const int Form711_TXB16 = 6;
        private const int Form711_TXB17 = 7;
        private const int Form711_TXB18 = 8;
        private const int Form711_TXB19 = 9;
        private const int Form711_TXB110 = 10;
        private const int Form711_TXB111 = 11;
        private const int Form711_TXB112 = 12;
        private const int Form711_TXB113 = 13;
        private const int Form711_TXB114 = 14;
        private const int Form711_TXB115 = 15;
        private const int Form711_TXB116 = 16;
        private const int Form711_TXB117 = 17;
        private const int Form711_TXB118 = 18;
        private const int Form711_TXB119 = 19;
        private const int Form711_TXB120 = 20;
        private const int Form711_TXB121 = 21;
        private const int Form711_TXB122 = 22;
        private const int Form711_TXB123 = 23;
        private const int Form711_TXB124 = 24;
        private const int Form711_TXB125 = 25;
        private const int Form711_TXB126 = 26;
        private const int Form711_TXB127 = 27;
        private const int Form711_TXB128 = 28;
        private const int Form711_TXB129 = 29;
        private const int Form711_TXB130 = 30;
        private const int Form711_TXB131 = 31;
        private const int Form711_TXB132 = 32;
        private const int Form711_TXB133 = 33;
        private const int Form711_TXB134 = 34;
        private const int Form711_TXB135 = 35;
        private const int Form711_TXB136 = 36;
        private const int Form711_TXB137 = 37;
        private const int Form711_TXB138 = 38;
        private const int Form711_TXB139 = 39;
        private const int Form711_TXB140 = 40;
        private const int Form711_TXB141 = 41;
        private const int Form711_TXB142 = 42;
        private const int Form711_TXB143 = 43;
        private const int Form711_TXB144 = 44;
        private const int Form711_TXB145 = 45;
        private const int Form711_TXB146 = 46;
        private const int Form711_TXB147 = 47;
        private const int Form711_TXB148 = 48;
        private const int Form711_TXB149 = 49;
        private const int Form711_TXB150 = 50;
        private const int Form711_TXB151 = 51;
        private const int Form711_TXB152 = 52;
        private const int Form711_TXB153 = 53;
        private const int Form711_TXB154 = 54;
        private const int Form711_TXB155 = 55;
        private const int Form711_TXB156 = 56;
        private const int Form711_TXB157 = 57;
        private const int Form711_TXB158 = 58;
        private const int Form711_TXB159 = 59;
        private const int Form711_TXB160 = 60;
        private const int Form711_TXB161 = 61;
        private const int Form711_TXB162 = 62;
        private const int Form711_TXB163 = 63;
        private const int Form711_TXB164 = 64;
        private const int Form711_TXB165 = 65;
        private const int Form711_TXB166 = 66;
        private const int Form711_TXB167 = 67;
        private const int Form711_TXB168 = 68;
        private const int Form711_TXB169 = 69;
        private const int Form711_TXB170 = 70;
        private const int Form711_TXB171 = 71;
        private const int Form711_TXB172 = 72;
        private const int Form711_TXB173 = 73;
        private const int Form711_TXB174 = 74;
        private const int Form711_TXB175 = 75;
        private const int Form711_TXB176 = 76;
        private const int Form711_TXB177 = 77;
        private const int Form711_TXB178 = 78;
        private const int Form711_TXB179 = 79;
        private const int Form711_TXB180 = 80;
        private const int Form711_TXB181 = 81;
        private const int Form711_TXB182 = 82;
        private const int Form711_TXB183 = 83;
        private const int Form711_TXB184 = 84;
        private const int Form711_TXB185 = 85;
        private const int Form711_TXB186 = 86;
        private const int Form711_TXB187 = 87;
        private const int Form711_TXB188 = 88;
        private const int Form711_TXB189 = 89;
        private const int Form711_TXB190 = 90;
        private const int Form711_TXB191 = 91;
        private const int Form711_TXB192 = 92;
        private const int Form711_TXB193 = 93;
        private const int Form711_TXB194 = 94;
        private const int Form711_TXB195 = 95;
        private const int Form711_TXB196 = 96;
        private const int Form711_TXB197 = 97;
        private const int Form711_TXB198 = 98;
        private const int Form711_TXB199 = 99;
        private const int Form711_TXB1100 = 100;
        private const int Form711_TXB1101 = 101;
        private const int Form711_TXB1102 = 102;
        private const int Form711_TXB1103 = 103;
        private const int Form711_TXB1104 = 104;
        private const int Form711_TXB1105 = 105;
        private const int Form711_TXB1106 = 106;
        private const int Form711_TXB1107 = 107;
        private const int Form711_TXB1108 = 108;
        private const int Form711_TXB1109 = 109;
        private const int Form711_TXB1110 = 110;
        private const int Form711_TXB1111 = 111;
        private const int Form711_TXB1112 = 112;
        private const int Form711_TXB1113 = 113;
        private const int Form711_TXB1114 = 114;
        private const int Form711_TXB1115 = 115;
        private const int Form711_TXB1116 = 116;
        private const int Form711_TXB1117 = 117;
        private const int Form711_TXB1118 = 118;
        private const int Form711_TXB1119 = 119;
        private const int Form711_TXB1120 = 120;
        private const int Form711_TXB1121 = 121;
        private const int Form711_TXB1122 = 122;
        private const int Form711_TXB1123 = 123;
        private const int Form711_TXB1124 = 124;
        private const int Form711_TXB1125 = 125;
        private const int Form711_TXB1126 = 126;
        private const int Form711_TXB1127 = 127;
        private const int Form711_TXB1128 = 128;
        private const int Form711_TXB1129 = 129;
        private const int Form711_TXB1130 = 130;
        private const int Form711_TXB1131 = 131;
        private const int Form711_TXB1132 = 132;
        private const int Form711_TXB1133 = 133;
        private const int Form711_TXB1134 = 134;
        private const int Form711_TXB1135 = 135;
        private const int Form711_TXB1136 = 136;
        private const int Form711_TXB1137 = 137;
        private const int Form711_TXB1138 = 138;
        private const int Form711_TXB1139 = 139;


        /// <summary>
        /// Each later panel follows the same pattern: one ImgBn array and one TextBoxPro array,
        /// with constants naming their slots from 0.
        /// </summary>
        private ImgBn[] bnsB2;
        private TextBoxPro[] txsB2;

        private const int Form711_BNB20 = 0;
        private const int Form711_BNB21 = 1;

        private const int Form711_TXB20 = 0;

        private ImgBn[] bnsB3;
        private TextBoxPro[] txsB3;

        private const int Form711_BNB30 = 0;
        private const int Form711_BNB31 = 1;
        private const int Form711_BNB32 = 2;
        private const int Form711_BNB33 = 3;

        private const int Form711_TXB30 = 0;
        private const int Form711_TXB31 = 1;
        private const int Form711_TXB32 = 2;
        private const int Form711_TXB33 = 3;
        private const int Form711_TXB34 = 4;
        private const int Form711_TXB35 = 5;
        private const int Form711_TXB36 = 6;
        private const int Form711_TXB37 = 7;
        private const int Form711_TXB38 = 8;
        /// <summary>
        /// TXB38A and TXB38B take slots 9 and 10 right after TXB38, so the digits in a name here do
        /// not always match its slot number.
        /// </summary>
        private const int Form711_TXB38A = 9;
        private const int Form711_TXB38B = 10;


        private ImgBn[] bnsB4;
        private TextBoxPro[] txsB4;

        private const int Form711_BNB40 = 0;
        private const int Form711_BNB41 = 1;

        private const int Form711_TXB40 = 0;
        private const int Form711_TXB41 = 1;
        private const int Form711_TXB42 = 2;
        private const int Form711_TXB43 = 3;
        private const int Form711_TXB44 = 4;
        private const int Form711_TXB45 = 5;
        private const int Form711_TXB46 = 6;
        private const int Form711_TXB47 = 7;

        private ImgBn[] bnsB5;
        private TextBoxPro[] txsB5;

        private const int Form711_BNB50 = 0;
        private const int Form711_BNB51 = 1;
        private const int Form711_BNB52 = 2;
        private const int Form711_BNB53 = 3;
        private const int Form711_BNB54 = 4;

        private const int Form711_TXB50 = 0;
        private const int Form711_TXB51 = 1;
        private const int Form711_TXB52 = 2;
        private const int Form711_TXB53 = 3;
        private const int Form711_TXB54 = 4;
        private const int Form711_TXB55 = 5;
        private const int Form711_TXB56 = 6;
        private const int Form711_TXB57 = 7;
        private const int Form711_TXB58 = 8;
        private const int Form711_TXB59 = 9;
        private const int Form711_TXB510 = 10;
        private const int Form711_TXB511 = 11;
        private const int Form711_TXB512 = 12;
        private const int Form711_TXB513 = 13;
        private const int Form711_TXB514 = 14;
        private const int Form711_TXB515 = 15;
        private const int Form711_TXB516 = 16;
        private const int Form711_TXB517 = 17;
        private const int Form711_TXB518 = 18;
        private const int Form711_TXB519 = 19;
        private const int Form711_TXB520 = 20;
        private const int Form711_TXB521 = 21;
        private const int Form711_TXB522 = 22;
        private const int Form711_TXB523 = 23;
        private const int Form711_TXB524 = 24;
        private const int Form711_TXB525 = 25;
        private const int Form711_TXB526 = 26;
        private const int Form711_TXB527 = 27;
        private const int Form711_TXB528 = 28;
        private const int Form711_TXB529 = 29;
        private const int Form711_TXB530 = 30;
        private const int Form711_TXB531 = 31;
        private const int Form711_TXB532 = 32;
        private const int Form711_TXB533 = 33;
        private const int Form711_TXB534 = 34;
        private const int Form711_TXB535 = 35;
        private const int Form711_TXB536 = 36;
        private const int Form711_TXB537 = 37;
        private const int Form711_TXB538 = 38;
        private const int Form711_TXB539 = 39;
        private const int Form711_TXB540 = 40;
        private const int Form711_TXB541 = 41;
        private const int Form711_TXB542 = 42;
        private const int Form711_TXB543 = 43;
        private const int Form711_TXB544 = 44;
        private const int Form711_TXB545 = 45;
        private const int Form711_TXB546 = 46;
        private const int Form711_TXB547 = 47;
        private const int Form711_TXB548 = 48;
        private const int Form711_TXB549 = 49;
        private const int Form711_TXB550 = 50;
        private const int Form711_TXB551 = 51;
        private const int Form711_TXB552 = 52;
        private const int Form711_TXB553 = 53;
        private const int Form711_TXB554 = 54;
        private const int Form711_TXB555 = 55;
        private const int Form711_TXB556 = 56;
        private const int Form711_TXB557 = 57;
        private const int Form711_TXB558 = 58;
        private const int Form711_TXB559 = 59;
        private const int Form711_TXB560 = 60;
        private const int Form711_TXB561 = 61;


        private ImgBn[] bnsB6;
        private TextBoxPro[] txsB6;

        private const int Form711_BNB60 = 0;
        private const int Form711_BNB61 = 1;
        private const int Form711_BNB62 = 2;

        private const int Form711_TXB60 = 0;
        private const int Form711_TXB61 = 1;

        private ImgBn[] bnsB9;
        private TextBoxPro[] txsB9;

        private const int Form711_BNB90 = 0;
        private const int Form711_BNB91 = 1;
        private const int Form711_BNB92 = 2;
        private const int Form711_BNB93 = 3;
        private const int Form711_BNB94 = 4;
        private const int Form711_BNB95 = 5;
        private const int Form711_BNB96 = 6;
        private const int Form711_BNB97 = 7;

        private const int Form711_TXB90 = 0;
        private const int Form711_TXB91 = 1;
        private const int Form711_TXB92 = 2;
        private const int Form711_TXB93 = 3;
        private const int Form711_TXB94 = 4;

        private ImgBn[] bnsB10;
        private TextBoxPro[] txsB10;

        private const int Form711_BNB100 = 0;
        private const int Form711_BNB101 = 1;

        private const int Form711_TXB100 = 0;
        private const int Form711_TXB101 = 1;
        private const int Form711_TXB102 = 2;


        private string areaNow = "";
        private int[] hhnIDsNow;

        /// <summary>
        /// Starts at -1, which lies below every zero-based index.
        /// </summary>
        private int areaNowNo = -1;
        private int areaMax = 0;
        private int sm1BnNo = 0;
        private int sm1FastType = 0;
        private int sm1PageNow = 0;

        /// <summary>
        /// Each panelB field is an overlay panel laid over the form; any that is not in use sits at
        /// x = 10000.
        /// </summary>
        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private Panel panelB1;
        private Panel panelB2;
        private Panel panelB3;
        private Panel panelB4;
        private Panel panelB5;
        private Panel panelB6;
        private Panel panelB7;
        private Panel panelB8;
        private Panel panelB9;
        private Panel panelB10;
        private Panel panelB711;

        /// <summary>
        /// A Windows Forms timer, so Ter_Tick runs on the UI thread; the constructor sets it to 10
        /// ms and leaves it disabled until other code starts it.
        /// </summary>
        private System.Windows.Forms.Timer timerForXlsDown = new System.Windows.Forms.Timer();


        private bool AreaSetLoading = false;
        private List<int> chkHhnIDs = new List<int>();
        private bool saving = false;
        private bool xlsDowning = false;
        private bool initOk = false;

        private System.ComponentModel.IContainer components = null;

        public Form711()
        {
            // The lines below use wv1 and the panel fields, which have no initialiser in this
            // class, so InitializeComponent has to run first.
            InitializeComponent();
            MdiParent = FormMain.Core;
            // The returned task is not awaited, so the constructor carries on while the WebView2
            // runtime is still starting; the zoom factor is set on the control rather than on
            // CoreWebView2.
            wv1.EnsureCoreWebView2Async(null, null);
            Form711.Core = this;
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

            // The Tick handler is attached once here; each further += would add another call per
            // tick.
            timerForXlsDown.Enabled = false;
            timerForXlsDown.Interval = 10;
            timerForXlsDown.Tick += new EventHandler(Ter_Tick);

            // Read once per construction into a global setting that the rest of the program
            // shares.
            GlobalState.cfgHouseNoMaxLen = SqliteFunc.GetSMHouseIDLen();

            // Panels B7 and B8 have no Init call; in this class they are only sized and moved into
            // place.
            InitB1();
            InitB2();
            InitB3();
            InitB4();
            InitB5();
            InitB6();
            InitB9();
            InitB10();

            // InitB711 sets panelB711's size and off-screen location itself, which is why that
            // panel is absent from the two blocks at the end of the constructor.
            InitB711();

            bnsMain = new ImgBn[1];
            // This ResBox batch runs in the same order as InitB711's: Clear, then ImgBnAdd for
            // each button, then ImgBnRun with the archive name, then ImgBnInit.
            ResBox.Clear();
            bnsMain[0] = new ImgBn("inc_a2", new Size(120, 70), new Point(1485, 550));

            for (int i = 0; i < bnsMain.Length; i++)
            {
                this.Controls.Add(bnsMain[i]);
                // The tag is the button's index as a string, so button 0 reaches BnMainAcc with t
                // = "0" and lands in case 0.
                bnsMain[i].SetEvent( this.BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsMain[i]);                
                bnsMain[i].BackColor = Color.Transparent;
            }
            ResBox.ImgBnRun("21m.zip");
            ResBox.ImgBnInit();

            // Sizes in pixels; PanelShow later chooses the on-screen position for each of them.
            panelB1.Size = new Size(1294, 897);
            panelB2.Size = new Size(262, 241);            
            panelB3.Size = new Size(1294, 897);            
            panelB4.Size = new Size(1294, 897);
            panelB5.Size = new Size(1494, 947);
            panelB6.Size = new Size(932, 532);
            panelB7.Size = new Size(702, 428);
            panelB8.Size = new Size(1172, 897);
            panelB9.Size = new Size(702, 428);
            panelB10.Size = new Size(392, 339);

            // x = 10000 keeps every panel off screen until PanelShow moves it in.
            panelB1.Location = new Point(10000, 0);
            panelB2.Location = new Point(10000, 0);            
            panelB3.Location = new Point(10000, 0);            
            panelB4.Location = new Point(10000, 0);
            panelB5.Location = new Point(10000, 0);
            panelB6.Location = new Point(10000, 0);
            panelB7.Location = new Point(10000, 0);
            panelB8.Location = new Point(10000, 0);
            panelB9.Location = new Point(10000, 0);
            panelB10.Location = new Point(10000, 0);

        }


        /// <summary>
        /// Click handler for the main button. t is the tag given to SetEvent; Convert.ToInt32
        /// throws on a tag that is not a number, so tags must stay decimal strings.
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            int tag = Convert.ToInt32(t);
            switch (tag)
            {
                case 0:
                    // While GlobalState.lockSuper is set, the click only shows an alert and opens
                    // nothing.
                    if (GlobalState.lockSuper)
                    {
                        FormAlert.Show("權限未開放", true);
                    }
                    else
                        Form711Func.ShowWindow();
                    break;
            }
        }

        /// <summary>
        /// Only moves the form off screen. The form is not hidden, and panels already placed on
        /// screen keep their positions, so they reappear with the form.
        /// </summary>
        public void CloseAll()
        {            
            this.Location = new Point(10000, 0);
        }

        /// <summary>
        /// Refreshes the HTML first, so the page is updated before the form moves to (0, 140) and
        /// is shown and raised above its MDI siblings.
        /// </summary>
        public void ShowWindow()
        {
            UpdateHtml();
            this.Location = new Point(0, 140);
            this.Show();
            this.BringToFront();
        }

        private void BnAcc(string t, string arp)
        {
            int tag = Convert.ToInt32(t);
            switch (tag)
            {
                case 0:
                    break;
            }
        }

        /// <summary>
        /// Moves one overlay panel into view, chosen by n. Cases 1, 3, 4, 5 and 6 first call their
        /// PanelAcc method to refresh contents, and cases 7, 8 and 10 only move the panel. Any
        /// other n, such as 2, does nothing.
        /// </summary>
        public void PanelShow(int n)
        {
            switch (n)
            {
                // panelB1 is 1294 px wide, so at x = 313 it spans 313 to 1607; panelB3 and panelB4
                // have the same size and spot.
                case 1:
                    PanelAcc1();
                    panelB1.Location = new Point(313, 2);
                    panelB1.BringToFront();
                    break;
                case 3:
                    PanelAcc3();
                    panelB3.Location = new Point(313, 2);
                    panelB3.BringToFront();
                    break;
                case 4:
                    PanelAcc4();
                    panelB4.Location = new Point(313, 2);
                    panelB4.BringToFront();
                    break;
                // panelB5 is 200 px wider than B1 and starts 100 px further left, so at x = 213 it
                // spans 213 to 1707.
                case 5:
                    PanelAcc5();
                    panelB5.Location = new Point(213, 2);
                    panelB5.BringToFront();
                    break;
                // 932 by 532 placed at (494, 274) puts the panel's centre at (960, 540), half of
                // 1920 by 1080; panelB7 at (609, 326) with 702 by 428 is centred the same way.
                case 6:
                    PanelAcc6();
                    panelB6.Location = new Point(494, 274);
                    panelB6.BringToFront();
                    break;
                case 7:
                    panelB7.Location = new Point(609, 326);
                    panelB7.BringToFront();
                    break;
                case 8:
                    panelB8.Location = new Point(374, 2);
                    panelB8.BringToFront();
                    break;
                // Panel 9 is not moved here; LastPayShow handles it.
                case 9:
                    LastPayShow();                    
                    break;
                case 10:
                    panelB10.Location = new Point(764, 350);
                    panelB10.BringToFront();
                    break;
                case 711:
                    // GetSM711 is indexed at [0] without a length check, so it must return at
                    // least one element.
                    string[] sm711 = SqliteFunc.GetSM711();
                    // A stored "2" selects button 3 and any other value selects button 2. The two
                    // are linked through AddXOR in InitB711, so choosing one is meant to clear the
                    // other.
                    if (sm711[0] == "2")
                    {
                        bnsB711[3].SetOpted();
                    }
                    else
                    {
                        bnsB711[2].SetOpted();
                    }
                    panelB711.Location = new Point(510, 310);
                    panelB711.BringToFront();
                    break;
            }
        }

        /// <summary>
        /// This opens the stored address through the shell, with its default handler, not in wv1.
        /// An empty first setting skips the call.
        /// </summary>
        public void WebShow()
        {
            // GetSM6 must return at least one element, since only sm6[0] is read.
            string[] sm6  = SqliteFunc.GetSM6();
            StartLink(sm6[0]);
        }

        /// <summary>
        /// Opens a link or path through the shell; an empty one does nothing, and one that cannot
        /// be opened shows 連結開啟失敗.
        /// </summary>
        internal static void StartLink(string target)
        {
            // target is dereferenced before the try, so a null target throws to the caller instead
            // of raising the alert.
            if (target.Length == 0) return;
            try
            {
                // Any exception from Process.Start is caught below, so callers such as WebShow
                // need no error handling of their own.
                System.Diagnostics.Process.Start(target);
            }
            catch (Exception)
            {
                FormAlert.Show("連結開啟失敗!!", true);
            }
        }

        /// <summary>
        /// Builds the panelB711 dialog. It creates four buttons, loads their images in one ResBox
        /// batch from "21b711.zip" and pairs buttons 2 and 3 as exclusive toggles. It then adds all
        /// four to the panel and parks the panel off screen.
        /// </summary>
        private void InitB711()
        {
            bnsB711 = new ImgBn[4];
            ResBox.Clear();
            bnsB711[0] = new ImgBn("public_b1", new Size(50, 28), new Point(849, 1));
            bnsB711[1] = new ImgBn("public_b3", new Size(130, 74), new Point(749, 49));
            // Buttons 2 and 3 share one image set and are stacked 42 px apart; at 38 px high, that
            // leaves a 4 px gap between them.
            bnsB711[2] = new ImgBn("hhod_b1", new Size(40, 38), new Point(21, 74));
            bnsB711[3] = new ImgBn("hhod_b1", new Size(40, 38), new Point(21, 116));
            ResBox.ImgBnInit();
            for (int i = 0; i < bnsB711.Length; i++)
            {
                bnsB711[i].BackColor = Color.Transparent;
                // Each button's index string is its tag, so BnAccB711 receives "0" to "3", which
                // match the Form711_BNB71101 to BNB71104 constants.
                bnsB711[i].SetEvent(this.BnAccB711, i.ToString());
                ResBox.ImgBnAdd(ref bnsB711[i]);
            }
            // ImgBnInit is called both before and after this batch's ImgBnAdd and ImgBnRun calls.
            ResBox.ImgBnRun("21b711.zip");
            ResBox.ImgBnInit();

            // SetOnOff makes buttons 2 and 3 toggles, and the two AddXOR calls link them in both
            // directions; PanelShow case 711 relies on this pair when it selects one of them with
            // SetOpted.
            bnsB711[2].SetOnOff();
            bnsB711[3].SetOnOff();
            bnsB711[2].AddXOR(bnsB711[3]);
            bnsB711[3].AddXOR(bnsB711[2]);

            // The buttons are added to the panel only after the ResBox batch has run.
            panelB711.Controls.Add(bnsB711[0]);
            panelB711.Controls.Add(bnsB711[1]);
            panelB711.Controls.Add(bnsB711[2]);
            panelB711.Controls.Add(bnsB711[3]);

            panelB711.Size = new Size(900, 468);
            // Off screen until PanelShow(711) moves it to (510, 310); with a size of 900 by 468,
            // that puts its centre at (960, 544).
            panelB711.Location = new Point(10000, 0);
        }




    }
}
