/*
 * Renders per-company balance summaries as HTML in the large web view, with two pop-up panels, one
 * for pay and one for get, each hosting its own web view that lists the items of the company last
 * chosen. Each web view starts initializing in the constructor, and its completion handler sets a
 * flag and renders. Every update method returns early while its flag is false, so calls made
 * before initialization do nothing and the first render happens on completion. Pages are built as
 * strings from SqliteFunc rows, loaded with NavigateToString, and call back into the host through
 * an HtmlCall host object via the script function sp(n). Panels and the form are hidden by moving
 * them to x=10000 rather than by changing visibility, and the static Core field lets other code
 * trigger SUpdateHtml.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace TalmeRio
{
    /// <summary>
    /// 收支集合面板
    /// </summary>
    public partial class FormCBalance : Form
    {
        /// <summary>
        /// Set to the most recently constructed instance; null until the constructor runs, which
        /// SUpdateHtml checks.
        /// </summary>
        public static FormCBalance Core;
        /// <summary>
        /// Indexes 0 and 1 sit on panelPay and indexes 2 and 3 on panelGet; each index, as a
        /// string, is the tag BnSubAcc receives.
        /// </summary>
        private ImgBn[] bnsSub;
        /// <summary>
        /// Replaced, not reused, on every ReFreshLeft call.
        /// </summary>
        private PanelLeft panelLeft;

        public FormCBalance()
        {
            InitializeComponent();
            // The calls are not awaited: initialization finishes later and raises the
            // CoreWebView2InitializationCompleted handlers wired in InitializeComponent, which set
            // initOk, initPayOk and initGetOk.
            wvPay.EnsureCoreWebView2Async();
            wvGet.EnsureCoreWebView2Async();
            wv1.EnsureCoreWebView2Async();
            Core = this;
            AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            // Only wv1 gets the configured zoom; wvPay and wvGet keep the designer value of 1.
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();

            PanelRight.Init(this);
            bnsSub = new ImgBn[4];
            // The buttons are registered with ResBox between Clear and the ImgBnRun/ImgBnInit
            // calls below, and that order is kept.
            ResBox.Clear();
            //付款確認
            bnsSub[0] = new ImgBn("public_b1",new Size(50,28),new Point(545,1));
            // Positions are relative to the parent panel: (545,1) is near the top-right of the
            // 596-wide panel, and y=298 is just below the web area, which starts at y=38 and is
            // 250 high, ending at 288.
            bnsSub[1] = new ImgBn("hint_a1", new Size(130,40),new Point(233, 298));

            //收款確認
            bnsSub[2] = new ImgBn("public_b1", new Size(50, 28), new Point(545, 1));
            bnsSub[3] = new ImgBn("hint_a1", new Size(130, 40), new Point(233, 298));

            for (int i = 0; i < 4; i++)
            {
                bnsSub[i].BackColor = Color.Transparent;
                // The loop index becomes the tag string, so BnSubAcc gets "0" to "3".
                bnsSub[i].SetEvent(BnSubAcc, i.ToString());
                // Passed by ref, so ImgBnAdd can replace the array element; the Controls.Add calls
                // below read the array after this loop.
                ResBox.ImgBnAdd(ref bnsSub[i]);
            }

            panelPay.Controls.Add(bnsSub[0]);
            panelPay.Controls.Add(bnsSub[1]);
            panelGet.Controls.Add(bnsSub[2]);
            panelGet.Controls.Add(bnsSub[3]);

            //图片预加与初始化

            ResBox.ImgBnRun("14k.zip");

            ResBox.ImgBnInit();

            // Both pop-ups start off-screen; ShowPayGet moves one of them back into view.
            panelPay.Location = new Point(10000, 0);
            panelGet.Location = new Point(10000, 0);
            ReFreshLeft();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED makes Windows paint the form and its children bottom-to-top
                // with double buffering, which reduces flicker when panels overlap.
                cp.ExStyle = cp.ExStyle | 0x02000000; // WS_EX_COMPOSITED      
                return cp;
            }
        }

        public void CloseAll()
        {
            // Moves the form off-screen without hiding or closing it; ShowWindow restores (0,140),
            // the same location the designer sets.
            Location = new Point(10000, 0);
        }

        public void ShowWindow()
        {
            Location = new Point(0, 140);
            Show();
            BringToFront();
            // Each showing closes any pop-up left open from before.
            panelPay.Location = new Point(10000, 0);
            panelGet.Location = new Point(10000, 0);
            PanelRight.Init(this);
        }

        private void BnAcc(string t, string arp)
        {
            int typeOld = Convert.ToInt32(t);
            switch (typeOld)
            {
                default:
                    break;
            }
        }

        /// <summary>
        /// Both buttons of a panel close that panel: tags 0 and 1 move panelPay off-screen, and
        /// tags 2 and 3 move panelGet. Convert.ToInt32 throws if the tag is not an integer.
        /// </summary>
        private void BnSubAcc(string t, string arp)
        {
            int typeOld = Convert.ToInt32(t);
            switch (typeOld)
            {
                case 0:
                    panelPay.Location = new Point(10000, 0);
                    break;
                case 1:
                    panelPay.Location = new Point(10000, 0);
                    break;
                case 2:
                    panelGet.Location = new Point(10000, 0);
                    break;
                case 3:
                    panelGet.Location = new Point(10000, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Filter key chosen in the left bar (0 or 1, the dictionary keys in ReFreshLeft) and
        /// passed to GetComSums.
        /// </summary>
        int sqlType = 0;

        /// <summary>
        /// Company index from the last ShowPayGet call, read by HmtlMakePay and HmtlMakeGet; -1
        /// until then.
        /// </summary>
        int idxNow = -1;

        /// <summary>
        /// 外部功能函式
        /// </summary>
        /// <param name="idx"></param>
        public void ShowPayGet(int idx)
        {
            // Must be set before UpdateHtmlPay/UpdateHtmlGet, because both build their lists from
            // idxNow.
            idxNow = idx;
            string[] thisList = SqliteFunc.GetComInfo(idx);
            // Only the value "0" opens the pay panel; any other value, including an empty string,
            // opens the get panel. The row must have at least two entries.
            if(thisList[1] == "0")
            {
                UpdateHtmlPay();
                panelPay.Location = posPay;
                panelPay.BringToFront();
            }
            else
            {
                UpdateHtmlGet();
                panelGet.Location = posGet;
                panelGet.BringToFront();
            }
        }

        /// <summary>
        /// 外部功能函式
        /// </summary>
        /// <param name="idx"></param>
        public void SetPay(int idx)
        {
            // Only an explicit No cancels; any other result goes on to the database update.
            DialogResult result = FormAlert.Show("確定要設定 已支出?", false);
            if (result == DialogResult.No) return;
            int res = SqliteFunc.SetCBalancePay(idx);
            // A negative result counts as failure and leaves both views as they were; otherwise
            // the pop-up list and the main list are both rebuilt to show the change.
            if (res < 0)
            {
                FormAlert.Show("設定出錯!!", true);
            }
            else
            {
                UpdateHtmlPay();
                UpdateHtml();
            }
        }

        /// <summary>
        /// 外部功能函式
        /// </summary>
        /// <param name="idx"></param>
        public void SetGet(int idx)
        {
            DialogResult result = FormAlert.Show("確定要設定 已收款?", false);
            if (result == DialogResult.No) return;
            int res = SqliteFunc.SetCBalanceGet(idx);
            if (res < 0)
            {
                FormAlert.Show("設定出錯!!", true);
            }
            else
            {
                UpdateHtmlGet();
                UpdateHtml();
            }
        }

        #region 左側條
        /// <summary>
        /// The old bar is disposed before a new one is built, so repeated calls leave one bar in
        /// Controls.
        /// </summary>
        public void ReFreshLeft()
        {
            if (panelLeft != null)
                panelLeft.Dispose();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            dic.Add(0, "一般");
            dic.Add(1, "隱藏");
            panelLeft = new PanelLeft();
            // The dictionary keys come back as the t string in BnLeftAcc, e.g. choosing the second
            // entry gives "1".
            panelLeft.ShowLeftInfo(dic, BnLeftAcc);
            Controls.Add(panelLeft);
        }

        private void BnLeftAcc(string t, string arp)
        {
            // The chosen key becomes the filter, and the list is rebuilt with it.
            int n = Convert.ToInt32(t);
            sqlType = n;
            UpdateHtml();
        }
        #endregion

        #region Updat Html

        /// <summary>
        /// Lets code without a reference to the form refresh it; it does nothing before any
        /// instance exists.
        /// </summary>
        public static void SUpdateHtml()
        {
            if (Core == null) return;
            Core.UpdateHtml();
        }

        public void UpdateHtml()
        {
            // Until wv1 finishes initializing, calls are ignored; the completion handler renders
            // once initOk is set.
            if (!initOk) return;

            // Registered before each navigation so the page's sp function can reach it as
            // window.chrome.webview.hostObjects.HtmlCall.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            // Maps the host name "talmerio" to HtmlPathRoot. The base href below must use the same
            // name so that relative img/ paths load from that folder.
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot,
                CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
        }

        private string HmtlMake()
        {
            // A row whose index 1 is empty is skipped; HtmlMakePanelOne reads indexes 0 to 7, so
            // kept rows need at least eight entries.
            List<string[]> lis = SqliteFunc.GetComSums(sqlType);
            StringBuilder s = new StringBuilder(400);
            s.Append(HtmlFunc.GetHtml());
            s.Append("<head><base href='http://talmerio' target='_blank'>");
            s.Append("<style>");
            s.Append(".bodyset{overflow-y:scroll;background-color:#e8e8e8;margin: 0;}");
            s.Append("::-webkit-scrollbar {background-color:#bebebe;width: 10px}::-webkit-scrollbar-thumb {background-color:#7d7d7d;}");
            s.Append(".cb{border-color:#BCBCBC;border-style:solid;border-width:0;padding:0px;border-collapse:collapse;}");
            s.Append(".barw{color:#adadad;font-size:10pt;text-align:center;width:2px;font-weight: bold;height: 20%;border-right:solid #adadad 2px;}");
            s.Append(".com{color:#5363a0;font-size:18pt;text-align:right;font-weight: bold;}");
            s.Append(".com2{color:#8b71b3;font-size:18pt;text-align:right;font-weight: bold;}");
            s.Append(".ccn{color:#1a7690;font-size:14pt;font-weight: bold;text-align:center;background-color:#DADADA;}");
            s.Append(".ct{color:#6697a5;font-size:12pt;text-align:center;border-width:0;padding:0px;}");
            s.Append(".cc{color:#9f41b7;font-size:12pt;font-weight: bold;text-align:center;background-color:#DADADA;}");
            s.Append(".tdw{background-color:#e8e8e8;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}");
            s.Append(".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;}");
            s.Append("</style>"); //css
            s.Append("</head>"); //head end

            // The right-click menu is suppressed inside the page.
            s.Append("<body class=bodyset oncontextmenu =\"return false\">");
            s.Append("<table border=0 width=100%>");
            s.Append("<tr><td>");
            int ntotal = 1;
            for (int j = 0; j < lis.Count; j++)
            {
                if(lis[j][1] == "")
                {
                    continue;
                }
                s.Append(HtmlMakePanelOne(lis[j]));
                ntotal++;
            }

            s.Append("</td></tr>");
            s.Append("</table>");

            s.Append("<script type=\"text/javascript\">");
            // The clickable image in each row calls sp with the row's index 0 value, which is
            // passed to FormCBalancePGShow on the host object.
            s.Append("async function sp(n)");
            s.Append("{var hobj= " +
                     "window.chrome.webview.hostObjects.HtmlCall;");
            s.Append("await hobj.FormCBalancePGShow(n);");
            s.Append("}");
            // Hover handlers swap the image source; the markup calls them with .call(this), so
            // this is the img element.
            s.Append("function rf(){this.setAttribute('src', 'img/public_a6_1.png');}");
            s.Append("function cf(){this.setAttribute('src','img/public_a6_2.png');}");
            s.Append("function df(){this.setAttribute('src','img/public_a6_3.png');}");
            s.Append(HtmlFunc.GetScriptBind());
            s.Append(HtmlFunc.GetScriptImgBn());
            s.Append("</script>");
            s.Append("</body></html>");

            return s.ToString();
        }
        private string HtmlMakePanelOne(string[] arps)
        {
            // Empty entries are replaced in the caller's array itself, so the row in the list is
            // changed too.
            for (int i = 0; i < arps.Length; i++)
            {
                if (arps[i] == "") arps[i] = " ";
            }
            // Convert.ToInt32 throws a FormatException if index 1 is not an integer; empty values
            // were already skipped by the caller.
            int iseq = Convert.ToInt32(arps[1]);
            
            string s = "<table border=0 width=100%><tr><td  class=tdw> ";
    

            s = s + "<table border=0 width=100%><tr>";


            // The result of WithInContract on indexes 3 and 4 decides the icon and the name style:
            // inside, an icon with class com; outside, a blank cell with class com2.
            if (SqlFunc.WithInContract(arps[3], arps[4]))
            {
                // "0" gets repair_a3.png and any other value gets repair_a3_2.png, matching the
                // pay/get choice in ShowPayGet.
                if (arps[1] == "0")
                {
                    s = s + "<td width=58px align=center><img src=img\\repair_a3.png></td>";
                }else
                {
                    s = s + "<td width=58px align=center><img src=img\\repair_a3_2.png></td>";
                }
                s = s + "<td width=196px><font class=com>" + WebUtility.HtmlEncode(arps[2]) + "</font><br></td>";
            }
            else
            {
                if (arps[1] == "0")
                {
                    s = s + "<td width=58px align=center>&nbsp;</td>";
                }
                else
                {
                    s = s + "<td width=58px align=center>&nbsp;</td>";
                }
                s = s + "<td width=196px><font class=com2>" + WebUtility.HtmlEncode(arps[2]) + "</font><br></td>";
            }

            // Indexes 5 and 6 are stacked in one cell that spans both rows of the inner table.
            s = s + "<td><table border=1 width=100% class=cb><tr><td width=130px rowspan=2 class=ccn>"+WebUtility.HtmlEncode(arps[5])+"<br>"+WebUtility.HtmlEncode(arps[6])+"</td>";
            s = s + "<td width=150px class=ct>未支付款項</td><td width=150px class=ct>未收入款項</td></tr>";

            // The amount in index 7 goes under 未支付款項 when index 1 is "0", and under 未收入款項
            // otherwise; the other cell is left empty.
            if (arps[1] == "0")
            {
                s = s + "<tr><td class=cc>" + WebUtility.HtmlEncode(arps[7]) + "</td><td class=cc></td></tr>";
            }
            else
            {
                s = s + "<tr><td class=cc>&nbsp;</td><td class=cc>" + WebUtility.HtmlEncode(arps[7]) + "</td></tr>";
            }

            s = s + "</table></td>";


            //付款
            s = s + "<td width=150px align=right><img src=\"img/public_a6_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td>";


            s = s + "</tr></table>";

            s = s + "</td></tr></table>";
            return s;
        }

        #endregion


        #region 付款窗

        private void wv1_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            // On failure initOk stays false, so UpdateHtml keeps returning early.
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

        /// <summary>
        /// Both pop-ups open at the same spot, and only one of them is brought into view at a time.
        /// </summary>
        private Point posPay = new Point(662,300);
        private Point posGet = new Point(662, 300);
        private bool initOk = false;
        private bool initPayOk = false;
        private bool initGetOk = false;

        private void wvPay_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initPayOk = true;
            UpdateHtmlPay();
        }

        private void wvGet_CoreWebView2InitializationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initGetOk = true;
            UpdateHtmlGet();
        }

        public void UpdateHtmlPay()
        {
            // Same gate as UpdateHtml, using the pay view's own flag.
            if (!initPayOk) return;

            wvPay.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wvPay.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot,
                CoreWebView2HostResourceAccessKind.Allow);
            wvPay.CoreWebView2.NavigateToString(HmtlMakePay());
        }

        public void UpdateHtmlGet()
        {
            if (!initGetOk) return;

            wvGet.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wvGet.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot,
                CoreWebView2HostResourceAccessKind.Allow);
            wvGet.CoreWebView2.NavigateToString(HmtlMakeGet());
        }

        private string HmtlMakePay()
        {
            // Rows come from the company in idxNow; rows with an empty index 1 are skipped, and
            // HtmlMakePanelOnePG reads indexes 0 to 3.
            List<string[]> lis = SqliteFunc.GetComPayList(idxNow);
            StringBuilder s = new StringBuilder(400);
            s.Append(HtmlFunc.GetHtml());
            s.Append("<head><base href='http://talmerio' target='_blank'>");
            s.Append("<style>");
            s.Append(HtmlFunc.GetBodySetCSS());
            s.Append(".cb{border-color:#acacac;border-style:solid;border-width:0;padding:0px;border-collapse:collapse;margin: 0;}");
            s.Append(".time{color:#175160;font-size:20pt;font-weight: bold;text-align:center;margin: 0;}");
            s.Append(".ct{color:#175160;font-size:20pt;font-weight: bold;text-align:left;margin: 0;}");
            s.Append(".tdw{background-color:#e3e3e3; }");
            s.Append(".tdw:hover{background-color:#f6f6f6;}");
            s.Append("</style>"); //css
            s.Append("</head>"); //head end

            // Each HtmlMakePanelOnePG call adds one table row to this table.
            s.Append("<body class=bodyset>");
            s.Append("<table border=1 width=100% class=cb>");

            int ntotal = 1;
            for (int j = 0; j < lis.Count; j++)
            {
                if (lis[j][1] == "")
                {
                    continue;
                }
                s.Append(HtmlMakePanelOnePG(lis[j]));
                ntotal++;
            }

            s.Append("</table>");

            s.Append("<script type=\"text/javascript\">");
            s.Append("async function sp(n)");
            s.Append("{var hobj= " +
                     "window.chrome.webview.hostObjects.HtmlCall;");
            s.Append("await hobj.CBalanceSetPay(n);");
            s.Append("}");
            // Hover image handlers for this page, named rfy/cfy/dfy so they stay apart from the
            // main list's rf/cf/df.
            s.Append("function rfy(){this.setAttribute('src', 'img/exp_b6_1.png');}");
            s.Append("function cfy(){this.setAttribute('src','img/exp_b6_2.png');}");
            s.Append("function dfy(){this.setAttribute('src','img/exp_b6_3.png');}");
            s.Append(HtmlFunc.GetScriptBind());
            s.Append(HtmlFunc.GetScriptImgBn());
            s.Append("</script>");
            s.Append("</body></html>");

            return s.ToString();
        }

        private string HmtlMakeGet()
        {
            // Same row shape and skip rule as the pay list, but taken from GetComGetList.
            List<string[]> lis = SqliteFunc.GetComGetList(idxNow);
            StringBuilder s = new StringBuilder(400);
            s.Append(HtmlFunc.GetHtml());
            s.Append("<head><base href='http://talmerio' target='_blank'>");
            s.Append("<style>");
            s.Append(HtmlFunc.GetBodySetCSS());
            s.Append(".cb{border-color:#BCBCBC;border-style:solid;border-width:0;padding:0px;border-collapse:collapse;margin: 0;}");
            s.Append(".time{color:#175160;font-size:20pt;font-weight: bold;text-align:center;}");
            s.Append(".ct{color:#175160;font-size:20pt;font-weight: bold;text-align:left;}");
            s.Append(".tdw{background-color:#dadada;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc; margin: 0;}");
            s.Append(".tdw:hover{background-color:#f6f6f6;border-color:#bdbcbc;border-color:#bdbcbc;border-bottom: 1px solid #bdbcbc;margin: 0;}");
            s.Append("</style>"); //css
            s.Append("</head>"); //head end

            s.Append("<body class=bodyset>");
            // The outer table draws the grey #cac9c9 frame around the bordered inner table.
            s.Append("<table border=0 width=100% style='margin:0;" +
          "padding:0;" +
          "border-collapse: collapse;" +
          "border-spacing: 0;" +
          "border:none;'>" +
          "<tr><td style='background-color:#cac9c9;'>");
            s.Append("<table border=1 width=100% class=cb>");

            int ntotal = 1;
            for (int j = 0; j < lis.Count; j++)
            {
                if (lis[j][1] == "")
                {
                    continue;
                }
                // ispay is false here, so every row gets the confirm image whose click calls sp,
                // and from there CBalanceSetGet.
                s.Append(HtmlMakePanelOnePG(lis[j],false));
                ntotal++;
            }

            s.Append("</table>");

            s.Append("</td></tr>"); //tr

            s.Append("</table>");

            s.Append("<script type=\"text/javascript\">");
            s.Append("async function sp(n)");
            s.Append("{var hobj= " +
                     "window.chrome.webview.hostObjects.HtmlCall;");
            // n is the row's index 0 value, written into each row's onclick by HtmlMakePanelOnePG.
            s.Append("await hobj.CBalanceSetGet(n);");
            s.Append("}");
            s.Append("function rfy(){this.setAttribute('src', 'img/public_c2_1.png');}");
            s.Append("function cfy(){this.setAttribute('src','img/public_c2_2.png');}");
            s.Append("function dfy(){this.setAttribute('src','img/public_c2_3.png');}");
            s.Append(HtmlFunc.GetScriptBind());
            s.Append(HtmlFunc.GetScriptImgBn());
            s.Append("</script>");
            s.Append("</body></html>");

            return s.ToString();
        }

        private string HtmlMakePanelOnePG(string[] arps,bool ispay = true)
        {
            string s = "<tr class=tdw>";

            // Index 1 goes through SqlFunc.TimeToRocYM before encoding and fills the narrow first
            // column.
            s = s + "<td width=60px align=center class=time>" + WebUtility.HtmlEncode(SqlFunc.TimeToRocYM(arps[1])) + "</td>";

            // The text in index 2 and the amount in index 3 are joined by "$", so "fee" and "500"
            // show as fee$500.
            s = s + "<td align=left class=ct>" + WebUtility.HtmlEncode(arps[2]) + "$"+WebUtility.HtmlEncode(arps[3]);

            // Only when ispay is false is the confirm image added; its click passes index 0 to sp.
            if (!ispay)
            {
                s = s + "<img align=right src=\"img/public_c2_1.png\" onclick=\"sp(" + arps[0] + ");\"  onmouseover=\"cfy.call(this)\" onmouseout=\"rfy.call(this)\"></td>";
            }
            s = s+"</td></tr>";
            return s;
        }

        #endregion
    }
}
