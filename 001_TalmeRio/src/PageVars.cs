/*
 * Draws the report page header, with the section title on the left and the page's x/y place within
 * its section on the right, and records every page it draws in PdfVars. Compose keys the section
 * by the lowest page number this instance has seen, together with its title and type. It registers
 * the current page before it asks PdfVars for the position, so that the page is counted in y.
 * Counts grow as pages register, so y is only complete once the document has been laid out again.
 */
using QuestPDF.Elements;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// 報表頁首的動態元件: 顯示段落標題與段落內的頁次 x/y, 並把每一頁登記到 PdfVars
    /// (標題、類別 n), 供報表視窗的分頁按鍵使用。State 為目前頁在段落中的頁次。
    /// </summary>
    public class PageVars : IDynamicComponent<int>
    {
        private readonly string title;
        private readonly int n;
        private int firstPage = -1;

        public int State { get; set; }

        public string Title
        {
            get { return title; }
        }

        public int PageType
        {
            get { return n; }
        }

        public PageVars(string title, int n)
        {
            this.title = title ?? "";
            this.n = n;
            State = 0;
        }

        public DynamicComponentComposeResult Compose(DynamicContext context)
        {
            int page = context.PageNumber;
            // Keeping the lowest page seen gives all pages of this instance one section key, even
            // when pages are composed again out of order.
            if (firstPage < 0 || page < firstPage) firstPage = page;
            PdfVars.RegisterPage(firstPage, page, title, n);
            int x, y;
            PdfVars.SectionPos(firstPage, title, n, page, out x, out y);
            // State holds x, the page's place within its section.
            State = x;

            // For example, the 2nd of 3 pages shows "2/3".
            string pageText = x + "/" + y;
            IDynamicElement content = context.CreateElement(container =>
            {
                container.PaddingHorizontal(10).PaddingTop(2).Row(row =>
                {
                    row.RelativeItem().AlignLeft().Text(title).FontSize(9).FontColor("#666666");
                    row.RelativeItem().AlignRight().Text(pageText).FontSize(9).FontColor("#666666");
                });
            });
            return new DynamicComponentComposeResult()
            {
                Content = content,
                HasMoreContent = false
            };
        }
    }
}
