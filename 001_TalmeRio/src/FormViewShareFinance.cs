using System;
using System.IO;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// 財務報表共用的版面片段。
    /// </summary>
    public static class FormViewShareFinance
    {
        /// <summary>
        /// 頁首: 左側社區標誌 (htm\img\pdflogo1.jpg, 檔案不存在時省略), 右側紅色的社區名稱
        /// 與 "管理委員會", 下方一條紅線。
        /// </summary>
        public static Action<ColumnDescriptor> PdfRedCompanyTitleLogo = column =>
        {
            // With fewer than four cfgapp entries the name is empty, and Trim leaves just "管理委員會"
            // as the title.
            string name = GlobalState.cfgapp != null && GlobalState.cfgapp.Length > 3 ? GlobalState.cfgapp[3] : "";
            string logo = FindLogo();
            column.Item().PaddingHorizontal(10).PaddingTop(5).Row(row =>
            {
                // Without a logo the title takes the whole row. The 10-wide spacer only exists to
                // separate it from the image.
                if (logo != null)
                {
                    row.ConstantItem(60).Height(40).Image(logo).FitArea();
                    row.ConstantItem(10);
                }
                row.RelativeItem().AlignMiddle().Text((name + " 管理委員會").Trim()).FontSize(18).Bold().FontColor("#C00000");
            });
            column.Item().PaddingHorizontal(10).PaddingTop(2).LineHorizontal(1).LineColor("#C00000");
        };

        private static string FindLogo()
        {
            string root = GlobalState.HtmlPathRoot ?? "";
            string p = root + "img\\pdflogo1.jpg";
            if (File.Exists(p)) return p;
            // Backslashes are not separators outside Windows, so the same path is retried with the
            // platform separator. HtmlPathRoot is joined directly and must end with a separator.
            string q = p.Replace('\\', Path.DirectorySeparatorChar);
            if (File.Exists(q)) return q;
            return null;
        }
    }
}
