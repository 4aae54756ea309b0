using System.Collections.Generic;
using System.Linq;

namespace TalmeRio
{
    static partial class SqliteFunc
    {
        /// <summary>
        /// The shape MakePdfA1 (FormViewInCome.ViewerAndReportA1.cs) asks for: the same data as the dictionary
        /// form, flattened in key order; c2SeatGGSums as 12 month rows {count, amount}.
        /// </summary>
        public static List<string[]> GetInComePnoForPdfA1(int pno, string icnos, out int sums, out List<string[]> c1Part1, out int sumC1Part1, out List<string[]> c1part2, out List<string[]> kindPdfs, out List<string[]> kindDetails, out List<string[]> itemOthers
    , out Dictionary<int, string[]> c4Part, out List<string[]> c9Part, out List<string[]> c8Part, out List<string[]> c711Part
    , out List<int[]> c2SeatGGSums, out int chkPdfCode, out List<string[]> sumLists)
        {
            List<string[]> r = GetInComePnoForPdfA1(pno, icnos, out sums, out c1Part1, out sumC1Part1, out c1part2, out Dictionary<int, string> kp, out Dictionary<int, List<string[]>> kd, out Dictionary<int, List<string[]>> io
                , out c4Part, out c9Part, out c8Part, out c711Part, out int[] gg, out chkPdfCode, out sumLists);
            kindPdfs = kp.OrderBy(k => k.Key).Select(k => new[] { k.Key.ToString(), k.Value }).ToList();
            kindDetails = kd.OrderBy(k => k.Key).SelectMany(k => k.Value).ToList();
            itemOthers = io.OrderBy(k => k.Key).SelectMany(k => k.Value).ToList();
            c2SeatGGSums = Enumerable.Range(0, 12).Select(i => new int[2]).ToList();
            // The month page lists transfers as { amount, item } and receipts as { item, number,
            // amount } under the keys 57, 56, ... (FormViewInCome.ViewerAndReportA1.cs); the day layout differs.
            c9Part = c9Part.Select(x => new[] { x[5], x[4] }).ToList();
            c4Part = c4Part.Values.Select((x, i) => new { k = 57 - i, v = new[] { x[5], x[1], x[8] } }).ToDictionary(x => x.k, x => x.v);
            return r;
        }
    }
}
