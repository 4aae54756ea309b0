/*
 * Shows a full-width window that lists parking seats as HTML in a WebView2, with a left filter
 * panel and image buttons on the right. The constructor starts WebView2 initialization without
 * waiting for it. When that completes, initOk is set and UpdateHtml renders the page; any earlier
 * UpdateHtml call returns without effect. Picking a left filter maps it to a query type in
 * sqlType, which HmtlMake passes to SqliteFunc.GetListSeat and turns into one table per seat.
 * Clicking a seat's image in the page calls back into C# through the HtmlCall host object.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormRent : Form
    {
        private PanelLeft panelLeft;
        private ImgBn[] bns;
        /// <summary>
        /// Query type passed to GetListSeat. It stays 0 until a left entry is picked, then holds 18
        /// or 19.
        /// </summary>
        private int sqlType;

        public FormRent()
        {
            InitializeComponent();
            // This call is not awaited; completion arrives in
            // wv1_CoreWebView2InitializationCompleted, which is where the first render happens.
            wv1.EnsureCoreWebView2Async(null, null);
            this.AutoScaleDimensions = ToolFunc.GetScalingFactorCfg();
            wv1.ZoomFactor = ToolFunc.GetScalingFactorCfgWeb();
            ReFreshLeft();
            PanelRight.Init(this);
            bns = new ImgBn[3];
            bns[0] = new ImgBn("other_a4", new Size(120, 78), new Point(1485, 10));
            bns[1] = new ImgBn("inc_a6", new Size(40, 40), new Point(1485, 800));
            bns[2] = new ImgBn("inc_a5", new Size(40, 40), new Point(1485, 850));
            ResBox.Clear();
            for (int i = 0; i < 3; i++)
            {
                bns[i].SetEvent(BnAcc, i.ToString());
                ResBox.ImgBnAdd(ref bns[i]);
                this.Controls.Add(bns[i]);
            }
            ResBox.ImgBnRun("3list.zip");
            ResBox.ImgBnInit();
        }
        private void BnAcc(string t, string arp)
        {
            // Only tag 0 is acted on. The shared FormSeat in GlobalState is created on first use
            // and reused after that.
            if (Convert.ToInt32(t) == 0)
            {
                if (GlobalState.formSeat == null) GlobalState.formSeat = new FormSeat();
                GlobalState.formSeat.ShowAdd();
            }
        }
        public void ReFreshLeft()
        {
            // The old panel is disposed before a new one is built, so repeated calls leave one
            // panel. Entry 0 is always added, and entry 1 only when num[1] is above zero; num =
            // {12, 0} gives a single entry.
            if (panelLeft != null) panelLeft.Dispose();
            int[] num = SqliteFunc.GetLeftSeatNumsOther();
            Dictionary<int, string> dic = new Dictionary<int, string>();
            dic.Add(0, "全部出租位" + num[0].ToString());
            if(num[1]>0) dic.Add(1, "空出租位" + num[1].ToString());
            panelLeft = new PanelLeft();

            panelLeft.ShowLeftInfo(dic, BnLeftAcc);
            this.Controls.Add(panelLeft);
        }
        private void BnLeftAcc(string t, string arp)
        {
           
            sqlType = Convert.ToInt32(t);
            // Left entry 0 becomes query type 18 and entry 1 becomes 19; any other tag is kept as
            // given.
            switch (sqlType)
            {
                case 0: sqlType = 18; break;
                case 1: sqlType = 19; break;
            }

            UpdateHtml();
        }
        public void CloseAll()
        {
            // Moves the window off-screen instead of hiding it. ShowWindow moves it back to (0,
            // 140) and reinitializes PanelRight for this form.
            this.Location = new Point(10000, 0); 
        }
        public void ShowWindow()
        {
            this.Location = new Point(0, 140); this.Show();
            this.BringToFront();
            PanelRight.Init(this);
        }

        private string HmtlMake()
        {
            Dictionary<int, string[]> dicSnoArps = SqliteFunc.GetListSeat(sqlType );
            string s = HtmlFunc.GetHtml();
            // The base makes relative img/ paths resolve against the virtual host that UpdateHtml
            // maps to GlobalState.HtmlPathRoot.
            s += "<head><base href='http://talmerio' target='_blank'>";
            s += "<style>.hr{margin:0px;height:1px;color:#BCBCBC;}"; //hr
            s += ".cb{border-color:#BCBCBC;border-style:solid;border-width:2px;padding:0px;border-collapse:collapse;background-color:#DADADA;font-weight: bold;}"; //cb
            s += ".cbn{align:right;}"; //cbn
            s += ".sno{color:#1A7690;font-size:18pt;}"; //sno
            s += ".snop{color:#3B9A6C;font-size:18pt;}"; //snop
            s += ".c{color:#1A7690;font-size:12pt;text-align:center}"; //c
            s += ".cp{color:#3B9A6C;font-size:12pt;text-align:center}"; //cp
            s += ".cpink{color:#9F41B7;font-size:12pt;text-align:center}"; //cpink
            s += ".carno{color:#848484;font-size:12pt;text-align:left}"; //carno
            s += ".cm{color:#D43A7F;font-size:12pt;text-align:center;font-weight: bold;}"; //cm
            s += ".ce{color:##9F41B7;font-size:12pt;text-align:center;font-weight: bold;}"; //ce
            s += "</style>";
            s += "</head>";
            s += "<body style='background-color: #E8E8E8;' oncontextmenu =\"return false\">";
            foreach (KeyValuePair<int, string[]> one in dicSnoArps)
            {
                s += HtmlMakePanelOne(one.Value, one.Key);
                s += "<hr class=hr>";
            }


            // sp(n) calls FormSeatCarShow on the HtmlCall object that UpdateHtml registers,
            // passing the seat's dictionary key.
            s += "<script type=\"text/javascript\">" +
            //===車輛
            "async function sp(n){var hobj= window.chrome.webview.hostObjects.HtmlCall;" +
                "await hobj.FormSeatCarShow(n);" +
                "}";

            s += "function rf(){this.setAttribute('src', 'img/public_a6_1.png');}" +
                "function cf(){this.setAttribute('src','img/public_a6_2.png');}" +
                "function df(){this.setAttribute('src','img/public_a6_3.png');}";
            s += "</script>";

            s += "</body></html>";
            return s;
        }
        /// <summary>
        /// Builds one seat row from a field array that must hold at least 14 entries. [0] picks the
        /// colour classes, [1] the type label, [2] is shown as the seat label and [3] is an id
        /// whose sign picks the status cell. [4] and [5] are stacked in one cell, and [8] to [13]
        /// form the last text cell.
        /// </summary>
        private string HtmlMakePanelOne(string[] arps,int snoIdx)
        {
            string[] theAdHtml = new string[6];
            string[] namePros = new string[3];

            if (arps[0] == "0")
            {
                theAdHtml[0]= "自有";
                namePros[0] = " class=sno";
                namePros[1] = " class=c";
            }
            else
            {
                theAdHtml[0] = "公有";
                namePros[0] = " class=snop";
                namePros[1] = " class=cp";
            }
            // A code outside 0 to 5 leaves theAdHtml[1] null, which concatenates as empty text in
            // the row.
            switch (arps[1])
            {
                case "0": theAdHtml[1] = "平面一般"; break;
                case "1": theAdHtml[1] = "平面子母"; break;
                case "2": theAdHtml[1] = "機械升降"; break;
                case "3": theAdHtml[1] = "機械循環"; break;
                case "4": theAdHtml[1] = "機車位"; break;
                case "5": theAdHtml[1] = "出租位"; break;
                    
                    
            }
            
            // A negative id takes the first branch; otherwise arps[6] is converted with
            // SqlFunc.TimeToRocYM for the date cell.
            if (Convert.ToInt32(arps[3]) < 0)
            {
                theAdHtml[2]="空車位";
                theAdHtml[4]= "無";
                namePros[2] = "class=ce";
            }
            else
            {
                theAdHtml[2] = "欠水餃<br>13顆";
                theAdHtml[4]= "繳至" + SqlFunc.TimeToRocYM(arps[6]);
                namePros[2] = "class=cm";
            }
            theAdHtml[3]= SqliteFunc.GetHouseTagFormID(Convert.ToInt32(arps[3]));
            // An empty tag lookup is replaced with fixed fallback text so the cell is not blank.
            if(theAdHtml[3] == "")
            {
                theAdHtml[3] = "無";
            }
            // Non-empty parts are joined with '/', with a <br> after arps[10] only when it is
            // non-empty; parts A, empty, C, D give "A/C<br>D".
            theAdHtml[5] = arps[8];
            if (arps[9].Length > 0) theAdHtml[5]+="/"+arps[9];
            if (arps[10].Length > 0) theAdHtml[5] += "/" +arps[10]+ "<br>";
            if (arps[11].Length > 0) theAdHtml[5] += arps[11];
            if (arps[12].Length > 0) theAdHtml[5] += "/" + arps[12];
            if (arps[13].Length > 0) theAdHtml[5] += "/" + arps[13];

            string s = "";
            s += "<table border=0 width=100%>";
            s += "<tr><td width=136px" +namePros[0]+">"+arps[2]+ "</td>";
            s += "<td width=240><table border=1 class=cb height=60px><tr><td width=95px "+namePros[1]+">" + theAdHtml[0] + "</td>" +
                "<td width=140px "+namePros[1]+">"+theAdHtml[3]+"</td></tr>";
            s += "<tr><td "+namePros[1]+">"+theAdHtml[1]+"</td>"+
                "<td class=cpink>"+theAdHtml[4]+"</td></tr></table></td>";
            s += "<td align=left width=500px><table border=1 class=cb width=100% height=60px><tr><td width=140px class=c>"+arps[4]+"<br>"+arps[5]+"</td>" +
                "<td class=carno colspan=2 width=340>"+theAdHtml[5]+ "</td></tr></table></td>";
            s += "<td width=86px "+namePros[2]+">"+theAdHtml[2]+"</td>";
            // snoIdx is the seat's dictionary key and is passed to sp on click; hovering swaps the
            // icon through cf and rf.
            s += "<td width=52px>"+"<img src = \"img/public_a6_1.png\" onclick=\"sp("+snoIdx.ToString()+");\"  onmouseover=\"cf.call(this)\" onmouseout=\"rf.call(this)\"></td></tr>";

            s += "</table>";

            return s;
        }


        private void UpdateHtml()
        {
            // CoreWebView2 is not usable until initialization succeeds, so calls from BnLeftAcc
            // before then do nothing.
            if (!initOk) return;
            
            // The host object and folder mapping are set again on every render, before navigation,
            // so the page's script and images resolve.
            wv1.CoreWebView2.AddHostObjectToScript("HtmlCall", new HtmlCall());
            wv1.CoreWebView2.SetVirtualHostNameToFolderMapping("talmerio", GlobalState.HtmlPathRoot, CoreWebView2HostResourceAccessKind.Allow);
            wv1.CoreWebView2.NavigateToString(HmtlMake());
            
        }
        private bool initOk = false;
        private void wv1_CoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            if (!e.IsSuccess) return;
            initOk = true;
            UpdateHtml();
        }

    }
}
