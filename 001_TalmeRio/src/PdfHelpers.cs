using System;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace TalmeRio
{
    /// <summary>
    /// 報表版面的公釐換算: 版面數值以公釐表示, QuestPDF 以點 (1/72 英吋) 計算。
    /// </summary>
    public static class PdfUnitExtensions
    {
        public const float PointsPerMillimetre = 72f / 25.4f;

        /// <summary>
        /// 公釐 => 點, 例如 10 公釐 = 28.35 點。
        /// </summary>
        public static float ToPdfMM(this float mm)
        {
            return mm * PointsPerMillimetre;
        }

        public static float ToPdfMM(this int mm)
        {
            return mm * PointsPerMillimetre;
        }
    }

    /// <summary>
    /// 報表用的容器輔助方法 (QuestPDF 本身沒有的寫法)。
    /// </summary>
    public static class PdfContainerExtensions
    {
        /// <summary>
        /// 不指定顏色的背景: 透明, 原容器不變 (之後以 Element(樣式, n) 決定底色)。
        /// </summary>
        public static IContainer Background(this IContainer container)
        {
            return container;
        }

        /// <summary>
        /// 以帶參數的儲存格樣式包裝容器, n 傳給樣式 (例如列的位置, 決定底色)。
        /// </summary>
        public static IContainer Element(this IContainer container, Func<IContainer, int, IContainer> style, int n)
        {
            if (style == null) return container;
            return style(container, n) ?? container;
        }

        /// <summary>
        /// 沒有內容時不佔空間的收尾: 容器不加任何內容, 只作為一段鏈結的結束。
        /// </summary>
        public static IContainer SkipWhenNothingToShow(this IContainer container)
        {
            return container;
        }

        /// <summary>
        /// 強制延伸到可用空間 (水平與垂直)。
        /// </summary>
        public static IContainer ForceExtend(this IContainer container)
        {
            return container.Extend();
        }

        /// <summary>
        /// 標示公司資料列的第 n 欄 (不改變版面), 之後以 ComponentRetFirst 畫出內容。
        /// </summary>
        public static IContainer says(this IContainer container, int n)
        {
            return container;
        }

        /// <summary>
        /// 以 compose 在容器中畫出內容。
        /// </summary>
        public static void ComponentRetFirst(this IContainer container, Action<IContainer> compose)
        {
            if (compose == null) return;
            compose(container);
        }
    }
}
