/*
 * Drives the panel-1 option buttons of the income form and two pop-up editors, one for the five
 * saved payee names and one for picking a run of months. Panel1ManShow and Panel1BankShow fill
 * button slots 7-11 and 40-44 from SqliteFunc according to p1Main, and Panel1AllHide resets the
 * panel. In this file the pop-up panels are never toggled through Visible: they are shown by
 * moving them to an on-screen point and hidden by moving them to x 10000. Month picks live in
 * hmTool; BnAccMonth forwards each toggle to it and, on confirmation, copies the chosen range into
 * txsP1[4] and txsP1[30] and marks bnsP1[13] and bnsP1[46]. InitMans and InitMonth must run before
 * their panels are shown, because they create the arrays the handlers index into.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormInComeMain : Form
    {
        /// <summary>
        /// Resets panel 1 by hiding every optional button and text box. Indices left out of these
        /// lists (buttons 0-4, 16-17; text boxes 0, 28, 31, 33-36, 45, 50-51) keep their current
        /// visibility. Panel1ManShow hides a payee button itself when its name is empty.
        /// </summary>
        private void Panel1AllHide()
        {
            // The text of txsP1[3] and the children of panelCars are discarded, not just hidden,
            // so showing them again does not bring back earlier content.
            txsP1[3].Text = "";
            panelCars.Controls.Clear();
            panelCars.Hide();

            bnsP1[5].Visible = false;
            bnsP1[6].Visible = false;
            bnsP1[7].Visible = false;
            bnsP1[8].Visible = false;
            bnsP1[9].Visible = false;
            bnsP1[10].Visible = false;
            bnsP1[11].Visible = false;
            bnsP1[12].Visible = false;
            bnsP1[13].Visible = false;
            bnsP1[14].Visible = false;
            bnsP1[15].Visible = false;

            bnsP1[18].Visible = false;
            bnsP1[19].Visible = false;
            bnsP1[20].Visible = false;
            bnsP1[21].Visible = false;
            bnsP1[22].Visible = false;
            bnsP1[23].Visible = false;
            bnsP1[24].Visible = false;
            bnsP1[25].Visible = false;
            bnsP1[26].Visible = false;
            bnsP1[27].Visible = false;
            bnsP1[28].Visible = false;
            bnsP1[29].Visible = false;
            bnsP1[30].Visible = false;
            bnsP1[31].Visible = false;
            bnsP1[32].Visible = false;
            bnsP1[33].Visible = false;
            bnsP1[34].Visible = false;
            bnsP1[35].Visible = false;
            bnsP1[36].Visible = false;

            bnsP1[37].Visible = false;
            bnsP1[38].Visible = false;
            bnsP1[39].Visible = false;

            bnsP1[40].Visible = false;
            bnsP1[41].Visible = false;
            bnsP1[42].Visible = false;
            bnsP1[43].Visible = false;
            bnsP1[44].Visible = false;
            bnsP1[45].Visible = false;
            bnsP1[46].Visible = false;
            bnsP1[47].Visible = false;
            bnsP1[48].Visible = false;

            txsP1[1].Visible = false;
            txsP1[2].Visible = false;
            txsP1[3].Visible = false;
            txsP1[4].Visible = false;
            txsP1[5].Visible = false;

            txsP1[6].Visible = false;
            txsP1[7].Visible = false;
            txsP1[8].Visible = false;
            txsP1[9].Visible = false;
            txsP1[10].Visible = false;

            txsP1[11].Visible = false;
            txsP1[12].Visible = false;
            txsP1[13].Visible = false;
            txsP1[14].Visible = false;
            txsP1[15].Visible = false;

            txsP1[16].Visible = false;
            txsP1[17].Visible = false;
            txsP1[18].Visible = false;
            txsP1[19].Visible = false;
            txsP1[20].Visible = false;

            txsP1[21].Visible = false;
            txsP1[22].Visible = false;
            txsP1[23].Visible = false;
            txsP1[24].Visible = false;
            txsP1[25].Visible = false;

            txsP1[26].Visible = false;
            txsP1[27].Visible = false;
            txsP1[29].Visible = false;
            txsP1[30].Visible = false;
            txsP1[32].Visible = false;

            txsP1[37].Visible = false;
            txsP1[38].Visible = false;
            txsP1[39].Visible = false;
            txsP1[40].Visible = false;
            txsP1[41].Visible = false;

            txsP1[42].Visible = false;
            txsP1[43].Visible = false;
            txsP1[44].Visible = false;

            txsP1[46].Visible = false;
            txsP1[47].Visible = false;
            txsP1[48].Visible = false;
            txsP1[49].Visible = false;
            txsP1[52].Visible = false;
        }

        /// <summary>
        /// Fills bank slots 0-4 (buttons 40-44) from stored bank entries and re-marks a kept
        /// selection; only acts when p1Main is 1.
        /// </summary>
        private void Panel1BankShow(bool isUseKeep = false)
        {
            // In any other main mode the bank buttons are left exactly as they are.
            if (p1Main != 1) return;
            // With isUseKeep the selection saved in p1Opt2BkBank is restored; otherwise -1 is
            // stored, meaning no bank is selected.
            if (isUseKeep)
            {
                p1Opt2Bank = p1Opt2BkBank;
            }
            else
            {
                p1Opt2Bank = -1;
            }
            // Keys are slot numbers 0-4; each value is an array whose element 1 is the label, and
            // the whole array is handed to the button through SetArp.
            Dictionary<int, string[]> mans = SqliteFunc.GetInComeBanks();
            for(int f = 0; f < 5; f++)
            {
                // A slot with no entry in the dictionary is hidden and skipped.
                if (!mans.ContainsKey(f))
                {
                    bnsP1[40 + f].Visible = false; 
                    continue;
                }

                // An entry whose label is empty is also hidden, so only named banks appear.
                if (mans[f][1].Length > 0)
                {
                    bnsP1[40 + f].SetLabel(mans[f][1], Color.FromArgb(255, 61, 93, 101), 14);
                    bnsP1[40 + f].Visible = true;
                    bnsP1[40 + f].SetArp(mans[f]);
                }
                else
                {
                    bnsP1[40 + f].Visible = false;
                }
            }
            // Only the restored slot is marked; with -1 no bank button is marked here.
            if(p1Opt2Bank >= 0) bnsP1[40 + p1Opt2Bank].SetOpted();

            // Slot 4 is then forced visible even when its name is empty, and is hidden only when
            // p1Mode is 9; this reads mans[4] directly, so GetInComeBanks must return key 4 or the
            // Dictionary indexer throws KeyNotFoundException.
            bnsP1[44].Visible = true;
            bnsP1[44].SetArp(mans[4]);
            if (p1Mode == 9) bnsP1[44].Visible = false;
        }

        /// <summary>
        /// Fills payee slots 0-4 (buttons 7-11) from the stored payee names and re-marks a kept
        /// selection; only acts when p1Main is 0.
        /// </summary>
        private void Panel1ManShow(bool isUseKeep = false)
        {
            // Payee buttons belong to main mode 0; in other modes nothing changes.
            if (p1Main != 0) return;
            if(isUseKeep)
            {
                // isUseKeep restores the choice saved in p1Opt2Bk; otherwise the selection is
                // cleared to -1.
                p1Opt2 = p1Opt2Bk;
            }
            else
            {
                p1Opt2 = -1;
            }
            // The loop reads indices 0-4, so the returned array must hold at least five names.
            string[] mans = SqliteFunc.GetInComeMainMans();
            for(int f = 0; f < 5; f++)
            {
                // An empty name hides its button.
                if (mans[f].Length > 0)
                {
                    bnsP1[7 + f].SetLabel(mans[f], Color.FromArgb(255, 61 , 93, 101), 14);
                    bnsP1[7+f].Visible = true;
                    // The argument array is the slot index as text plus the name, e.g. slot 2
                    // gives {"2", name}.
                    bnsP1[7+f].SetArp(new string[] { f.ToString(), mans[f] });
                    // Every shown payee button is cleared before the kept one is re-marked below,
                    // so at most one shown payee button ends up selected.
                    bnsP1[7 + f].SetOptNot();
                }
                else
                {
                    bnsP1[7 + f].Visible = false;
                }

            }
            if(p1Opt2 >= 0) bnsP1[7+p1Opt2].SetOpted();
        }

        /// <summary>
        /// Builds the payee editor panel: one confirm button and five entry boxes, one per payee
        /// slot.
        /// </summary>
        private void InitMans()
        {
            bnsMans = new ImgBn[1];
            // ResBox is also used by InitMonth, so it is cleared first; buttons are registered
            // with ImgBnAdd, images are loaded from the named archive by ImgBnRun, and ImgBnInit
            // finishes them, in that order.
            ResBox.Clear();
            bnsMans[0] = new ImgBn("hint_a1", new Size(130, 40), new Point(46, 293));
            // The tag "0" comes back as t in BnAccMans, which does not use it.
            bnsMans[0].SetEvent(BnAccMans, 0.ToString());
            ResBox.ImgBnAdd(ref bnsMans[0]);
            ResBox.ImgBnRun("2mans.zip");

            ResBox.ImgBnInit();
            this.panelMans.Controls.Add(bnsMans[0]);


            // The five boxes sit 49 px apart from y 99 downward; the first takes its y from
            // FormInComeMain_TX50.
            txsMans = new TextBox[5];
            txsMans[0] = ToolUI.MakeTextBox(new Size(150, 1), new Point(36, FormInComeMain_TX50), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 8, 1, 1);
            txsMans[1] = ToolUI.MakeTextBox(new Size(150, 1), new Point(36, 99), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 8, 2, 1);
            txsMans[2] = ToolUI.MakeTextBox(new Size(150, 1), new Point(36, 148), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 8, 3, 1);
            txsMans[3] = ToolUI.MakeTextBox(new Size(150, 1), new Point(36, 197), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 8, 4, 1);
            txsMans[4] = ToolUI.MakeTextBox(new Size(150, 1), new Point(36, 246), Color.FromArgb(255, 0, 0, 0), Color.FromArgb(255, 226, 226, 226), 14, 1, false, false, 2, 8, 5, 1);
            // Each box shares the form's Enter-key handler.
            txsMans[0].KeyDown += FormInComeMain_EnterKeyDown;
            txsMans[1].KeyDown += FormInComeMain_EnterKeyDown;
            txsMans[2].KeyDown += FormInComeMain_EnterKeyDown;
            txsMans[3].KeyDown += FormInComeMain_EnterKeyDown;
            txsMans[4].KeyDown += FormInComeMain_EnterKeyDown;

            this.panelMans.Controls.Add(txsMans[0]);
            this.panelMans.Controls.Add(txsMans[1]);
            this.panelMans.Controls.Add(txsMans[2]);
            this.panelMans.Controls.Add(txsMans[3]);
            this.panelMans.Controls.Add(txsMans[4]);
        }

        /// <summary>
        /// Saves the five payee boxes as a whole and, on success, rebuilds the payee buttons and
        /// hides the editor.
        /// </summary>
        private void BnAccMans(string t, string arp)
        {
            // Box i becomes payee slot i, so the saved order matches the button order 7-11.
            string[] txt = new string[5];
            txt[0] = txsMans[0].Text;
            txt[1] = txsMans[1].Text;
            txt[2] = txsMans[2].Text;
            txt[3] = txsMans[3].Text;
            txt[4] = txsMans[4].Text;

            // A negative result from SaveInComeMainMans counts as failure; the message says saving
            // the edited payees failed, and the panel stays on screen with the typed text kept.
            if(SqliteFunc.SaveInComeMainMans(txt) < 0 )
            {
                MessageBox.Show("編輯收款人存檔失敗!!");
            }
            else
            {
                // On success the buttons are rebuilt from storage with the earlier choice p1Opt2Bk
                // restored (no change unless p1Main is 0), then the panel is moved off-screen.
                Panel1ManShow(true);
                this.panelMans.Location = new Point(10000, 0);
            }
        }



        /// <summary>
        /// Reloads the stored names into the boxes on every opening, so unsaved edits from an
        /// earlier opening are dropped, then moves the panel on screen above its siblings.
        /// </summary>
        private void PMansShow()
        {
            string[] mans = SqliteFunc.GetInComeMainMans();
            txsMans[0].Text = mans[0];
            txsMans[1].Text = mans[1];
            txsMans[2].Text = mans[2];
            txsMans[3].Text = mans[3];
            txsMans[4].Text = mans[4];
            this.panelMans.Location = new Point(849, 348);
            this.panelMans.BringToFront();
        }








        /// <summary>
        /// Builds the month picker: a close button, year back and forward buttons, twelve month
        /// toggles and a confirm button, plus three text boxes.
        /// </summary>
        private void InitMonth()
        {
            // Index 0 closes, 1 and 2 step the year, 3-14 are the months and 15 confirms;
            // BnAccMonth switches on these same numbers.
            bnsMonth = new ImgBn[16];
            ResBox.Clear();
            bnsMonth[0] = new ImgBn("public_b1b", new Size(50, 28), new Point(376, 1));
            bnsMonth[1] = new ImgBn("month_a1", new Size(60, 44), new Point(92, 21));
            bnsMonth[2] = new ImgBn("month_a2", new Size(60, 44), new Point(275, 21));

            // Months form two rows of six, x from 31 in 61 px steps; button 3+f stands for hmTool
            // month index f.
            bnsMonth[3] = new ImgBn("month_b1", new Size(60, 48), new Point(31, 124));
            bnsMonth[4] = new ImgBn("month_b2", new Size(60, 48), new Point(92, 124));
            bnsMonth[5] = new ImgBn("month_b3", new Size(60, 48), new Point(153, 124));
            bnsMonth[6] = new ImgBn("month_b4", new Size(60, 48), new Point(214, 124));
            bnsMonth[7] = new ImgBn("month_b5", new Size(60, 48), new Point(275, 124));
            bnsMonth[8] = new ImgBn("month_b6", new Size(60, 48), new Point(336, 124));

            bnsMonth[9] = new ImgBn("month_b7", new Size(60, 48), new Point(31, 173));
            bnsMonth[10] = new ImgBn("month_b8", new Size(60, 48), new Point(92, 173));
            bnsMonth[11] = new ImgBn("month_b9", new Size(60, 48), new Point(153, 173));
            bnsMonth[12] = new ImgBn("month_b10", new Size(60, 48), new Point(214, 173));
            bnsMonth[13] = new ImgBn("month_b11", new Size(60, 48), new Point(275, 173));
            bnsMonth[14] = new ImgBn("month_b12", new Size(60, 48), new Point(336, 173));
            bnsMonth[15] = new ImgBn("hint_a1", new Size(130, 40), new Point(266, 265));






            // Each button's tag is its own array index as text, which BnAccMonth parses back with
            // Convert.ToInt32.
            bnsMonth[0].SetEvent(BnAccMonth, 0.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[0]);
            bnsMonth[1].SetEvent(BnAccMonth, 1.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[1]);
            bnsMonth[2].SetEvent(BnAccMonth, 2.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[2]);

            bnsMonth[3].SetEvent(BnAccMonth, 3.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[3]);
            bnsMonth[4].SetEvent(BnAccMonth, 4.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[4]);
            bnsMonth[5].SetEvent(BnAccMonth, 5.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[5]);
            bnsMonth[6].SetEvent(BnAccMonth, 6.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[6]);
            bnsMonth[7].SetEvent(BnAccMonth, 7.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[7]);
            bnsMonth[8].SetEvent(BnAccMonth, 8.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[8]);

            bnsMonth[9].SetEvent(BnAccMonth, 9.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[9]);
            bnsMonth[10].SetEvent(BnAccMonth, 10.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[10]);
            bnsMonth[11].SetEvent(BnAccMonth, 11.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[11]);
            bnsMonth[12].SetEvent(BnAccMonth, 12.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[12]);
            bnsMonth[13].SetEvent(BnAccMonth, 13.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[13]);
            bnsMonth[14].SetEvent(BnAccMonth, 14.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[14]);
            bnsMonth[15].SetEvent(BnAccMonth, 15.ToString());
            ResBox.ImgBnAdd(ref bnsMonth[15]);
            // Images are loaded only after all sixteen buttons are registered, then finished by
            // ImgBnInit.
            ResBox.ImgBnRun("2month.zip");

            ResBox.ImgBnInit();

            this.panelMonth.Controls.Add(bnsMonth[0]);
            this.panelMonth.Controls.Add(bnsMonth[1]);
            this.panelMonth.Controls.Add(bnsMonth[2]);

            this.panelMonth.Controls.Add(bnsMonth[3]);
            this.panelMonth.Controls.Add(bnsMonth[4]);
            this.panelMonth.Controls.Add(bnsMonth[5]);
            this.panelMonth.Controls.Add(bnsMonth[6]);
            this.panelMonth.Controls.Add(bnsMonth[7]);
            this.panelMonth.Controls.Add(bnsMonth[8]);

            this.panelMonth.Controls.Add(bnsMonth[9]);
            this.panelMonth.Controls.Add(bnsMonth[10]);
            this.panelMonth.Controls.Add(bnsMonth[11]);
            this.panelMonth.Controls.Add(bnsMonth[12]);
            this.panelMonth.Controls.Add(bnsMonth[13]);
            this.panelMonth.Controls.Add(bnsMonth[14]);

            this.panelMonth.Controls.Add(bnsMonth[15]);



            // txsMonth[0] shows the year and txsMonth[2] the number of picked months; txsMonth[1]
            // is not written in this file.
            txsMonth = new TextBox[3];
            txsMonth[0] = ToolUI.MakeTextBox(new Size(115, 1), new Point(156, 31), Color.FromArgb(255, 28, 96, 156), Color.FromArgb(255, 218, 218, 218), 18, 2, true, false, 2, 4, 0, 0);
            txsMonth[1] = ToolUI.MakeTextBox(new Size(100, 1), new Point(105, 260), Color.FromArgb(255, 28, 96, 156), Color.FromArgb(255, 232, 232, 232), 14, 1, true, false, 0, 9, 0, 0);
            txsMonth[2] = ToolUI.MakeTextBox(new Size(100, 1), new Point(105, 288), Color.FromArgb(255, 240, 0, 0), Color.FromArgb(255, 232, 232, 232), 14, 1, true, false, 0, 9, 0, 0);

            this.panelMonth.Controls.Add(txsMonth[0]);
            this.panelMonth.Controls.Add(txsMonth[1]);
            this.panelMonth.Controls.Add(txsMonth[2]);

            // Month buttons become on/off toggles with an empty red label, which P1MonthShow later
            // fills for locked months.
            for (int f = 0; f < 12; f++)
            {
                bnsMonth[3 + f].SetOnOff();
                
                bnsMonth[3 + f].SetLabel("", Color.Red, 10);
                bnsMonth[3 + f].SetLabelText("", new Point(0, 10));
            }
        }

        /// <summary>
        /// Handles every month-picker button; t is the tag set in InitMonth, and arp is not used.
        /// </summary>
        private void BnAccMonth(string t, string arp)
        {
            switch(Convert.ToInt32(t))
            {
                // Closing hides the panel and sets bnsP1[13] and bnsP1[46] by whether any month is
                // picked, but skips the consecutive-month check and leaves txsP1[4] and txsP1[30]
                // unchanged.
                case 0:
                    this.panelMonth.Location = new Point(10000, 0);
                    if(hmTool.GetMonthCount() > 0)
                    {
                        bnsP1[13].SetOpted();
                        bnsP1[46].SetOpted();
                    }                       
                    else
                    {
                        bnsP1[13].SetOptNot();
                        bnsP1[46].SetOptNot();
                    }
                        
                    break;
                // Year steps change hmTool's current year and redraw, so the month states shown
                // are those of the new year.
                case 1:
                    hmTool.LastYear();
                    P1MonthShow();
                    break;
                case 2:
                    hmTool.NextYear();
                    P1MonthShow();
                    break;
                // Cases 3-14 map button t to month index t - 3 (button 7 gives month 4), pass the
                // button's new on/off state, and refresh the picked count.
                case 3:
                    hmTool.OptMonth(0, bnsMonth[3].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 4:
                    hmTool.OptMonth(1, bnsMonth[4].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 5:
                    hmTool.OptMonth(2, bnsMonth[5].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 6:
                    hmTool.OptMonth(3, bnsMonth[6].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 7:
                    hmTool.OptMonth(4, bnsMonth[7].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 8:
                    hmTool.OptMonth(5, bnsMonth[8].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 9:
                    hmTool.OptMonth(6, bnsMonth[9].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 10:
                    hmTool.OptMonth(7, bnsMonth[10].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 11:
                    hmTool.OptMonth(8, bnsMonth[11].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 12:
                    hmTool.OptMonth(9, bnsMonth[12].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 13:
                    hmTool.OptMonth(10, bnsMonth[13].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                case 14:
                    hmTool.OptMonth(11, bnsMonth[14].GetOnOffState());
                    txsMonth[2].Text = hmTool.GetMonthCount().ToString();
                    break;
                // Confirm requires the picked months to be consecutive; otherwise the message says
                // so and the panel stays open.
                case 15:
                    if(!hmTool.IsSerialMonth())
                    {
                        MessageBox.Show("點選月份必須為連續!!");
                    }
                    else
                    {
                        // Both range boxes are emptied first, so they stay empty when no month is
                        // picked.
                        txsP1[4].Text = "";
                        txsP1[30].Text = "";
                        this.panelMonth.Location = new Point(10000, 0);
                        PreviewAcc();
                        if (hmTool.GetMonthCount() > 0)
                        {
                            bnsP1[13].SetOpted();
                            bnsP1[46].SetOpted();
                            // The same GetOptedRocM text goes into both boxes, keeping them in
                            // step.
                            txsP1[4].Text = hmTool.GetOptedRocM();
                            txsP1[30].Text = hmTool.GetOptedRocM();
                        }
                        else
                        {
                            bnsP1[13].SetOptNot();
                            bnsP1[46].SetOptNot();
                        }                    
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Refreshes and opens the month picker for the current account; also used to redraw it
        /// after a year step.
        /// </summary>
        private void P1MonthShow()
        {
            // PreviewAcc runs before the check below, so it runs even when the picker is not
            // opened.
            PreviewAcc();
            // With an empty hhnNow the alert asks for the account number first, and the panel is
            // neither filled nor shown.
            if (hhnNow == "") {
                FormAlert.Show("請先填寫戶號!!", true);
                return;
            }
            
            this.txsMonth[0].Text = hmTool.GetYearNow().ToString();
            this.txsMonth[2].Text = hmTool.GetMonthCount().ToString(); 
            // GetMonthState gives one code per month of the shown year, read for indices 0-11.
            int[] state = hmTool.GetMonthState();
            for (int f = 0; f < 12; f++)
            {
                // Code -1 locks the button in its base look, labels it 已繳 (paid) in red and leaves
                // it unselected.
                if(state[f] == -1)
                {
                    bnsMonth[3 + f].SetHoldBaseMode(true);
                    bnsMonth[3 + f].SetLabelText("已繳");
                    bnsMonth[3 + f].SetOptNot();
                    bnsMonth[3 + f].SetLabelColor(Color.FromArgb(255, 255, 0, 0));
                }
                else if (state[f] == 0)
                {
                    bnsMonth[3 + f].SetHoldBaseMode(false);
                    bnsMonth[3 + f].SetLabelText("");
                    bnsMonth[3 + f].SetOptNot();
                    bnsMonth[3 + f].SetLabelColor(Color.FromArgb(255, 255, 0, 0));
                }
                else if (state[f] == 1)
                {
                    bnsMonth[3 + f].SetHoldBaseMode(false);
                    bnsMonth[3 + f].SetLabelText("");
                    bnsMonth[3 + f].SetOpted();
                    bnsMonth[3 + f].SetLabelColor(Color.FromArgb(255, 255, 0, 0));
                }
                else if (state[f] == 2)
                {
                    bnsMonth[3 + f].SetHoldBaseMode(true);
                    bnsMonth[3 + f].SetLabelText("絀額");
                    bnsMonth[3 + f].SetOptNot();
                    bnsMonth[3 + f].SetLabelColor(Color.FromArgb(255, 146, 32, 214));
                }
                else if (state[f] == 3)
                {
                    bnsMonth[3 + f].SetHoldBaseMode(true);
                    bnsMonth[3 + f].SetLabelText("絀額");
                    bnsMonth[3 + f].SetOptNot();
                    bnsMonth[3 + f].SetLabelColor(Color.FromArgb(255, 146, 32, 214));
                }
            }
            // Moving the panel to this point is what makes it visible.
            this.panelMonth.Location = new Point(746, 356);
            this.panelMonth.BringToFront();
        }

    }
}
