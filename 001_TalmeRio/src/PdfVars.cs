using System.Collections.Generic;
using System.Linq;

namespace TalmeRio
{
    /// <summary>
    /// PDF 報表的頁面登記: 報表產生前 Init 並以 SetType 指定本份報表的頁面類別 (PageVars 的 n),
    /// 產生時每頁的 PageVars 頁首登記該頁的標題、類別與在其段落中的頁次;
    /// 產生後 PageInfos 提供第 2 頁起每一頁的按鍵標籤 (第 1 頁由封面/首頁按鍵負責,
    /// 所以第 k 個標籤對應頁索引 k), pageCounts 為各類別的頁數 (依 SetType 的順序)。
    /// </summary>
    public static class PdfVars
    {
        private sealed class PageMark
        {
            public string title;
            public int type;
            /// <summary>段落的第一頁, 與標題、類別一起識別段落 (重新產生時仍相同)</summary>
            public int first;

            public bool SameSection(PageMark o)
            {
                return o != null && o.first == first && o.type == type && o.title == title;
            }
        }

        private static readonly object sync = new object();
        private static int[] types = new int[0];
        private static readonly SortedDictionary<int, PageMark> pages = new SortedDictionary<int, PageMark>();

        /// <summary>
        /// 各類別的頁數, 索引與 SetType 的順序相同。
        /// </summary>
        public static List<int> pageCounts = new List<int>();

        /// <summary>
        /// 清除上一份報表的登記。
        /// </summary>
        public static void Init()
        {
            lock (sync)
            {
                types = new int[0];
                pages.Clear();
                pageCounts = new List<int>();
            }
        }

        /// <summary>
        /// 指定本份報表的頁面類別 (順序即 pageCounts 的順序), 各類別頁數歸零。
        /// </summary>
        public static void SetType(int[] listTypes)
        {
            lock (sync)
            {
                types = listTypes == null ? new int[0] : (int[])listTypes.Clone();
                pageCounts = new List<int>(new int[types.Length]);
                RecountLocked();
            }
        }

        /// <summary>
        /// 類別 type 是否在 SetType 的清單中。
        /// </summary>
        public static bool HasType(int type)
        {
            lock (sync)
            {
                return types.Contains(type);
            }
        }

        /// <summary>
        /// 由 PageVars 呼叫: 登記第 pageNumber 頁 (文件中由 1 起算) 的標題與類別,
        /// firstPage 為該段落的第一頁。同一頁重複登記 (量測與繪製各一次, 或多次產生) 只保留一筆。
        /// </summary>
        internal static void RegisterPage(int firstPage, int pageNumber, string title, int type)
        {
            if (pageNumber <= 0) return;
            PageMark n = new PageMark() { title = title ?? "", type = type, first = firstPage };
            lock (sync)
            {
                PageMark m;
                if (pages.TryGetValue(pageNumber, out m) && m.SameSection(n)) return;
                pages[pageNumber] = n;
                RecountLocked();
            }
        }

        /// <summary>
        /// 第 2 頁起每一頁的標籤: "標題" 或段落超過一頁時 "標題 x/y";
        /// 沒有頁首登記的頁面以 "第 n 頁" 表示, 使標籤順序與頁次一致。
        /// </summary>
        public static IEnumerable<string> PageInfos
        {
            get
            {
                List<string> list = new List<string>();
                lock (sync)
                {
                    if (pages.Count == 0) return list;
                    int last = pages.Keys.Max();
                    for (int p = 2; p <= last; p++)
                    {
                        PageMark m;
                        if (pages.TryGetValue(p, out m))
                        {
                            int x, y;
                            SectionPosLocked(m, p, out x, out y);
                            list.Add(y > 1 ? m.title + " " + x + "/" + y : m.title);
                        }
                        else
                        {
                            list.Add("第 " + p + " 頁");
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 已登記的總頁數 (最後一個登記的頁次)。
        /// </summary>
        public static int PageCount
        {
            get
            {
                lock (sync)
                {
                    return pages.Count == 0 ? 0 : pages.Keys.Max();
                }
            }
        }

        /// <summary>
        /// 段落 (第一頁 firstPage, 標題, 類別) 中第 pageNumber 頁的頁次 x 與段落總頁數 y
        /// (依已登記的頁面; 文件產生兩次時第二次即為完整的頁數)。
        /// </summary>
        internal static void SectionPos(int firstPage, string title, int type, int pageNumber, out int x, out int y)
        {
            PageMark key = new PageMark() { title = title ?? "", type = type, first = firstPage };
            lock (sync)
            {
                SectionPosLocked(key, pageNumber, out x, out y);
            }
        }

        private static void SectionPosLocked(PageMark key, int pageNumber, out int x, out int y)
        {
            int idx = 0;
            int cnt = 0;
            foreach (KeyValuePair<int, PageMark> kv in pages)
            {
                if (!kv.Value.SameSection(key)) continue;
                cnt++;
                if (kv.Key <= pageNumber) idx = cnt;
            }
            x = idx < 1 ? 1 : idx;
            y = cnt < x ? x : cnt;
        }

        private static void RecountLocked()
        {
            List<int> counts = new List<int>(new int[types.Length]);
            foreach (PageMark m in pages.Values)
            {
                int i = System.Array.IndexOf(types, m.type);
                if (i >= 0) counts[i]++;
            }
            pageCounts = counts;
        }
    }
}
