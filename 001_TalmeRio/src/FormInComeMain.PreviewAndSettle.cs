/*
 * Previews an income entry and runs the day and month settlement screens of the income form.
 * PreviewAcc branches on p1Mode: house-fee modes 0 and 6 build fee settings from the income date
 * and toggle buttons, price the months through hmTool and GlobalState.GetHouseFeeForInComeOpt, and
 * write a text summary. Car and bike modes 1, 2, 7 and 8 build the car button list on the first
 * call and price the selected seats through PreviewCarAcc on later calls. InitSettle builds the
 * settlement buttons and boxes; SettleDay, SettleAll and SettleMonth show panels by moving them on
 * screen. bnSettleAcc routes clicks to SaveSettle1/2/3, which check input, back up, save and
 * refresh the WebView2 page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using System.Drawing;
using Microsoft.Web.WebView2.Core;
using System.Runtime.ExceptionServices;
using QuestPDF.Infrastructure;
using Microsoft.Data.Sqlite;
using System.Drawing.Printing;
using Size = System.Drawing.Size;

namespace TalmeRio
{
    public partial class FormInComeMain : Form
    {
        /// <summary>
        /// Returns -1 while isViewInfo is set, a negative code when a branch stops early (-2 empty
        /// household in mode 0, -11 or -31 empty car text, -21 or -22 in mode 6, or mode 0's
        /// negative feeInfos[0] code), and 1 otherwise, including any p1Mode not handled here.
        /// </summary>
        int PreviewAcc()
        {
            if (isViewInfo) return -1;

            // HhnAcc runs before every branch, so whatever it updates is in place when the
            // branches read hhnNow.
            HhnAcc();
            if (p1Mode == 0)
            {
                bool setup57 = false;
                // The on/off states of bnsP1[14] and bnsP1[15] become the two flags that
                // GetHouseFeeForInComeOpt receives as setup57 and isPayKing.
                if (bnsP1[14].GetOnOffState() == 1) setup57 = true;

                bool isPayKing = false;
                if (bnsP1[15].GetOnOffState() == 1) isPayKing = true;

                string tmps = "";
                // The income date is normalized by BeRocYMD and written back, so the box shows the
                // same form that is used for the fee lookup.
                string incomeDate = SqlFunc.BeRocYMD(txsP1[2].Text);
                txsP1[2].Text = incomeDate;

                // The month index defaults to the current month and is replaced by the income
                // date's month only when RocToTime gives a valid date time. FeeBox.SetTmpCfg then
                // loads cfgsForTmp for that month before its flags are read below.
                string tmpts = SqlFunc.RocToTime(incomeDate);
                int mbiNow = SqlFunc.MBiNow();
                if (SqlFunc.CheckDateTime(tmpts))
                {
                    mbiNow = SqlFunc.TimeToMbi(tmpts);
                }
                FeeBox.SetTmpCfg(mbiNow);

                tmps = incomeDate;

                // The pay-to date box is normalized and written back. This branch does not read
                // the value again.
                string payToDate = SqlFunc.BeRocYMDNormal(txsP1[7].Text);
                txsP1[7].Text = payToDate;

                // An empty household number stops the preview: the summary box gets the date line
                // plus the error line, and -2 is returned before any database lookup.
                if (hhnNow.Length == 0)
                {
                    tmps = tmps + "\r\n" + hhnNow + " 戶號不存在!!";
                    txsP1[8].Text = tmps;
                    return -2;
                }
                // Fields of the house row used in this branch: [6] goes on the header line, [2]
                // and [1] feed the fee call, [4] is the balance and [5] the paid-to time.
                string[] hsinfo = SqliteFunc.GetInComeHouse(hhnNow);
                tmps = tmps + "\r\n" + hhnNow + " " + hsinfo[6];

                string payType = txsP1[4].Text;
                string payMoney = txsP1[5].Text;

                // The bag and re-clean flags are settled in order, and the last match wins. The
                // month config flag sets isReClean 1; bnsP1[47] gives readBag 1 with isReClean 0;
                // bnsP1[48] gives readBag 2 with isReClean 1. With both buttons on, the result is
                // readBag 2 and isReClean 1.
                int readBag = 0;
                int isReClean = 0;
                if (FeeBox.cfgsForTmp.cfgHouseReWithNow[0])
                {
                    isReClean = 1;
                    isReClean = 1;
                }
                if (bnsP1[47].GetOnOffState() == 1)
                {
                    readBag = 1;
                    isReClean = 0;
                }
                if (bnsP1[48].GetOnOffState() == 1)
                {
                    readBag = 2;
                    isReClean = 1;
                }

                // When no month fees come back, the summary holds only the date and household
                // lines, and the feeInfos and washSeatFees fields keep whatever they held before.
                Dictionary<int, MonthFee> monthFees = hmTool.GetMonthFee(mbiNow, isReClean);
                if (monthFees.Count > 0)
                {
                    string[] _bingoArrearInfos = new string[8];
                    washSeatFees = new double[5]; // 洗車位費
                    // Fills the feeInfos field and the arrear lines through out parameters. In
                    // this code feeInfos[0] is a status number, [1] the error text shown on
                    // failure and [3] the closing summary line.
                    feeInfos = GlobalState.GetHouseFeeForInComeOpt(incomeDate, hsinfo[2],
                                                                   Convert.ToDouble(hsinfo[1]),
                                                                   monthFees,
                                                                   setup57, readBag, isPayKing,
                                                                   hhnNow, payMoney, out _bingoArrearInfos, out washSeatFees);
                    // A negative status replaces the whole summary with the error text from
                    // feeInfos[1] and returns that same negative number to the caller.
                    if (SqlFunc.GetNumIntNoErr(feeInfos[0]) < 0)
                    {
                        tmps = feeInfos[1];
                        txsP1[8].Text = tmps;
                        return SqlFunc.GetNumIntNoErr(feeInfos[0]);
                    }

                    if (_bingoArrearInfos[0].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[0];
                    if (_bingoArrearInfos[1].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[1];
                    if (_bingoArrearInfos[2].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[2];
                    if (_bingoArrearInfos[3].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[3];
                    if (_bingoArrearInfos[4].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[4];
                    if (_bingoArrearInfos[5].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[5];
                    tmps = tmps + "\r\n實繳 " + payMoney;
                    if (_bingoArrearInfos[6].Length > 0)
                    {
                        tmps += "\r\n\r\n欠繳轉絀額";
                        tmps = tmps + "\r\n" + _bingoArrearInfos[6];
                        tmps = tmps + "\r\n" + _bingoArrearInfos[7];
                    }
                    tmps = tmps + "\r\n" + feeInfos[3];
                }
                txsP1[8].Text = tmps;
                // hsinfo[4] must hold a 32-bit integer, since Convert.ToInt32 throws on other
                // text. The paid-to label shows hsinfo[5] as an ROC year and month.
                txsP1[9].Text = "住戶絀額\r\n" + SqlFunc.GetNumMark(Convert.ToInt32(hsinfo[4]));
                txsP1[10].Text = "管理費繳至\r\n" + SqlFunc.TimeToRocYM(hsinfo[5]);
            }
            else if (p1Mode == 1 || p1Mode == 2)
            {
                // Car and bike modes need text in box 3; when it is empty, -11 is returned before
                // any date box is touched.
                string carInfos = txsP1[3].Text;
                if (carInfos.Length == 0) return -11;

                string incomeDate = SqlFunc.BeRocYMD(txsP1[2].Text);
                txsP1[2].Text = incomeDate;
                string payToDate = SqlFunc.BeRocYMDNormal(txsP1[7].Text);
                txsP1[7].Text = payToDate;

                // The first preview after the list is reset builds the car buttons and household
                // balance and sets isCarInfoSetup, without pricing anything. Later calls run
                // PreviewCarAcc on the current selection.
                if (isCarInfoSetup)
                {
                    PreviewCarAcc();
                }
                else
                {
                    isCarInfoSetup = true;
                    SetupCarList();
                    SetupHhnInfo();
                }
            }
            else if (p1Mode == 6)
            {
                // Mode 6 follows mode 0 but reads dates and amounts from boxes 25, 27 and 30 and
                // writes its summary to box 32. It returns fixed codes -21 and -22 and does not
                // normalize a pay-to date.
                bool setup57 = false;
                if (bnsP1[14].GetOnOffState() == 1) setup57 = true;

                bool isPayKing = false;
                if (bnsP1[15].GetOnOffState() == 1) isPayKing = true;

                string tmps = "";
                string incomeDate = SqlFunc.BeRocYMD(txsP1[25].Text);

                string tmpts = SqlFunc.RocToTime(incomeDate);
                int mbiNow = SqlFunc.MBiNow();
                if (SqlFunc.CheckDateTime(tmpts))
                {
                    mbiNow = SqlFunc.TimeToMbi(tmpts);
                }
                FeeBox.SetTmpCfg(mbiNow);

                txsP1[25].Text = incomeDate;

                tmps = incomeDate;

                // Unlike mode 0, an empty household returns -21 without writing a message to the
                // summary box.
                if (hhnNow.Length == 0) return -21;
                string[] hsinfo = SqliteFunc.GetInComeHouse(hhnNow);
                tmps = tmps + "\r\n" + hhnNow + " " + hsinfo[6];

                string payType = txsP1[30].Text;
                string payMoney = txsP1[27].Text;

                int readBag = 0;
                int isReClean = 0;
                if (FeeBox.cfgsForTmp.cfgHouseReWithNow[0])
                {
                    isReClean = 1;
                    isReClean = 1;
                }
                if (bnsP1[47].GetOnOffState() == 1)
                {
                    readBag = 1;
                    isReClean = 0;
                }
                if (bnsP1[48].GetOnOffState() == 1)
                {
                    readBag = 2;
                    isReClean = 1;
                }

                Dictionary<int, MonthFee> monthFees = hmTool.GetMonthFee(mbiNow, isReClean);
                if (monthFees.Count > 0)
                {
                    List<int> bingoArrear = hmTool.GetBiArrears();
                    string[] _bingoArrearInfos = new string[8];
                    washSeatFees = new double[5]; // 洗車位費
                    feeInfos = GlobalState.GetHouseFeeForInComeOpt(incomeDate, hsinfo[2],
                                                                   Convert.ToDouble(hsinfo[1]),
                                                                   monthFees,
                                                                   setup57, readBag, isPayKing,
                                                                   hhnNow, payMoney, out _bingoArrearInfos, out washSeatFees);
                    if (SqlFunc.GetNumIntNoErr(feeInfos[0]) < 0)
                    {
                        tmps = feeInfos[1];
                        txsP1[32].Text = tmps;
                        return -22;
                    }

                    if (_bingoArrearInfos[0].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[0];
                    if (_bingoArrearInfos[1].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[1];
                    if (_bingoArrearInfos[2].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[2];
                    if (_bingoArrearInfos[3].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[3];
                    if (_bingoArrearInfos[4].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[4];
                    if (_bingoArrearInfos[5].Length > 0) tmps = tmps + "\r\n" + _bingoArrearInfos[5];
                    tmps = tmps + "\r\n實繳 " + payMoney;
                    if (_bingoArrearInfos[6].Length > 0)
                    {
                        tmps += "\r\n\r\n欠繳轉絀額";
                        tmps = tmps + "\r\n" + _bingoArrearInfos[6];
                        tmps = tmps + "\r\n" + _bingoArrearInfos[7];
                    }
                    tmps = tmps + "\r\n" + feeInfos[3];
                }
                txsP1[32].Text = tmps;
                txsP1[9].Text = "住戶絀額\r\n" + SqlFunc.GetNumMark(Convert.ToInt32(hsinfo[4]));
                txsP1[10].Text = "管理費繳至\r\n" + SqlFunc.TimeToRocYM(hsinfo[5]);
            }
            else if (p1Mode == 7 || p1Mode == 8)
            {
                // Modes 7 and 8 read the car text from box 29 and the date from box 25, and
                // otherwise follow modes 1 and 2.
                string carInfos = txsP1[29].Text;
                if (carInfos.Length == 0) return -31;

                string incomeDate = SqlFunc.BeRocYMD(txsP1[25].Text);
                txsP1[25].Text = incomeDate;

                if (isCarInfoSetup)
                {
                    PreviewCarAcc();
                }
                else
                {
                    isCarInfoSetup = true;
                    SetupCarList();
                    SetupHhnInfo();
                }
            }

            return 1;
        }
        /// <summary>
        /// Prices the selected seats. canSend starts false and becomes true only when
        /// GetSeatFeeBase returns at least one fee item and no selected seat has a month that is
        /// already paid. Each seat with a paid month gets its own alert, and the loop keeps going.
        /// </summary>
        void PreviewCarAcc()
        {
            int idx = 0;
            canSend = false;
            bool hasPaidMonth = false;
            // With no car buttons built yet, the method returns while canSend is still false.
            if (carsBn == null) return;

            // 檢查有沒有已繳費的在裡面
            List<int> intMonths = hmTool.GetBiMonths();
            hmToolBat.OptReset();
            for (int i = 0; i < carsBn.Length; i++)
            {
                string[] arpos;
                if (carsBn[i].GetOnOffState() == 0) continue;
                arpos = carsBn[i].GetArp();
                // arp[0] holds the car index stored by SetupCarList from the house car row, so
                // OptMonths checks that seat's own paid-to data.
                int checkCarIdx = Convert.ToInt32(arpos[0]);

                var retLists = hmToolBat.OptMonths(checkCarIdx, intMonths);
                if (retLists.Count > 0)
                {
                    string tmps = "車位 " + SqliteFunc.GetSeatTagFormID(checkCarIdx) + "月份" + SqlFunc.MBiToString(retLists) + " 已繳費，請修正!!";
                    FormAlert.Show(tmps, true);
                    canSend = false;
                    hasPaidMonth = true;
                }
            }

            bool addHoldBags = true;
            // Modes 2 and 8 use the bike list in SetupCarList; for them addHoldBags is false in
            // the seat fee call.
            if (p1Mode == 2 || p1Mode == 8) addHoldBags = false;

            var carItems = new Dictionary<int, string[]>();
            for (int i = 0; i < carsBn.Length; i++)
            {
                string[] arpos;
                if (carsBn[i].GetOnOffState() == 0) continue;
                arpos = carsBn[i].GetArp();
                // carItems is keyed by button position, not by car index. The car index stays in
                // arpos[0].
                carItems.Add(i, arpos);
            }

            List<int> OptBiMonths = hmTool.GetBiMonths();
            var BingoArrears = new Dictionary<int, List<int>>();
            var BingoArrear = new Dictionary<int, List<int>>();
            var fee_version = new Dictionary<int, Dictionary<int, double>>();
            var fee_item = new Dictionary<int, double[]>();
            string payToDate;

            int mbiNow = SqlFunc.MBiNow();
            // The fee month comes from box 2 in modes 1 and 2 and from box 25 otherwise. It falls
            // back to the current month when the text does not convert to a valid date time.
            if (p1Mode == 1 || p1Mode == 2)
            {
                payToDate = SqlFunc.RocToTime(txsP1[2].Text);
            }
            else
            {
                payToDate = SqlFunc.RocToTime(txsP1[25].Text);
            }
            if (SqlFunc.CheckDateTime(payToDate)) mbiNow = SqlFunc.TimeToMbi(payToDate);
            // Besides the returned text array, this call fills sumSeatTypeFees and the arrear and
            // fee-version out parameters. _base[2] and _base[3] are shown below as the total and
            // the arrears.
            string[] _base = GlobalState.GetSeatFeeBase(mbiNow, carItems, OptBiMonths, addHoldBags,
                                                        true, false, out BingoArrears, out BingoArrear,
                                                        out fee_version, out fee_item, out sumSeatTypeFees);

            if (fee_item.Count > 0 && !hasPaidMonth) canSend = true;

            if (p1Mode == 1 || p1Mode == 2 || p1Mode == 7 || p1Mode == 8)
            {
                txsP1[46].Text = _base[2] + " (欠繳" + _base[3] + ")";
            }
        }
        /// <summary>
        /// Returns true when no car is current (carNoNow below zero) or the current car's button
        /// has been switched off, so the selection has to be chosen again.
        /// </summary>
        bool NeedSetupOptMonth()
        {
            if (carNoNow < 0) return true;
            if (carsBn[carNoNow].GetOnOffState() == 0) return true;
            return false;
        }

        /// <summary>
        /// Selects the first switched-on button, in button order, as the current car and loads its
        /// paid-to data into hmTool. When none is on, it shows a message, resets both indexes to -1
        /// and returns -1. Box 4 is cleared in either case.
        /// </summary>
        int SetupOptMonth()
        {
            hmToolBat.OptReset();
            hmTool.OptReset();
            txsP1[4].Text = "";
            int idx = 0;
            for (int i = 0; i < carsBn.Length; i++)
            {
                var arp = carsBn[i].GetArp();
                int cidx = Convert.ToInt32(arp[0]);
                if (carsBn[i].GetOnOffState() == 1)
                {
                    carIdxNow = cidx;
                    carNoNow = i;
                    hmTool.Clear();
                    hmTool.SetDat(SqliteFunc.GetPayTo(cidx, 1));
                    idx++;
                    break;
                }
            }

            if (idx == 0)
            {
                MessageBox.Show("請至少選擇一車位!!");
                carNoNow = -1;
                carIdxNow = -1;
                return -1;
            }

            return 1;
        }
        /// <summary>
        /// Rebuilds the car panel from the household's car list (modes 1 and 7) or bike list (modes
        /// 2 and 8). The returned dictionary keys index carsBn and carsShowBn directly, so they
        /// must run from 0 to Count-1. Returns the number of entries, or 0 when there are none.
        /// </summary>
        int SetupCarList()
        {
            panelCars.Controls.Clear();
            Dictionary<int, string[]> houseCars = null;
            if (p1Mode == 1 || p1Mode == 7) // car
            {
                houseCars = SqliteFunc.GetInComeCarList(hhnNow, true);
            }
            else if (p1Mode == 2 || p1Mode == 8) // bike
            {
                houseCars = SqliteFunc.GetInComeBikeList(hhnNow, true);
            }

            if (houseCars.Count == 0)
            {
                return 0;
            }

            // Both button arrays are replaced only when the list is non-empty, so with an empty
            // list the earlier buttons remain in carsBn although the panel was cleared.
            carsBn = new ImgBn[houseCars.Count];
            carsShowBn = new ImgBn[houseCars.Count];

            hmToolBat.Clear();
            int firstCidx = -1;
            carOptNumNow = 0;
            foreach (var who in houseCars)
            {
                int cidx = Convert.ToInt32(who.Value[0]); // carIdx
                // hmToolBat keeps paid-to data for every car of the household, which PreviewCarAcc
                // later checks per seat. hmTool holds only the current car, loaded in
                // SetupOptMonth.
                hmToolBat.SetDat(cidx, SqliteFunc.GetPayTo(cidx, 1));
                var no = who.Key;
                if (firstCidx == -1) firstCidx = cidx;

                carsBn[no] = bnEx[0].Clone();
                // The label is the row's field 1 followed by its paid-to time as an ROC year and
                // month in brackets.
                string tmps = who.Value[1] + " (繳至" + SqlFunc.TimeToRocYM(who.Value[2]) + ")";
                carsBn[no].SetLabel(tmps, Color.FromArgb(255, 0, 0, 0), 10);
                carsBn[no].SetArp(new string[] { who.Value[0], who.Value[1], who.Value[2], who.Value[3], who.Value[4] });
                // The button position is passed as the event argument, so the click handlers get
                // the same index used in carsBn.
                carsBn[no].SetEvent(BnCarOptAcc, no.ToString());
                carsBn[no].SetOnOff();
                carsBn[no].SetOpted();

                carsShowBn[no] = bnEx[1].Clone();
                carsShowBn[no].SetArp(new string[] { who.Value[0], who.Value[1] });
                carsShowBn[no].SetEvent(BnCarAcc, no.ToString());

                panelCars.Controls.Add(carsBn[no]);
                panelCars.Controls.Add(carsShowBn[no]);
                // The flow break after each show button puts every car's pair of buttons on its
                // own row.
                panelCars.SetFlowBreak(carsShowBn[no], true);
                panelCars.SetFlowBreak(carsShowBn[no], true);
                carOptNumNow++;
            }

            // SetupOptMonth runs after all buttons exist so it can pick the first one that is
            // switched on.
            SetupOptMonth();
            return houseCars.Count;
        }
        /// <summary>
        /// Reads the household balance from house field 4 into hhnGold; GetNumIntNoErr is used here
        /// instead of Convert.ToInt32. Box 47 shows the balance only in the car and bike modes.
        /// </summary>
        void SetupHhnInfo()
        {
            string[] hsinfo = SqliteFunc.GetInComeHouse(hhnNow);

            hhnGold = SqlFunc.GetNumIntNoErr(hsinfo[4]);

            if (p1Mode == 1 || p1Mode == 2 || p1Mode == 7 || p1Mode == 8)
            {
                txsP1[47].Text = "絀額 " + SqlFunc.GetNumMark(hhnGold);
            }
        }
        /// <summary>
        /// Checks the typed pay months against hmTool and warns when any are already paid or set as
        /// arrears. It is skipped while viewing info, while isClickMonth is set, or when the month
        /// text is empty.
        /// </summary>
        void OptMonthAcc()
        {
            if (isViewInfo) return;

            if (isClickMonth) return;
            string canstr = "";
            // Month text comes from box 4 for p1Mode 2 or lower and from box 30 for modes 6, 7 and
            // 8. The reference date for parsing is always taken from box 2.
            if (p1Mode <= 2)
            {
                canstr = txsP1[4].Text;
            }
            else if (p1Mode == 6 || p1Mode == 7 || p1Mode == 8)
            {
                canstr = txsP1[30].Text;
            }
            if (canstr.Length == 0) return;

            // 已點過繳費月份，調整"尚欠費"為不選
            bnsP1[13].SetOptNot();

            hmTool.OptReset();
            string readDate = SqlFunc.BeRocYMNotNull(txsP1[2].Text);
            List<int> bwMonths = SqlFunc.ToMonthsList(canstr, readDate);
            // hmTool.OptMonths returns the months it refuses. A non-empty result lists them,
            // joined with commas, in one message box.
            List<int> retMonthsIsOpt = hmTool.OptMonths(bwMonths);
            if (retMonthsIsOpt.Count > 0)
            {
                string ymss = "";
                foreach (var who in retMonthsIsOpt)
                {
                    string ym = SqlFunc.MBiToRocYM(who);
                    // Joins without a leading comma, so two months give "first,second".
                    if (ymss == "")
                    {
                        ymss = ym;
                    }
                    else
                    {
                        ymss = ymss + "," + ym;
                    }
                }

                string text = "以下月份已經繳過或已經設為欠費!! " + ymss;
                MessageBox.Show(text);
            }
        }
        /// <summary>
        /// Copies the kind button picked by p1Opt3 into the form. From the row loaded in
        /// SetKindBnInfo, arp[1] goes to box 15 in mode 3 or box 41 in mode 9, arp[2] becomes
        /// p1Opt4 and arp[0] becomes p1OptOtherNo.
        /// </summary>
        void BnOpt3Acc()
        { 
            string[] arP = bnsP1[20 + p1Opt3].GetArp();

            if (p1Mode == 3) // 其他
            {
                txsP1[15].Text = arP[1];
            }
            else if (p1Mode == 9) // 支出
            {
                txsP1[41].Text = arP[1];
            }

            // arp[2] goes through Convert.ToInt32 and must hold an integer. arp[0] uses
            // GetNumIntNoErr instead.
            p1Opt4 = Convert.ToInt32(arP[2]);

            p1OptOtherNo = SqlFunc.GetNumIntNoErr(arP[0]);
        }

        /// <summary>
        /// Clears the picked other item in both mode 3's and mode 9's boxes, whichever mode is
        /// active.
        /// </summary>
        public void CleanOtherNo()
        {
            p1OptOtherNo = 0;
            txsP1[15].Text = "";
            txsP1[41].Text = "";
        }

        /// <summary>
        /// Builds the five settlement buttons and three text boxes. It must run before the Settle
        /// and SaveSettle methods, which read txsSettle. Buttons 0, 1 and 4 and boxes 0 and 1 go on
        /// the day panel; buttons 2 and 3 and box 2 go on the count panel.
        /// </summary>
        void InitSettle()
        {
            ResBox.Clear();
            bnsSettle = new ImgBn[5];
            // 00000000000000000000
            bnsSettle[0] = new ImgBn("public_b1", new Size(FormInComeMain_TX50, 28), new Point(211, 1));
            bnsSettle[1] = new ImgBn("public_b9", new Size(160, FormInComeMain_TX50), new Point(61, 300));
            // 2222222222222222222222
            bnsSettle[2] = new ImgBn("public_b1", new Size(FormInComeMain_TX50, 28), new Point(211, 1));
            bnsSettle[3] = new ImgBn("public_b9", new Size(160, FormInComeMain_TX50), new Point(FormInComeMain_TX51, 148));
            // 轉帳
            bnsSettle[4] = new ImgBn("transfer_d1", new Size(160, FormInComeMain_TX50), new Point(61, 220));

            for (int i = 0; i<5; i++)
            {
                bnsSettle[i].BackColor = Color.Transparent;
                // Each button passes its own index as the event argument, and bnSettleAcc switches
                // on it.
                bnsSettle[i].SetEvent(bnSettleAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnsSettle[i]);
            }

            panelCDay.Controls.Add(bnsSettle[0]);
            panelCDay.Controls.Add(bnsSettle[1]);

            panelCount.Controls.Add(bnsSettle[2]);
            panelCount.Controls.Add(bnsSettle[3]);

            panelCDay.Controls.Add(bnsSettle[4]);


            // ImgBnRun and ImgBnInit run after all five buttons are registered with ResBox.
            ResBox.ImgBnRun("2settle.zip");
            ResBox.ImgBnInit();

            //00000000000000000000000000
            txsSettle = new TextBox[3];
            // Box 0 holds the settlement month and box 1 the item number to settle up to. Box 2 is
            // the multi-line summary shown by SettleMonth.
            txsSettle[0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 72),
                                              Color.FromArgb(255, 0, 0, 0),
                                              Color.FromArgb(255, 226, 226, 226),
                                              16f, 1,  false, false, 2, 7, 1);
            txsSettle[1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(66, 152),
                                              Color.FromArgb(255, 0, 0, 0),
                                              Color.FromArgb(255, 226, 226, 226),
                                              16f, 1, false, false, 2, 4 , 2);
            // 222222222222222222222222

            txsSettle[2] = ToolUI.MakeTextBox(new Size(240, 81), new Point(11, 57),
                                                       Color.FromArgb(255, 146, 32, 212),
                                                       Color.FromArgb(255, 232, 232, 232),
                                                       14f, 1, true, true,
                                                       2, 40, 0);

            panelCDay.Controls.Add(txsSettle[0]);
            panelCDay.Controls.Add(txsSettle[1]);
            panelCount.Controls.Add(txsSettle[2]);


            // The month box takes year-month keys and is normalized when focus leaves. The item
            // box takes digits only. Clicking either box empties it so a new value can be typed.
            txsSettle[0].KeyPress += new KeyPressEventHandler(FormInComeMain_PureYearMKeyPress);
            txsSettle[1].KeyPress += new KeyPressEventHandler(FormInComeMain_PureNumKeyPress);

            txsSettle[0].Leave += new EventHandler(FormInComeMainSettleMonth_Leave);
            txsSettle[0].Click += new EventHandler(FormInComeMainSettleMonth_Click);
            txsSettle[1].Click += new EventHandler(FormInComeMainSettleIdx_Click);
        }

        private void FormInComeMainSettleIdx_Click(object sender, EventArgs e)
        {
            txsSettle[1].Text = "";
        }

        private void FormInComeMainSettleMonth_Click(object sender, EventArgs e)
        {
            txsSettle[0].Text = "";
        }

        void FormInComeMainSettleMonth_Leave(object sender, EventArgs e)
        {
            MonthAcc();
        }
        /// <summary>
        /// Normalizes the month box to an ROC year-month. SettleCheck1 also calls it when the text
        /// is not a valid date time.
        /// </summary>
        void MonthAcc()
        {
            txsSettle[0].Text = SqlFunc.BeRocYMNotNull(txsSettle[0].Text);
        }

        /// <summary>
        /// Does nothing until a form instance exists. Otherwise it reloads the kind buttons and
        /// clears the picked other item.
        /// </summary>
        public static void SSetKindBnInfo()
        {
            if (Core == null) return;

            Core.SetKindBnInfo();
            Core.CleanOtherNo();
        }
        /// <summary>
        /// Fills the 15 kind buttons bnsP1[20] to bnsP1[34] from page p1KindPageNow, only in modes
        /// 3 and 9. A row with an empty label hides its button. Every button is reset to not
        /// picked, and the list must have at least 15 rows.
        /// </summary>
        public void SetKindBnInfo()
        {
            if (p1Mode != 3 && p1Mode != 9) return;

            var mylist = SqliteFunc.GetInComeBn(p1KindPageNow);
            for (int i = 0; i < 15; i++)
            {
                if (mylist[i][1].Length > 0)
                {
                    bnsP1[20 + i].SetLabel(mylist[i][1], Color.FromArgb(255, 63, 98, 94), 14);
                    bnsP1[20 + i].Visible = true;
                    bnsP1[20 + i].SetArp(mylist[i]);
                }
                else
                {
                    bnsP1[20 + i].Visible = false;
                }
                bnsP1[20 + i].SetOptNot();
            }
        }

        //================
        void bnSettleAcc(string t, string arp)
        {
            // Buttons 0 and 2 close their panel by moving it to x 10000. Button 1 saves a day or
            // combined settlement depending on isSettleDayAndMonth, and button 3 compiles the
            // statistics. Button 4 opens the bank window and sets the flag that SettleCheck1
            // requires.
            switch (Convert.ToInt32(t))
            {
                case 0:
                    panelCDay.Location = new Point(10000, 0);
                    break;
                case 1:
                    if (isSettleDayAndMonth)
                    {
                        SaveSettle3();
                    }
                    else 
                    {
                        SaveSettle1();
                    }
                    break;
                case 2:
                    panelCount.Location = new Point(10000, 0);
                    break;
                case 3:
                    SaveSettle2();
                    break;
                case 4:
                    FormBank.ShowWindow();
                    isClickBankForSettle = true;
                    break;
            }
        }

        /// <summary>
        /// Creates the income viewer the first time and reuses it afterwards. PrintPackDay does the
        /// same for the day viewer.
        /// </summary>
        public void PrintPack(int pno)
        {
            if (FormViewInCome.Core == null) FormViewInCome.Core = new FormViewInCome();
            FormViewInCome.Core.ShowWindow(pno);
        }

        public void PrintPackDay(int pno)
        {
            if(FormViewInComeDay.Core == null) FormViewInComeDay.Core = new FormViewInComeDay();
            FormViewInComeDay.Core.ShowWindow(pno);
        }

        /// <summary>
        /// Opens the day panel in combined day-and-month mode, so button 1 runs SaveSettle3. Unlike
        /// SettleDay, it leaves isClickBankForSettle as it is.
        /// </summary>
        void SettleAll()
        {
            isSettleDayAndMonth = true;

            txsSettle[0].Text = "";
            txsSettle[1].Text = "";
            panelCount.Location = new Point(10000, 0);
            panelCDay.Location = new Point(1220, 0);
        }

        void SettleMonth()
        {
            // The last pack row from GetInComeLastPackTime(true) gives the date in [0] and the
            // count in [1]. "999" in [1] or "0" in [2] is treated as not yet settled, and the
            // panel is not opened.
            string[] lastPack = SqliteFunc.GetInComeLastPackTime(true);
            if (lastPack[1] == "999")
            {
                FormAlert.Show("尚未結算，無法彙整統計表!!", true);
                return;
            }

            if (lastPack[2] == "0")
            {
                FormAlert.Show("尚未結算，無法彙整統計表!!", true);
                return;
            }

            txsSettle[2].Text = "最後結算月份" + SqlFunc.TimeToRocYM(lastPack[0])
                              + " 日報表計〔" + lastPack[1] + "〕張單據將彙整統計表";
            panelCDay.Location = new Point(10000, 0);
            panelCount.Location = new Point(1220, 0);
        }

        /// <summary>
        /// Opens the day panel for a plain day settlement and clears the bank flag, so the bank
        /// button must be pressed again before saving.
        /// </summary>
        void SettleDay()
        {
            isClickBankForSettle = false;
            isSettleDayAndMonth = false;
            txsSettle[0].Text = "";
            txsSettle[1].Text = "";
            panelCount.Location = new Point(10000, 0);
            panelCDay.Location = new Point(1220, 0);
        }
        /// <summary>
        /// Saves a day settlement up to item toIdx once SettleCheck1 passes, after a backup labeled
        /// with the month. Only a positive row count closes the panel, shows the message and
        /// refreshes the page; otherwise nothing else happens.
        /// </summary>
        void SaveSettle1()
        {
            int rocked = SettleCheck1();
            if (rocked < 0) return;

            int toIdx = Convert.ToInt32(txsSettle[1].Text);

            SqliteFunc.ForBackup("收入日結算" + txsSettle[0].Text, false);
            int retRow = SqliteFunc.SaveInComePack1(txsSettle[0].Text, settleInfos, toIdx);
            if (retRow > 0)
            {
                panelCDay.Location = new Point(10000, 0);
                FormAlert.ShowMsg("結算完成", true);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Compiles the statistics from the last pack. When GlobalState.pdfmsame is false, the
        /// outlay check and labels use the month before the last pack, so a last pack in month M
        /// checks month M-1. A missing outlay asks for confirmation, and No cancels before the
        /// backup.
        /// </summary>
        void SaveSettle2()
        {
            string[]  lastPack = SqliteFunc.GetInComeLastPackTime(false);
            if (lastPack[1] == "999")
            {
                FormAlert.Show("尚未結算不可統計!!", true);
                return;
            }
            if (lastPack[2] == "0")
            {
                FormAlert.Show("尚未結算，無法彙整統計表!!", true);
                return;
            }

            string lastDate = lastPack[0];
            string ms = SqlFunc.TimeToRocYM(lastPack[0]);
            if (!GlobalState.pdfmsame)
            {
                lastDate = SqlFunc.TimeAddMonth(lastDate, -1);
                ms = SqlFunc.TimeToRocYM(lastDate);
            }

            bool checkOutlay = SqliteFunc.CheckOutlayLastPack(lastDate, false);
            if (!checkOutlay)
            {
                if (FormAlert.Show("無" + ms + "月支出，是否結算 ?", false) == DialogResult.No)
                {
                    return;
                }
            }

            SqliteFunc.ForBackup("收入彙整統計表" + ms, false);
            int retRow = SqliteFunc.SaveInComePack2();
            if (retRow > 0)
            {
                panelCount.Location = new Point(10000, 0);
                FormAlert.ShowMsg("彙整統計表完成‧", true);
                UpdateHtml();
                return;
            }
        }
        /// <summary>
        /// Same flow as SaveSettle1 but uses SettleCheck1's outlay check, a fixed backup label and
        /// SaveInComePack3.
        /// </summary>
        void SaveSettle3()
        {
            int rocked = SettleCheck1(true);
            if (rocked < 0) return;

            SqliteFunc.ForBackup("收入月結式月結算前", false);

            int toIdx = Convert.ToInt32(txsSettle[1].Text);

            int retRow = SqliteFunc.SaveInComePack3(txsSettle[0].Text, settleInfos, toIdx);
            if (retRow > 0)
            {
                panelCDay.Location = new Point(10000, 0);
                FormAlert.ShowMsg("結算統計完成", true);
                UpdateHtml();
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failure with an alert and -1: income
        /// rows present, month and item filled, item at least 1, bank confirmed, month not older
        /// than the last pack, optional outlay confirmation, month not already compiled. Returns 1
        /// when all pass.
        /// </summary>
        int SettleCheck1(bool checkOutlay = false)
        {
            if (settleInfos.Count == 0)
            {
                FormAlert.Show("無收入資料!!", true);
                return -1;
            }

            if (txsSettle[0].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算月份!!", true);
                return -1;
            }

            if (txsSettle[1].Text.Length == 0)
            {
                FormAlert.Show("請先輸入 結算至項次!!", true);
                return -1;
            }

            if (SqlFunc.GetNumIntNoErr(txsSettle[1].Text) < 1)
            {
                FormAlert.Show("項次要大於零 !!", true);
                return -1;
            }

            if (!isClickBankForSettle)
            {
                FormAlert.Show("請先確認銀行資料!!", true);
                return -1;
            }

            if (!SqlFunc.CheckDateTime(txsSettle[0].Text))
            {
                MonthAcc();
            }
            // Both dates go through DateTime.ParseExact with yyyy-MM-dd, which throws
            // FormatException for any other layout. A month equal to the last pack passes the
            // check.
            string date_id = SqlFunc.RocToTimeBe(txsSettle[0].Text);
            DateTime date_num = DateTime.ParseExact(date_id, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            string[] lastPack = SqliteFunc.GetInComeLastPackTime(false);

            DateTime last_num = DateTime.ParseExact(lastPack[0], "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
            if (date_num < last_num)
            {
                FormAlert.Show("結算月份不可比上次舊!!", true);
                return -1;
            }
            if (checkOutlay)
            {
                // The outlay month follows the same rule as SaveSettle2: the settlement month
                // itself, or one month earlier when pdfmsame is false.
                string lastDate = date_id;
                if (!GlobalState.pdfmsame)
                {
                    lastDate = SqlFunc.TimeAddMonth(lastDate, -1);
                }

                bool hasOutlay = SqliteFunc.CheckOutlayLastPack(lastDate, false);
                if (!hasOutlay)
                {
                    if (FormAlert.Show("無" + SqlFunc.TimeToRocYM(lastDate) + "月支出，是否結算 ?", false) == DialogResult.No)
                    {
                        return -1;
                    }
                }
            }

            // A true result means the month has already been compiled, which blocks settling it.
            bool retCheck = SqliteFunc.CheckInComeLastPack(date_id);
            if (retCheck)
            {
                FormAlert.Show("月份" + txsSettle[0].Text + "已彙整，無法結算!!", true);
                return -1;
            }

            return 1;
        }


        /// <summary>
        /// Creates the form instance if needed so a delete request works even before the form has
        /// been opened.
        /// </summary>
        public static void SDelPno(int pno)
        {
            if (Core == null) Core = new FormInComeMain();

            Core.DelPno(pno);
        }

        /// <summary>
        /// Asks for confirmation before deleting pack pno. A negative result shows a failure alert;
        /// zero or more refreshes this page and the outlay page.
        /// </summary>
        public void DelPno(int pno)
        {
            DialogResult dr;
            dr = FormAlert.Show("確定要取消結算? ", false);
            if (dr == DialogResult.No)
            {
                return;
            }

            int retRow = SqliteFunc.DelInComePack(pno);
            if (retRow < 0)
            {
                FormAlert.Show("取消失敗!!", true);
            }
            else
            {
                UpdateHtml();
                FormOutLay.SUpdateHtml(false);
            }

            return;
        }

        /// <summary>
        /// With forceValue, the instance is created if needed and HhnReset runs before the refresh.
        /// Without it, nothing happens until an instance exists.
        /// </summary>
        public static void SUpdateHtml(bool forceValue = false)
        {
            if (forceValue)
            {
                if (Core == null) Core = new FormInComeMain();
                Core.HhnReset();
            }

            if (Core == null) return;
            Core.UpdateHtml();
        }
        public void UpdateHtml()
        {
            // Does nothing until initOk is set, so calls made before the web view is ready are
            // dropped.
            if (!initOk) return;

            // The host object and the folder mapping are set again before each navigation, so the
            // generated page can reach HtmlCall and files under the "talmerio" host.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // The page markup from HmtlMake is loaded directly as a string, not from a file.
            wv1.CoreWebView2.NavigateToString(HmtlMake());

            string tmps = "";
            wv1.CoreWebView2.ExecuteScriptAsync(tmps);
        }
    }
}
