/*
 * Builds the income receipt list as one HTML page for the form's WebView2 control and lets that
 * page call back into the host. HmtlMake reads packs and receipt rows through SqliteFunc. For each
 * pack it draws the pack's receipt rows with HtmlMakePanelOne and then a summary bar from
 * HtmlMakePanelPnoOne. After the packs it draws the rows from sqlArp with a running total and
 * passes that total and the bank sum to PanelRight. Buttons in the page run async script functions
 * that reach the host object exposed to script as HtmlCall. When WebView2 finishes initialising,
 * the handler sets initOk, calls UpdateHtml and applies the stored zoom.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using Microsoft.Web.WebView2.WinForms;

namespace TalmeRio
{
    public partial class FormInComeMain : Form
    {
        /// <summary>
        /// Returns the whole document as one string, built in this order: head and styles, pack
        /// blocks, the sqlArp rows, then the script. It also has side effects: it refills
        /// settleInfos and updates PanelRight's totals.
        /// </summary>
        private string HmtlMake()
        {
            // Each row is a string array indexed by column; HtmlMakePanelOne reads columns up to
            // index 36 in some branches.
            List<string[]> arps = SqliteFunc.GetInComes(sqlArp);
            int sumCredit = 0;
            string html = HtmlFunc.GetHtml();
            html += "<head><base href='http://talmerio' target='_blank'>";

            html += "<style>";
            // overflow-y:scroll keeps the scrollbar visible even when the list is short.
            html += ".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}";
            html += "::-webkit-scrollbar {background-color:#bebebe;width: 10px}" +
                    "::-webkit-scrollbar-thumb {background-color:#7d7d7d;}";
            html += ".barw{color:#7D898B;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #BCBCBC 2px;}";
            html += ".pm{color:#FFFFFF;font-size:20pt;font-weight: bold;}";
            html += ".pmc{color:#D0EAF0;font-size:14pt;font-weight: bold;}";
            html += ".pmbm{background-color:#276e82;font-size:14pt;font-weight: bold;height:45px}";
            html += ".pmb{background-color:#5e97a5;font-size:14pt;font-weight: bold;height:45px}";
            html += ".tno3{color:#1f897e;font-size:14pt;font-weight: bold;}";
            html += ".tno2{color:#9220d4;font-size:14pt;font-weight: bold;}";
            html += ".tno{color:#F00000;font-size:14pt;font-weight: bold;}";
            html += ".ttime{color:#7D898B;font-size:14pt;font-weight: bold;}";
            html += ".hhn{color:#000000;font-size:20pt;font-weight: bold;}";
            html += ".hhnc{color:#505D60;font-size:14pt;font-weight: bold;}";
            html += ".sgold{color:#FA860A;font-size:14pt;text-align:right;font-weight: bold;}";
            html += ".gold{color:#FA860A;font-size:20pt;text-align:right;font-weight: bold;}";
            html += ".sc{color:#505D60;font-size:14pt;text-align:center;font-weight: bold;}";
            html += ".sums{color:#5E97A5;font-size:20pt;text-align:right;font-weight: bold;}";
            html += ".tbn{border: 0;background-color:#7DA94E;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn:hover{color:#003C9D;background-color:#fff;border: 2px #7DA94E solid;}";
            html += ".tbn2{border: 0;background-color:#1F897E;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn2:hover{color:#003C9D;background-color:#fff;border: 2px #1F897E solid;}";
            html += ".tbn3{border: 0;background-color:#1C609C;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn3:hover{color:#003C9D;background-color:#fff;border: 2px #1C609C solid;}";
            html += ".tbn4{border: 0;background-color:#1f897e;color:#fff;border-radius:5px;cursor: pointer;width:40px;height:40px;font-size:20px;}";
            html += ".tbn4:hover{color:#003C9D;background-color:#fff;border: 2px #1f897e solid;}";
            // Rows drawn inside packs (settled=true) get tdws; the rows that follow the packs get
            // the lighter tdw.
            html += ".tdws{background-color:#d6dee4;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdws:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            html += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            html += "</style>";
            html += "</head>";

            // Returning false from oncontextmenu suppresses the browser's right-click menu.
            html += "<body class=bodyset oncontextmenu =\"return false\">";


            html += "<table border=0 width=100% style='margin:0;padding:0;border-collapse: collapse;border-spacing: 0;border:none;'><tr><td style='background-color:#cac9c9;'>";

            
            // lastPack[0] and lastPack[1] are later compared with pack columns 11 and 12 to find
            // the latest pack; lastPack[3] holds a bank sum. Convert.ToInt32 throws on non-numeric
            // text.
            string[] lastPack = SqliteFunc.GetInComeLastPackTime(true);
            int nBankSum = Convert.ToInt32(lastPack[3]);
            // A negative bank sum from lastPack is replaced by the value from
            // GetInComePackLastBankSum.
            if (nBankSum < 0)
            {
                nBankSum = SqliteFunc.GetInComePackLastBankSum();
            }

            // Each pack array carries its id in column 0; that id fetches its rows and is passed
            // to the buttons on its summary bar.
            List<string[]> packs = SqliteFunc.GetInComePacks(sqlArp);
            foreach (string[] pkno in packs)
            {
                string tx = "";

                // n and nIdx are reset for every pack, so each pack numbers its rows from 1 and
                // keeps its own running total.
                int n = 0;
                int nIdx = 0;
                string sOldName="";
                int nOldID = -1;

                tx += "<table border=0 width=100%>";
                tx += "<tr><td>";
                List<string[]> arpos = SqliteFunc.GetInComePno(System.Convert.ToInt32(pkno[0]));
                foreach (string[] arpo in arpos)
                {
                    // Rows with an empty type column are skipped before numbering and totals;
                    // HtmlMakePanelOne's Convert.ToInt32(arps[1]) would throw on empty text.
                    if (arpo[1] == "") continue;
                    // The row number advances when the name in column 5 differs from the previous
                    // row's name. Otherwise it advances when column 17 differs from nOldID.
                    if (sOldName != arpo[5])
                    {
                        sOldName = arpo[5];
                        nIdx++;
                    }
                    else if(nOldID!= Convert.ToInt32( arpo[17]))
                    {
                        nIdx++;
                    }


                    // Rows whose column 17 is "1" are left out of the total. Example: amounts
                    // 1000, 500 (column 17 "1") and 300 show running totals 1000, 1000 and 1300.
                    if (arpo[17] != "1")
                        n += SqlFunc.GetNumIntNoErr(arpo[11]);

                    if (arpos.Count > 0)
                    {
                        // settled=true gives these rows the tdws background.
                        tx += HtmlMakePanelOne(arpo, n, nIdx, true);
                    }
                }
                tx += "</td></tr>";



                // The pack summary bar is drawn below that pack's rows.
                tx += "<tr><td>" + HtmlMakePanelPnoOne(pkno, lastPack) + "</td></tr>";


                 tx += "</table>";

                html += tx  ;
            }


            html += "<table border=0 width=100%>";
            html += "<tr><td>";
            // These are separate counters, so numbering restarts at 1 after the packs.
            int nIdx2 = 0; 
            string sOldName2 = "";
            int nOldID2 = -1;
            // settleInfos is cleared on every build so it holds only this render's rows. Each
            // added pair is the number shown on a row's button and that row's id from column 0.
            settleInfos.Clear();
            foreach (string[] arp in arps)
            {
                if (arp[1] == "") continue;
                if (sOldName2 != arp[5])
                {
                    sOldName2 = arp[5];
                    nIdx2++;
                }
                else if (nOldID2 != SqlFunc.GetNumIntNoErr(arp[17]))
                {
                    nIdx2++;
                }

                // The pair is added before HtmlMakePanelOne runs, since that call can rewrite
                // empty entries in the same array.
                settleInfos.Add(nIdx2, Convert.ToInt32(arp[0]));

                // This is the same exclusion rule as the pack total, here applied across all
                // sqlArp rows.
                if (arp[17] != "1")

                    sumCredit += SqlFunc.GetNumIntNoErr(arp[11]);
           

                // sumCredit already includes this row, so the last row shows the full total.
                html += HtmlMakePanelOne(arp, sumCredit, nIdx2);
               

            }
            // The final total goes to PanelRight only after all rows are counted, together with
            // the bank sum resolved above.
            PanelRight.UpdateIncome(sumCredit, nBankSum);



            html += "</td></tr>";

            html += "</table>";

            html += "</td></tr>";

            html += "</table>";

            html += "<script type=\"text/javascript\">";

            // window.chrome.webview.hostObjects.HtmlCall reaches the host object registered under
            // the name HtmlCall. Each wrapper passes a row or pack id to one of its methods.
            html += "async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.FormInComeShow(n);";
            html += "}";

            html += "async function spsm(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.Form711KeyShow(n);";
            html += "}";

            html += "async function spu(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.InComePnoDel(n);";
            html += "}";

            html += "async function spp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.InComePrint(n);";
            html += "}";

            html += "async function sppd(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            html += "await hobj.InComePrintDay(n);";
            html += "}";

            // These swap an image's source on hover; the markup invokes them with .call(this), so
            // this is the img element.
            html += "function rf(){this.setAttribute('src', 'img/creport_a1_1.png');}";
            html += "function cf(){this.setAttribute('src','img/creport_a1_2.png');}";
            html += "function df(){this.setAttribute('src','img/creport_a1_3.png');}";

            html += "function rfp(){this.setAttribute('src', 'img/creport_a2_1.png');}";
            html += "function cfp(){this.setAttribute('src','img/creport_a2_2.png');}";
            html += "function dfp(){this.setAttribute('src','img/creport_a2_3.png');}";

            html += "function rfm(){this.setAttribute('src', 'img/creport_a3_1.png');}";
            html += "function cfm(){this.setAttribute('src','img/creport_a3_2.png');}";
            html += "function dfm(){this.setAttribute('src','img/creport_a3_3png');}";

            html += "function rfpm(){this.setAttribute('src', 'img/creport_a4_1.png');}";
            html += "function cfpm(){this.setAttribute('src','img/creport_a4_2.png');}";
            html += "function dfpm(){this.setAttribute('src','img/creport_a4_3png');}";

            // The HtmlFunc helper scripts share this script block with the functions above.
            html += HtmlFunc.GetScriptBind();
            html += HtmlFunc.GetScriptImgBn();
            // After the page loads it scrolls to the bottom, where the last rows and the final
            // running total appear.
            html += "document.addEventListener(\"DOMContentLoaded\", function() {window.scrollTo(0, document.body.scrollHeight);});";

            html += "</script>";



            html += "</body></html>";
            return html;





        }

        /// <summary>
        /// Builds one pack's summary bar; arps here is a pack row, not a receipt row. lastPack
        /// decides which buttons appear.
        /// </summary>
        private string HtmlMakePanelPnoOne(string[] arps, string[] lastPack)
        {
            string tx = "";

            // The value "999" in column 12 selects the darker pmbm layout, with a month label and
            // a cash, remittance and store breakdown. Other values get the pmb layout, labelled
            // month-column 12.
            if (arps[12] == "999")
            {
                tx += "<table border=0 width=100% cellpadding=0 cellspacing=0><tr><td width=90px class=pmbm> ";
                // TimeToM derives the month number from column 11.
                tx += "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[11]).ToString() + "月</font></td>";
                // Column 1 is the entry count, and columns 9 and 10 bound the date range shown in
                // ROC date form.
                tx += "<td colspan=7 class=pmbm><font class=pmc>共" + arps[1] + "筆 《" + SqlFunc.TimeToRocYMD(arps[9]) + " ~ " + SqlFunc.TimeToRocYMD(arps[10]) + "》";
                tx += "現金" + arps[2]+ " 匯款" + arps[3] + " 超商" + arps[4] + " 合計" + SqlFunc.GetNumTag(arps[5], false) + " 銀行" + SqlFunc.GetNumTag(arps[14],false)+" </font></td>";
            
                // Only the pack matching lastPack on columns 11 and 12 gets the extra spu button,
                // which calls InComePnoDel. All packs get a print button.
                if(lastPack[0]== arps[11] && lastPack[1] == arps[12])
                {
                    // The 999 layout uses the a3 and a4 images and spp (InComePrint); the other
                    // layout uses a1 and a2 and sppd (InComePrintDay).
                    tx += "<td width=300px align=right class=pmbm><img src=\"img/creport_a3_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cfm.call(this)\" onmouseout=\"rfm.call(this)\">";
                    tx += " <img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfpm.call(this)\" onmouseout=\"rfpm.call(this)\">&nbsp;</td>";
                }
                else
                {
                    tx += "<td width=300px align=right class=pmbm>";
                    tx += " <img src=\"img/creport_a4_1.png\" onclick=\"spp(" + arps[0] + ");\"  onmouseover=\"cfpm.call(this)\" onmouseout=\"rfpm.call(this)\">&nbsp;</td>";
                }

            }
            else
            {
                tx += "<table border=0 width=100% cellpadding=0 cellspacing=0><tr><td width=90px class=pmb> ";
                tx += "<font class=pm>&nbsp;" + SqlFunc.TimeToM(arps[11]).ToString() + "-" + arps[12] +  "</font></td>";
                tx += "<td colspan=7 class=pmb><font class=pmc>共" + arps[1] + "筆 《" + SqlFunc.TimeToRocYMD(arps[9]) + " ~ " + SqlFunc.TimeToRocYMD(arps[10]) + "》";
                tx += " 合計" + SqlFunc.GetNumTag(arps[5], false) + "  銀行" + SqlFunc.GetNumTag(arps[14], false) + " </font></td>";
                // This is the same latest-pack test as the 999 branch.
                if (lastPack[0] == arps[11] && lastPack[1] == arps[12])
                {
                    tx += "<td width=300px align=right class=pmb><img src=\"img/creport_a1_1.png\" onclick=\"spu(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\">";
                    tx += " <img src=\"img/creport_a2_1.png\" onclick=\"sppd(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
                }
                else
                {
                    tx += "<td width=300px align=right class=pmb>";
                    tx += " <img src=\"img/creport_a2_1.png\" onclick=\"sppd(" + arps[0] + ");\"  onmouseover=\"cfp.call(this)\" onmouseout=\"rfp.call(this)\">&nbsp;</td>";
                }

            }
    
            // This closes the row and the table that each branch opened.
            tx += "</td></tr></table>";
            return tx;
        }




        /// <summary>
        /// HTML-encodes text so characters such as &lt; and &amp; in free-text fields show
        /// literally instead of being read as markup.
        /// </summary>
        private static string HtmlText(string s)
        {
            return WebUtility.HtmlEncode(s);
        }

        /// <summary>
        /// Renders one receipt row: a numbered button, name and time, house tag, description and
        /// amount, payment method, and the running total. settled only switches the background
        /// class.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int sumCredit, int nIdx, bool settled=false)
        {



            // Empty entries are rewritten in place to a single space, and the caller's array sees
            // the change. Trim-based checks further down still treat them as blank.
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
            }

            // Type "711" parses to 711, so it counts as nType > 5 wherever nType is tested.
            int nType = Convert.ToInt32(arps[1]);
            string[] tbnSet = new string[5];
            if (nType <= 5)
            {
                tbnSet[0] = "tbn";
            }


            string tx = "<table border=0 width=100%><tr><td  class=tdw" + (settled ? "s":"") + "> ";
            tx += "<table border=0 width=100%><tr>";

            // The branch order matters: a "711" type wins over column 16, and column 16/17 pairs
            // win over the type-based styling.
            if (arps[1]=="711" )
            {
                tx += "<td width=60px><input type=button class=tbn3 value='" + nIdx.ToString() + "' onclick=\"spsm(" + arps[0] + ");\"></td>";
                tx += "<td width=210px><font class=tno2>" + HtmlText(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
            }
            else if (arps[16] == "1" && arps[17] == "1")
            {
                // Column 16 "1" with column 17 "1" uses the red style. Columns 16 "1" or "7" with
                // column 17 "0" show the name and time from columns 13 and 14 instead of 5 and 6.
                tx += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                tx += "<td width=210px><font class=tno>" + HtmlText(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
            }
            else if (arps[16] == "1" && arps[17] == "0")
            {
                tx += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                tx += "<td width=210px><font class=tno2>" + HtmlText(arps[13]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[14]) + "</font></td>";
            }
            else if (arps[16] == "7" && arps[17] == "0")
            {
                tx += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                tx += "<td width=210px><font class=tno2>" + HtmlText(arps[13]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[14]) + "</font></td>";
            }

            else
            {
                // Other rows are styled by type: 5 or below gets tbn and tno, above 5 gets tbn2
                // and tno3.
                if (Convert.ToInt32(arps[1]) <= 5)
                {
                    tx += "<td width=60px><input type=button class=tbn value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                    tx += "<td width=210px><font class=tno>" + HtmlText(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
                }
                else
                {
                    tx += "<td width=60px><input type=button class=tbn2 value='" + nIdx.ToString() + "' onclick=\"sp(" + arps[0] + ");\"></td>";
                    tx += "<td width=210px><font class=tno3>" + HtmlText(arps[5]) + "</font><br><font class=ttime>" + SqlFunc.TimeToRocMD(arps[6]) + "</font></td>";
                }
            }

            tx += "<td width=2px class=barw></td>";

            // The house tag is looked up from the numeric id in column 8.
            tx += "<td width=100px class=hhn>" + SqliteFunc.GetHouseTagFormID(SqlFunc.GetNumIntNoErr(  arps[8])) + "</td>";
            

            if (arps[1] == "711")
            {
                // For "711" rows the description is built in tmsg. Column 28 "1" adds a manual
                // prefix, and column 29 "1" reduces the text to the payment label.
                tx += "<td width=300px><font class=hhnc>";
                string tmsg = "";

                if (arps[28] == "1") tmsg = "手動";
                if (arps[29] == "1")
                {
                    tmsg += "繳費";
                }
                else
                {
                    // The management-fee label appears when any of columns 10, 24, 25 or 26 is
                    // non-blank; otherwise the plain payment label is used.
                    if (arps[10].Trim().Length > 0 || arps[24].Trim().Length > 0 || arps[25].Trim().Length > 0 || arps[26].Trim().Length > 0)
                    {
                        tmsg += "管理費";
                    }
                    else
                    {
                        tmsg += "繳費";
                    }

                    // The cleaning-fee note appears when any of columns 30 to 34 is above zero.
                    if (SqlFunc.GetNumIntNoErr(arps[30]) > 0 || SqlFunc.GetNumIntNoErr(arps[31]) > 0 || SqlFunc.GetNumIntNoErr(arps[32]) > 0 || SqlFunc.GetNumIntNoErr(arps[33]) > 0 || SqlFunc.GetNumIntNoErr(arps[34]) > 0) tmsg += "(含清潔費)";

                    tmsg += HtmlText(arps[24]);
                    // Car and motorcycle rent lines are added only when columns 20 and 21 are
                    // positive, each starting on a new line.
                    if (SqlFunc.GetNumIntNoErr(arps[20]) > 0)
                    {
                        if (tmsg.Length > 0) tmsg += "<br>";
                        tmsg += "汽車租金" + HtmlText(arps[25]);
                    }
                    if (SqlFunc.GetNumIntNoErr(arps[21]) > 0)
                    {
                        if (tmsg.Length > 0) tmsg += "<br>";
                        tmsg += "機車租金" + HtmlText(arps[26]);
                    }
                }
                tx += tmsg + "</td>";
                tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11],false) + "</td>";
            }
            else if (arps[16] == "7")
            {
                // Column 16 "7" is tested before the type column, so it replaces any type-based
                // description. Its amount shows "-" when column 17 is "1".
                tx += "<td width=300px><font class=hhnc>繳費</font></td>";
                if (arps[17] == "1")
                {
                    tx += "<td width=100px class=gold>-</td>";
                }
                else
                {
                    tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>";
                }

            }
            else if (arps[1] == "0" || arps[1] == "6")
            {
                // Types 0 and 6 share this branch: a blank column 10 gives the payment label,
                // otherwise the management-fee label followed by MBiToString of column 10.
                if (arps[10].Trim() == "")
                {
                    tx += "<td width=300px><font class=hhnc>繳費";
                }
                else
                {
                    tx += "<td width=300px><font class=hhnc>管理費";
                }

                if (SqlFunc.GetNumIntNoErr(arps[30]) > 0 || SqlFunc.GetNumIntNoErr(arps[31]) > 0 || SqlFunc.GetNumIntNoErr(arps[32]) > 0 || SqlFunc.GetNumIntNoErr(arps[33]) > 0 || SqlFunc.GetNumIntNoErr(arps[34]) > 0) tx += "(含清潔費)";
                tx += SqlFunc.MBiToString(arps[10]);

                // Column 35 is appended in brackets only when it is non-blank.
                if (arps[35].Trim().Length > 0) tx += "(" + HtmlText(arps[35]) + ")";
                tx += "</font></td>";
                if (arps[17] == "1")
                {
                    tx += "<td width=100px class=gold>-</td>";
                }
                else
                {
                    tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>";
                }

            }
            else if (arps[1] == "1" || arps[1] == "7")
            {
                // Each type pair here (1/7, 2/8, 3/9) shares a description. The amount shows "-"
                // when column 17 is "1", matching the rows left out of the totals.
                tx += "<td width=300px><font class=hhnc>汽車租金" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
                if (arps[17] == "1")
                {
                    tx += "<td width=100px class=gold>-</td>";
                }
                else
                {
                    tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>";
                }


            }
            else if (arps[1] == "2" || arps[1] == "8")
            {
                tx += "<td width=300px><font class=hhnc>機車租金" + SqlFunc.MBiToString(arps[10]) + "</font></td>";
                if (arps[17] == "1")
                {
                    tx += "<td width=100px class=gold>-</td>";
                }
                else
                {
                    tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>";
                }

            }
            else if (arps[1] == "3" || arps[1] == "9")
            {
                // Types 3 and 9 show column 4 and column 15 joined by a dash.
                tx += "<td width=300px><font class=hhnc>" + HtmlText(arps[4]) + "-" + HtmlText(arps[15]) + "</font></td>";
                if (arps[17] == "1")
                {
                    tx += "<td width=100px class=gold>-</td>";
                }
                else
                {
                    tx += "<td width=100px class=gold>" + SqlFunc.GetNumTag(arps[11], false) + "</td>";
                }
            }
            else if (arps[1] == "4")
            {
                // Type 4 shows the voided-receipt label with no amount.
                tx += "<td width=300px><font class=hhnc>收據作廢</font></td>";
                tx += "<td width=100px class=gold>-</td>";
            }
            else if (arps[1] == "5")
            {
                // Type 5 shows column 15 as text with no amount.
                tx += "<td width=300px><font class=hhnc>" + HtmlText(arps[15]) + "</font></td>";
                tx += "<td width=100px class=gold>-</td>";
            }


          

            // A type matched by none of the branches above adds no description or amount cells, so
            // its row has fewer columns.
            tx += "<td width=2px class=barw></td>";

            // Payment-method column: "711" rows show the store label with column 27. Other rows
            // are chosen by column 16, and then by nType when column 16 is not recognised.
            if (arps[1] == "711")
            {
                tx += "<td width=125px class=sc>超商<br>" + HtmlText(arps[27]) + "</td>";
            }
            else if (arps[16] == "1")
            {
                // Column 16 "1" (and "7" below) shows the cheque number from column 2 when column
                // 17 is "1". Otherwise it shows remittance with cheque cashed.
                if (arps[17] == "1")
                {
                    tx += "<td width=125px class=sc>支票<br>" + HtmlText(arps[2]) + "</td>";
                }
                else
                {
                    tx += "<td width=125px class=sc>匯款<br>支票兌現</td>";
                }
            }
            else if (arps[16] == "2")
            {
                tx += "<td width=125px class=sc>匯款<BR>" + HtmlText(arps[2]) + "</td>";
            }
            else if (arps[16] == "3")
            {
                tx += "<td width=125px class=sc>超商<BR>" + HtmlText(arps[27]) + "</td>";
            }
            else if (arps[16] == "4")
            {
                // Column 16 "4" shows only column 2, with no method label.
                tx += "<td width=125px class=sc>" + HtmlText(arps[2]) + "</td>";
            }
            else if (arps[16] == "5")
            {
                tx += "<td width=125px class=sc>支票<BR>" + HtmlText(arps[2]) + "</td>";
            }
            else if (arps[16] == "6")
            {
                tx += "<td width=125px class=sc>支票<BR>" + HtmlText(arps[2]) + "</td>";
            }
            else if (arps[16] == "7")
            {
                if (arps[17] == "1")
                {
                    tx += "<td width=125px class=sc>支票<BR>" + HtmlText(arps[2]) + "</td>";
                }
                else
                {
                    tx += "<td width=125px class=sc>匯款<BR>支票兌現</td>";
                }
            }
            else if (nType > 5)
            {
                // Types above 5 without a recognised column 16 show as remittance. A "711" in
                // column 36 adds the merged-into-store note.
                tx += "<td width=125px class=sc>匯款<br>" + HtmlText(arps[2]);

                if (arps[36] == "711") tx += "併入超商";

                tx += "</td>";
            }
            else
            {
                // Everything else is shown as cash.
                tx += "<td width=125px class=sc>現金<BR>" + HtmlText(arps[2]) + "</td>";
            }

            tx += "<td class=barw></td>";

            // This is the running total passed in by the caller, not this row's own amount.
            tx += "<td width=130px class=sums>" + SqlFunc.GetNumTag(sumCredit.ToString(),false) + "</td>";

            tx += "</tr></table>";

            tx += "</td></tr></table>";

            return tx;


        }



        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure the method returns early, so initOk stays as it was and no page is built.
            if (!e.IsSuccess) return;
            initOk = true;
            // initOk is set before UpdateHtml is called.
            UpdateHtml();
            // The stored zoom is applied after content is requested, overriding the designer
            // default of 1.
            wv1.ZoomFactor  =(double)GlobalState.zoomFactor;
        }


        private void wv1_ZoomFactorChanged(object sender, EventArgs e)
        {
            double zoom = wv1.ZoomFactor;
        }

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it exists and this is an explicit dispose.
            // base.Dispose then disposes the child controls, including wv1.
            if (disposing && (components != null))
            {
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelCars = new System.Windows.Forms.FlowLayoutPanel();
            this.panelMonth = new System.Windows.Forms.Panel();
            this.panelCount = new System.Windows.Forms.Panel();
            this.panelCDay = new System.Windows.Forms.Panel();
            this.panelMans = new System.Windows.Forms.Panel();
            this.panelBank = new System.Windows.Forms.Panel();
            this.panelWeb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelWeb
            // 
            this.panelWeb.Controls.Add(this.wv1);
            this.panelWeb.Location = new System.Drawing.Point(460, 0);
            this.panelWeb.Name = "panelWeb";
            this.panelWeb.Size = new System.Drawing.Size(1020, 900);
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
            this.wv1.Size = new System.Drawing.Size(1020, 900);
            this.wv1.TabIndex = 0;
            this.wv1.ZoomFactor = 1D;
            this.wv1.CoreWebView2InitializationCompleted += new System.EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs>(this.wv1_CoreWebView2InitializationCompleted);
            this.wv1.ZoomFactorChanged += new System.EventHandler<System.EventArgs>(this.wv1_ZoomFactorChanged);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(266, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 2;
            // 
            // panelCars
            // 
            this.panelCars.AutoScroll = true;
            this.panelCars.Location = new System.Drawing.Point(266, 165);
            this.panelCars.Name = "panelCars";
            this.panelCars.Size = new System.Drawing.Size(300, 220);
            this.panelCars.TabIndex = 8;
            // 
            // panelMonth
            // 
            this.panelMonth.BackgroundImage = global::TalmeRio.Properties.Resources.month_back;
            this.panelMonth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelMonth.Location = new System.Drawing.Point(30, 750);
            this.panelMonth.Name = "panelMonth";
            this.panelMonth.Size = new System.Drawing.Size(200, 100);
            this.panelMonth.TabIndex = 7;
            // 
            // panelCount
            // 
            this.panelCount.BackgroundImage = global::TalmeRio.Properties.Resources.transfer_back7;
            this.panelCount.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelCount.Location = new System.Drawing.Point(30, 428);
            this.panelCount.Name = "panelCount";
            this.panelCount.Size = new System.Drawing.Size(200, 100);
            this.panelCount.TabIndex = 5;
            // 
            // panelCDay
            // 
            this.panelCDay.BackgroundImage = global::TalmeRio.Properties.Resources.transfer_back6;
            this.panelCDay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelCDay.Location = new System.Drawing.Point(30, 307);
            this.panelCDay.Name = "panelCDay";
            this.panelCDay.Size = new System.Drawing.Size(200, 100);
            this.panelCDay.TabIndex = 4;
            // 
            // panelMans
            // 
            this.panelMans.BackgroundImage = global::TalmeRio.Properties.Resources.cashier_back1;
            this.panelMans.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelMans.Location = new System.Drawing.Point(30, 165);
            this.panelMans.Name = "panelMans";
            this.panelMans.Size = new System.Drawing.Size(200, 100);
            this.panelMans.TabIndex = 3;
            // 
            // panelBank
            // 
            this.panelBank.BackgroundImage = global::TalmeRio.Properties.Resources.bank_back;
            this.panelBank.Location = new System.Drawing.Point(30, 28);
            this.panelBank.Name = "panelBank";
            this.panelBank.Size = new System.Drawing.Size(200, 100);
            this.panelBank.TabIndex = 1;
            // 
            // FormInComeMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1920, 900);
            this.Controls.Add(this.panelCars);
            this.Controls.Add(this.panelMonth);
            this.Controls.Add(this.panelCount);
            this.Controls.Add(this.panelCDay);
            this.Controls.Add(this.panelMans);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelBank);
            this.Controls.Add(this.panelWeb);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 140);
            this.Name = "FormInComeMain";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormInComeMain";
            this.panelWeb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wv1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
