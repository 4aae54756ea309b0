/*
 * Settings panels of this form are built, loaded from SQLite and saved back here. Each panel's
 * image buttons are registered with SetEvent using their array index as a string, and a BnAcc
 * dispatcher parses that index to close the panel, save or toggle options. Closing a panel moves
 * it to x=10000 instead of hiding it. PanelAcc methods copy stored values into a panel's text
 * boxes and option buttons, and the matching Save method validates those boxes, writes them
 * through SqliteFunc and alerts on a negative result. The member-number grid is paged 20 rows at a
 * time: AreaSet fills hhnIDsNow and the grid, and Save1 and B1FastSave only touch rows whose
 * hhnIDsNow entry is not -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
	partial class Form711 : Form
	{
		//2021/5/18 上傳區權會未住戶檔案//
		private void BnAccB5(string t, string arp)
		{
			// t is the button index as text; Convert.ToInt32 throws FormatException if it is not
			// numeric, and an index with no case does nothing.
			switch (Convert.ToInt32(t))
			{
				case 0://關閉
					// Moving the panel far to the right takes it off screen while its controls and
					// values stay in place for the next time it is shown.
					panelB5.Location = new Point(10000, 0);
					break;
				case 1://上傳
					UploadEmpty();
					break;
				case 2://存檔
					Save5();
					break;
				case 3://單選
					// Buttons 3 and 4 work as a pair: when a click leaves one off, the other is
					// opted, so one of them stays on. Save5 reads button 4 to set its spreadsheet
					// flag.
					if (bnsB5[3].GetOnOffState() == 0)
						bnsB5[4].SetOpted();
					break;
				case 4://單選
					if (bnsB5[4].GetOnOffState() == 0)
						bnsB5[3].SetOpted();
					break;
			}
		}

		//2021/4/22 接收繳費網檔案設定//
		private void InitB6()
		{
			bnsB6 = new ImgBn[3];
			// Clear runs first so that ResBox starts empty for this panel. Each button is added
			// after its event is set, and ImgBnRun with this panel's zip and ImgBnInit run only
			// after all three are registered.
			ResBox.Clear();
			bnsB6[0] = new ImgBn("public_b1", new Size(50, 28), new Point(881, 1));
			bnsB6[1] = new ImgBn("bill_a5", new Size(Form711_TXB170, 38), new Point(691, Form711_TXB170));
			bnsB6[2] = new ImgBn("public_b7", new Size(Form711_TXB1130, Form711_TXB174), new Point(781, 49));
			// The index string given here comes back as t in BnAccB6, so the array position and
			// the switch case must match.
			bnsB6[0].SetEvent(BnAccB6, $"{0}");
			ResBox.ImgBnAdd(ref bnsB6[0]);
			bnsB6[1].SetEvent(BnAccB6, $"{1}");
			ResBox.ImgBnAdd(ref bnsB6[1]);
			bnsB6[2].SetEvent(BnAccB6, $"{2}");
			ResBox.ImgBnAdd(ref bnsB6[2]);
			ResBox.ImgBnRun("21b6.zip");
			ResBox.ImgBnInit();
			for (int i = 0; i < bnsB6.Length; i++)
			{
				bnsB6[i].BackColor = Color.Transparent;
			}
			panelB6.Controls.Add(bnsB6[0]);
			panelB6.Controls.Add(bnsB6[1]);
			panelB6.Controls.Add(bnsB6[2]);
			txsB6 = new TextBoxPro[2];
			//住戶上傳資料夾//
			txsB6[0] = ToolUI.MakeTextBoxPro(
				new Size(618, 34), new Point(Form711_TXB166, Form711_TXB171),
				Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14f,
				1, false, false, 2, 200, 0, 0);
			//公告文字//
			txsB6[1] = ToolUI.MakeTextBoxPro(
				new Size(694, 380), new Point(Form711_TXB164, Form711_TXB1120),
				Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14f,
				1, false, true, 0, 1000, 0, 1);
			// Only the inner txtBox of each TextBoxPro is placed on the panel; the wrapper stays
			// in txsB6 for reading and setting values.
			panelB6.Controls.Add(txsB6[0].txtBox);
			panelB6.Controls.Add(txsB6[1].txtBox);
			txsB6[0].Init(0, "", KeyPressType.All, false, false);
			txsB6[1].Init(0, "", KeyPressType.All, false, false);
		}
		private void BnAccB6(string t, string arp)
		{
			switch (Convert.ToInt32(t))
			{
				case 0://關閉
					panelB6.Location = new Point(10000, 0);
					break;
				case 1://開連結 
					OpenLink();
					break;
				case 2://確認//
					Save6();
					break;
			}
		}
		//繳費網網址//
		private void BnAccB711(string t, string arp)
		{
			switch (Convert.ToInt32(t))
			{
				case 0://關閉
					panelB711.Location = new Point(10000, 0);
					break;
				case 1://確認
					SaveB711();
					break;
			}
		}

		//2021/4/20 自訂列印項目設定//
		private void InitB9()
		{
			// Buttons 3 to 7 sit at the same heights as txsB9 boxes 0 to 4 (y 214 to 370 in steps
			// of 39), one delete button beside each box.
			bnsB9 = new ImgBn[8];
			ResBox.Clear();
			bnsB9[0] = new ImgBn("public_b1", new Size(50, 28), new Point(651, 1));
			bnsB9[1] = new ImgBn("public_b7", new Size(Form711_TXB1130, Form711_TXB174), new Point(551, 49));
			bnsB9[2] = new ImgBn("bill_a11", new Size(Form711_TXB1130, 50), new Point(200, Form711_TXB1100));
			bnsB9[3] = new ImgBn("bill_a12", new Size(Form711_TXB170, 34), new Point(371, 214));
			bnsB9[4] = new ImgBn("bill_a12", new Size(Form711_TXB170, 34), new Point(371, 253));
			bnsB9[5] = new ImgBn("bill_a12", new Size(Form711_TXB170, 34), new Point(371, 292));
			bnsB9[6] = new ImgBn("bill_a12", new Size(Form711_TXB170, 34), new Point(371, 331));
			bnsB9[7] = new ImgBn("bill_a12", new Size(Form711_TXB170, 34), new Point(371, 370));
			bnsB9[0].SetEvent(BnAccB9, $"{0}");
			ResBox.ImgBnAdd(ref bnsB9[0]);
			bnsB9[1].SetEvent(BnAccB9, $"{1}");
			ResBox.ImgBnAdd(ref bnsB9[1]);
			bnsB9[2].SetEvent(BnAccB9, $"{2}");
			ResBox.ImgBnAdd(ref bnsB9[2]);
			bnsB9[3].SetEvent(BnAccB9, $"{3}");
			ResBox.ImgBnAdd(ref bnsB9[3]);
			bnsB9[4].SetEvent(BnAccB9, $"{4}");
			ResBox.ImgBnAdd(ref bnsB9[4]);
			bnsB9[5].SetEvent(BnAccB9, $"{5}");
			ResBox.ImgBnAdd(ref bnsB9[5]);
			bnsB9[6].SetEvent(BnAccB9, $"{6}");
			ResBox.ImgBnAdd(ref bnsB9[6]);
			bnsB9[7].SetEvent(BnAccB9, $"{7}");
			ResBox.ImgBnAdd(ref bnsB9[7]);
			ResBox.ImgBnRun("21b9.zip");
			ResBox.ImgBnInit();
			panelB9.Controls.Add(bnsB9[0]);
			panelB9.Controls.Add(bnsB9[1]);
			panelB9.Controls.Add(bnsB9[2]);
			panelB9.Controls.Add(bnsB9[3]);
			panelB9.Controls.Add(bnsB9[4]);
			panelB9.Controls.Add(bnsB9[5]);
			panelB9.Controls.Add(bnsB9[6]);
			panelB9.Controls.Add(bnsB9[7]);
			txsB9 = new TextBoxPro[5];
			txsB9[0] = ToolUI.MakeTextBoxPro(
				new Size(276, 34), new Point(Form711_TXB177, 214),
				Color.FromArgb(255, 61, Form711_TXB168, Form711_TXB1101), Color.FromArgb(255, 226, 226, 226), 14f,
				1, true, false, 2, Form711_TXB1100, 0, 0);
			txsB9[1] = ToolUI.MakeTextBoxPro(
				new Size(276, 34), new Point(Form711_TXB177, 253),
				Color.FromArgb(255, 61, Form711_TXB168, Form711_TXB1101), Color.FromArgb(255, 226, 226, 226), 14f,
				1, true, false, 2, Form711_TXB1100, 0, 0);
			txsB9[2] = ToolUI.MakeTextBoxPro(
				new Size(276, 34), new Point(Form711_TXB177, 292),
				Color.FromArgb(255, 61, Form711_TXB168, Form711_TXB1101), Color.FromArgb(255, 226, 226, 226), 14f,
				1, true, false, 2, Form711_TXB1100, 0, 0);
			txsB9[3] = ToolUI.MakeTextBoxPro(
				new Size(276, 34), new Point(Form711_TXB177, 331),
				Color.FromArgb(255, 61, Form711_TXB168, Form711_TXB1101), Color.FromArgb(255, 226, 226, 226), 14f,
				1, true, false, 2, Form711_TXB1100, 0, 0);
			txsB9[4] = ToolUI.MakeTextBoxPro(
				new Size(276, 34), new Point(Form711_TXB177, 370),
				Color.FromArgb(255, 61, Form711_TXB168, Form711_TXB1101), Color.FromArgb(255, 226, 226, 226), 14f,
				1, true, false, 2, Form711_TXB1100, 0, 0);
			panelB9.Controls.Add(txsB9[0].txtBox);
			panelB9.Controls.Add(txsB9[1].txtBox);
			panelB9.Controls.Add(txsB9[2].txtBox);
			panelB9.Controls.Add(txsB9[3].txtBox);
			panelB9.Controls.Add(txsB9[4].txtBox);
			txsB9[0].Init(0, "", KeyPressType.All, false, false);
			txsB9[1].Init(0, "", KeyPressType.All, false, false);
			txsB9[2].Init(0, "", KeyPressType.All, false, false);
			txsB9[3].Init(0, "", KeyPressType.All, false, false);
			txsB9[4].Init(0, "", KeyPressType.All, false, false);
		}
		private void BnAccB9(string t, string arp)
		{
			switch (Convert.ToInt32(t))
			{
				// Both close cases also move panelB10 away, so closing this panel also removes the
				// panel that its confirm button opened with PanelShow(10).
				case 0://關閉
					panelB9.Location = new Point(10000, 0);
					panelB10.Location = new Point(10000, 0);
					break;
				case 1://關閉
					panelB9.Location = new Point(10000, 0);
					panelB10.Location = new Point(10000, 0);
					break;
				case 2://確認
					PanelShow(10);
					break;
				case 3://刪除
					// Delete button k clears row k-3. For example, button 3 at y=214 calls
					// BnDelAcc(0), which is the box at the same height.
					BnDelAcc(0);
					break;
				case 4://刪除
					BnDelAcc(1);
					break;
				case 5://刪除
					BnDelAcc(2);
					break;
				case 6://刪除
					BnDelAcc(3);
					break;
				case 7://刪除
					BnDelAcc(4);
					break;
			}
		}
		//文字放大//
		private void InitB10()
		{
			bnsB10 = new ImgBn[2];
			ResBox.Clear();
			bnsB10[0] = new ImgBn("public_b1", new Size(50, 28), new Point(341, 1));
			bnsB10[1] = new ImgBn("public_b5", new Size(160, 50), new Point(Form711_TXB1116, 268));
			bnsB10[0].SetEvent(BnAccB10, $"{0}");
			ResBox.ImgBnAdd(ref bnsB10[0]);
			bnsB10[1].SetEvent(BnAccB10, $"{1}");
			ResBox.ImgBnAdd(ref bnsB10[1]);
			ResBox.ImgBnRun("21b10.zip");
			ResBox.ImgBnInit();
			panelB10.Controls.Add(bnsB10[0]);
			panelB10.Controls.Add(bnsB10[1]);
			txsB10 = new TextBoxPro[3];
			txsB10[0] = ToolUI.MakeTextBoxPro(
				new Size(194, 44), new Point(164, Form711_TXB1103),
				Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14f,
				1, false, false, 2, Form711_TXB1100, 0, 0);
			txsB10[1] = ToolUI.MakeTextBoxPro(
				new Size(194, 44), new Point(164, 157),
				Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14f,
				1, false, false, 2, Form711_TXB1100, 0, 0);
			txsB10[2] = ToolUI.MakeTextBoxPro(
				new Size(194, 44), new Point(164, 211),
				Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14f,
				1, false, false, 2, Form711_TXB1100, 0, 0);
			panelB10.Controls.Add(txsB10[0].txtBox);
			panelB10.Controls.Add(txsB10[1].txtBox);
			panelB10.Controls.Add(txsB10[2].txtBox);
			// These three boxes use the YearMonthMinusKeyPress key filter instead of the
			// KeyPressType.All filter used on the other panels.
			txsB10[0].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
			txsB10[1].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
			txsB10[2].Init(0, "", KeyPressType.YearMonthMinusKeyPress, false, false);
		}
		private void BnAccB10(string t, string arp)
		{
			switch (Convert.ToInt32(t))
			{
				case 0://關閉
					panelB10.Location = new Point(10000, 0);
					break;
				case 1://範圍確認
					break;
			}
		}

		private void Form711_EnterKeyDown(object sender, KeyEventArgs e)
		{
			//按下 Enter//
			if (e.KeyCode == Keys.Return)
			{
				// Arguments: move forward, stop only at tab stops, include nested controls, and
				// wrap from the last control to the first.
				this.SelectNextControl(this.ActiveControl, true, true, true, true);
			}
		}

		//輸入1fast--
		private void B1FastInput(int pn)
		{
			// sm1FastType records which column B1FastSave writes: 0 targets the Form711_TXB180
			// column, and any other value targets the Form711_TXB1100 column.
			sm1FastType = pn;
			if (pn == 0)
			{
				// The input panel is placed under the chosen column. The last offset used for that
				// column is filled in only when it is positive.
				panelB2.Location = new Point(999, 600);
				if (fastKeyin1 > 0)
					txsB2[0].SetValueAndNotReadOnly($"{fastKeyin1}");
			}
			else
			{
				panelB2.Location = new Point(1119, 600);
				if (fastKeyin2 > 0)
					txsB2[0].SetValueAndNotReadOnly($"{fastKeyin2}");
			}
			panelB2.BringToFront();
		}
		private void B1FastSave()
		{
			// v is the offset added to each loaded row's base house number in txsB1[60 + i]. For
			// example, base 12 with v 3 gives 15, which GetSMHouseNo formats to cfgHouseNoMaxLen.
			int v = SqlFunc.GetNumIntNoErr(txsB2[0].GetValue());
			for (int i = 0; i < 20; i++)
			{
				// Slots with id -1 are empty rows left by AreaSet and are skipped. fastKeyin1 or
				// fastKeyin2 is stored only if at least one row is loaded.
				if (hhnIDsNow[i] > -1)
				{
					int hno = SqlFunc.GetNumIntNoErr(txsB1[60 + i].GetValue());
					if (sm1FastType == 0)
					{
						fastKeyin1 = v;
						txsB1[Form711_TXB180 + i].Text =
							SqlFunc.GetSMHouseNo($"{hno + v}", GlobalState.cfgHouseNoMaxLen);
					}
					else
					{
						fastKeyin2 = v;
						txsB1[Form711_TXB1100 + i].Text =
							SqlFunc.GetSMHouseNo($"{hno + v}", GlobalState.cfgHouseNoMaxLen);
					}
				}
			}
			// The panel is moved away even if no row changed. Nothing reaches the database until
			// Save1 runs.
			panelB2.Location = new Point(10000, 0);
		}

		//設定讀取--
		private void PanelAcc1()
		{
			//刷新區權會列表//
			for (int i = 0; i < 20; i++)
			{
				// The area buttons are bnsB1[1] to bnsB1[20]. All are hidden first so that groups
				// from an earlier load do not stay visible.
				bnsB1[1 + i].Visible = false;
			}
			var ags = SqliteFunc.GetSM1Group();
			areaMax = ags.Count;
			for (int i = 0; i < areaMax; i++)
			{
				// An empty group name is shown as 無, but arp[0] keeps the empty name, and AreaSet
				// queries with it.
				if (ags[i][0] == "")
				{
					bnsB1[1 + i].SetLabelText("無");
				}
				else
				{
					bnsB1[1 + i].SetLabelText(ags[i][0]);
				}
				// arp holds the group's name, its total row count and its starting number. AreaSet
				// reads arp[1] as the total and arp[2] as the first running number.
				string[] arp = new string[3] { ags[i][0], ags[i][1], ags[i][2] };
				bnsB1[1 + i].SetArp(arp);
				bnsB1[1 + i].Visible = true;
			}
			//設定頁//
			AreaSet(0, 0);
		}
		private void PanelAcc3()
		{
			// Twelve values are read from res: eleven for the boxes, then res[11] for option
			// button 2, which is opted only when it is "1". Save3 writes that value back from the
			// same button.
			string[] res = SqliteFunc.GetSM3();
			for (int i = 0; i < 11; i++)
			{
				txsB3[i].SetValueAndNotReadOnly(res[i]);
			}
			if (res[11] == "1")
			{
				bnsB3[2].SetOpted();
			}
			else
			{
				bnsB3[2].SetOptNot();
			}
			// Button 3 mirrors the in-memory flag rather than a value from res. Save3 updates both
			// the stored setting and this flag.
			if (GlobalState.superMainFeeToDebt)
			{
				bnsB3[3].SetOpted();
			}
			else
			{
				bnsB3[3].SetOptNot();
			}
		}
		private void PanelAcc4()
		{
			string[] res = SqliteFunc.GetSM4();
			for (int i = 0; i < 7; i++)
			{
				txsB4[i].SetValueAndNotReadOnly(res[i]);
			}
			// Only seven values are loaded. Box 7 is hidden, but Save4 still reads it into res[7].
			txsB4[7].Visible = false;
		}
		private void PanelAcc5()
		{
			string[] res = SqliteFunc.GetSM5();
			// txsB5 layout: boxes 0-10 hold res[0]-res[10], boxes 11-52 hold 14 triples of public
			// data, box 53 shows the upload status, and boxes 54-61 hold res[11]-res[18].
			for (int i = 0; i < 11; i++)
			{
				txsB5[i].SetValueAndNotReadOnly(res[i]);
			}
			txsB5[54].SetValueAndNotReadOnly(res[11]);
			txsB5[55].SetValueAndNotReadOnly(res[12]);
			txsB5[56].SetValueAndNotReadOnly(res[13]);
			txsB5[57].SetValueAndNotReadOnly(res[14]);
			txsB5[58].SetValueAndNotReadOnly(res[15]);
			txsB5[59].SetValueAndNotReadOnly(res[16]);
			txsB5[60].SetValueAndNotReadOnly(res[17]);
			txsB5[61].SetValueAndNotReadOnly(res[18]);
			var hh = SqliteFunc.GetSM52();
			int n = 0;
			foreach (var h in hh)
			{
				// Entry n fills boxes 11+3n to 13+3n. For example, n=1 fills boxes 14, 15 and 16.
				int m = n * 3;
				txsB5[11 + m].SetValueAndNotReadOnly(h.Value[0]);
				txsB5[12 + m].SetValueAndNotReadOnly(h.Value[1]);
				txsB5[13 + m].SetValueAndNotReadOnly(h.Value[2]);
				n++;
			}
			// Box 53 is read-only and shows the result of IsUploadEmptyPay, not a stored value.
			bool res1 = IsUploadEmptyPay();
			if (res1)
			{
				txsB5[53].SetValueAndReadOnly("上傳完成");
			}
			else
			{
				txsB5[53].SetValueAndReadOnly("未上傳檔案");
			}
			var xls = SqliteFunc.GetSM5XLS();
			if (xls)
			{
				bnsB5[3].SetOpted();
			}
			else
			{
				bnsB5[4].SetOpted();
			}
		}
		private void PanelAcc6()
		{
			string[] res = SqliteFunc.GetSM6();
			txsB6[0].SetValueAndNotReadOnly(res[0]);
			txsB6[1].SetValueAndNotReadOnly(res[1]);
		}
		private void AreaSet(int n, int pageno = 0)
		{
			// AreaSetLoading blocks re-entry while the grid is rebuilt, and every return path
			// resets it.
			if (AreaSetLoading) return;
			AreaSetLoading = true;
			int no = 0;
			areaNowNo = n;
			sm1BnNo = n;
			bnsB1[1 + n].SetOpted();
			string[] arp = bnsB1[1 + n].GetArp();
			if (arp == null || arp.Length == 0)
			{
				AreaSetLoading = false;
				return;
			}
			// no is the running number of the first row shown: the area's starting number plus 20
			// for each page.
			int tol = SqlFunc.GetNumIntNoErr(arp[1]);
			no = Convert.ToInt32(arp[2]) + pageno * 20;
			// If the requested page starts at or past the area's total, the first page of the next
			// area is shown instead. With tol 45, pages 0-2 show 20, 20 and 5 rows, and page 3
			// rolls over. If the next button has no arp, the method returns without clearing the
			// grid.
			if (pageno * 20 >= tol)
			{
				n++;
				pageno = 0;
				areaNowNo = n;
				sm1BnNo = n;
				arp = bnsB1[1 + n].GetArp();
				if (arp == null || arp.Length == 0)
				{
					n--;
					AreaSetLoading = false;
					return;
				}
				bnsB1[1 + n].SetOpted();
				no = Convert.ToInt32(arp[2]);
			}
			sm1PageNow = pageno;
			//清洗目前管理編號//
			hhnIDsNow = new int[20];
			// Every slot is reset to -1 and its boxes are emptied, so slots beyond the fetched
			// rows stay blank and Save1 and B1FastSave skip them.
			for (int i = 0; i < 20; i++)
			{
				hhnIDsNow[i] = -1;
				int j = 3 * i;
				// Row i uses boxes 3i to 3i+2 for its number and two text fields. Its four house
				// numbers go in box 60+i and in the three Form711_TXB1xx offsets plus i.
				txsB1[0 + j].Text = "";
				txsB1[1 + j].Text = "";
				txsB1[2 + j].Text = "";
				txsB1[60 + i].Text = "";
				txsB1[Form711_TXB180 + i].Text = "";
				txsB1[Form711_TXB1100 + i].Text = "";
				txsB1[Form711_TXB1120 + i].Text = "";
			}
			//讀取區權會清洗編號//
			areaNow = arp[0];
			var hhns = SqliteFunc.GetSM1Hhns(arp[0], sm1PageNow);
			// bnsB1[23] is shown when this area has rows past the current page, or when a later
			// area exists.
			if (tol > 20 * (sm1PageNow + 1))
			{
				bnsB1[23].Visible = true;
			}
			else
			{
				bnsB1[23].Visible = false;
			}
			if (areaNowNo < (areaMax - 1))
				bnsB1[23].Visible = true;
			for (int i = 0; i < hhns.Count; i++)
			{
				// hhns[i][0] is the row id kept for saving. Fields [2] and [3] are shown as text,
				// and fields [4] to [7] are house numbers formatted by GetSMHouseNo.
				hhnIDsNow[i] = SqlFunc.GetNumIntNoErr(hhns[i][0]);
				int j = 3 * i;
				txsB1[0 + j].Text = $"{no}";
				txsB1[1 + j].Text = hhns[i][2];
				txsB1[2 + j].Text = hhns[i][3];
				txsB1[60 + i].Text =
					SqlFunc.GetSMHouseNo(hhns[i][4], GlobalState.cfgHouseNoMaxLen);
				txsB1[Form711_TXB180 + i].Text =
					SqlFunc.GetSMHouseNo(hhns[i][5], GlobalState.cfgHouseNoMaxLen);
				txsB1[Form711_TXB1100 + i].Text =
					SqlFunc.GetSMHouseNo(hhns[i][6], GlobalState.cfgHouseNoMaxLen);
				txsB1[Form711_TXB1120 + i].Text =
					SqlFunc.GetSMHouseNo(hhns[i][7], GlobalState.cfgHouseNoMaxLen);
				no++;
			}
			AreaSetLoading = false;
		}

		/// <summary>
		/// Returns 0 when the text parses to zero or less, -1 when the number is already in
		/// chkHhnIDs, and 1 otherwise.
		/// </summary>
		private int CheckIDOver(string tmp)
		{
			int i = SqlFunc.GetNumIntNoErr(tmp);
			if (i <= 0) return 0;
			if (chkHhnIDs.Contains(i)) return -1;
			return 1;
		}
		private void AddToCheckID(string tmp)
		{
			int i = SqlFunc.GetNumIntNoErr(tmp);
			if (i > 0)
				chkHhnIDs.Add(i);
		}
		//存檔//
		//1=完成，-1=錯誤//
		private int Save1()
		{
			// FormLock is shown before checking starts and is hidden on every return path,
			// including each failure.
			FormLock.ShowWindow("");
			List<string[]> hhns = new List<string[]>();
			// chkHhnIDs starts with the numbers GetSMCheckHhnIDs returns for areaNow. Each
			// accepted value from columns 1 and 2 is then added, so a repeat on this page also
			// fails. For example, 105 in row 0 column 1 and again in row 3 column 2 is rejected.
			chkHhnIDs = SqliteFunc.GetSMCheckHhnIDs(areaNow);
			for (int i = 0; i < 20; i++)
			{
				if (hhnIDsNow[i] > -1)
				{
					string[] res = new string[5];
					res[0] = $"{hhnIDsNow[i]}";
					res[1] = txsB1[60 + i].GetSaveValue();
					switch (CheckIDOver(res[1]))
					{
						case -1:
							FormLock.HideWindow();
							FormAlert.Show("會員編號(1) 有重覆!! [" + res[1] + "]", true);
							return -1;
						case 0:
							FormLock.HideWindow();
							FormAlert.Show($"會員編號(1) 不可空白或0，請正確填寫!!", true);
							return -1;
					}
					AddToCheckID(res[1]);
					res[2] = txsB1[Form711_TXB180 + i].GetSaveValue();
					switch (CheckIDOver(res[2]))
					{
						case -1:
							FormLock.HideWindow();
							FormAlert.Show("會員編號(2) 有重覆!! [" + res[2] + "]", true);
							return -1;
						case 0:
							FormLock.HideWindow();
							FormAlert.Show($"會員編號(2) 不可空白或0，請正確填寫!!", true);
							return -1;
					}
					AddToCheckID(res[2]);
					res[3] = txsB1[Form711_TXB1100 + i].GetSaveValue();
					// Columns 3 and 4 are saved without the zero or duplicate check.
					res[4] = txsB1[Form711_TXB1120 + i].GetSaveValue();
					hhns.Add(res);
				}
			}
			// On failure, Sm1Save's negative code is returned unchanged; on success, the method
			// returns 1.
			int v = SqliteFunc.Sm1Save(hhns);
			if (v < 0)
			{
				FormLock.HideWindow();
				FormAlert.Show("存檔出錯!!", true);
				return v;
			}
			else
			{
				FormLock.HideWindow();
				return 1;
			}
		}
		/// <summary>
		///存檔往下一頁 
		/// </summary>
		private void Save1Next()
		{
			// saving stops a second click from saving twice. The page advances only when Save1
			// succeeds, and AreaSet rolls over to the next area when the page runs past the end.
			if (saving) return;
			saving = true;
			int v = Save1();
			if (v < 0)
			{
				saving = false;
				return;
			}
			sm1PageNow++;
			AreaSet(sm1BnNo, sm1PageNow);
			saving = false;
		}
		//存檔//
		private void Save3()
		{
			string[] tt = new string[11];
			tt[0] = $"填入的工作頁錯誤!!";
			tt[1] = $"填入的 繳費日期 錯誤!!";
			tt[2] = $"填入的 入帳日期 錯誤!!";
			tt[3] = $"填入的 繳費方式 錯誤!!";
			tt[4] = $"填入的 客戶編號 錯誤!!";
			tt[5] = $"填入的 銷帳編號 錯誤!!";
			tt[6] = $"填入的 應收金額 錯誤!!";
			tt[7] = $"填入的 實收金額 錯誤!!";
			tt[8] = $"填入的 手續費錯誤!!";
			tt[9] = $"填入的 手續費錯誤!!";
			tt[10] = $"填入的 手續費錯誤!!";
			string[] res = new string[12];
			res[0] = txsB3[0].GetSaveValue();
			// The first box must parse to a positive integer.
			int v = SqlFunc.GetNumIntNoErr(res[0]);
			if (v <= 0)
			{
				FormAlert.Show(tt[0], true);
				return;
			}
			// Boxes 1-7 must each pass ExcelFunc.IsExcelCell, and the first failure shows its
			// matching tt message. Boxes 8-10 are saved without a check.
			for (int i = 1; i < 8; i++)
			{
				res[i] = txsB3[i].GetSaveValue();
				if (!ExcelFunc.IsExcelCell(res[i]))
				{
					FormAlert.Show(tt[i], true);
					return;
				}
			}
			res[8] = txsB3[8].GetSaveValue();
			res[9] = txsB3[9].GetSaveValue();
			res[10] = txsB3[10].GetSaveValue();
			// Option button 2 is stored as its on/off state as text, which PanelAcc3 compares with
			// "1".
			res[11] = bnsB3[2].GetOnOffState().ToString();
			v = SqliteFunc.Sm3Save(res);
			if (v < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				bool arpb = false;
				if (bnsB3[3].GetOnOffState() == 1)
					arpb = true;
				// The fee-to-debt option is stored separately and copied to GlobalState, so
				// PanelAcc3 shows it on the next load.
				SqliteFunc.SetSMHandFeeToDebt(arpb);
				GlobalState.superMainFeeToDebt = arpb;
				panelB3.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
			}
		}
		private void Save4()
		{
			string[] tt = new string[9];
			tt[0] = $"填入的工作頁錯誤!!";
			tt[1] = $"填入的 繳費日期 錯誤!!";
			tt[2] = $"填入的 繳費方式 錯誤!!";
			tt[3] = $"填入的 客戶編號 錯誤!!";
			tt[4] = $"填入的 銷帳編號 錯誤!!";
			tt[5] = $"填入的 應收金額 錯誤!!";
			tt[6] = $"填入的 實收金額 錯誤!!";
			tt[7] = $"填入的 手續費錯誤!!";
			string[] res = new string[9];
			res[0] = txsB4[0].GetSaveValue();
			int v = SqlFunc.GetNumIntNoErr(res[0]);
			if (v <= 0)
			{
				FormAlert.Show(tt[0], true);
				return;
			}
			// Boxes 1-6 follow the same rule as in Save3. Box 7 is read without a check.
			for (int i = 1; i < 7; i++)
			{
				res[i] = txsB4[i].GetSaveValue();
				if (!ExcelFunc.IsExcelCell(res[i]))
				{
					FormAlert.Show(tt[i], true);
					return;
				}
			}
			res[7] = txsB4[7].GetSaveValue();
			v = SqliteFunc.Sm4Save(res);
			if (v < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				panelB4.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
			}
		}
		private void Save5()
		{
			string[] res = new string[20];
			List<string[]> bb = new List<string[]>();
			for (int i = 0; i < res.Length; i++)
			{
				res[i] = "";
			}
			string[] tt = new string[14];
			tt[0] = $"填入的 戶號 錯誤!!";
			tt[1] = $"填入的 會員編號(1-3) 錯誤!!";
			tt[2] = $"填入的 會員編號(4) 錯誤!!";
			tt[3] = $"填入的 繳款人(全名) 錯誤!!";
			tt[4] = $"填入的 繳款人(王O明) 錯誤!!";
			tt[5] = $"填入的 地址 錯誤!!";
			tt[6] = $"填入的 管理費 錯誤!!";
			tt[7] = $"填入的 汽車清潔費 錯誤!!";
			tt[8] = $"填入的 汽車位租金 錯誤!!";
			tt[9] = $"填入的 機車位租金 錯誤!!";
			tt[10] = $"填入的 前期欠費 錯誤!!";
			tt[11] = $"填入的 區權會折扣 錯誤!!";
			tt[12] = $"填入的 總計金額 錯誤!!";
			tt[13] = $"填入的 住戶坪數 錯誤!!";
			// aa maps each res index to a box index. The loop uses only its first 14 entries, so
			// res[11]-res[13] come from boxes 54-56, and box 57 is read separately into res[15].
			int[] aa = new int[] {
				0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 54, 55, 56, 57
			};
			for (int i = 0; i < 14; i++)
			{
				res[i] = txsB5[aa[i]].GetSaveValue();
				// Empty fields are allowed; only non-empty text must pass IsExcelCell.
				if (res[i].Length > 0)
				{
					if (!ExcelFunc.IsExcelCell(res[i]))
					{
						FormAlert.Show(tt[i], true);
						return;
					}

				}
			}
			// res[14] is "1" unless option button 4 is on, in which case it becomes "0".
			res[14] = "1";
			res[15] = txsB5[57].GetSaveValue();
			if (res[15].Length > 0)
			{
				if (!ExcelFunc.IsExcelCell(res[15]))
				{
					FormAlert.Show("填入的 機車清潔費 錯誤!!", true);
					return;
				}
			}
			if (bnsB5[4].GetOnOffState() == 1)
				res[14] = "0";
			//5-1//
			string[] tt51 = new string[14];
			tt51[0] = $"填入的 汽車清潔-平面 錯誤!!";
			tt51[1] = $"填入的 汽車清潔-子母 錯誤!!";
			tt51[2] = $"填入的 汽車清潔-升降 錯誤!!";
			tt51[3] = $"填入的 汽車清潔-循環 錯誤!!";
			for (int n = 0; n < 4; n++)
			{
				// res[16]-res[19] come from boxes 58-61, one message each from tt51.
				res[16 + n] = txsB5[58 + n].GetSaveValue();
				if (res[16 + n].Length > 0)
				{
					if (!ExcelFunc.IsExcelCell(res[16 + n]))
					{
						FormAlert.Show(tt51[n], true);
						return;
					}
				}
			}
			//62-76//
			for (int i = 0; i < 14; i++)
			{
				// Triple i uses boxes 11+3i to 13+3i. Only the first box of each triple is
				// checked, and all 14 triples are passed to Sm5Save.
				int o = 3 * i;
				string[] kk = new string[3];
				kk[0] = txsB5[11 + o].GetSaveValue();
				if (kk[0].Length > 0)
				{
					if (!ExcelFunc.IsExcelCell(kk[0]))
					{
						string ia = $"公用資料欄第 {i + 1} 欄 錯誤!!";
						FormAlert.Show(ia, true);
						return;
					}

				}
				kk[1] = txsB5[12 + o].GetSaveValue();
				kk[2] = txsB5[13 + o].GetSaveValue();
				bb.Add(kk);
			}
			int v = SqliteFunc.Sm5Save(res, bb);
			if (v < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				panelB5.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
			}
		}
		//2021/4/22 接收繳費網檔案設定//
		private void Save6()
		{
			// Both values are saved as typed, without a check.
			string[] res = new string[2] { "", "" };
			res[0] = txsB6[0].GetSaveValue();
			res[1] = txsB6[1].GetSaveValue();
			int v = SqliteFunc.Sm6Save(res);
			if (v < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				panelB6.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
			}
		}
		private void SaveB711()
		{
			string[] res = new string[] { "1" };
			// Stores "2" when option button 3 is on and "1" otherwise. UpdateHtml runs only after
			// a successful save.
			if (bnsB711[3].GetOnOffState() == 1) res[0] = "2";
			var v = SqliteFunc.Sm711Save(res);
			if (v < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				panelB711.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
				UpdateHtml();
			}
		}
		private void OpenLink()
		{
			// GetValue reads the box as typed, so an unsaved edit is opened as well.
			string hh = txsB6[0].GetValue();
			StartLink(hh);
		}
	}
}
