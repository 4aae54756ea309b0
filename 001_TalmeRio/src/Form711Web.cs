/*
 * A settings window holds two editable text boxes filled from `SqliteFunc.GetSM6` and saved with
 * `Sm6Save`, plus three image buttons: close, open the link in the first box, and save.
 * `ShowWindow` creates the shared `Core` instance on first use, and every call reloads the stored
 * values before showing it. Closing does not hide the form; it moves it off-screen, and the next
 * `ShowPanel` moves it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
	public partial class Form711Web : Form
	{
		// 此視窗直接給acc方法叫用
		public static Form711Web Core = null;

		// 以下 B系列本程式自繪按鈕
		// bnsB6[編號] 代表本視窗上面的B列表
		private ImgBn[] bnsB6;

		// 以下 txs系列 為本程式自繪的輸入框
		// txsB6[編號] 代表本視窗上面的輸入框
		private TextBoxPro[] txsB6;

		// 頁B6元件編號對照
		private const int Form711Web_BNB60 = 0;
		/// <summary>
		/// Each button index is passed as a string to `AccB6` and matched against these constants.
		/// </summary>
		private const int Form711Web_BNB61 = 1;
		private const int Form711Web_BNB62 = 2;
		/// <summary>
		/// These are the indexes into `txsB6`: link text, and the second stored value.
		/// </summary>
		private const int Form711Web_TXB60 = 0;
		private const int Form711Web_TXB61 = 1;

		public Form711Web()
		{
			InitializeComponent();
			Core = this;

			// 尺寸縮放比率
			AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();

			// B6初始化
			InitB6();
		}

		/// <summary>
		/// `WS_EX_COMPOSITED` makes Windows paint the form and its child controls together with
		/// double buffering, which reduces flicker behind the transparent image buttons.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams cp = base.CreateParams;
				// turn on WS_EX_COMPOSITED
				cp.ExStyle |= 0x02000000;
				return cp;
			}
		}

		public static void ShowWindow()
		{
			if (Form711Web.Core == null) Form711Web.Core = new Form711Web();
			Form711Web.Core.ShowPanel();
		}

		public void ShowPanel()
		{
			// Values are reloaded on every show, so edits that were never saved are dropped.
			PanelAcc6();
			this.Show();
			// 權宜之計、如何把父視窗點擊、子視窗不會出現在最上層解決方案後再來改
			this.Location = new Point(494, 274);
			this.BringToFront();
		}

		// 初始化B6
		private void InitB6()
		{
			// 主按鈕
			bnsB6 = new ImgBn[3];
			// The order is the same as in `Form711Review`: clear the registry, register the
			// buttons, load `21b6.zip`, then initialize the pointers.
			ResBox.Clear();
			bnsB6[0] = new ImgBn("public_b1", new Size(50, 28), new Point(881, 1));
			bnsB6[1] = new ImgBn("bill_a5", new Size(70, 38), new Point(691, 70));
			bnsB6[2] = new ImgBn("public_b7", new Size(130, 74), new Point(781, 49));

			// 共用圖片按鈕製作
			bnsB6[0].SetEvent(AccB6, Form711Web_BNB60.ToString());
			ResBox.ImgBnAdd(ref bnsB6[0]);
			bnsB6[1].SetEvent(AccB6, Form711Web_BNB61.ToString());
			ResBox.ImgBnAdd(ref bnsB6[1]);
			bnsB6[2].SetEvent(AccB6, Form711Web_BNB62.ToString());
			ResBox.ImgBnAdd(ref bnsB6[2]);

			// 讀取主按鈕壓縮檔
			ResBox.ImgBnRun("21b6.zip");

			// 共用圖片按鈕Mouse pointer初始化
			ResBox.ImgBnInit();

			for (int i = 0; i < bnsB6.Length; i++)
			{
				bnsB6[i].BackColor = Color.Transparent;
			}

			Controls.Add(bnsB6[0]);
			Controls.Add(bnsB6[1]);
			Controls.Add(bnsB6[2]);

			// 共用輸入框
			txsB6 = new TextBoxPro[2];
			txsB6[0] = ToolUI.MakeTextBoxPro(new Size(618, 34), new Point(66, 71), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 200, 0, 0);
			txsB6[1] = ToolUI.MakeTextBoxPro(new Size(694, 380), new Point(64, 120), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, true, 0, 1000, 0, 1);
			Controls.Add(txsB6[0].txtBox);
			Controls.Add(txsB6[1].txtBox);

			// 共用輸入框初始化
			txsB6[0].Init(0, "", KeyPressType.All, false, false);
			txsB6[1].Init(0, "", KeyPressType.All, false, false);
		}

		// 主BN全開方法
		private void AccB6(string t, string arp)
		{
			int h = Convert.ToInt32(t);
			switch (h)
			{
				// 關視窗
				case Form711Web_BNB60:
					// The window is moved off-screen rather than hidden, so it stays shown and
					// keeps its contents.
					this.Location = new Point(10000, 0);
					break;
				// 連結開啟功能
				case Form711Web_BNB61:
					OpenLink();
					break;
				// 存檔設定
				case Form711Web_BNB62:
					Save6();
					break;
			}
		}

		// 切換到本面板的處理常式
		private void PanelAcc6()
		{
			string[] vals = SqliteFunc.GetSM6();

			// 連結網址
			txsB6[Form711Web_TXB60].SetValueAndNotReadOnly(vals[0]);
			txsB6[Form711Web_TXB61].SetValueAndNotReadOnly(vals[1]);
		}

		// 存檔鈕按下時儲存設定
		private void Save6()
		{
			// The order matches `GetSM6`'s `vals`: index 0 is the link and index 1 is the second
			// value.
			string[] arps = new string[] { "", "" };
			arps[0] = txsB6[Form711Web_TXB60].GetSaveValue();
			arps[1] = txsB6[Form711Web_TXB61].GetSaveValue();

			// 存檔 傳回值小於0為失敗
			int n = SqliteFunc.Sm6Save(arps);
			// On a negative result the form stays open, so the user's edits remain.
			if (n < 0)
			{
				FormAlert.Show("存檔出錯!!", true);
			}
			else
			{
				this.Location = new Point(10000, 0);
				FormAlert.ShowMsg("設定完成", true);
			}
		}

		private void OpenLink()
		{
			// The link is taken from the box's current `GetValue`, so it works even if the link
			// has not been saved.
			string target = txsB6[0].GetValue();
			Form711.StartLink(target);
		}
	}
}
