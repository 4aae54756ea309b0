/*
 * Exposes a COM-visible bridge whose public methods forward calls, mostly carrying one int index,
 * to the application's forms and global helpers. AutoDual generates a class interface, so COM
 * callers can bind to the methods by name. Most form calls first create the form's static Core
 * instance if it is null and then call into it. A few call Core or GlobalState members directly
 * and rely on them being set already. GetLocalData, Test and GetDat return fixed or randomly
 * generated sample data rather than reading stored records.
 */
using System;
using System.Runtime.InteropServices;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace TalmeRio
{
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class HtmlCall
    {

        public string GetLocalData()
        {
            // Two anonymous objects with Id, Date and ImagePath are serialized into a JSON array
            // string by Newtonsoft.Json.
            var arr = new[] {
            new { Id = 1, Date = "2024-01-01", ImagePath = "local1.jpg" },
            new { Id = 2, Date = "2024-02-01", ImagePath = "local2.jpg" }
        };
            return Newtonsoft.Json.JsonConvert.SerializeObject(arr);
        }
        public void TestMsg(string data)
        {
            // Shows the given text through FormAlert.
            FormAlert.ShowMsg(data, true);
        }
        public void ForSiteCall(string arp)
        {
            // The three ForSiteCall variants pass one, two or three strings straight to
            // GlobalFunc.SiteCall.
            GlobalFunc.SiteCall(arp);
        }
        public void ForSiteCall2(string arp, string arp2)
        {
            GlobalFunc.SiteCall(arp, arp2);
        }
        public void ForSiteCall3(string arp, string arp2,string arp3)
        {
            GlobalFunc.SiteCall(arp, arp2,arp3);
        }


        //給FormAmin行政工具退租123標記qq切斷相關為空
        public void AdminToolFix(int n)
        {
            // FormAdmin.Core is used as it is, with no creation step.
            FormAdmin.Core.FixSn(n);
        }

        public void FormHouseShow(int hhn)
        {
            // Opens the house window for hhn through FormHouseAdd's static method.
            FormHouseAdd.ShowWindow(hhn);
        }

        //FormDbOpt
        public void OptDb(int n)//1備份 2清除 3復原
        {
            FormDbOpt.OptDb(n);
        }


        public void FormCfgShow(int targetForm)
        {

            // FormCfgs.Core is not created here, so it must already exist.
            FormCfgs.Core.ShowPanel(targetForm);

        }

        public void FormComShow(int idx)
        {
            // On the first call this builds the FormCompanyAdd instance, and later calls reuse it.
            if (FormCompanyAdd.Core == null) FormCompanyAdd.Core = new FormCompanyAdd();

            FormCompanyAdd.Core.ShowOne(idx);

        }



        public void FormOutlayShow(int idx)
        {
            // The Outlay and Outlayed members follow this same pattern on two singletons,
            // FormOutLay and FormOutLayed. Each member checks Core before its call, so any of them
            // may run first.
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.ShowOne(idx);
        }

        public void FormOutlayedShow(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
             FormOutLayed.Core.ShowOne(idx);
        }

        public void OutlayUnpack(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.Unpack(idx);
        }
        public void OutlayedUnpack(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
            FormOutLayed.Core.Unpack(idx);
        }



        public void OutlayAdd(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.AddOne(idx);
        }

        public void OutlayPrint(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.PrintPack(idx);
        }

        public void OutlayedPrint(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
            FormOutLayed.Core.PrintPack(idx);
        }



        public void OutlaySetPay(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();

            FormOutLay.Core.SetPay(idx);
        }
        public void OutlaySetNoPay(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.SetNoPay(idx);
        }

        public void OutlayedSetPay(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
            FormOutLayed.Core.SetPay(idx);
        }
        public void OutlayedSetNoPay(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
            FormOutLayed.Core.SetNoPay(idx);
        }

        public void OutlaySetUnPackOne(int idx)
        {
            if (FormOutLay.Core == null) FormOutLay.Core = new FormOutLay();
            FormOutLay.Core.SetUnPackOne(idx);
        }
        public void OutlayedSetUnPackOne(int idx)
        {
            if (FormOutLayed.Core == null) FormOutLayed.Core = new FormOutLayed();
            FormOutLayed.Core.SetUnPackOne(idx);
        }

        public void CBalanceSetPay(int idx)
        {
            // SetPay and SetGet work on the FormCBalance instance that FormCBalancePGShow also
            // uses.
            if (FormCBalance.Core == null) FormCBalance.Core = new FormCBalance();
            FormCBalance.Core.SetPay(idx);

        }

        public void CBalanceSetGet(int idx)
        {
            if (FormCBalance.Core == null) FormCBalance.Core = new FormCBalance();
            FormCBalance.Core.SetGet(idx);
        }

        //FormSubsist
        public void FormSubsistShow(int idx)
        {
            // The Subsist members share one lazily created FormSubsist.Core.
            if (FormSubsist.Core == null) FormSubsist.Core = new FormSubsist();
            FormSubsist.Core.ShowOne(idx);
        }

        public void SubsistUnpack(int idx)
        {
            if (FormSubsist.Core == null) FormSubsist.Core = new FormSubsist();
            FormSubsist.Core.Unpack(idx);
        }
        public void SubsistPrint(int idx)
        {
            if (FormSubsist.Core == null) FormSubsist.Core = new FormSubsist();
            FormSubsist.Core.PrintPack(idx);
        }




        public void FormCBalancePGShow(int idx)
        {
            if (FormCBalance.Core == null) FormCBalance.Core = new FormCBalance();
            FormCBalance.Core.ShowPayGet(idx);

        }


        public void FormSeatCarShow(int idx)
        {

            // Delegates to GlobalState.ShowSeat; no form instance is created here.
            GlobalState.ShowSeat(idx);

        }

        //Form711Cost Form50_1Income
        public void FormInComeShow(int idx)
        {
            FormInComeMain.ShowDetailOne(idx);
        }


        public void Form711KeyShow(int idx)
        {
            // Form711Keyin and Form711Review are reached through static methods, so no Core check
            // is needed.
            Form711Keyin.ShowWindow(idx);

        }
        public void Form711ReviewBackHde(int idx)
        {
            Form711Review.BnBackHde(idx);
        }

        public void Form711ReviewFix(int idx)
        {
            Form711Keyin.ShowWindowFix(idx);

        }
        public void Form711ReviewBackHdeYes(int idx)
        {
            Form711Review.BnBackHdeYes(idx);
        }

        public void Form711ReviewFixYes(int idx)
        {
            Form711Keyin.ShowWindowFixYes(idx);
        }



        public void FormCfgBaseShow(int idx)
        {

            // Uses the form held in GlobalState.formCfgBase, which must already be set.
            GlobalState.formCfgBase.ShowPanel(idx);

        }

        public void FormCfgReportShow(int idx)
        {

            // FormCfgReport.Core is used here without the null check that XlsComDown and XlsComUp
            // perform.
            FormCfgReport.Core.ShowPanel(idx);

        }

        public void PCashOneShow(int idx)
        {
            // Shows the record through GlobalState.formPettyCash, while PCashPrint goes through
            // FormPettyCash.Core instead.
            GlobalState.formPettyCash.ShowOne(idx);
        }

        public void PCashPrint(int idx)
        {
            if (FormPettyCash.Core == null) FormPettyCash.Core = new FormPettyCash();

            FormPettyCash.Core.PrintPack(idx);
        }

        public void FormPdfCommonlyShow(int idx)
        {
            // FormPdfCommonly.Core must already exist.
            FormPdfCommonly.Core.ForBnWebAcc(idx);


        }

        public void Form711Cfg(int idx)
        {
            // Form711.Core is used directly here and in Form711ShowWeb, whereas the Xls711 members
            // create it when it is null.
            Form711.Core.PanelShow(idx);
        }


        public void Form711ShowWeb()
        {
            Form711.Core.WebShow();
        }


        public void FormHBalanceShow(int idx)
        {
            FormHBalance.SShowInfoOne(idx);
        }

        public void ChequeAcc(int idx)
        {
            // ChequeAcc and ChequeAcc2 differ only in the second argument, 0 or 1, passed to
            // GlobalState.ChequeAcc.
            GlobalState.ChequeAcc(idx, 0);

        }
        public void ChequeAcc2(int idx)
        {
            GlobalState.ChequeAcc(idx, 1);

        }



        public void InComePnoDel(int idx)
        {
            // Static call, so no instance is needed.
            FormInComeMain.SDelPno(idx);
        }

        public void InComePrint(int pno)
        {
            // InComePrint and InComePrintDay share the lazily created FormInComeMain.Core and pass
            // pno through.
            if (FormInComeMain.Core == null) FormInComeMain.Core = new FormInComeMain();

            FormInComeMain.Core.PrintPack(pno);
        }

        public void InComePrintDay(int pno)
        {
            if (FormInComeMain.Core == null) FormInComeMain.Core = new FormInComeMain();

            FormInComeMain.Core.PrintPackDay(pno);
        }


        public void Xls711Down()
        {
            // Creates Form711.Core if needed, then calls Xls711Down.
            if (Form711.Core == null) Form711.Core = new Form711();

            Form711.Core.Xls711Down();
        }


        public void Xls711Up()
        {
            if (Form711.Core == null) Form711.Core = new Form711();

            Form711.Core.Xls711Up();
        }

        public void XlsComDown()
        {
            if (FormCfgReport.Core == null) FormCfgReport.Core = new FormCfgReport();

            FormCfgReport.Core.XlsComDown();
        }

        public void XlsComUp()
        {
            if (FormCfgReport.Core == null) FormCfgReport.Core = new FormCfgReport();

            FormCfgReport.Core.XlsComUp();
        }

        public void PCashPnoDel(int idx)
        {
            // Deletes through GlobalState.formPettyCash, which must already be set.
            GlobalState.formPettyCash.DelPno(idx);
        }

        public void FormPdfPCashShow(int idx)
        {
            // Each PDF viewer has its own lazily created singleton.
            if (FormViewPCash.Core == null) FormViewPCash.Core = new FormViewPCash();

            FormViewPCash.Core.ShowWindow(idx);
        }

        public void FormPdfOutlayShow(int idx)
        {
            if (FormViewOutlay.Core == null) FormViewOutlay.Core = new FormViewOutlay();

            FormViewOutlay.Core.ShowWindow(idx);
        }

        public void FormPdfOutlayedShow(int idx)
        {
            if (FormViewOutlayed.Core == null) FormViewOutlayed.Core = new FormViewOutlayed();

            FormViewOutlayed.Core.ShowWindow(idx);
        }

        public void FormPdfIncomeShow(int idx)
        {
            // Opens the monthly income report viewer for the income pack idx.
            if (FormViewInCome.Core == null) FormViewInCome.Core = new FormViewInCome();

            FormViewInCome.Core.ShowWindow(idx);
        }

        public void FormMeetlogShow(int idx)
        {
            // Static call, so no instance check is needed.
            FormMeetlogInfo.ShowWindow(idx);
        }






        public string Test()
        {
            // Returns the fixed text 124.
            return (124).ToString();
        }



        public string GetDat(string v)
        {

            // Seeds Random from a new Guid's hash, so calls made close together still produce
            // different values.
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            // n1 ranges from 1 to 4 and n2 from 1 to 99, because the upper bound of Next is
            // exclusive.
            int n1 = ran.Next(1, 5);
            int n2 = ran.Next(1, 100);

            // The argument v is not read. The row is fixed sample markup except for its final
            // amount.
            String stmp = "<table width=100%><tr><td><button class=bnw>101</button></td><td class=bar>|</td><td><font class=bno>1234567890123456</font><BR><font class=bdt>2022/10/13</font></td><td class=bar>|</td>";
            stmp = stmp + "<td class=bpo>E3-1234</td><td><font class=bpo2>管理費111/10~111/12 <font class=bpb>123000</font><br><font class=bpo2>汽車位111/10~111/12 <font class=bpb>2000</font></td>";
            stmp = stmp + "<td width = 30px>&nbsp;</td><td class=bpbs>12343435</td><td class=bar>|</td><td><font class=un1>王小明</font><br><font class=un2>現金</font></td>";
            // The last cell shows n2 times 1000; for example, n2 = 37 gives 37000.
            stmp = stmp + "<td class=bar>|</td><td class=bpbs>" + (n2 * 1000).ToString() + "</td></tr></table>";

            for (int i = 0; i < n1; i++)
            {
                // Each pass doubles the string, giving 2^n1 rows; for example, n1 = 3 yields 8.
                stmp = stmp + stmp;
            }


            // A summary table with fixed sample text and a cancel button is appended once after
            // the rows.
            String stmp2 = "<table width=100% style =\"background-color:#6FB7B7;bolder:#66B3FF;border-radius:5px;color:#FFFFFF\">";
            stmp2 = stmp2 + "<tr><td colspan=3> 日報表 12 / 26 - 01 / 05 </td><td colspan = 6 align=right> 合計金額：1,235,248 </td>";
            stmp2 = stmp2 + "<td colspan=4 align=center><input type=button style=\"background-image:url('./bnCancel.png');width:65px;height:25px;border:0;\" ></td></tr></table>";



            return stmp + stmp2;


        }




    }
}
