/*
 * Lists the rows from SqliteFunc.GetListSeat as HTML in a WebView2 control, with a six-entry
 * filter panel on the left and image buttons on the right. The static ShowWindow creates a single
 * instance on demand and attaches it to FormMain.Core as an MDI child, while CloseAll only moves
 * it off-screen. Rendering is gated by initOk: the WebView2 initialization handler sets it and
 * does the first render. After that, filter clicks, ShowForm and the static refresh methods
 * rebuild the page through HmtlMake and HtmlMakePanelOne. Each render also rebuilds
 * GlobalState.carUps, and the page calls back into the host through an HtmlCall object.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Data.Sqlite;
using Dapper;
using static Dapper.SqlMapper;
using Microsoft.Web.WebView2.Core;

namespace TalmeRio
{
    public partial class FormCar : Form
    {
        /// <summary>
        /// Shared instance. ShowWindow creates it on first use, and UpdateWeb and SUpdateHtml skip
        /// rendering while it is null.
        /// </summary>
        public static FormCar Core;
        private PanelLeft panelLeft;
        private ImgBn[] bns,bnSearch;
        /// <summary>
        /// Current filter key, 0 to 5, taken from the left panel and handed to
        /// SqliteFunc.GetListSeat on each render.
        /// </summary>
        private int sqlType = 0;
        public FormCar()
        {
            InitializeComponent();
            // Initialization runs asynchronously. Until its completion handler sets initOk, every
            // UpdateHtml call returns without rendering, including the one inside ReFreshLeft just
            // below.
            wv1.EnsureCoreWebView2Async();
            // Assigned here too, so an instance built directly with new is also reachable through
            // Core.
            Core = this;
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            ReFreshLeft();
            PanelRight.Init(this);
            bns = new ImgBn[3];
            bns[0] = new ImgBn("other_a5", new Size(120, 78), new Point(1485, 10));
            bns[1] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[2] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            // Each button group is set up in this order: ResBox.Clear, ImgBnAdd for each button,
            // ImgBnRun with the archive name, then ImgBnInit.
            ResBox.Clear();
            for (int i = 0; i < 3; i++)
            {
                // The tag is the button's index as text, and BnAcc converts it back to choose the
                // action.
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
            // Constructing this form also replaces GlobalState.hhnUps with an empty map.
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
                    // Ctrl+F goes to the focused window as simulated keystrokes.
                    SendKeys.Send("^f");
                    break;
            }
        }

        private void BnAcc(string t, string arp)
        {
            int n = Convert.ToInt32(t);
            // Index 0 opens the add form, which is kept in GlobalState after it is first created.
            // Indexes 1 and 2 scroll the page to the top or the bottom. Any other value does
            // nothing.
            if (n == 0)
            {
                if (GlobalState.formSeatCarP == null) GlobalState.formSeatCarP = new FormSeatCarP();
                GlobalState.formSeatCarP.ShowAdd();
                return;
            }
            if (n == 1)
            {
                string s1 = "window.scrollTo(0, 0);";
                // Runs without awaiting. It relies on CoreWebView2 being initialized by the time a
                // button is clicked.
                wv1.CoreWebView2.ExecuteScriptAsync(s1);
                return;
            }
            if (n == 2)
            {
                string s2 = "window.scrollTo(0, document.body.scrollHeight);";
                wv1.CoreWebView2.ExecuteScriptAsync(s2);
                return;
            }
        }

        public void ReFreshLeft()
        {
            // The previous panel is disposed first, so repeated refreshes do not stack panels on
            // the form.
            if (panelLeft != null) panelLeft.Dispose();
            // Six filter entries with keys 0 to 5. The chosen key reaches BnLeftAcc as a string
            // and becomes sqlType.
            Dictionary<int, string> dx = new Dictionary<int, string>();
            dx.Add(0, "全部");
            dx.Add(1, "平面");
            dx.Add(2, "機械");
            dx.Add(3, "自有");
            dx.Add(4, "公設");
            dx.Add(5, "空車位");
            panelLeft = new PanelLeft();
            panelLeft.ShowLeftInfo(dx, BnLeftAcc);
            this.Controls.Add(panelLeft);
            panelLeft.SetOptd(0);
            UpdateHtml();
        }
        private void BnLeftAcc(String t, string arp)
        {
            // Clicking key 5, for example, sets sqlType to 5 and reloads the list with that
            // filter.
            sqlType = Convert.ToInt32(t);
            UpdateHtml();
        }
        public void CloseAll()
        {
            // Parks the form off-screen at x = 10000 instead of closing it, so the instance and
            // its page stay alive.
            this.Location = new Point(10000, 0);
        }
        public static void ShowWindow()
        {
            // Creates the form only on the first call. Later calls reuse Core, attach it to
            // FormMain.Core as an MDI child, and bring it back on screen.
            if (Core == null) Core = new FormCar();
            Core.MdiParent = FormMain.Core;
            Core.ShowForm();
        }
        public void ShowForm()
        {
            // Rebuilds the filters and the page, then moves the form back to (0, 140), the
            // position the designer sets.
            ReFreshLeft();
            this.Location = new Point(00, 140);
            this.Show();
            this.BringToFront();
            PanelRight.Init(this); ;
        }
        bool initOk = false;
        /// <summary>
        /// On success, this performs the first render. A failed initialization leaves initOk false
        /// and the page blank.
        /// </summary>
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        private string HmtlMake()
        {
            // The rows are numbered on screen in the order the dictionary enumerates them.
            Dictionary<int, string[]> dx1 = SqliteFunc.GetListSeat(sqlType);
            String s = HtmlFunc.GetHtml();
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
            s += "<body style='background-color:#e8e8e8;margin: 0;' oncontextmenu =\"return false\">";
            int tno = 1;
            // Replaced on each render. It maps each row key to the previous row's key: keys 2, 4,
            // 9 produce 4→2 and 9→4. The first row gets no entry, and neither does any row that
            // follows key 0.
            GlobalState.carUps = new Dictionary<int, int>();
            int upSnoIdx = -1;
            foreach (var x in dx1)
            {
                int snoIdx = x.Key;
                if (upSnoIdx > 0)
                {
                    if(!GlobalState.carUps.ContainsKey(snoIdx))GlobalState.carUps.Add(snoIdx, upSnoIdx);
                }
                // tno counts rows from 1 for the number column.
                s += HtmlMakePanelOne(x.Value, x.Key,tno);
                tno++;
                upSnoIdx = snoIdx;
            }

            // sp(n) forwards the clicked row key to FormSeatCarShow on the HtmlCall host object
            // and awaits it.
            s += "<script type=\"text/javascript\">async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;";
            s += "await hobj.FormSeatCarShow(n);";
            s += "}";
            // The hover handlers swap the button image. The markup calls them with .call(this), so
            // this refers to the img.
            s += "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}";
            s += "function cf(){this.setAttribute('src','img/public_a6_2.png');}";
            s += "function df(){this.setAttribute('src','img/public_a6_3.png');}";
            s += "</script>";
            s += "</body></html>";
            return s;
        }

        /// <summary>
        /// Returns one row as nested tables and needs arps entries 0 to 3, 6 and 8 to 14. Text from
        /// arps and from lookups is HTML-encoded before insertion, except st1[2] and st1[5], which
        /// add &lt;br&gt; tags themselves.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps, int snoIdx,int tno)
        {
            string[] st1=new string[6];
            string[] style = new string[3];
            // A "0" in arps[0] selects the own label with the blue classes. Anything else selects
            // the public label with the green classes.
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
            // Unknown type codes leave st1[1] null, which is rendered as empty text.
            switch (arps[1])
            {
                case "0": st1[1] = "平面一般"; break;
                case "1": st1[1] = "平面子母"; break;
                case "2": st1[1] = "機械升降"; break;
                case "3": st1[1] = "機械循環"; break;
                case "4": st1[1] = "機車位"; break;
            }
            // A parsed arps[3] of zero or below means no occupant: the empty label, 無 in the date
            // cell and the purple style. Positive values show the arrears and the paid-through
            // year-month, both from arps[6].
            if (SqlFunc.GetNumIntNoErr(arps[3]) <= 0)
            {
                st1[2] = "空車位";
                st1[4]  = "無";
                style[2] = "class=ce";
            }else
            {
                int amonth = SqlFunc.GetArrearsMonth(arps[6], "");
                st1[2] = "";
                // Only a positive month count produces the arrears text; a count of 2 places 2
                // between the break and the month unit.
                if (amonth > 0)
                {
                    st1[2] = "欠繳<br>" + amonth.ToString() + "個月";
                }
                st1[4] = "繳至" + WebUtility.HtmlEncode(SqlFunc.TimeToRocYM(arps[6]));
                style[2] = "class=cm";

            }
            // Looked up from arps[3]. When the encoded result is an empty string, the cell shows
            // 無.
            st1[3] = WebUtility.HtmlEncode(SqliteFunc.GetHouseTagFormID(SqlFunc.GetNumIntNoErr(arps[3])));
            if (st1[3] == "") { st1[3] = "無"; }
            // Builds the detail cell from arps[8] to arps[14], adding each middle part only when
            // it is non-empty. For 8=X, 9=Y, 10=Z, 11=P, 14=W, with 12 and 13 empty, the cell
            // becomes X/Y/Z<br>P<br>W.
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
            // Two contact values for the arps[3] number, shown on two lines in the left cell of
            // the second block.
            string[] st2 = SqliteFunc.GetHouseContact(SqlFunc.GetNumIntNoErr(arps[3]));
            s += "<td align=left width=500px><table border=1 class=cb width=100% height=60px><tr><td width=140px class=c>" + WebUtility.HtmlEncode(st2[0]) + "<br>" + WebUtility.HtmlEncode(st2[1]) + "</td><td class=carno colspan=2 width=340>" + st1[5] + "</td></tr></table></td>";
            s += "<td width=86px "+style[2]+">"+st1[2]+"</td>";
            // Clicking the image calls sp with this row's key.
            s += "<td width=52px><img src = \"img/public_a6_1.png\" onclick=\"sp(" + snoIdx.ToString       () + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";

            s += "</table></td></tr></table>";
            return s;
        }

        /// <summary>
        /// Every render re-registers the HtmlCall host object and the talmerio folder mapping, then
        /// loads the generated HTML as a new document.
        /// </summary>
        private void UpdateHtml()
        {
            if (initOk == false) return;
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        /// <summary>
        /// Has the same effect as UpdateWeb: it re-renders the shared instance if one exists.
        /// </summary>
        public static void SUpdateHtml()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }
    }
}
