using System.Collections.Generic;
using System.Windows.Forms;

namespace TalmeRio
{
    public partial class FormViewOutlayed : Form
    {
        /// <summary>
        /// 扣款匯出頁首的公司資料 (每列: 編號, 名稱, 帳號 ...), 由載入報表資料時填入。
        /// </summary>
        private List<string[]> comOutlays = new List<string[]>();
    }
}
