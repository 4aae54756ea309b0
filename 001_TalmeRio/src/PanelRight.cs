/*
 * Shows a right-hand summary panel of figures such as house and parking fees, cheque balance, bank
 * totals and an account difference, in thirteen text boxes. Six image buttons open other screens,
 * and two tab buttons slide the panel onto or off the right edge. Static fields hold the one
 * shared instance, the bank, income and outlay totals, and four flags that record which totals
 * have arrived. The first Init call builds the panel but does not attach it to a form; a later
 * Init call attaches it. RefreshInfo reads each section from SqliteFunc, and section 6 fetches its
 * missing totals one step per call.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalmeRio
{
    public class PanelRight : Panel
    {
        /// <summary>
        /// The shared instance, set by the constructor when empty and by Init. UpdateInfo and
        /// SUpdateInfo ignore calls made while it is null.
        /// </summary>
        public static PanelRight Core;

        public static int bankNow = 0;
        public static int sumIncome = 0;
        public static int sumOutlay = 0;

        public static int lastPackBank = 0;

        /// <summary>
        /// Flags by index: 0 bank total, 1 income, 2 outlay, 3 last bank figure. Section 6 of
        /// RefreshInfo writes its boxes only once all four are set, and nothing here clears them.
        /// </summary>
        public static bool[] updateStates = new bool[4];

        /// <summary>
        /// Where the panel sits when shown. At x 1690 its 230-pixel width ends at 1920, and the
        /// hide tab moves it to 1920.
        /// </summary>
        private Point posShow = new Point(1690, 0);

        private ImgBn[] bnsInfo;
        private TextBox[] txsInfo;

        /// <summary>
        /// Static so the two tab buttons survive repeated Init calls and are created only once.
        /// </summary>
        private static ImgBn[] bnsRightInfoShow;

        /// <summary>
        /// With Core null, this only builds the panel and its tab buttons. The second call, with
        /// Core set, places both on f.
        /// </summary>
        public static void Init(Form f)
        {
            if (Core != null)
            {
                Core.InitForFrom(f);
                return;
            }
            Core = new PanelRight();
            Core.InitShowBn();
            return;
        }

        public static void UpdateInfo(int updatePart = -1)
        {
            if (Core == null) return;
            Core.RefreshInfo(updatePart);
        }

        private void InitForFrom(Form f)
        {
            f.Controls.Add(Core);
            if (bnsRightInfoShow == null) InitShowBn();
            // Adding the tabs to the form moves them off the panel, because a WinForms control has
            // one parent, so they stay reachable when the panel is moved off-screen.
            f.Controls.Add(bnsRightInfoShow[0]);
            f.Controls.Add(bnsRightInfoShow[1]);
            Core.Show();
            // Reapplies posShow, so the last shown or hidden position is kept when the panel is
            // attached again.
            Core.Location = posShow;
            return;
        }

        /// <summary>
        /// Each setter stores its total, raises its flag and then refreshes only section 6.
        /// </summary>
        public static void UpdateBankNow(int v)
        {
            bankNow = v;
            updateStates[0] = true;
            UpdateInfo(6);
        }

        /// <summary>
        /// The default lastBank of -1 means no bank figure is given; any value of 0 or more also
        /// sets flag 3.
        /// </summary>
        public static void UpdateIncome(int v, int lastBank = -1)
        {
            sumIncome = v;
            updateStates[1] = true;
            if (lastBank >= 0)
            {
                lastPackBank = lastBank;
                updateStates[3] = true;
            }
            UpdateInfo(6);
        }

        public static void UpdateOutlay(int v)
        {
            sumOutlay = v;
            updateStates[2] = true;
            UpdateInfo(6);
        }

        public static void UpdateBankLast(int v)
        {
            lastPackBank = v;
            updateStates[3] = true;
            UpdateInfo(6);
        }

        public PanelRight()
        {
            if (Core == null) Core = this;
            this.Size = new Size(230, 558);
            // Only the first of six name slots is filled, and only image 0 is used as the
            // background.
            this.BackgroundImage = ResBoxLoader.LoadImgs(new string[6] { "instant_back1", null, null, null, null, null }, "19r.zip")[0];

            bnsInfo = new ImgBn[6];
            bnsInfo[0] = new ImgBn("instant_a1", new Size(40, 32), new Point(178, 4));
            bnsInfo[1] = new ImgBn("instant_a1", new Size(40, 32), new Point(178, 124));
            bnsInfo[2] = new ImgBn("instant_a1", new Size(40, 32), new Point(178, 249));
            bnsInfo[3] = new ImgBn("instant_a2", new Size(40, 32), new Point(178, 299));
            bnsInfo[4] = new ImgBn("instant_a1", new Size(40, 32), new Point(178, 344));
            bnsInfo[5] = new ImgBn("instant_a1", new Size(40, 32), new Point(178, 442));
            for (int i = 0; i < 6; i++)
            {
                // The button index is passed as a string tag, which BnMainAcc converts back to
                // pick the action.
                bnsInfo[i].SetEvent(BnMainAcc, i.ToString());
                bnsInfo[i].BackColor = Color.Transparent;
                ResBox.ImgBnAdd(ref bnsInfo[i]);
                this.Controls.Add(bnsInfo[i]);
            }
            // Runs after all six buttons are registered through ImgBnAdd, in the same Add, Run,
            // Init order that InitShowBn uses.
            ResBox.ImgBnRun("19r.zip");
            ResBox.ImgBnInit();
            //文字框
            txsInfo = new TextBox[13];
            // The boxes map to RefreshInfo sections: 0–2 to section 1, 3–5 to 2, 6 to 3, 7 to 4,
            // 8–9 to 5 and 10–12 to 6. Boxes 8–12 are wider (135) and pass 12 instead of 6.
            txsInfo[0] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 40), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[1] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 70), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[2] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 94), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[3] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 160), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[4] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 190), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[5] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 216), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[6] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 254), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[7] = ToolUI.MakeTextBox(new Size(85, 1), new Point(85, 305), Color.FromArgb(255, 221, 228, 229), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 6, 0, 0);
            txsInfo[8] = ToolUI.MakeTextBox(new Size(135, 1), new Point(85, 384), Color.FromArgb(255, 236, 229, 110), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 12, 0, 0);
            txsInfo[9] = ToolUI.MakeTextBox(new Size(135, 1), new Point(85, 412), Color.FromArgb(255, 255, 153, 21), Color.FromArgb(255, 110, 118, 120), 14f, 2, true, false, 1, 12, 0, 0);
            txsInfo[10] = ToolUI.MakeTextBox(new Size(135, 1), new Point(85, 482), Color.FromArgb(255, 255, 153, 21), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 12, 0, 0);
            txsInfo[11] = ToolUI.MakeTextBox(new Size(135, 1), new Point(85, 508), Color.FromArgb(255, 236, 229, 110), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 12, 0, 0);
            txsInfo[12] = ToolUI.MakeTextBox(new Size(135, 1), new Point(85, 534), Color.FromArgb(255, 236, 229, 110), Color.FromArgb(255, 125, 137, 139), 14f, 2, true, false, 1, 12, 0, 0);
            for (int i = 0; i < 13; i++)
            {
                this.Controls.Add(txsInfo[i]);
                // This is placeholder text. The RefreshInfo(-1) call below overwrites boxes 0–9,
                // but on a fresh start section 6 only loads the bank total and returns, so boxes
                // 10–12 keep the placeholder until a later refresh.
                txsInfo[i].Text = i.ToString() + "測";
            }
            RefreshInfo();
            return;
        }

        /// <summary>
        /// t is the tag set in the constructor. Tags 1 and 2 both open GoPanel(2, 1).
        /// </summary>
        private void BnMainAcc(string t, string arp)
        {
            int type = Convert.ToInt32(t);
            switch (type)
            {
                case 0:
                    //更多功能
                    FormMain.GoPanel(2, 0);
                    break;
                case 1:
                    //房租水電 計算
                    FormMain.GoPanel(2, 1);
                    break;
                case 2:
                    //停車位費 計算
                    FormMain.GoPanel(2, 1);
                    break;
                case 3:
                    //支票結存頁面
                    GlobalState.ShowCheque();
                    break;
                case 4:
                    //指定用途金額管理
                    GlobalState.ShowPCashQuota();
                    break;
                case 5:
                    //銀行資訊
                    FormBank.ShowWindow();
                    break;
            }
        }

        /// <summary>
        /// Tag 0 (the label_a2 tab at x 1890) brings the panel in, and tag 1 pushes it out. Each
        /// hides its own tab and shows the other one.
        /// </summary>
        private void BnInfoRightShowAcc(string t, string arp)
        {
            int type = Convert.ToInt32(t);
            switch (type)
            {
                case 0:
                    posShow = new Point(1690, 0);
                    Core.Location = posShow;
                    bnsRightInfoShow[0].Visible = false;
                    bnsRightInfoShow[1].Visible = true;                    
                    break;
                case 1:
                    posShow = new Point(1920, 0);
                    Core.Location = posShow;
                    bnsRightInfoShow[1].Visible = false;
                    bnsRightInfoShow[0].Visible = true;                    
                    break;
            }
        }

        private void InitShowBn()
        {
            // Clears ResBox before registering, so the Run and Init calls below start from just
            // these two tab buttons.
            ResBox.Clear();
            bnsRightInfoShow = new ImgBn[2];
            bnsRightInfoShow[0] = new ImgBn("label_a2", new Size(30, 127), new Point(1890, 0));
            bnsRightInfoShow[1] = new ImgBn("label_a4", new Size(30, 127), new Point(1660, 0));
            for (int i = 0; i < 2; i++)
            {
                bnsRightInfoShow[i].BackColor = Color.Transparent;
                bnsRightInfoShow[i].SetEvent(BnInfoRightShowAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsRightInfoShow[i]);
                this.Controls.Add(bnsRightInfoShow[i]);
            }
            // Both tabs start visible; the first click hides one of them.
            bnsRightInfoShow[0].Visible = true;
            bnsRightInfoShow[1].Visible = true;
            ResBox.ImgBnRun("19r.zip");
            ResBox.ImgBnInit();
        }

        public static void SUpdateInfo(int updatePart = -1)
        {
            if (Core == null) return;
            Core.RefreshInfo(updatePart);
        }

        /// <summary>
        /// An updatePart of -1 refreshes every section, and 1 to 6 refresh a single section.
        /// </summary>
        public void RefreshInfo(int updatePart = -1)
        {

            if (updatePart == -1 || updatePart == 1)
            {
                //更新 房屋與水電費
                string[] res = SqliteFunc.GetSumInfoHouseFee();
                // The result is not in box order: box 1 shows res[2] and box 2 shows res[1].
                txsInfo[0].Text = res[0];
                txsInfo[1].Text = res[2];
                txsInfo[2].Text = res[1];
            }

            if (updatePart == -1 || updatePart == 2)
            {
                //更新 車位費
                string[] res = SqliteFunc.GetSumInfoSeatFee();
                txsInfo[3].Text = res[0];
                txsInfo[4].Text = res[2];
                txsInfo[5].Text = res[1];
            }

            if (updatePart == -1 || updatePart == 3)
            {
                //更新 停車位未出售數量
                txsInfo[6].Text = SqliteFunc.GetSumSeatNoUse();
            }

            if (updatePart == -1 || updatePart == 4)
            {
                //更新 支票結餘
                txsInfo[7].Text = SqliteFunc.GetSumCheque();
            }

            if (updatePart == -1 || updatePart == 5)
            {
                //更新 台銀信價存款
                string[] res = SqliteFunc.GetPCash();
                // Raw strings are parsed with GetNumIntNoErr, then formatted with GetNumTag.
                txsInfo[8].Text = SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(res[0]), false);
                txsInfo[9].Text = SqlFunc.GetNumTag(SqlFunc.GetNumIntNoErr(res[1]), false);
            }

            if (updatePart == -1 || updatePart == 6)
            {
                //更新 目前總銀行餘額、目前線上存摺餘額、帳務差異

                //狀態檢查
                if (updateStates[0] == false)
                {
                    //進行銀行總額查詢
                    int[] res = SqliteFunc.GetRightBanksInfo();
                    bankNow = res[0];
                    updateStates[0] = true;
                    return;
                }
                else if (updateStates[1] == false)
                {
                    //進行總收入 & 銀行存款 查詢
                    FormInComeMain.SUpdateHtml(true);
                    return;
                }
                else
                {
                    //進行總支出 查詢
                    if (updateStates[2] == false)
                    {
                        // Outlay is read in this call and its flag is set, so it is not queried
                        // again.
                        updateStates[2] = true;
                        sumOutlay = SqliteFunc.GetOuylayForPanelRight();
                    }
                    // Flag 3 is set only by UpdateBankLast, or by UpdateIncome with lastBank >= 0.
                    // Until then the income request repeats and boxes 10–12 are not written.
                    if (updateStates[3] == false)
                    {
                        FormInComeMain.SUpdateHtml(true);
                        return;
                    }
                }



                //現在 目前總銀行餘額
                txsInfo[10].Text = SqlFunc.GetNumTag(bankNow, false);
                //現在 目前線上存摺餘額

                txsInfo[11].Text = "";

                //計算 帳務差異
                int diff = SqliteFunc.GetRightPanelVar3();
                // The sign picks the label. For example, -1500 is negated to 1500 and shown after
                // 帳務少 (accounts short), +1500 is shown after 帳務多 (accounts over), and 0 shows a
                // plain "0".
                if(diff < 0)
                {
                    diff = 0 - diff;
                    txsInfo[12].Text = "帳務少 " + SqlFunc.GetNumTag(diff.ToString(), false);
                }else if(diff > 0)
                {
                    txsInfo[12].Text = "帳務多 " + SqlFunc.GetNumTag(diff.ToString(), false);
                }else
                {
                    txsInfo[12].Text = "0";
                }
            }
        }
    }
}
