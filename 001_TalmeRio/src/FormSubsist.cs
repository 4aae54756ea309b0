/*
 * Shows one advance record (預支款) and its expense entries in a WebView2 page built as a single HTML
 * string, and drives every change to them through SqliteFunc. The form and three floating panels
 * hold the buttons; BnMainAcc, BnAccAdd and bnSettleAcc route their clicks to adding, editing or
 * deleting an entry, settling entries into a monthly pack, creating a record, or closing the open
 * record. Each successful change ends in UpdateHtml, which rebuilds the page. While rendering,
 * HmtlMake also refills the four settleInfos dictionaries from the unsettled rows, and SavePack
 * reads those, so a settlement uses exactly the numbering the page last showed. Nothing is drawn
 * until the WebView2 core reports success and sets initOk; the form and panels are hidden by
 * moving them to x = 10000.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// One instance is reached through the static Core field. The constructor builds every button
    /// and text box in code and leaves the form off screen until ShowWindow is called.
    /// </summary>
    public class FormSubsist : Form
    {
        /// <summary>
        /// Set in the constructor to the most recently built instance, so other code can reach this
        /// form without holding a reference.
        /// </summary>
        public static FormSubsist? Core;
        /// <summary>
        /// Database id of the open record, taken from FormMain.Core.GetSubsistIdx, or -1 when none
        /// is open. Every save, settle and close path checks it first, and HmtlMake returns an
        /// empty page while it is negative.
        /// </summary>
        private int oIdxNow = -1;
        /// <summary>
        /// Index last passed to ShowWindow. It is passed back to FormMain.Core.GetSubsistName each
        /// time a pack footer is drawn.
        /// </summary>
        private int oIdxNoNow = -1;
        /// <summary>
        /// Id of the entry loaded by ShowOne, or -1 while P1Set prepares a new entry. SaveAcc
        /// passes it to SqliteFunc.SaveSubsist, and DelAcc deletes by it.
        /// </summary>
        private int idxNow = -1;
        /// <summary>
        /// Category of the entry on the add panel. The four category buttons set it to 0 to 3;
        /// ShowOne sets it to the stored value, which may also be 4.
        /// </summary>
        private int optNow = -1;

        private int goldStart = 0;
        /// <summary>
        /// Category captured at the start of SaveAcc, so the confirm-and-continue button can reopen
        /// a blank panel in the same category.
        /// </summary>
        private int optSave = -1;


        /// <summary>
        /// 處理 Winform 閃爍問題，建立窗體時就會先按照雙緩衝來繪圖
        /// </summary>
        protected override CreateParams CreateParams
        {
            // The style is read when the window handle is created, and it affects painting of this
            // window and of all its child controls.
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;  // WS_EX_COMPOSITED  
                return cp;
            }
        }


        /// <summary>
        /// Main buttons. Indexes 0 to 5 sit on the form and 6 and 7 on panelCreate; all of them
        /// reach BnMainAcc with their index as text.
        /// </summary>
        private ImgBn[] bns;
        /// <summary>
        /// Box 0 accepts any text and is used as the record name; box 1 accepts digits only and is
        /// used as the amount. RunCreate reads both.
        /// </summary>
        private TextBoxPro[] txsCreates;  //目標, 預估         
        /// <summary>
        /// Box 0 holds the settle month, which is rewritten when it loses focus. Box 1 holds the
        /// last item number to include in the settlement.
        /// </summary>
        private TextBox[] txsSettle;  //至 月份, 項次      
        /// <summary>
        /// Keyed by the 1-based item number shown on the page for each unsettled entry, and maps to
        /// that entry's database id. The whole map is passed to SqliteFunc.SaveSubsistPack.
        /// </summary>
        private Dictionary<int, int> settleInfos = new(); //上傳資訊
        /// <summary>
        /// Maps each item number to the entry's amount. Positive amounts count as spending;
        /// negative ones are drawn with a plus sign and raise the balance.
        /// </summary>
        private Dictionary<int, int> settleInfos2 = new(); //金額作計算用
        /// <summary>
        /// Maps each item number to the running balance after that entry, which is the same figure
        /// drawn in the entry's right-hand column.
        /// </summary>
        private Dictionary<int, int> settleInfos3 = new(); //金額作計算用
        /// <summary>
        /// Maps each item number to the balance carried in from the last pack. Every entry gets the
        /// same value, and SavePack stores it as resNums[3].
        /// </summary>
        private Dictionary<int, int> settleInfos4 = new(); //金額作計算用            
        private ImgBn bnsSettle;
        private ImgBn bnsSettleX;
        /// <summary>
        /// Top-left position used whenever the add/edit panel is brought on screen.
        /// </summary>
        private Point posP1 = new(267, 294);
        private ImgBn[] bnsAdd; //0 關閉, 1~4 類別BN, 5 Bn確認繼增, 6 Bn確認, 7 Bn刪除
        private TextBoxPro[] txsAdd; //0 項次, 1目標,2日期,3氏計金額,4備註
        /// <summary>
        /// Button indexes into bnsAdd, and in BnMainAcc also into bns. Each number is sent as the
        /// event argument string and parsed back in the switch, so the two must match.
        /// </summary>
        private const int FormSubsist_BNAdd0 = 0;
        private const int FormSubsist_BNAdd1 = 1;
        private const int FormSubsist_BNAdd2 = 2;
        private const int FormSubsist_BNAdd3 = 3;
        private const int FormSubsist_BNAdd4 = 4;
        private const int FormSubsist_BNAdd5 = 5;
        private const int FormSubsist_BNAdd6 = 6;
        private const int FormSubsist_BNAdd7 = 7;

        /// <summary>
        /// Indexes into txsAdd.
        /// </summary>
        private const int FormSubsist_TXAdd0 = 0;
        private const int FormSubsist_TXAdd1 = 1;
        private const int FormSubsist_TXAdd2 = 2;
        private const int FormSubsist_TXAdd3 = 3;
        private const int FormSubsist_TXAdd4 = 4;

        /// <summary>
        /// Re-entry guard for RunCreate. It is set on entry and cleared on every path that leaves
        /// after that point.
        /// </summary>
        private bool isMaking = false;
        /// <summary>
        /// Set only when WebView2 reports a successful core start. Until then UpdateHtml does
        /// nothing, because CoreWebView2 is not available yet.
        /// </summary>
        private bool initOk = false;

        private Panel panelWeb;
        private Microsoft.Web.WebView2.WinForms.WebView2 wv1;
        private Panel panelSettle;
        private Panel panelAdd;
        private Panel panelCreate;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the form in a fixed order: designer controls, WebView2 start-up, scaling, the
        /// settle and add panels, the right-hand panel, then the main buttons and the create-panel
        /// boxes. Last, it moves everything off screen.
        /// </summary>
        public FormSubsist()
        {
            InitializeComponent();
            // This call is not awaited. Completion arrives through
            // wv1_CoreWebView2InitializationCompleted, which sets initOk and draws the first page.
            wv1.EnsureCoreWebView2Async(null);
            Core = this;
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            // Each panel setup starts with ResBox.Clear and ends with ImgBnRun and ImgBnInit. They
            // run one after another, so their button registrations never mix.
            InitSettlePanel();
            InitAdd();
            PanelRight.Init(this);


            //0結算 1關閉預支款 2登錄 3滑到頂 4滑到底 5建立預支款
            //6 建立面板關閉 7 建立確認
            bns = new ImgBn[8];
            // Each button is built from an image name, a size and a position. The index decides
            // which case of BnMainAcc handles it.
            bns[0] = new("borrow_b2", new(120, 78), new(1485, 90));
            bns[1] = new("borrow_b3", new(120, 68), new(1485, 10));
            bns[2] = new("borrow_b1", new(120, 80), new(1485, 630));
            bns[3] = new("inc_a6", new(40, 40), new(1485, 800));
            bns[4] = new("inc_a5", new(40, 40), new(1485, 850));
            bns[5] = new("borrow_b0", new(120, 70), new(1485, 720));
            bns[6] = new("public_b1", new(50, 28), new(211, 1));
            bns[7] = new("public_b5", new(160, 50), new(61, 220));


            // The same clear, register, run and init sequence as the panel setups, applied here to
            // the eight main buttons.
            ResBox.Clear();
            // Buttons 0 to 5 are placed on the form itself.
            for (int i = 0; i < 6; i++)
            {
                bns[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            // Buttons 6 and 7 belong to the create panel, so they move with it.
            for (int i = 6; i < 8; i++)
            {
                bns[i].SetEvent(BnMainAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                panelCreate.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("8m.zip");
            ResBox.ImgBnInit();

            txsCreates = new TextBoxPro[2];
            txsCreates[0] = ToolUI.MakeTextBoxPro(new(156, 46), new(63, 61), Color.FromArgb(255, 0, 0, 0),
                           Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 10, 1, 1);
            txsCreates[1] = ToolUI.MakeTextBoxPro(new(156, 46), new(63, 142), Color.FromArgb(255, 249, 140, 38),
                           Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 10, 2, 0);
            // Pressing Enter in either create box moves focus to the next control.
            txsCreates[0].txtBox.KeyDown += FormSubsist_EnterKeyDown;
            txsCreates[1].txtBox.KeyDown += FormSubsist_EnterKeyDown;
            panelCreate.Controls.Add(txsCreates[0].txtBox);
            panelCreate.Controls.Add(txsCreates[1].txtBox);
            txsCreates[0].Init(0, "", KeyPressType.All, false, false);
            txsCreates[1].Init(0, "", KeyPressType.NumKeyPress, false, false);


            // The form and its floating panels start at x = 10000, off screen. ShowWindow and the
            // button handlers later move them into view.
            Location = new(10000, 0);
            panelAdd.Size = new(1252, 378);
            panelAdd.Location = new(10000, 0);
            panelCreate.Location = new(10000, 0);
            panelCreate.Size = new(262, 301);
        }

        /// <summary>
        /// Hides the form by moving it off screen rather than closing it, so Core, the WebView and
        /// the panels keep their state.
        /// </summary>
        public void CloseAll()
        {
            Location = new(10000, 0);
        }

        /// <summary>
        /// Loads the record for index idx from FormMain, redraws the page, and brings the form to
        /// the front at (0, 140). The right-hand panel is then set up again for this form.
        /// </summary>
        public void ShowWindow(int idx = 0)
        {
            oIdxNoNow = idx;
            // SetupSubsist reports whether FormMain has an open record. The record id for idx is
            // looked up only when it does; otherwise the page renders empty.
            bool isOhaving = FormMain.Core.SetupSubsist();
            if (!isOhaving)
            {
                oIdxNow = -1;
            }
            else
            {
                oIdxNow = FormMain.Core.GetSubsistIdx(idx);
            }
            goldStart = FormMain.Core.GetSubsistGold(idx);
            // The page is rebuilt before the form moves into view, so it already matches the new
            // oIdxNow. If WebView2 is not ready yet, this call does nothing.
            UpdateHtml();
            Location = new(0, 140);
            Show();
            BringToFront();
            PanelRight.Init(this);
        }

        //=====================================
        //以下為 主功能BN 動作     
        //=====================================   
        private void BnMainAcc(string t, string arp)
        {
            // t is the button index given to SetEvent, parsed back to match the FormSubsist_BNAdd
            // constants. arp is not used.
            switch (Convert.ToInt32(t))
            {
                case FormSubsist_BNAdd0: //0結算      
                    SettleAcc();
                    break;
                case FormSubsist_BNAdd1: //1關閉            
                    FinAcc();
                    break;
                case FormSubsist_BNAdd2: //2登錄
                    P1Set();
                    break;
                case FormSubsist_BNAdd3: //3滑到頂
                    // The scroll scripts run inside the page without waiting for a result.
                    string tsc3 = "window.scrollTo(0, 0);";
                    wv1.CoreWebView2.ExecuteScriptAsync(tsc3);
                    break;
                case FormSubsist_BNAdd4: //4滑到底
                    string tsc4 = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(tsc4);
                    break;
                case FormSubsist_BNAdd5: //5建立預支款
                    // Only one open record is allowed. The create panel stays hidden while
                    // SqliteFunc reports that a record has not been closed yet.
                    if (!SqliteFunc.SubsistCanCreateCheck())
                    {
                        FormAlert.Show("尚未關閉預支款前不可再建立!!", true);
                        return;
                    }
                    panelCreate.Location = new(1200, 550);
                    break;
                case FormSubsist_BNAdd6: //6
                    panelCreate.Location = new(10000, 0);
                    break;
                case FormSubsist_BNAdd7: //7                   
                    RunCreate();
                    break;
            }
        }

        //=====================================
        //以下為 【登錄類BN及TX動作功能】
        //=====================================
        private int SaveAcc()
        {
            // Checks the add panel and saves one entry for the open record. Returns 0 with an
            // alert when no record is open, and -1 when the date is missing or invalid or the save
            // fails. Otherwise it redraws the page and returns the index from
            // SqliteFunc.SaveSubsist. Callers stop only on a negative result.
            if (oIdxNow < 0)
            {
                FormAlert.Show("尚未建立預支款!!", true); return 0;
            }
            optSave = optNow;

            // arps holds, in order: category, target, date, amount, note. The item-number box,
            // txsAdd[0], is not saved.
            string[] arps = new string[5];
            arps[0] = optNow.ToString();
            arps[1] = txsAdd[FormSubsist_TXAdd1].GetSaveValue();
            arps[2] = txsAdd[FormSubsist_TXAdd2].GetSaveValue();
            arps[3] = txsAdd[FormSubsist_TXAdd3].GetSaveValue();
            arps[4] = txsAdd[FormSubsist_TXAdd4].GetSaveValue();

            // An empty date gets its own message before the format check with
            // SqlFunc.CheckDateTime.
            if (arps[2].Length == 0)
            {
                FormAlert.Show("請先輸入 日期!!", true); return -1;
            }
            else if (!SqlFunc.CheckDateTime(arps[2]))
            {               
                MessageBox.Show("請先輸入正確日期!!");
                return -1;
            }

            // idxNow decides which entry is written: -1 after P1Set, or the id loaded by ShowOne.
            int idx = SqliteFunc.SaveSubsist(oIdxNow, arps, idxNow);

            if (idx < 0)
            {
                FormAlert.Show("存檔出錯!!", true);
                return -1;
            }
            UpdateHtml();
            return idx;
        }

        //=====================================
        //以下為 【結算類BN及TX動作功能】
        //=====================================
        private void SettleAcc()
        {
            // Opens the settle panel at the right edge with the item number cleared. The month box
            // keeps its last value.
            txsSettle[1].Text = "";
            panelSettle.Location = new(1485, 0);
        }

        /// <summary>
        /// Settles unsettled entries 1 up to the entered item number into a pack for the entered
        /// month. It checks, in order: an open record, at least one unsettled row, both boxes
        /// filled, an item number of at least 1, a month no older than the last pack, a month not
        /// already packed, and the user's confirmation. Then it totals that range from the
        /// settleInfos maps and calls SqliteFunc.SaveSubsistPack.
        /// </summary>
        private void SavePack()
        {
            if (oIdxNow < 0)
            {
                FormAlert.Show("預支款不存在!!", true);
                return;
            }
            else if (settleInfos.Count == 0)
            {
                FormAlert.Show("無收入資料!!", true);
                return;
            }
            else if (txsSettle[0].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算月份!!", true);
                return;
            }
            else if (txsSettle[1].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算至項次!!", true);
                return;
            }
            else if (SqlFunc.GetNumIntNoErr(txsSettle[1].Text) < 1)
            {
                FormAlert.Show("項次要大於零 !!", true);
                return;
            }

            // A month that fails CheckDateTime is first rewritten with BeRocYMNotNull, the same
            // conversion applied when the box loses focus.
            if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
            }

            // ParseExact accepts only a yyyy-MM-dd string, both from RocToTimeBe and from
            // lastPack[0]; any other text throws.
            string dts = SqlFunc.RocToTimeBe(txsSettle[0].Text);
            DateTime t1 = DateTime.ParseExact(dts, "yyyy-MM-dd", null,
                                                    System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            //先檢查最後一次的結算時間
            string[] lastPack = SqliteFunc.GetsubSistLastPackTime(oIdxNow);
            DateTime t0 = DateTime.ParseExact(lastPack[0], "yyyy-MM-dd", null,
                                                    System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            // A month equal to the last pack's passes this check. That duplicate case is caught
            // next by CheckSubsistLastPack.
            if (t1 < t0)
            {
                FormAlert.Show("結算月份不可比上次舊!!", true);
                return;
            }

            //再檢查是否本月已經結算
            bool isOldPack = SqliteFunc.CheckSubsistLastPack(dts, oIdxNow);
            if (isOldPack)
            {
                FormAlert.Show("月份" + txsSettle[0].Text + "已結算，無法結算!!", true);
                return;
            }

            if (FormAlert.Show("請確認本次結算項目及金額是否正確!", false) == DialogResult.No) return;

            // skipIdx is the last item number to include. The GetNumIntNoErr check above already
            // required it to be at least 1.
            int skipIdx = Convert.ToInt32(txsSettle[1].Text);
            int[] resNums = new int[4];
            int thisSum = 0;
            int thisIdx = 0;
            int lastSum = 0;

            // Walks the item numbers in the order HmtlMake added them, from 1 upward, and stops at
            // the first one past skipIdx. Example: with a carried-in balance of 1000, amounts 200,
            // -50 and 300, and skipIdx 2, the result is thisSum 200 (only positive amounts count),
            // lastSum 850 (1000 - 200 + 50) and thisIdx 1000.
            foreach (KeyValuePair<int, int> one in settleInfos2)
            {
                if (one.Key <= skipIdx)
                {
                    if (one.Value > 0) thisSum += one.Value;
                    lastSum = settleInfos3[one.Key];
                    thisIdx = settleInfos4[one.Key];
                }
                else
                {
                    break;
                }
            }
            // resNums holds, in order: the balance after the last included item, the total
            // spending, the value from GetSubsistGuota, and the carried-in balance.
            resNums[0] = lastSum;
            resNums[1] = thisSum;
            resNums[2] = SqliteFunc.GetSubsistGuota(oIdxNow);
            resNums[3] = thisIdx;

            // The full item-number-to-id map is passed together with skipIdx. Only a result above
            // 0 hides the panel and redraws; otherwise the panel stays open and no message is
            // shown.
            int idx = SqliteFunc.SaveSubsistPack(txsSettle[0].Text, settleInfos, skipIdx, oIdxNow, resNums);
            if (idx > 0)
            {
                panelSettle.Location = new(10000, 0);
                FormAlert.ShowMsg("結算統計完成", true);
                UpdateHtml();
            }

        }

        /// <summary>
        /// Removes pack pno after a yes/no prompt and redraws on success. HmtlMake draws the undo
        /// image only on the footer whose month equals the last pack time.
        /// </summary>
        public void Unpack(int pno)
        {

            var select = FormAlert.Show("確定要取消結算?", false);
            if (select == DialogResult.No) return;

            // A negative result from DelSubsistPack means failure, and the page is left as it was.
            int idx = SqliteFunc.DelSubsistPack(pno);
            if (idx < 0)
            {
                FormAlert.Show("取消結算出錯!!", true);
            }
            else UpdateHtml();
        }

        //=====================================
        //以下為 面板切換相關
        //=====================================       
        private void P1Set(int n = 0)
        {
            // Opens the add panel for a new entry in category n, which defaults to 0. It clears
            // idxNow and all five boxes, shows the four category buttons with n highlighted, and
            // shows both save buttons while hiding delete. An n outside 0 to 3 highlights no
            // button but still becomes optNow.
            if (oIdxNow < 0)
            {
                FormAlert.Show("尚未建立預支款!!", true); return;
            }
            idxNow = -1;
            optNow = n;
            bnsAdd[FormSubsist_BNAdd1].Visible = true;
            bnsAdd[FormSubsist_BNAdd2].Visible = true;
            bnsAdd[FormSubsist_BNAdd3].Visible = true;
            bnsAdd[FormSubsist_BNAdd4].Visible = true;
            txsAdd[0].SetValueAndNotReadOnly("");
            txsAdd[1].SetValueAndNotReadOnly("");
            txsAdd[2].SetValueAndNotReadOnly("");
            txsAdd[3].SetValueAndNotReadOnly("");
            txsAdd[4].SetValueAndNotReadOnly("");
            if (n == 0)
            {
                bnsAdd[FormSubsist_BNAdd1].SetOpted();
            }
            else if (n == 1)
            {
                bnsAdd[FormSubsist_BNAdd2].SetOpted();
            }
            else if (n == 2)
            {
                bnsAdd[FormSubsist_BNAdd3].SetOpted();
            }
            else if (n == 3)
            {
                bnsAdd[FormSubsist_BNAdd4].SetOpted();
            }
            bnsAdd[FormSubsist_BNAdd5].Visible = true;
            bnsAdd[FormSubsist_BNAdd6].Visible = true;
            bnsAdd[FormSubsist_BNAdd7].Visible = false;

            panelAdd.Show();
            panelAdd.Location = posP1;
            panelAdd.BringToFront();
        }
        /// <summary>
        /// Loads entry idx into the add panel. From GetSubsistOne it reads arps[0] as category, [1]
        /// target, [2] date, [3] amount, [4] note and [5] the settled flag. Only the entry's own
        /// category button stays visible, and confirm-and-continue is hidden. Category 4 entries
        /// are read-only but can be deleted. Settled entries are read-only with neither save nor
        /// delete. Any other entry is editable and offers save-close and delete.
        /// </summary>
        public void ShowOne(int idx)
        {
            string[] arps = SqliteFunc.GetSubsistOne(idx);
            idxNow = idx;
            optNow = SqlFunc.GetNumIntNoErr(arps[0]);
            bnsAdd[FormSubsist_BNAdd1].Visible = false;
            bnsAdd[FormSubsist_BNAdd2].Visible = false;
            bnsAdd[FormSubsist_BNAdd3].Visible = false;
            bnsAdd[FormSubsist_BNAdd4].Visible = false;
            if (optNow == 0)
            {
                bnsAdd[FormSubsist_BNAdd1].SetOpted();
                bnsAdd[FormSubsist_BNAdd1].Visible = true;
            }
            else if (optNow == 1)
            {
                bnsAdd[FormSubsist_BNAdd2].Visible = true;
                bnsAdd[FormSubsist_BNAdd2].SetOpted();
            }
            else if (optNow == 2)
            {
                bnsAdd[FormSubsist_BNAdd3].Visible = true;
                bnsAdd[FormSubsist_BNAdd3].SetOpted();
            }
            else if (optNow == 3)
            {
                bnsAdd[FormSubsist_BNAdd4].Visible = true;
                bnsAdd[FormSubsist_BNAdd4].SetOpted();
            }
            bnsAdd[FormSubsist_BNAdd5].Visible = false;
            if (optNow == 4)
            {
                txsAdd[0].SetValueAndReadOnly(idx.ToString());
                txsAdd[1].SetValueAndReadOnly(arps[1]);
                txsAdd[2].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(arps[2]));
                txsAdd[3].SetValueAndReadOnly(arps[3]);
                txsAdd[4].SetValueAndReadOnly(arps[4]);
                bnsAdd[FormSubsist_BNAdd6].Visible = false;
                bnsAdd[FormSubsist_BNAdd7].Visible = true;
            }
            else
            {
                if (arps[5] == "1") //已結算
                {
                    txsAdd[0].SetValueAndReadOnly(idx.ToString());
                    txsAdd[1].SetValueAndReadOnly(arps[1]);
                    txsAdd[2].SetValueAndReadOnly(SqlFunc.TimeToRocYMD(arps[2]));
                    txsAdd[3].SetValueAndReadOnly(arps[3]);
                    txsAdd[4].SetValueAndReadOnly(arps[4]);
                    bnsAdd[FormSubsist_BNAdd6].Visible = false;
                    bnsAdd[FormSubsist_BNAdd7].Visible = false;
                }
                else
                {
                    txsAdd[0].SetValueAndReadOnly(idx.ToString());
                    txsAdd[1].SetValueAndNotReadOnly(arps[1]);
                    txsAdd[2].SetValueAndNotReadOnly(SqlFunc.TimeToRocYMD(arps[2]));
                    txsAdd[3].SetValueAndNotReadOnly(arps[3]);
                    txsAdd[4].SetValueAndNotReadOnly(arps[4]);
                    bnsAdd[FormSubsist_BNAdd6].Visible = true;
                    bnsAdd[FormSubsist_BNAdd7].Visible = true;
                }
            }

            txsAdd[0].SetValueAndReadOnly("");
            panelAdd.Show();
            panelAdd.Location = posP1;
            panelAdd.BringToFront();
        }
        /// <summary>
        /// Deletes the entry loaded by ShowOne after a yes/no prompt. On success the panel closes
        /// and the page is rebuilt; on failure the panel stays open.
        /// </summary>
        private void DelAcc()
        {
            var select = FormAlert.Show("確定刪除?", false);
            if (select == DialogResult.No) return;
            int idx = SqliteFunc.DelSubsist(idxNow);
            if (idx < 0)
            {
                FormAlert.Show("刪除出錯!!", true);
            }
            else
            {
                panelAdd.Location = new(10000, 0);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Creates the report form on first use and reuses it afterwards, then shows pack pno
        /// there.
        /// </summary>
        public void PrintPack(int pno)
        {
            //============報表=============            
            if (FormViewSubsist.Core == null) FormViewSubsist.Core = new FormViewSubsist();
            FormViewSubsist.Core.ShowWindow(pno);
        }

        /// <summary>
        /// Closes the open record. It is refused while FinSubsistCheck reports unsettled entries.
        /// After success oIdxNow is -1 and FormMain is reloaded, so the redraw gives an empty page
        /// and entry actions report that no record is open.
        /// </summary>
        private void FinAcc()
        {
            if (oIdxNow < 0)
            {
                FormAlert.Show("尚未開啟預支款!!", true); return;
            }

            if (SqliteFunc.FinSubsistCheck(oIdxNow) > 0)
            {
                FormAlert.Show("有資料尚未結算不可關閉預支款!!", true); return;
            }


            var select = FormAlert.Show("確定要 關閉預支款?", false);
            if (select == DialogResult.No) return;

            int idx = SqliteFunc.FinSubsist(oIdxNow);
            if (idx < 0)
            {
                FormAlert.Show("關閉預支款出錯!!", true);
            }
            else
            {
                oIdxNow = -1;
                FormMain.Core.SetupSubsist();
                panelAdd.Location = new(10000, 0);
                FormAlert.ShowMsg("關閉預支款完成", true);
                UpdateHtml();
            }

        }

        //=====================================
        //共用 初始化
        //=====================================  
        private void InitSettlePanel()
        {
            // Builds the settle panel: a confirm button and a close button, which reach
            // bnSettleAcc as '0' and '1', plus a month box and an item-number box with key filters
            // and click-to-clear handlers.
            panelSettle.Size = new(262, 331);
            panelSettle.Location = new(10000, 0);
            ResBox.Clear();
            bnsSettle = new("public_b9", new(160, 50), new(61, 238));
            bnsSettleX = new("public_b1", new(50, 28), new(211, 1));
            bnsSettle.BackColor = Color.Transparent;
            bnsSettle.SetEvent(bnSettleAcc, "0");
            bnsSettleX.BackColor = Color.Transparent;
            bnsSettleX.SetEvent(bnSettleAcc, "1");
            ResBox.ImgBnAdd(ref bnsSettle);
            ResBox.ImgBnAdd(ref bnsSettleX);
            panelSettle.Controls.Add(bnsSettle);
            panelSettle.Controls.Add(bnsSettleX);
            ResBox.ImgBnRun("2settle.zip");
            ResBox.ImgBnInit();
            txsSettle = new TextBox[2];
            // Box 0 holds the settle month and box 1 the item number. SavePack reads both.
            txsSettle[0] = ToolUI.MakeTextBox(new(150, 1), new(66, 72), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226),
                                14f, 1, false, false, 2, 7, 1, 0);
            txsSettle[1] = ToolUI.MakeTextBox(new(150, 1), new(66, 162), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226),
                                14f, 1, false, false, 2, 4, 2, 0);
            panelSettle.Controls.Add(txsSettle[0]);
            panelSettle.Controls.Add(txsSettle[1]);
            txsSettle[0].KeyDown += Settle_EnterKeyDown;            
            txsSettle[1].KeyDown += Settle_EnterKeyDown;
            // txsSettle[1] gets two KeyPress filters. Both run in order and each overwrites
            // e.Handled, so the second one decides: the box accepts only digits and backspace.
            txsSettle[1].KeyPress += Settle_OnlyNumKeyPress;
            txsSettle[0].KeyPress += Settle_PureYearMKeyPress;
            txsSettle[1].KeyPress += Settle_PureNumKeyPress;
            // Clicking either box clears it, and leaving the month box rewrites its text with
            // BeRocYMNotNull.
            txsSettle[0].Leave += SettleMonth_Leave;
            txsSettle[0].Click += SettleMonth_Click;
            txsSettle[1].Click += SettleIdx_Click;
        }

        private void bnSettleAcc(string t, string arp)
        {
            // '0' runs SavePack. Any other value just hides the panel; arp is not used.
            if (t == "0")
            {
                SavePack();
            }
            else
            {
                panelSettle.Location = new(10000, 0);
            }
        }

        /// <summary>
        /// Enter moves focus forward through tab stops, into nested controls, wrapping at the end.
        /// Other keys pass through unchanged.
        /// </summary>
        private void Settle_EnterKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }       
        /// <summary>
        /// Lets digits, backspace and '.' through. Any other character is marked handled and so
        /// never reaches the box.
        /// </summary>
        private void Settle_OnlyNumKeyPress(object? sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)(Keys.Back) || e.KeyChar == '.') e.Handled = false;
            else e.Handled = true;
        }

        /// <summary>
        /// Lets digits, backspace and '/' through for month input.
        /// </summary>
        private void Settle_PureYearMKeyPress(object? sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)(Keys.Back) || e.KeyChar == '/') e.Handled = false;
            else e.Handled = true;
        }
        /// <summary>
        /// Lets only digits and backspace through.
        /// </summary>
        private void Settle_PureNumKeyPress(object? sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == (char)(Keys.Back)) e.Handled = false;
            else e.Handled = true;
        }
        private void SettleMonth_Leave(object? sender, EventArgs e)
        {
            txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
        }
        private void SettleMonth_Click(object? sender, EventArgs e)
        {
            txsSettle[0].Text = "";
        }
        private void SettleIdx_Click(object? sender, EventArgs e)
        {
            txsSettle[1].Text = "";
        }

        //=====================================
        //資料配置 初始化
        //=====================================           
        private void InitAdd()
        {
            // Builds the add panel: eight buttons that reach BnAccAdd by index, and five
            // TextBoxPro fields. It then ties the four category buttons together.
            bnsAdd = new ImgBn[8];
            ResBox.Clear();
            bnsAdd[FormSubsist_BNAdd0] = new("public_b1", new(50, 28), new(1201, 1));
            bnsAdd[FormSubsist_BNAdd1] = new("pocket_a1", new(130, 50), new(21, 51));
            bnsAdd[FormSubsist_BNAdd2] = new("pocket_a2", new(130, 50), new(21, 103));
            bnsAdd[FormSubsist_BNAdd3] = new("pocket_a3", new(130, 50), new(21, 155));
            bnsAdd[FormSubsist_BNAdd4] = new("pocket_a5", new(130, 50), new(21, 207));
            bnsAdd[FormSubsist_BNAdd5] = new("public_b2", new(130, 74), new(1101, 51));
            bnsAdd[FormSubsist_BNAdd6] = new("public_b3", new(130, 74), new(1101, 135));
            bnsAdd[FormSubsist_BNAdd7] = new("public_b4", new(130, 50), new(1101, 219));

            bnsAdd[FormSubsist_BNAdd0].SetEvent(BnAccAdd, FormSubsist_BNAdd0.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd0]);
            bnsAdd[FormSubsist_BNAdd1].SetEvent(BnAccAdd, FormSubsist_BNAdd1.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd1]);
            bnsAdd[FormSubsist_BNAdd2].SetEvent(BnAccAdd, FormSubsist_BNAdd2.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd2]);
            bnsAdd[FormSubsist_BNAdd3].SetEvent(BnAccAdd, FormSubsist_BNAdd3.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd3]);
            bnsAdd[FormSubsist_BNAdd4].SetEvent(BnAccAdd, FormSubsist_BNAdd4.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd4]);
            bnsAdd[FormSubsist_BNAdd5].SetEvent(BnAccAdd, FormSubsist_BNAdd5.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd5]);
            bnsAdd[FormSubsist_BNAdd6].SetEvent(BnAccAdd, FormSubsist_BNAdd6.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd6]);
            bnsAdd[FormSubsist_BNAdd7].SetEvent(BnAccAdd, FormSubsist_BNAdd7.ToString());
            ResBox.ImgBnAdd(ref bnsAdd[FormSubsist_BNAdd7]);
            ResBox.ImgBnRun("8k.zip");
            ResBox.ImgBnInit();
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd0]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd1]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd2]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd3]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd4]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd5]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd6]);
            panelAdd.Controls.Add(bnsAdd[FormSubsist_BNAdd7]);
            txsAdd = new TextBoxPro[5];
            // Box 0 shows the item number. Boxes 1 to 4 hold target, date, amount and note, which
            // SaveAcc reads and ShowOne fills.
            txsAdd[FormSubsist_TXAdd0] = ToolUI.MakeTextBoxPro(new(70, 25), new(5, 5), Color.FromArgb(255, 255, 255, 255),
                                Color.FromArgb(255, 127, 138, 208), 14f, 2, true, false, 2, 4, 0, 0);
            txsAdd[FormSubsist_TXAdd1] = ToolUI.MakeTextBoxPro(new(180, 25), new(300, 62), Color.FromArgb(255, 0, 0, 0),
                                   Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 12, 1, 0);
            txsAdd[FormSubsist_TXAdd2] = ToolUI.MakeTextBoxPro(new(180, 25), new(300, 101), Color.FromArgb(255, 0, 0, 0),
                                   Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 12, 2, 0);
            txsAdd[FormSubsist_TXAdd3] = ToolUI.MakeTextBoxPro(new(180, 25), new(300, 140), Color.FromArgb(255, 253, 129, 0),
                                   Color.FromArgb(255, 226, 226, 226), 14f, 1, false, false, 0, 12, 3, 0);
            txsAdd[FormSubsist_TXAdd4] = ToolUI.MakeTextBoxPro(new(550, 210), new(500, 56), Color.FromArgb(255, 74, 74, 74),
                                  Color.FromArgb(255, 226, 226, 226), 14f, 1, false, true, 0, 2000, 4, 1);
            // Enter navigation is wired for target, date and amount only. The item-number and note
            // boxes get no Enter handler here.
            txsAdd[FormSubsist_TXAdd1].txtBox.KeyDown += FormSubsist_EnterKeyDown;
            txsAdd[FormSubsist_TXAdd2].txtBox.KeyDown += FormSubsist_EnterKeyDown;
            txsAdd[FormSubsist_TXAdd3].txtBox.KeyDown += FormSubsist_EnterKeyDown;
            panelAdd.Controls.Add(txsAdd[FormSubsist_TXAdd0].txtBox);
            panelAdd.Controls.Add(txsAdd[FormSubsist_TXAdd1].txtBox);
            panelAdd.Controls.Add(txsAdd[FormSubsist_TXAdd2].txtBox);
            panelAdd.Controls.Add(txsAdd[FormSubsist_TXAdd3].txtBox);
            panelAdd.Controls.Add(txsAdd[FormSubsist_TXAdd4].txtBox);
            txsAdd[FormSubsist_TXAdd0].Init(0, "", KeyPressType.All, false, false);
            txsAdd[FormSubsist_TXAdd1].Init(0, "", KeyPressType.EngNumMinusKeyPress, false, false);
            txsAdd[FormSubsist_TXAdd2].Init(2, "", KeyPressType.YearMonthKeyPress, false, true);
            txsAdd[FormSubsist_TXAdd3].Init(0, "", KeyPressType.NumKeyPress, true, false);
            txsAdd[FormSubsist_TXAdd4].Init(0, "", KeyPressType.All, false, false);
            // Target text is converted to upper case as it is typed.
            txsAdd[FormSubsist_TXAdd1].txtBox.CharacterCasing = CharacterCasing.Upper;
            for (int i = 0; i < 4; i++)  //四個BN對應
            {
                // Each category button is set with SetOnOff and linked through AddXOR to the other
                // three, which is why j == i is skipped. The chosen category reaches optNow
                // through BnAccAdd.
                bnsAdd[FormSubsist_BNAdd1 + i].SetOnOff();
                for (int j = 0; j < 4; j++)
                {
                    if (i == j) continue;
                    bnsAdd[FormSubsist_BNAdd1 + i].AddXOR(bnsAdd[FormSubsist_BNAdd1 + j]);
                }
            }
        }

        private void BnAccAdd(string t, string arp)
        {
            // Handles the add-panel buttons by index. The category buttons only set optNow. The
            // two save buttons stop when SaveAcc returns a negative value; on success, one reopens
            // a blank panel in the saved category and the other hides the panel.
            switch (Convert.ToInt32(t))
            {
                case FormSubsist_BNAdd0: //X                   
                    panelAdd.Location = new(10000, 0);
                    break;
                case FormSubsist_BNAdd1: //類別0
                    optNow = 0;                    
                    break;
                case FormSubsist_BNAdd2: //類別1
                    optNow = 1;                    
                    break;
                case FormSubsist_BNAdd3: //類別2
                    optNow = 2;                    
                    break;
                case FormSubsist_BNAdd4: //類別3
                    optNow = 3;                    
                    break;
                case FormSubsist_BNAdd5: //確認繼增
                    int idx = SaveAcc();
                    if (idx < 0) return;
                    P1Set(optSave);
                    break;
                case FormSubsist_BNAdd6: //確認關閉
                    int idx8 = SaveAcc();
                    if (idx8 < 0) return;
                    panelAdd.Location = new(10000, 0);
                    break;
                case FormSubsist_BNAdd7: //刪除
                    DelAcc();
                    break;
            }
        }

        private void RunCreate()
        {
            // Creates a record from the name and amount on the create panel, after the same
            // one-open-record check as the create button. It then hides the panel, reloads the
            // form for index 0, and asks FormOutLay to refresh.
            if (isMaking) return;
            isMaking = true;
            if (!SqliteFunc.SubsistCanCreateCheck())
            {
                FormAlert.Show("尚未關閉預支款前不可再建立!!", true); isMaking = false;
                return;
            }
            string target = txsCreates[0].Text;
            // The amount must be above 0 after GetNumIntNoErr, and the name must not be empty.
            int sum = SqlFunc.GetNumIntNoErr(txsCreates[1].Text);
            if (target.Length <= 0)
            {
                FormAlert.Show("請先輸入名稱!!", true); isMaking = false;
                return;
            }
            else if (sum <= 0)
            {
                FormAlert.Show("請輸入正確金額!!", true); isMaking = false;
                return;
            }

            int idx = SqliteFunc.SubsitsCreate(target, sum);
            if (idx < 0)
            {
                FormAlert.Show("預支款-建立失敗!!", true); isMaking = false;
            }

            panelCreate.Location = new(10000, 0);
            // ShowWindow() is called with its default index 0 to load the record.
            ShowWindow();
            FormOutLay.SUpdateHtml(false);
            isMaking = false;
        }

        /// <summary>
        /// The same Enter-to-next-control behavior as Settle_EnterKeyDown, used by the create and
        /// add panels.
        /// </summary>
        private void FormSubsist_EnterKeyDown(object? sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }

        //=====================================
        //共用 html生成
        //=====================================
        public void UpdateHtml()
        {
            if (!initOk) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping(
             "talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }
        /// <summary>
        /// Returns the page as one HTML string, or an empty string when no record is open. Each
        /// settled pack is drawn as its entries followed by a footer row; after that, the unsettled
        /// entries are drawn numbered from 1. Drawing the unsettled rows also refills the four
        /// settleInfos maps, so the page and SavePack share the same numbering.
        /// </summary>
        private string HmtlMake()
        {
            //======單頁式表格===========            
            if (oIdxNow < 0) return "";
            // All entries of the record. Rows with an empty arp[1] are skipped below.
            List<string[]> arps = SqliteFunc.GeSubsistList(oIdxNow); //全部條目列表            
            string htmls = HtmlFunc.GetHtml();
            htmls += "<head><base href='http://talmerio' target='_blank'>";
            htmls += "<style>";
            htmls += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            htmls += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}";  //background color of scrollbar itself
            htmls += "::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";  //color of the scroll thumb    
            htmls += ".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}";
            htmls += ".tbn{border: 0;background-color:#7f8ad0;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            htmls += ".tbn:hover{color:#7f8ad0;background-color:#fff;border: 2px #7f8ad0 solid;}";
            htmls += ".bno{color:#4a4a4a;font-size:14pt;text-align:right;font-weight: bold;}";
            htmls += ".btime{color:#adadad;font-size:14pt;font-weight: bold;text-align:center;}";
            htmls += ".note{color:#4a4a4a;font-size:14pt;font-weight: bold;}";
            htmls += ".gold{color:#fa860a;font-size:20pt;font-weight: bold;text-align:right;}";
            htmls += ".sums{color:#5e97a5;font-size:20pt;font-weight: bold;text-align:right;}";
            htmls += ".sums2{color:#ef0e0e;font-size:20pt;font-weight: bold;text-align:right;}";
            htmls += ".pm{color:#c0d6db;font-size:20pt;font-weight: bold;}";
            htmls += ".pmc{color:#D0EAF0;font-size:14pt;font-weight: bold;}";
            htmls += ".pmb{background-color:#276e82;font-size:14pt;font-weight: bold;height:45px}";
            htmls += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            htmls += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            htmls += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            htmls += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            htmls += "</style>";
            htmls += "</head>";
            htmls += "<body class=bodyset oncontextmenu =\"return false\">";
            htmls += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";

            // numss[0] totals the positive amounts of the current pack, and numss[1] is its
            // running balance. Both are passed to that pack's footer.
            int[] numss = new int[2] { 0, 0 };
            // The last pack time decides which footer shows the undo image.
            string[] lastPack = SqliteFunc.GetsubSistLastPackTime(oIdxNow);

            var packs = SqliteFunc.GetSubsistPacks(oIdxNow);
            int prevSum = 0;
            if (packs.Count > 1)
            {
                prevSum = SqlFunc.GetNumIntNoErr(packs[0][3]);
            }
            int last = 0;
            // For each pack, the balance starts again from arp[6] and each entry subtracts its
            // amount, so a negative amount raises it. Example: starting at 1000, amounts 300 and
            // -100 give rows showing 700 and 800, with spending 300 and a footer balance of 800.
            foreach (string[] arp in packs)
            {
                last=SqlFunc.GetNumIntNoErr(arp[6]);
                prevSum = last;
                string htmlOne = "";
                htmlOne += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
                htmlOne += "<tr><td>";
                int nIdx = 0;
                List<string[]> arps2 = SqliteFunc.GetSubsistPno(Convert.ToInt32(arp[0])); //項次寬度攔位空白代表結算資料列，無值代表非結算搜尋條目
                numss[0] = 0;
                numss[1] = prevSum;
                foreach (string[] arp2 in arps2)
                {
                    if (arp2[0] == "") continue; //結算列忽略
                    // nIdx numbers only the rows that are drawn, starting again at 1 in each pack.
                    nIdx++;
                    int nx = SqlFunc.GetNumIntNoErr(arp2[4]);
                    prevSum -= nx;
                    if (nx > 0) numss[0] += nx;
                    numss[1] -= nx;
                    htmlOne += HtmlMakePanelOne(arp2, nIdx, numss[1], true);
                }
                htmlOne += "</td></tr>";
                htmlOne += "<tr><td>" + HtmlMakePanelPnoOne(arp, numss, lastPack, arps2.Count) + "</td></tr>";
                htmlOne += "</table>";
                htmls += htmlOne;
            }
            // After the loop, prevSum holds the closing balance of the final pack, or 0 when there
            // are no packs. It becomes the carried-in value for every unsettled row.
            last = prevSum;
            // The maps are cleared before refilling because Dictionary.Add throws on a repeated
            // key, and every redraw numbers the rows from 1 again.
            settleInfos.Clear();
            settleInfos2.Clear();
            settleInfos3.Clear();
            settleInfos4.Clear();

            htmls += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'>";
            htmls += "<tr><td>";

            int nn = 1;
            // rest continues from the final pack's closing balance, so each unsettled row shows
            // the balance that settling up to it would leave.
            int rest = numss[1];
            foreach (string[] arp in arps)
            {
                if (arp[1] == "") continue; //項次寬度攔位空白代表結算資料列，無值代表非結算搜尋條目
                settleInfos.Add(nn, Convert.ToInt32(arp[0]));
                settleInfos2.Add(nn, SqlFunc.GetNumIntNoErr(arp[4]));
                settleInfos4.Add(nn, last);
                int na2 = SqlFunc.GetNumIntNoErr(arp[4]);
                rest -= na2;
                prevSum -= na2;
                htmls += HtmlMakePanelOne(arp, nn, rest, false);
                // Added after prevSum is reduced, so each item's value is the balance after that
                // row.
                settleInfos3.Add(nn, prevSum);

                nn++;
            }
            htmls += "</td></tr>";
            htmls += "</table>";

            htmls += "</td></tr>";
            htmls += "</table>";
            // sp, spu and spp pass an entry id or pack id to the host object's FormSubsistShow,
            // SubsistUnpack and SubsistPrint.
            htmls += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmls += "await hobj.FormSubsistShow(n);";
            htmls += "}";
            htmls += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmls += "await hobj.SubsistUnpack(n);";
            htmls += "}";
            htmls += "async function spp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            htmls += "await hobj.SubsistPrint(n);";
            htmls += "}";

            // Image-swap helpers called with .call(this) from onmouseover and onmouseout, so this
            // refers to the image element.
            htmls += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
            htmls += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
            htmls += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";


            htmls += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
            htmls += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
            htmls += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";

            htmls += HtmlFunc.GetScriptBind();
            htmls += HtmlFunc.GetScriptImgBn();
            // Scrolls to the bottom once the page loads, bringing the unsettled rows, which are
            // drawn last, into view.
            htmls += "document.addEventListener(\"DOMContentLoaded\", function() {window.scrollTo(0, document.body.scrollHeight);});";
            htmls += "</script>";
            htmls += "</body></html>";
            return htmls;
        }

        /// <summary>
        /// Draws one entry row. arps must be id, kind, target, date, amount, note, and any blank
        /// field in the caller's array is replaced with a single space. The number button calls sp
        /// with the id. The second cell shows the target when there is one, otherwise a label for
        /// kinds 0 to 4. sums is the balance, drawn with class sums2 when below zero. isPack picks
        /// the tdws background for settled rows.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int nIdx, int sums, bool isPack = false)
        {
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
            }
            int iKind = Convert.ToInt32(arps[1]);

            string htmls = "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td  class=tdw";
            if (isPack) htmls += "s";
            htmls += ">";
            htmls += "<table border=0 width=100%><tr>";
            htmls += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString()
                     + "' onclick=\"sp(" + arps[0] + ");\"></td>";
            if (arps[2].Trim() != "")
            {
                htmls += "<td width=196px><font class=bno>" + arps[2] + "</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";
            }
            else if (arps[1] == "0")
            {
                htmls += "<td width=196px><font class=bno>發票</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";
            }
            else if (arps[1] == "1")
            {
                htmls += "<td width=196px><font class=bno>收據</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";
            }
            else if (arps[1] == "2")
            {
                htmls += "<td width=196px><font class=bno>購買證明</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";
            }
            else if (arps[1] == "3")
            {
                htmls += "<td width=196px><font class=bno>簽領單</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";
            }
            else if (arps[1] == "4")
            {
                htmls += "<td width=196px><font class=bno>預支款</font><br><font class=btime>" + SqlFunc.TimeToRocMD(arps[3]) + "</td>";

            }

            htmls += "<td width=2px class=barw></td>";
            htmls += "<td width=420px class=note>" + SqlFunc.TextBoxToHtmlBR(arps[5])
                     + "</font></td>";
            // A negative amount is drawn with '+' and its absolute value: a stored -50 shows as
            // +50 through GetNumTag, while 200 shows without a sign.
            string symbol = "";
            int n2 = SqlFunc.GetNumIntNoErr(arps[4]);
            if (n2 < 0) symbol = "+";

            htmls += "</td><td width=130px class=gold>" + symbol +
                        SqlFunc.GetNumTag(Math.Abs(n2), false) + "</td>";
            htmls += "<td width=2px class=barw></td>";

            if (sums < 0)
            {
                htmls += "<td width=200px class=sums2>" + sums.ToString()
                        + "</td>";
            }
            else
            {

                htmls += "<td width=200px class=sums>" + sums.ToString()
                        + "</td>";
            }
            htmls += "</tr></table>";
            htmls += "</td></tr></table>";
            return htmls;
        }

        /// <summary>
        /// Draws a pack footer with the month from arps[7], the record name for oIdxNoNow, the row
        /// count ns, spending sums[0] and balance sums[1]. The undo image appears only when arps[7]
        /// equals lastPack[0]. Every footer gets the print image, and both images pass pack id
        /// arps[0].
        /// </summary>
        private string HtmlMakePanelPnoOne(string[] arps, int[] sums, string[] lastPack, int ns)
        {

            string htmls = "<table border=0 width=100% cellpadding=0 cellspacing=0><tr><td width=90px class=pmb> ";
            htmls += "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[7]).ToString()
                    + "月</font></td>";
            htmls += "<td colspan=7 class=pmb><font class=pm>";

            string nameo = FormMain.Core.GetSubsistName(oIdxNoNow);

            htmls += nameo + "</font><font class=pmc>";

            htmls += "共" + ns.ToString() + "筆  支出金額：" + sums[0].ToString()
                    + " 剩餘金額：" + sums[1].ToString() + "</font></td>";

            if (lastPack[0] == arps[7])
            {
                htmls = htmls + "<td width=450px align=right class=pmb><img src=\"img/creport_a3_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"> <img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">";
                htmls += "&nbsp;</td>";


            }
            else
            {
                htmls = htmls + "<td width=450px align=right class=pmb><img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">";
                htmls += "&nbsp;</td>";
            }


            htmls += "</td></tr></table>";

            return htmls;
        }
        //=====================================
        //網頁 顯示事件
        //=====================================
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // Runs once the WebView2 core has been created. On failure initOk stays false, and
            // every UpdateHtml call returns without drawing.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        /// <summary>
        /// components is never assigned here, so only the base call does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panelWeb = new Panel();
            wv1 = new Microsoft.Web.WebView2.WinForms.WebView2();
            panelSettle = new Panel();
            panelAdd = new Panel();
            panelCreate = new Panel();
            panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)wv1).BeginInit();
            SuspendLayout();
            // 
            // panelWeb
            // 
            panelWeb.Controls.Add(wv1);
            panelWeb.Location = new Point(460, 0);
            panelWeb.Name = "panelWeb";
            panelWeb.Size = new Size(1020, 900);
            panelWeb.TabIndex = 0;
            // 
            // wv1
            // 
            wv1.AllowExternalDrop = true;
            wv1.CreationProperties = null;
            wv1.DefaultBackgroundColor = Color.White;
            wv1.Dock = DockStyle.Fill;
            wv1.Location = new Point(0, 0);
            wv1.Name = "wv1";
            wv1.Size = new Size(1020, 900);
            wv1.TabIndex = 0;
            wv1.ZoomFactor = 1D;
            wv1.CoreWebView2InitializationCompleted += wv1_CoreWebView2InitializationCompleted;
            // 
            // panelSettle
            // 
            panelSettle.BackgroundImage = Properties.Resources.pocket_back2;
            panelSettle.BackgroundImageLayout = ImageLayout.None;
            panelSettle.Location = new Point(57, 50);
            panelSettle.Name = "panelSettle";
            panelSettle.Size = new Size(200, 100);
            panelSettle.TabIndex = 5;
            // 
            // panelAdd
            // 
            panelAdd.BackgroundImage = Properties.Resources.borrow_back1;
            panelAdd.BackgroundImageLayout = ImageLayout.None;
            panelAdd.Location = new Point(72, 247);
            panelAdd.Name = "panelAdd";
            panelAdd.Size = new Size(200, 100);
            panelAdd.TabIndex = 6;
            // 
            // panelCreate
            // 
            panelCreate.BackgroundImage = Properties.Resources.borrow_back3;
            panelCreate.BackgroundImageLayout = ImageLayout.None;
            panelCreate.Location = new Point(104, 403);
            panelCreate.Name = "panelCreate";
            panelCreate.Size = new Size(200, 100);
            panelCreate.TabIndex = 7;
            // 
            // FormSubsist
            // 
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(202, 201, 201);
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(1920, 900);
            Controls.Add(panelCreate);
            Controls.Add(panelAdd);
            Controls.Add(panelSettle);
            Controls.Add(panelWeb);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormSubsist";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "FormSubsist";
            panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)wv1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
