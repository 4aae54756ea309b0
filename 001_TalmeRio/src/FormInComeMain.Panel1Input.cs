/*
 * Handles input on the income entry panel (panel1): choosing its mode, filtering keystrokes,
 * tidying date fields when they lose focus, and dispatching its button clicks. `BnAccP1` receives
 * each button's index as a string and either changes shared state (`p1Opt2`, `p1Opt3`,
 * `p1Opt2Bank`, `p1KindPageNow`, `isClickMonth`) or calls into the rest of the form. Tab-style
 * buttons call `Panel1SetMode`, which hides everything, records the mode in `p1Mode` and then
 * shows, unlocks and clears only the fields that mode uses. Modes 0–5 share one color and call
 * `Panel1ManShow` (mode 4 excepted); modes 6–9 share another and call `Panel1BankShow`. Other
 * handlers read `p1Mode` and `p1Main` to pick where a tip appears and where Enter moves focus. The
 * panel and the form are hidden by moving them to x = 10000.
 */
using SkiaSharp;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Policy;
using System.Windows.Forms;

namespace TalmeRio {
  public partial class FormInComeMain : Form {
    /// <summary>
    /// Indices into `bnsP1`, dispatched in `BnAccP1`. `P_BT_P1_MIN` and `P_BT_P1_CAL_SHOW` are both
    /// 0. `P_BT_P1_1ST` is 1, which also equals `P_BT_P1_MIN + 1`. `P_BT_P1_MIN` and `P_BT_P1_1ST +
    /// n` also serve as panel mode numbers 0–9, so a mode value and a button index can coincide.
    /// Most buttons are addressed as `P_BT_P1_MIN + n` rather than by name, so check both forms
    /// before reusing a number.
    /// </summary>
    const int P_BT_P1_MIN= 0,P_BT_P1_1ST = 1, P_BT_P1_CAL_SHOW = 0, P_BT_P1_PMNO_SHOW = 12, P_BT_P1_MONTH_SHOW = 13, P_BT_P1_OPT2_1= 7,P_BT_P1_OPT2_2 = 8, P_BT_P1_OPT2_3 = 9,
      P_BT_P1_OPT2_4 = 10, P_BT_P1_OPT2_5 = 11, P_BT_P1_OPT3_1 = 20, P_BT_P1_OPT3_2 = 21, P_BT_P1_OPT3_3 = 22, P_BT_P1_OPT3_4 = 23, P_BT_KIND_1 = 35, P_BT_KIND_2 = 36, P_BT_KIND_3 = 37,
      P_BT_KIND_CFG = 38, P_BT_TMPCFG_SHOW = 39, P_BT_P1_OPT2BANK_CASH = 40, P_BT_P1_OPT2BANK_TRANSFER = 41, P_BT_P1_OPT2BANK_CHECK = 42, P_BT_P1_OPT2BANK_SAVING = 43, P_BT_P1_OPT2BANK_OTHER = 44, 
      P_BT_OPEN_BANK_PANEL = 45, P_BT_P1_OPT3_5 = 24,P_BT_P1_OPT3_6 = 25, P_BT_P1_OPT3_7 = 26,P_BT_P1_OPT3_8 = 27, P_BT_P1_OPT3_9 = 28, P_BT_P1_OPT3_10 = 29, P_BT_P1_OPT3_11 = 30, P_BT_P1_OPT3_12 = 31, P_BT_P1_OPT3_13 = 32,
      P_BT_P1_OPT3_14 = 33, P_BT_P1_OPT3_15 = 34,P_BT_TP1_MONTH_SHOW=46;
    /// <summary>
    /// Indices into `txsP1`. Text boxes are also addressed as `P_TX_P1_0 + n` (n = 1..10) and
    /// through the `FormInComeMain_TX50/51/52` indices. Any new index must not collide with these.
    /// </summary>
    const int P_TX_P1_0 = 0, P_TX2 = 2, P_TX7 = 7, P_TX9 = 9, P_TX10 = 10,P_TX13=13,P_TX14=14,P_TX15=15, P_TX16 = 16, P_TX17 = 17, P_TX18 = 18, P_TX19 = 19,P_TX20=20,P_TX_CAR_SHOW = 46, P_TX_CAR3_SHOW = 47, P_TX21 = 21, P_TX22 = 22,
    P_TX23=23, P_TX25 = 25, P_TX26 = 26, P_TX27 = 27,P_TX29=29,P_TX30=30,P_TX32 = 32, P_TX_BIG1 = 49, P_TX_BIG3 = 51, P_TX39 = 39, P_TX40 = 40, P_TX41 = 41, P_TX42 = 42, P_TX43 = 43, P_TX44 = 44,
    P_TX48=48;
    /// <summary>
    /// Runs on every key release in the bank code box and only queries once the text is exactly 4
    /// characters long. With one match, the house tag is filled into `P_TX29`. With several
    /// matches, it shows an alert listing them all. With no match, nothing happens.
    /// </summary>
    private void FormInComeMainBankCodeNo_KeyUp(object sender,KeyEventArgs e) {

      string sNo = txsP1[P_TX26].Text;

      if(sNo.Length==4) {
        var lis = SqliteFunc.GetHouseTagFromBankNo5(sNo);

        if(lis.Count==1) {
          txsP1[P_TX29].Text = lis[0];
        }else if(lis.Count >1) {
          // Builds the alert text, e.g. matches `{"A1","B2"}` give a first line, then `A1,B2`,
          // then a count line saying 2.
          string str = "符合匯款帳號末4碼戶號:\r\n" + lis[0];
          for(int i = 1; i < lis.Count; i++) {
            str += "," + lis[i];
          }
          str += "\r\n共 " + lis.Count.ToString() + " 筆";
          FormAlert.ShowMsg(str,true);
        }
      }
    }
    /// <summary>
    /// Clicking the month key clears the flag that the month-show buttons (13 and 46) set to true.
    /// </summary>
    private void FormInComeMainMonthKey_Click(object sender,EventArgs e) {
      isClickMonth = false;
    }
    /// <summary>
    /// Losing focus commits the month selection first, so that `PreviewAcc` sees it.
    /// </summary>
    private void FormInComeMain_LostFocus(object sender,EventArgs e) {
      OptMonthAcc();
      PreviewAcc();
    }
    /// <summary>
    /// These two date boxes use the `BeRocYMDNormal` conversion. The other date boxes in this file
    /// use `BeRocYMDNotNull`.
    /// </summary>
    private void FormInComeMainTTime_Leave(object sender,EventArgs e) {
      txsP1[P_TX7].Text  = SqlFunc.BeRocYMDNormal(txsP1[P_TX7].Text);
    }
    private void FormInComeMainTTime2_Leave(object sender,EventArgs e) {
      txsP1[P_TX20].Text = SqlFunc.BeRocYMDNormal(txsP1[P_TX20].Text);
    }
    private void FormInComeMainHhn_Leave(object sender,EventArgs e) {
      PreviewAcc();
    }
    /// <summary>
    /// Only this date box, `P_TX25` and the house box refresh the preview on leave; the other date
    /// boxes just reformat their text.
    /// </summary>
    private void FormInComeMainVtime_Leave(object sender,EventArgs e) {
      txsP1[P_TX2].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX2].Text);
      PreviewAcc();
    }
    private void FormInComeMainVtime2_Leave(object sender,EventArgs e) {
      txsP1[P_TX14].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX14].Text);
    }
    private void FormInComeMainVtime3_Leave(object sender,EventArgs e) {
      txsP1[P_TX22].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX22].Text);
    }
    private void FormInComeMainVtime4_Leave(object sender,EventArgs e) {
      txsP1[P_TX48].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX48].Text);
    }
    private void FormInComeMainTFTime_Leave(object sender,EventArgs e) {
      txsP1[P_TX25].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX25].Text);
      PreviewAcc();
    }
    private void FormInComeMainTFTime2_Leave(object sender,EventArgs e) {
      txsP1[P_TX39].Text = SqlFunc.BeRocYMDNotNull(txsP1[P_TX39].Text);
    }
    /// <summary>
    /// Toggles a car button and keeps the running count `carOptNumNow` in step. State 0 after the
    /// click means the car was just turned off.
    /// </summary>
    private void BnCarOptAcc(string t,string arp) {
      int i = Convert.ToInt32(t);
      if(carsBn[i].GetOnOffState()==0 ) {
        // At least one car must stay selected. If the count is 1, the button is re-selected and
        // the count stays 1, so clicking the last selected car has no effect.
        if(carOptNumNow == 1) {
          carsBn[i].SetOpted();
          return;
        } else {
          carOptNumNow--;
        }
      } else {
        carOptNumNow++;
      }
      // A negative result from `SetupOptMonth` aborts before the preview, leaving the count
      // already updated.
      if(NeedSetupOptMonth()) {
        int r = SetupOptMonth();
        if(r < 0) {
          return;
        }
      }
      PreviewCarAcc();
    }
    /// <summary>
    /// The first element of the clicked car button's argument list is parsed as an integer and
    /// passed to `GlobalState.ShowSeat`.
    /// </summary>
    private void BnCarAcc(string t,string arp) {

      string[] arps = carsShowBn[Convert.ToInt32(t)].GetArp();

      // Hides panel1 by moving it off-screen, and hides the tips along with it, before the seat
      // view opens.
      panel1.Location = new Point(10000, 0);
      TipsHide();

      GlobalState.ShowSeat(Convert.ToInt32(arps[0]));

    }
    private void FormInComeMain_Leave(object sender,EventArgs e) {

      TipsHide();


    }

    /// <summary>
    /// Places a tip next to the panel depending on the current mode. Tip 0 goes at y = 438 for
    /// modes 0 and 6. Tip 1 goes at y = 455 for modes 1, 2, 7 and 8. Other modes show no tip.
    /// </summary>
    private void FormInComeMain_Click(object sender,EventArgs e) {

      if(p1Mode==0) {
        tips[0].Location = new Point(920, 438);
        tips[0].BringToFront();
      } else if(p1Mode==P_BT_P1_1ST || p1Mode == P_BT_P1_1ST+1 || p1Mode==P_BT_P1_1ST+6 || p1Mode == P_BT_P1_1ST+7) {
        tips[1].Location = new Point(920, 455);
        tips[1].BringToFront();
      }else if(p1Mode==P_BT_P1_1ST+5) {
        tips[0].Location = new Point(920, 438);
        tips[0].BringToFront();
      }

    }
    /// <summary>
    /// Central click handler for panel1, where `t` is the button index as a string. Tabs 1–4 open
    /// mode n−1 when `p1Main` is 0, and mode n+5 otherwise (e.g. button 3 gives mode 2 or mode 8).
    /// Tabs 5 and 6 always open modes 4 and 5. Every mode change passes `optMBKeep` = true.
    /// </summary>
    private void BnAccP1(string t,string arp) {
      switch(Convert.ToInt32(t)) {
        case P_BT_P1_CAL_SHOW:
          panel1.Location = new Point(10000, 0);
          TipsHide();
          break;
        case P_BT_P1_MIN+1:
          if(p1Main == 0) {
            Panel1SetMode(P_BT_P1_MIN, true);
          } else {
            Panel1SetMode(P_BT_P1_1ST+5, true);
          }
          break;
        case P_BT_P1_MIN+2:
          if(p1Main == 0) {
            Panel1SetMode(P_BT_P1_1ST, true);
          } else {
            Panel1SetMode(P_BT_P1_1ST+6, true);
          }
          break;
        case P_BT_P1_MIN+3:
          if(p1Main == 0) {
            Panel1SetMode(P_BT_P1_1ST+1, true);
          } else {
            Panel1SetMode(P_BT_P1_1ST+7, true);
          }
          break;
        case P_BT_P1_MIN+4:
          if(p1Main == 0) {
            Panel1SetMode(P_BT_P1_1ST+2, true);
          } else {
            Panel1SetMode(P_BT_P1_1ST+8, true);
          }
          break;
        case P_BT_P1_MIN+5:
          Panel1SetMode(P_BT_P1_1ST+3, true);
          break;
        case P_BT_P1_MIN+6:
          Panel1SetMode(P_BT_P1_1ST + 4, true);
          break;
        //==============
        case P_BT_P1_OPT2_1:
          p1Opt2 = 0;
          break;
        case P_BT_P1_OPT2_2:
          p1Opt2 = 1;
          break;
        case P_BT_P1_OPT2_3:
          p1Opt2 = 2;
          break;
        case P_BT_P1_OPT2_4:
          p1Opt2 = 3;
          break;
        case P_BT_P1_OPT2_5:
          p1Opt2 = 4;
          break;
        //==============
        case P_BT_P1_PMNO_SHOW:
          PMansShow();
          break;
        // Same sequence as `P_BT_TP1_MONTH_SHOW` (46). The month selection is committed before the
        // month view opens, and `isClickMonth` is set to true until the month key click clears it.
        case P_BT_P1_MONTH_SHOW:
          TipsHide();
          OptMonthAcc();
          isClickMonth = true;
          P1MonthShow();
          break;
        // Buttons 14, 15, 47 and 48 all just refresh the preview. `Panel1SetMode` decides which of
        // them are visible.
        case P_BT_P1_MIN+14:
          PreviewAcc();
          break;
        case P_BT_P1_MIN+15:
          PreviewAcc();
          break;
        case P_BT_P1_MIN+16:           //存檔
          // A negative result leaves the panel as filled in. Otherwise the current mode is
          // re-entered, which clears the fields for the next entry.
          if(SavePAcc()<0)
            return;
          Panel1SetMode(p1Mode,true);
          break;
        // Hides the panel only when the save result is positive. A result of 0 leaves the panel
        // open and unchanged.
        case P_BT_P1_MIN+17:
          if(SavePAcc() > 0)
            panel1.Location = new Point(10000, 0);
          break;
        case P_BT_P1_MIN+18://刪除
          DelIncome();
          break;
        case P_BT_P1_MIN+19://房
          // `HhnAcc` must run first, because it is what `hhnNow` is read from. An empty tag or a
          // negative house id stops here without hiding the panel.
          HhnAcc();
          if(hhnNow.Length==0)
            return;
          int hhno = SqliteFunc.GetHouseIDFormTag(hhnNow);
          if(hhno < 0)
            return;
          panel1.Location = new Point(10000, 0);
          TipsHide();
          FormHouseAdd.ShowWindow(hhno);
          break;
        // Option group 3: buttons 20–34 map to `p1Opt3` = button − 20 (0–14). Each then calls
        // `BnOpt3Acc` to apply the choice.
        case P_BT_P1_OPT3_1:
          p1Opt3 = 0;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_2:
          p1Opt3 = 1;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_3:
          p1Opt3 = 2;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_4:
          p1Opt3 = 3;
          BnOpt3Acc();
          break;
        //==============
        case P_BT_P1_OPT3_5:
          p1Opt3 = 4;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_6:
          p1Opt3 = 5;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_7:
          p1Opt3 = 6;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_8:
          p1Opt3 = 7;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_9:
          p1Opt3 = 8;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_10:
          p1Opt3 = 9;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_11:
          p1Opt3 = 10;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_12:
          p1Opt3 = 11;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_13:
          p1Opt3 = 12;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_14:
          p1Opt3 = 13;
          BnOpt3Acc();
          break;
        case P_BT_P1_OPT3_15:
          p1Opt3 = 14;
          BnOpt3Acc();
          break;
        //==============
        case P_BT_KIND_1:
          p1KindPageNow = 0;
          SetKindBnInfo();
          break;
        case P_BT_KIND_2:
          p1KindPageNow = 1;
          SetKindBnInfo();
          break;
        case P_BT_KIND_3:
          p1KindPageNow = 2;
          SetKindBnInfo();
          break;
        case P_BT_KIND_CFG:
          FormCfgKind.ShowWindow(true);
          break;
        case P_BT_TMPCFG_SHOW:
          GlobalState.ShowCheque();
          break;
        //== Bank =============
        case P_BT_P1_OPT2BANK_CASH:
          p1Opt2Bank = 0;
          break;
        case P_BT_P1_OPT2BANK_TRANSFER:
          p1Opt2Bank = 1;
          break;
        case P_BT_P1_OPT2BANK_CHECK:
          p1Opt2Bank = 2;
          break;
        case P_BT_P1_OPT2BANK_SAVING:
          p1Opt2Bank = 3;
          break;
        case P_BT_P1_OPT2BANK_OTHER:
          p1Opt2Bank = 4;
          break;
        case P_BT_OPEN_BANK_PANEL:
          FormBank.ShowWindow();
          break;
        case P_BT_TP1_MONTH_SHOW:
          TipsHide();
          OptMonthAcc();
          isClickMonth = true;
          P1MonthShow();
          break;
        case P_BT_P1_MIN+47:
          PreviewAcc();
          break;
        case P_BT_P1_MIN+48:
          PreviewAcc();
          break;

        default:
          break;
      }
    }
//=========================
    private void FormInComeMain_OnlyNumKeyCanMinusPress(object sender,KeyPressEventArgs e) {
      // KeyPress filter: `(char)48`–`(char)57` are the digits `'0'`–`'9'` and `(char)8` is
      // Backspace. Setting `Handled` to true drops the typed character. This filter also allows
      // `'.'` and `'-'`, the same set as `OnlyNumBarKeyPress`.
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8 || e.KeyChar=='.' || e.KeyChar == '-') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_PureNumKeyPress(object sender,KeyPressEventArgs e) {
      // Digits and Backspace only: no sign and no decimal point.
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8) {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_OnlyNumKeyPress(object sender,KeyPressEventArgs e) {
      // Digits, Backspace and `'.'`; a minus sign is rejected.
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8 || e.KeyChar == '.') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_OnlyNumBarKeyPress(object sender,KeyPressEventArgs e) {
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8 || e.KeyChar=='.' || e.KeyChar=='-') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_OnlyNumBarNoDotKeyPress(object sender,KeyPressEventArgs e) {
      // Digits, Backspace and `'-'`, but no decimal point.
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8  || e.KeyChar == '-') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_OnlyEngNumKeyPress(object sender,KeyPressEventArgs e) {
      // ASCII letters, digits, Backspace, `'-'`, `'.'` and `'/'`. `OnlyEngNumSlashKeyPress` below
      // accepts the same set.
      if((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == (char)8 || e.KeyChar =='.' || e.KeyChar=='/') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }

    private void FormInComeMain_OnlyYearMKeyPress(object sender,KeyPressEventArgs e) {
      // Digits, Backspace and `'/'`, for year/month text. `PureYearMKeyPress` accepts the same
      // set.
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8 || e.KeyChar=='/') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_OnlyEngNumSlashKeyPress(object sender,KeyPressEventArgs e) {
      if((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '-' || e.KeyChar == (char)8 || e.KeyChar == '.' || e.KeyChar == '/') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    private void FormInComeMain_PureYearMKeyPress(object sender,KeyPressEventArgs e) {
      if((e.KeyChar >= (char)48 && e.KeyChar <= (char)57) || e.KeyChar == (char)8 || e.KeyChar == '/') {
        e.Handled = false;
      } else {
        e.Handled = true;
      }
    }
    /// <summary>
    /// Makes Enter act like Tab: move forward among tab-stop controls, include nested ones, and
    /// wrap at the end.
    /// </summary>
    private void FormInComeMain_EnterKeyDown(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        SelectNextControl(ActiveControl,true,true,true,true);
      }
    }
    /// <summary>
    /// In main view 0, modes 1 and 2 hide `TX50` (see `Panel1SetMode`), so Enter jumps straight to
    /// `P_TX2` there. Every other case goes to `TX50`, which mode 0 shows.
    /// </summary>
    private void FormInComeMain_EnterKeyDownForT1(object sender, KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        if(p1Main == 0 && (p1Mode==1||p1Mode==2)) {
          ActiveControl = txsP1[P_TX2];
        } else {
          ActiveControl = txsP1[FormInComeMain_TX50];
        }
      }
    }
    private void FormInComeMain_EnterKeyDownForT1b(object sender, KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
          ActiveControl = txsP1[P_TX2];
      }
    }
    private void FormInComeMain_EnterKeyDownForT4(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
          ActiveControl = txsP1[P_TX14];
      }
    }
    /// <summary>
    /// `TX51` is shown only in mode 6, so modes 7 and 8 send focus to the date box `P_TX25`
    /// instead.
    /// </summary>
    private void FormInComeMain_EnterKeyDownForT6(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        if(p1Mode==7 || p1Mode==8) {
          ActiveControl = txsP1[P_TX25];
        } else {
          ActiveControl = txsP1[FormInComeMain_TX51];
        }
      }
    }

    private void FormInComeMain_EnterKeyDownForT6b(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        ActiveControl = txsP1[P_TX25];
      }
    }
    private void FormInComeMain_EnterKeyDownForT9(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        ActiveControl = txsP1[P_TX39];
      }
    }
    private void txsBank_KeyDown(object sender,KeyEventArgs e) {
      if(e.KeyCode == Keys.Enter) {
        SelectNextControl(ActiveControl,true,true,true,true);
      }
    }
    /// <summary>
    /// Only button 0 of the bank panel does anything here: it hides `panelBank`.
    /// </summary>
    private void BnBankAcc(string t,string arp) {
      if(Convert.ToInt32(t)==0) {
        panelBank.Hide();
      }
    }
    /// <summary>
    /// Hides both the panel and the form by moving them off-screen; neither is closed or disposed.
    /// </summary>
    public void CloseAll() {
      panel1.Location = new Point(10000, 0);
      Location = new Point(10000, 0);
    }
    /// <summary>
    /// Lazily creates the single shared form in `Core` on first call. When `needRefresh` is true,
    /// it rebuilds the HTML view and resets the house state before the form is shown. It then shows
    /// the form at (0, 140), refreshes the left side and binds `PanelRight` to it.
    /// </summary>
    public static void ShowWindow(bool needRefresh = false) {
      if(Core==null) Core = new FormInComeMain();
      if(needRefresh) {
        Core.UpdateHtml();
        Core.HhnReset();
      }
      Core.Location = new Point(0, 140);
      Core.Show();
      Core.BringToFront();
      Core.ReFreshLeft();
      PanelRight.Init(Core);
    }
    /// <summary>
    /// Rebuilds panel1 for mode `pno`. Common resets run first: `Panel1AllHide` hides everything,
    /// the save buttons 16 and 17 are shown again, and the mode is stored before `HhnReset`. After
    /// that, each branch re-shows, unlocks and clears only its own fields and marks its tab button
    /// as selected. The background image index equals the mode number
    /// (`imgBacks[0]`…`imgBacks[9]`). `optMBKeep` is only passed on to `Panel1ManShow` or
    /// `Panel1BankShow`.
    /// </summary>
    void Panel1SetMode(int pno, bool optMBKeep = false) {
      p1OptOtherNo = 0;
      Panel1AllHide();
      isViewInfo = false;
      bnsP1[P_BT_P1_MIN + 16].Visible = true;
      bnsP1[P_BT_P1_MIN + 17].Visible = true;
      FeeBox.SetTmpCfgNow(false);
      p1Mode = pno;
      HhnReset();

      // Mode 0 uses text boxes 1–10 plus `TX50`. Box 1 is seeded with the last voucher number from
      // the database, and the rest are cleared.
      if(pno==P_BT_P1_MIN) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        panel1.BackgroundImage = imgBacks[0];
        Panel1ManShow(optMBKeep);
        bnsP1[P_BT_P1_MIN+5].Visible = true;
        bnsP1[P_BT_P1_MIN+6].Visible = true;
        bnsP1[P_BT_P1_MIN+1].Visible = true;
        bnsP1[P_BT_P1_MIN+2].Visible = true;
        bnsP1[P_BT_P1_MIN+3].Visible = true;
        bnsP1[P_BT_P1_MIN+4].Visible = true;
        bnsP1[P_BT_P1_MIN+5].Visible = true;
        bnsP1[P_BT_P1_MIN+6].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = true;
        bnsP1[P_BT_P1_MIN + 13].Visible = true;
        txsP1[P_TX_P1_0+1].Visible = true;
        txsP1[P_TX_P1_0+2].Visible = true;
        txsP1[P_TX_P1_0+3].Visible = true;
        txsP1[P_TX_P1_0+4].Visible = true;
        txsP1[P_TX_P1_0+5].Visible = true;
        txsP1[P_TX_P1_0+6].Visible = true;
        txsP1[P_TX_P1_0+7].Visible = true;
        txsP1[P_TX_P1_0+8].Visible = true;
        txsP1[P_TX_P1_0+9].Visible = true;
        txsP1[P_TX_P1_0+10].Visible = true;

        txsP1[P_TX_P1_0+1].ReadOnly = false;
        txsP1[P_TX_P1_0+2].ReadOnly = false;
        txsP1[P_TX_P1_0+3].ReadOnly = false;
        txsP1[P_TX_P1_0+4].ReadOnly = false;
        txsP1[P_TX_P1_0+5].ReadOnly = false;
        txsP1[P_TX_P1_0+6].ReadOnly = false;
        txsP1[P_TX_P1_0+7].ReadOnly = false;
        txsP1[P_TX_P1_0+8].ReadOnly = false;
        txsP1[P_TX_P1_0+9].ReadOnly = false;
        txsP1[P_TX_P1_0+10].ReadOnly = false;
        txsP1[FormInComeMain_TX50].ReadOnly = false;

        txsP1[P_TX_P1_0+1].Text = SqliteFunc.GetInComeLastVno();
        txsP1[P_TX_P1_0+2].Text = "";
        txsP1[P_TX_P1_0+3].Text = "";
        txsP1[P_TX_P1_0+4].Text = "";
        txsP1[P_TX_P1_0+5].Text = "";
        txsP1[P_TX_P1_0+6].Text = "";
        txsP1[P_TX_P1_0+7].Text = "";
        txsP1[P_TX_P1_0+8].Text = "";
        txsP1[P_TX_P1_0+9].Text = "";
        txsP1[P_TX_P1_0+10].Text = "";
        txsP1[FormInComeMain_TX50].Text = "";
        txsP1[FormInComeMain_TX50].ReadOnly = false;
        bnsP1[P_BT_P1_MIN + 14].Visible = true;
        bnsP1[P_BT_P1_MIN + 15].Visible = false;

        bnsP1[P_BT_P1_MIN + 47].Visible = true;
        bnsP1[P_BT_P1_MIN + 48].Visible = true;
        bnsP1[P_BT_P1_MIN + 14].SetOptNot();
        bnsP1[P_BT_P1_MIN + 47].SetOptNot();
        bnsP1[P_BT_P1_MIN + 48].SetOptNot();
        // Entry 16 of panel-3 config picks which preview button stays: `"1"` keeps 47 and hides
        // 48; any other value keeps 48 and hides 47. Exactly one of them is visible afterwards.
        string[] rs = SqliteFunc.GetCfgPanel3();
        if(rs[16] == "1") {
          bnsP1[P_BT_P1_MIN + 48].Visible = false;
        } else {
          bnsP1[P_BT_P1_MIN + 47].Visible = false;
        }

        bnsP1[P_BT_P1_MIN+1].SetOpted();
        txsP1[P_TX_P1_0+1].Text = SqliteFunc.GetInComeLastVno();
        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = true;
        txsP1[FormInComeMain_TX51].Visible = false;
      }else if(pno == P_BT_P1_1ST) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        isCarInfoSetup = false;
        panel1.BackgroundImage = imgBacks[1];
        Panel1ManShow(optMBKeep);
        bnsP1[P_BT_P1_MIN + 5].Visible = true;
        bnsP1[P_BT_P1_MIN + 6].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = true;
        bnsP1[P_BT_P1_MIN + 13].Visible = true;
        txsP1[P_TX_P1_0 + 1].Visible = true;
        txsP1[P_TX_P1_0 + 2].Visible = true;
        txsP1[P_TX_P1_0 + 3].Visible = true;
        txsP1[P_TX_P1_0 + 4].Visible = true;
        txsP1[P_TX_P1_0 + 5].Visible = true;
        txsP1[P_TX_P1_0 + 6].Visible = true;
        txsP1[P_TX_P1_0 + 7].Visible = true;

        txsP1[P_TX_P1_0 + 1].ReadOnly = false;
        txsP1[P_TX_P1_0 + 2].ReadOnly = false;
        txsP1[P_TX_P1_0 + 3].ReadOnly = false;
        txsP1[P_TX_P1_0 + 4].ReadOnly = false;
        txsP1[P_TX_P1_0 + 5].ReadOnly = false;
        txsP1[P_TX_P1_0 + 6].ReadOnly = false;
        txsP1[P_TX_P1_0 + 7].ReadOnly = false;
        txsP1[P_TX_P1_0 + 1].Text = SqliteFunc.GetInComeLastVno(); 
        txsP1[P_TX_P1_0 + 2].Text = "";
        txsP1[P_TX_P1_0 + 3].Text = "";
        txsP1[P_TX_P1_0 + 4].Text = "";
        txsP1[P_TX_P1_0 + 5].Text = "";
        txsP1[P_TX_P1_0 + 6].Text = "";
        txsP1[P_TX_P1_0 + 7].Text = "";
        panelCars.Show();
        txsP1[P_TX_CAR_SHOW].Visible = true;
        txsP1[P_TX_CAR3_SHOW].Visible = true;


        bnsP1[P_BT_P1_MIN + 2].SetOpted();
        bnsP1[P_BT_P1_MIN + 14].Visible = false;
        bnsP1[P_BT_P1_MIN + 15].Visible = false;
        bnsP1[P_BT_P1_MIN + 47].Visible = false;
        bnsP1[P_BT_P1_MIN + 48].Visible = false;

        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      }
      else if(pno == P_BT_P1_1ST+1) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        panel1.BackgroundImage = imgBacks[2];
        Panel1ManShow(optMBKeep);

        bnsP1[P_BT_P1_MIN + 5].Visible = true;
        bnsP1[P_BT_P1_MIN + 6].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = true;
        bnsP1[P_BT_P1_MIN + 13].Visible = true;
        txsP1[P_TX_P1_0 + 1].Visible = true;
        txsP1[P_TX_P1_0 + 2].Visible = true;
        txsP1[P_TX_P1_0 + 3].Visible = true;
        txsP1[P_TX_P1_0 + 4].Visible = true;
        txsP1[P_TX_P1_0 + 5].Visible = true;
        txsP1[P_TX_P1_0 + 6].Visible = true;
        txsP1[P_TX_P1_0 + 7].Visible = true;

        txsP1[P_TX_P1_0 + 1].ReadOnly = false;
        txsP1[P_TX_P1_0 + 2].ReadOnly = false;
        txsP1[P_TX_P1_0 + 3].ReadOnly = false;
        txsP1[P_TX_P1_0 + 4].ReadOnly = false;
        txsP1[P_TX_P1_0 + 5].ReadOnly = false;
        txsP1[P_TX_P1_0 + 6].ReadOnly = false;
        txsP1[P_TX_P1_0 + 7].ReadOnly = false;
        txsP1[P_TX_P1_0 + 1].Text = SqliteFunc.GetInComeLastVno();
        txsP1[P_TX_P1_0 + 2].Text = "";
        txsP1[P_TX_P1_0 + 3].Text = "";
        txsP1[P_TX_P1_0 + 4].Text = "";
        txsP1[P_TX_P1_0 + 5].Text = "";
        txsP1[P_TX_P1_0 + 6].Text = "";
        txsP1[P_TX_P1_0 + 7].Text = "";
        panelCars.Show();
        txsP1[P_TX_CAR_SHOW].Visible = true;
        txsP1[P_TX_CAR3_SHOW].Visible = true;

        bnsP1[P_BT_P1_MIN + 3].SetOpted();
        bnsP1[P_BT_P1_MIN + 14].Visible = false;
        bnsP1[P_BT_P1_MIN + 15].Visible = false;
        bnsP1[P_BT_P1_MIN + 47].Visible = false;
        bnsP1[P_BT_P1_MIN + 48].Visible = false;

        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      } else if(pno == P_BT_P1_1ST+2) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        panel1.BackgroundImage = imgBacks[3];
        Panel1ManShow(optMBKeep);

        bnsP1[P_BT_P1_MIN + 5].Visible = true;
        bnsP1[P_BT_P1_MIN + 6].Visible = true;
        bnsP1[P_BT_P1_MIN + 35].Visible = true;
        bnsP1[P_BT_P1_MIN + 36].Visible = true;
        bnsP1[P_BT_P1_MIN + 37].Visible = true;
        bnsP1[P_BT_P1_MIN + 38].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = true;
        txsP1[P_TX13].Visible = true;
        txsP1[P_TX14].Visible = true;
        txsP1[P_TX15].Visible = true;
        txsP1[P_TX16].Visible = true;
        txsP1[P_TX17].Visible = true;
        txsP1[P_TX18].Visible = true;
        txsP1[P_TX19].Visible = true;
        txsP1[P_TX20].Visible = true;

        txsP1[P_TX13].ReadOnly = false;
        txsP1[P_TX14].ReadOnly = false;
        txsP1[P_TX15].ReadOnly = false;
        txsP1[P_TX16].ReadOnly = false;
        txsP1[P_TX17].ReadOnly = false;
        txsP1[P_TX18].ReadOnly = false;
        txsP1[P_TX19].ReadOnly = false;
        txsP1[P_TX20].ReadOnly = false;
        txsP1[P_TX13].Text = SqliteFunc.GetInComeLastVno();
        txsP1[P_TX14].Text = "";
        txsP1[P_TX15].Text = "";
        txsP1[P_TX16].Text = "";
        txsP1[P_TX17].Text = "";
        txsP1[P_TX18].Text = "";
        txsP1[P_TX19].Text = "";
        txsP1[P_TX20].Text = "";
        bnsP1[P_BT_P1_MIN + 4].SetOpted();
        isClickEditItemForOtherIncome = false;

        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
        // Button 35 is locked to match kind page 0, which is selected just below.
        bnsP1[P_BT_P1_MIN + 35].SetUseLock(true);

        p1KindPageNow = 0;
        SetKindBnInfo();

      } else if(pno == P_BT_P1_1ST + 3) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        panel1.BackgroundImage = imgBacks[4];

        bnsP1[P_BT_P1_MIN + 5].Visible = true;
        bnsP1[P_BT_P1_MIN + 6].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = false;
        txsP1[P_TX21].Visible = true;
        txsP1[P_TX48].Visible = true;

        txsP1[P_TX21].Text = SqliteFunc.GetInComeLastVno();
        txsP1[P_TX48].Text = "";
        txsP1[P_TX_BIG3].Text = "";
        bnsP1[P_BT_P1_MIN + 5].SetOpted();

        txsP1[P_TX21].ReadOnly = false;
        txsP1[P_TX48].ReadOnly = false;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      } else if(pno == P_BT_P1_1ST + 4) {
        txsP1[0].BackColor = Color.FromArgb(255, 125, 169, 78);
        panel1.BackgroundImage = imgBacks[5];
        Panel1ManShow(optMBKeep);

        bnsP1[P_BT_P1_MIN + 5].Visible = true;
        bnsP1[P_BT_P1_MIN + 6].Visible = true;
        bnsP1[P_BT_P1_MIN + 12].Visible = true;
        txsP1[P_TX21].Visible = true;
        txsP1[P_TX22].Visible = true;
        txsP1[P_TX23].Visible = true;
        txsP1[P_TX_BIG1].Visible = true;

        txsP1[P_TX21].ReadOnly = false;
        txsP1[P_TX22].ReadOnly = false;
        txsP1[P_TX23].ReadOnly = false;
        txsP1[P_TX_BIG1].ReadOnly = false;
        txsP1[P_TX21].Text = SqliteFunc.GetInComeLastVno();
        txsP1[P_TX22].Text = "";
        txsP1[P_TX23].Text = "";
        txsP1[P_TX_BIG1].Text = "";
        bnsP1[P_BT_P1_MIN + 6].SetOpted();

        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      }else if(pno==P_BT_P1_1ST+5) {
        txsP1[0].BackColor = Color.FromArgb(255, 42, 173, 159);
        panel1.BackgroundImage = imgBacks[6];
        Panel1BankShow(optMBKeep);

        bnsP1[P_BT_TMPCFG_SHOW].Visible = true;

        bnsP1[P_BT_P1_MIN + 45].Visible = true;

        bnsP1[P_BT_P1_MIN + 1].Visible = true;
        bnsP1[P_BT_P1_MIN + 2].Visible = true;
        bnsP1[P_BT_P1_MIN + 3].Visible = true;
        bnsP1[P_BT_P1_MIN + 4].Visible = true;
        txsP1[P_TX25].Visible = true;
        txsP1[P_TX26].Visible = true;
        txsP1[P_TX27].Visible = true;
        txsP1[P_TX29].Visible = true;
        txsP1[P_TX30].Visible = true;
        txsP1[P_TX32].Visible = true;
        txsP1[FormInComeMain_TX52].Visible = true;

        txsP1[P_TX25].ReadOnly = false;
        txsP1[P_TX26].ReadOnly = false;
        txsP1[P_TX27].ReadOnly = false;
        txsP1[P_TX29].ReadOnly = false;
        txsP1[P_TX30].ReadOnly = false;
        // `P_TX32`, `P_TX9` and `P_TX10` are shown but left read-only, and are cleared like the
        // editable boxes.
        txsP1[P_TX32].ReadOnly = true;
        txsP1[FormInComeMain_TX51].ReadOnly = false;
        txsP1[FormInComeMain_TX52].ReadOnly = false;

        txsP1[P_TX9].Visible = true;
        txsP1[P_TX10].Visible = true;
        txsP1[P_TX9].ReadOnly = true;
        txsP1[P_TX10].ReadOnly = true;

        txsP1[P_TX25].Text = "";
        txsP1[P_TX26].Text = "";
        txsP1[P_TX27].Text = "";
        txsP1[P_TX29].Text = "";
        txsP1[P_TX30].Text = "";
        txsP1[P_TX32].Text = "";
        txsP1[P_TX9].Text = "";
        txsP1[P_TX10].Text = "";
        txsP1[FormInComeMain_TX51].Text = "";
        txsP1[FormInComeMain_TX52].Text = "";
        bnsP1[P_BT_TP1_MONTH_SHOW].Visible = true;
        bnsP1[P_BT_P1_MIN + 14].Visible = true;
        bnsP1[P_BT_P1_MIN + 47].Visible = true;
        bnsP1[P_BT_P1_MIN + 48].Visible = true;
        bnsP1[P_BT_P1_MIN + 1].SetOpted();
        bnsP1[P_BT_P1_MIN + 47].SetOptNot();
        bnsP1[P_BT_P1_MIN + 48].SetOptNot();
        // Same rule as in mode 0: config entry 16 equal to `"1"` keeps button 47, otherwise button
        // 48 is kept.
        string[] rs = SqliteFunc.GetCfgPanel3();
        if(rs[16] == "1") {
          bnsP1[P_BT_P1_MIN + 48].Visible = false;
        } else {
          bnsP1[P_BT_P1_MIN + 47].Visible = false;
        }
        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = true;
      }else if(pno==P_BT_P1_1ST+6) {
        txsP1[0].BackColor = Color.FromArgb(255, 42, 173, 159);
        panel1.BackgroundImage = imgBacks[7];
        Panel1BankShow(optMBKeep);

        bnsP1[P_BT_TMPCFG_SHOW].Visible = true;

        bnsP1[P_BT_P1_MIN + 45].Visible = true;

        bnsP1[P_BT_P1_MIN + 47].Visible = false;
        bnsP1[P_BT_P1_MIN + 48].Visible = false;


        txsP1[P_TX25].Visible = true;
        txsP1[P_TX26].Visible = true;
        txsP1[P_TX27].Visible = true;
        txsP1[P_TX29].Visible = true;
        txsP1[P_TX30].Visible = true;

        txsP1[P_TX25].ReadOnly = false;
        txsP1[P_TX26].ReadOnly = false;
        txsP1[P_TX27].ReadOnly = false;
        txsP1[P_TX29].ReadOnly = false;
        txsP1[P_TX30].ReadOnly = false;


        txsP1[P_TX25].Text = "";
        txsP1[P_TX26].Text = "";
        txsP1[P_TX27].Text = "";
        txsP1[P_TX29].Text = "";
        txsP1[P_TX30].Text = "";
        panelCars.Show();
        txsP1[P_TX_CAR_SHOW].Visible = true;
        txsP1[P_TX_CAR3_SHOW].Visible = true;

        bnsP1[P_BT_P1_MIN + 13].Visible = true;
        bnsP1[P_BT_P1_MIN + 2].SetOpted();
        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      }
      else if(pno == P_BT_P1_1ST + 7) {
        txsP1[0].BackColor = Color.FromArgb(255, 42, 173, 159);
        panel1.BackgroundImage = imgBacks[8];
        Panel1BankShow(optMBKeep);

        bnsP1[P_BT_TMPCFG_SHOW].Visible = true;
        bnsP1[P_BT_P1_MIN + 45].Visible = true;

        bnsP1[P_BT_P1_MIN + 47].Visible = false;
        bnsP1[P_BT_P1_MIN + 48].Visible = false;


        txsP1[P_TX25].Visible = true;
        txsP1[P_TX26].Visible = true;
        txsP1[P_TX27].Visible = true;
        txsP1[P_TX29].Visible = true;
        txsP1[P_TX30].Visible = true;

        txsP1[P_TX25].ReadOnly = false;
        txsP1[P_TX26].ReadOnly = false;
        txsP1[P_TX27].ReadOnly = false;
        txsP1[P_TX29].ReadOnly = false;
        txsP1[P_TX30].ReadOnly = false;


        txsP1[P_TX25].Text = "";
        txsP1[P_TX26].Text = "";
        txsP1[P_TX27].Text = "";
        txsP1[P_TX29].Text = "";
        txsP1[P_TX30].Text = "";
        panelCars.Show();
        txsP1[P_TX_CAR_SHOW].Visible = true;
        txsP1[P_TX_CAR3_SHOW].Visible = true;

        bnsP1[P_BT_P1_MIN + 13].Visible = true;

        bnsP1[P_BT_P1_MIN + 3].SetOpted();
        bnsP1[P_BT_P1_MIN + 19].Visible = true;
        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
      }
      else if(pno == P_BT_P1_1ST + 8) {
        txsP1[0].BackColor = Color.FromArgb(255, 42, 173, 159);
        panel1.BackgroundImage = imgBacks[9];

        Panel1BankShow(optMBKeep);
        bnsP1[P_BT_P1_MIN + 35].Visible = true;
        bnsP1[P_BT_P1_MIN + 36].Visible = true;
        bnsP1[P_BT_P1_MIN + 37].Visible = true;
        bnsP1[P_BT_P1_MIN + 38].Visible = true;

        bnsP1[P_BT_TMPCFG_SHOW].Visible = true;
        bnsP1[P_BT_P1_MIN + 45].Visible = true;

        txsP1[P_TX39].Visible = true;
        txsP1[P_TX40].Visible = true;
        txsP1[P_TX41].Visible = true;
        txsP1[P_TX42].Visible = true;
        txsP1[P_TX43].Visible = true;
        txsP1[P_TX44].Visible = true;

        txsP1[P_TX39].ReadOnly = false;
        txsP1[P_TX40].ReadOnly = false;
        txsP1[P_TX41].ReadOnly = false;
        txsP1[P_TX42].ReadOnly = false;
        txsP1[P_TX43].ReadOnly = false;
        txsP1[P_TX44].ReadOnly = false;

        txsP1[P_TX39].Text = "";
        txsP1[P_TX40].Text = "";
        txsP1[P_TX41].Text = "";
        txsP1[P_TX42].Text = "";
        txsP1[P_TX43].Text = "";
        txsP1[P_TX44].Text = "";
        isClickEditItemForOtherIncome = false;

        txsP1[FormInComeMain_TX50].Visible = false;
        txsP1[FormInComeMain_TX51].Visible = false;
        bnsP1[P_BT_P1_MIN + 36].SetUseLock(true);

        p1KindPageNow = 1;
        SetKindBnInfo();
      }
    }
  }
}
