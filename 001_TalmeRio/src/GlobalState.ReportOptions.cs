using System;
using System.Text.RegularExpressions;

namespace TalmeRio
{
    /// <summary>
    /// GlobalState 其餘成員: 財務報表 (FormViewInCome) 的顯示開關, 以及外來報表 (FormViewInCome.ForeignIncomeReports.cs)
    /// 使用的查詢區間與連線字串。
    /// </summary>
    public static partial class GlobalState
    {
        #region 財務報表顯示開關 (預設皆關閉)
        /// <summary>支出欄多顯示一列 (24 列, 否則 23 列並以 "...更多" 表示超出)</summary>
        public static bool pdfoutlayShowOne = false;
        /// <summary>分攤表紅字只顯示數值 (不加 "5%管理費:$" 等說明)</summary>
        public static bool showa1pd = false;
        /// <summary>分攤表表頭顯示 1-12 月機械車位統計</summary>
        public static bool pdforShowC2 = false;
        /// <summary>分攤表表頭顯示支出月份</summary>
        public static bool pdfoutlayshowym = false;
        /// <summary>預收管理費列置於支出欄最上方</summary>
        public static bool incomePayAheadView = false;
        /// <summary>收入欄以科目明細 (kindDetails) 顯示, 否則以 c9/c4 分類合計顯示</summary>
        public static bool pdfshowhdcname = false;
        /// <summary>財務報表銀行與住戶絀額欄每欄最多列數 (索引上限, 實際列數為此值 + 1)</summary>
        public static int printPageCount = 23;
        /// <summary>住戶絀額明細表的字型</summary>
        public static string pdfFontStyle = FontName;
        #endregion

        #region 外來報表 (FormViewInCome.ForeignIncomeReports.cs) 的查詢條件
        /// <summary>查詢起日 (含)</summary>
        public static DateTime queryDate1 = DateTime.Today;
        /// <summary>查詢迄日 (含, 以 Common.MaxOfDateTime 取當日最後一刻)</summary>
        public static DateTime queryDate2 = DateTime.Today;
        /// <summary>
        /// 外來報表使用的 SQLite 連線字串; 未指定時使用目前開啟的社區資料庫
        /// (DBNowRoot 下的 efast.db)。
        /// </summary>
        public static string talmerioSqliteConnSet = null;
        public static string talmerioSqliteConn
        {
            get
            {
                if (!string.IsNullOrEmpty(talmerioSqliteConnSet)) return talmerioSqliteConnSet;
                string root = string.IsNullOrEmpty(DBNowRoot) ? System.IO.Directory.GetCurrentDirectory() : DBNowRoot;
                return "Data Source=" + System.IO.Path.Combine(root, "efast.db");
            }
            set
            {
                talmerioSqliteConnSet = value;
            }
        }
        #endregion

        /// <summary>
        /// 匯款備註的真實姓名欄: 去除前後空白與名稱後的括號說明, 例如 "王小明(代收)" => "王小明"。
        /// </summary>
        public static string GetTrueName(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return "";
            string s = name.Trim();
            string t = Regex.Replace(s, @"\s*[\(（][^\)）]*[\)）]\s*$", "");
            return t.Length > 0 ? t : s;
        }
    }
}
