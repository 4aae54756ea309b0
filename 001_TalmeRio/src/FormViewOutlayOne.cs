/*
 * Shows one payment voucher as a generated PDF inside an embedded viewer, with side buttons for
 * saving, printing, zooming, paging and jumping to labelled pages. ShowWindow passes a record
 * index to SetInfo, which loads that record's fields into dats and calls MakePDF. MakePDF builds
 * the QuestPDF layout in MakePdfA3, renders it into a memory stream and loads it into pv1. It then
 * labels up to 36 jump buttons and records in cfgBns which page each one opens. Every button click
 * goes through BnAccV1, keyed by the button's array index passed as a string; closing moves the
 * form off-screen instead of hiding it.
 */
using Newtonsoft.Json.Linq;
using PdfiumViewer;
using QuestPDF.Elements;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Size = System.Drawing.Size;
using Color = System.Drawing.Color;

namespace TalmeRio
{
	/// <summary>
	/// The viewer pv1 sits on the left at (10,10), and the image buttons and two text boxes sit on
	/// the right. The PDF and its page map are rebuilt each time SetInfo runs.
	/// </summary>
	public class FormViewOutlayOne : Form
	{
		/// <summary>
		/// Set in the constructor, so it always refers to the most recently constructed instance.
		/// </summary>
		public static FormViewOutlayOne Core;

		/// <summary>
		/// The on-screen position the form returns to each time it is shown. BnAccV1 case 4 moves
		/// it away from here.
		/// </summary>
		private Point posMain = new Point(126, 0);

		/// <summary>
		/// Maps a ShowPage argument to a zero-based viewer page. MakePDF fills it as key 0 → page
		/// 0, then key n → page n for each labelled entry.
		/// </summary>
		private Dictionary<int, int> cfgBns = new Dictionary<int, int>();

		/// <summary>
		/// Guards ShowWindow against re-entry: a call made while a build is in progress does
		/// nothing.
		/// </summary>
		private bool making = false;

		/// <summary>
		/// Set on Load so the first DisplayRectangleChanged event is ignored. Every later event
		/// refreshes the page counter.
		/// </summary>
		private bool pdfLoding = false;

		/// <summary>
		/// The record index last passed to SetInfo. MakePdfA3 uses it to query the item rows.
		/// </summary>
		private int idxNow;

		private string datMains;

		/// <summary>
		/// Record fields from SqliteFunc.GetPdfOutlayOne. Indices 1 through 9 are read in this
		/// file, so at least ten entries are expected.
		/// </summary>
		private string[] dats;

		/// <summary>
		/// Read only by MakePdfA7, one entry per key. Field 7 of each entry decides whether that
		/// entry gets a page.
		/// </summary>
		private Dictionary<int, string[]> outlayM = new Dictionary<int, string[]>();

		private Dictionary<int, List<string[]>> comInfos = new Dictionary<int, List<string[]>>();

		/// <summary>
		/// 47 image buttons whose array index is also the click tag. 0–4 form the large right-hand
		/// column, 5 is the cover jump, 6–41 are page jumps, 42–44 are zoom, and 45/46 are
		/// previous/next page.
		/// </summary>
		private ImgBn[] bnsV1;

		private const int FormViewOutlayOne_BNV10 = 0;

		private const int FormViewOutlayOne_BNV11 = 1;

		private const int FormViewOutlayOne_BNV12 = 2;

		private const int FormViewOutlayOne_BNV13 = 3;

		private const int FormViewOutlayOne_BNV14 = 4;

		private const int FormViewOutlayOne_BNV15 = 5;

		private const int FormViewOutlayOne_BNV16 = 6;

		private const int FormViewOutlayOne_BNV17 = 7;

		private const int FormViewOutlayOne_BNV18 = 8;

		private const int FormViewOutlayOne_BNV19 = 9;

		private const int FormViewOutlayOne_BNV110 = 10;

		private const int FormViewOutlayOne_BNV111 = 11;

		private const int FormViewOutlayOne_BNV112 = 12;

		private const int FormViewOutlayOne_BNV113 = 13;

		private const int FormViewOutlayOne_BNV114 = 14;

		private const int FormViewOutlayOne_BNV115 = 15;

		private const int FormViewOutlayOne_BNV116 = 16;

		private const int FormViewOutlayOne_BNV117 = 17;

		private const int FormViewOutlayOne_BNV118 = 18;

		private const int FormViewOutlayOne_BNV119 = 19;

		private const int FormViewOutlayOne_BNV120 = 20;

		private const int FormViewOutlayOne_BNV121 = 21;

		private const int FormViewOutlayOne_BNV122 = 22;

		private const int FormViewOutlayOne_BNV123 = 23;

		private const int FormViewOutlayOne_BNV124 = 24;

		private const int FormViewOutlayOne_BNV125 = 25;

		private const int FormViewOutlayOne_BNV126 = 26;

		private const int FormViewOutlayOne_BNV127 = 27;

		private const int FormViewOutlayOne_BNV128 = 28;

		private const int FormViewOutlayOne_BNV129 = 29;

		private const int FormViewOutlayOne_BNV130 = 30;

		private const int FormViewOutlayOne_BNV131 = 31;

		private const int FormViewOutlayOne_BNV132 = 32;

		private const int FormViewOutlayOne_BNV133 = 33;

		private const int FormViewOutlayOne_BNV134 = 34;

		private const int FormViewOutlayOne_BNV135 = 35;

		private const int FormViewOutlayOne_BNV136 = 36;

		private const int FormViewOutlayOne_BNV137 = 37;

		private const int FormViewOutlayOne_BNV138 = 38;

		private const int FormViewOutlayOne_BNV139 = 39;

		private const int FormViewOutlayOne_BNV140 = 40;

		private const int FormViewOutlayOne_BNV141 = 41;

		private const int FormViewOutlayOne_BNV142 = 42;

		private const int FormViewOutlayOne_BNV143 = 43;

		private const int FormViewOutlayOne_BNV144 = 44;

		private const int FormViewOutlayOne_BNV145 = 45;

		private const int FormViewOutlayOne_BNV146 = 46;

		/// <summary>
		/// Index 0 is the title box at the top right. Index 1 is the page counter placed between
		/// the previous and next buttons.
		/// </summary>
		private TextBoxPro[] txsV1;

		private const int FormViewOutlayOne_TXV10 = 0;

		private const int FormViewOutlayOne_TXV11 = 1;

		/// <summary>
		/// Created in InitializeComponent. Its Document is replaced by each MakePDF call, and save,
		/// print and paging all act on that current document.
		/// </summary>
		private PdfViewer pv1;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Adds one extended window-style bit to whatever the base Form requests. The OR keeps
		/// every bit the base already set.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.ExStyle |= 33554432;
				return createParams;
			}
		}

		/// <summary>
		/// InitializeComponent must run first so that pv1 exists and the Load handler is attached
		/// before the buttons are built.
		/// </summary>
		public FormViewOutlayOne()
		{
			this.InitializeComponent();
			FormViewOutlayOne.Core = this;
			// The scaling comes from the application's configuration rather than being fixed in
			// the designer.
			this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
			this.InitV1();
		}

		/// <summary>
		/// Checks the lock first and shows its message if the check fails. Otherwise it builds and
		/// shows the voucher for record idx, with a default of 0.
		/// </summary>
		public void ShowWindow(int idx = 0)
		{
			bool flag = !ATLock.CheckLocal(true);
			if (flag)
			{
				FormAlert.Show(ATLock.msg, true);
			}
			else
			{
				// If a previous build is still running, the call is dropped rather than queued.
				bool flag2 = this.making;
				if (!flag2)
				{
					this.making = true;
					int num = this.SetInfo(idx);
					// Buttons 0 and 3 are hidden on every show, in addition to the buttons 1 and 5
					// that InitV1 hides once.
					this.bnsV1[0].Visible = false;
					this.bnsV1[3].Visible = false;
					// MakePDF has already shown the form at posMain. Repeating the move here also
					// undoes the off-screen park from BnAccV1 case 4.
					base.Location = this.posMain;
					base.Show();
					base.BringToFront();
					this.making = false;
				}
			}
		}

		/// <summary>
		/// Builds all buttons and text boxes in a fixed order: clear ResBox, create the buttons,
		/// register each one with its click tag, run ResBox setup, link the page buttons, add them
		/// to the form, then create the text boxes.
		/// </summary>
		private void InitV1()
		{
			this.bnsV1 = new ImgBn[47];
			// Clears whatever an earlier form registered, so that only this form's 47 buttons are
			// set up by the ImgBnRun and ImgBnInit calls below.
			ResBox.Clear();
			this.bnsV1[0] = new ImgBn("report_a1", new Size(90, 90), new Point(1561, 16));
			this.bnsV1[1] = new ImgBn("report_a2", new Size(90, 90), new Point(1561, 121));
			this.bnsV1[2] = new ImgBn("report_a4", new Size(90, 90), new Point(1561, 226));
			this.bnsV1[3] = new ImgBn("report_a6", new Size(90, 90), new Point(1561, 829));
			this.bnsV1[4] = new ImgBn("report_a7", new Size(90, 90), new Point(1561, 934));
			// Buttons 6–23 form a left column starting at y=170 and buttons 24–41 a right column,
			// both spaced 44 pixels apart. That gives 18 × 2 = 36 page-jump slots, the same 36
			// that MakePDF fills.
			this.bnsV1[5] = new ImgBn("report_b1", new Size(240, 40), new Point(1046, 120));
			this.bnsV1[6] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 170));
			this.bnsV1[7] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 214));
			this.bnsV1[8] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 258));
			this.bnsV1[9] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 302));
			this.bnsV1[10] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 346));
			this.bnsV1[11] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 390));
			this.bnsV1[12] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 434));
			this.bnsV1[13] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 478));
			this.bnsV1[14] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 522));
			this.bnsV1[15] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 566));
			this.bnsV1[16] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 610));
			this.bnsV1[17] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 654));
			this.bnsV1[18] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 698));
			this.bnsV1[19] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 742));
			this.bnsV1[20] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 786));
			this.bnsV1[21] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 830));
			this.bnsV1[22] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 874));
			this.bnsV1[23] = new ImgBn("report_b2", new Size(240, 40), new Point(1046, 918));
			this.bnsV1[24] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 170));
			this.bnsV1[25] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 214));
			this.bnsV1[26] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 258));
			this.bnsV1[27] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 302));
			this.bnsV1[28] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 346));
			this.bnsV1[29] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 390));
			this.bnsV1[30] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 434));
			this.bnsV1[31] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 478));
			this.bnsV1[32] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 522));
			this.bnsV1[33] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 566));
			this.bnsV1[34] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 610));
			this.bnsV1[35] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 654));
			this.bnsV1[36] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 698));
			this.bnsV1[37] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 742));
			this.bnsV1[38] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 786));
			this.bnsV1[39] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 830));
			this.bnsV1[40] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 874));
			this.bnsV1[41] = new ImgBn("report_b2", new Size(240, 40), new Point(1296, 918));
			this.bnsV1[42] = new ImgBn("report_c1", new Size(50, 50), new Point(1046, 976));
			this.bnsV1[43] = new ImgBn("report_c2", new Size(50, 50), new Point(1098, 976));
			this.bnsV1[44] = new ImgBn("report_c3", new Size(50, 50), new Point(1150, 976));
			this.bnsV1[45] = new ImgBn("report_c4", new Size(70, 38), new Point(1208, 982));
			this.bnsV1[46] = new ImgBn("report_c5", new Size(70, 38), new Point(1340, 982));
			// Each button's tag is its own array index as a string. BnAccV1 turns the tag back
			// into an int, so the tags and the switch cases must stay in step.
			this.bnsV1[0].SetEvent(new TwoStringDelegate(this.BnAccV1), 0.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[0]);
			this.bnsV1[1].SetEvent(new TwoStringDelegate(this.BnAccV1), 1.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[1]);
			this.bnsV1[2].SetEvent(new TwoStringDelegate(this.BnAccV1), 2.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[2]);
			this.bnsV1[3].SetEvent(new TwoStringDelegate(this.BnAccV1), 3.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[3]);
			this.bnsV1[4].SetEvent(new TwoStringDelegate(this.BnAccV1), 4.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[4]);
			this.bnsV1[5].SetEvent(new TwoStringDelegate(this.BnAccV1), 5.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[5]);
			this.bnsV1[6].SetEvent(new TwoStringDelegate(this.BnAccV1), 6.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[6]);
			this.bnsV1[7].SetEvent(new TwoStringDelegate(this.BnAccV1), 7.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[7]);
			this.bnsV1[8].SetEvent(new TwoStringDelegate(this.BnAccV1), 8.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[8]);
			this.bnsV1[9].SetEvent(new TwoStringDelegate(this.BnAccV1), 9.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[9]);
			this.bnsV1[10].SetEvent(new TwoStringDelegate(this.BnAccV1), 10.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[10]);
			this.bnsV1[11].SetEvent(new TwoStringDelegate(this.BnAccV1), 11.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[11]);
			this.bnsV1[12].SetEvent(new TwoStringDelegate(this.BnAccV1), 12.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[12]);
			this.bnsV1[13].SetEvent(new TwoStringDelegate(this.BnAccV1), 13.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[13]);
			this.bnsV1[14].SetEvent(new TwoStringDelegate(this.BnAccV1), 14.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[14]);
			this.bnsV1[15].SetEvent(new TwoStringDelegate(this.BnAccV1), 15.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[15]);
			this.bnsV1[16].SetEvent(new TwoStringDelegate(this.BnAccV1), 16.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[16]);
			this.bnsV1[17].SetEvent(new TwoStringDelegate(this.BnAccV1), 17.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[17]);
			this.bnsV1[18].SetEvent(new TwoStringDelegate(this.BnAccV1), 18.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[18]);
			this.bnsV1[19].SetEvent(new TwoStringDelegate(this.BnAccV1), 19.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[19]);
			this.bnsV1[20].SetEvent(new TwoStringDelegate(this.BnAccV1), 20.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[20]);
			this.bnsV1[21].SetEvent(new TwoStringDelegate(this.BnAccV1), 21.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[21]);
			this.bnsV1[22].SetEvent(new TwoStringDelegate(this.BnAccV1), 22.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[22]);
			this.bnsV1[23].SetEvent(new TwoStringDelegate(this.BnAccV1), 23.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[23]);
			this.bnsV1[24].SetEvent(new TwoStringDelegate(this.BnAccV1), 24.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[24]);
			this.bnsV1[25].SetEvent(new TwoStringDelegate(this.BnAccV1), 25.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[25]);
			this.bnsV1[26].SetEvent(new TwoStringDelegate(this.BnAccV1), 26.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[26]);
			this.bnsV1[27].SetEvent(new TwoStringDelegate(this.BnAccV1), 27.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[27]);
			this.bnsV1[28].SetEvent(new TwoStringDelegate(this.BnAccV1), 28.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[28]);
			this.bnsV1[29].SetEvent(new TwoStringDelegate(this.BnAccV1), 29.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[29]);
			this.bnsV1[30].SetEvent(new TwoStringDelegate(this.BnAccV1), 30.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[30]);
			this.bnsV1[31].SetEvent(new TwoStringDelegate(this.BnAccV1), 31.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[31]);
			this.bnsV1[32].SetEvent(new TwoStringDelegate(this.BnAccV1), 32.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[32]);
			this.bnsV1[33].SetEvent(new TwoStringDelegate(this.BnAccV1), 33.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[33]);
			this.bnsV1[34].SetEvent(new TwoStringDelegate(this.BnAccV1), 34.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[34]);
			this.bnsV1[35].SetEvent(new TwoStringDelegate(this.BnAccV1), 35.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[35]);
			this.bnsV1[36].SetEvent(new TwoStringDelegate(this.BnAccV1), 36.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[36]);
			this.bnsV1[37].SetEvent(new TwoStringDelegate(this.BnAccV1), 37.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[37]);
			this.bnsV1[38].SetEvent(new TwoStringDelegate(this.BnAccV1), 38.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[38]);
			this.bnsV1[39].SetEvent(new TwoStringDelegate(this.BnAccV1), 39.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[39]);
			this.bnsV1[40].SetEvent(new TwoStringDelegate(this.BnAccV1), 40.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[40]);
			this.bnsV1[41].SetEvent(new TwoStringDelegate(this.BnAccV1), 41.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[41]);
			this.bnsV1[42].SetEvent(new TwoStringDelegate(this.BnAccV1), 42.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[42]);
			this.bnsV1[43].SetEvent(new TwoStringDelegate(this.BnAccV1), 43.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[43]);
			this.bnsV1[44].SetEvent(new TwoStringDelegate(this.BnAccV1), 44.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[44]);
			this.bnsV1[45].SetEvent(new TwoStringDelegate(this.BnAccV1), 45.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[45]);
			this.bnsV1[46].SetEvent(new TwoStringDelegate(this.BnAccV1), 46.ToString());
			ResBox.ImgBnAdd(ref this.bnsV1[46]);
			// Runs only after all 47 buttons are registered with ResBox, and before any button is
			// added to the form.
			ResBox.ImgBnRun("16v.zip");
			ResBox.ImgBnInit();
			// Each of the 36 page buttons gets a transparent background and SetOnOff. Every other
			// page button is registered with it through AddXOR, 35 per button, and never the
			// button itself.
			for (int i = 0; i < 36; i++)
			{
				this.bnsV1[6 + i].BackColor = Color.Transparent;
				this.bnsV1[6 + i].SetOnOff();
				for (int j = 0; j < 36; j++)
				{
					bool flag2 = i == j;
					if (!flag2)
					{
						this.bnsV1[6 + i].AddXOR(this.bnsV1[6 + j]);
					}
				}
			}
			// The buttons are added to Controls after InitV1's ResBox setup. Add order sets
			// z-order, with earlier buttons on top.
			base.Controls.Add(this.bnsV1[0]);
			base.Controls.Add(this.bnsV1[1]);
			base.Controls.Add(this.bnsV1[2]);
			base.Controls.Add(this.bnsV1[3]);
			base.Controls.Add(this.bnsV1[4]);
			base.Controls.Add(this.bnsV1[5]);
			base.Controls.Add(this.bnsV1[6]);
			base.Controls.Add(this.bnsV1[7]);
			base.Controls.Add(this.bnsV1[8]);
			base.Controls.Add(this.bnsV1[9]);
			base.Controls.Add(this.bnsV1[10]);
			base.Controls.Add(this.bnsV1[11]);
			base.Controls.Add(this.bnsV1[12]);
			base.Controls.Add(this.bnsV1[13]);
			base.Controls.Add(this.bnsV1[14]);
			base.Controls.Add(this.bnsV1[15]);
			base.Controls.Add(this.bnsV1[16]);
			base.Controls.Add(this.bnsV1[17]);
			base.Controls.Add(this.bnsV1[18]);
			base.Controls.Add(this.bnsV1[19]);
			base.Controls.Add(this.bnsV1[20]);
			base.Controls.Add(this.bnsV1[21]);
			base.Controls.Add(this.bnsV1[22]);
			base.Controls.Add(this.bnsV1[23]);
			base.Controls.Add(this.bnsV1[24]);
			base.Controls.Add(this.bnsV1[25]);
			base.Controls.Add(this.bnsV1[26]);
			base.Controls.Add(this.bnsV1[27]);
			base.Controls.Add(this.bnsV1[28]);
			base.Controls.Add(this.bnsV1[29]);
			base.Controls.Add(this.bnsV1[30]);
			base.Controls.Add(this.bnsV1[31]);
			base.Controls.Add(this.bnsV1[32]);
			base.Controls.Add(this.bnsV1[33]);
			base.Controls.Add(this.bnsV1[34]);
			base.Controls.Add(this.bnsV1[35]);
			base.Controls.Add(this.bnsV1[36]);
			base.Controls.Add(this.bnsV1[37]);
			base.Controls.Add(this.bnsV1[38]);
			base.Controls.Add(this.bnsV1[39]);
			base.Controls.Add(this.bnsV1[40]);
			base.Controls.Add(this.bnsV1[41]);
			base.Controls.Add(this.bnsV1[42]);
			base.Controls.Add(this.bnsV1[43]);
			base.Controls.Add(this.bnsV1[44]);
			base.Controls.Add(this.bnsV1[45]);
			base.Controls.Add(this.bnsV1[46]);
			this.txsV1 = new TextBoxPro[2];
			// The title box: 480×40, 22pt. SetInfo fills it and makes it read-only.
			this.txsV1[0] = ToolUI.MakeTextBoxPro(new Size(480, 40), new Point(1051, 42), Color.FromArgb(255, 45, 45, 45), Color.FromArgb(255, 226, 226, 226), 22f, 1, false, false, 2, 20, 0, 0);
			// The page counter box: 60×40, 14pt, sitting between the previous (45) and next (46)
			// buttons. Renderer_DisplayRectangleChanged writes text such as "3/10" into it.
			this.txsV1[1] = ToolUI.MakeTextBoxPro(new Size(60, 40), new Point(1279, 991), Color.FromArgb(255, 61, 68, 101), Color.FromArgb(255, 232, 232, 232), 14f, 1, true, false, 2, 6, 0, 0);
			base.Controls.Add(this.txsV1[0].txtBox);
			base.Controls.Add(this.txsV1[1].txtBox);
			this.txsV1[0].Init(0, "", KeyPressType.All, false, false);
			this.txsV1[1].Init(0, "", KeyPressType.All, false, false);
			// Button 1 (print) and button 5 (cover jump) start hidden. Nothing in this form makes
			// them visible again, though their click cases still exist.
			this.bnsV1[1].Visible = false;
			this.bnsV1[5].Visible = false;
		}

		/// <summary>
		/// Dispatches a click using the tag t; arp is not read. Cases 0 and 3 do nothing. Tags 5–41
		/// map to ShowPage(tag − 5), so the cover button opens key 0 and page button 6+k opens key
		/// k+1.
		/// </summary>
		private void BnAccV1(string t, string arp)
		{
			// Throws if the tag is not numeric. Tags come only from InitV1, which always passes an
			// index from 0 to 46.
			int num = Convert.ToInt32(t);
			switch (num)
			{
				case 0:
					break;
				case 1:
					this.ShowPrint();
					break;
				case 2:
					this.SavePDF();
					break;
				case 3:
					break;
				case 4:
					// Closes by parking the form at x=10000 instead of hiding it. The next
					// ShowWindow or MakePDF moves it back to posMain.
					base.Location = new Point(10000, 0);
					break;
				case 5:
					this.ShowPage(0);
					break;
				// Example: with three page labels, buttons 6, 7 and 8 are visible and call
				// ShowPage(1), ShowPage(2) and ShowPage(3). Those open the second, third and
				// fourth pages, because cfgBns stores key n → page n.
				case 6:
					this.ShowPage(1);
					break;
				case 7:
					this.ShowPage(2);
					break;
				case 8:
					this.ShowPage(3);
					break;
				case 9:
					this.ShowPage(4);
					break;
				case 10:
					this.ShowPage(5);
					break;
				case 11:
					this.ShowPage(6);
					break;
				case 12:
					this.ShowPage(7);
					break;
				case 13:
					this.ShowPage(8);
					break;
				case 14:
					this.ShowPage(9);
					break;
				case 15:
					this.ShowPage(10);
					break;
				case 16:
					this.ShowPage(11);
					break;
				case 17:
					this.ShowPage(12);
					break;
				case 18:
					this.ShowPage(13);
					break;
				case 19:
					this.ShowPage(14);
					break;
				case 20:
					this.ShowPage(15);
					break;
				case 21:
					this.ShowPage(16);
					break;
				case 22:
					this.ShowPage(17);
					break;
				case 23:
					this.ShowPage(18);
					break;
				case 24:
					this.ShowPage(19);
					break;
				case 25:
					this.ShowPage(20);
					break;
				case 26:
					this.ShowPage(21);
					break;
				case 27:
					this.ShowPage(22);
					break;
				case 28:
					this.ShowPage(23);
					break;
				case 29:
					this.ShowPage(24);
					break;
				case 30:
					this.ShowPage(25);
					break;
				case 31:
					this.ShowPage(26);
					break;
				case 32:
					this.ShowPage(27);
					break;
				case 33:
					this.ShowPage(28);
					break;
				case 34:
					this.ShowPage(29);
					break;
				case 35:
					this.ShowPage(30);
					break;
				case 36:
					this.ShowPage(31);
					break;
				case 37:
					this.ShowPage(32);
					break;
				case 38:
					this.ShowPage(33);
					break;
				case 39:
					this.ShowPage(34);
					break;
				case 40:
					this.ShowPage(35);
					break;
				case 41:
					this.ShowPage(36);
					break;
				// Zoom controls: 42 resets the zoom to 1.0, and 43 and 44 step the renderer's zoom
				// in and out.
				case 42:
					this.ShowCenter();
					break;
				case 43:
					this.ShowWidth();
					break;
				case 44:
					this.ShowHeight();
					break;
				// Previous page, stopping at page 0. Example: on page 0 the click does nothing; on
				// page 4 it moves to page 3.
				case 45:
					{
						int num2 = this.pv1.Renderer.Page;
						bool flag = num2 > 0;
						if (flag)
						{
							this.pv1.Renderer.Page = num2 - 1;
						}
						break;
					}
				// Next page, stopping at the last page, PageCount − 1. Example: with 5 pages,
				// clicking on page 4 does nothing.
				case 46:
					{
						int num2 = this.pv1.Renderer.Page;
						int pageCount = this.pv1.Document.PageCount;
						bool flag2 = num2 < pageCount - 1;
						if (flag2)
						{
							this.pv1.Renderer.Page = num2 + 1;
						}
						break;
					}
			}
		}

		/// <summary>
		/// On Return, moves focus forward to the next tab stop. It includes nested controls and
		/// wraps back to the start.
		/// </summary>
		private void FormViewOutlayOne_EnterKeyDown(object sender, KeyEventArgs e)
		{
			bool flag = e.KeyCode == Keys.Return;
			if (flag)
			{
				this.SelectNextControl(base.ActiveControl, true, true, true, true);
			}
		}

		/// <summary>
		/// Arms the one-time skip in Renderer_DisplayRectangleChanged, then subscribes it. Both
		/// steps happen here because pv1's renderer exists once InitializeComponent has run.
		/// </summary>
		private void FormViewOutlayOne_Load(object sender, EventArgs e)
		{
			this.pdfLoding = true;
			this.pv1.Renderer.DisplayRectangleChanged += this.Renderer_DisplayRectangleChanged;
		}

		private void Renderer_DisplayRectangleChanged(object sender, EventArgs e)
		{
			// The first event after Load is ignored. All later ones refresh the counter, unless no
			// document is loaded yet.
			bool flag = this.pdfLoding;
			if (flag)
			{
				this.pdfLoding = false;
			}
			else
			{
				bool flag2 = this.pv1.Document == null;
				if (!flag2)
				{
					// Renderer.Page is zero-based, so one is added for display. Example: page
					// index 2 of 10 shows "3/10". The box is read-only after each update.
					this.txsV1[1].SetValueAndReadOnly((this.pv1.Renderer.Page + 1).ToString() + "/" + this.pv1.Document.PageCount.ToString());
				}
			}
		}

		/// <summary>
		/// Suggests a dated folder under the configured base directory, creating any missing
		/// levels, then writes the currently loaded PDF to the path the user chooses.
		/// </summary>
		private void SavePDF()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			// The folder chain is cfgapp[12] \ cfgapp[3] \ year of dats[4] \ month of dats[4],
			// each level nested in the one before.
			string path = GlobalState.cfgapp[12];
			string path2 = path + "\\" + GlobalState.cfgapp[3];
			string path3 = path2 + "\\" + SqlFunc.TimeToRocY(this.dats[4]).ToString();
			string text = path3 + "\\" + SqlFunc.TimeToM(this.dats[4]).ToString();
			// Subfolders are created only when the base folder cfgapp[12] already exists.
			// Otherwise no folders are made and the dialog opens at its default location.
			bool flag = Directory.Exists(path);
			if (flag)
			{
				bool flag2 = !Directory.Exists(path2);
				if (flag2)
				{
					Directory.CreateDirectory(path2);
				}
				bool flag3 = !Directory.Exists(path3);
				if (flag3)
				{
					Directory.CreateDirectory(path3);
				}
				bool flag4 = !Directory.Exists(text);
				if (flag4)
				{
					Directory.CreateDirectory(text);
				}
				saveFileDialog.InitialDirectory = text;
			}
			// The suggested name joins a fixed prefix, record field dats[1] and the current date
			// from GetRocYMDForFile.
			saveFileDialog.FileName = "支出傳票-" + this.dats[1] + SqlFunc.GetRocYMDForFile() + ".pdf";
			saveFileDialog.Title = "選擇存檔位置";
			saveFileDialog.Filter = "PDF Files (*.pdf)|*.*";
			// Cancelling the dialog writes nothing. On OK, pv1.Document is saved as it stands; it
			// is not regenerated.
			bool flag5 = saveFileDialog.ShowDialog() == DialogResult.OK;
			if (flag5)
			{
				string fileName = saveFileDialog.FileName;
				this.pv1.Document.Save(fileName);
			}
		}

		/// <summary>
		/// Stores idx, sets the cover button label and the title, loads the record and rebuilds the
		/// PDF. It returns MakePDF's result, which is always 1.
		/// </summary>
		private int SetInfo(int idx)
		{
			this.idxNow = idx;
			this.bnsV1[5].SetLabel("支出報表封面", Color.FromArgb(255, 61, 68, 101), 12);
			// dats must be loaded before MakePDF, because MakePdfA3 reads dats[1] through dats[9]
			// and SavePDF later reads dats[1] and dats[4].
			this.dats = SqliteFunc.GetPdfOutlayOne(this.idxNow);
			this.txsV1[0].SetValueAndReadOnly("支出傳票");
			int result = this.MakePDF();
			return result;
		}

		/// <summary>
		/// Looks up the target page in cfgBns. Keys missing from the map belong to buttons that
		/// MakePDF left hidden.
		/// </summary>
		private void ShowPage(int ptype)
		{
			this.pv1.Renderer.Page = this.cfgBns[ptype];
		}

		/// <summary>
		/// Prints through pdfium's print document for the current PDF. The current-page option is
		/// turned off in the dialog, and nothing prints if the dialog is cancelled.
		/// </summary>
		private void ShowPrint()
		{
			PrintDialog printDialog = new PrintDialog();
			printDialog.AllowCurrentPage = false;
			printDialog.Document = this.pv1.Document.CreatePrintDocument();
			bool flag = printDialog.ShowDialog() == DialogResult.OK;
			if (flag)
			{
				printDialog.Document.Print();
			}
		}

		private void ShowCenter()
		{
			this.pv1.Renderer.Zoom = 1.0;
		}

		private void ShowWidth()
		{
			this.pv1.Renderer.ZoomIn();
		}

		private void ShowHeight()
		{
			this.pv1.Renderer.ZoomOut();
		}

		/// <summary>
		/// Shows the loading window, resets PdfVars, builds the voucher document, renders it to PDF
		/// in memory and loads it into the viewer. It then rebuilds the page-jump buttons and
		/// cfgBns, hides the loading window and shows the form.
		/// </summary>
		private int MakePDF()
		{
			FormLoading.ShowWindow();
			// Pauses for 100 ms after showing the loading window and before the generation work
			// starts.
			System.Threading.Thread.Sleep(100);
			// PdfVars is reset and given the type list {2, 3, 7, 9} before any document is built.
			// PageInfos is read only after both generation calls below.
			PdfVars.Init();
			PdfVars.SetType(new int[]
			{
				2,
				3,
				7,
				9
			});
			int num = 0;
			int num2 = 0;
			// Cleared before key 0 is re-added below. Adding a key that already exists in a
			// Dictionary would throw.
			this.cfgBns.Clear();
			Document fluentDocument = this.MakePdfA3();
			IEnumerable<byte[]> enumerable = fluentDocument.GenerateImages();
			MemoryStream memoryStream = new MemoryStream();
			// The single document is wrapped in a MergedDocument with default metadata. It is
			// rendered into memoryStream, which pdfium then loads as pv1's new Document.
			MergedDocument document = new MergedDocument(DocumentMetadata.Default, new IDocument[]
			{
				fluentDocument
			});
			document.GeneratePdf(memoryStream);
			this.pv1.Document = PdfDocument.Load(memoryStream);
			// All 36 page buttons are hidden first, so labels left over from an earlier record do
			// not stay visible.
			for (int i = 0; i < 36; i++)
			{
				this.bnsV1[6 + i].Visible = false;
			}
			// Key 0 is the cover entry used by button 5 (ShowPage(0)) and always opens page 0.
			this.cfgBns.Add(0, 0);
			// For each PageInfos entry k (zero-based), button 6+k shows that text and cfgBns maps
			// k+1 → k+1. Example: entries ["A","B"] give buttons 6 and 7, with cfgBns {0:0, 1:1,
			// 2:2}.
			foreach (string text in PdfVars.PageInfos)
			{
				num++;
				// At most 36 entries are used, matching the 36 buttons from 6 to 41. Any further
				// entries are ignored.
				bool flag = num2 >= 36;
				if (flag)
				{
					break;
				}
				this.bnsV1[6 + num2].SetLabelText(text);
				this.bnsV1[6 + num2].Visible = true;
				num2++;
				this.cfgBns.Add(num2, num);
			}
			FormLoading.HideWindow();
			base.Location = this.posMain;
			base.Show();
			base.BringToFront();
			// Always returns 1; there is no failure result.
			return 1;
		}

		/// <summary>
		/// Builds the one-page voucher layout: a title, a grid of item rows with one digit per
		/// amount column and a total, a payment-method box, a signature row, and an area that fills
		/// the rest of the page.
		/// </summary>
		private Document MakePdfA3()
		{
			int num = 1;
			int sumGold = 0;
			List<string[]> data = new List<string[]>();
			List<string[]> pdfOutlayA3Coms = SqliteFunc.GetPdfOutlayA3Coms(this.idxNow);
			// With no detail rows for idxNow, a single row is built from the record itself: item
			// dats[1], content dats[2] and amount dats[3].
			bool flag = pdfOutlayA3Coms.Count == 0;
			if (flag)
			{
				string[] array = new string[]
				{
					"",
					"",
					"",
					""
				};
				array[0] = num.ToString();
				array[1] = this.dats[1];
				array[2] = this.dats[2];
				array[3] = this.dats[3];
				sumGold += SqlFunc.GetNumIntNoErr(this.dats[3]);
				data.Add(array);
			}
			else
			{
				// flag2 marks the first detail row. Only that row shows the item number and
				// dats[1]; later rows leave both cells blank and fill only content and amount.
				bool flag2 = true;
				foreach (string[] array2 in pdfOutlayA3Coms)
				{
					string[] array3 = new string[]
					{
						"",
						"",
						"",
						""
					};
					bool flag3 = flag2;
					if (flag3)
					{
						array3[0] = num.ToString();
						array3[1] = this.dats[1];
						array3[2] = array2[0];
						array3[3] = array2[1];
						flag2 = false;
						data.Add(array3);
						// Amounts are summed through GetNumIntNoErr. Example: rows of 1200 and 350
						// give sumGold 1550.
						sumGold += SqlFunc.GetNumIntNoErr(array2[1]);
						flag2 = false;
					}
					else
					{
						array3[0] = "";
						array3[1] = "";
						array3[2] = array2[0];
						array3[3] = array2[1];
						data.Add(array3);
						sumGold += SqlFunc.GetNumIntNoErr(array2[1]);
					}
				}
			}
			// The layout is built lazily: these delegates run when the document is generated, so
			// they read dats and data as they are at that point.
			Document result = global::QuestPDF.Fluent.Document.Create(delegate(IDocumentContainer container)
			{
				container.Page(delegate(PageDescriptor page)
				{
					page.DefaultTextStyle((TextStyle x) => x.FontFamily("chinesfont"));
					page.Header().Text(delegate(TextDescriptor x)
					{
						x.Element().Dynamic(new PageVars("支出傳票", 3));
					});
					page.Content().Column(delegate(ColumnDescriptor x)
					{
						x.Item().Padding(10f).Text("");
						x.Item().AlignCenter().Text("支出傳票").FontSize(20f);
						x.Item().PaddingHorizontal(10f).Table(delegate(TableDescriptor table)
						{
							// 11 columns: item number (2), item (4), content (12), then eight
							// equal digit columns. Every row below fills exactly 11 cells, either
							// directly or through ColumnSpan.
							table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
							{
								columns.RelativeColumn(2f);
								columns.RelativeColumn(4f);
								columns.RelativeColumn(12f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
								columns.RelativeColumn(1f);
							});
							// Top band: a 1-column black cell, dats[6] spanning 2, and the print
							// date spanning 8, making 1 + 2 + 8 = 11 columns.
							table.Cell().Border(0f).Background("#000000").AlignCenter().Text("")
								.FontColor("#ffffff")
								.FontSize(16f);
							table.Cell().ColumnSpan(2u).Border(0f).Background("#e0e0e0")
								.AlignLeft()
								.PaddingLeft(5f)
								.Text(this.dats[6])
								.FontSize(16f);
							table.Cell().ColumnSpan(8u).Border(0f).Background("#e0e0e0")
								.AlignRight()
								.AlignMiddle()
								.Text("製表日期：" + SqlFunc.GetRocYMD());
							// A 5-unit-high gap spanning all 11 columns, between the top band and
							// the header row.
							table.Cell().ColumnSpan(11u).Border(0f).Height(5f);
							table.Cell().Border(0.25f).AlignCenter().Text("項次")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("項目")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("內     容")
								.FontSize(10f);
							// The eight digit headers run from the ten-millions place down to the
							// units place, so the leftmost digit column holds the highest digit.
							table.Cell().Border(0.25f).AlignCenter().Text("千")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("百")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("十")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("萬")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("千")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("百")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("十")
								.FontSize(10f);
							table.Cell().Border(0.25f).AlignCenter().Text("元")
								.FontSize(10f);
							foreach (string[] array4 in data)
							{
								table.Cell().Border(0.25f).AlignCenter().Text(array4[0])
									.Bold()
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignLeft().PaddingLeft(5f).Text(array4[1])
									.Bold()
									.FontSize(12f);
								table.Cell().Border(0.25f).AlignLeft().PaddingLeft(5f).Text(array4[2])
									.Bold()
									.FontSize(12f);
								// GetListNum splits the amount across the eight digit cells.
								// Example: "1200" becomes blank ×4, then "1", "2", "0", "0".
								string[] listNum = this.GetListNum(array4[3]);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[0])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[1])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[2])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[3])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[4])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[5])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[6])
									.FontSize(14f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(listNum[7])
									.FontSize(14f);
							}
							// Total row: a label spanning the first 3 columns, then sumGold split
							// across the eight digit columns the same way as the item rows.
							string[] listNum2 = this.GetListNum(sumGold.ToString());
							table.Cell().ColumnSpan(3u).Border(0.25f).Background("#e0e0e0").PaddingRight(5f)
								.AlignMiddle()
								.AlignRight()
								.Text("合  計")
								.FontSize(10f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[0])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[1])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[2])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[3])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[4])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[5])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[6])
								.FontSize(14f);
							table.Cell().Border(0.25f).Background("#e0e0e0").AlignCenter().Text(listNum2[7])
								.FontSize(14f);
						});
						x.Item().PaddingHorizontal(10f).Table(delegate(TableDescriptor table)
						{
							table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
							{
								columns.RelativeColumn(2f);
								columns.RelativeColumn(3f);
								columns.RelativeColumn(3f);
								columns.RelativeColumn(3f);
							});
							// Payment method from dats[7]. "2" gives a four-cell row with a label
							// and dats[5], dats[8] and dats[9]; "0" and "1" each give a single
							// cell spanning all four columns. Any other value adds no cells, so
							// the table is empty.
							bool flag7 = this.dats[7] == "2";
							if (flag7)
							{
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text("《銀行匯款》")
									.FontSize(12f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(this.dats[5])
									.FontSize(12f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(this.dats[8])
									.FontSize(12f);
								table.Cell().Border(0.25f).AlignCenter().AlignMiddle().Text(this.dats[9])
									.FontSize(14f);
							}
							else
							{
								bool flag8 = this.dats[7] == "0";
								if (flag8)
								{
									table.Cell().ColumnSpan(4u).Border(0.25f).AlignCenter()
										.AlignMiddle()
										.Text("《現金》")
										.FontSize(12f);
								}
								else
								{
									bool flag9 = this.dats[7] == "1";
									if (flag9)
									{
										table.Cell().ColumnSpan(4u).Border(0.25f).AlignCenter()
											.AlignMiddle()
											.Text("《繳款單》")
											.FontSize(12f);
									}
								}
							}
						});
						x.Item().PaddingHorizontal(10f).Border(0.25f).Table(delegate(TableDescriptor table)
						{
							// The signature labels come from cfgapp[11] split on "/" with empty
							// parts dropped. Each part gets an equal column and a 100-unit-high
							// cell. Example: "A/B/C" gives three columns.
							string[] tmp = GlobalState.cfgapp[11].Split(new string[]
							{
								"/"
							}, StringSplitOptions.RemoveEmptyEntries);
							table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
							{
								for (int l = 0; l < tmp.Count<string>(); l++)
								{
									columns.RelativeColumn(1f);
								}
							});
							foreach (string text in tmp)
							{
								table.Cell().AlignCenter().Height(100f).Text(text);
							}
						});
						x.Item().PaddingHorizontal(10f).Border(0.25f).Table(delegate(TableDescriptor table)
						{
							table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
							{
								columns.RelativeColumn(1f);
							});
							// ExtendVertical stretches this last item to use the rest of the
							// page's content height.
							table.Cell().Row(delegate(RowDescriptor row)
							{
								row.RelativeItem(1f).PaddingTop(5f).ExtendVertical()
									.AlignCenter()
									.Text("單據憑證黏貼處")
									.FontColor("#8c8c8c")
									.FontSize(20f);
							});
						});
					});
					// Footer with two equal columns: dats[6] on the left and a fixed label on the
					// right.
					page.Footer().Padding(10f).Table(delegate(TableDescriptor table)
					{
						table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
						{
							columns.RelativeColumn(1f);
							columns.RelativeColumn(1f);
						});
						table.Cell().Background("#eeeeee").AlignLeft().PaddingLeft(5f)
							.Text(this.dats[6]);
						table.Cell().Background("#eeeeee").AlignRight().PaddingRight(5f)
							.Text("委員會簽章頁");
					});
				});
			});
			return result;
		}

		/// <summary>
		/// Builds a document with one cash-receipt page for each outlayM entry whose field 7 is
		/// "0", in ascending key order. Each page's footer holds a dashed cut line and a receipt
		/// slip showing fields 1, 2 and 3.
		/// </summary>
		private Document MakePdfA7()
		{
			Document result = global::QuestPDF.Fluent.Document.Create(delegate(IDocumentContainer container)
			{
				foreach (KeyValuePair<int, string[]> kvp in from i in this.outlayM
				orderby i.Key
				select i)
				{
					int key = kvp.Key;
					string[] mDat = this.outlayM[key];
					// Entries whose field 7 is anything other than "0" are skipped. If none match,
					// the document has no pages.
					bool flag = !(mDat[7] == "0");
					if (!flag)
					{
						container.Page(delegate(PageDescriptor page)
						{
							page.DefaultTextStyle((TextStyle x) => x.FontFamily("chinesfont"));
							page.Header().Text(delegate(TextDescriptor x)
							{
								x.Element().Dynamic(new PageVars("現金簽收單", 7));
							});
							page.Footer().Column(delegate(ColumnDescriptor x)
							{
								x.Item().AlignCenter().Text("裁切線").FontSize(10f);
								// Draws the cut line as a dashed stroke, 1 unit on and 3 off, as
								// thick as the 1-unit-high item and as wide as the space it is
								// given.
								x.Item().Height(1f).Canvas(delegate(SKCanvas canvas, QuestPDF.Infrastructure.Size space)
								{
									SKPaint skpaint = new SKPaint();
									skpaint.StrokeWidth = space.Height;
									skpaint.PathEffect = SKPathEffect.CreateDash(new float[]
									{
										1f,
										3f
									}, 0f);
									SKPaint paint = skpaint;
									canvas.DrawLine(0f, 0f, space.Width, 0f, paint);
								});
								x.Item().AlignCenter().Text(" ")
									.FontSize(10f);
								x.Item().PaddingHorizontal(180f).Table(delegate(TableDescriptor handler)
								{
									handler.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
									{
										columns.RelativeColumn(4f);
										columns.RelativeColumn(3f);
										columns.RelativeColumn(3f);
										columns.RelativeColumn(3f);
									});
									handler.Cell().ColumnSpan(4u).Border(0f).AlignCenter()
										.Text("現 金 簽 收 單")
										.FontSize(20f);
									handler.Cell().ColumnSpan(4u).Border(0f).Height(3f)
										.LineHorizontal(1f)
										.LineColor("#616161");
									handler.Cell().ColumnSpan(4u).Border(0f).Height(3f)
										.LineHorizontal(1f)
										.LineColor("#616161");
									handler.Cell().Border(0f).PaddingVertical(5f).Text("領款日期：")
										.FontSize(14f);
									handler.Cell().Border(0f).PaddingVertical(5f).AlignRight().Text("年")
										.FontSize(14f);
									handler.Cell().Border(0f).PaddingVertical(5f).AlignRight().Text("月")
										.FontSize(14f);
									handler.Cell().Border(0f).PaddingVertical(5f).AlignRight().Text("日")
										.FontSize(14f);
								});
								// The receipt grid has label and value columns in a 1:4 ratio. Its
								// rows are item, receipt content, amount, a signature cell 80
								// units high, and a blank remarks cell.
								x.Item().PaddingTop(5f).PaddingHorizontal(80f).Table(delegate(TableDescriptor table)
								{
									table.ColumnsDefinition(delegate(TableColumnsDefinitionDescriptor columns)
									{
										columns.RelativeColumn(1f);
										columns.RelativeColumn(4f);
									});
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("項目")
										.FontSize(16f);
									table.Cell().Border(1f).AlignLeft().AlignMiddle().Padding(10f)
										.Text(mDat[1])
										.FontSize(16f);
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("領款內容")
										.FontSize(16f);
									table.Cell().Border(1f).AlignLeft().AlignMiddle().Padding(10f)
										.Text(mDat[2])
										.FontSize(16f);
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("金額")
										.FontSize(16f);
									// The amount is written through SqlFunc.GetCNum(mDat[3]),
									// placed between a currency prefix and suffix, with the middle
									// part underlined.
									table.Cell().Border(1f).AlignLeft().AlignMiddle().Padding(10f)
										.Text(delegate(TextDescriptor text)
										{
											text.Span("新台幣 ").FontSize(16f);
											text.Span(SqlFunc.GetCNum(mDat[3]) + "元").Underline().FontSize(16f);
											text.Span(" 整").FontSize(16f);
										});
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("領款人")
										.FontSize(16f);
									table.Cell().Border(1f).AlignRight().Height(80f).Padding(5f).PaddingTop(50f)
										.Text("(簽章)")
										.FontSize(12f);
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("備註")
										.FontSize(16f);
									table.Cell().Border(1f).AlignCenter().AlignMiddle().Padding(10f)
										.Text("")
										.FontSize(16f);
								});
								x.Item().AlignCenter().Text("本簽收單請於廠商簽領完畢後，貼回傳票以作憑證。").FontSize(10f);
								x.Item().PaddingVertical(20f);
							});
						});
					}
				}
			});
			return result;
		}

		/// <summary>
		/// Right-aligns an integer string into eight digit slots, leaving the unused leading slots
		/// empty. Example: "1550" is padded to "XXXX1550" and returned as ["", "", "", "", "1",
		/// "5", "5", "0"].
		/// </summary>
		private string[] GetListNum(string numberString)
		{
			// Parsing and re-printing drops leading zeros and surrounding spaces, so " 0042"
			// becomes "42". A string that is not an integer throws here.
			numberString = Convert.ToInt32(numberString).ToString();
			string[] array = new string[8];
			for (int i = 0; i < 8; i++)
			{
				array[i] = "";
			}
			// The string is padded on the left with "X" markers up to a length of 8. For a string
			// already 8 or more characters long, the count is zero or negative and no padding is
			// added.
			int num = 8 - numberString.Length;
			for (int j = 0; j < num; j++)
			{
				numberString = "X" + numberString;
			}
			// Only the first eight characters are read; each one that is not an "X" marker is
			// copied into its slot. For a negative value such as -5, the "-" lands in slot 6 and
			// "5" in slot 7.
			for (int k = 0; k < 8; k++)
			{
				bool flag = numberString.Substring(k, 1) != "X";
				if (flag)
				{
					array[k] = numberString.Substring(k, 1);
				}
			}
			return array;
		}

		/// <summary>
		/// Disposes the designer container when disposing is true, then lets the base Form dispose
		/// its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the 1000×1000 viewer and sets up a borderless, taskbar-less window of 1667×1040
		/// with DPI scaling. Manual start position lets the Location assignments elsewhere decide
		/// where the form appears. The Load handler is attached here.
		/// </summary>
		private void InitializeComponent()
		{
			this.pv1 = new PdfViewer();
			base.SuspendLayout();
			this.pv1.Location = new Point(10, 10);
			this.pv1.Name = "pv1";
			this.pv1.Size = new Size(1000, 1000);
			this.pv1.TabIndex = 0;
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.FromArgb(202, 201, 201);
			this.BackgroundImage = Properties.Resources.report_back1;
			this.BackgroundImageLayout = ImageLayout.None;
			base.ClientSize = new Size(1667, 1040);
			base.Controls.Add(this.pv1);
			base.DoubleBuffered = true;
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "FormViewOutlay";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "FormViewOutlay";
			base.Load += this.FormViewOutlayOne_Load;
			base.ResumeLayout(false);
		}
	}
}
