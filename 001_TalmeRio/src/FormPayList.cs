/*
 * Shows one household's or one parking seat's payment history as a generated HTML page inside a
 * WebView2 control on a borderless MDI child form. A single shared instance is kept in the static
 * Core field, and it is hidden rather than closed. ShowHouse or ShowSeat records which id and log
 * type to show, then calls UpdateHtml. UpdateHtml exposes an HtmlCall object to page script, maps
 * the "talmerio" host to the HTML folder, and navigates to the string built by HmtlMake, which
 * adds one HtmlMakePanelOne table per payment row. Page building waits until WebView2
 * initialization has succeeded.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
	//
	// 清單
	// 
	public class FormPayList : Form
	{
		/// <summary>
		/// Shared instance used by the static Show methods; the constructor also assigns it, so any
		/// construction replaces the stored instance.
		/// </summary>
		private static FormPayList Core = null;
		/// <summary>
		/// Household id last passed to ShowPayHouse; it is read only when logtype is 0.
		/// </summary>
		private int hhniNow = -1;
		/// <summary>
		/// Seat id last passed to ShowPaySeat; it is read whenever logtype is anything other than
		/// 0.
		/// </summary>
		private int snoiNow = -1;
		private int logtype = -1;  // 0=集合住宅 , 1=停車位
		/// <summary>
		/// Stays false until the CoreWebView2 initialization event reports success; UpdateHtml does
		/// nothing while it is false.
		/// </summary>
		bool initOK = false;
		private System.ComponentModel.IContainer components = null;

		public FormPayList()
		{
			InitializeComponent();

			Core = this;
			MdiParent = FormMain.Core;
			wv1.EnsureCoreWebView2Async(null, null);  // 要設置這兩行才可以初始化
			labelTitle.Font = ToolUI.GetFont(12, true);
			AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
			wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
			ResBox.Clear();
			// One image button at x=931 with width 50, which puts it at the right edge of the
			// 980-wide client area. Its click goes to BnAcc with "0".
			bns = new ImgBn[1];
			bns[0] = new ImgBn("public_b1", new Size(50, 28), new Point(931, 1));
			Controls.Add(bns[0]);
			bns[0].SetEvent(new TwoStringDelegate(BnAcc), "0");
			ResBox.ImgBnAdd(ref bns[0]);
			ResBox.ImgBnRun("3x.zip");
			ResBox.ImgBnInit();
		}
		private ImgBn[] bns;
		private Panel panelWeb;
		private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
		private Label labelTitle;

		/// <summary>
		/// Hides instead of closing, so Core stays usable for the next ShowHouse or ShowSeat call.
		/// </summary>
		private void BnAcc(string t, string arp)
		{
			Hide();
		}
		//
		// 20220330 主視窗可以關閉所有視窗
		public void CloseAll()
		{
			Hide();
		}
		// 20210421
		public void ShowWindow(bool needRefresh = false)
		{
			// A refresh requested before WebView2 is ready is skipped here; the completion handler
			// renders the page later.
			if (needRefresh) UpdateHtml();
			Show();
			// Uses a different position from ShowPayHouse and ShowPaySeat, which place the form at
			// (470, 222).
			Location = new Point(0, 150);
			BringToFront();
		}
		// 給按鈕叫用的
		public static void ShowHouse(string title, int hhni)
		{
			// Creates the form lazily on the first button press; later calls reuse the hidden
			// instance.
			if (Core == null) Core = new FormPayList();
			Core.ShowPayHouse(title, hhni);
		}
		public static void ShowSeat(string title, int snoi)
		{
			if (Core == null) Core = new FormPayList();
			Core.ShowPaySeat(title, snoi);
		}
		public void ShowPayHouse(string title, int hhni)
		{
			// logtype = 0 集合式住宅
			hhniNow = hhni;
			logtype = 0;
			// The title is the household tag looked up from hhni with the caller's title appended.
			labelTitle.Text = SqliteFunc.GetHouseTagFormID(hhni) + title;
			Location = new Point(470, 222);
			Show();
			BringToFront();
			// Runs after Show, so the form is visible even when the page is not built yet.
			UpdateHtml();
		}
		public void ShowPaySeat(string title, int sno)
		{
			// logtype = 1 停車位
			snoiNow = sno;
			logtype = 1;
			labelTitle.Text = SqliteFunc.GetSeatTagFormID(sno) + title;
			Location = new Point(470, 222);
			Show();
			BringToFront();
			UpdateHtml();
		}
		public void UpdateHtml()
		{
			// Before initialization succeeds, CoreWebView2 is not available. Returning here avoids
			// touching it; the completion handler calls this method again.
			if (!initOK) return;
			// Registers the object that the page script reaches through
			// window.chrome.webview.hostObjects.HtmlCall in sp and spu. It is registered again on
			// every refresh.
			wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
			wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow); 
			wv1.CoreWebView2.NavigateToString(HmtlMake());
		}

		private string HmtlMake()
		{
			List<string[]> arps;
			// Any logtype other than 0 takes the seat branch. That includes the initial -1, which
			// reaches here when initialization completes before ShowPayHouse or ShowPaySeat, and
			// then reads snoiNow with 1.
			if (logtype == 0) {
				arps = SqliteFunc.GetPayListHouse(hhniNow, 0);
			}
			else {
				arps = SqliteFunc.GetPayListHouse(snoiNow, 1);
			}
			string re = HtmlFunc.GetHtml();
			re += "<head><base href='http://talmerio' target='_blank'>";
			re += "<style>.hr{border-top: 1px solid #BCBCBC;height:2px}";
			re += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight:bold;}";

			re += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #BCBCBC 2px;}";
			re += ".pm{color:#FFFFFF;font-size:20pt;font-weight: bold;}";
			re += ".pmc{color:#D0EAF0;font-size:12pt;font-weight: bold;}";
			re += ".pmbm{background-color:#276e82;font-size:12pt;font-weight: bold;height:45px}";
			re += ".pmb{background-color:#5e97a5;font-size:12pt;font-weight: bold;height:45px}";
			re += ".tno3{color:#1f897e;font-size:12pt;font-weight: bold;}";
			re += ".tno2{color:#9220d4;font-size:12pt;font-weight: bold;}";
			re += ".tno{color:#F00000;font-size:12pt;font-weight: bold;}";
			re += ".ttime{color:#7D898B;font-size:12pt;font-weight: bold;}";
			re += ".hhn{color:#000000;font-size:20pt;font-weight: bold;}";
			re += ".hhnc{color:#505D60;font-size:12pt;font-weight: bold;}";
			re += ".gold{color:#FA860A;font-size:18pt;text-align:right;font-weight: bold;}";
			re += ".sc{color:#505D60;font-size:12pt;text-align:center;font-weight: bold;}";
			re += ".sums{color:#5E97A5;font-size:18pt;text-align:right;font-weight: bold;}";
			// 20210602 
			re += ".tbn{border: 0;background-color:#7DA94E;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
			re += ".tbn:hover{color:#003C9D;background-color:#fff;border: 2px #7DA94E solid;}";
			re += ".tbn2{border: 0;background-color:#1F897E;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
			re += ".tbn2:hover{color:#003C9D;background-color:#fff;border: 2px #1F897E solid;}";
			re += ".tbn3{border: 0;background-color:#1C609C;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
			re += ".tbn3:hover{color:#003C9D;background-color:#fff;border: 2px #1C609C solid;}";
			// 20210423 20230224 增加汽機車同綠色
			re += ".tbn4{border: 0;background-color:#1f897e;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
			re += ".tbn4:hover{color:#003C9D;background-color:#fff;border: 2px #1f897e solid;}";

			re += ".tdw{background-color:#e8e8e8}";
			re += ".tdw:hover{background-color:#f6f6f6}";
			re += ".tdws{background-color:#c7ccce}";
			re += ".tdws:hover{background-color:#f6f6f6}";
			re += "</style>";
			re += "</head>";
			// Disables the context menu and scrolls to the bottom on load, so the last rows are
			// visible first.
			re += "<body style='background-color:#e8e8e8' oncontextmenu =\"return false\" onload=\"scrollTo(0, document.body.scrollHeight)\">";
			re += "<table border=0 width=100% class=cb>";
			re += "<tr><td>";
			foreach (string[] arp in arps) {
				// Rows whose type field is empty produce no panel. This also keeps
				// HtmlMakePanelOne from converting an empty type to an integer.
				if (arp[1] == "") {
				}
				else re += HtmlMakePanelOne(arp);
			}
			re += "</td></tr>";
			re += "</table>";
			// sp and spu forward a value to HtmlCall.FormInComeShow and HtmlCall.InComePnoDel,
			// awaiting the asynchronous host-object call.
			re += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
			re += "await hobj.FormInComeShow(n);";
			re += "}";

			re += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
			re += "await hobj.InComePnoDel(n);";
			re += "}";
			// These handlers swap an element's image between the _1, _2 and _3 variants of two
			// image sets.
			re += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
			re += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
			re += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";
			re += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
			re += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
			re += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";

			re += HtmlFunc.GetScriptBind();
			re += HtmlFunc.GetScriptImgBn();
			re += "</script>";
			re += "<br><br><br><br><br>";
			re += "</body></html>";
			return re;
		}
		private string HtmlMakePanelOne(string[] arps)
		{
			// Empty fields are replaced in the caller's array with a single space. Later checks
			// therefore never see "". For example, an empty arps[24] becomes " ", whose length of
			// 1 still fails the Length>3 test.
			for (int i = 0; i < arps.Length; i++) {
				if (arps[i] == "") arps[i] = " ";
			}
			// 月份 方案 公同
			int refType = Convert.ToInt32(arps[1]);
			string[] arpType = new string[5];
			if (refType <= 5) {
				arpType[0] = "tbn";
			}
			string re = "<table border=0 width=100%><tr><td  class=tdw";
			re += "> ";
			re += "<table border=0 width=100%><tr>";
			// The first column shows arps[6] as a full date, and every branch below shows it again
			// as month and day.
			re += "<td width=80px>" + SqlFunc.TimeToRocYMD(arps[6]) + "</td>";
			re += "<td class=barw></td>";
			// Type 711 rows are coloured tno2. A row with arps[17]=="0" and arps[16]=="1" is also
			// tno2 but shows arps[13] and arps[14] instead. Other rows are red (tno) for types up
			// to 5 and tno3 above 5.
			if (arps[1] == "711") {
				re += "<td width=210px><font class=tno2>" + arps[5] + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
			}
			else if(arps[17]=="0" && arps[16]=="1") {
				re += "<td width=210px><font class=tno2>" + arps[13] + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[14]) + "</font></td>";
			}
			else {
				if (Convert.ToInt32(arps[1]) <= 5) {
					re += "<td width=210px><font class=tno>" + arps[5] + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
				}
				else {
					re += "<td width=210px><font class=tno3>" + arps[5] + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
				}
			}

			re += "<td class=barw></td>";
			// 項目
			if (arps[1] == "711") {
				re += "<td width=300px><font class=hhnc>";
				string shu = "";
				if (arps[28] == "1") shu = "手動";
				if (arps[29] == "1") {
					shu += "管理費（" + SqlFunc.TimeToRocYMD(arps[30]) + "）";
				}
				else{
					// The management fee line also appears when arps[24] holds more than three
					// characters, even if the amount in arps[18] is zero.
					if (SqlFunc.GetNumIntNoErr(arps[18]) > 0|| arps[24].Length>3) {
						shu += "管理費" + arps[24] + "（" + SqlFunc.TimeToRocYMD(arps[30]) + "）"; 
					}
					if (SqlFunc.GetNumIntNoErr(arps[20]) > 0){
						if (shu.Length > 0) shu += "<br>";
						shu += "汽車租金"+arps[25];
					}
					if (SqlFunc.GetNumIntNoErr(arps[21]) > 0) {
						if (shu.Length > 0) shu += "<br>";
						shu += "機車租金" + arps[26];
					}
				}
				re += shu + "</td>";
				re += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11]) + "</td>";
			}
			else if (arps[1] == "0" || arps[1] == "6" ) {
				re += "<td width=300px><font class=hhnc>管理費" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
				// When arps[17] is "1", the amount column shows "-" instead of arps[11]; types 4
				// and 5 always show "-".
				if (arps[17] == "1") {
					re += "<td width=100px class=gold>-</td>";
				}
				else {
					re += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11]) + "</td>";
				}
			}
			else if (arps[1] == "1" || arps[1]=="7") {
				re += "<td width=300px><font class=hhnc>汽車租金"+ SqlFunc.MBiToString(arps[10]) + "</font></td>";
				if (arps[17] == "1") {
					re += "<td width=100px class=gold>-</td>";
				}
				else {
					re += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11]) + "</td>";
				}
			}
			else if (arps[1] == "2" || arps[1] == "8" ) {
				re += "<td width=300px><font class=hhnc>機車租金" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
				if (arps[17] == "1") {
					re += "<td width=100px class=gold>-</td>";
				}
				else {
					re += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11]) + "</td>";
				}
			}
			else if (arps[1] == "3" || arps[1]=="9") {
				re += "<td width=300px><font class=hhnc>" + arps[4]+"-"+arps[15] + "</font></td>";
				if (arps[17] == "1") {
					re += "<td width=100px class=gold>-</td>";
				}
				else {
					re += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11]) + "</td>";
				}
			}
			else if (arps[1] == "4") {
				re += "<td width=300px><font class=hhnc>收據作廢</font></td>";
				re += "<td width=100px class=gold>-</td>";
			}
			else if (arps[1] == "5") {
				re += "<td width=300px><font class=hhnc>" + arps[15] + "</font></td>";
				re += "<td width=100px class=gold>-</td>";
			}
			re += "<td width=2px class=barw></td>";
			// The payment-method column is decided in order. First 711 shows 超商 with arps[27].
			// Then any type above 5 shows 匯款, whatever arps[16] holds. Only after that does
			// arps[16] pick the method. For example, type "7" with arps[16]=="1" shows 匯款, not 支票.
			if (arps[1] == "711") {
				re += "<td width=75px class=sc>超商<br>" + arps[27] + "</td>";
			}
			else if (Convert.ToInt32(arps[1]) > 5) {
				re += "<td width=75px class=sc>匯款<br>" + arps[2] + "</td>";
			}
			else if(arps[16] == "1") {
				// For arps[16]=="1", arps[17]=="1" shows 支票; any other value shows 支票兌現.
				if (arps[17] == "1") {
					re += "<td width=75px class=sc>支票<br>" + arps[2] + "</td>";
				}
				else {
					re += "<td width=75px class=sc>支票兌現<br>" + arps[2] + "</td>";
				}
			}
			else if (arps[16] == "2") {
				re += "<td width=75px class=sc>匯款<BR>" + arps[2] + "</td>";
			}
			else if (arps[16] == "3") {
				re += "<td width=75px class=sc>超商<BR>" + arps[2] + "</td>";
			}
			else if (arps[16] == "4") {
				re += "<td width=75px class=sc>" + arps[2] + "</td>";
			}
			else if (arps[16] == "5") {  // 20230207 銀行支票，可兌現可，
				re += "<td width=75px class=sc>支票<BR>" + arps[2] + "</td>";
			}
			else if (arps[16] == "6") {
				re += "<td width=75px class=sc>支票<BR>" + arps[2] + "</td>";
			}
			else if (arps[16] == "7") {
				re += "<td width=75px class=sc>支票兌現<BR>" + arps[2] + "</td>";
			}
			else {
				re += "<td width=75px class=sc>現金<BR>" + arps[2] + "</td>";
			}
			re += "</tr></table>";
			re += "</td></tr></table>";
			return re;
		}
		private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
		{
			// If initialization fails, initOK stays false, so this form never renders a page.
			if (!e.IsSuccess) return;
			initOK = true;
			// Renders whatever id and logtype were set before initialization finished.
			UpdateHtml();
		}

		// ---

		// 這是設計工具需要的，先移出去
		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		/// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in the shown code, so only base.Dispose does any work
			// here.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form 設計工具產生的程式碼

		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.panelWeb = new System.Windows.Forms.Panel();
			this.wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
			this.labelTitle = new System.Windows.Forms.Label();
			this.panelWeb.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
			this.SuspendLayout();
			// 
			// panelWeb
			// 
			this.panelWeb.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panelWeb.Controls.Add(this.wv1);
			this.panelWeb.Font = new System.Drawing.Font("微軟正黑體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.panelWeb.Location = new System.Drawing.Point(0, 30);
			this.panelWeb.Name = "panelWeb";
			this.panelWeb.Size = new System.Drawing.Size(980, 566);
			this.panelWeb.TabIndex = 0;
			// 
			// wv1
			// 
			this.wv1.AllowExternalDrop = true;
			this.wv1.CreationProperties = null;
			this.wv1.DefaultBackgroundColor = System.Drawing.Color.White;
			this.wv1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wv1.Location = new System.Drawing.Point(0, 0);
			this.wv1.Name = "wv1";
			this.wv1.Size = new System.Drawing.Size(980, 566);
			this.wv1.TabIndex = 0;
			this.wv1.ZoomFactor = 1D;
			this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
			// 
			// labelTitle
			// 
			this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.labelTitle.AutoSize = true;
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelTitle.Font = new System.Drawing.Font("微軟正黑體", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.labelTitle.ForeColor = System.Drawing.Color.White;
			this.labelTitle.Location = new System.Drawing.Point(4, 5);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(21, 21);
			this.labelTitle.TabIndex = 1;
			this.labelTitle.Text = "X";
			this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormPayList
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackgroundImage = global::TalmeRio.Properties.Resources.house_back3;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(980, 596);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.panelWeb);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormPayList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FormPayList";
			this.panelWeb.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
