/*
 * Saves, shows and deletes entries of the income panel. SavePAcc picks one of four savers by
 * p1Mode. Each saver first calls SaveCols, which reads the voucher and date through SaveBase,
 * resolves the household through HhnAcc and HhnBox, and builds the shared columns. The saver then
 * adds its own columns, month rows and balance logs and passes them to SqliteFunc.SaveInComeAcc,
 * or to SaveInComeFake1 for a fee cheque. Household state (hhnNow, hhnGold, hmTool and the seat
 * fields) is shared by HhnAcc, HhnReset and the savers, and UIBaseReset clears it. ShowOne fills
 * the same boxes from a stored row and makes them read-only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 收入登錄面板的存檔、刪除與戶號處理。
    /// The fields of each mode (panel 1):
    ///  0 管理費 / 1 汽車 / 2 機車 (cash): [1] voucher [2] date [3] household [4] months [5] amount
    ///    [6] cheque number [7] cheque date; mode 0 also [50] note; payees are buttons 7-11.
    ///  3 其他: [13] voucher [14] date [15] item (kind button) [16] note [17] amount [18] household
    ///    [19] cheque number [20] cheque date.
    ///  4 收據作廢: [21] voucher [48] date.  5 零元單: [21] voucher [22] date [23] household [49] note.
    ///  6 管理費 / 7 汽車 / 8 機車 (bank): [25] date [26] passbook/account [29] household [30] months
    ///    [27] amount; mode 6 also [51] note and [52] fee; banks are buttons 40-44.
    ///  9 其他 (bank): [39] date [40] passbook/account [41] item [42] note [43] amount [44] household.
    /// </summary>
    public partial class FormInComeMain : Form
    {
        /// <summary>
        /// 存檔目前的收入: 成功回傳大於 0, 0 表示未存檔, 負值表示輸入錯誤 (面板保持不變)。
        /// </summary>
        int SavePAcc()
        {
            // A viewed entry is never saved again. The 0 result tells the caller that nothing was
            // stored, which it can tell apart from a negative input error.
            if (isViewInfo) return 0;
            int r;
            // Cash and bank modes pair up: fee 0 and 6, seats 1, 2, 7 and 8, other items 3 and 9,
            // and notes 4 and 5.
            switch (p1Mode)
            {
                case 0:
                case 6:
                    r = SaveFeeAcc();
                    break;
                case 1:
                case 2:
                case 7:
                case 8:
                    r = SaveSeatAcc();
                    break;
                case 3:
                case 9:
                    r = SaveOtherAcc();
                    break;
                case 4:
                case 5:
                    r = SaveNoteAcc();
                    break;
                default:
                    return 0;
            }
            if (r > 0)
            {
                // The payee and the bank chosen stay chosen for the next receipt (optMBKeep).
                p1Opt2Bk = p1Opt2;
                p1Opt2BkBank = p1Opt2Bank;
                UpdateHtml();
                PanelRight.UpdateInfo(4);
            }
            return r;
        }

        /// <summary>
        /// 刪除目前檢視的收入。
        /// </summary>
        void DelIncome()
        {
            // -1 means no stored entry is loaded.
            if (inComeID < 0) return;
            if (FormAlert.Show("確定要刪除嗎?", false) == DialogResult.No) return;
            // The last-entry check runs only after the user confirms.
            if (!SqliteFunc.InComeIsLast(inComeID))
            {
                FormAlert.ShowMsg("非此住戶最後一筆帳，不可刪除!!", true);
                return;
            }
            int r = SqliteFunc.DelInCome(inComeID);
            // A positive result means deleted, -2 means already settled, and any other value is
            // reported as a failure.
            if (r > 0)
            {
                inComeID = -1;
                // Moving the panel to x = 10000 hides it without disposing it. ShowOne brings it
                // back to (320, 331).
                panel1.Location = new Point(10000, 0);
                TipsHide();
                UpdateHtml();
                PanelRight.UpdateInfo(4);
                FormAlert.ShowMsg("刪除完成。", true);
            }
            else if (r == -2)
            {
                FormAlert.Show("已結算，不可刪除!!", true);
            }
            else
            {
                FormAlert.Show("刪除失敗!!", true);
            }
        }

        /// <summary>
        /// 依輸入的戶號更新 hhnNow 與住戶資訊 (絀額、管理費繳至)。
        /// </summary>
        void HhnAcc()
        {
            TextBox box = HhnBox();
            // Uppercased, so "a12" and "A12" both match the same hhnNow.
            string tx = box == null ? "" : box.Text.Trim().ToUpper();
            // The same household as before returns early, which keeps the months already chosen in
            // hmTool and the seat state.
            if (tx.Length > 0 && tx == hhnNow) return;
            // Any change of box content, including clearing it, first drops the old household's
            // state.
            if (hhnNow.Length > 0) HhnReset();
            if (tx.Length == 0) return;
            int hhni = SqliteFunc.GetHouseIDFormTag(tx);
            // An unknown tag leaves hhnNow empty, which SaveCols then reports as a missing
            // household.
            if (hhni < 0) return;
            hhnNow = tx;
            // Field 4 of the household row is read as an integer into hhnGold.
            hhnGold = SqlFunc.GetNumIntNoErr(SqliteFunc.GetInComeHouse(tx)[4]);
            // The fee modes choose months against the household's paid-to date; the seat modes load
            // each seat's own date when the seat list is built.
            if (p1Mode == 0 || p1Mode == 6) hmTool.SetDat(SqliteFunc.GetPayTo(hhni, 0));
        }

        /// <summary>
        /// 清除目前的戶號狀態。
        /// </summary>
        void HhnReset()
        {
            hhnNow = "";
            hhnGold = 0;
            hmTool.Clear();
            // DateTime.Now.Year - 1911 is the ROC year. For example, 2024 gives 113.
            hmTool.Init(DateTime.Now.Year - 1911, 100, 150);
            hmToolBat = new HouseMonthBat();
            // With isCarInfoSetup false, the next seat save calls PreviewAcc again to rebuild
            // carsBn for the new household.
            isCarInfoSetup = false;
            carIdxNow = -1;
            carNoNow = -1;
            carOptNumNow = 0;
            carsBn = null;
            carsShowBn = null;
            feeInfos = null;
        }

        /// <summary>
        /// 切換大分類前重設登錄面板。
        /// </summary>
        void UIBaseReset()
        {
            isViewInfo = false;
            inComeID = -1;
            isClickMonth = false;
            TipsHide();
            panelMans.Location = new Point(10000, 0);
            panelMonth.Location = new Point(10000, 0);
            HhnReset();
            CleanOtherNo();
            p1KindPageNow = 0;
        }

        /// <summary>
        /// 列表點選一筆收入: 開啟登錄面板並顯示該筆 (檢視模式)。
        /// </summary>
        public static void ShowDetailOne(int idx)
        {
            if (Core == null) Core = new FormInComeMain();
            Core.ShowOne(idx);
        }

        private void ShowOne(int idx)
        {
            // Row fields used here: 0 type, 1 payee or bank index, 2 account, 4 item, 5 voucher, 6
            // date, 7 household, 9 months, 10 amount, 11 and 12 cheque number and date, 13 note.
            string[] r = SqliteFunc.GetInComeOne(idx);
            // A missing row, or a type outside 0 to 9, returns before any reset, so the panel is
            // left as it was.
            if (r == null) return;
            int t = SqlFunc.GetNumIntNoErr(r[0]);
            if (t < 0 || t > 9) return;
            // The reset comes before the mode is set, so no household or seat state from an
            // earlier entry carries over.
            UIBaseReset();
            p1Main = t >= 6 ? 1 : 0;
            // isViewInfo is set after Panel1SetMode, so the mode is set up before the panel
            // becomes read-only.
            Panel1SetMode(t, false);
            isViewInfo = true;
            inComeID = idx;

            string date = SqlFunc.TimeToRocYMD(r[6]);
            // A stored entry without a cheque has an empty field 12, so the cheque date box stays
            // blank.
            string ttime = r[12].Length > 0 ? SqlFunc.TimeToRocYMD(r[12]) : "";
            string months = SqlFunc.MBiToString(r[9]);
            switch (t)
            {
                case 0:
                case 1:
                case 2:
                    txsP1[1].Text = r[5];
                    txsP1[2].Text = date;
                    txsP1[3].Text = r[7];
                    txsP1[4].Text = months;
                    txsP1[5].Text = r[10];
                    txsP1[6].Text = r[11];
                    txsP1[7].Text = ttime;
                    if (t == 0)
                    {
                        txsP1[FormInComeMain_TX50].Text = r[14];
                        txsP1[8].Text = ShowSummary(r, date, months);
                    }
                    break;
                case 3:
                    txsP1[13].Text = r[5];
                    txsP1[14].Text = date;
                    txsP1[15].Text = r[4];
                    txsP1[16].Text = r[13];
                    txsP1[17].Text = r[10];
                    txsP1[18].Text = r[7];
                    txsP1[19].Text = r[11];
                    txsP1[20].Text = ttime;
                    break;
                case 4:
                    txsP1[21].Text = r[5];
                    txsP1[48].Text = date;
                    break;
                case 5:
                    txsP1[21].Text = r[5];
                    txsP1[22].Text = date;
                    txsP1[23].Text = r[7];
                    txsP1[FormInComeMain_TX49].Text = r[13];
                    break;
                case 6:
                case 7:
                case 8:
                    txsP1[25].Text = date;
                    txsP1[26].Text = r[2];
                    txsP1[29].Text = r[7];
                    txsP1[30].Text = months;
                    txsP1[27].Text = r[10];
                    if (t == 6)
                    {
                        txsP1[FormInComeMain_TX51].Text = r[14];
                        txsP1[FormInComeMain_TX52].Text = r[15];
                        txsP1[32].Text = ShowSummary(r, date, months);
                    }
                    break;
                case 9:
                    txsP1[39].Text = date;
                    txsP1[40].Text = r[2];
                    txsP1[41].Text = r[4];
                    txsP1[42].Text = r[13];
                    txsP1[43].Text = r[10];
                    txsP1[44].Text = r[7];
                    break;
            }
            int ano = SqlFunc.GetNumIntNoErr(r[1]);
            // An index from 0 to 4 ticks one of five visible buttons: payees 7 to 11 for cash
            // entries except voids, or banks 40 to 44 for bank entries.
            if (ano >= 0 && ano <= 4)
            {
                if (p1Main == 0 && t != 4 && bnsP1[7 + ano].Visible) bnsP1[7 + ano].SetOpted();
                if (p1Main == 1 && bnsP1[40 + ano].Visible) bnsP1[40 + ano].SetOpted();
            }
            // Every box becomes read-only, which pairs with the isViewInfo guard in SavePAcc.
            foreach (TextBox tb in txsP1)
                if (tb != null) tb.ReadOnly = true;
            bnsP1[16].Visible = false;
            bnsP1[17].Visible = false;
            bnsP1[18].Visible = true;
            panel1.Location = new Point(320, 331);
            panel1.BringToFront();
        }

        // The preview box of a fee receipt being viewed.
        private static string ShowSummary(string[] r, string date, string months)
        {
            // Builds one line each for the date and the household. The month, owed-months,
            // balance-change and pending-cheque lines appear only when their fields (9, 21, 20 and
            // 16 equal to "1") hold values.
            string s = date + "\r\n" + r[7];
            if (months.Length > 0) s += "\r\n管理費 " + months;
            if (r[21].Length > 0) s += "\r\n欠繳轉絀額 " + SqlFunc.MBiToString(r[21]) + " $" + r[22];
            s += "\r\n實繳 " + r[10];
            int hde = SqlFunc.GetNumIntNoErr(r[20]);
            // A zero balance change adds no line. A non-zero one is shown through GetNumMark.
            if (hde != 0) s += "\r\n絀額異動 " + SqlFunc.GetNumMark(hde);
            if (r[16] == "1") s += "\r\n支票 " + r[11] + " 待兌現";
            return s;
        }

        #region 存檔 (SavePAcc)

        // The household box of the current mode.
        private TextBox HhnBox()
        {
            // Mode 4 (void) has no household box and returns null, which SaveCols treats as an
            // empty entry.
            switch (p1Mode)
            {
                case 0:
                case 1:
                case 2:
                    return txsP1[3];
                case 3:
                    return txsP1[18];
                case 5:
                    return txsP1[23];
                case 6:
                case 7:
                case 8:
                    return txsP1[29];
                case 9:
                    return txsP1[44];
            }
            return null;
        }

        // Voucher number and date of the current mode ("" where the mode has no voucher).
        private void SaveBase(out string vno, out string dateText)
        {
            vno = "";
            dateText = "";
            // Bank modes 6 to 9 have no voucher, so vno stays "". Only vno is trimmed here;
            // SaveCols trims dateText itself.
            switch (p1Mode)
            {
                case 0:
                case 1:
                case 2:
                    vno = txsP1[1].Text; dateText = txsP1[2].Text; break;
                case 3:
                    vno = txsP1[13].Text; dateText = txsP1[14].Text; break;
                case 4:
                    vno = txsP1[21].Text; dateText = txsP1[48].Text; break;
                case 5:
                    vno = txsP1[21].Text; dateText = txsP1[22].Text; break;
                case 6:
                case 7:
                case 8:
                    dateText = txsP1[25].Text; break;
                case 9:
                    dateText = txsP1[39].Text; break;
            }
            vno = vno.Trim();
        }

        /// <summary>
        /// The columns every receipt has: type, payee or bank, voucher, date and household. Returns
        /// null after telling the user what is missing: a receipt (modes 0-5) needs its voucher
        /// number, every mode a valid date, and the fee and seat modes a known household; a household
        /// typed in the other modes must exist.
        /// </summary>
        private Dictionary<string, object> SaveCols(bool needHhn, out int hhni)
        {
            hhni = -1;
            string vno, dateText;
            SaveBase(out vno, out dateText);
            // Every receipt mode from 0 to 5 needs a voucher number, including a void (mode 4).
            if (p1Mode <= 5 && vno.Length == 0)
            {
                FormAlert.Show("請輸入收據編號!!", true);
                return null;
            }
            string vtime = "";
            // A FormatException from the conversion becomes an empty value, so a bad date and a
            // missing date both get the same message below.
            try
            {
                vtime = SqlFunc.RocToTime(SqlFunc.BeRocYMD(dateText.Trim()));
            }
            catch (FormatException)
            {
                vtime = "";
            }
            if (!SqlFunc.CheckDateTime(vtime))
            {
                FormAlert.Show("請輸入正確日期!!", true);
                return null;
            }
            // HhnAcc runs again, so a household typed but not yet confirmed is picked up before
            // the check.
            HhnAcc();
            TextBox box = HhnBox();
            string typed = box == null ? "" : box.Text.Trim();
            // Fee and seat modes pass needHhn. The other modes may leave the box empty, but a
            // typed unknown household is still rejected.
            if ((needHhn || typed.Length > 0) && hhnNow.Length == 0)
            {
                FormAlert.Show(typed + " 戶號不存在!!", true);
                return null;
            }
            if (hhnNow.Length > 0) hhni = SqliteFunc.GetHouseIDFormTag(hhnNow);

            Dictionary<string, object> cols = new Dictionary<string, object>();
            cols["t"] = p1Mode;
            if (p1Mode >= 6)
            {
                // With no bank chosen, ano is 0 and fd is "". Otherwise fd is element 1 of the
                // bank button's arp, when it has one.
                int b = p1Opt2Bank < 0 ? 0 : p1Opt2Bank;
                string[] bank = p1Opt2Bank >= 0 ? bnsP1[40 + p1Opt2Bank].GetArp() : new string[0];
                cols["ano"] = b;
                // Mode 9 reads its account from box 40, and modes 6 to 8 read theirs from box 26.
                cols["an"] = p1Mode == 9 ? txsP1[40].Text.Trim() : txsP1[26].Text.Trim();
                cols["fd"] = bank.Length > 1 ? bank[1] : "";
            }
            else
            {
                string[] mans = SqliteFunc.GetInComeMainMans();
                cols["ano"] = p1Opt2 < 0 ? 0 : p1Opt2;
                // The payee name comes from GetInComeMainMans at index p1Opt2. A missing payee or
                // an index out of range stores "".
                cols["an"] = p1Opt2 >= 0 && p1Opt2 < mans.Length ? mans[p1Opt2] : "";
            }
            cols["vno"] = vno;
            cols["vtime"] = vtime;
            cols["hhn"] = hhnNow;
            cols["hhni"] = hhni;
            // Both q and q2 carry the voucher number.
            cols["q"] = vno;
            cols["q2"] = vno;
            return cols;
        }

        // The cheque of a cash receipt: { number, its date 'yyyy-MM-dd' (the receipt's date when
        // none is typed) }; { "", "" } without a cheque number.
        private string[] SaveCheque(int noBox, int dateBox, string vtime)
        {
            // With no cheque number, both fields stay "", which every caller reads as "no cheque".
            string tno = txsP1[noBox].Text.Trim();
            string ttime = "";
            if (tno.Length > 0)
            {
                try
                {
                    ttime = SqlFunc.RocToTime(SqlFunc.BeRocYMDNormal(txsP1[dateBox].Text.Trim()));
                }
                catch (FormatException)
                {
                    ttime = "";
                }
                // A blank or invalid cheque date falls back to the receipt's vtime.
                if (!SqlFunc.CheckDateTime(ttime)) ttime = vtime;
            }
            return new string[] { tno, ttime };
        }

        private static string SaveHdeNote(string what, int hde, int pay, string note)
        {
            string s;
            // A zero payment means the fee was taken from the balance. Otherwise a positive hde
            // reads as overpaid and a negative one as underpaid; a typed note is appended in
            // parentheses.
            if (pay == 0) s = "絀額扣除" + what + "[" + SqlFunc.GetNumTag(hde, true) + "]";
            else if (hde > 0) s = what + "多繳[" + SqlFunc.GetNumTag(hde, true) + "]";
            else s = what + "少繳[" + SqlFunc.GetNumTag(hde, true) + "]";
            if (note.Trim().Length > 0) s += "(" + note + ")";
            return s;
        }

        /// <summary>
        /// Modes 0 and 6: the management fee of the chosen months, priced by the preview
        /// (GlobalState.GetHouseFeeForInComeOpt, with the community's rounding). Months left owing
        /// before them move to the balance; what is paid over or under the fee changes the balance.
        /// Without months the whole amount goes to the balance. A cheque (mode 0) waits to be cashed.
        /// </summary>
        private int SaveFeeAcc()
        {
            int hhni;
            Dictionary<string, object> cols = SaveCols(true, out hhni);
            if (cols == null) return -1;
            // feeInfos is cleared first, so an error message after PreviewAcc comes from this
            // preview and not an older one.
            feeInfos = null;
            int pr = PreviewAcc();
            if (pr < 0)
            {
                // The negative preview result is returned unchanged, with feeInfos[1] as the
                // message when PreviewAcc filled it.
                FormAlert.Show(feeInfos != null && feeInfos[1].Length > 0 ? feeInfos[1] : "計算錯誤!!", true);
                return pr;
            }
            bool bank = p1Mode == 6;
            int pay = SqlFunc.GetNumIntNoErr(bank ? txsP1[27].Text : txsP1[5].Text);
            string note = bank ? txsP1[FormInComeMain_TX51].Text.Trim() : txsP1[FormInComeMain_TX50].Text.Trim();
            string[] cheque = bank ? new string[] { "", "" } : SaveCheque(6, 7, cols["vtime"].ToString());
            string md = "", mm = "", dei = "", rg = "";
            // md holds the paid months, mm the owed months, and rm the owed amount. These come
            // from feeInfos 9, 6 and 7; hde comes from feeInfos 4.
            int rm = 0, hde = pay, de = 0;
            double[] wash = new double[5];
            if (feeInfos != null)
            {
                md = feeInfos[9];
                mm = feeInfos[6];
                // Math.Round rounds halves to even, so "1234.5" becomes 1234 and "1235.5" becomes
                // 1236.
                rm = (int)Math.Round(SqlFunc.GetNumDoubleNoErr(feeInfos[7]));
                hde = (int)Math.Round(SqlFunc.GetNumDoubleNoErr(feeInfos[4]));
                if (washSeatFees != null) wash = washSeatFees;
                // When button 15 is on, the household's meet data is attached. de becomes 1 only
                // when the first meet field is non-empty.
                if (bnsP1[15].GetOnOffState() == 1)
                {
                    string[] meet = SqliteFunc.GetInComeMeetAll(hhnNow);
                    if (meet[0].Length > 0)
                    {
                        dei = meet[0];
                        rg = meet[1];
                        de = 1;
                    }
                }
            }

            // The cheque path fills a fixed 20-slot array in the order shown and returns
            // SaveInComeFake1's result. It builds no month rows or logs here.
            if (cheque[0].Length > 0)
            {
                // A cheque becomes a receipt waiting to be cashed (FormCheque).
                string[] tmps = new string[20];
                tmps[0] = cols["ano"].ToString();
                tmps[1] = cols["an"].ToString();
                tmps[2] = cols["vno"].ToString();
                tmps[3] = cols["vtime"].ToString();
                tmps[4] = hhnNow;
                tmps[5] = hhni.ToString();
                tmps[6] = SqlFunc.MBiToString(md);
                tmps[7] = md;
                tmps[8] = pay.ToString();
                tmps[9] = rg;
                tmps[10] = cheque[0];
                tmps[11] = cheque[1];
                tmps[12] = "";
                tmps[13] = de.ToString();
                tmps[14] = dei;
                tmps[15] = hde.ToString();
                tmps[16] = "";
                tmps[17] = mm;
                tmps[18] = rm.ToString();
                tmps[19] = note;
                return SqliteFunc.SaveInComeFake1(tmps, null, wash);
            }

            cols["mn"] = SqlFunc.MBiToString(md);
            cols["md"] = md;
            cols["mm"] = mm;
            cols["rm"] = rm.ToString();
            cols["gold"] = pay;
            cols["hde"] = hde;
            cols["rg"] = rg;
            cols["de"] = de;
            cols["dei"] = dei;
            cols["n1"] = note;
            for (int i = 0; i < 5; i++) cols["ms" + (i + 1)] = wash[i];
            if (bank) cols["hbb"] = SqlFunc.GetNumIntNoErr(txsP1[FormInComeMain_TX52].Text);

            List<int[]> months = new List<int[]>();
            List<object[]> logs = new List<object[]>();
            // Month rows are {0, 0, month, 1} for paid months and {0, 0, month, 2} for owed ones.
            // Seat rows use 1 and a seat key in the first two slots instead.
            foreach (string m in md.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                months.Add(new int[] { 0, 0, SqlFunc.GetNumIntNoErr(m), 1 });
            foreach (string m in mm.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                months.Add(new int[] { 0, 0, SqlFunc.GetNumIntNoErr(m), 2 });
                // Each owed month also gets a type 11 log carrying its ROC year-month.
                logs.Add(new object[] { 11, 0, SqlFunc.MBiToRocYM(SqlFunc.GetNumIntNoErr(m)) });
            }
            // One type 2 log sums all owed months with rm. A type 1 balance log is added only when
            // hde is non-zero.
            if (mm.Length > 0) logs.Add(new object[] { 2, rm, "欠繳" + SqlFunc.MBiToString(mm) + "管理費共$" + rm });
            if (hde != 0) logs.Add(new object[] { 1, hde, SaveHdeNote("管理費", hde, pay, note) });
            return SqliteFunc.SaveInComeAcc(cols, months, logs, hde, false);
        }

        /// <summary>
        /// Modes 1, 2, 7 and 8: the rent of the chosen seats for the chosen months
        /// (GlobalState.GetSeatFeeBase, as the preview shows it). Months left owing move to the
        /// balance; what is paid over or under changes the balance. A cheque (modes 1, 2) waits.
        /// </summary>
        private int SaveSeatAcc()
        {
            int hhni;
            Dictionary<string, object> cols = SaveCols(true, out hhni);
            if (cols == null) return -1;
            // The seat list is built by PreviewAcc only once per household. PreviewCarAcc then
            // sets canSend on every save.
            if (!isCarInfoSetup) PreviewAcc();
            if (carsBn == null || carsBn.Length == 0)
            {
                FormAlert.Show("此戶無車位!!", true);
                return -4;
            }
            PreviewCarAcc();
            if (!canSend)
            {
                FormAlert.Show("無可繳費月份!!", true);
                return -5;
            }
            bool isCar = p1Mode == 1 || p1Mode == 7;
            bool bank = p1Mode >= 6;
            var carItems = new Dictionary<int, string[]>();
            // Only seats switched on are priced, keyed by their index in carsBn and carrying their
            // arp.
            for (int i = 0; i < carsBn.Length; i++)
                if (carsBn[i].GetOnOffState() == 1) carItems.Add(i, carsBn[i].GetArp());
            int mbiNow = SqlFunc.TimeToMbi(cols["vtime"].ToString());
            Dictionary<int, List<int>> paym, payArr;
            Dictionary<int, Dictionary<int, double>> perMonth;
            Dictionary<int, double[]> carSums;
            double[] typeFees;
            // The out parameters give, for each seat key, the paid months (paym), the owed months
            // (payArr) and each month's fee (perMonth). b[0] < 0 is an error with message b[1];
            // otherwise b[2] is the amount due, b[3] the amount owed, and b[8] becomes snoi.
            string[] b = GlobalState.GetSeatFeeBase(mbiNow, carItems, hmTool.GetBiMonths(), isCar, true, false,
                out paym, out payArr, out perMonth, out carSums, out typeFees);
            if (SqlFunc.GetNumIntNoErr(b[0]) < 0)
            {
                FormAlert.Show(b[1], true);
                return -5;
            }
            int pay = SqlFunc.GetNumIntNoErr(bank ? txsP1[27].Text : txsP1[5].Text);
            int due = (int)Math.Round(SqlFunc.GetNumDoubleNoErr(b[2]));
            int owe = (int)Math.Round(SqlFunc.GetNumDoubleNoErr(b[3]));
            // For example, a payment of 3000 with 2400 due and 500 owed gives hde = 100. A payment
            // of 2000 gives -900.
            int hde = pay - due - owe;
            string what = isCar ? "汽車租金" : "機車租金";

            List<int[]> months = new List<int[]>();
            List<object[]> logs = new List<object[]>();
            List<int> paidMbis = new List<int>(), oweMbis = new List<int>();
            foreach (KeyValuePair<int, List<int>> kv in paym)
                foreach (int m in kv.Value)
                {
                    months.Add(new int[] { 1, kv.Key, m, 1 });
                    // Months are deduplicated across seats, so two seats paying the same month put
                    // that month into md once.
                    if (!paidMbis.Contains(m)) paidMbis.Add(m);
                }
            foreach (KeyValuePair<int, List<int>> kv in payArr)
                foreach (int m in kv.Value)
                {
                    months.Add(new int[] { 1, kv.Key, m, 2 });
                    if (!oweMbis.Contains(m)) oweMbis.Add(m);
                    // A month with no entry in perMonth is logged with fee 0.
                    double f = perMonth.ContainsKey(kv.Key) && perMonth[kv.Key].ContainsKey(m) ? perMonth[kv.Key][m] : 0;
                    // Owed seat months are logged as type 12 for cars and type 13 for bikes, with
                    // the seat tag and the ROC year-month.
                    logs.Add(new object[] { isCar ? 12 : 13, (int)Math.Round(f), SqliteFunc.GetSeatTagFormID(kv.Key) + " " + SqlFunc.MBiToRocYM(m) });
                }
            if (hde != 0) logs.Add(new object[] { 1, hde, SaveHdeNote(what, hde, pay, "") });
            paidMbis.Sort();
            oweMbis.Sort();
            // Seat numbers come from element 1 of each chosen seat's arp, or "" when it is absent.
            List<string> snos = carItems.Values.Select(v => v.Length > 1 ? v[1] : "").ToList();

            cols["md"] = SqlFunc.MbisToString(paidMbis);
            cols["mn"] = SqlFunc.MBiToString(paidMbis);
            cols["mm"] = SqlFunc.MbisToString(oweMbis);
            cols["rm"] = owe.ToString();
            cols["snoi"] = b[8];
            cols["sno"] = string.Join(",", snos);
            cols["gold"] = pay;
            cols["hde"] = hde;
            // typeFees fills five slots, mp1 to mp5.
            for (int i = 0; i < 5; i++) cols["mp" + (i + 1)] = typeFees[i];
            string[] cheque = bank ? new string[] { "", "" } : SaveCheque(6, 7, cols["vtime"].ToString());
            bool fake = cheque[0].Length > 0;
            // A cheque adds its number and date, sets ty to 5 and passes fake as true.
            if (fake)
            {
                cols["tno"] = cheque[0];
                cols["ttime"] = cheque[1];
                cols["ty"] = 5;
            }
            return SqliteFunc.SaveInComeAcc(cols, months, logs, hde, fake);
        }

        /// <summary>
        /// Modes 3 and 9: an amount for the income item chosen on the kind buttons. For a household,
        /// an item ticked as a temporary receipt (暫收款) is kept as one. A cheque (mode 3) waits.
        /// </summary>
        private int SaveOtherAcc()
        {
            int hhni;
            Dictionary<string, object> cols = SaveCols(false, out hhni);
            if (cols == null) return -1;
            bool bank = p1Mode == 9;
            // ino takes p1Opt4 only when p1OptOtherNo is above 0; otherwise it is 0.
            cols["ino"] = p1OptOtherNo > 0 ? p1Opt4 : 0;
            cols["iname"] = bank ? txsP1[41].Text : txsP1[15].Text;
            cols["note"] = bank ? txsP1[42].Text.Trim() : txsP1[16].Text.Trim();
            cols["gold"] = SqlFunc.GetNumIntNoErr(bank ? txsP1[43].Text : txsP1[17].Text);
            bool tmp = false;
            // The entry is marked as a temporary receipt only with both a household and an item,
            // when that item's setting is "1". This is the same flag FormCfgTmpBill ticks.
            if (hhni >= 0 && p1OptOtherNo > 0)
            {
                Dictionary<int, string[]> tmpKinds = SqliteFunc.GetCfgTmpBill();
                tmp = tmpKinds.ContainsKey(p1OptOtherNo) && tmpKinds[p1OptOtherNo][1] == "1";
            }
            cols["istmp"] = tmp ? 1 : 0;
            string[] cheque = bank ? new string[] { "", "" } : SaveCheque(19, 20, cols["vtime"].ToString());
            bool fake = cheque[0].Length > 0;
            if (fake)
            {
                cols["tno"] = cheque[0];
                cols["ttime"] = cheque[1];
                cols["ty"] = 5;
            }
            // No month rows or logs are written, and the balance change is 0.
            return SqliteFunc.SaveInComeAcc(cols, new List<int[]>(), new List<object[]>(), 0, fake);
        }

        /// <summary>
        /// Mode 4 voids a receipt number; mode 5 files a zero-amount note (for a household if one is
        /// typed). Neither carries money.
        /// </summary>
        private int SaveNoteAcc()
        {
            int hhni;
            Dictionary<string, object> cols = SaveCols(false, out hhni);
            if (cols == null) return -1;
            // Notes carry no money, so gold is forced to 0.
            cols["gold"] = 0;
            // Only mode 5 stores a note. A void (mode 4) stores just the shared columns from
            // SaveCols.
            if (p1Mode == 5) cols["note"] = txsP1[FormInComeMain_TX49].Text.Trim();
            return SqliteFunc.SaveInComeAcc(cols, new List<int[]>(), new List<object[]>(), 0, false);
        }
        #endregion
    }
}
