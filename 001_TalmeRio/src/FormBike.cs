/*
 * Lists the rows from SqliteFunc.GetListSeatBike as an HTML page in a WebView2 control, with a
 * filter panel on the left and image buttons on the right. The constructor starts WebView2
 * initialization without waiting for it. UpdateHtml is the one place that loads a page, and it
 * does nothing until the initialization handler sets initOk, so that handler performs the first
 * real render. HmtlMake reads the rows for the current sqlType, writes one table per row through
 * HtmlMakePanelOne, and rebuilds GlobalState.bikeUps along the way. CloseAll and ShowWindow move
 * the form off-screen and back instead of closing it.
 */
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormBike : Form
    {
        /// <summary>
        /// Last constructed instance. The static UpdateWeb and SUpdateHtml go through it and do
        /// nothing while it is null.
        /// </summary>
        public static FormBike Core;
        private PanelLeft panelLeft;
        /// <summary>
        /// bns holds the three side buttons: index 0 adds, 1 scrolls to the top and 2 scrolls to
        /// the bottom. bnSearch holds the single search button. Each button's array index becomes
        /// its event tag.
        /// </summary>
        private ImgBn[] bns,bnSearch;
        /// <summary>
        /// Filter key chosen in the left panel and passed to SqliteFunc.GetListSeatBike. It starts
        /// at 0.
        /// </summary>
        private int sqlType=0;
        public FormBike()
        {
            InitializeComponent();
            // Not awaited, so CoreWebView2 stays unusable until
            // wv1_CoreWebView2InitializationCompleted runs. This is why UpdateHtml checks initOk.
            wv1.EnsureCoreWebView2Async();
            // Core is set before ReFreshLeft, so static refresh calls made during construction
            // already reach this instance.
            Core = this;
            this.AutoScaleDimensions= ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            // Builds the filter panel. Its UpdateHtml call is a no-op here because initialization
            // has not completed yet.
            ReFreshLeft();
            PanelRight.Init(this);
            bns = new ImgBn[3];
            bns[0] = new ImgBn("other_a6",new Size(120,78), new Point(1485, 10));
            bns[1] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[2] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // Each button group goes through ResBox in the same order: Clear, ImgBnAdd per button,
            // ImgBnRun with the group's archive name, then ImgBnInit. The search group below
            // repeats this with its own archive.
            ResBox.Clear();
            for (int i = 0; i < 3; i++)
            {
                // The loop index becomes the tag string that BnAcc parses back, so bns[0] runs
                // case 0, bns[1] runs case 1, and so on.
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("3list.zip");
            ResBox.ImgBnInit();
            //--搜尋-----
            bnSearch = new ImgBn[1];
            bnSearch[0] = new ImgBn("other_a7", new Size(90, 50), new Point(1485, 100));
            ResBox.Clear();
            for (int i = 0; i < 1; i++)
            {
                bnSearch[i].SetEvent(BnSearchAcc, i.ToString());
                ResBox.ImgBnAdd(ref bnSearch[i]);
                this.Controls.Add(bnSearch[i]);
            }
            ResBox.ImgBnRun("f.zip");
            ResBox.ImgBnInit();
            // Each time a FormBike is constructed, GlobalState.hhnUps is replaced with an empty
            // map.
            GlobalState.hhnUps = new Dictionary<int, int>();
        }

        public static void UpdateWeb()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }

        private void BnSearchAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    // Sends Ctrl+F as simulated keystrokes to whichever window has focus at the
                    // moment of the click.
                    SendKeys.Send("^f");
                    break;
            }
        }

        private void BnAcc(string t , string arp)
        {
            int n=Convert.ToInt32(t);
            switch (n)
            {
                case 0:
                    // The add form is created once and kept in GlobalState, so later clicks reuse
                    // the same instance.
                    if (GlobalState.formSeatBikeP == null) GlobalState.formSeatBikeP = new FormSeatBikeP();
                    GlobalState.formSeatBikeP.ShowAdd();
                    break;
                case 1:
                    string s1 = "window.scrollTo(0, 0);";
                    // The scroll scripts run without awaiting a result. They rely on CoreWebView2
                    // being initialized before a button is clicked.
                    wv1.CoreWebView2.ExecuteScriptAsync(s1);
                    break;
                case 2:
                    string s2 = "window.scrollTo(0, document.body.scrollHeight);";
                    wv1.CoreWebView2.ExecuteScriptAsync(s2);
                    break;
            }
        }

        public void ReFreshLeft()
        {
            // The old panel is disposed first, so repeated refreshes leave only one PanelLeft on
            // the form.
            if (panelLeft != null) panelLeft.Dispose();
            // Keys 0 to 3 are the filter values. The clicked key comes back to BnLeftAcc as a
            // string and becomes sqlType.
            Dictionary<int, string> dx = new Dictionary<int, string>();
            dx.Add(0, "全部");
            dx.Add(1, "自有");
            dx.Add(2, "公設");
            dx.Add(3, "空車位");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(dx, BnLeftAcc);
            this.Controls.Add(panelLeft);
            panelLeft.SetOptd(0);
            UpdateHtml();
        }
        private void BnLeftAcc(String t, string arp)
        {
            // t is the dictionary key as text, so "3" selects filter 3 and reloads the list.
            sqlType=Convert.ToInt32(t);
            UpdateHtml();
        }
        public void CloseAll()
        {
            // Hides the form by parking it far off-screen. The form stays open and keeps its page
            // and state.
            this.Location = new Point(10000, 0);
        }
        public void ShowWindow()
        {
            // Rebuilds the filters and the page, then returns the form to its designer position
            // (0, 140).
            ReFreshLeft();
            this.Location = new Point(00, 140); 
            this.Show();
            this.BringToFront();
            PanelRight.Init(this); ;
        }

        private string HmtlMake()
        {
            // Rows are keyed by their index, and each value array is read by HtmlMakePanelOne.
            Dictionary<int, string[]> dx1 = SqliteFunc.GetListSeatBike(sqlType);
            String s = HtmlFunc.GetHtml();
            // The base href names the virtual host that UpdateHtml maps. Relative paths such as
            // img/public_a6_1.png therefore load from GlobalState.HtmlPathRoot.
            s += "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>.hr{margin:0px;height:1px;color:#BCBCBC;}";
            s += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight: bold;}";
            s += ".cbn{align:right;}";
            s += ".sno{color:#1A7690;font-size:24pt;font-weight: bold;}";
            s += ".snop{color:#3B9A6C;font-size:24pt;font-weight: bold;}";
            s += ".c{color:#1A7690;font-size:16pt;text-align:center;font-weight: bold;}";
            s += ".cp{color:#3B9A6C;font-size:16pt;text-align:center;font-weight: bold;}";
            s += ".cpink{color:#9F41B7;font-size:16pt;text-align:center;font-weight: bold;}";
            s += ".carno{color:#848484;font-size:16pt;text-align:left;font-weight: bold;}";
            s += ".cm{color:#D43A7F;font-size:16pt;text-align:center;font-weight: bold;}";
            s += ".ce{color:#9F41B7;font-size:16pt;text-align:center;font-weight: bold;}";
            s += ".tno{vertical-align:text-top;font-size:16pt;color:#6C6C6C;font-weight: bold;}";
            s += ".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; }";
            s += ".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}";
            s += "</style>";
            s += "</head>";
            // Returning false from oncontextmenu suppresses the page's right-click menu.
            s += "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";
            int tno = 1;
            // Rebuilt on every render. Each row key maps to the key of the row just above it: keys
            // 5, 8, 12 give 8→5 and 12→8. The first row gets no entry, and neither does a row
            // after key 0, because upSnoIdx must be above zero.
            GlobalState.bikeUps = new Dictionary<int, int>();
            int upSnoIdx = -1;
            foreach (var x in dx1)
            {
                int snoIdx = x.Key;
                if (upSnoIdx > 0)
                {
                    if(!GlobalState.bikeUps.ContainsKey(snoIdx))GlobalState.bikeUps.Add(snoIdx, upSnoIdx);
                }
                // tno is the 1-based number shown in each row's first cell.
                s += HtmlMakePanelOne(x.Value, x.Key,tno);
                tno++;
                upSnoIdx = snoIdx;
            }

            // sp(n) handles the row button. It awaits FormSeatCarShow on the HtmlCall host object
            // registered in UpdateHtml, passing the row key.
            s += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s += "await hobj.FormSeatCarShow(n);";
            s += "}";
            // rf and cf swap the button image on mouse-out and mouse-over. The row markup invokes
            // them with .call(this), so this is the img element.
            s += "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}";
            s += "function cf(){this.setAttribute('src','img/public_a6_2.png');}";
            s += "function df(){this.setAttribute('src','img/public_a6_3.png');}";
            s += "</script>";
            s += "</body></html>";
            return s;
        }

        /// <summary>
        /// Builds one row's table. arps is read at indexes 0 to 3, 6 and 8 to 14, so it needs at
        /// least 15 entries. Text from arps and from lookups is HTML-encoded, while st1[2] and
        /// st1[5] add their own &lt;br&gt; tags.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int snoIdx,int tno)
        {
            string[] st1=new string[6];
            string[] style = new string[3];
            // When arps[0] is "0", the own label and the blue classes are used. Any other value
            // selects the public label and the green classes.
            if (arps[0]=="0")
            {
                st1[0] = "自有";
                style[0] = " class=sno";
                style[1] = " class=c";
            }else
            {
                st1[0] = "公有";
                style[0] = " class=snop";
                style[1] = " class=cp";
            }
            // Codes 0 to 4 map to a type label. Any other code leaves st1[1] null, which
            // concatenates as empty text.
            switch (arps[1])
            {
                case "0": st1[1] = "平面一般"; break;
                case "1": st1[1] = "平面子母"; break;
                case "2": st1[1] = "機械升降"; break;
                case "3": st1[1] = "機械循環"; break;
                case "4": st1[1] = "機車位"; break;
            }
            // A negative parsed arps[3] marks the seat as empty: it gets the empty label, 無 in the
            // date cell and the purple class. Otherwise arps[6] supplies both the arrears count
            // and the paid-through year-month.
            if (SqlFunc.GetNumIntNoErr(arps[3]) < 0)
            {
                st1[2] = "空車位";
                st1[4]  = "無";
                style[2] = "class=ce";
            }else
            {
                int amonth = SqlFunc.GetArrearsMonth(arps[6], "");
                st1[2] = "";
                // The arrears text appears only for a count above zero; a count of 3 puts 3
                // between the line break and the month unit. A count of zero leaves the cell
                // blank.
                if (amonth > 0)
                {
                    st1[2] = "欠繳<br>" + amonth.ToString() + "個月";
                }
                st1[4] = "繳至" + WebUtility.HtmlEncode(SqlFunc.TimeToRocYM(arps[6]));
                style[2] = "class=cm";
            }
            // Looked up from the arps[3] number. An empty result is shown as 無.
            st1[3] = WebUtility.HtmlEncode(SqliteFunc.GetHouseTagFormID(SqlFunc.GetNumIntNoErr(arps[3])));
            if (st1[3] == "") { st1[3] = "無"; }
            // Joins arps[8] to arps[14] into one cell, skipping empty middle parts. For 8=A, 9=B,
            // 10=C, 11=D, 14=E, with 12 and 13 empty, the cell reads A/B/C<br>D<br>E.
            st1[5] = WebUtility.HtmlEncode(arps[8]);
            if (arps[9].Length > 0) st1[5] += "/" + WebUtility.HtmlEncode(arps[9]);
            if (arps[10].Length > 0) st1[5] += "/"+ WebUtility.HtmlEncode(arps[10])+"<br>";
            if (arps[11].Length > 0) st1[5] += WebUtility.HtmlEncode(arps[11]);
            if (arps[12].Length > 0) st1[5] += "/"+ WebUtility.HtmlEncode(arps[12]);
            if (arps[13].Length > 0) st1[5] += "/"+ WebUtility.HtmlEncode(arps[13]);
            st1[5] += "<br>" + WebUtility.HtmlEncode(arps[14]);
                //---HTML---
            string s;
            s = "";
            s += "<table border=0 width=100% class=tdw><tr><td>";
            s += "<table border=0 width=100%>";
            s += "<tr><td class=tno width=30px height=60px>"+tno.ToString()+"</td><td width=106px" + style[0]+">" + WebUtility.HtmlEncode(arps[2]) + "</td>";
            s += "<td width=240><table border=1 class=cb height=60px><tr><td width=95px " + style[1]+">" + st1[0] + "</td><td width=140px "+style[1]+">" + st1[3] + "</td></tr>";
            s += "<tr><td "+style[1]+">" + st1[1] + "</td><td class=cpink>" + st1[4]  + "</td></tr></table></td>";
            // Two contact values looked up by the same arps[3] number. They are shown one above
            // the other.
            string[] st2 = SqliteFunc.GetHouseContact(SqlFunc.GetNumIntNoErr(arps[3]));
            s += "<td align=left width=500px><table border=1 class=cb width=100% height=60px><tr><td width=140px class=c>" + WebUtility.HtmlEncode(st2[0]) + "<br>" + WebUtility.HtmlEncode(st2[1]) + "</td><td class=carno colspan=2 width=340>" + st1[5] + "</td></tr></table></td>";
            s += "<td width=86px "+style[2]+">"+st1[2]+"</td>";
            // The image's onclick passes this row's key to sp, which links the page back to the
            // host.
            s += "<td width=52px><img src = \"img/public_a6_1.png\" onclick=\"sp(" + snoIdx.ToString       () + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";

            s += "</table></td></tr></table>";
            return s;
        }
        /// <summary>
        /// Becomes true only after a successful WebView2 initialization. If initialization fails it
        /// stays false, and no page is ever rendered.
        /// </summary>
        bool initOk = false;
        private void UpdateHtml()
        {
            if (initOk == false) return;
            // The host object and the folder mapping are registered before each navigation, so
            // sp() and the img/ paths resolve on the new document.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            // Loads a whole new document, so the page opens at the top after every filter change
            // or refresh.
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            // Performs the first render, which the constructor's calls had to skip.
            UpdateHtml();
        }
        public static void SUpdateHtml()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }
    }
}
